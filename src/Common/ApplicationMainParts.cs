using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Common.ApplicationUtilities
{
	/// <summary>
	/// Tells that the application already runs in another session, where it cannot be brought
	/// forward.
	/// </summary>
	public class CanotStartMultipleInstancesDialog : Form
	{
		public CanotStartMultipleInstancesDialog()
		{
			string name = ResMgr.GetString("Application_ApplicationName");
			Text = name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(400, 110);
			Label message = new Label();
			message.SetBounds(12, 12, 376, 56);
			message.Text = name + " is already running in another session of this computer. Only one instance can run at a time.";
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(313, 76, 75, 25);
			Controls.AddRange(new Control[] { message, ok });
			AcceptButton = ok;
		}
	}

	/// <summary>
	/// The debug settings file AgDebugSettings.xml in the data folder, e.g.
	/// &lt;DebugSettings&gt;&lt;mDNSMonitor LoggingEnabled="1"/&gt;&lt;/DebugSettings&gt;.
	/// </summary>
	public static class AgDebugSettings
	{
		public const string FileName = "AgDebugSettings.xml";

		/// <summary>
		/// The attribute of the first element of that name, or the default when the file, the
		/// element or a whole number there is missing.
		/// </summary>
		public static int GetAttributeValueInt(string element, string attribute, int defaultValue)
		{
			int value;
			try
			{
				System.Xml.XmlDocument document = new System.Xml.XmlDocument();
				document.Load(System.IO.Path.Combine(IoPaths.IoLogPath, FileName));
				System.Xml.XmlElement found = document.GetElementsByTagName(element)[0] as System.Xml.XmlElement;
				return found != null && int.TryParse(found.GetAttribute(attribute), out value) ? value : defaultValue;
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
	}

	/// <summary>
	/// Restarts the computer with the command that the config setting SystemRebooter.RebootCommand
	/// names (a relative path is taken from the install folder).
	/// </summary>
	public static class SystemRebooter
	{
		public static void RebootNow()
		{
			try
			{
				string command = System.Configuration.ConfigurationManager.AppSettings["SystemRebooter.RebootCommand"];
				System.Diagnostics.Process.Start(IoPaths.InInstallFolder(command), "-r -t 0");
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "SystemRebooter.RebootNow");
			}
		}
	}
}
