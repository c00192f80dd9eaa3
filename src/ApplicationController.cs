/*
 * Central controller of a Windows Forms tool for configuring instrument connections. It receives
 * the ApplicationEventArgs raised by the main window, the task guide controller, the instrument
 * explorer view and the options dialogs, and ReceiveApplicationEvent dispatches each event type to
 * explorer operations, modal dialogs, help viewers or external programs. The constructor takes the
 * shared services, resolves the explorer view from a Unity container, docks both views in the
 * window and creates two watchers that report to the window directly. The ApplicationStartup event
 * starts those watchers and shows the welcome and reboot prompts. The exit, save and reboot events
 * save, run the non-saving shutdown and call Application.Exit, while Dispose runs that shutdown
 * without saving. State shared across events is the last selected tree node, which becomes the
 * target of any event without a node payload, the node whose context menu was last built, and the
 * list of started processes that shutdown kills.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Unity; using Unity.Lifetime;
using Agilent.TMFramework.Connectivity.ApplicationUtilities;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs.DriverUpdate;
using Agilent.TMFramework.Connectivity.TaskGuide.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;
using Diagnostics = System.Diagnostics;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Owns the main window's two docked views and answers the ApplicationEvents they raise. The
	/// constructor and CreateApplicationOptionsDialog subscribe ReceiveApplicationEvent to each
	/// source, so user commands from menus, toolbar, guide pages, explorer and options dialogs all
	/// meet in one switch.
	/// </summary>
	public class ApplicationController : IDisposable
	{
		/// <summary>
		/// Name of the text file read by GetInstallationInformation. It is joined to
		/// IoPaths.IoLogPath, so the file is looked up in the log folder and not beside the
		/// executable.
		/// </summary>
		const string InstallConfigFileName = "Agilent IO Libraries Information.txt";
		//- member data
        private ApplicationServices m_services = null;
		/// <summary>
		/// Help wrapper taken from ApplicationServices. CHM manuals and the help table of contents
		/// open through it, and shutdown calls CloseAll on it.
		/// </summary>
		private HelpWrapper m_help = null;
		/// <summary>
		/// Source of the per-user text setting that decides whether the welcome window appears at
		/// startup, and where the dialog's choice is written back.
		/// </summary>
		private SettingsManager m_settings = null;
		/// <summary>
		/// Undo stack taken from ApplicationServices. Startup clears it, the ApplicationUndo event
		/// pops it, and its UndoEnabled event refreshes the toolbar through ReceiveUndoStackEvent.
		/// </summary>
		private UndoStack m_undo = null;
		//-
		private ApplicationWindow m_applicationWindow = null;
		/// <summary>
		/// Guide view docked on the left. Its controller is read from ViewController by a direct
		/// cast in the constructor, and its Shutdown is called during the non-saving shutdown.
		/// </summary>
		private TaskGuideView m_taskGuideView = null;
		private TaskGuideController m_taskGuideController = null;
		/// <summary>
		/// Operational view resolved from the container. Its IocExplorer controller, kept in the
		/// next field, carries out the discovery, add, modify, delete, enable and remote IO
		/// commands dispatched by ReceiveApplicationEvent.
		/// </summary>
		private IInstrumentExplorerView m_instrumentExplorerView = null;
		private IContextController m_instrumentExplorerController = null;
		/// <summary>
		/// Last node reported by an UpdateExplorerContext event. ReceiveApplicationEvent uses it as
		/// the target whenever an event carries no IxTreeNode payload, and it stays null until the
		/// first such event arrives.
		/// </summary>
		private IxTreeNode m_selectedIxTreeNode = null;
		/// <summary>
		/// Node whose context menu was built last. StartInteractiveIoContextMenu_Click reads it,
		/// because the menu item's Click handler receives no node of its own.
		/// </summary>
		private IxTreeNode m_contextMenuIxTreeNode = null;
		/// <summary>
		/// Processes started for PDF manuals, the HTML readme and the samples folder window.
		/// PerformNonSaveApplicationShutdown kills each one still running. Only Process objects may
		/// be added, because the shutdown loop casts every entry to Process.
		/// </summary>
		private ArrayList m_processList = null;
		//-
		private ConfigurationWatcher m_configurationWatcher = null;
		/// <summary>
		/// Both watchers forward their events straight to the window's ReceiveApplicationEvent
		/// rather than to this controller. They are created idle here, started by
		/// PerformApplicationStartup and stopped in PerformNonSaveApplicationShutdown.
		/// </summary>
		private RemoteIoWatcher m_remoteIoWatcher = null;
		//-
		private bool m_disposed = false;


		//- construction
		public ApplicationController(ApplicationWindow window, ApplicationServices services)
		{
            // The static IocAgent references are filled from the container before any view is
            // built here. They are shared process-wide, so a second controller would replace the
            // values set by the first.
            IocAgent.AgentDiscovery = services.Container.Resolve<IConfigAgentDiscovery>(); 
            IocAgent.ConfigurationDataManager = services.Container.Resolve<IConfigDataManager>(); 

			//- save application wide service references
			m_services = services;
			// The three service references are copied once and read from the fields afterwards.
			// m_services is still kept for container lookups and for the options dialog and
			// properties views that need the whole service set.
			m_help = services.HelpWrapper;
			m_settings = services.SettingsManager;
			m_undo = services.UndoStack;
			//-
			IProgressDialog dialog = SplashManager.SplashScreen;
			// The splash screen receives progress raised through OnProgressEvent, for as long as
			// it stays subscribed.
			SendProgressEvent += new ProgressEventHandler(dialog.ReceiveProgressEvent);
			//-
			m_undo.SendUndoStackEvent += new UndoStackEventHandler(ReceiveUndoStackEvent);
			//- initialize the master window
			m_applicationWindow = window;
			// Events raised by the window itself, such as startup, menu and toolbar commands,
			// enter the same dispatcher as those from the two views.
			m_applicationWindow.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);
			//-
			m_taskGuideView = new TaskGuideView(services);
			// The view adds its pages with itself passed as the argument, before the view title
			// and controller are read below.
			m_taskGuideView.AddPages(m_taskGuideView);
			m_taskGuideView.ViewTitle = ResMgr.GetString("ViewTitle_TaskGuide");
			// Direct cast. If ViewController is not a TaskGuideController, construction fails with
			// InvalidCastException before any explorer wiring happens.
			m_taskGuideController = (TaskGuideController) m_taskGuideView.ViewController;
			m_taskGuideController.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);
			m_taskGuideController.SendContextMenuEvent += new ContextMenuEventHandler(ReceiveContextMenuEvent);

            // Resolved from the container rather than constructed, so the concrete explorer view
            // is whatever the container has registered for IInstrumentExplorerView.
            m_instrumentExplorerView = m_services.Container.Resolve<IInstrumentExplorerView>();
			m_instrumentExplorerView.ViewTitle = ResMgr.GetString("ViewTitle_InstrumentExplorer");
			// The explorer controller is taken from the view. IsAddInstrumentAllowed,
			// IsVxiInterfacePresent, IsRemoteIoServerRunning, ServiceInstance and most switch
			// cases all go through this reference.
			m_instrumentExplorerController = m_instrumentExplorerView.IocExplorer;
			m_instrumentExplorerView.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);
			m_instrumentExplorerView.SendContextMenuEvent += new ContextMenuEventHandler(ReceiveContextMenuEvent);
			//- dock the default window inside the application's main frame
			m_applicationWindow.ActiveGuideView = m_taskGuideView;
			// The 'as' cast yields null if the resolved view is not a Control, and in that case
			// the window receives a null operational view.
			m_applicationWindow.ActiveOperationalView = m_instrumentExplorerView as Control;
			//-
			m_processList = new ArrayList();
			//-
			m_configurationWatcher = new ConfigurationWatcher();
			m_configurationWatcher.SendApplicationEvent += new ApplicationEventHandler(m_applicationWindow.ReceiveApplicationEvent);
			//-
			m_remoteIoWatcher = new RemoteIoWatcher();
			m_remoteIoWatcher.SendApplicationEvent += new ApplicationEventHandler(m_applicationWindow.ReceiveApplicationEvent);
		}
		/// <summary>
		/// Finalizer path. Dispose(false) only sets the disposed flag, so no shutdown work runs
		/// from the finalizer.
		/// </summary>
		~ApplicationController ()
		{
			this.Dispose(false);
		}
		/// <summary>
		/// Runs the non-saving shutdown once: child processes are killed, help windows closed,
		/// watchers stopped and both views shut down. Nothing is saved here, so a caller that wants
		/// changes kept must raise ApplicationExit, ApplicationSave or ApplicationReboot first.
		/// </summary>
		public void Dispose()
		{
			//- dispose of the internally-allocated resources used by the ApplicationController object
			this.Dispose(true);
			//- take yourself off the finalization queue 
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Guarded by m_disposed, so a second Dispose call does nothing. The flag is set even when
		/// disposing is false, and that also stops a later Dispose(true) from running the shutdown.
		/// </summary>
		private void Dispose(bool disposing)
		{
			 if (!m_disposed)
			 {
				if (disposing)
				{
					this.PerformNonSaveApplicationShutdown();
				}

			 }
			 m_disposed = true;
		}
		


		//- properties
		public IxTreeNode SelectedIxTreeNode
		{
			get { return m_selectedIxTreeNode; }
		}
		public IocElement SelectedIocElement
		{
			// Null until the first selection event: m_selectedIxTreeNode starts null.
			get { return m_selectedIxTreeNode == null ? null : m_selectedIxTreeNode.IocElement; }
		}
		/// <summary>
		/// Gives callers outside this class the explorer controller. It is the same object that
		/// handles the explorer commands in ReceiveApplicationEvent.
		/// </summary>
		public IContextController ServiceInstance
		{
			get { return m_instrumentExplorerController; }
		}
        public string IolsVersion
        {
            // Read from IoRegistry on each access and not cached. ShowIolsUpdateDialog passes it
            // to the update dialog as the current version.
            get { return IoRegistry.IOLSVersionString; }
        }
		
		//- methods
		public bool IsAddInstrumentAllowed(IxTreeNode selectedNode)
		{
			//- have the contextic service provide an answer
			return m_instrumentExplorerController.AddInstrumentAllowed(selectedNode);
		}
		/// <summary>
		/// Each presence check below tests the disk or delegates at the moment it is called.
		/// Nothing is cached, so the answer follows files that are installed or removed while the
		/// application runs.
		/// </summary>
		public bool IsAceHelpFilePresent()
		{
			return File.Exists(IoPaths.AceHelpFile);
		}
		public bool IsAgt488HelpFilePresent()
		{
			return File.Exists(IoPaths.Agt488HelpFile);
		}
		public bool IsAgilent82350GuidePresent()
		{
			return File.Exists(IoPaths.Agilent82350Guide);
		}
		public bool IsAgilent82351GuidePresent()
		{
			return File.Exists(IoPaths.Agilent82351Guide);
		}
		public bool IsAgilent82357GuidePresent()
		{
			return File.Exists(IoPaths.Agilent82357Guide);
		}
		public bool IsAgilentE5810GuidePresent()
		{
			return File.Exists(IoPaths.AgilentE5810Guide);
		}
		public bool IsConnectivityGuidePresent()
		{
			return File.Exists(IoPaths.ConnectivityHelpFile);
		}
		public bool IsGettingStartedGuidePresent()
		{
			return File.Exists(IoPaths.GettingStartedGuide);
		}
		public bool IsIoLibrariesReadmePresent()
		{
			return File.Exists(IoPaths.IoLibrariesReadme);
		}
		public bool IsSiclHelpFilePresent()
		{
			return File.Exists(IoPaths.SiclHelpFile);
		}
		public bool IsInteractiveIOHelpFilePresent()
		{
			return File.Exists(IoPaths.InteractiveIOHelpFile);
		}
		public bool IsInteractiveLXIHelpFilePresent()
		{
			return File.Exists(IoPaths.InteractiveLXIHelpFile);
		}
		public bool IsIOMonitorHelpFilePresent()
		{
			return File.Exists(IoPaths.IOMonitorHelpFile);
		}
		public bool IsLXICAPIHelpFilePresent()
		{
			return File.Exists(IoPaths.LXICAPIHelpFile);
		}
		public bool IsLXIManagerHelpFilePresent()
		{
			return File.Exists(IoPaths.LXIManagerHelpFile);
		}
		public bool IsLXIEventTimingHelpPresent()
		{
			return File.Exists(IoPaths.LXIEventTimingHelpFile);
		}
		public bool IsVisaComHelpFilePresent()
		{
			return File.Exists(IoPaths.VisaComHelpFile);
		}
		public bool IsVisaHelpFilePresent()
		{
			return File.Exists(IoPaths.VisaHelpFile);
		}
		public bool IsProgrammingSamplesPathPresent()
		{
			return Directory.Exists(IoPaths.ProgrammingSamplesBasePath);
		}
		public bool IsEventViewerPresent()
		{
			// Delegates to IoLog. StartEventViewer uses the same test before it tries to launch
			// anything.
			return IoLog.TestEventViewer();
		}
		public bool IsInteractiveIoPresent()
		{
            // The same executable check decides whether the send-commands item in the tree's
            // context menu is enabled.
            return File.Exists(IoPaths.InteractiveIo);
		}
		public bool IsRemoteIoServerPresent()
		{
			return File.Exists(IoPaths.RemoteIoServer);
		}
		public bool IsViFind32Present()
		{
			return File.Exists(IoPaths.ViFind32);
		}
        public bool IsViFind64Present()
        {
            return File.Exists(IoPaths.ViFind64);
        }
		public bool IsVisaAssistantPresent()
		{
			return File.Exists(IoPaths.VisaAssistant);
		}
		public bool IsVxiInterfacePresent()
		{
			// Asked of the explorer controller at call time, not stored here.
			return m_instrumentExplorerController.IsVxiPresent();
		}
		public bool IsRemoteIoServerRunning()
		{
			return m_instrumentExplorerController.IsRemoteIoServerRunning();
		}

        /// <summary>
        /// Returns the trimmed text after the first colon on the first line whose trimmed start
        /// matches versionKey. It returns an empty string when text is null or empty, when no line
        /// matches, or when the matched line has no usable value. For "key: 1.2\r" the pieces are
        /// "key" and " 1.2\r", and Trim gives "1.2". A value that itself holds a colon is cut at
        /// that colon, since only pair[1] is kept.
        /// </summary>
        private string GetValueOfNameValuePairInText(string text, string versionKey)
        {
            string version = string.Empty;
            if (!string.IsNullOrEmpty(text))
            {
                string[] lines = text.Split('\n');

                for (int i = 0; i < lines.Length; i++)
                {
                    // StartsWith here is a culture-sensitive prefix test, so a key that is the
                    // start of a longer key also matches. The first matching line wins.
                    if (lines[i].Trim().StartsWith(versionKey))
                    {
                        //example: "winInstrDisplayRevs:	12.1.15724 = B"
                        string[] pair = lines[i].Split(':');
                        if (pair.Length < 2 || string.IsNullOrEmpty(pair[1]))
                        {
                            //this scenario can happen when an older installer is run which does not have registry/file
                            //and causes this code to run because the machine has version key (appX = D) but with no version 
                            //string set following it, which causes the version string below to be set with empty string.
                            break;
                        }
                        version = pair[1].Trim();
                        break;
                    }
                }
            }
            return version;
        }
		//- private methods
        private void PerformInitializeDiscovery()
        {
            // Runs the explorer's full configuration pass with the splash screen as its progress
            // dialog. It is reached through the InitializeDiscovery event.
            m_instrumentExplorerController.ConfigureAll(SplashManager.SplashScreen);
        }
		private void PerformApplicationStartup()
		{
			// Startup order: undo history is emptied, the watchers start, IO control is started
			// without UI, and the status bar is refreshed. Only then can the modal welcome window
			// and the reboot prompt appear.
			this.m_undo.Clear();

            m_configurationWatcher.Start();
            m_remoteIoWatcher.Start();

            m_instrumentExplorerController.StartIoControlSilently();

			m_applicationWindow.UpdateStatusBar();

			//- show the welcome dialog
			this.ShowWelcomeWindow(false);

			// If a reboot is pending and the user answers Yes, the ApplicationReboot event is
			// dispatched re-entrantly through ReceiveApplicationEvent. That saves, runs shutdown
			// and calls Application.Exit before this method returns.
			if (m_instrumentExplorerController.IsRebootActionNeeded())
			{
				DialogResult dialogResult = m_instrumentExplorerController.ShowRebootDialog(false);
				if (dialogResult == DialogResult.Yes)
				{
					this.ReceiveApplicationEvent(this, new ApplicationEventArgs(ApplicationEventType.ApplicationReboot,null));
				}
			}
		}
		private void PerformApplicationShutdown()
		{
			// Saving comes before the non-save shutdown, which then kills child processes and
			// shuts the views down.
			this.m_instrumentExplorerController.SaveAll();
			this.PerformNonSaveApplicationShutdown();
		}
		private void PerformNonSaveApplicationShutdown()
		{
			//-
			if ((m_processList != null) && (m_processList.Count != 0))
			{
				Diagnostics.Process process;
				for (int i=0; i<m_processList.Count; i++)
				{
					process = (Diagnostics.Process) m_processList[i];
					// Only processes still running are killed, and exited ones are left alone. The
					// list is not cleared, so a later shutdown call walks it again.
					if (process.HasExited == false)
					{
						process.Kill();
					}
				}
			}
			//-
			if (m_help != null)
			{
				// Closes the help windows opened through the wrapper, which include CHM manuals
				// from ShowChmHelpManual and the table of contents from ShowHelpTopics.
				m_help.CloseAll();
			}
			//-
			if (m_remoteIoWatcher != null)
			{
				m_remoteIoWatcher.Stop();
			}
			if (m_configurationWatcher != null)
			{
				m_configurationWatcher.Stop();
			}
			//-
            if (m_taskGuideController != null)
                m_taskGuideController.Shutdown();

            if (m_instrumentExplorerView != null)
                m_instrumentExplorerView.Shutdown();
		}
		private void PerformApplicationUndo()
		{
			// Reverts the last recorded change. The ApplicationUndo case shows the wait cursor
			// around this call.
			if (m_undo != null)
			{
				m_undo.Undo();
			}
		}
		/// <summary>
		/// showAlways is true when the user asks for the window from the menu and false at startup,
		/// where only the stored setting decides. The setting is text: a null value converts to
		/// false, while text that is not a boolean makes Convert.ToBoolean throw.
		/// </summary>
		private void ShowWelcomeWindow(bool showAlways)
		{
			//-
			string value = m_settings.UserSettings.GetValue("Application.ShowWelcomeWindow");
			bool showIt = System.Convert.ToBoolean(value);
			if ((showAlways) || (showIt))
			{
				WelcomeWindow dialog = new WelcomeWindow();
				dialog.StartPosition = FormStartPosition.CenterParent;
				// The dialog's checkbox starts from the stored setting, not from showAlways, so
				// opening the window from the menu does not flip the preference.
				dialog.ShowWelcomeWindow = showIt;
			
				DialogResult result = dialog.ShowDialog();
				// Only OK writes back. The value is saved as bool.ToString text ("True" or
				// "False"), which Convert.ToBoolean reads again next time.
				if (result == DialogResult.OK)
				{
					showIt = dialog.ShowWelcomeWindow;
					m_settings.UserSettings.SetValue("Application.ShowWelcomeWindow", showIt.ToString());
				}
				dialog.Dispose();
			}
		}
		private void ShowInstallInformationDialog()
		{
			// GetInstallationInformation catches its own read failures, so the message box shows
			// either the file text or the unavailable message.
			string installInfo = GetInstallationInformation();
			MessageBox.Show(installInfo,ResMgr.GetString("DialogTitle_InstallInformation"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ShowIolsUpdateDialog()
		{
			// A fresh dialog is resolved from the container on each request. It is seeded with the
			// registry version string and then shown modally.
			IIolsVersionUpdateDialog updateDlg = m_services.Container.Resolve<IIolsVersionUpdateDialog>();
			updateDlg.CurrentVersion = this.IolsVersion;
			updateDlg.ShowDialog();
		}

		/// <summary>
		/// Builds the text line by line, so each line ends with the platform newline. Any exception
		/// while opening or reading, such as a missing file, appends the InstallInfo_Unavailable
		/// text after whatever lines were already read.
		/// </summary>
		private static string GetInstallationInformation()
		{
			string fullName = Path.Combine(IoPaths.IoLogPath, InstallConfigFileName);
			FileStream fileIn=null;
			StreamReader textIn = null;
			StringBuilder sbi = new StringBuilder();

			string line;
			try
			{
				fileIn = File.OpenRead(fullName);
				textIn = new StreamReader(fileIn, System.Text.Encoding.UTF8);

				char copyrightSign = char.Parse("©");
				char replacementChar = char.Parse("�");

				while( (line = textIn.ReadLine()) != null) 
				{
					string fixedLine = line.Replace(replacementChar, copyrightSign);
					sbi.AppendLine(fixedLine);
				}
			}
			catch
			{
				sbi.AppendLine(ResMgr.GetString("InstallInfo_Unavailable"));
			}
			finally
			{
				// The reader is closed before its stream. Closing the reader already closes the
				// stream, and a second Close on the FileStream does not throw.
				if (textIn != null) 
				{
					textIn.Close();
					textIn = null;
				}
				if (fileIn != null)
				{ 
					fileIn.Close();
					fileIn = null;
				}
			}

			return sbi.ToString();
		}

		private void ShowApplicationAboutDialog()
		{
			// installInfo receives one of the status strings built by UpdateInstallInformation.
			// otherVisa is filled too, but this method reads only installInfo.
			string installInfo = string.Empty;
			string otherVisa = string.Empty;
			//-
			this.UpdateInstallInformation(ref installInfo, ref otherVisa);

			string primaryVisa = string.Empty;
            string useAndOrInfo = string.Empty;
            // The branches test installInfo for substrings in a fixed order, and the first hit
            // wins. For status InstalledAsPrimaryButVisa32Missing, installInfo is the
            // Status_InstalledAsPrimaryVisaButVisa32Missing text. Unless an earlier key occurs in
            // it, the fourth branch then picks the primary label and a missing-DLL line naming
            // visa32.dll. With no hit, the whole installInfo becomes primaryVisa, which is empty
            // for NotInstalled.
            if (installInfo.IndexOf(ResMgr.GetString("AboutInfo_OperatingSecondary")) != -1)
            {
                primaryVisa = ResMgr.GetString("AboutInfo_OperatingSecondary");
                useAndOrInfo = ResMgr.GetString("AboutInfo_PrimaryOverwritten");
            }
            else if (installInfo.IndexOf(ResMgr.GetString("AboutInfo_OperatingPrimary")) != -1)
            {
                primaryVisa = ResMgr.GetString("AboutInfo_OperatingPrimary");
                useAndOrInfo = ResMgr.GetString("AboutInfo_SecondaryInstall");
            }
            else if (installInfo.IndexOf(ResMgr.GetString("Status_InstalledAsSecondaryVisaButVisa32Missing")) != -1)
            {
                primaryVisa = ResMgr.GetString("Status_InstalledAsSecondaryVisa");
                useAndOrInfo = string.Format(ResMgr.GetString("AboutInfo_MissingDLL"), "visa32.dll");
            }
            else if (installInfo.IndexOf(ResMgr.GetString("Status_InstalledAsPrimaryVisaButVisa32Missing")) != -1)
            {
                primaryVisa = ResMgr.GetString("Status_InstalledAsPrimaryVisa");
                useAndOrInfo = string.Format(ResMgr.GetString("AboutInfo_MissingDLL"), "visa32.dll");
            }
            else
            {
                primaryVisa = installInfo;
            }
            // Everything that builds the dialog sits inside the try. A failure is logged and the
            // dialog is not shown, while the using block still disposes the form.
            using (AboutBoxForm form = new AboutBoxForm())
            {
                try
                {
                    form.Icon = m_applicationWindow.Icon;
                    form.Text = string.Format(ResMgr.GetString("AboutBox_Title"), ResMgr.GetString("Application_ApplicationName"));

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(ResMgr.GetString("AboutBox_Description"));
                    sb.AppendLine("");

                    // In a 64-bit process an extra line with the installed VISA count is added,
                    // and the 32-bit line switches to its 32-on-64 format. Either format receives
                    // primaryVisa.
                    if (IocUtility.IsRunning64Bit)
                    {
                        sb.AppendLine(string.Format(ResMgr.GetString("InstallInfo_Visa64Info"), AgtVisaCMBase.InstalledVisaCount));
                    }
                    string visaInfo = ResMgr.GetString("InstallInfo_AgtVisa32");
                    if (IocUtility.IsRunning64Bit)
                    {
                        visaInfo = ResMgr.GetString("InstallInfo_AgtVisa32On64");
                    }
                    sb.AppendLine(string.Format(visaInfo, primaryVisa));

                    // The second status line appears only when one of the branches above set it.
                    if (useAndOrInfo.Length > 0)
                    {
                        sb.AppendLine(useAndOrInfo);
                    }

                    form.AboutText = sb.ToString();

                    // The bitmap is an embedded resource named after the window type's namespace
                    // plus ".AboutBox.bmp". If no resource has that name,
                    // GetManifestResourceStream returns null and the Bitmap constructor throws
                    // into the catch below.
                    string imageName = m_applicationWindow.GetType().Namespace + ".AboutBox.bmp";
                    System.IO.Stream imageStream =
                        m_applicationWindow.GetType().Module.Assembly.GetManifestResourceStream(imageName);
                    Bitmap bitmap = new Bitmap(imageStream);
                    imageStream.Close();

                    form.PictureBox.Image = bitmap;

                    form.VersionInfo = IoRegistry.IOLSVersionString;
                    form.ShowDialog(m_applicationWindow);
                }
                catch (Exception exception)
                {
                    IoLog.Error(exception.ToString(), "ApplicationController.ShowApplicationAboutDialog"); //$NON-NLS-1$
                }
            }
		}
		private void ShowApplicationOptionsDialog()
		{
			try
			{
				// The dialog is created through CreateApplicationOptionsDialog so that events it
				// raises reach ReceiveApplicationEvent. It is shown modally over the main window
				// and disposed after it closes.
				ApplicationOptionsDialog dialog = this.CreateApplicationOptionsDialog();
                dialog.ShowDialog(m_applicationWindow);
                dialog.Dispose();
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ApplicationController.ShowApplicationOptionsDialog"); //$NON-NLS-1$
			}
		}
       
		private void ShowDriverUpdateDialog(IocElement selection)
		{
			string instModel = string.Empty;

			// Only an IocInstrument contributes a model number. Any other element, or an
			// instrument with an empty model, opens the dialog without a preset model.
			if (selection is IocInstrument)
			{
				IocInstrument instrument = selection as IocInstrument;
				if (instrument != null)
				{
					instModel = instrument.IdnModelNumber;
				}
			}

			IDriverUpdateDialog driverUpdateDlg = m_services.Container.Resolve<IDriverUpdateDialog>();

			if (!string.IsNullOrEmpty(instModel))
			{
				driverUpdateDlg.InitialInstrumentModel(instModel);
			}
			
			DialogResult dr = driverUpdateDlg.ShowDialog();
			// On OK an ActionForUpdateDrivers event is dispatched with no payload. The dispatcher
			// then falls back to the selected node and rediscovers it just as it does for
			// DiscoverResource.
			if (dr == DialogResult.OK)
			{
				ReceiveApplicationEvent(null, new ApplicationEventArgs(ApplicationEventType.ActionForUpdateDrivers, null));
			}
			driverUpdateDlg = null;
		}

		private ApplicationOptionsDialog CreateApplicationOptionsDialog()
		{
			// Every options dialog gets the dispatcher attached here. Both
			// ShowApplicationOptionsDialog and ShowAgt488Options obtain their dialog through this
			// method so its events are handled.
			ApplicationOptionsDialog dialog = new ApplicationOptionsDialog(m_services, m_applicationWindow);
			//-
			dialog.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);
			return dialog;
		}
		private void ShowAgt488Options()
		{
			try
			{
				ApplicationOptionsDialog dialog = this.CreateApplicationOptionsDialog();
				// Same flow as the general options dialog, except the 488 tab is selected before
				// showing. Failures are logged under the general options method's name.
				dialog.Show488Tab();
                dialog.ShowDialog(m_applicationWindow);
                dialog.Dispose();
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ApplicationController.ShowApplicationOptionsDialog"); //$NON-NLS-1$
			}
		}
		private void ShowHelpTopics()
		{
			try
			{
				// Opens the default help's table of contents through the shared wrapper. Any error
				// is only logged, and no message box is shown.
				m_help.ShowHelp(m_applicationWindow, HelpNavigator.TableOfContents, null);
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ApplicationController.ShowHelpTopics"); //$NON-NLS-1$
			}
		}
		/// <summary>
		/// The file must exist and the PDF reader registry entry must be present. The file then
		/// opens through its shell association. A null return from Process.Start (a reader already
		/// running opened it) is no failure. Started processes are recorded so shutdown can end them.
		/// </summary>
		private void ShowPdfHelpManual(string helpFilePath, string helpFileTitle)
		{
			bool success = false;
			try
			{
				if (File.Exists(helpFilePath) && IoRegistry.AdobeReaderRegistryEntryExists)
				{
					Diagnostics.Process process = null;
                    process = Diagnostics.Process.Start(helpFilePath);
					if (process != null)
					{
						m_processList.Add(process);
					}
					success = true;
				}
			}
			catch(Exception exception)
			{
				success = false;
				IoLog.Error(exception.ToString(), "ApplicationController.ShowPdfHelpManual"); //$NON-NLS-1$
			}
			finally
			{
                // The warning appears both when the file or reader entry is missing and after a
                // logged exception. In the first case no exception occurs, success stays false,
                // and the failure is logged only here.
                if (!success)
                {
                    string msg = string.Format("Failed to show the help file: {0}", helpFilePath);
                    IoLog.Error(msg, "ApplicationController.ShowPdfHelpManual");

                    string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                    string helpMsg = ResMgr.GetString("DialogMessage_FailedToShowPdfHelpFile");
                    helpMsg = string.Format(helpMsg, helpFileTitle);
                    MessageBox.Show(helpMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
			}
		}
		private void ShowHtmHelpManual(string helpFilePath, string helpFileTitle)
		{
			bool success = false;
			try
			{
				if (File.Exists(helpFilePath))
				{
					Diagnostics.Process process = null;
                    // The readme is opened by the named browser executable with the path as its
                    // argument, not through the file association. success requires a non-null
                    // Process, so a null return also shows the warning.
                    process = Diagnostics.Process.Start("IExplore.exe",helpFilePath);
					if (process != null)
					{
						m_processList.Add(process);
						success = true;
					}
				}
			}
			catch(Exception exception)
			{
				success = false;
				IoLog.Error(exception.ToString(), "ApplicationController.ShowHtmHelpManual"); //$NON-NLS-1$
			}
			finally
			{
                if (!success)
                {
                    string msg = string.Format("Failed to show the help file: {0}", helpFilePath);
                    IoLog.Error(msg, "ApplicationController.ShowHtmHelpManual");

                    string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                    string helpMsg = ResMgr.GetString("DialogMessage_FailedToShowHtmHelpFile");
                    helpMsg = string.Format(helpMsg, helpFileTitle);
                    MessageBox.Show(helpMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
			}
		}
		private void ShowChmHelpManual(string helpFilePath, string helpFileTitle)
		{
			bool success = false;
			try
			{
				// CHM files go through the help wrapper rather than a separate process, so they
				// are not added to m_processList. The wrapper's CloseAll at shutdown covers them.
				if (File.Exists(helpFilePath))
				{
					m_help.ShowHelp(m_applicationWindow, helpFilePath, HelpNavigator.TableOfContents, string.Empty);
					success = true;
				}
			}
			catch(Exception exception)
			{
				success = false;
				IoLog.Error(exception.ToString(), "ApplicationController.ShowChmHelpManual"); //$NON-NLS-1$
			}
			finally
			{
                if (!success)
                {
                    string msg = string.Format("Failed to show the help file: {0}", helpFilePath);
                    IoLog.Error(msg, "ApplicationController.ShowChmHelpManual");

                    string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                    string helpMsg = ResMgr.GetString("DialogMessage_FailedToShowChmHelpFile");
                    helpMsg = string.Format(helpMsg, helpFileTitle);
                    MessageBox.Show(helpMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
			}
		}
		private void ShowIoControl()
		{
			try
			{
				// If IO control is running and not marked hidden in the registry, "-s1" is passed;
				// in every other case "-s0" is passed. Each call starts IoPaths.IoControl again
				// with the chosen switch, and errors are only logged.
				if (IocUtility.IoControlRunning() && !(IoRegistry.IsIoControlHidden)) // -s1  Hide iocontrol
				{
					Diagnostics.Process.Start(IoPaths.IoControl, "-s1");
				}
				else                                                    // -s0  Show iocontrol
				{
					Diagnostics.Process.Start(IoPaths.IoControl, "-s0");
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ApplicationController.ShowIoControl"); //$NON-NLS-1$
			}
		}
		private void ShowVxiResourceManager(string param)
		{
			// Nothing happens, not even the visibility toggle, unless the IoControl executable
			// exists.
			if (File.Exists(IoPaths.IoControl))
			{
				// Only "-h" changes the window's VxiResourceManagerVisible flag, and it inverts
				// the flag on every call. "-e" and "-r" launch without touching it.
				if (param.Equals("-h"))
				{
					if (m_applicationWindow.VxiResourceManagerVisible)
					{
						m_applicationWindow.VxiResourceManagerVisible = false;
					}
					else
					{
						m_applicationWindow.VxiResourceManagerVisible = true;
					}
				}
				try
				{
					Diagnostics.Process.Start(IoPaths.IoControl, param);
				}
				catch (Exception exception)
				{
					IoLog.Error(exception.ToString(), "ApplicationController.ShowVxiResourceManager"); //$NON-NLS-1$
				}
			}
		}

		private void ShowProgrammingSamples()
		{
			// success is set only when a process object comes back. A null return from
			// Process.Start therefore counts as failure and shows the message naming the samples
			// path.
			bool success = false;
			try
			{
				if (this.IsProgrammingSamplesPathPresent())
				{
					Diagnostics.Process process = null;
					process = Diagnostics.Process.Start(IoPaths.WindowsExplorer, IoPaths.ProgrammingSamplesBasePath);
					if (process != null) 
					{
						m_processList.Add(process);
						success = true;
					}
				}
			}
			catch(Exception exception)
			{
				success = false;
				IoLog.Error(exception.ToString(), "ApplicationController.ShowProgrammingSamples"); //$NON-NLS-1$
			}
			finally
			{
				if (!success)
				{
                    string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                    string openMsg = string.Format(ResMgr.GetString("DialogMessage_FailedToShowProgrammingSamples"), IoPaths.ProgrammingSamplesBasePath);
					MessageBox.Show(openMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		private void ShowWebsite(string webLink, string webLinkTitle)
		{
            // Starts as true because only an exception counts as failure here. The link itself is
            // the file name given to ProcessStartInfo.
            bool success = true;
			try
			{
                Diagnostics.ProcessStartInfo psi = new Diagnostics.ProcessStartInfo(webLink);
                Diagnostics.Process.Start(psi);
			}
			catch(Exception exception)
			{
                success = false;
				IoLog.Error(exception.ToString(), "ApplicationController.ShowWebSite"); //$NON-NLS-1$
			}
			finally
			{
                if (!success)
                {
                    string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                    string helpMsg = ResMgr.GetString("DialogMessage_FailedToShowWebSite");
                    helpMsg = string.Format(helpMsg, webLinkTitle);
                    MessageBox.Show(helpMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
			}
		}
		private void StartVisaAssistant()
		{
			// The path property is read inside its own try. If it throws, exeName stays null and
			// File.Exists(null) returns false, so nothing is launched. Launch errors are only
			// logged.
			string exeName = null;

			try
			{
				exeName = IoPaths.VisaAssistant;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ApplicationController.StartVisaAssistant"); //$NON-NLS-1$
			}

			if (File.Exists(exeName))
			{
				try
				{
					Diagnostics.Process.Start(exeName);
				}
				catch (Exception exception)
				{
					IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
				}
			}
		}
        private void StartViFind32()
		{
			string exeName = null;
			
			try
			{
				exeName = IoPaths.ViFind32;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
			}

			if (File.Exists(exeName))
			{
				try
				{
					// The switch is passed with its leading space as written. The 64-bit variant
					// below passes the same switch to its own executable.
					Diagnostics.Process.Start(exeName, " -p"); //$NON-NLS-1$
				}
				catch (Exception exception)
				{
					IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
				}
			}
        }
        private void StartViFind64()
        {
            string exeName = null;

            try
            {
                exeName = IoPaths.ViFind64;
            }
            catch (Exception exception)
            {
                IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
            }

            if (File.Exists(exeName))
            {
                try
                {
                    Diagnostics.Process.Start(exeName, " -p"); //$NON-NLS-1$
                }
                catch (Exception exception)
                {
                    IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
                }
            }
        }
		private void StartInteractiveIO(IxTreeNode node)
        {
            // Nothing happens without a node and an element. The dispatcher passes the payload
            // node or the current selection, and the context menu passes the remembered node.
            if (node == null || node.IocElement == null)
                return;

            IocElement element = node.IocElement;

            // For a VISA alias, the PXI test is made on its parent element, found by
            // ParentHashKey. A missing parent leaves instrOfVxiPxi false.
            IocVisaAlias visaAlias = element as IocVisaAlias;
            bool instrOfVxiPxi = false;
            if (visaAlias != null)
            {
                IocElement parentInstrument = m_instrumentExplorerController.MasterModel.FindElement(visaAlias.ParentHashKey);
                if (parentInstrument != null)
                {
                    instrOfVxiPxi = parentInstrument.IsPxi;
                }
            }
            // PXI elements, and aliases under a PXI parent, open a soft front panel through the
            // explorer controller instead of the interactive IO program. A false return shows the
            // warning and ends the method.
            if (element.IsPxi || instrOfVxiPxi)
            {
                if (!m_instrumentExplorerController.ShowSoftFrontPanel(node))
                {
                    MessageBox.Show("No Soft Front Panel could be found or launched for the selected device", "Failed To Start Soft Front Panel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                try
                {
                    string exeName = null;

                    exeName = IoPaths.InteractiveIo;

                    if (!File.Exists(exeName))
                    {
                        return;
                    }


                    // An instrument supplies its VISA address and an alias supplies its alias
                    // name. Other element types leave addr null, and the program then starts with
                    // no argument.
                    string addr = null;
                    if (node != null)
                    {
                        if (element is IocInstrument)
                        {
                            addr = ((IocInstrument)element).VisaAddress;
                        }
                        else if (element is IocVisaAlias)
                        {
                            addr = ((IocVisaAlias)element).VisaAlias;
                        }
                    }

                    if (addr != null && addr != string.Empty)
                    {
                        addr = addr.Trim();
                        // A trimmed address with a space and no quote is wrapped in quotes so it
                        // reaches the program as one argument: My Scope becomes "My Scope". An
                        // address that already contains a quote is passed unchanged.
                        if (addr.IndexOf('"') == -1 && addr.Length > 0 && addr.IndexOf(' ') != -1)
                        {
                            addr = '"' + addr + '"';
                        }
                        Diagnostics.Process.Start(exeName, addr);
                    }
                    else
                    {
                        Diagnostics.Process.Start(exeName);
                    }
                }
                catch (Exception exception)
                {
                    IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
                }
            }
		}
		private void StartInteractiveLXI()
		{
			try
			{
				// An IoRegistry instance is created and disposed around the launch by the using
				// block. The dispose also happens on the early return when the executable is
				// missing.
				IoRegistry savedVals = new IoRegistry();
				using (savedVals)
				{
                    string exeName = null;
					exeName = IoPaths.InteractiveLxi;
					if (!File.Exists(exeName))
					{
						return;
					}
					Diagnostics.Process.Start(exeName);
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
			}
		}
		private void StartIOMonitor()
		{
			try
			{
				// Same pattern as StartInteractiveLXI, applied to the IO monitor executable.
				IoRegistry savedVals = new IoRegistry();
				using (savedVals)
				{
                    string exeName = null;
					exeName = IoPaths.IOMonitor;
					if (!File.Exists(exeName))
					{
						return;
					}
					Diagnostics.Process.Start(exeName);
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), ""); //$NON-NLS-1$
			}
		}
		private void StartEventViewer()
		{
			// A false TestEventViewer result, a null process and an exception all lead to the same
			// message box. Only the exception is logged.
			bool success = false;
			try
			{
				if (IoLog.TestEventViewer())
				{
                    Diagnostics.Process process = null;
					process = IoLog.StartEventViewer();
					if (process != null)
					{
						success = true;
					}
				}
			}
			catch(Exception exception)
			{
				success = false;
				IoLog.Error(exception.ToString(), "ApplicationController.StartEventViewer"); //$NON-NLS-1$
			}
			finally
			{
				if (!success)
				{
					string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
					string openMsg = ResMgr.GetString("DialogMessage_FailedToStartEventViewer");
					MessageBox.Show(openMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
		/// <summary>
		/// Maps the status returned by IocUtility to two display strings. Both refs are reset to
		/// empty first, so NotInstalled and any unlisted value leave empty strings. The statusInfo
		/// output is not used here.
		/// </summary>
		private AgilentVisaStatus UpdateInstallInformation(ref string installInfo, ref string otherVisa)
		{
			installInfo = string.Empty;
			otherVisa = string.Empty;
			//-
			string statusInfo;
			AgilentVisaStatus agilentVisaStatus = IocUtility.GetAgilentVisaStatus(out statusInfo);

			//- format the information appropriately for the status dialog
			switch(agilentVisaStatus)
			{

				case(AgilentVisaStatus.InstalledAsPrimary):                       // Visa32 & Pioneer only.
					// This case and the secondary-operating case format their text with the
					// version string; the other cases use fixed resource text.
					installInfo = string.Format(ResMgr.GetString("Status_AgilentVisaPrimary"), IoRegistry.IOLSVersionString);
					otherVisa = ResMgr.GetString("Status_OtherVisaNotInstalledOroverwritten");
					break;
                case (AgilentVisaStatus.InstalledAsPrimaryButOverwritten):        // Visa32 & anyotherVisa & Pioneer.
					installInfo = ResMgr.GetString("Status_InstalledAsPrimaryVisaButOverWritten");
					otherVisa = ResMgr.GetString("Status_InstalledAsPrimaryVisa");
					break;
                case (AgilentVisaStatus.InstalledAsPrimaryButVisa32Missing):      // Visa32 not installed but anyOtherVisa & Pioneer.
					installInfo = ResMgr.GetString("Status_InstalledAsPrimaryVisaButVisa32Missing");
					otherVisa = ResMgr.GetString("Status_OtherVisaNotInstalledOroverwritten");
					break;
                case (AgilentVisaStatus.InstalledAsSecondaryOperatingAsSecondary): // Visa32_Secondary & Pioneer.
					installInfo = string.Format(ResMgr.GetString("Status_AgilentVisaSecondary"), IoRegistry.IOLSVersionString);
					otherVisa = ResMgr.GetString("Status_InstalledAsPrimaryVisa");
					break;
                case (AgilentVisaStatus.InstalledAsPrimaryButOperatingSecondary): // Visa32_Secondary & Visa32 & Pioneer.
					installInfo = ResMgr.GetString("Status_InstalledAsSecondaryOperatingAsPrimary");
					otherVisa = ResMgr.GetString("Status_InstalledAsPrimaryVisaButOverWritten");
					break;
                case (AgilentVisaStatus.InstalledAsSecondary):                    // Visa32_Secondary only & anyOtherVisa.
					installInfo = ResMgr.GetString("Status_InstalledAsSecondaryVisa");
					otherVisa = ResMgr.GetString("Status_OtherVisaNotInstalled");
					break;
                case (AgilentVisaStatus.NotInstalled):                            // "anyotherVisa only" or "Nothing".
					break;
				default:
					break;
			}

			return agilentVisaStatus;
		}

		//- implement receipt of events

		public void ReceiveApplicationEvent(object sender, ApplicationEventArgs e)
		{
            // oldCursor stays null if reading the window cursor throws, and the finally then
            // leaves the cursor alone. Otherwise any wait cursor a case sets is undone when the
            // event finishes, even after an exception. The working directory is also reset to the
            // startup folder before each dispatch.
            Cursor oldCursor = null;
			try
			{
                //-
                oldCursor = m_applicationWindow.Cursor;
                //-
                m_applicationWindow.UpdateStatusBar();
                //-
                Environment.CurrentDirectory = Application.StartupPath;
                //-
                IxTreeNode node = e.EventPayload as IxTreeNode;
                // Target node is the payload if it is an IxTreeNode, otherwise the last selected
                // node. It can still be null before any selection, so cases that dereference node
                // need either a node payload or a selection.
                if (node == null)
                {
                    node = m_selectedIxTreeNode;
                }
                //-
                switch(e.EventType)
                {
                    case (ApplicationEventType.InitializeDiscovery):
                        //- user wants to initialize discovery
                        this.PerformInitializeDiscovery();
                        break;
                    // The wait cursor shows while startup runs, and the finally restores it
                    // afterwards.
                    case (ApplicationEventType.ApplicationStartup):
                        //- user wants to start this application 
                        m_applicationWindow.Cursor = Cursors.WaitCursor;
                        this.PerformApplicationStartup();
                        //- a reboot asked for during startup has already closed the window
                        if (!m_applicationWindow.IsDisposed) m_applicationWindow.Show();
                        break;
                    case (ApplicationEventType.ApplicationExit):
                        // Exit asks about a pending reboot but continues either way. A Yes answer
                        // only sets RebootRequested before the same save-and-shutdown path that
                        // ApplicationSave uses.
                        if (m_instrumentExplorerController.IsRebootActionNeeded())
                        {
                            DialogResult dialogResult = m_instrumentExplorerController.ShowRebootDialog(false);
                            if (dialogResult == DialogResult.Yes)
                            {
                                ApplicationMain.RebootRequested = true;
                            }
                        }
                        this.PerformApplicationShutdown();
                        //-
                        Application.Exit();
                        break;
                    // Identical to ApplicationExit apart from the reboot prompt.
                    case (ApplicationEventType.ApplicationSave):
                        //- user wants to save this application
                        this.PerformApplicationShutdown();
                        //-
                        Application.Exit();
                        break;
                    case (ApplicationEventType.ApplicationUndo):
                        //- user wants to undo the last change
                        m_applicationWindow.Cursor = Cursors.WaitCursor;
                        //-
                        this.PerformApplicationUndo();
                        break;
                    case (ApplicationEventType.RebuildToolTab):
                        m_applicationWindow.UpdateToolbarContext();
                        break;
                    // Reboot sets the flag without asking. Startup raises this event only after
                    // the user answered Yes to the reboot dialog.
                    case (ApplicationEventType.ApplicationReboot):
                        ApplicationMain.RebootRequested = true;
                        this.PerformApplicationShutdown();
                        //-
                        Application.Exit();
                        break;
                    case (ApplicationEventType.ToggleGuideWindow):
                        m_applicationWindow.GuideVisible = !m_applicationWindow.GuideVisible;
                        break;
                    case (ApplicationEventType.ToggleToolbarWindow):
                        m_applicationWindow.ToolbarVisible = !m_applicationWindow.ToolbarVisible;
                        break;			
                    // Uses the raw payload rather than the fallback node, so a null or non-node
                    // payload clears the selection. Layout is suspended while the guide and
                    // toolbar are rebuilt and resumed afterwards.
                    case (ApplicationEventType.UpdateExplorerContext):
                        //- respond to a change in the selected node in the instrument tree
                        m_selectedIxTreeNode = e.EventPayload as IxTreeNode;
                        // performance improvement
                        m_applicationWindow.SuspendLayout();
                        m_taskGuideController.UpdateExplorerContext(m_selectedIxTreeNode, this.IsAddInstrumentAllowed(m_selectedIxTreeNode));
                        //- update the toolbar appropriately
                        m_applicationWindow.UpdateToolbarContext();
                        // performance improvement
                        m_applicationWindow.ResumeLayout();
			            break;
                    // refresh this particular configuration instance
                    case (ApplicationEventType.DiscoverResource):
                    // Three events share one path: rediscover the target node, redraw it and
                    // refocus the window. ActionForUpdateDrivers arrives here after the driver
                    // update dialog closes with OK.
                    case (ApplicationEventType.ActionForDiscoverResource):
                    case (ApplicationEventType.ActionForUpdateDrivers):
                        m_applicationWindow.Cursor = Cursors.WaitCursor;
                        //-
                        m_instrumentExplorerController.DiscoverResource(node, null, null);
                        m_instrumentExplorerController.UpdateNodeView(node);
                        m_applicationWindow.Focus();
                        break;
                    // refresh everything
                    case (ApplicationEventType.DiscoverAll):
                        m_applicationWindow.Cursor = Cursors.WaitCursor;
                        //-
                        IxTreeNode selectedNode = m_instrumentExplorerController.SelectedIxTreeNode;
                        m_instrumentExplorerController.DiscoverAll(node, null, null);
                        m_instrumentExplorerController.SetSelectedNode(selectedNode);
                        m_applicationWindow.Focus();                        
                        break;
                    // refresh instruments on resource changed event
                    case (ApplicationEventType.ResourceChangedExternal):
						m_applicationWindow.Cursor = Cursors.WaitCursor;

						string progressTitle = ResMgr.GetString("ProgressTitle_RefreshExternal");
						string progressDescription = ResMgr.GetString("ProgressDescription_Default");

						// The payload is a string array of messages. A null or empty array, any
						// message starting with "Legacy", or any message without an "add:" or
						// "remove:" prefix makes the whole event legacy and stops parsing.
						// Prefixes are matched case-insensitively.
						bool legacyEvent = false;
						Dictionary<string, string> instrNames = new Dictionary<string, string>();
						string[] payload = e.EventPayload as string[];
						string instrName;

						if (payload == null || payload.Length == 0)
						{
							legacyEvent = true;
						}
						else
						{
							foreach (string message in payload)
							{
								instrName = string.Empty;
								if (message.StartsWith("Legacy", StringComparison.InvariantCultureIgnoreCase))
								{
									legacyEvent = true;
									break;
								}
								else if (message.StartsWith("add:", StringComparison.InvariantCultureIgnoreCase))
								{
									// Substring(4) and Substring(7) drop exactly the lengths of
									// "add:" and "remove:", so "add: Scope1" yields "Scope1". The
									// dictionary keeps names unique, so an add and a remove for
									// one name cause only one refresh.
									instrName = message.Substring(4).Trim();
								}
								else if (message.StartsWith("remove:", StringComparison.InvariantCultureIgnoreCase))
								{
									instrName = message.Substring(7).Trim();
								}
								else
								{
									legacyEvent = true;
									break;
								}

								if (instrName.Length > 0)
								{
									instrNames[instrName] = instrName;
								}
							}
						}

						if (legacyEvent)
						{
							// A legacy event rediscovers everything, starting from the current
							// selection and showing the external-refresh progress title.
							m_instrumentExplorerController.DiscoverAllFromExternalEvent(m_selectedIxTreeNode, progressTitle, progressDescription);
						}
						else
						{
							IocElement element;
							IocElement parent;

							// For each name: if the element or its parent is not in the model, a
							// full DiscoverAll runs, once for every such name. Otherwise only that
							// VISA id is rediscovered. The selected node's view is refreshed after
							// each name.
							foreach (string instrumentName in instrNames.Keys)
							{
								element = m_instrumentExplorerController.MasterModel.FindElement(instrumentName);
								parent = element == null ? null : m_instrumentExplorerController.MasterModel.FindElement(element.ParentHashKey);
								if (element == null || parent == null)
								{
									m_instrumentExplorerController.DiscoverAll(m_selectedIxTreeNode, progressTitle, progressDescription);
								}
								else
								{
									m_instrumentExplorerController.DiscoverSelectedVisaIdFromExternalEvent(m_selectedIxTreeNode,
																						instrumentName, progressTitle, progressDescription);
								}
								m_instrumentExplorerController.UpdateNodeView(m_selectedIxTreeNode);
							}
						}

						m_applicationWindow.Focus();
		                break;
                    case (ApplicationEventType.RenameResource):
			            m_instrumentExplorerController.RenameResource(node);
			            break;
                    case (ApplicationEventType.ClearResource):
			            m_instrumentExplorerController.ClearResource(node);
			            break;
                    case (ApplicationEventType.AddInterface):
			            m_instrumentExplorerController.AddInterface();
			            break;
                    case (ApplicationEventType.AddInstrument):
			            m_instrumentExplorerController.AddInstrument(node);
			            break;
                    case (ApplicationEventType.AddVisaAlias):
			            m_instrumentExplorerController.AddVisaAlias(node);
			            break;
                    case (ApplicationEventType.ShowVisaOpenReport):
			            m_instrumentExplorerController.ShowVisaOpenReport();
			            break;
                    case (ApplicationEventType.ShowVisa64ConflictManager):
                        m_instrumentExplorerController.ShowVisa64ConflictManager();
			            break;
                    case (ApplicationEventType.ModifyInterface):
                    case (ApplicationEventType.ModifyDevice):
                    case (ApplicationEventType.ModifyPortal):
                        // node and its element are dereferenced without checks, so these events
                        // need a payload node or a current selection. The element builds its own
                        // default properties dialog, the explorer applies it, and the node is then
                        // reselected.
                        IocElement iocElement = node.IocElement;
			            IocElementPropertiesDialog dialog = iocElement.CreateDefaultPropertiesDialog(m_instrumentExplorerController.MasterModel, m_services);
			            m_instrumentExplorerController.ModifyResource(node, dialog);
			            m_instrumentExplorerController.SetSelectedNode(node);
			            break;
                    case (ApplicationEventType.DeleteResource):
                        // The action depends on the element type: interfaces go to
                        // DeleteInterface, devices and aliases go to DeleteResource. Any other
                        // type, or no node at all, does nothing.
                        if (node != null)
                        {
                            if (node.IocElement is IocInterface)
                            {
                                m_instrumentExplorerController.DeleteInterface(node);
                            }
                            else if (node.IocElement is IocDevice || node.IocElement is IocVisaAlias)
                            {
                                m_instrumentExplorerController.DeleteResource(node);
                            }
                        }
                        break;
                    case (ApplicationEventType.DeleteInterface):
                        m_instrumentExplorerController.DeleteInterface(node);
			            break;
                    case (ApplicationEventType.DeleteInstrument):
                    case (ApplicationEventType.DeleteVisaAlias):
                        m_instrumentExplorerController.DeleteResource(node);
			            break;
                    case (ApplicationEventType.EnableInstrument):
                    case (ApplicationEventType.EnableVisaAlias):
                        m_instrumentExplorerController.EnableResource(node);
                        break;
                    case (ApplicationEventType.DisableInstrument):
                    case (ApplicationEventType.DisableVisaAlias):
                        m_instrumentExplorerController.DisableResource(node);
                        break;
                    case (ApplicationEventType.StartInteractiveIO):
			            this.StartInteractiveIO(node);
			            break;
                    case (ApplicationEventType.StartInteractiveLXI):
			            this.StartInteractiveLXI();
			            break;
                    case (ApplicationEventType.StartIOMonitor):
			            this.StartIOMonitor();
			            break;
                    case (ApplicationEventType.ActivateVisaFind32):
			            this.StartViFind32();
			            break;
                    case (ApplicationEventType.ActivateVisaFind64):
                        this.StartViFind64();
			            break;
                    case (ApplicationEventType.ActivateVisaAssistant):
			            this.StartVisaAssistant();
			            break;
                    case (ApplicationEventType.ActivateEventViewer):
			            this.StartEventViewer();
			            break;
                    case (ApplicationEventType.RemoteIoConfigure):
			            m_instrumentExplorerController.ConfigureRemoteIoServer();
			            break;
                case (ApplicationEventType.RemoteIoStart):
			            // Starting and stopping the remote IO server shows the wait cursor;
			            // configure and update do not.
			            m_applicationWindow.Cursor = Cursors.WaitCursor;
			            m_instrumentExplorerController.StartRemoteIoServer();
			            break;
                    case (ApplicationEventType.RemoteIoStop):
			            m_applicationWindow.Cursor = Cursors.WaitCursor;
			            m_instrumentExplorerController.StopRemoteIoServer();
			            break;
                    case (ApplicationEventType.RemoteIoUpdate):
			            m_instrumentExplorerController.UpdateRemotelySharedState();
			            break;
                    case (ApplicationEventType.ShowWelcomeWindow):
			            this.ShowWelcomeWindow(true);
			            break;
                    case (ApplicationEventType.ShowInstallInformation):
			            this.ShowInstallInformationDialog();
			            break;
                    case (ApplicationEventType.ShowApplicationOptions):
			            this.ShowApplicationOptionsDialog();
			            break;
                    case (ApplicationEventType.ShowDriverUpdate):
                        // node is dereferenced here, so this event needs a payload node or a
                        // current selection.
                        this.ShowDriverUpdateDialog(node.IocElement);
                        break;
                    case (ApplicationEventType.Show488Options):
			            this.ShowAgt488Options();
			            break;
                    case (ApplicationEventType.ShowAbout):
			            this.ShowApplicationAboutDialog();
			            break;
                    case (ApplicationEventType.ShowHelp):
			            this.ShowHelpTopics();
			            break;
                    case (ApplicationEventType.ActivateIoControl):
			            this.ShowIoControl();
			            break;
                    case (ApplicationEventType.IolsUpdate):
                        this.ShowIolsUpdateDialog();
                        break;
                    case (ApplicationEventType.ActivateProgrammingSamples):
			            this.ShowProgrammingSamples();
			            break;
                    case (ApplicationEventType.ShowVxiResourceManager):
                    case (ApplicationEventType.ExpandVxiResourceManager):
			            // Show and expand both pass "-e", and ShowVxiResourceManager starts IO
			            // control with that switch.
			            this.ShowVxiResourceManager("-e");
			            break;
                    case (ApplicationEventType.ActivateVxiResourceManager):
			            this.ShowVxiResourceManager("-r");
			            break;
                    case (ApplicationEventType.HideVxiResourceManager):
			            this.ShowVxiResourceManager("-h");
			            break;
                    case (ApplicationEventType.ShowGettingStartedGuide):
			            this.ShowPdfHelpManual(IoPaths.GettingStartedGuide, ResMgr.GetString("DocTitle_GettingStartedGuide"));
			            break;
                    case (ApplicationEventType.ShowConnectivityGuide):
			            // Each guide goes to the viewer for its format: PDF through the shell with
			            // process tracking, CHM through the help wrapper, and the readme through
			            // the browser executable.
			            this.ShowChmHelpManual(IoPaths.ConnectivityHelpFile, ResMgr.GetString("DocTitle_ConnectivityGuide"));
			            break;
                    case (ApplicationEventType.ShowLXIEventTimingGuide):
			            this.ShowChmHelpManual(IoPaths.LXIEventTimingHelpFile, ResMgr.GetString("DocTitle_LXIEventTimingGuide"));
			            break;
                    case (ApplicationEventType.ShowSiclGuide):
			            this.ShowPdfHelpManual(IoPaths.SiclHelpFile, ResMgr.GetString("DocTitle_SiclGuide"));
			            break;
                    case (ApplicationEventType.ShowVisaGuide):
			            this.ShowPdfHelpManual(IoPaths.VisaHelpFile, ResMgr.GetString("DocTitle_VisaGuide"));
			            break;
                    case (ApplicationEventType.ShowGettingStartedGuideHtm):
			            // Opens the same PDF guide, through ShowPdfHelpManual, as the
			            // ShowGettingStartedGuide case.
			            this.ShowPdfHelpManual(IoPaths.GettingStartedGuide, ResMgr.GetString("DocTitle_GettingStartedGuide"));
			            break;
                    case (ApplicationEventType.ShowAgilent82350Guide):
			            this.ShowPdfHelpManual(IoPaths.Agilent82350Guide, ResMgr.GetString("DocTitle_Agilent82350Guide"));
			            break;
                    case (ApplicationEventType.ShowAgilent82351Guide):
			            this.ShowPdfHelpManual(IoPaths.Agilent82351Guide, ResMgr.GetString("DocTitle_Agilent82351Guide"));
			            break;
                    case (ApplicationEventType.ShowAgilent82357Guide):
			            this.ShowPdfHelpManual(IoPaths.Agilent82357Guide, ResMgr.GetString("DocTitle_Agilent82357Guide"));
			            break;
                    case (ApplicationEventType.ShowAgilentE5810Guide):
			            this.ShowPdfHelpManual(IoPaths.AgilentE5810Guide, ResMgr.GetString("DocTitle_AgilentE5810Guide"));
			            break;
                    case (ApplicationEventType.ShowAgt488HelpFile):
			            this.ShowChmHelpManual(IoPaths.Agt488HelpFile, ResMgr.GetString("DocTitle_Agt488HelpFile"));
			            break;                    
                    case (ApplicationEventType.ShowAceHelpFile):
			            this.ShowChmHelpManual(IoPaths.AceHelpFile, ResMgr.GetString("DocTitle_AceHelpFile"));
			            break;
                    case (ApplicationEventType.ShowSiclHelpFile):
			            this.ShowChmHelpManual(IoPaths.SiclHelpFile, ResMgr.GetString("DocTitle_SiclHelpFile"));
			            break;
                    case (ApplicationEventType.ShowVisaHelpFile):
			            this.ShowChmHelpManual(IoPaths.VisaHelpFile, ResMgr.GetString("DocTitle_VisaHelpFile"));
			            break;
                    case (ApplicationEventType.ShowVisaComHelpFile):
			            this.ShowChmHelpManual(IoPaths.VisaComHelpFile, ResMgr.GetString("DocTitle_VisaComHelpFile"));
			            break;
                    case (ApplicationEventType.ShowIoLibrariesReadme):
			            this.ShowHtmHelpManual(IoPaths.IoLibrariesReadme, ResMgr.GetString("DocTitle_IoLibrariesReadme"));
			            break;                    
                    case (ApplicationEventType.ShowIoLibrariesSuiteWebSite):
                        // Website events start the link through ShowWebsite, where a failure shows
                        // a warning naming the site's title.
                        this.ShowWebsite(IoPaths.IoLibrariesSuiteWebsite, ResMgr.GetString("WebsiteTitle_IoLibrariesSuite"));
                        break;
                    case (ApplicationEventType.ShowIoLibrariesSupportWebSite):
                        this.ShowWebsite(IoPaths.IoLibrariesSupportWebsite, ResMgr.GetString("WebsiteTitle_IoLibrariesSupport"));
                        break;
                    case (ApplicationEventType.ShowInstrumentDriversWebSite):
                        this.ShowWebsite(IoPaths.InstrumentDriversWebsite, ResMgr.GetString("WebsiteTitle_InstrumentDrivers"));
                        break;
                    case (ApplicationEventType.ShowAgilentDeveloperNetworkWebSite):
                        this.ShowWebsite(IoPaths.AgilentDeveloperNetworkWebsite, ResMgr.GetString("WebsiteTitle_AgilentDeveloperNetwork"));
                        break;
                    case (ApplicationEventType.ShowAgilentHomePageWebSite):
                        this.ShowWebsite(IoPaths.AgilentHomePageWebsite, ResMgr.GetString("WebsiteTitle_AgilentHomePage"));
                        break;
                    case (ApplicationEventType.ShowInstrumentWebPage):
                        m_instrumentExplorerController.ShowWebPageForNode(node);
                        break;
                    case (ApplicationEventType.ShowIocElementPropertiesView):
						// Unlike the node-based cases, this one reads the payload as an IocElement
						// and does nothing when it is not one. The element builds the view, which
						// replaces the explorer's active properties view.
						IocElement elementPayload = e.EventPayload as IocElement;
						if (elementPayload != null)
						{
							IocElementPropertiesView view = elementPayload.CreateDefaultPropertiesView(m_instrumentExplorerController.MasterModel, m_services);
							m_instrumentExplorerView.ActivePropertiesView = view;
						}
						break;
					default:
                        // Unknown event types are logged rather than thrown, so a new
                        // ApplicationEventType value needs its own case here or it only produces
                        // this log entry.
                        IoLog.Error(string.Format("Unrecognized ApplicationEventType {0}", e.EventType.ToString()), "ApplicationController.ReceiveApplicationEvent"); //$NON-NLS-1$
			            break;
                }
			}
			finally
			{
				if (oldCursor != null)
				{
					m_applicationWindow.Cursor = oldCursor;
				}
			}
		}
		public void ReceiveContextMenuEvent(object sender, ContextMenuEventArgs e)
		{
			// Returns early when the sender, the args or the menu is missing. Only IxTreeNode
			// senders get items added.
			if ((sender == null) || (e == null))
			{
				return;
			}
			//-
			if (e.ContextMenu == null)
			{
				return;
			}
			ContextMenu contextMenu = e.ContextMenu;
			if (contextMenu == null)
			{
				return;
			}	
			if (sender is IxTreeNode)
			{
				IxTreeNode node = (IxTreeNode) sender;
				// Remembered even for elements that get no items, so the click handler always uses
				// the node of the last menu built.
				m_contextMenuIxTreeNode = node;
                string text = string.Empty;
				MenuItem menuItem = null;
				if (node != null)
				{
					IocElement iocElement = node.IocElement;
					// Instruments and VISA aliases that have not failed get a separator and a
					// send-commands item. The item is enabled only when the interactive IO
					// executable exists, and its click starts interactive IO for the remembered
					// node.
					if ((iocElement is IocInstrument) || (iocElement is IocVisaAlias))
					{
						if (iocElement.Failed)
						{
							//- the resource entry in the table is bad: remove this context menu entirely
							return;
						}
						//-
                        text = ResMgr.GetString("MenuText_Separator");
						menuItem = new MenuItem(text);
						contextMenu.MenuItems.Add(menuItem);
                        //-
						text = ResMgr.GetString("MenuText_SendCommands");
						menuItem = new MenuItem(text, new EventHandler(StartInteractiveIoContextMenu_Click));
						menuItem.Enabled = IsInteractiveIoPresent();
						contextMenu.MenuItems.Add(menuItem);
					}
				}
			}
		}
		public void ReceiveUndoStackEvent(object sender, UndoStackEventArgs e)
		{
			// Only UndoEnabled from an UndoStack refreshes the toolbar; other undo events are
			// ignored here.
			if ((sender is UndoStack) && (e.EventType == UndoStackEventType.UndoEnabled))
			{
				//- update toolbar items
				m_applicationWindow.UpdateToolbarContext();
			}
		}
		public void StartInteractiveIoContextMenu_Click(object sender, EventArgs e)
		{
			// Uses the node saved when the menu was built, since the Click event carries only the
			// menu item as its sender.
			StartInteractiveIO(m_contextMenuIxTreeNode);
		}

		//- events sent
		public event ProgressEventHandler SendProgressEvent;
		public void OnProgressEvent(ProgressEventArgs e)
		{
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a null invocation. The constructor adds the splash screen
			// as a subscriber.
			ProgressEventHandler handler = SendProgressEvent;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
