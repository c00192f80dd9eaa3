using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;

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
	/// environment variable ACE_SERVER_PORT); each request is one line, each answer one line.
	/// </summary>
	public static class IocUtility
	{
		private static TcpClient s_lockConnection;
		private static StreamWriter s_lockWriter;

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
					s_lockWriter.WriteLine("UNLOCK");
					s_lockConnection.Close();
					s_lockConnection = null;
					return true;
				}
				if (s_lockConnection != null) return true;
				TcpClient connection = new TcpClient("127.0.0.1", ServerPort);
				StreamWriter writer = new StreamWriter(connection.GetStream());
				writer.AutoFlush = true;
				StreamReader reader = new StreamReader(connection.GetStream());
				writer.WriteLine("LOCK");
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
		public static void ConfigEventQueue_Flush()
		{
		}
		public static bool ConfigEventQueue_ReadMessageBlock(out string message, int timeoutMs)
		{
			message = null;
			System.Threading.Thread.Sleep(timeoutMs);
			return false;
		}
		public static bool LanServerRunning()
		{
			return false;
		}
		public static int LanServerStartupShutdownWait(int timeoutMs)
		{
			System.Threading.Thread.Sleep(timeoutMs);
			return 0;
		}
		public static void ResetLanServerStartupEvent()
		{
		}
		public static void ResetLanServerShutdownEvent()
		{
		}
		public static bool IoControlRunning()
		{
			return false;
		}
		public static bool RebootRequired
		{
			get { return false; }
		}
		public static bool IsRunning64Bit
		{
			get { return Environment.Is64BitProcess; }
		}
		public static AgilentVisaStatus GetAgilentVisaStatus(out string statusInfo)
		{
			statusInfo = string.Empty;
			return AgilentVisaStatus.NotInstalled;
		}
		/// <summary>
		/// The interfaces of this computer, each as "NAME TYPE", e.g. "GPIB0 GPIB".
		/// </summary>
		public static string[] FindInterfaces()
		{
			return new string[0];
		}
		/// <summary>
		/// The VISA addresses of the devices on an interface.
		/// </summary>
		public static string[] FindResources(string interfaceName)
		{
			return new string[0];
		}
		/// <summary>
		/// Sends a command to a device and returns its answer; null when nothing answers.
		/// </summary>
		public static string Query(string visaAddress, string command)
		{
			return null;
		}
		/// <summary>
		/// The VISA addresses of the LAN instruments announcing themselves (mDNS) now.
		/// </summary>
		public static string[] AnnouncedLanInstruments()
		{
			return new string[0];
		}
		public static bool Agilent488EnableState { get; set; }
		public static string EnableGpib32Name { get { return "gpib-32.dll"; } }
		public static string DisableGpib32Name { get { return "gpib-32.dll.disabled"; } }
		public static string GpibDash32CompanyName { get { return string.Empty; } }
		public static string GpibDash32OrigCompanyName { get { return string.Empty; } }
		public static string GpibDash32SysWow64CompanyName { get { return string.Empty; } }
		public static string GpibDash32OrigSysWow64CompanyName { get { return string.Empty; } }
		public static bool RenameGpib32Dll(string newName)
		{
			return false;
		}
		public static bool RenameGpib32SysWow64Dll(string newName)
		{
			return false;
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
		public static int InstalledVisaCount
		{
			get { return 0; }
		}
	}
}
