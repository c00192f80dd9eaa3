using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Common.ApplicationUtilities
{
	public class CanotStartMultipleInstancesDialog : Form
	{
	}

	public class CommandLineHelpDialog : Form
	{
	}

	public static class AgDebugSettings
	{
		public static int GetAttributeValueInt(string element, string attribute, int defaultValue)
		{
			return defaultValue;
		}
	}

	public static class SystemRebooter
	{
		public static void RebootNow()
		{
		}
	}
}

namespace Agilent.TMFramework.Connectivity
{
	public static class mDNSDiscoveryLog
	{
		public static bool LoggingEnabled { get; set; }
	}

	public static class mDNSMonitor
	{
		public static void StartMonitoring()
		{
		}
		public static void StopMonitoring()
		{
		}
	}

	public static class IocDiscoveryManager
	{
		public static void AutoConfiguration(ApplicationServices services, bool writeConfiguration)
		{
		}
		public static void RemoveConfiguration(ApplicationServices services)
		{
		}
	}
}
