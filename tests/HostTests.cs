/*
 * Tests the program's host utilities against a separately started configuration server and against
 * temporary install folders. Server starts that server once per run, waits until it answers and
 * publishes its port in ACE_SERVER_PORT, and every test calls it before anything else. Request
 * then talks to the server as a second client would. WithInstallFolder points ACE_INSTALL_PATH at
 * a fresh folder for the file-based tests. The shared collection keeps these tests from running in
 * parallel with the other "ace.exe" tests, since they share the static port and the environment
 * variables.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Agilent.TMFramework.Connectivity;
using Xunit;

namespace Ace.Tests
{
	/// <summary>
	/// IocUtility, the program's side of the configuration server and of the I/O libraries,
	/// against the server stand-in and the stand-in state files.
	/// </summary>
	[Collection("ace.exe")]
	public class HostTests
	{
		/// <summary>
		/// Zero means the server has not been started yet. Once set, it is shared by every test in
		/// the collection, including other classes that call Server.
		/// </summary>
		private static int s_port;

		/// <summary>
		/// Starts the configuration-server stand-in once for the test run, on a free loopback port
		/// that ACE_SERVER_PORT names; it ends with the run.
		/// </summary>
		public static int Server()
		{
			if (s_port == 0)
			{
				// Port 0 lets the system choose a free port. The listener is stopped at once so
				// that the server process can bind that port.
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				s_port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/NkoServer/bin/Debug/net48/NkoServer.exe");
				// Output is redirected and read asynchronously below, so the pipe is drained and
				// the child is not left blocked on writes.
				ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + s_port) { UseShellExecute = false, RedirectStandardOutput = true };
				Process server = Process.Start(start);
				server.BeginOutputReadLine();
				// Both hooks kill the server, so it does not outlive the test run.
				AppDomain.CurrentDomain.DomainUnload += (s, e) => server.Kill();
				AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
				// Polls up to 100 times at 100 ms, about 10 s, until a "lan" request gets any
				// answer; Request returns null while the connection is refused. If the server
				// never answers, the loop simply ends and the later assertions fail.
				for (int i = 0; i < 100 && Request("lan") == null; i++) Thread.Sleep(100);
			}
			// Set on every call, not only the first, because SilentTests points the variable at
			// port 1 and then calls Server again to restore it.
			Environment.SetEnvironmentVariable("ACE_SERVER_PORT", s_port.ToString());
			return s_port;
		}
		/// <summary>
		/// Sends one request as another client of the server would; the first answer line.
		/// </summary>
		internal static string Request(string request)
		{
			try
			{
				using (TcpClient connection = new TcpClient("127.0.0.1", s_port))
				{
					StreamWriter writer = new StreamWriter(connection.GetStream()) { AutoFlush = true };
					writer.WriteLine(request);
					// ReadToEnd waits until the server ends the stream, and only the text before
					// the first newline is returned. An empty answer yields an empty string, not
					// null.
					return new StreamReader(connection.GetStream()).ReadToEnd().Split('\n')[0];
				}
			}
			catch (SocketException)
			{
				// Null means nobody is listening yet; Server's startup poll depends on this.
				return null;
			}
		}
		/// <summary>
		/// Runs the test with ACE_INSTALL_PATH set to a new temp folder that contains system32. In
		/// the finally block the previous value is restored and the folder is deleted recursively,
		/// even when the test throws.
		/// </summary>
		private static void WithInstallFolder(Action<string> test)
		{
			string installPath = Environment.GetEnvironmentVariable("ACE_INSTALL_PATH");
			string folder = Path.Combine(Path.GetTempPath(), "ace-host-" + Guid.NewGuid());
			Directory.CreateDirectory(Path.Combine(folder, "system32"));
			Environment.SetEnvironmentVariable("ACE_INSTALL_PATH", folder);
			try
			{
				test(folder);
			}
			finally
			{
				Environment.SetEnvironmentVariable("ACE_INSTALL_PATH", installPath);
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// While another client holds the lock, AceLock(true) fails. Once released, this process
		/// takes it, and a started program then ends with AceLockFailed. After this process
		/// releases it, the program succeeds.
		/// </summary>
		[Fact]
		public void AceLockIsRefusedWhileAnotherHolderHasItAndHeldUntilReleased()
		{
			Server();
			using (TcpClient other = new TcpClient("127.0.0.1", s_port))
			{
				StreamReader reader = new StreamReader(other.GetStream());
				StreamWriter writer = new StreamWriter(other.GetStream()) { AutoFlush = true };
				writer.WriteLine("lock");
				reader.ReadLine();
				Assert.False(IocUtility.AceLock(true));
				writer.WriteLine("unlock");
				// Reads until the stream ends, so the unlock has been handled before this process
				// tries to take the lock.
				reader.ReadToEnd();
			}
			Assert.True(IocUtility.AceLock(true));
			Assert.Equal((int)ApplicationStatus.AceLockFailed, AceRun.ExitCode(AceRun.Start("auto")));
			Assert.True(IocUtility.AceLock(false));
			Assert.Equal((int)ApplicationStatus.Success, AceRun.ExitCode(AceRun.Start("auto")));
		}

		/// <summary>
		/// The queue is flushed first so that an event left from an earlier test cannot satisfy the
		/// read. A read on the empty queue returns false after its 100 ms timeout.
		/// </summary>
		[Fact]
		public void PostedConfigurationEventIsReadAndAnEmptyQueueTimesOut()
		{
			Server();
			IocUtility.ConfigEventQueue_Flush();
			Request("post add:GPIB0");
			string message;
			Assert.True(IocUtility.ConfigEventQueue_ReadMessageBlock(out message, 5000));
			Assert.Equal("add:GPIB0", message);
			Assert.False(IocUtility.ConfigEventQueue_ReadMessageBlock(out message, 100));
		}

		/// <summary>
		/// A wait reports 1 for startup, 2 for shutdown and 0 on timeout. A signal is reported
		/// again until its reset call, so the shutdown signal is reset at the end for later tests.
		/// </summary>
		[Fact]
		public void LanServerSignalsStayUntilReset()
		{
			Server();
			IocUtility.LanServerStartupShutdownWait(0);
			Request("lan start");
			Assert.Equal(1, IocUtility.LanServerStartupShutdownWait(5000));
			Assert.True(IocUtility.LanServerRunning());
			IocUtility.ResetLanServerStartupEvent();
			Assert.Equal(0, IocUtility.LanServerStartupShutdownWait(100));
			Request("lan stop");
			Assert.Equal(2, IocUtility.LanServerStartupShutdownWait(5000));
			IocUtility.ResetLanServerShutdownEvent();
		}

		/// <summary>
		/// Each ini line names a provider and its role. The status depends on whether the checked
		/// provider's first line is primary, whether system32 holds visa32.dll, and whether a later
		/// line claims primary. It is NotInstalled when the provider has no line.
		/// </summary>
		[Fact]
		public void VisaStatusFollowsTheRoleTheOtherProvidersAndTheVisa32Library()
		{
			WithInstallFolder(folder =>
			{
				string ini = Path.Combine(folder, "visa.ini");
				string info;
				File.WriteAllText(ini, "Visa32=Agilent Technologies,primary\n");
				Assert.Equal(AgilentVisaStatus.InstalledAsPrimaryButVisa32Missing, IocUtility.GetAgilentVisaStatus(out info));
				File.WriteAllText(Path.Combine(folder, "system32", "visa32.dll"), "");
				Assert.Equal(AgilentVisaStatus.InstalledAsPrimary, IocUtility.GetAgilentVisaStatus(out info));
				File.AppendAllText(ini, "Visa32=Example Instruments,primary\n");
				Assert.Equal(AgilentVisaStatus.InstalledAsPrimaryButOverwritten, IocUtility.GetAgilentVisaStatus(out info));
				File.WriteAllText(ini, "Visa32=Agilent Technologies,secondary\nVisa32=Example Instruments,primary\nVisa64=Example Instruments\n");
				Assert.Equal(AgilentVisaStatus.InstalledAsSecondary, IocUtility.GetAgilentVisaStatus(out info));
				Assert.Equal(1, AgtVisaCMBase.InstalledVisaCount);
				File.WriteAllText(ini, "Visa32=Example Instruments,primary\n");
				Assert.Equal(AgilentVisaStatus.NotInstalled, IocUtility.GetAgilentVisaStatus(out info));
			});
		}

		/// <summary>
		/// The file's text is what GpibDash32CompanyName reads back. After the disabling rename,
		/// the name reads empty, and a second disable fails because the file is no longer there.
		/// </summary>
		[Fact]
		public void Gpib32RenameMovesTheLibraryAndFailsWhenItIsNotThere()
		{
			WithInstallFolder(folder =>
			{
				File.WriteAllText(Path.Combine(folder, "system32", "gpib-32.dll"), "Agilent Technologies\n");
				Assert.Equal("Agilent Technologies", IocUtility.GpibDash32CompanyName);
				Assert.True(IocUtility.RenameGpib32Dll(IocUtility.DisableGpib32Name));
				Assert.Equal(string.Empty, IocUtility.GpibDash32CompanyName);
				Assert.False(IocUtility.RenameGpib32Dll(IocUtility.DisableGpib32Name));
				Assert.True(IocUtility.RenameGpib32Dll(IocUtility.EnableGpib32Name));
				Assert.Equal("Agilent Technologies", IocUtility.GpibDash32CompanyName);
			});
		}
	}
}
