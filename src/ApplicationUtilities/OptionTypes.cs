using System.Windows.Forms;

namespace Agilent.TMFramework.ApplicationBase.Datatypes
{
	public enum LoggingValue
	{
		Off,
		DebuggingWindow,
		EventlogViewer,
	}

	public static class VisaOption
	{
		public static LoggingValue Logging { get; set; }
		public static bool DefaultLockWait { get; set; }
	}
}

namespace Agilent.TMFramework.IOTools.WinForms
{
	public static class IORemoteClient
	{
		public static void RemoteClientClose()
		{
		}
	}
}

namespace Agilent.TMFramework.Connectivity.ApplicationUtilities
{
	public enum Gpib32Status
	{
		AgtEnableName,
		AgtEnableNameForExternalDriver,
		AgtDisableName,
		ExtDisableName,
	}

	public static class ServConstants
	{
		public const string AgilentCompanyName = "Agilent Technologies";
	}
}

namespace Agilent.TMFramework.ApplicationBase.WinForms
{
	using Agilent.TMFramework.Connectivity;

	public class FailedToEnableDisable488Dialog : Form
	{
		public event ApplicationEventHandler SendApplicationEvent;

		public FailedToEnableDisable488Dialog(HelpWrapper help)
		{
		}
		public string MessageStr { get; set; }
	}
}
