/*
 * Defines the vocabulary components use to notify one another: one enum of event kinds, a handler
 * delegate whose arguments carry a kind and an untyped payload, progress reports with phase text
 * and percentage, and arguments that carry a context menu. A raiser builds an ApplicationEventArgs
 * from a kind and a payload. A handler switches on EventType and casts EventPayload to whatever
 * that kind carries. Because an alias shares its target's value, a handler sees the alias and its
 * target as the same event.
 */
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Every event the window, the views, the dialogs and the watchers raise. The controller's case
	/// labels keep distinct values; the names the raisers use are aliases of the case that handles them.
	/// </summary>
	public enum ApplicationEventType
	{
		/// <summary>
		/// Members without an initializer are numbered from 0 in declaration order. Inserting one
		/// here shifts the value of every later member and of each alias that names it; adding at
		/// the end of this list keeps existing values.
		/// </summary>
		InitializeDiscovery, ApplicationStartup, ApplicationExit, ApplicationSave, ApplicationUndo,
		RebuildToolTab, ApplicationReboot, ToggleGuideWindow, ToggleToolbarWindow, UpdateExplorerContext,
		DiscoverResource, ActionForDiscoverResource, ActionForUpdateDrivers, DiscoverAll, ResourceChangedExternal,
		RenameResource, ClearResource, AddInterface, AddInstrument, AddVisaAlias, ShowVisaOpenReport,
		ShowVisa64ConflictManager, ModifyInterface, ModifyDevice, ModifyPortal, DeleteResource, DeleteInterface,
		DeleteInstrument, DeleteVisaAlias, EnableInstrument, EnableVisaAlias, DisableInstrument, DisableVisaAlias,
		StartInteractiveIO, StartInteractiveLXI, StartIOMonitor, ActivateVisaFind32, ActivateVisaFind64,
		ActivateVisaAssistant, ActivateEventViewer, RemoteIoConfigure, RemoteIoStart, RemoteIoStop, RemoteIoUpdate,
		ShowWelcomeWindow, ShowInstallInformation, ShowApplicationOptions, ShowDriverUpdate, Show488Options,
		ShowAbout, ShowHelp, ActivateIoControl, IolsUpdate, ActivateProgrammingSamples, ShowVxiResourceManager,
		ExpandVxiResourceManager, ActivateVxiResourceManager, HideVxiResourceManager, ShowGettingStartedGuide,
		ShowConnectivityGuide, ShowLXIEventTimingGuide, ShowSiclGuide, ShowVisaGuide, ShowGettingStartedGuideHtm,
		ShowAgilent82350Guide, ShowAgilent82351Guide, ShowAgilent82357Guide, ShowAgilentE5810Guide,
		ShowAgt488HelpFile, ShowAceHelpFile, ShowSiclHelpFile, ShowVisaHelpFile, ShowVisaComHelpFile,
		ShowIoLibrariesReadme, ShowIoLibrariesSuiteWebSite, ShowIoLibrariesSupportWebSite,
		ShowInstrumentDriversWebSite, ShowAgilentDeveloperNetworkWebSite, ShowAgilentHomePageWebSite,
		ShowInstrumentWebPage, ShowIocElementPropertiesView, ReceiveFocusEvent,
		// names the window, the options dialog and the watchers raise
		Startup = InitializeDiscovery, StartupComplete = ApplicationStartup, Exit = ApplicationExit,
		Undo = ApplicationUndo, ToggleTaskGuide = ToggleGuideWindow, ToggleToolbar = ToggleToolbarWindow,
		/// <summary>
		/// Some aliases join events of different wording; for example, DeviceListChanged is
		/// DiscoverAll, so a watcher that reports a changed list gets the handling of a full
		/// discovery.
		/// </summary>
		DeviceListChanged = DiscoverAll, RefreshItem = DiscoverResource, ToggleIoControl = ActivateIoControl,
		ChangeProperties = ModifyDevice, Rename = RenameResource, Ignore = DisableInstrument,
		StopIgnoring = EnableInstrument, AcceptChanges = ClearResource, DeleteSelected = DeleteResource,
		StartInteractiveIo = StartInteractiveIO, StartInteractiveLxi = StartInteractiveLXI,
		StartIoMonitor = StartIOMonitor, StartViFind32 = ActivateVisaFind32, StartViFind64 = ActivateVisaFind64,
		VisaOpenReport = ShowVisaOpenReport, StartVisaAssistant = ActivateVisaAssistant,
		ConfigureRemoteIoServer = RemoteIoConfigure, StartRemoteIoServer = RemoteIoStart,
		StopRemoteIoServer = RemoteIoStop, ShowOptions = ShowApplicationOptions, UpdateDrivers = ShowDriverUpdate,
		StartTallalor488 = Show488Options, EditVxiResourceManager = ShowVxiResourceManager,
		RefreshVxiResourceManager = ActivateVxiResourceManager, StartEventViewer = ActivateEventViewer,
		ShowHelpTopics = ShowHelp, ShowProgrammingSamples = ActivateProgrammingSamples, CheckForUpdates = IolsUpdate,
		Show82350Guide = ShowAgilent82350Guide, Show82351Guide = ShowAgilent82351Guide,
		Show82357Guide = ShowAgilent82357Guide, ShowE5810Guide = ShowAgilentE5810Guide,
		ShowTallalor488Help = ShowAgt488HelpFile, ShowSuiteHelp = ShowAceHelpFile, ShowSiclHelp = ShowSiclHelpFile,
		ShowVisaHelp = ShowVisaHelpFile, ShowLxiDocumentation = ShowLXIEventTimingGuide,
		ShowQuickStart = ShowGettingStartedGuide, ShowVisaComHelp = ShowVisaComHelpFile,
		ShowWebSupport = ShowIoLibrariesSupportWebSite, ShowWebDrivers = ShowInstrumentDriversWebSite,
		ShowWebDeveloperNetwork = ShowAgilentDeveloperNetworkWebSite, ShowWebHomePage = ShowAgilentHomePageWebSite,
		ShowWebIoLibraries = ShowIoLibrariesSuiteWebSite, ShowInstrumentWebInterface = ShowInstrumentWebPage,
		/// <summary>
		/// Two aliases share one target here and again on the next line, so a handler can tell
		/// ConfigFileChanged from RefreshTreeViewDevices, or LanServerStateChange from
		/// RefreshSessionsRemoteIo, only through the payload.
		/// </summary>
		ConfigFileChanged = ResourceChangedExternal, RefreshTreeViewDevices = ResourceChangedExternal,
		LanServerStateChange = RemoteIoUpdate, RefreshSessionsRemoteIo = RemoteIoUpdate,
		UpdateIoEvent = RebuildToolTab,
	}

	public delegate void ApplicationEventHandler(object sender, ApplicationEventArgs e);

	public class ApplicationEventArgs : EventArgs
	{
		private ApplicationEventType m_eventType;
		/// <summary>
		/// Its type depends on the event kind and is not checked here. It may be null, as in the
		/// 488 dialog's ReceiveFocusEvent, so receivers must test it before casting.
		/// </summary>
		private object m_eventPayload;

		public ApplicationEventArgs(ApplicationEventType eventType, object eventPayload)
		{
			m_eventType = eventType;
			m_eventPayload = eventPayload;
		}
		public ApplicationEventType EventType
		{
			get { return m_eventType; }
		}
		public object EventPayload
		{
			get { return m_eventPayload; }
		}
	}

	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	/// <summary>
	/// A progress report: the phase text, and the percentage done (negative when unknown).
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		private string m_phase;
		/// <summary>
		/// Not range-checked. IocDiscovery sends 0, then 10 + 90 * i / count for each interface it
		/// visits, then 100; with 4 interfaces, integer division gives 10, 32, 55 and 77.
		/// </summary>
		private int m_percent;

		public ProgressEventArgs(string phase, int percent)
		{
			m_phase = phase;
			m_percent = percent;
		}
		public string Phase
		{
			get { return m_phase; }
		}
		public int Percent
		{
			get { return m_percent; }
		}
	}

	/// <summary>
	/// Its one method has the ProgressEventHandler signature, so it can be subscribed to such an
	/// event or called directly, as IocDiscovery does with a null sender.
	/// </summary>
	public interface IProgressDialog
	{
		void ReceiveProgressEvent(object sender, ProgressEventArgs e);
	}

	public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);

	public class ContextMenuEventArgs : EventArgs
	{
		private ContextMenu m_contextMenu;

		public ContextMenuEventArgs(ContextMenu contextMenu)
		{
			m_contextMenu = contextMenu;
		}
		public ContextMenu ContextMenu
		{
			get { return m_contextMenu; }
		}
	}
}
