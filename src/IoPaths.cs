/*
 * Builds the absolute paths of the tools, help files, manuals and data folder from two roots, the
 * install folder and the data folder. Each root is looked up again on every read, so a changed
 * environment variable or setting takes effect at once. Every tool and document property turns a
 * fixed relative path into a full one through InInstallFolder. The web-site properties are fixed
 * strings and are not resolved against any folder.
 */
using System;
using System.Configuration;
using System.IO;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Where the I/O libraries' tools, documents and data are. Everything is rooted at the install
	/// folder (environment variable ACE_INSTALL_PATH, else the config setting IoPaths.InstallPath)
	/// and the data folder (ACE_DATA_PATH, else IoPaths.DataPath); a relative root is taken from
	/// the program's folder.
	/// </summary>
	public static class IoPaths
	{
		public static string InstallPath
		{
			get { return Root("ACE_INSTALL_PATH", "IoPaths.InstallPath"); }
		}
		public static string IoLogPath
		{
			get { return Root("ACE_DATA_PATH", "IoPaths.DataPath"); }
		}
		/// <summary>
		/// A relative path is taken from the install folder.
		/// </summary>
		public static string InInstallFolder(string path)
		{
			// Null or empty is passed back unchanged, so an absent setting stays absent instead of
			// turning into the install folder itself. An absolute path also comes back as it is,
			// because Path.Combine drops the first part when the second is rooted.
			return string.IsNullOrEmpty(path) ? path : Path.Combine(InstallPath, path);
		}
		/// <summary>
		/// The environment variable wins over the setting. An empty or missing value in both places
		/// leaves an empty root, which resolves to the program's own folder.
		/// </summary>
		private static string Root(string variable, string setting)
		{
			string root = Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(root)) root = ConfigurationManager.AppSettings[setting] ?? string.Empty;
			// Path.Combine keeps an absolute root as it is and puts a relative one under the
			// program folder. GetFullPath then folds any ".." away. For example, a base of
			// C:\Prog\bin\ and a root of ..\Ace give C:\Prog\Ace.
			return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root));
		}
		// tools
		public static string InteractiveIo { get { return InInstallFolder("bin/InteractiveIO.exe"); } }
		/// <summary>
		/// The forward slashes are kept by Path.Combine. Windows path handling accepts them as
		/// separators.
		/// </summary>
		public static string InteractiveLxi { get { return InInstallFolder("bin/InteractiveLXI.exe"); } }
		public static string IOMonitor { get { return InInstallFolder("bin/IOMonitor.exe"); } }
		public static string RemoteIoServer { get { return InInstallFolder("bin/RemoteIoServer.exe"); } }
		public static string ViFind32 { get { return InInstallFolder("bin/viFind32.exe"); } }
		public static string ViFind64 { get { return InInstallFolder("bin/viFind64.exe"); } }
		public static string VisaAssistant { get { return InInstallFolder("bin/VisaAssistant.exe"); } }
		public static string IoControl { get { return InInstallFolder("bin/IoControl.exe"); } }
		public static string EventViewer { get { return InInstallFolder("bin/EventViewer.exe"); } }
		public static string WindowsExplorer { get { return InInstallFolder("bin/Explorer.exe"); } }
		public static string ProgrammingSamplesBasePath { get { return InInstallFolder("samples"); } }
		// documents
		public static string AceHelpFile { get { return InInstallFolder("help/ace.chm"); } }
		public static string Agt488HelpFile { get { return InInstallFolder("help/agt488.chm"); } }
		public static string ConnectivityHelpFile { get { return InInstallFolder("help/connectivity.chm"); } }
		public static string SiclHelpFile { get { return InInstallFolder("help/sicl.chm"); } }
		public static string VisaHelpFile { get { return InInstallFolder("help/visa.chm"); } }
		public static string VisaComHelpFile { get { return InInstallFolder("help/visacom.chm"); } }
		public static string LXIEventTimingHelpFile { get { return InInstallFolder("help/lxieventtiming.chm"); } }
		public static string InteractiveIOHelpFile { get { return InInstallFolder("help/interactiveio.chm"); } }
		public static string InteractiveLXIHelpFile { get { return InInstallFolder("help/interactivelxi.chm"); } }
		public static string IOMonitorHelpFile { get { return InInstallFolder("help/iomonitor.chm"); } }
		public static string LXICAPIHelpFile { get { return InInstallFolder("help/lxicapi.chm"); } }
		public static string LXIManagerHelpFile { get { return InInstallFolder("help/lximanager.chm"); } }
		public static string GettingStartedGuide { get { return InInstallFolder("manuals/gettingstarted.pdf"); } }
		public static string Agilent82350Guide { get { return InInstallFolder("manuals/82350.pdf"); } }
		public static string Agilent82351Guide { get { return InInstallFolder("manuals/82351.pdf"); } }
		public static string Agilent82357Guide { get { return InInstallFolder("manuals/82357.pdf"); } }
		public static string AgilentE5810Guide { get { return InInstallFolder("manuals/e5810.pdf"); } }
		public static string IoLibrariesReadme { get { return InInstallFolder("readme.htm"); } }
		// web sites
		public static string IoLibrariesSuiteWebsite { get { return "https://www.example.com/iolibraries"; } }
		public static string IoLibrariesSupportWebsite { get { return "https://www.example.com/iolibraries/support"; } }
		public static string InstrumentDriversWebsite { get { return "https://www.example.com/drivers"; } }
		public static string AgilentDeveloperNetworkWebsite { get { return "https://www.example.com/developers"; } }
		public static string AgilentHomePageWebsite { get { return "https://www.example.com/"; } }
		/// <summary>
		/// Removes the per-user temporary folder the tools share during a run.
		/// </summary>
		public static void CleanUpAppUserDataDirectories()
		{
			// The folder name depends on the current user, so each user on the machine has their
			// own folder.
			string temp = Path.Combine(Path.GetTempPath(), "ace-" + Environment.UserName);
			// The recursive delete removes the whole tree. No exception is caught here, so any
			// failure reaches the caller.
			if (Directory.Exists(temp)) Directory.Delete(temp, true);
		}
	}
}
