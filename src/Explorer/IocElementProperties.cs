using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The properties dialog of an element: its name (for an alias, the alias) and each of its
	/// properties, editable unless the element is read-only. OK refuses an empty name, and a name
	/// an alias another element already has.
	/// </summary>
	public class IocElementPropertiesDialog : Form
	{
		private IocElement m_element;
		private IocMasterModel m_model;
		private TextBox m_name = new TextBox();
		private Dictionary<string, TextBox> m_values = new Dictionary<string, TextBox>();

		public IocElementPropertiesDialog(IocElement element, IocMasterModel model, string nameLabel)
		{
			m_element = element;
			m_model = model;
			Text = "Properties of " + element.Name;
			m_name.Text = element.Name;
			int y = AddRow(nameLabel, m_name, 12);
			foreach (KeyValuePair<string, string> property in element.Properties)
			{
				TextBox value = new TextBox();
				value.Text = property.Value;
				m_values[property.Key] = value;
				y = AddRow(property.Key + ":", value, y);
			}
			foreach (Control control in Controls) control.Enabled = !element.IsReadOnly;
			DialogLayout.AddButtons(this, y + 8, new EventHandler(Ok_Click));
		}
		public IocElement Element
		{
			get { return m_element; }
		}
		public string ElementName
		{
			get { return m_name.Text.Trim(); }
		}
		public Dictionary<string, string> PropertyValues
		{
			get
			{
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (KeyValuePair<string, TextBox> entry in m_values) values[entry.Key] = entry.Value.Text.Trim();
				return values;
			}
		}
		/// <summary>
		/// Null when the name can be given to the element, else why not. An alias (null: a new
		/// one) must differ from every other element's name.
		/// </summary>
		public static string CheckName(IocMasterModel model, IocElement element, string name)
		{
			if (name.Length == 0) return "The name must not be empty.";
			IocElement other = model.FindElement(name);
			if ((element == null || element is IocVisaAlias) && other != null && other != element) return "The name " + name + " is already used.";
			return null;
		}
		private int AddRow(string label, TextBox box, int y)
		{
			Label caption = new Label();
			caption.Text = label;
			caption.SetBounds(12, y + 3, 150, 20);
			box.SetBounds(170, y, 260, 24);
			Controls.Add(caption);
			Controls.Add(box);
			return y + 32;
		}
		private void Ok_Click(object sender, EventArgs e)
		{
			string refusal = m_element.IsReadOnly ? null : CheckName(m_model, m_element, ElementName);
			if (refusal != null)
			{
				MessageBox.Show(refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_name.Focus();
				return;
			}
			DialogResult = m_element.IsReadOnly ? DialogResult.Cancel : DialogResult.OK;
		}
	}

	/// <summary>
	/// The selected element's facts, state and properties, shown under the explorer tree.
	/// </summary>
	public class IocElementPropertiesView : UserControl
	{
		public IocElementPropertiesView(IocElement element)
		{
			ListView list = new ListView();
			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.Columns.Add("Property", 150);
			list.Columns.Add("Value", 300);
			List<KeyValuePair<string, string>> rows = element.Details;
			rows.Insert(0, new KeyValuePair<string, string>("Name", element.Name));
			rows.Add(new KeyValuePair<string, string>("Status", element.Disabled ? "Ignored" : element.Failed ? "Failed"
				: element.Warning ? "Changed" : "OK"));
			rows.AddRange(element.Properties);
			foreach (KeyValuePair<string, string> row in rows)
			{
				list.Items.Add(new ListViewItem(new string[] { row.Key, row.Value }));
			}
			Controls.Add(list);
		}
	}
}
