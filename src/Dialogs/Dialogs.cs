using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	public class WelcomeWindow : Form
	{
		public bool ShowWelcomeWindow { get; set; }
	}

	public class AboutBoxForm : Form
	{
		private PictureBox m_pictureBox = new PictureBox();

		public string AboutText { get; set; }
		public string VersionInfo { get; set; }
		public PictureBox PictureBox
		{
			get { return m_pictureBox; }
		}
	}

	public interface IIolsVersionUpdateDialog
	{
		string CurrentVersion { set; }
		DialogResult ShowDialog();
	}

	public class IolsVersionUpdateDialog : Form, IIolsVersionUpdateDialog
	{
		public string CurrentVersion { get; set; }
	}
}

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs.IolsVersionUpdate
{
	public enum VersionUpdateStatus
	{
		NoUpdate,
		UpdateAvailable,
	}

	public class IolsVersionUpdateController
	{
		public IolsVersionUpdateController(IIolsVersionUpdateDialog view, ApplicationServices services)
		{
		}
		public string InstalledVersion { get; set; }
		public VersionUpdateStatus Status { get; private set; }
		public bool IsTimeForUpdateCheck()
		{
			return false;
		}
		public void GetUpdateInformation()
		{
		}
	}
}

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs.DriverUpdate
{
	public interface IDriverUpdateDialog
	{
		void InitialInstrumentModel(string model);
		DialogResult ShowDialog();
	}

	public class DriverUpdateDialog : Form, IDriverUpdateDialog
	{
		public void InitialInstrumentModel(string model)
		{
		}
	}
}
