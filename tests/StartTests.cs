using System;
using System.IO;
using System.Linq;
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
		static string SettingsFile
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Agilent", "ace", "UserSettings.xml"); }
		}

		[Fact]
		public void StartShowsPanesTreeMenusAndStatusBarAndExitSavesTheWindowSettings()
		{
			HostTests.Server();
			Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
			File.WriteAllText(SettingsFile, "<settings><setting name=\"Application.ApplicationWidth\" value=\"900\" /><setting name=\"Application.ToolbarVisible\" value=\"False\" /><setting name=\"IolsVersionUpdate.LastCheck\" value=\"" + DateTime.Now.ToString("o") + "\" /></settings>");
			ApplicationWindow window = null;
			Control guide = null, explorer = null;
			int width = 0, rootNodes = 0, panels = 0;
			string fileMenu = null;
			bool toolbarVisible = true, guideVisible = true;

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
	}
}
