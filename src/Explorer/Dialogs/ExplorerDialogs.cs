using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	/// <summary>
	/// A dialog asking for one text, optionally with a choice above it (add interface: its type;
	/// add instrument: the address; add alias, rename). OK runs the check, which returns null for
	/// good input or the message that refuses it; the dialog then stays open.
	/// </summary>
	public class InputDialog : Form
	{
		private ComboBox m_choice = new ComboBox();
		private TextBox m_text = new TextBox();
		private Func<string, string, string> m_check;

		public InputDialog(string title, string label, string text, string[] choices, Func<string, string, string> check)
		{
			m_check = check;
			Text = title;
			int y = 12;
			if (choices != null)
			{
				m_choice.DropDownStyle = ComboBoxStyle.DropDownList;
				m_choice.Items.AddRange(choices);
				m_choice.SelectedIndex = 0;
				m_choice.SetBounds(12, y, 360, 24);
				Controls.Add(m_choice);
				y += 32;
			}
			Label caption = new Label();
			caption.Text = label;
			caption.SetBounds(12, y, 360, 20);
			m_text.Text = text;
			m_text.SetBounds(12, y + 22, 360, 24);
			Controls.Add(caption);
			Controls.Add(m_text);
			DialogLayout.AddButtons(this, y + 60, new EventHandler(Ok_Click));
			ActiveControl = m_text;
		}
		public string Choice
		{
			get { return m_choice.SelectedItem as string; }
		}
		public string Value
		{
			get { return m_text.Text.Trim(); }
		}
		private void Ok_Click(object sender, EventArgs e)
		{
			string refusal = m_check(Choice, Value);
			if (refusal != null)
			{
				MessageBox.Show(refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_text.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// A read-only text with an OK button: the VISA open report.
	/// </summary>
	public class ReportDialog : Form
	{
		public ReportDialog(string title, string text)
		{
			Text = title;
			TextBox box = new TextBox();
			box.Multiline = true;
			box.ReadOnly = true;
			box.ScrollBars = ScrollBars.Both;
			box.WordWrap = false;
			box.Font = new Font(FontFamily.GenericMonospace, 9);
			box.Text = text;
			box.SetBounds(12, 12, 560, 300);
			Controls.Add(box);
			DialogLayout.AddButtons(this, 324, null);
			ActiveControl = (Control)AcceptButton;
		}
	}

	/// <summary>
	/// The 64-bit VISA conflict manager: how many VISA providers are installed, and whether
	/// these I/O libraries' VISA is the one 64-bit programs load first.
	/// </summary>
	public class Visa64ConflictManagerDialog : Form
	{
		private CheckBox m_preferred = new CheckBox();

		public Visa64ConflictManagerDialog(int installedVisaCount, bool preferred)
		{
			Text = "VISA 64-bit Conflict Manager";
			Label info = new Label();
			info.Text = string.Format("64-bit VISA libraries installed: {0}", installedVisaCount);
			info.SetBounds(12, 12, 460, 20);
			m_preferred.Text = "Load this VISA first in 64-bit programs";
			m_preferred.Checked = preferred;
			m_preferred.SetBounds(12, 40, 460, 24);
			Controls.Add(info);
			Controls.Add(m_preferred);
			DialogLayout.AddButtons(this, 76, null);
		}
		public bool Preferred
		{
			get { return m_preferred.Checked; }
		}
	}

	/// <summary>
	/// The remote I/O server's port and the interfaces it shares.
	/// </summary>
	public class RemoteIoServerDialog : Form
	{
		private NumericUpDown m_port = new NumericUpDown();
		private CheckedListBox m_interfaces = new CheckedListBox();

		public RemoteIoServerDialog(int port, List<string> interfaces, List<string> shared)
		{
			Text = "Remote I/O Server";
			Label portLabel = new Label();
			portLabel.Text = "Port:";
			portLabel.SetBounds(12, 14, 80, 20);
			m_port.Minimum = 1;
			m_port.Maximum = 65535;
			m_port.Value = port;
			m_port.SetBounds(100, 12, 100, 24);
			Label sharedLabel = new Label();
			sharedLabel.Text = "Shared interfaces:";
			sharedLabel.SetBounds(12, 46, 300, 20);
			m_interfaces.SetBounds(12, 68, 360, 120);
			m_interfaces.CheckOnClick = true;
			foreach (string name in interfaces)
			{
				m_interfaces.Items.Add(name, shared.Contains(name));
			}
			Controls.AddRange(new Control[] { portLabel, m_port, sharedLabel, m_interfaces });
			DialogLayout.AddButtons(this, 200, null);
		}
		public int Port
		{
			get { return (int)m_port.Value; }
		}
		public List<string> SharedInterfaces
		{
			get
			{
				List<string> shared = new List<string>();
				foreach (object item in m_interfaces.CheckedItems) shared.Add((string)item);
				return shared;
			}
		}
	}

	/// <summary>
	/// The OK and Cancel buttons of the explorer's dialogs, and the fixed dialog frame.
	/// </summary>
	public static class DialogLayout
	{
		/// <summary>
		/// A null OK handler makes OK close the dialog at once.
		/// </summary>
		public static void AddButtons(Form form, int y, EventHandler okClick)
		{
			Button ok = new Button();
			ok.Text = "OK";
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			if (okClick == null) ok.DialogResult = DialogResult.OK;
			else ok.Click += okClick;
			int right = 0;
			foreach (Control control in form.Controls) right = Math.Max(right, control.Right);
			cancel.SetBounds(right - 80, y, 80, 28);
			ok.SetBounds(right - 170, y, 80, 28);
			form.Controls.Add(ok);
			form.Controls.Add(cancel);
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			form.ClientSize = new Size(right + 12, y + 40);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
