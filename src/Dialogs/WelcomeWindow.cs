/*
 * Builds a fixed-size greeting dialog with a "show at startup" check box. The caller sets
 * ShowWelcomeWindow before showing the dialog and reads it back after it closes.
 */
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	/// <summary>
	/// Greets the user and says how the window works, with a "show at startup" check box that
	/// the caller stores when the window closes with OK.
	/// </summary>
	public class WelcomeWindow : Form
	{
		private CheckBox m_showAtStartup = new CheckBox();

		public WelcomeWindow()
		{
			string name = ResMgr.GetString("Application_ApplicationName");
			Text = "Welcome to " + name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			// No StartPosition is set, so Windows picks the location.
			ClientSize = new System.Drawing.Size(440, 200);
			Label text = new Label();
			text.SetBounds(12, 12, 416, 110);
			text.Text = name + " finds the instruments on your computer's interfaces and keeps their I/O configuration.\n\n"
				+ "Select the system, an interface, an instrument or a VISA alias in the Instrument Explorer: "
				+ "the Task Guide shows the tasks for it, and the menus and the toolbar hold the tools, the options and the help.";
			m_showAtStartup.Text = "Show this window at startup";
			m_showAtStartup.SetBounds(12, 132, 300, 24);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(272, 164, 75, 25);
			Button close = new Button();
			close.Text = "Close";
			close.DialogResult = DialogResult.Cancel;
			close.SetBounds(353, 164, 75, 25);
			Controls.AddRange(new Control[] { text, m_showAtStartup, ok, close });
			// OK returns DialogResult.OK, while Close and Escape return DialogResult.Cancel, so a
			// caller that stores the check box only on OK discards any change made before Close.
			AcceptButton = ok;
			CancelButton = close;
		}
		/// <summary>
		/// Reads and writes the check box directly, so its value reflects whatever the user last
		/// clicked.
		/// </summary>
		public bool ShowWelcomeWindow
		{
			get { return m_showAtStartup.Checked; }
			set { m_showAtStartup.Checked = value; }
		}
	}
}
