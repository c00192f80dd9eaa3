using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.ApplicationBase.Datatypes;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs.DriverUpdate;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs.IolsVersionUpdate;
using Agilent.TMFramework.Connectivity.TaskGuide.Forms;
using Xunit;

namespace Ace.Tests
{
	/// <summary>
	/// The task guide, the dialogs' own logic and the options the dialogs store.
	/// </summary>
	[Collection("ace.exe")]
	public class DialogsTests
	{
		/// <summary>
		/// Each test gets new services, and their settings are initialized before any dialog or
		/// controller reads them.
		/// </summary>
		private static ApplicationServices Services()
		{
			ApplicationServices services = new ApplicationServices();
			services.SettingsManager.InitializeSettings();
			return services;
		}

		/// <summary>
		/// The guide is given an interface node twice. With the flag true it shows three links, and
		/// clicking them raises Add instrument, Modify interface and Discover resource in that
		/// order, each with the node as payload. With the flag false the Add instrument link is
		/// gone. With no node there are no links at all.
		/// </summary>
		[Fact]
		public void TaskGuideLinksOfAnInterfaceRaiseTheirTasksForTheNode()
		{
			TaskGuideView view = new TaskGuideView(Services());
			view.AddPages(view);
			TaskGuideController controller = (TaskGuideController)view.ViewController;
			List<ApplicationEventArgs> raised = new List<ApplicationEventArgs>();
			controller.SendApplicationEvent += (s, e) => raised.Add(e);
			IxTreeNode node = new IxTreeNode(new IocInterface("GPIB0", "GPIB", "System"));
			// OnLinkClicked is protected, so it is called through reflection with the link's first
			// link area, as a user's click would do.
			MethodInfo click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);

			controller.UpdateExplorerContext(node, true);
			foreach (LinkLabel link in view.Tasks.Controls)
			{
				click.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
			}
			Assert.Equal(new[] { ApplicationEventType.AddInstrument, ApplicationEventType.ModifyInterface, ApplicationEventType.DiscoverResource },
				raised.Select(e => e.EventType).ToArray());
			Assert.All(raised, e => Assert.Same(node, e.EventPayload));

			controller.UpdateExplorerContext(node, false);
			// Each link's Tag holds the event type it raises.
			Assert.DoesNotContain(view.Tasks.Controls.Cast<LinkLabel>(), l => (ApplicationEventType)l.Tag == ApplicationEventType.AddInstrument);
			controller.UpdateExplorerContext(null, true);
			Assert.Empty(view.Tasks.Controls);
		}

		[Fact]
		public void UpdateCheckComparesVersionsAndIsDueOnlyAfterTheInterval()
		{
			ApplicationServices services = Services();
			IolsVersionUpdateController update = new IolsVersionUpdateController(null, services);
			// A last check eight days ago makes a check due.
			services.SettingsManager.UserSettings.SetValue(IolsVersionUpdateController.LastCheckSetting, DateTime.Now.AddDays(-8).ToString("o"));
			Assert.True(update.IsTimeForUpdateCheck());

			update.InstalledVersion = "18.1.0";
			update.GetUpdateInformation();
			Assert.Equal(VersionUpdateStatus.UpdateAvailable, update.Status);
			// GetUpdateInformation records the check it made, so no check is due right after it.
			Assert.False(update.IsTimeForUpdateCheck());
			// Once the installed version equals the one found available, the status becomes
			// NoUpdate.
			update.InstalledVersion = update.AvailableVersion;
			update.GetUpdateInformation();
			Assert.Equal(VersionUpdateStatus.NoUpdate, update.Status);
			// Parts are compared as numbers, so 10 beats 9 and "18.10" comes out greater than
			// "18.9.5". Compared as text it would not, because "1" sorts before "9".
			Assert.True(IolsVersionUpdateController.CompareVersions("18.10", "18.9.5") > 0);
		}

		[Fact]
		public void UpdateCheckWithoutTheServiceIsUnavailable()
		{
			string installPath = Environment.GetEnvironmentVariable("ACE_INSTALL_PATH");
			// With ACE_INSTALL_PATH pointed at the temp folder the update service is not found,
			// and the status is Unavailable. The variable is set back afterwards.
			Environment.SetEnvironmentVariable("ACE_INSTALL_PATH", Path.GetTempPath());
			try
			{
				IolsVersionUpdateController update = new IolsVersionUpdateController(null, Services());
				update.InstalledVersion = "1.0";
				update.GetUpdateInformation();
				Assert.Equal(VersionUpdateStatus.Unavailable, update.Status);
			}
			finally
			{
				Environment.SetEnvironmentVariable("ACE_INSTALL_PATH", installPath);
			}
		}

		[Fact]
		public void DriverUpdateListsTheCatalogsDriversForTheModel()
		{
			using (DriverUpdateDialog dialog = new DriverUpdateDialog(Services()))
			{
				// A lower-case model still finds the catalog's two entries for it. An unknown
				// model empties the list.
				dialog.InitialInstrumentModel("34401a");
				ListBox drivers = dialog.Controls.OfType<ListBox>().Single();
				Assert.Equal(2, drivers.Items.Count);
				Assert.StartsWith("34401A IVI-COM/IVI-C driver", (string)drivers.Items[0]);
				dialog.InitialInstrumentModel("NOSUCH");
				Assert.Empty(drivers.Items);
			}
		}

		[Fact]
		public void InstallInformationIsTheFileOrUnavailable()
		{
			// GetInstallationInformation is private and static, so it is reached through
			// reflection.
			MethodInfo read = typeof(ApplicationController).GetMethod("GetInstallationInformation", BindingFlags.NonPublic | BindingFlags.Static);
			string text = (string)read.Invoke(null, null);
			Assert.Contains("Copyright \u00a9 2003", text);

			string dataPath = Environment.GetEnvironmentVariable("ACE_DATA_PATH");
			// With the data folder moved to the temp folder, the text is "Unavailable" followed by
			// a newline.
			Environment.SetEnvironmentVariable("ACE_DATA_PATH", Path.GetTempPath());
			try
			{
				Assert.Equal("Unavailable" + Environment.NewLine, (string)read.Invoke(null, null));
			}
			finally
			{
				Environment.SetEnvironmentVariable("ACE_DATA_PATH", dataPath);
			}
		}

		[Fact]
		public void ToolsItemsStartTheirToolsWithTheCodesArgumentsAndAMissingToolGreysItsItem()
		{
			HostTests.Server();
			AceRun.Settings();
			// With IoControlHidden at 0, the I/O control item asks to hide it, so the expected
			// line is "IoControl -s1".
			IoRegistry.WriteValue("IoControlHidden", 0);
			// Moving the VISA assistant's file away makes its item greyed. The file is moved back
			// in the finally block.
			File.Move(IoPaths.VisaAssistant, IoPaths.VisaAssistant + ".gone");
			Appended tools = new Appended("tools.log");
			string[] expected = { "InteractiveIO \n", "InteractiveLXI \n", "IOMonitor \n", "viFind32 -p\n", "viFind64 -p\n", "EventViewer \n",
				"IoControl -s1\n", "IoControl -e\n", "IoControl -r\n", "IoControl -h\n", "Explorer " + IoPaths.ProgrammingSamplesBasePath + "\n" };
			string log = null;
			bool assistantEnabled = true;
			try
			{
				Assert.Equal(0, AceRun.Main(new string[0], () =>
				{
					// This step repeats until the main window is shown and its startup work has
					// begun.
					if (AceRun.Window == null) return false;
					foreach (string item in new[] { "m_toolsInteractiveIoMenuItem", "m_toolsInteractiveLXIMenuItem", "m_toolsIOMonitorMenuItem",
						"m_toolsViFind32MenuItem", "m_toolsViFind64MenuItem", "m_toolsViewEventViewerMenuItem", "m_viewIOControlMenuItem",
						"m_toolsEditVxiResourceManagerMenuItem", "m_toolsRefreshVxiResourceManagerMenuItem", "m_toolsHideVxiResourceManagerMenuItem",
						"m_programmingSamplesMenuItem" })
					{
						// Item runs the menu's popup handler first, so every item's state is up to
						// date when it is clicked.
						AceRun.Item(item).PerformClick();
					}
					// This is read after the popup handler has run, since that handler greys the
					// item whose tool file is missing.
					assistantEnabled = AceRun.Item("m_toolsVisaAssistantMenuItem").Enabled;
					// The window is closed once the tools have started, as the program ends those it tracks.
					log = tools.Wait(expected).Replace("\r", "");
					AceRun.Window.Close();
					return true;
				}));
			}
			finally
			{
				File.Move(IoPaths.VisaAssistant + ".gone", IoPaths.VisaAssistant);
			}
			Assert.All(expected, line => Assert.Contains(line, log));
			Assert.False(assistantEnabled);
		}

		[Fact]
		public void HelpTopicsF1AndManualsStartTheirViewersAndAMissingManualHidesItsItem()
		{
			HostTests.Server();
			AceRun.Settings();
			// A missing manual hides its item instead of greying it. The file is moved back in the
			// finally block.
			File.Move(IoPaths.Agilent82350Guide, IoPaths.Agilent82350Guide + ".gone");
			Appended tools = new Appended("tools.log");
			string[] expected = { "HelpViewer " + IoPaths.AceHelpFile + " TableOfContents\n", "HelpViewer " + IoPaths.AceHelpFile + " KeywordIndex Explorer\n",
				"HelpViewer " + IoPaths.VisaComHelpFile + " TableOfContents\n", "xdg-open " + IoPaths.AgilentE5810Guide + "\n", "IExplore " + IoPaths.IoLibrariesReadme + "\n" };
			string log = null;
			bool guideVisible = true;
			try
			{
				Assert.Equal(0, AceRun.Main(new string[0], () =>
				{
					if (AceRun.Window == null) return false;
					AceRun.Item("m_helpHelpTopicsMenuItem").PerformClick();
					// F1 on the main window opens the help index at the Explorer keyword.
					AceRun.Key(AceRun.Window, Keys.F1);
					AceRun.Item("m_helpManualsVISACOMHelpMenuItem").PerformClick();
					AceRun.Item("m_helpManualsE5810GuideMenuItem").PerformClick();
					AceRun.Item("m_helpManualsIOLibReadMeMenuItem").PerformClick();
					guideVisible = AceRun.Item("m_helpManuals82350GuideMenuItem").Visible;
					log = tools.Wait(expected).Replace("\r", "");
					AceRun.Window.Close();
					return true;
				}));
			}
			finally
			{
				File.Move(IoPaths.Agilent82350Guide + ".gone", IoPaths.Agilent82350Guide);
			}
			Assert.All(expected, line => Assert.Contains(line, log));
			Assert.False(guideVisible);
		}

		[Fact]
		public void OptionsOkStoresTheVisaPxiAndAutoOptionsCancelKeepsThemAndF1ShowsTheirHelp()
		{
			HostTests.Server();
			AceRun.Settings();
			// OK also stores the 488 library's state; those values are restored with the options.
			string[] names = { VisaOption.LoggingValueName, VisaOption.DefaultLockWaitValueName, "LegacyPxiVisaAddressFormat", "Gpib32Status", "Gpib32StatusSysWow64" };
			// Each value is read with a default of 0 when it is absent, so that the finally block
			// can write it back.
			object[] before = names.Select(n => IoRegistry.ReadValue(n, 0)).ToArray();
			ApplicationOptionsDialog dialog = null;
			// The field is read from whatever dialog the variable holds at the call. The variable
			// is reassigned when the dialog is reopened.
			Func<string, ButtonBase> control = name => (ButtonBase)typeof(ApplicationOptionsDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
			// Auto discovery and auto configuration are always set opposite to each other, and
			// then the three named radio buttons are checked.
			Action<bool, string, string, string> set = (autoDiscovery, logging, lockWait, pxi) =>
			{
				((CheckBox)control("m_optionDlgAutoDiscoveryCheckBox")).Checked = autoDiscovery;
				((CheckBox)control("m_optionDlgAutoConfigCheckBox")).Checked = !autoDiscovery;
				foreach (string name in new[] { logging, lockWait, pxi }) ((RadioButton)control(name)).Checked = true;
			};
			bool reopened = false;
			Appended tools = new Appended("tools.log");
			string help = null;
			try
			{
				Assert.Equal(0, AceRun.Main(new string[0], () =>
				{
					if (AceRun.Window == null) return false;
					AceRun.Item("m_toolsOptionsMenuItem").PerformClick();
					return true;
				}, () =>
				{
					// The dialog is modal, so this step runs inside its message loop once it is
					// open.
					if ((dialog = AceRun.Open<ApplicationOptionsDialog>()) == null) return false;
					// F1 inside the dialog opens help at the options dialog keyword.
					AceRun.Key(dialog, Keys.F1);
					help = tools.Wait("KeywordIndex options dialog");
					set(true, "m_loggingEViewerRadioButton", "m_trueLockwaitRadioButton", "m_pxiLegacyFormatRadioButton");
					return AceRun.Answer(dialog.Text, "OK");
				}, () =>
				{
					// The step waits until OK has closed the dialog and its loop has returned, and
					// only then reopens it.
					if (dialog.Visible) return false;
					AceRun.Item("m_toolsOptionsMenuItem").PerformClick();
					return true;
				}, () =>
				{
					if ((dialog = AceRun.Open<ApplicationOptionsDialog>()) == null) return false;
					// The reopened dialog must show the values that OK stored.
					reopened = ((CheckBox)control("m_optionDlgAutoDiscoveryCheckBox")).Checked && !((CheckBox)control("m_optionDlgAutoConfigCheckBox")).Checked
						&& new[] { "m_loggingEViewerRadioButton", "m_trueLockwaitRadioButton", "m_pxiLegacyFormatRadioButton" }.All(n => ((RadioButton)control(n)).Checked);
					set(false, "m_loggingDWindowRadioButton", "m_falseLockwaitRadioButton", "m_pxiStandardFormatRadioButton");
					// Cancel discards the opposite values just set, so the checks below still find
					// the first set.
					return AceRun.Answer(dialog.Text, "Cancel");
				}, () =>
				{
					if (dialog.Visible) return false;
					AceRun.Window.Close();
					return true;
				}));
				Assert.True(reopened);
				Assert.Contains("HelpViewer " + IoPaths.AceHelpFile + " KeywordIndex options dialog", help);
				// What OK stored reaches the VISA options and the registry.
				Assert.Equal(LoggingValue.EventlogViewer, VisaOption.Logging);
				Assert.True(VisaOption.DefaultLockWait);
				Assert.True(IoRegistry.IsLegacyPxiVisaAddressFormat);
				// A new manager loads the saved user settings, not the ones the run kept in
				// memory.
				Settings saved = new SettingsManager().UserSettings;
				saved.LoadSettings();
				Assert.Equal("True", saved.GetValue("ApplicationUtilities.AutoDiscoveryEnabled"));
				Assert.Equal("False", saved.GetValue("ApplicationUtilities.AutoConfigurationEnabled"));
			}
			finally
			{
				// The VISA, PXI and 488 values read before the run are written back.
				for (int i = 0; i < names.Length; i++) IoRegistry.WriteValue(names[i], before[i]);
			}
		}

		[Fact]
		public void WelcomeWindowOkSavesItsStartupChoiceAndAboutShowsTheInstalledVersionAndVisaState()
		{
			HostTests.Server();
			AceRun.Settings();
			Form dialog = null;
			string version = null, text = null;

			Assert.Equal(0, AceRun.Main(new string[0], () =>
			{
				if (AceRun.Window == null) return false;
				AceRun.Item("m_viewWelcomeWindowMenuItem").PerformClick();
				return true;
			}, () =>
			{
				if ((dialog = AceRun.Open<WelcomeWindow>()) == null) return false;
				// The welcome window's only check box is its startup choice. OK saves it as
				// ShowWelcomeWindow True.
				dialog.Controls.OfType<CheckBox>().Single().Checked = true;
				return AceRun.Answer(dialog.Text, "OK");
			}, () =>
			{
				if (dialog.Visible) return false;
				AceRun.Item("m_helpAboutMenuItem").PerformClick();
				return true;
			}, () =>
			{
				if ((dialog = AceRun.Open<AboutBoxForm>()) == null) return false;
				// The About box's only label holds the version, and its only text box holds the
				// VISA state.
				version = dialog.Controls.OfType<Label>().Single().Text;
				text = dialog.Controls.OfType<TextBox>().Single().Text;
				return AceRun.Answer(dialog.Text, "OK");
			}, () =>
			{
				if (dialog.Visible) return false;
				AceRun.Window.Close();
				return true;
			}));
			Settings saved = new SettingsManager().UserSettings;
			saved.LoadSettings();
			Assert.Equal("True", saved.GetValue("Application.ShowWelcomeWindow"));
			Assert.Equal("Version 18.1.0", version);
			// The state text is the resource format with the version filled in, and no placeholder
			// may be left in it.
			Assert.Contains(string.Format(ResMgr.GetString("Status_AgilentVisaPrimary"), "18.1.0"), text);
			Assert.DoesNotContain("{0}", text);
		}
	}
}
