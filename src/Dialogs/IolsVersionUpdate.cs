using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs.IolsVersionUpdate;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	public interface IIolsVersionUpdateDialog
	{
		string CurrentVersion { set; }
		DialogResult ShowDialog();
	}

	/// <summary>
	/// Shows the installed version of the I/O libraries, the newest version the update service
	/// offers, and whether an update is available.
	/// </summary>
	public class IolsVersionUpdateDialog : Form, IIolsVersionUpdateDialog
	{
		private IolsVersionUpdateController m_controller;
		private Label m_text = new Label();

		public IolsVersionUpdateDialog(ApplicationServices services)
		{
			m_controller = new IolsVersionUpdateController(this, services);
			Text = "Check for Updates";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(380, 130);
			m_text.SetBounds(12, 12, 356, 76);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(293, 96, 75, 25);
			Controls.AddRange(new Control[] { m_text, ok });
			AcceptButton = ok;
			CancelButton = ok;
		}
		public string CurrentVersion
		{
			set { m_controller.InstalledVersion = value; }
		}
		protected override void OnLoad(EventArgs e)
		{
			m_controller.GetUpdateInformation();
			string status = "Update information is unavailable.";
			if (m_controller.Status == VersionUpdateStatus.UpdateAvailable) status = "An update is available.";
			else if (m_controller.Status == VersionUpdateStatus.NoUpdate) status = "Your version is up to date.";
			m_text.Text = string.Format("Installed version: {0}\nAvailable version: {1}\n\n{2}",
				m_controller.InstalledVersion, m_controller.AvailableVersion, status);
			base.OnLoad(e);
		}
	}
}

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs.IolsVersionUpdate
{
	public enum VersionUpdateStatus
	{
		Unavailable,
		NoUpdate,
		UpdateAvailable,
	}

	/// <summary>
	/// Checks the update service (config setting IolsVersionUpdate.UpdateFile, a file whose root
	/// element's version attribute names the newest release) at most once every CheckIntervalDays;
	/// the time of the last check is kept in the user settings.
	/// </summary>
	public class IolsVersionUpdateController
	{
		public const string LastCheckSetting = "IolsVersionUpdate.LastCheck";
		public const string UpdateFileSetting = "IolsVersionUpdate.UpdateFile";
		public const int CheckIntervalDays = 7;
		private SettingsManager m_settings;

		public IolsVersionUpdateController(IIolsVersionUpdateDialog view, ApplicationServices services)
		{
			m_settings = services.SettingsManager;
		}
		public string InstalledVersion { get; set; }
		public string AvailableVersion { get; private set; }
		public VersionUpdateStatus Status { get; private set; }
		/// <summary>
		/// True when no check was made yet or the last one is CheckIntervalDays old.
		/// </summary>
		public bool IsTimeForUpdateCheck()
		{
			DateTime last;
			string value = m_settings.UserSettings.GetValue(LastCheckSetting);
			if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out last)) return true;
			return DateTime.Now - last >= TimeSpan.FromDays(CheckIntervalDays);
		}
		/// <summary>
		/// Reads the newest version, records the check time and compares it with InstalledVersion.
		/// A service that cannot be read leaves Status Unavailable.
		/// </summary>
		public void GetUpdateInformation()
		{
			Status = VersionUpdateStatus.Unavailable;
			AvailableVersion = string.Empty;
			m_settings.UserSettings.SetValue(LastCheckSetting, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(IoPaths.InInstallFolder(m_settings.ConfigSettings.GetValue(UpdateFileSetting)));
				AvailableVersion = document.DocumentElement.GetAttribute("version");
				Status = CompareVersions(AvailableVersion, InstalledVersion) > 0 ? VersionUpdateStatus.UpdateAvailable : VersionUpdateStatus.NoUpdate;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "IolsVersionUpdateController.GetUpdateInformation");
			}
		}
		/// <summary>
		/// Compares dotted versions part by part as numbers ("16.10" is newer than "16.9"); a
		/// missing or non-numeric part counts as 0.
		/// </summary>
		public static int CompareVersions(string left, string right)
		{
			string[] l = (left ?? string.Empty).Split('.');
			string[] r = (right ?? string.Empty).Split('.');
			for (int i = 0; i < Math.Max(l.Length, r.Length); i++)
			{
				int a = 0, b = 0;
				if (i < l.Length) int.TryParse(l[i].Trim(), out a);
				if (i < r.Length) int.TryParse(r[i].Trim(), out b);
				if (a != b) return a.CompareTo(b);
			}
			return 0;
		}
	}
}
