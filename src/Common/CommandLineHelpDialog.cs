/*
 * Builds a fixed-size usage dialog, centered on the screen, that lists the silent-mode
 * command-line keywords; its only action is OK, which closes a modal showing with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Common.ApplicationUtilities
{
	/// <summary>
	/// Shown by a silent run that names no keyword: the keywords ApplicationMain acts on.
	/// </summary>
	public class CommandLineHelpDialog : Form
	{
		public CommandLineHelpDialog()
		{
			Text = ResMgr.GetString("Application_ApplicationName");
			ClientSize = new Size(440, 190);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Label usage = new Label();
			usage.SetBounds(12, 12, 416, 130);
			usage.Text = "Usage: ace.exe [auto [write_configuration]] [reboot] [remove_all]\n\n"
				+ "auto\tdiscovers the instruments on every interface and adds them\n"
				+ "write_configuration\twith auto, saves the new configuration\n"
				+ "reboot\tas auto, then asks for a reboot\n"
				+ "remove_all\tremoves every discoverable instrument";
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(353, 155, 75, 23);
			Controls.Add(usage);
			Controls.Add(ok);
			// Enter presses OK; with no CancelButton set, Escape does not close the dialog.
			AcceptButton = ok;
		}
	}
}
