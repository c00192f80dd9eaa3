/*
 * Runs the full windowed program and checks what it shows, saves and returns. It is run either
 * in-process through AceRun.Main, whose callbacks act on its windows in turn, or as a separate
 * process through AceRun.Start. The last test drives a separate process with keystrokes and clicks
 * sent to the X display by an external tool.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.TaskGuide.Forms;
using Xunit;

namespace Ace.Tests
{
	[Collection("ace.exe")]
	public class StartTests
	{
		/// <summary>
		/// The user settings file that the first test writes before start and reads back after
		/// exit.
		/// </summary>
		static string SettingsFile
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Agilent", "ace", "UserSettings.xml"); }
		}

		[Fact]
		public void StartShowsPanesTreeMenusAndStatusBarAndExitSavesTheWindowSettings()
		{
			HostTests.Server();
			Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
			// The preset width of 900 and the hidden toolbar must be applied at start, and the
			// width must be written back at exit.
			File.WriteAllText(SettingsFile, "<settings><setting name=\"Application.ApplicationWidth\" value=\"900\" /><setting name=\"Application.ToolbarVisible\" value=\"False\" /><setting name=\"IolsVersionUpdate.LastCheck\" value=\"" + DateTime.Now.ToString("o") + "\" /></settings>");
			ApplicationWindow window = null;
			Control guide = null, explorer = null;
			int width = 0, rootNodes = 0, panels = 0;
			string fileMenu = null;
			bool toolbarVisible = true, guideVisible = true;

			// The callback returns false while it closes the welcome window or while the main
			// window is not yet visible. It returns true only after recording the state and
			// closing the window.
			int status = AceRun.Main(new string[0], () =>
			{
				if (AceRun.Close<WelcomeWindow>()) return false;
				window = ApplicationMain.m_applicationWindow;
				if (window == null || !window.Visible) return false;
				width = window.Width;
				toolbarVisible = window.ToolbarVisible;
				guide = window.ActiveGuideView;
				explorer = window.ActiveOperationalView;
				rootNodes = explorer.Controls.OfType<TreeView>().Single().Nodes.Count;
				panels = window.Controls.OfType<StatusBar>().Single().Panels.Count;
				fileMenu = window.Menu.MenuItems[0].Text;
				// The click hides the task guide, so the settings saved at exit must hold
				// TaskGuideVisible as False.
				window.Menu.MenuItems[2].MenuItems[0].PerformClick();	// View > Task Guide
				guideVisible = window.GuideVisible;
				window.Close();
				return true;
			});

			Assert.Equal(0, status);
			Assert.IsType<TaskGuideView>(guide);
			Assert.IsType<InstrumentExplorerView>(explorer);
			Assert.Equal(1, rootNodes);
			Assert.Equal(4, panels);
			Assert.Equal("&File", fileMenu);
			Assert.Equal(900, width);
			Assert.False(toolbarVisible);
			Assert.False(guideVisible);
			string saved = File.ReadAllText(SettingsFile);
			Assert.Contains("name=\"Application.TaskGuideVisible\" value=\"False\"", saved);
			Assert.Contains("name=\"Application.ApplicationWidth\" value=\"900\"", saved);
		}

		[Fact]
		public void ExitWithARebootNeededAsksOnceMoreAndYesEndsWithOneAndCallsTheReboot()
		{
			HostTests.Server();
			AceRun.Settings();
			string visaIni = IoPaths.InInstallFolder("visa.ini");
			string state = File.ReadAllText(visaIni);
			// Setting the flag in visa.ini makes the program ask about a reboot at start and again
			// at exit. The finally block restores the file and clears RebootRequested.
			File.WriteAllText(visaIni, state.Replace("RebootRequired=0", "RebootRequired=1"));
			string title = ResMgr.GetString("Application_ApplicationName");
			Appended tools = new Appended("tools.log");
			try
			{
				// The callbacks act in order: No at the first prompt, closing the window once it
				// exists, then Yes at the exit prompt.
				int status = AceRun.Main(new string[0],
					() => AceRun.Answer(title, "No"),	// the prompt at start
					() => { if (AceRun.Window == null) return false; AceRun.Window.Close(); return true; },
					() => AceRun.Answer(title, "Yes"));	// the prompt at exit
				Assert.Equal((int)ApplicationStatus.RebootRequired, status);
				// Waits until "shutdown" appears in tools.log, where the reboot command must be
				// recorded.
				Assert.Contains("shutdown -r -t 0", tools.Wait("shutdown"));
			}
			finally
			{
				File.WriteAllText(visaIni, state);
				ApplicationMain.RebootRequested = false;
			}
		}

		[Fact]
		public void ASecondStartWhileOneRunsEndsWithThree()
		{
			HostTests.Server();
			AceRun.Settings();
			// The "Assembly Information" line in ace.log marks the first instance as started
			// before the second start is tried. The first instance is killed in the finally block.
			Process first = AceRun.Start("");
			try
			{
				new Appended("ace.log").Wait("Assembly Information");
				Assert.Equal((int)ApplicationStatus.ApplicationRunning, AceRun.ExitCode(AceRun.Start("")));
			}
			finally
			{
				first.Kill();
			}
		}

		/// <summary>
		/// Runs xdotool, as a user's keys and mouse on the display, for a minute at most; the first
		/// line it prints.
		/// </summary>
		private static string Xdotool(string arguments)
		{
			// The timeout command ends the tool after 60 s. Only the first printed line, such as a
			// window id, is returned.
			Process xdotool = Process.Start(new ProcessStartInfo("timeout", "60 xdotool " + arguments) { UseShellExecute = false, RedirectStandardOutput = true });
			string output = xdotool.StandardOutput.ReadToEnd();
			xdotool.WaitForExit();
			return output.Split('\n')[0];
		}

		/// <summary>
		/// The visible window with this title, looked for over a minute at most: xdotool's search ends
		/// with an X error when a window (the splash) goes away while it looks.
		/// </summary>
		private static string Search(string title)
		{
			string window = string.Empty;
			// Tries up to 120 times, about a minute. The sleep sits in the loop's increment, so it
			// also follows the successful search. The ^ and $ anchors require an exact title.
			for (int i = 0; i < 120 && window.Length == 0; i++, Thread.Sleep(500)) window = Xdotool("search --onlyvisible --name \"^" + title + "$\"");
			return window;
		}

		/// <summary>
		/// The program's own test of the error report: the options dialog's picture double-clicked twice.
		/// </summary>
		[Fact]
		public void AnExceptionInAWindowHandlerShowsTheErrorReportIsLoggedAndEndsWithTwo()
		{
			HostTests.Server();
			AceRun.Settings();
			Appended log = new Appended("ace.log");
			Process ace = AceRun.Start("");
			try
			{
				string window = Search("Instrument I/O Configuration");
				string options = string.Empty;
				// Up to 20 tries: Escape closes any open menu before alt+t o opens Tools >
				// Options.
				for (int i = 0; i < 20 && options.Length == 0; i++)
				{
					Xdotool("windowfocus " + window + " key Escape alt+t o sleep 0.5");	// Tools > Options
					options = Xdotool("search --onlyvisible --name \"Options$\"");
				}
				// ctrl+Tab moves to the dialog's next tab, then the picture there is
				// double-clicked twice.
				Xdotool("windowfocus " + options + " key ctrl+Tab sleep 0.5 mousemove --window " + options
					+ " 52 78 click --repeat 2 --delay 80 1 sleep 0.5 click --repeat 2 --delay 80 1");
				string report = Search(ResMgr.GetString("Application_ApplicationName") + " Error Report");
				// Return dismisses the report, after which the program must end with
				// UnhandledException.
				Xdotool("windowfocus " + report + " key Return");
				Assert.Equal((int)ApplicationStatus.UnhandledException, AceRun.ExitCode(ace));
			}
			finally
			{
				if (!ace.HasExited) ace.Kill();
			}
			// The handler must have logged the deliberately raised exception.
			Assert.Contains("[ApplicationExceptionHandlers.HandleException] System.ApplicationException: Intentionally generated error report.", log.ToString());
		}
	}
}
