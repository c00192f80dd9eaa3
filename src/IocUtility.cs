using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Agilent.TMFramework.Connectivity.ApplicationUtilities;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The VISA installation states. The window's names are aliases of the states they show:
	/// the first three of the primary family, the next three of the secondary family.
	/// </summary>
	public enum AgilentVisaStatus
	{
		InstalledAsPrimary,
		InstalledAsPrimaryButOverwritten,
		InstalledAsPrimaryButVisa32Missing,
		InstalledAsSecondaryOperatingAsSecondary,
		InstalledAsPrimaryButOperatingSecondary,
		InstalledAsSecondary,
		NotInstalled,
		PrimaryVisaNotConfigured = InstalledAsPrimary,
		MultipleVisa = InstalledAsPrimaryButOverwritten,
		MissingPrimaryVisa = InstalledAsPrimaryButVisa32Missing,
		BridgedVisa = InstalledAsSecondaryOperatingAsSecondary,
		MissingSecondaryVisa = InstalledAsPrimaryButOperatingSecondary,
		SecondaryVisaNotConfigured = InstalledAsSecondary,
	}

	/// <summary>
	/// The program's side of the configuration server and of the I/O libraries. The server is
	/// reached on the loopback port that the config setting IocUtility.ServerPort names (or the
	/// environment variable ACE_SERVER_PORT); each request is one line, answered by lines until
	/// the server closes the connection (the lock and the watch connections stay open).
	/// </summary>
	public static class IocUtility
	{
		private static TcpClient s_lockConnection;
		private static StreamWriter s_lockWriter;
		private static bool s_watching;
		private static BlockingCollection<string> s_configEvents = new BlockingCollection<string>();
		private static ManualResetEvent s_lanStarted = new ManualResetEvent(false);
		private static ManualResetEvent s_lanStopped = new ManualResetEvent(false);

		public static int ServerPort
		{
			get
			{
				string port = Environment.GetEnvironmentVariable("ACE_SERVER_PORT");
				if (string.IsNullOrEmpty(port)) port = ConfigurationManager.AppSettings["IocUtility.ServerPort"];
				return Convert.ToInt32(port);
			}
		}
		/// <summary>
		/// Takes (true) or releases (false) the ACE lock. The lock is held by this process's open
		/// connection, so it is released too when the process ends. False when the server is not
		/// running or another holder has the lock.
		/// </summary>
		public static bool AceLock(bool take)
		{
			try
			{
				if (!take)
				{
					if (s_lockConnection == null) return false;
					s_lockWriter.WriteLine("unlock");
					s_lockConnection.Close();
					s_lockConnection = null;
					return true;
				}
				if (s_lockConnection != null) return true;
				TcpClient connection = new TcpClient("127.0.0.1", ServerPort);
				StreamWriter writer = new StreamWriter(connection.GetStream());
				writer.AutoFlush = true;
				StreamReader reader = new StreamReader(connection.GetStream());
				writer.WriteLine("lock");
				if (reader.ReadLine() != "OK")
				{
					connection.Close();
					return false;
				}
				s_lockConnection = connection;
				s_lockWriter = writer;
				return true;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.Message, "IocUtility.AceLock");
				return false;
			}
		}
		/// <summary>
		/// Drops the configuration events received so far.
		/// </summary>
		public static void ConfigEventQueue_Flush()
		{
			Watch();
			string message;
			while (s_configEvents.TryTake(out message)) { }
		}
		/// <summary>
		/// Waits up to timeoutMs for the next configuration event; false when none came.
		/// </summary>
		public static bool ConfigEventQueue_ReadMessageBlock(out string message, int timeoutMs)
		{
			Watch();
			return s_configEvents.TryTake(out message, timeoutMs);
		}
		public static bool LanServerRunning()
		{
			return Request("lan").FirstOrDefault() == "running";
		}
		/// <summary>
		/// Waits up to timeoutMs for the LAN server's startup (1) or shutdown (2) signal; 0 when
		/// neither came. A signal stays set until its Reset call.
		/// </summary>
		public static int LanServerStartupShutdownWait(int timeoutMs)
		{
			Watch();
			int signal = WaitHandle.WaitAny(new WaitHandle[] { s_lanStarted, s_lanStopped }, timeoutMs);
			return signal == WaitHandle.WaitTimeout ? 0 : signal + 1;
		}
		public static void ResetLanServerStartupEvent()
		{
			s_lanStarted.Reset();
		}
		public static void ResetLanServerShutdownEvent()
		{
			s_lanStopped.Reset();
		}
		/// <summary>
		/// Opens, once, the connection on which the server pushes configuration events and LAN
		/// server signals, and reads it on a background thread.
		/// </summary>
		private static void Watch()
		{
			lock (s_configEvents)
			{
				if (s_watching) return;
				s_watching = true;
				try
				{
					TcpClient connection = new TcpClient("127.0.0.1", ServerPort);
					StreamWriter writer = new StreamWriter(connection.GetStream());
					writer.AutoFlush = true;
					StreamReader reader = new StreamReader(connection.GetStream());
					writer.WriteLine("watch");
					reader.ReadLine();
					Thread thread = new Thread(() => ReadEvents(reader));
					thread.IsBackground = true;
					thread.Start();
				}
				catch (Exception exception)
				{
					IoLog.Error(exception.Message, "IocUtility.Watch");
				}
			}
		}
		private static void ReadEvents(StreamReader reader)
		{
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line == "lan start") s_lanStarted.Set();
					else if (line == "lan stop") s_lanStopped.Set();
					else if (line.StartsWith("config ")) s_configEvents.Add(line.Substring("config ".Length));
				}
			}
			catch (Exception exception)
			{
				// The abort that ends the watcher with the program (the stream reports it as its
				// inner exception) is no error.
				if (!(exception is ThreadAbortException) && !(exception.InnerException is ThreadAbortException))
				{
					IoLog.Error(exception.Message, "IocUtility.ReadEvents");
				}
			}
		}
		/// <summary>
		/// Sends one request line to the server and returns its answer lines; none when the server
		/// cannot be reached.
		/// </summary>
		private static string[] Request(string request)
		{
			try
			{
				using (TcpClient connection = new TcpClient("127.0.0.1", ServerPort))
				{
					StreamWriter writer = new StreamWriter(connection.GetStream());
					writer.AutoFlush = true;
					writer.WriteLine(request);
					return new StreamReader(connection.GetStream()).ReadToEnd().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.Message, "IocUtility.Request");
				return new string[0];
			}
		}
		/// <summary>
		/// The I/O libraries' state file (install folder's visa.ini): the values of one key.
		/// </summary>
		internal static string[] StateValues(string key)
		{
			return File.ReadAllLines(IoPaths.InInstallFolder("visa.ini")).Where(l => !l.StartsWith(";") && l.StartsWith(key + "="))
				.Select(l => l.Substring(key.Length + 1).Trim()).ToArray();
		}
		public static bool IoControlRunning()
		{
			return StateValues("IoControlRunning").FirstOrDefault() == "1";
		}
		public static bool RebootRequired
		{
			get { return StateValues("RebootRequired").FirstOrDefault() == "1"; }
		}
		public static bool IsRunning64Bit
		{
			get { return Environment.Is64BitProcess; }
		}
		/// <summary>
		/// How this vendor's VISA is installed, from its role among the 32-bit providers (primary
		/// or secondary), whether another vendor's VISA is installed and whether the visa32
		/// library is there. statusInfo gets the providers, "company,role" separated by "; ".
		/// </summary>
		public static AgilentVisaStatus GetAgilentVisaStatus(out string statusInfo)
		{
			string[] providers = StateValues("Visa32");
			statusInfo = string.Join("; ", providers);
			string own = providers.FirstOrDefault(p => p.StartsWith(ServConstants.AgilentCompanyName + ","));
			bool other = providers.Any(p => !p.StartsWith(ServConstants.AgilentCompanyName + ","));
			bool visa32 = File.Exists(IoPaths.InInstallFolder("system32/visa32.dll"));
			if (own == null) return AgilentVisaStatus.NotInstalled;
			if (own.EndsWith(",primary"))
			{
				if (!visa32) return AgilentVisaStatus.InstalledAsPrimaryButVisa32Missing;
				return other ? AgilentVisaStatus.InstalledAsPrimaryButOverwritten : AgilentVisaStatus.InstalledAsPrimary;
			}
			if (other) return AgilentVisaStatus.InstalledAsSecondary;
			return visa32 ? AgilentVisaStatus.InstalledAsPrimaryButOperatingSecondary : AgilentVisaStatus.InstalledAsSecondaryOperatingAsSecondary;
		}
		/// <summary>
		/// The interfaces of this computer, each as "NAME TYPE", e.g. "GPIB0 GPIB".
		/// </summary>
		public static string[] FindInterfaces()
		{
			return Request("interfaces");
		}
		/// <summary>
		/// The VISA addresses of the devices on an interface.
		/// </summary>
		public static string[] FindResources(string interfaceName)
		{
			return Request("resources " + interfaceName);
		}
		/// <summary>
		/// Sends a command to a device and returns its answer; null when nothing answers. A LAN
		/// socket instrument on this computer (TCPIPn::127.0.0.1::port::SOCKET) is asked on its
		/// own port; the others through the bus.
		/// </summary>
		public static string Query(string visaAddress, string command)
		{
			string[] parts = visaAddress.Split(new string[] { "::" }, StringSplitOptions.None);
			if (parts.Length != 4 || !parts[0].StartsWith("TCPIP") || parts[1] != "127.0.0.1" || parts[3] != "SOCKET")
			{
				return Request("query " + visaAddress + " " + command).FirstOrDefault();
			}
			try
			{
				using (TcpClient connection = new TcpClient(parts[1], Convert.ToInt32(parts[2])))
				{
					connection.ReceiveTimeout = 2000;
					StreamWriter writer = new StreamWriter(connection.GetStream());
					writer.AutoFlush = true;
					writer.WriteLine(command);
					return new StreamReader(connection.GetStream()).ReadLine();
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(visaAddress + ": " + exception.Message, "IocUtility.Query");
				return null;
			}
		}
		/// <summary>
		/// The VISA addresses of the LAN instruments announcing themselves (mDNS) now.
		/// </summary>
		public static string[] AnnouncedLanInstruments()
		{
			return Request("announced");
		}
		/// <summary>
		/// Whether the 488 driver is enabled, as the options dialog last recorded it.
		/// </summary>
		public static bool Agilent488EnableState
		{
			get { return Convert.ToInt32(IoRegistry.ReadValue("Agilent488Enabled", 1)) != 0; }
			set { IoRegistry.WriteValue("Agilent488Enabled", value ? 1 : 0); }
		}
		public static string EnableGpib32Name { get { return "gpib-32.dll"; } }
		public static string DisableGpib32Name { get { return "gpib-32.dll.disabled"; } }
		/// <summary>
		/// The company names recorded in the enabled GPIB-32 library and in the original one it
		/// replaced (gpib-32.orig), in system32 and SysWow64; empty when the file is absent.
		/// </summary>
		public static string GpibDash32CompanyName { get { return CompanyName("system32/" + EnableGpib32Name); } }
		public static string GpibDash32OrigCompanyName { get { return CompanyName("system32/gpib-32.orig"); } }
		public static string GpibDash32SysWow64CompanyName { get { return CompanyName("syswow64/" + EnableGpib32Name); } }
		public static string GpibDash32OrigSysWow64CompanyName { get { return CompanyName("syswow64/gpib-32.orig"); } }
		private static string CompanyName(string file)
		{
			string path = IoPaths.InInstallFolder(file);
			return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
		}
		/// <summary>
		/// Renames the GPIB-32 library from the other of the enable/disable names to newName;
		/// false when it cannot.
		/// </summary>
		public static bool RenameGpib32Dll(string newName)
		{
			return RenameGpib32("system32", newName);
		}
		public static bool RenameGpib32SysWow64Dll(string newName)
		{
			return RenameGpib32("syswow64", newName);
		}
		private static bool RenameGpib32(string folder, string newName)
		{
			string oldName = newName == EnableGpib32Name ? DisableGpib32Name : EnableGpib32Name;
			try
			{
				File.Move(IoPaths.InInstallFolder(folder + "/" + oldName), IoPaths.InInstallFolder(folder + "/" + newName));
				return true;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.Message, "IocUtility.RenameGpib32");
				return false;
			}
		}
		public static int GetSavedGpib32Status(bool sysWow64)
		{
			return sysWow64 ? IoRegistry.Gpib32StatusSysWow64 : IoRegistry.Gpib32Status;
		}
	}

	/// <summary>
	/// The installed VISA providers.
	/// </summary>
	public class AgtVisaCMBase
	{
		/// <summary>
		/// The VISA providers installed for 64-bit applications.
		/// </summary>
		public static int InstalledVisaCount
		{
			get { return IocUtility.StateValues("Visa64").Length; }
		}
	}
}
