using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The properties dialog of an element: its name and each property, editable.
	/// </summary>
	public class IocElementPropertiesDialog : Form
	{
		private IocElement m_element;
		private IocMasterModel m_model;

		public IocElementPropertiesDialog(IocElement element, IocMasterModel model)
		{
			m_element = element;
			m_model = model;
			Text = element.Name;
		}
		public IocElement Element
		{
			get { return m_element; }
		}
	}

	/// <summary>
	/// The read-only properties of the selected element, shown under the explorer tree.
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
			list.Items.Add(new ListViewItem(new string[] { "Name", element.Name }));
			foreach (KeyValuePair<string, string> property in element.Properties)
			{
				list.Items.Add(new ListViewItem(new string[] { property.Key, property.Value }));
			}
			Controls.Add(list);
		}
	}
}
