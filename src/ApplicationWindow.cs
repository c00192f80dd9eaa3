/*
 * Main window of the application. It builds the menus, toolbar, status bar and two panels, and
 * turns each menu click, toolbar click and key press into an ApplicationEventArgs raised through
 * SendApplicationEvent. A subscriber acts on it, normally the controller made in the constructor.
 * Menu items are enabled or shown each time a menu drops down, based on the controller's presence
 * checks and the selected element. Window and panel geometry is restored from user settings on
 * Load and saved, range-checked, on exit. Watcher events enter through ReceiveApplicationEvent,
 * move to the UI thread and are dispatched by one-shot timers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs.IolsVersionUpdate;
using System.Text;
using System.ServiceModel;
using System.Security.Principal;
using Agilent.TMFramework.InternalUtils.WinForms;
namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The main form for the SybeTor.
	/// </summary>
public class ApplicationWindow : System.Windows.Forms.Form
{
    /// <summary>
    /// Initializes a new instance of the ApplicationWindow class.
    /// </summary>
    public ApplicationWindow() 
    {
		// Only the controls are built here; services, settings, undo stack and controller stay
		// null. Any member that reads them needs the constructor that takes services, such as the
		// Load handler, the menu popups and UpdateToolbarContext.
		InitializeComponent();
    }


    /// <summary>
    /// Initializes a new instance of the ApplicationWindow class.
    /// </summary>
    /// <param name="services">
    /// The services to be used by the SybeTor application
    /// </param>
    public ApplicationWindow(ApplicationServices services)
    {
        // The controls must exist before the controller is created, because the controller is
        // handed this window and may reach its panels and properties at once.
        InitializeComponent();

        // The help wrapper, settings manager and undo stack are cached from the services object.
        // Later handlers read these fields directly rather than going back through m_services,
        // except AutoDiscoveryEnabled, which uses m_services.SettingsManager.
        m_services = services;
        m_help = m_services.HelpWrapper;
        m_settings = m_services.SettingsManager;
        m_undo = m_services.UndoStack;
        // The controller gets a reference to this window, so both sides can reach each other. It
        // is disposed again in Dispose.
        m_controller = new ApplicationController(this, m_services);

        bool autoOpen = false;
        // TryParse sets autoOpen to false when the setting is missing or is not a boolean word.
        // The service host is therefore only opened for a value such as "true" or "True".
        bool.TryParse(m_settings.ConfigSettings.GetValue("Application.AutoStartApiService"), out autoOpen);
        if (autoOpen)
        {
            try
            {
                // The controller's service object is hosted as a single instance. No endpoints are
                // added in code, so WCF takes endpoints and addresses from the application
                // configuration.
                m_serviceHost = new System.ServiceModel.ServiceHost(m_controller.ServiceInstance);
                m_serviceHost.Open();
            }
            catch 
            {
                // Any failure, whether building the host or opening it, leaves m_serviceHost null.
                // The window then runs without the service, and Dispose has nothing to close.
                if (m_serviceHost != null)
                {
                    m_serviceHost = null;
                }
            }
        }
    }


    /// <summary>
    /// Releases all resources.
    /// </summary>
    /// <param name="disposing">Set if this method is called from Dipose and indicates
    /// Dispose is being called.</param>
    protected override void Dispose(bool disposing)
    {
        // Managed members are released only when called through Dispose, not from a finalizer. The
        // designer container frees the menu, image list and timers registered with it.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
            if (Controller != null)
            {
                // The controller is null when the parameterless constructor was used, hence the
                // check.
                Controller.Dispose();
            }
            if (m_serviceHost != null)
            {
                try
                {
                    // Close errors are swallowed so the base class is still disposed. If Close
                    // throws, the field keeps its value.
                    m_serviceHost.Close();
                    m_serviceHost=null;
                }
                catch 
                { 
                }
            }
        }
        // The base Form disposal runs on both paths and releases the window handle and the child
        // controls added to Controls.
        base.Dispose(disposing);
    }


    #region Windows Form Designer generated code

    /// <summary>
    /// Creates every menu item, toolbar button, status panel, panel and timer, and applies texts,
    /// images and layout from the form's resource file through ApplyResources. It then wires each
    /// event to its handler. The order of Buttons.AddRange and Panels.AddRange fixes the positions
    /// that the ToolbarButtonIndex and StatusPanelIndex enums rely on. No timer interval is set
    /// here, so each timer keeps the WinForms default of 100 ms until ReceiveApplicationEvent sets
    /// 10 ms.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationWindow));
        this.m_menubar = new System.Windows.Forms.MainMenu(this.components);
        this.m_fileMenuItem = new System.Windows.Forms.MenuItem();
        this.m_fileExitMenuItem = new System.Windows.Forms.MenuItem();
        this.m_editMenuItem = new System.Windows.Forms.MenuItem();
        this.m_editUndoMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewTaskGuideMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewToolbarMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewSeparatorMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewIOControlMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewWelcomeWindowMenuItem = new System.Windows.Forms.MenuItem();
        this.m_viewRefreshMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceMenuItem = new System.Windows.Forms.MenuItem();
        this.m_refreshAllMenuItem = new System.Windows.Forms.MenuItem();
        this.m_refreshItemMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceSeparatorMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceAddInstrumentMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceAddMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceSeparator2MenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceModifyMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceRenameMenuItem = new System.Windows.Forms.MenuItem();
        this.menuItem2 = new System.Windows.Forms.MenuItem();
        this.m_interfaceIgnoreMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceStopIgnoringMenuItem = new System.Windows.Forms.MenuItem();
        this.m_deleteMenuItem = new System.Windows.Forms.MenuItem();
        this.m_acceptChangesMenuItem = new System.Windows.Forms.MenuItem();
        this.m_interfaceSeparator3MenuItem = new System.Windows.Forms.MenuItem();
        this.m_updateDriversMenu = new System.Windows.Forms.MenuItem();
        this.m_toolsVisaOpenReporttMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsVisa64ConflictManagerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_instrumentAddVisaAliasMenuItem = new System.Windows.Forms.MenuItem();
        this.m_instrumentWebInterfaceMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsTallalor488MenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsViewEventViewerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsInteractiveIoMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsInteractiveLXIMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsIOMonitorMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsRemoteIoServerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsRemoteIoServerConfigureMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsRemoteIoServerStartMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsRemoteIoServerStopMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsViFind32MenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsViFind64MenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsVisaAssistantMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsEditVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsHideVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsRefreshVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsSeparatorMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolsOptionsMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsConnectivityGuideMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsQuickStartMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsSuiteHelpMenuItem = new System.Windows.Forms.MenuItem();
        this.m_Help_ApiDocumentation = new System.Windows.Forms.MenuItem();
        this.m_helpManualsTallalor488HelpMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsLxiDocumentationMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsSiclDocumentationMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsVisaDocumentationMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsVISACOMHelpMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsIntfManualsMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManuals82350GuideMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManuals82351GuideMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManuals82357GuideMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsE5810GuideMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpManualsIOLibReadMeMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpHelpTopicsMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpInstallInformationMenuItem = new System.Windows.Forms.MenuItem();
        this.m_programmingSamplesMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpSeparator3MenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpAgilentWebMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpAgilentWebIoLibrariesMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpAgilentWebSupportMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpAgilentWebDriversMenuItem = new System.Windows.Forms.MenuItem();
        this.menuItem6 = new System.Windows.Forms.MenuItem();
        this.m_helpAgilentWebAdnMenuItem = new System.Windows.Forms.MenuItem();
        this.m_helpAgilentWebHomePageMenuItem = new System.Windows.Forms.MenuItem();
        this.menuItem3 = new System.Windows.Forms.MenuItem();
        this.m_checkForUpdates = new System.Windows.Forms.MenuItem();
        this.m_helpAboutMenuItem = new System.Windows.Forms.MenuItem();
        this.m_instrumentDeleteMenuItem = new System.Windows.Forms.MenuItem();
        this.m_toolbar = new System.Windows.Forms.ToolBar();
        this.m_refreshToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_undoToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_changePropertiesToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_iioToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_addInstrumentToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_addInterfaceToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_editAliasToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_updateDriversToolbarButton = new System.Windows.Forms.ToolBarButton();
        this.m_deleteToolBarButton = new System.Windows.Forms.ToolBarButton();
        this.m_statusbar = new System.Windows.Forms.StatusBar();
        this.m_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.m_rebootStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.m_visaStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.m_warningIconStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.m_taskGuideSidePanel = new System.Windows.Forms.Panel();
        this.m_splitter = new System.Windows.Forms.Splitter();
        this.m_mainViewAreaPanel = new System.Windows.Forms.Panel();
        this.m_toolbarImageList = new System.Windows.Forms.ImageList(this.components);
        this.m_refreshTimer = new System.Windows.Forms.Timer(this.components);
        this.m_updateRemoteIoTimer = new System.Windows.Forms.Timer(this.components);
        this.m_startupTimer = new System.Windows.Forms.Timer(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_rebootStatusBarPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_visaStatusBarPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_warningIconStatusBarPanel)).BeginInit();
        this.SuspendLayout();
        // 
        // m_menubar
        // 
        this.m_menubar.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_fileMenuItem,
            this.m_editMenuItem,
            this.m_viewMenuItem,
            this.m_interfaceMenuItem,
            this.m_toolsMenuItem,
            this.m_helpMenuItem});
        resources.ApplyResources(this.m_menubar, "m_menubar");
        // 
        // m_fileMenuItem
        // 
        this.m_fileMenuItem.Index = 0;
        this.m_fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_fileExitMenuItem});
        resources.ApplyResources(this.m_fileMenuItem, "m_fileMenuItem");
        // 
        // m_fileExitMenuItem
        // 
        this.m_fileExitMenuItem.Index = 0;
        resources.ApplyResources(this.m_fileExitMenuItem, "m_fileExitMenuItem");
        this.m_fileExitMenuItem.Click += new System.EventHandler(this.m_fileExitMenuItem_Click);
        // 
        // m_editMenuItem
        // 
        this.m_editMenuItem.Index = 1;
        this.m_editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_editUndoMenuItem});
        resources.ApplyResources(this.m_editMenuItem, "m_editMenuItem");
        this.m_editMenuItem.Popup += new System.EventHandler(this.m_editMenuItem_Popup);
        // 
        // m_editUndoMenuItem
        // 
        this.m_editUndoMenuItem.Index = 0;
        resources.ApplyResources(this.m_editUndoMenuItem, "m_editUndoMenuItem");
        this.m_editUndoMenuItem.Click += new System.EventHandler(this.m_editUndoMenuItem_Click);
        // 
        // m_viewMenuItem
        // 
        this.m_viewMenuItem.Index = 2;
        this.m_viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_viewTaskGuideMenuItem,
            this.m_viewToolbarMenuItem,
            this.m_viewSeparatorMenuItem,
            this.m_viewIOControlMenuItem,
            this.m_viewWelcomeWindowMenuItem,
            this.m_viewRefreshMenuItem});
        resources.ApplyResources(this.m_viewMenuItem, "m_viewMenuItem");
        this.m_viewMenuItem.Popup += new System.EventHandler(this.m_viewMenuItem_Popup);
        // 
        // m_viewTaskGuideMenuItem
        // 
        this.m_viewTaskGuideMenuItem.Checked = true;
        this.m_viewTaskGuideMenuItem.Index = 0;
        resources.ApplyResources(this.m_viewTaskGuideMenuItem, "m_viewTaskGuideMenuItem");
        this.m_viewTaskGuideMenuItem.Click += new System.EventHandler(this.m_viewTaskGuideMenuItem_Click);
        // 
        // m_viewToolbarMenuItem
        // 
        this.m_viewToolbarMenuItem.Checked = true;
        this.m_viewToolbarMenuItem.Index = 1;
        resources.ApplyResources(this.m_viewToolbarMenuItem, "m_viewToolbarMenuItem");
        this.m_viewToolbarMenuItem.Click += new System.EventHandler(this.m_viewToolbarMenuItem_Click);
        // 
        // m_viewSeparatorMenuItem
        // 
        this.m_viewSeparatorMenuItem.Index = 2;
        resources.ApplyResources(this.m_viewSeparatorMenuItem, "m_viewSeparatorMenuItem");
        // 
        // m_viewIOControlMenuItem
        // 
        this.m_viewIOControlMenuItem.Index = 3;
        resources.ApplyResources(this.m_viewIOControlMenuItem, "m_viewIOControlMenuItem");
        this.m_viewIOControlMenuItem.Click += new System.EventHandler(this.m_viewIOControlMenuItem_Click);
        // 
        // m_viewWelcomeWindowMenuItem
        // 
        this.m_viewWelcomeWindowMenuItem.Index = 4;
        resources.ApplyResources(this.m_viewWelcomeWindowMenuItem, "m_viewWelcomeWindowMenuItem");
        this.m_viewWelcomeWindowMenuItem.Click += new System.EventHandler(this.m_viewWelcomeWindowMenuItem_Click);
        // 
        // m_viewRefreshMenuItem
        // 
        this.m_viewRefreshMenuItem.Index = 5;
        resources.ApplyResources(this.m_viewRefreshMenuItem, "m_viewRefreshMenuItem");
        this.m_viewRefreshMenuItem.Click += new System.EventHandler(this.m_viewRefreshMenuItem_Click);
        // 
        // m_interfaceMenuItem
        // 
        this.m_interfaceMenuItem.Index = 3;
        this.m_interfaceMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_refreshAllMenuItem,
            this.m_refreshItemMenuItem,
            this.m_interfaceSeparatorMenuItem,
            this.m_interfaceAddInstrumentMenuItem,
            this.m_interfaceAddMenuItem,
            this.m_interfaceSeparator2MenuItem,
            this.m_interfaceModifyMenuItem,
            this.m_interfaceRenameMenuItem,
            this.menuItem2,
            this.m_interfaceIgnoreMenuItem,
            this.m_interfaceStopIgnoringMenuItem,
            this.m_deleteMenuItem,
            this.m_acceptChangesMenuItem,
            this.m_interfaceSeparator3MenuItem,
            this.m_updateDriversMenu,
            this.m_toolsVisaOpenReporttMenuItem,
            this.m_toolsVisa64ConflictManagerMenuItem,
            this.m_instrumentAddVisaAliasMenuItem,
            this.m_instrumentWebInterfaceMenuItem});
        resources.ApplyResources(this.m_interfaceMenuItem, "m_interfaceMenuItem");
        this.m_interfaceMenuItem.Popup += new System.EventHandler(this.m_interfaceMenuItem_Popup);
        // 
        // m_refreshAllMenuItem
        // 
        this.m_refreshAllMenuItem.Index = 0;
        resources.ApplyResources(this.m_refreshAllMenuItem, "m_refreshAllMenuItem");
        this.m_refreshAllMenuItem.Click += new System.EventHandler(this.m_refreshAllMenuItem_Click);
        // 
        // m_refreshItemMenuItem
        // 
        this.m_refreshItemMenuItem.Index = 1;
        resources.ApplyResources(this.m_refreshItemMenuItem, "m_refreshItemMenuItem");
        this.m_refreshItemMenuItem.Click += new System.EventHandler(this.m_refreshItemMenuItem_Click);
        // 
        // m_interfaceSeparatorMenuItem
        // 
        this.m_interfaceSeparatorMenuItem.Index = 2;
        resources.ApplyResources(this.m_interfaceSeparatorMenuItem, "m_interfaceSeparatorMenuItem");
        // 
        // m_interfaceAddInstrumentMenuItem
        // 
        this.m_interfaceAddInstrumentMenuItem.Index = 3;
        resources.ApplyResources(this.m_interfaceAddInstrumentMenuItem, "m_interfaceAddInstrumentMenuItem");
        this.m_interfaceAddInstrumentMenuItem.Click += new System.EventHandler(this.m_interfaceAddInstrumentMenuItem_Click);
        // 
        // m_interfaceAddMenuItem
        // 
        this.m_interfaceAddMenuItem.Index = 4;
        resources.ApplyResources(this.m_interfaceAddMenuItem, "m_interfaceAddMenuItem");
        this.m_interfaceAddMenuItem.Click += new System.EventHandler(this.m_interfaceAddMenuItem_Click);
        // 
        // m_interfaceSeparator2MenuItem
        // 
        this.m_interfaceSeparator2MenuItem.Index = 5;
        resources.ApplyResources(this.m_interfaceSeparator2MenuItem, "m_interfaceSeparator2MenuItem");
        // 
        // m_interfaceModifyMenuItem
        // 
        this.m_interfaceModifyMenuItem.Index = 6;
        resources.ApplyResources(this.m_interfaceModifyMenuItem, "m_interfaceModifyMenuItem");
        this.m_interfaceModifyMenuItem.Click += new System.EventHandler(this.m_interfaceModifyMenuItem_Click);
        // 
        // m_interfaceRenameMenuItem
        // 
        this.m_interfaceRenameMenuItem.Index = 7;
        resources.ApplyResources(this.m_interfaceRenameMenuItem, "m_interfaceRenameMenuItem");
        this.m_interfaceRenameMenuItem.Click += new System.EventHandler(this.m_interfaceRenameMenuItem_Click);
        // 
        // menuItem2
        // 
        this.menuItem2.Index = 8;
        resources.ApplyResources(this.menuItem2, "menuItem2");
        // 
        // m_interfaceIgnoreMenuItem
        // 
        this.m_interfaceIgnoreMenuItem.Index = 9;
        resources.ApplyResources(this.m_interfaceIgnoreMenuItem, "m_interfaceIgnoreMenuItem");
        this.m_interfaceIgnoreMenuItem.Click += new System.EventHandler(this.m_interfaceIgnoreMenuItem_Click);
        // 
        // m_interfaceStopIgnoringMenuItem
        // 
        this.m_interfaceStopIgnoringMenuItem.Index = 10;
        resources.ApplyResources(this.m_interfaceStopIgnoringMenuItem, "m_interfaceStopIgnoringMenuItem");
        this.m_interfaceStopIgnoringMenuItem.Click += new System.EventHandler(this.m_interfaceStopIgnoringMenuItem_Click);
        // 
        // m_deleteMenuItem
        // 
        this.m_deleteMenuItem.Index = 11;
        resources.ApplyResources(this.m_deleteMenuItem, "m_deleteMenuItem");
        this.m_deleteMenuItem.Click += new System.EventHandler(this.m_deleteMenuItem_Click);
        // 
        // m_acceptChangesMenuItem
        // 
        this.m_acceptChangesMenuItem.Index = 12;
        resources.ApplyResources(this.m_acceptChangesMenuItem, "m_acceptChangesMenuItem");
        this.m_acceptChangesMenuItem.Click += new System.EventHandler(this.m_acceptChangesMenuItem_Click);
        // 
        // m_interfaceSeparator3MenuItem
        // 
        this.m_interfaceSeparator3MenuItem.Index = 13;
        resources.ApplyResources(this.m_interfaceSeparator3MenuItem, "m_interfaceSeparator3MenuItem");
        // 
        // m_updateDriversMenu
        // 
        this.m_updateDriversMenu.Index = 14;
        resources.ApplyResources(this.m_updateDriversMenu, "m_updateDriversMenu");
        this.m_updateDriversMenu.Click += new System.EventHandler(this.m_updateDriversMenu_Click);
        // 
        // m_toolsVisaOpenReporttMenuItem
        // 
        this.m_toolsVisaOpenReporttMenuItem.Index = 15;
        resources.ApplyResources(this.m_toolsVisaOpenReporttMenuItem, "m_toolsVisaOpenReporttMenuItem");
        this.m_toolsVisaOpenReporttMenuItem.Click += new System.EventHandler(this.m_toolsVisaOpenReporttMenuItem_Click);
        // 
        // m_toolsVisa64ConflictManagerMenuItem
        // 
        this.m_toolsVisa64ConflictManagerMenuItem.Index = 16;
        resources.ApplyResources(this.m_toolsVisa64ConflictManagerMenuItem, "m_toolsVisa64ConflictManagerMenuItem");
        this.m_toolsVisa64ConflictManagerMenuItem.Click += new System.EventHandler(this.m_toolsVisa64ConflictManagerMenuItem_Click);
        // 
        // m_instrumentAddVisaAliasMenuItem
        // 
        this.m_instrumentAddVisaAliasMenuItem.Index = 17;
        resources.ApplyResources(this.m_instrumentAddVisaAliasMenuItem, "m_instrumentAddVisaAliasMenuItem");
        this.m_instrumentAddVisaAliasMenuItem.Click += new System.EventHandler(this.m_instrumentAddVisaAliasMenuItem_Click);
        // 
        // m_instrumentWebInterfaceMenuItem
        // 
        this.m_instrumentWebInterfaceMenuItem.Index = 18;
        resources.ApplyResources(this.m_instrumentWebInterfaceMenuItem, "m_instrumentWebInterfaceMenuItem");
        this.m_instrumentWebInterfaceMenuItem.Click += new System.EventHandler(this.m_instrumentWebInterfaceMenuItem_Click);
        // 
        // m_toolsMenuItem
        // 
        this.m_toolsMenuItem.Index = 4;
        this.m_toolsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsTallalor488MenuItem,
            this.m_toolsViewEventViewerMenuItem,
            this.m_toolsInteractiveIoMenuItem,
            this.m_toolsInteractiveLXIMenuItem,
            this.m_toolsIOMonitorMenuItem,
            this.m_toolsRemoteIoServerMenuItem,
            this.m_toolsViFind32MenuItem,
            this.m_toolsViFind64MenuItem,
            this.m_toolsVisaAssistantMenuItem,
            this.m_toolsVxiResourceManagerMenuItem,
            this.m_toolsSeparatorMenuItem,
            this.m_toolsOptionsMenuItem});
        resources.ApplyResources(this.m_toolsMenuItem, "m_toolsMenuItem");
        this.m_toolsMenuItem.Popup += new System.EventHandler(this.m_toolsMenuItem_Popup);
        // 
        // m_toolsTallalor488MenuItem
        // 
        this.m_toolsTallalor488MenuItem.Index = 0;
        resources.ApplyResources(this.m_toolsTallalor488MenuItem, "m_toolsTallalor488MenuItem");
        this.m_toolsTallalor488MenuItem.Click += new System.EventHandler(this.m_toolsTallalor488MenuItem_Click);
        // 
        // m_toolsViewEventViewerMenuItem
        // 
        this.m_toolsViewEventViewerMenuItem.Index = 1;
        resources.ApplyResources(this.m_toolsViewEventViewerMenuItem, "m_toolsViewEventViewerMenuItem");
        this.m_toolsViewEventViewerMenuItem.Click += new System.EventHandler(this.m_toolsViewEventViewerMenuItem_Click);
        // 
        // m_toolsInteractiveIoMenuItem
        // 
        this.m_toolsInteractiveIoMenuItem.Index = 2;
        resources.ApplyResources(this.m_toolsInteractiveIoMenuItem, "m_toolsInteractiveIoMenuItem");
        this.m_toolsInteractiveIoMenuItem.Click += new System.EventHandler(this.m_toolsInteractiveIoMenuItem_Click);
        // 
        // m_toolsInteractiveLXIMenuItem
        // 
        this.m_toolsInteractiveLXIMenuItem.Index = 3;
        resources.ApplyResources(this.m_toolsInteractiveLXIMenuItem, "m_toolsInteractiveLXIMenuItem");
        this.m_toolsInteractiveLXIMenuItem.Click += new System.EventHandler(this.m_toolsInteractiveLXIMenuItem_Click);
        // 
        // m_toolsIOMonitorMenuItem
        // 
        this.m_toolsIOMonitorMenuItem.Index = 4;
        resources.ApplyResources(this.m_toolsIOMonitorMenuItem, "m_toolsIOMonitorMenuItem");
        this.m_toolsIOMonitorMenuItem.Click += new System.EventHandler(this.m_toolsIOMonitorMenuItem_Click);
        // 
        // m_toolsRemoteIoServerMenuItem
        // 
        this.m_toolsRemoteIoServerMenuItem.Index = 5;
        this.m_toolsRemoteIoServerMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsRemoteIoServerConfigureMenuItem,
            this.m_toolsRemoteIoServerStartMenuItem,
            this.m_toolsRemoteIoServerStopMenuItem});
        resources.ApplyResources(this.m_toolsRemoteIoServerMenuItem, "m_toolsRemoteIoServerMenuItem");
        this.m_toolsRemoteIoServerMenuItem.Popup += new System.EventHandler(this.m_toolsRemoteIoServerMenuItem_Popup);
        this.m_toolsRemoteIoServerMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerConfigureMenuItem_Click);
        // 
        // m_toolsRemoteIoServerConfigureMenuItem
        // 
        this.m_toolsRemoteIoServerConfigureMenuItem.Index = 0;
        resources.ApplyResources(this.m_toolsRemoteIoServerConfigureMenuItem, "m_toolsRemoteIoServerConfigureMenuItem");
        this.m_toolsRemoteIoServerConfigureMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerConfigureMenuItem_Click);
        // 
        // m_toolsRemoteIoServerStartMenuItem
        // 
        this.m_toolsRemoteIoServerStartMenuItem.Index = 1;
        resources.ApplyResources(this.m_toolsRemoteIoServerStartMenuItem, "m_toolsRemoteIoServerStartMenuItem");
        this.m_toolsRemoteIoServerStartMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerStartMenuItem_Click);
        // 
        // m_toolsRemoteIoServerStopMenuItem
        // 
        this.m_toolsRemoteIoServerStopMenuItem.Index = 2;
        resources.ApplyResources(this.m_toolsRemoteIoServerStopMenuItem, "m_toolsRemoteIoServerStopMenuItem");
        this.m_toolsRemoteIoServerStopMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerStopMenuItem_Click);
        // 
        // m_toolsViFind32MenuItem
        // 
        this.m_toolsViFind32MenuItem.Index = 6;
        resources.ApplyResources(this.m_toolsViFind32MenuItem, "m_toolsViFind32MenuItem");
        this.m_toolsViFind32MenuItem.Click += new System.EventHandler(this.m_toolsViFind32MenuItem_Click);
        // 
        // m_toolsViFind64MenuItem
        // 
        this.m_toolsViFind64MenuItem.Index = 7;
        resources.ApplyResources(this.m_toolsViFind64MenuItem, "m_toolsViFind64MenuItem");
        this.m_toolsViFind64MenuItem.Click += new System.EventHandler(this.m_toolsViFind64MenuItem_Click);
        // 
        // m_toolsVisaAssistantMenuItem
        // 
        this.m_toolsVisaAssistantMenuItem.Index = 8;
        resources.ApplyResources(this.m_toolsVisaAssistantMenuItem, "m_toolsVisaAssistantMenuItem");
        this.m_toolsVisaAssistantMenuItem.Click += new System.EventHandler(this.m_toolsVisaAssistantMenuItem_Click);
        // 
        // m_toolsVxiResourceManagerMenuItem
        // 
        this.m_toolsVxiResourceManagerMenuItem.Index = 9;
        this.m_toolsVxiResourceManagerMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsEditVxiResourceManagerMenuItem,
            this.m_toolsHideVxiResourceManagerMenuItem,
            this.m_toolsRefreshVxiResourceManagerMenuItem});
        resources.ApplyResources(this.m_toolsVxiResourceManagerMenuItem, "m_toolsVxiResourceManagerMenuItem");
        this.m_toolsVxiResourceManagerMenuItem.Popup += new System.EventHandler(this.m_toolsVxiResourceManagerMenuItem_Popup);
        // 
        // m_toolsEditVxiResourceManagerMenuItem
        // 
        this.m_toolsEditVxiResourceManagerMenuItem.Index = 0;
        resources.ApplyResources(this.m_toolsEditVxiResourceManagerMenuItem, "m_toolsEditVxiResourceManagerMenuItem");
        this.m_toolsEditVxiResourceManagerMenuItem.Click += new System.EventHandler(this.m_toolsEditVxiResourceManagerMenuItem_Click);
        // 
        // m_toolsHideVxiResourceManagerMenuItem
        // 
        this.m_toolsHideVxiResourceManagerMenuItem.Index = 1;
        resources.ApplyResources(this.m_toolsHideVxiResourceManagerMenuItem, "m_toolsHideVxiResourceManagerMenuItem");
        this.m_toolsHideVxiResourceManagerMenuItem.Click += new System.EventHandler(this.m_toolsHideVxiResourceManagerMenuItem_Click);
        // 
        // m_toolsRefreshVxiResourceManagerMenuItem
        // 
        this.m_toolsRefreshVxiResourceManagerMenuItem.Index = 2;
        resources.ApplyResources(this.m_toolsRefreshVxiResourceManagerMenuItem, "m_toolsRefreshVxiResourceManagerMenuItem");
        this.m_toolsRefreshVxiResourceManagerMenuItem.Click += new System.EventHandler(this.m_toolsRefreshVxiResourceManagerMenuItem_Click);
        // 
        // m_toolsSeparatorMenuItem
        // 
        this.m_toolsSeparatorMenuItem.Index = 10;
        resources.ApplyResources(this.m_toolsSeparatorMenuItem, "m_toolsSeparatorMenuItem");
        // 
        // m_toolsOptionsMenuItem
        // 
        this.m_toolsOptionsMenuItem.Index = 11;
        resources.ApplyResources(this.m_toolsOptionsMenuItem, "m_toolsOptionsMenuItem");
        this.m_toolsOptionsMenuItem.Click += new System.EventHandler(this.m_toolsOptionsMenuItem_Click);
        // 
        // m_helpMenuItem
        // 
        this.m_helpMenuItem.Index = 5;
        this.m_helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManualsMenuItem,
            this.m_helpHelpTopicsMenuItem,
            this.m_helpInstallInformationMenuItem,
            this.m_programmingSamplesMenuItem,
            this.m_helpSeparator3MenuItem,
            this.m_helpAgilentWebMenuItem,
            this.menuItem3,
            this.m_checkForUpdates,
            this.m_helpAboutMenuItem});
        resources.ApplyResources(this.m_helpMenuItem, "m_helpMenuItem");
        this.m_helpMenuItem.Popup += new System.EventHandler(this.m_helpMenuItem_Popup);
        // 
        // m_helpManualsMenuItem
        // 
        this.m_helpManualsMenuItem.Index = 0;
        this.m_helpManualsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManualsConnectivityGuideMenuItem,
            this.m_helpManualsQuickStartMenuItem,
            this.m_helpManualsSuiteHelpMenuItem,
            this.m_Help_ApiDocumentation,
            this.m_helpManualsIntfManualsMenuItem,
            this.m_helpManualsIOLibReadMeMenuItem});
        resources.ApplyResources(this.m_helpManualsMenuItem, "m_helpManualsMenuItem");
        this.m_helpManualsMenuItem.Popup += new System.EventHandler(this.m_helpManualsMenuItem_Popup);
        // 
        // m_helpManualsConnectivityGuideMenuItem
        // 
        this.m_helpManualsConnectivityGuideMenuItem.Index = 0;
        resources.ApplyResources(this.m_helpManualsConnectivityGuideMenuItem, "m_helpManualsConnectivityGuideMenuItem");
        this.m_helpManualsConnectivityGuideMenuItem.Click += new System.EventHandler(this.m_helpManualsConnectivityGuideMenuItem_Click);
        // 
        // m_helpManualsQuickStartMenuItem
        // 
        this.m_helpManualsQuickStartMenuItem.Index = 1;
        resources.ApplyResources(this.m_helpManualsQuickStartMenuItem, "m_helpManualsQuickStartMenuItem");
        this.m_helpManualsQuickStartMenuItem.Click += new System.EventHandler(this.m_helpManualsQuickStartMenuItem_Click);
        // 
        // m_helpManualsSuiteHelpMenuItem
        // 
        this.m_helpManualsSuiteHelpMenuItem.Index = 2;
        resources.ApplyResources(this.m_helpManualsSuiteHelpMenuItem, "m_helpManualsSuiteHelpMenuItem");
        this.m_helpManualsSuiteHelpMenuItem.Click += new System.EventHandler(this.m_helpManualsSuiteHelpMenuItem_Click);
        // 
        // m_Help_ApiDocumentation
        // 
        this.m_Help_ApiDocumentation.Index = 3;
        this.m_Help_ApiDocumentation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManualsTallalor488HelpMenuItem,
            this.m_helpManualsLxiDocumentationMenuItem,
            this.m_helpManualsSiclDocumentationMenuItem,
            this.m_helpManualsVisaDocumentationMenuItem,
            this.m_helpManualsVISACOMHelpMenuItem});
        resources.ApplyResources(this.m_Help_ApiDocumentation, "m_Help_ApiDocumentation");
        // 
        // m_helpManualsTallalor488HelpMenuItem
        // 
        this.m_helpManualsTallalor488HelpMenuItem.Index = 0;
        resources.ApplyResources(this.m_helpManualsTallalor488HelpMenuItem, "m_helpManualsTallalor488HelpMenuItem");
        this.m_helpManualsTallalor488HelpMenuItem.Click += new System.EventHandler(this.m_helpManualsTallalor488HelpMenuItem_Click);
        // 
        // m_helpManualsLxiDocumentationMenuItem
        // 
        this.m_helpManualsLxiDocumentationMenuItem.Index = 1;
        resources.ApplyResources(this.m_helpManualsLxiDocumentationMenuItem, "m_helpManualsLxiDocumentationMenuItem");
        this.m_helpManualsLxiDocumentationMenuItem.Click += new System.EventHandler(this.m_helpManualsLxiDocumentationMenuItem_Click);
        // 
        // m_helpManualsSiclDocumentationMenuItem
        // 
        this.m_helpManualsSiclDocumentationMenuItem.Index = 2;
        resources.ApplyResources(this.m_helpManualsSiclDocumentationMenuItem, "m_helpManualsSiclDocumentationMenuItem");
        this.m_helpManualsSiclDocumentationMenuItem.Click += new System.EventHandler(this.m_helpManualsSICLHelpMenuItem_Click);
        // 
        // m_helpManualsVisaDocumentationMenuItem
        // 
        this.m_helpManualsVisaDocumentationMenuItem.Index = 3;
        resources.ApplyResources(this.m_helpManualsVisaDocumentationMenuItem, "m_helpManualsVisaDocumentationMenuItem");
        this.m_helpManualsVisaDocumentationMenuItem.Click += new System.EventHandler(this.m_helpManualsVISAHelpMenuItem_Click);
        // 
        // m_helpManualsVISACOMHelpMenuItem
        // 
        this.m_helpManualsVISACOMHelpMenuItem.Index = 4;
        resources.ApplyResources(this.m_helpManualsVISACOMHelpMenuItem, "m_helpManualsVISACOMHelpMenuItem");
        this.m_helpManualsVISACOMHelpMenuItem.Click += new System.EventHandler(this.m_helpManualsVISACOMHelpMenuItem_Click);
        // 
        // m_helpManualsIntfManualsMenuItem
        // 
        this.m_helpManualsIntfManualsMenuItem.Index = 4;
        this.m_helpManualsIntfManualsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManuals82350GuideMenuItem,
            this.m_helpManuals82351GuideMenuItem,
            this.m_helpManuals82357GuideMenuItem,
            this.m_helpManualsE5810GuideMenuItem});
        resources.ApplyResources(this.m_helpManualsIntfManualsMenuItem, "m_helpManualsIntfManualsMenuItem");
        // 
        // m_helpManuals82350GuideMenuItem
        // 
        this.m_helpManuals82350GuideMenuItem.Index = 0;
        resources.ApplyResources(this.m_helpManuals82350GuideMenuItem, "m_helpManuals82350GuideMenuItem");
        this.m_helpManuals82350GuideMenuItem.Click += new System.EventHandler(this.m_helpManuals82350GuideMenuItem_Click);
        // 
        // m_helpManuals82351GuideMenuItem
        // 
        this.m_helpManuals82351GuideMenuItem.Index = 1;
        resources.ApplyResources(this.m_helpManuals82351GuideMenuItem, "m_helpManuals82351GuideMenuItem");
        this.m_helpManuals82351GuideMenuItem.Click += new System.EventHandler(this.m_helpManuals82351GuideMenuItem_Click);
        // 
        // m_helpManuals82357GuideMenuItem
        // 
        this.m_helpManuals82357GuideMenuItem.Index = 2;
        resources.ApplyResources(this.m_helpManuals82357GuideMenuItem, "m_helpManuals82357GuideMenuItem");
        this.m_helpManuals82357GuideMenuItem.Click += new System.EventHandler(this.m_helpManuals82357GuideMenuItem_Click);
        // 
        // m_helpManualsE5810GuideMenuItem
        // 
        this.m_helpManualsE5810GuideMenuItem.Index = 3;
        resources.ApplyResources(this.m_helpManualsE5810GuideMenuItem, "m_helpManualsE5810GuideMenuItem");
        this.m_helpManualsE5810GuideMenuItem.Click += new System.EventHandler(this.m_helpManualsE5810GuideMenuItem_Click);
        // 
        // m_helpManualsIOLibReadMeMenuItem
        // 
        this.m_helpManualsIOLibReadMeMenuItem.Index = 5;
        resources.ApplyResources(this.m_helpManualsIOLibReadMeMenuItem, "m_helpManualsIOLibReadMeMenuItem");
        this.m_helpManualsIOLibReadMeMenuItem.Click += new System.EventHandler(this.m_helpManualsIOLibReadMeMenuItem_Click);
        // 
        // m_helpHelpTopicsMenuItem
        // 
        this.m_helpHelpTopicsMenuItem.Index = 1;
        resources.ApplyResources(this.m_helpHelpTopicsMenuItem, "m_helpHelpTopicsMenuItem");
        this.m_helpHelpTopicsMenuItem.Click += new System.EventHandler(this.m_helpHelpTopicsMenuItem_Click);
        // 
        // m_helpInstallInformationMenuItem
        // 
        this.m_helpInstallInformationMenuItem.Index = 2;
        resources.ApplyResources(this.m_helpInstallInformationMenuItem, "m_helpInstallInformationMenuItem");
        this.m_helpInstallInformationMenuItem.Click += new System.EventHandler(this.m_helpInstallInformationMenuItem_Click);
        // 
        // m_programmingSamplesMenuItem
        // 
        this.m_programmingSamplesMenuItem.Index = 3;
        resources.ApplyResources(this.m_programmingSamplesMenuItem, "m_programmingSamplesMenuItem");
        this.m_programmingSamplesMenuItem.Click += new System.EventHandler(this.m_programmingSamplesMenuItem_Click);
        // 
        // m_helpSeparator3MenuItem
        // 
        this.m_helpSeparator3MenuItem.Index = 4;
        resources.ApplyResources(this.m_helpSeparator3MenuItem, "m_helpSeparator3MenuItem");
        // 
        // m_helpAgilentWebMenuItem
        // 
        this.m_helpAgilentWebMenuItem.Index = 5;
        this.m_helpAgilentWebMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpAgilentWebIoLibrariesMenuItem,
            this.m_helpAgilentWebSupportMenuItem,
            this.m_helpAgilentWebDriversMenuItem,
            this.menuItem6,
            this.m_helpAgilentWebAdnMenuItem,
            this.m_helpAgilentWebHomePageMenuItem});
        resources.ApplyResources(this.m_helpAgilentWebMenuItem, "m_helpAgilentWebMenuItem");
        // 
        // m_helpAgilentWebIoLibrariesMenuItem
        // 
        this.m_helpAgilentWebIoLibrariesMenuItem.Index = 0;
        resources.ApplyResources(this.m_helpAgilentWebIoLibrariesMenuItem, "m_helpAgilentWebIoLibrariesMenuItem");
        this.m_helpAgilentWebIoLibrariesMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebIoLibrariesMenuItem_Click);
        // 
        // m_helpAgilentWebSupportMenuItem
        // 
        this.m_helpAgilentWebSupportMenuItem.Index = 1;
        resources.ApplyResources(this.m_helpAgilentWebSupportMenuItem, "m_helpAgilentWebSupportMenuItem");
        this.m_helpAgilentWebSupportMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebSupportMenuItem_Click);
        // 
        // m_helpAgilentWebDriversMenuItem
        // 
        this.m_helpAgilentWebDriversMenuItem.Index = 2;
        resources.ApplyResources(this.m_helpAgilentWebDriversMenuItem, "m_helpAgilentWebDriversMenuItem");
        this.m_helpAgilentWebDriversMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebDriversMenuItem_Click);
        // 
        // menuItem6
        // 
        this.menuItem6.Index = 3;
        resources.ApplyResources(this.menuItem6, "menuItem6");
        // 
        // m_helpAgilentWebAdnMenuItem
        // 
        this.m_helpAgilentWebAdnMenuItem.Index = 4;
        resources.ApplyResources(this.m_helpAgilentWebAdnMenuItem, "m_helpAgilentWebAdnMenuItem");
        this.m_helpAgilentWebAdnMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebAdnMenuItem_Click);
        // 
        // m_helpAgilentWebHomePageMenuItem
        // 
        this.m_helpAgilentWebHomePageMenuItem.Index = 5;
        resources.ApplyResources(this.m_helpAgilentWebHomePageMenuItem, "m_helpAgilentWebHomePageMenuItem");
        this.m_helpAgilentWebHomePageMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebHomePageMenuItem_Click);
        // 
        // menuItem3
        // 
        this.menuItem3.Index = 6;
        resources.ApplyResources(this.menuItem3, "menuItem3");
        // 
        // m_checkForUpdates
        // 
        this.m_checkForUpdates.Index = 7;
        resources.ApplyResources(this.m_checkForUpdates, "m_checkForUpdates");
        this.m_checkForUpdates.Click += new System.EventHandler(this.m_checkForUpdates_Click);
        // 
        // m_helpAboutMenuItem
        // 
        this.m_helpAboutMenuItem.Index = 8;
        resources.ApplyResources(this.m_helpAboutMenuItem, "m_helpAboutMenuItem");
        this.m_helpAboutMenuItem.Click += new System.EventHandler(this.m_helpAboutMenuItem_Click);
        // 
        // m_instrumentDeleteMenuItem
        // 
        this.m_instrumentDeleteMenuItem.Index = -1;
        resources.ApplyResources(this.m_instrumentDeleteMenuItem, "m_instrumentDeleteMenuItem");
        this.m_instrumentDeleteMenuItem.Click += new System.EventHandler(this.m_instrumentDeleteMenuItem_Click);
        // 
        // m_toolbar
        // 
        resources.ApplyResources(this.m_toolbar, "m_toolbar");
        this.m_toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_refreshToolBarButton,
            this.m_undoToolBarButton,
            this.m_changePropertiesToolBarButton,
            this.m_iioToolBarButton,
            this.m_addInstrumentToolBarButton,
            this.m_addInterfaceToolBarButton,
            this.m_editAliasToolBarButton,
            this.m_updateDriversToolbarButton,
            this.m_deleteToolBarButton});
        this.m_toolbar.Name = "m_toolbar";
        this.m_toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolbar_ButtonClick);
        // 
        // m_refreshToolBarButton
        // 
        this.m_refreshToolBarButton.Name = "m_refreshToolBarButton";
        resources.ApplyResources(this.m_refreshToolBarButton, "m_refreshToolBarButton");
        // 
        // m_undoToolBarButton
        // 
        this.m_undoToolBarButton.Name = "m_undoToolBarButton";
        resources.ApplyResources(this.m_undoToolBarButton, "m_undoToolBarButton");
        // 
        // m_changePropertiesToolBarButton
        // 
        this.m_changePropertiesToolBarButton.Name = "m_changePropertiesToolBarButton";
        resources.ApplyResources(this.m_changePropertiesToolBarButton, "m_changePropertiesToolBarButton");
        // 
        // m_iioToolBarButton
        // 
        this.m_iioToolBarButton.Name = "m_iioToolBarButton";
        resources.ApplyResources(this.m_iioToolBarButton, "m_iioToolBarButton");
        // 
        // m_addInstrumentToolBarButton
        // 
        this.m_addInstrumentToolBarButton.Name = "m_addInstrumentToolBarButton";
        resources.ApplyResources(this.m_addInstrumentToolBarButton, "m_addInstrumentToolBarButton");
        // 
        // m_addInterfaceToolBarButton
        // 
        this.m_addInterfaceToolBarButton.Name = "m_addInterfaceToolBarButton";
        resources.ApplyResources(this.m_addInterfaceToolBarButton, "m_addInterfaceToolBarButton");
        // 
        // m_editAliasToolBarButton
        // 
        this.m_editAliasToolBarButton.Name = "m_editAliasToolBarButton";
        resources.ApplyResources(this.m_editAliasToolBarButton, "m_editAliasToolBarButton");
        // 
        // m_updateDriversToolbarButton
        // 
        this.m_updateDriversToolbarButton.Name = "m_updateDriversToolbarButton";
        resources.ApplyResources(this.m_updateDriversToolbarButton, "m_updateDriversToolbarButton");
        // 
        // m_deleteToolBarButton
        // 
        this.m_deleteToolBarButton.Name = "m_deleteToolBarButton";
        resources.ApplyResources(this.m_deleteToolBarButton, "m_deleteToolBarButton");
        // 
        // m_statusbar
        // 
        resources.ApplyResources(this.m_statusbar, "m_statusbar");
        this.m_statusbar.Name = "m_statusbar";
        this.m_statusbar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_statusBarPanel,
            this.m_rebootStatusBarPanel,
            this.m_visaStatusBarPanel,
            this.m_warningIconStatusBarPanel});
        this.m_statusbar.ShowPanels = true;
        // 
        // m_statusBarPanel
        // 
        this.m_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
        resources.ApplyResources(this.m_statusBarPanel, "m_statusBarPanel");
        // 
        // m_rebootStatusBarPanel
        // 
        this.m_rebootStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        resources.ApplyResources(this.m_rebootStatusBarPanel, "m_rebootStatusBarPanel");
        // 
        // m_visaStatusBarPanel
        // 
        this.m_visaStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        resources.ApplyResources(this.m_visaStatusBarPanel, "m_visaStatusBarPanel");
        // 
        // m_warningIconStatusBarPanel
        // 
        resources.ApplyResources(this.m_warningIconStatusBarPanel, "m_warningIconStatusBarPanel");
        // 
        // m_taskGuideSidePanel
        // 
        this.m_taskGuideSidePanel.BackColor = System.Drawing.SystemColors.ControlDark;
        resources.ApplyResources(this.m_taskGuideSidePanel, "m_taskGuideSidePanel");
        this.m_taskGuideSidePanel.Name = "m_taskGuideSidePanel";
        // 
        // m_splitter
        // 
        resources.ApplyResources(this.m_splitter, "m_splitter");
        this.m_splitter.Name = "m_splitter";
        this.m_splitter.TabStop = false;
        // 
        // m_mainViewAreaPanel
        // 
        this.m_mainViewAreaPanel.BackColor = System.Drawing.SystemColors.ControlDark;
        resources.ApplyResources(this.m_mainViewAreaPanel, "m_mainViewAreaPanel");
        this.m_mainViewAreaPanel.Name = "m_mainViewAreaPanel";
        // 
        // m_toolbarImageList
        // 
        this.m_toolbarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        resources.ApplyResources(this.m_toolbarImageList, "m_toolbarImageList");
        this.m_toolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // m_refreshTimer
        // 
        this.m_refreshTimer.Tick += new System.EventHandler(this.m_refreshTimer_Tick);
        // 
        // m_updateRemoteIoTimer
        // 
        this.m_updateRemoteIoTimer.Tick += new System.EventHandler(this.m_updateRemoteIoTimer_Tick);
        // 
        // m_startupTimer
        // 
        this.m_startupTimer.Tick += new System.EventHandler(this.m_startupTimer_Tick);
        // 
        // ApplicationWindow
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.m_mainViewAreaPanel);
        this.Controls.Add(this.m_splitter);
        this.Controls.Add(this.m_taskGuideSidePanel);
        this.Controls.Add(this.m_statusbar);
        this.Controls.Add(this.m_toolbar);
        this.KeyPreview = true;
        this.Menu = this.m_menubar;
        this.Name = "ApplicationWindow";
        this.Load += new System.EventHandler(this.ApplicationWindow_Load);
        this.Shown += new System.EventHandler(this.ApplicationWindow_Shown);
        this.Closing += new System.ComponentModel.CancelEventHandler(this.ApplicationWindow_Closing);
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApplicationWindow_HelpRequested);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplicationWindow_KeyDown);
        ((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_rebootStatusBarPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_visaStatusBarPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_warningIconStatusBarPanel)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion


    /// <summary>
    /// Gets reference to the single class that serves as the master
    /// for this application and handles everything between the main
    /// application window and the outside world.
    /// </summary>
    public ApplicationController Controller
    {
        get
        {
            // Null when the window was made with the parameterless constructor, because only the
            // services constructor assigns the controller.
            return m_controller;
        }
    }


    /// <summary>
    /// Gets/Sets a custom panel which contains a guide view.
    /// </summary>
    public Control ActiveGuideView
    {
        set
        {
            // The previous view is removed from the side panel but not disposed, so whoever
            // supplied it still owns it.
            if (m_activeGuideView != null)
            {
                m_taskGuideSidePanel.Controls.Remove(m_activeGuideView);
            }

            // The new value must not be null, because it is dereferenced straight away to set its
            // anchor and size. By then the previous view has already been removed.
            m_activeGuideView = value;
            m_activeGuideView.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
            // The view starts at the panel's current size and is anchored on all four sides, so it
            // follows the panel when the splitter or window is resized.
            m_activeGuideView.Size = new System.Drawing.Size(m_taskGuideSidePanel.Width, m_taskGuideSidePanel.Height);
            m_taskGuideSidePanel.Controls.Add(m_activeGuideView);
        }
        get
        {
            return m_activeGuideView;
        }
    }


    /// <summary>
    /// Gets/Sets a custom panel which represents an operational view.
    /// </summary>
    public Control ActiveOperationalView
    {
        set
        {
            if (m_activeOperationalView != null)
            {
                // Same replace pattern as the guide view. The old operational view is only
                // detached from the main panel, and a null value would fail on the size assignment
                // below.
                m_mainViewAreaPanel.Controls.Remove(m_activeOperationalView);
            }

            m_activeOperationalView = value;

            m_activeOperationalView.Size = new System.Drawing.Size(m_mainViewAreaPanel.Width, m_mainViewAreaPanel.Height);
            m_activeOperationalView.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;

            m_mainViewAreaPanel.Controls.Add(m_activeOperationalView);
        }
        get
        {
            return m_activeOperationalView;
        }
    }


    /// <summary>
    /// Gets/Sets the visibility of the guide panel.
    /// </summary>
    public bool GuideVisible
    {
        set
        {
            // The View menu's check mark is set together with the panel, so the two cannot drift
            // apart. Toggling the task guide elsewhere only needs to assign this property.
            m_taskGuideSidePanel.Visible = value;
            m_viewTaskGuideMenuItem.Checked = value;
        }
        get
        {
            // Control.Visible reports effective visibility, so this reads false while the form
            // itself is not shown, even if the panel's own flag is set.
            return m_taskGuideSidePanel.Visible;
        }
    }


    /// <summary>
    /// Gets/Sets the visibility of the toolbar.
    /// </summary>
    public bool ToolbarVisible
    {
        set
        {
            // As with GuideVisible, the View menu check mark is kept in step with the toolbar's
            // visibility.
            m_toolbar.Visible = value;
            m_viewToolbarMenuItem.Checked = value;
        }
        get
        {
            return m_toolbar.Visible;
        }
    }


    /// <summary>
    /// Gets/Sets the size of the guide panel.
    /// </summary>
    public Size GuidePanelSize
    {
        set
        {
            // Only the panel's Size is changed. The splitter and docking from the resource file
            // decide how the neighbouring main panel reacts.
            m_taskGuideSidePanel.Size = value;
        }
        get
        {
            return m_taskGuideSidePanel.Size;
        }
    }


    /// <summary>
    /// Gets/Sets the size of the main panel.
    /// </summary>
    public Size MainPanelSize
    {
        set
        {
            m_mainViewAreaPanel.Size = value;
        }
        get
        {
            return m_mainViewAreaPanel.Size;
        }
    }


    /// <summary>
    /// Gets/Sets the inital state of the VXI Resource Manager.
    /// </summary>
    public bool VxiResourceManagerVisible
    {
        set
        {
            // This reflects the check mark of the Hide item in the VXI resource manager submenu,
            // not a separate flag. The submenu's Popup handler overwrites it from the registry
            // each time the submenu opens.
            m_toolsHideVxiResourceManagerMenuItem.Checked = value;
        }
        get
        {
            return m_toolsHideVxiResourceManagerMenuItem.Checked;
        }
    }


    /// <summary>
    /// Initializes discovery.
    /// </summary>
    public void InitializeDiscovery()
    {
        // The event delegate is invoked without the null check that OnApplicationEvent makes. A
        // handler must therefore be attached before this is called, or a NullReferenceException
        // follows.
        SendApplicationEvent.Invoke(this, new ApplicationEventArgs(ApplicationEventType.Startup, null));
    }


    /// <summary>
    /// Forces the toolbar to reflect the current context.
    /// </summary>
    public void UpdateToolbarContext()
    {
        // The selected element must not be null, as its Failed and IsPxi flags are read before any
        // type test.
        bool isFailed = m_controller.SelectedIocElement.Failed;
        bool isPxi = m_controller.SelectedIocElement.IsPxi;
        bool isIioAvailable = m_controller.IsInteractiveIoPresent();
        bool isInstrAddAllowed = m_controller.IsAddInstrumentAllowed(m_controller.SelectedIxTreeNode);

        // Add Instrument follows the controller's check on the selected tree node for every
        // element type. The Update Drivers button is never changed by this method.
        m_toolbar.Buttons[(int)ToolbarButtonIndex.AddInstrument].Enabled = isInstrAddAllowed;
        if (m_controller.SelectedIocElement is IocSystem)
        {
            // For the root system, Refresh follows the auto-discovery setting. Properties, alias
            // and delete stay off, because the root cannot be edited or removed.
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Refresh].Enabled = AutoDiscoveryEnabled();
            // Undo is enabled whenever the shared undo stack holds at least one entry, whatever
            // the selection. The same test is repeated in each branch.
            if (m_undo.Count > 0)
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
            }
            else
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = false;
            }
            m_toolbar.Buttons[(int)ToolbarButtonIndex.ChangeProperties].Enabled = false;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.StartIio].Enabled = isIioAvailable;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.AddInterface].Enabled = true;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.EditAlias].Enabled = false;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Delete].Enabled = false;
        }
        else if (m_controller.SelectedIocElement is IocInterface)
        {
            // For interfaces, devices and aliases Refresh stays enabled whatever the
            // auto-discovery setting. The toolbar click handler checks the setting again before
            // raising the event.
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Refresh].Enabled = true;
            if (m_undo.Count > 0)
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
            }
            else
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = false;
            }
            // Properties can be changed only when the element is not read-only.
            m_toolbar.Buttons[(int)ToolbarButtonIndex.ChangeProperties].Enabled = !m_controller.SelectedIocElement.IsReadOnly;
            // Interactive IO for an interface needs the tool to be present and the interface to be
            // neither failed nor PXI. For example, a failed GPIB-style interface with the tool
            // installed still gets a disabled button.
            bool iioReady = isIioAvailable;
            if (isFailed || isPxi)
            {
                iioReady = false;
            }
            m_toolbar.Buttons[(int)ToolbarButtonIndex.StartIio].Enabled = iioReady;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.AddInterface].Enabled = true;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.EditAlias].Enabled = false;
            // PXI interfaces cannot be deleted from the toolbar; all others can.
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Delete].Enabled = !isPxi;     
        }
        else if (m_controller.SelectedIocElement is IocDevice)
        {
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Refresh].Enabled = true;
            if (m_undo.Count > 0)
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
            }
            else
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = false;
            }
            m_toolbar.Buttons[(int)ToolbarButtonIndex.ChangeProperties].Enabled = !m_controller.SelectedIocElement.IsReadOnly;
 
            // Unlike interfaces, a PXI device may still start interactive IO; only a failed device
            // blocks it. Delete is still off for PXI devices.
            bool iioReady = isIioAvailable;
            if (isFailed)
            {
                iioReady = false;
            }
            m_toolbar.Buttons[(int)ToolbarButtonIndex.StartIio].Enabled = iioReady;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.AddInterface].Enabled = true;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.EditAlias].Enabled = true; 
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Delete].Enabled = !isPxi;     
        }
        else if (m_controller.SelectedIocElement is IocVisaAlias)
        {
            // Aliases get every button enabled except as the presence of interactive IO decides.
            // Properties is enabled without a read-only check.
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Refresh].Enabled = true;
            if (m_undo.Count > 0)
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
            }
            else
            {
                m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = false;
            }
            m_toolbar.Buttons[(int)ToolbarButtonIndex.ChangeProperties].Enabled = true;    
            m_toolbar.Buttons[(int)ToolbarButtonIndex.StartIio].Enabled = isIioAvailable;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.AddInterface].Enabled = true;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.EditAlias].Enabled = true;
            m_toolbar.Buttons[(int)ToolbarButtonIndex.Delete].Enabled = true;
        }
    }


    /// <summary>
    /// Forces the status bar to reflect the current context.
    /// </summary>
    public void UpdateStatusBar()
    {
        // The reboot panel is refreshed on every call, using the shared flag from IocUtility.
        string rebootMsg = ResMgr.GetString("Status_RebootRequired");
        UpdateRebootStatus(IocUtility.RebootRequired, rebootMsg);

        #region Visa Status

        // The VISA query runs at most once per 15 seconds, and the cached message is reused in
        // between. For example, a call at 10:00:00 refreshes, one at 10:00:10 reuses the text, and
        // one at exactly 10:00:15 refreshes again because an equal time compares as zero. The
        // field starts one hour in the past, so the first call always refreshes.
        if (m_lastVisaRefreshTime.AddSeconds(15).CompareTo(DateTime.Now) <= 0) 
        {
            m_lastVisaRefreshTime = System.DateTime.Now;
            
            string visaDescription;
            m_visaStatus = IocUtility.GetAgilentVisaStatus(out visaDescription);

            string visa64Status = string.Empty;
            string visa32Status = string.Empty;
            StringBuilder tooltip = new StringBuilder();
            // The 64-bit part is added only in a 64-bit process with at least one VISA installed.
            // A count of 1 selects the singular template and 2 or more the plural one, with the
            // count formatted in.
            if (IocUtility.IsRunning64Bit)
            {
            	int installedVisaCount = AgtVisaCMBase.InstalledVisaCount;
				if (installedVisaCount > 0)
				{
					string visa64Template = string.Empty;
					if (installedVisaCount == 1)
					{
						visa64Template = ResMgr.GetString("Status_Visa64TemplateSingle");
					}
					else
					{
						visa64Template = ResMgr.GetString("Status_Visa64Template");
					}
					visa64Status = string.Format(visa64Template, installedVisaCount);
					tooltip.Append(visa64Status);
				}
            }

            string visa32Template = ResMgr.GetString("Status_Visa32StatusTemplate");
            string agilentVisa = ResMgr.GetString("Status_AgilentVisa");
            // Statuses not listed here leave the 32-bit part empty. The 32-bit-only template below
            // is still formatted and appended, with an empty argument.
            switch (m_visaStatus)
            {
                case AgilentVisaStatus.MultipleVisa:
                case AgilentVisaStatus.PrimaryVisaNotConfigured:
                case AgilentVisaStatus.MissingPrimaryVisa:
                    visa32Status = string.Format(visa32Template, agilentVisa, ResMgr.GetString("Status_Visa32PrimaryShort"));
                    break;
                case AgilentVisaStatus.BridgedVisa:
                case AgilentVisaStatus.SecondaryVisaNotConfigured:
                case AgilentVisaStatus.MissingSecondaryVisa:
                    visa32Status = string.Format(visa32Template, agilentVisa, ResMgr.GetString("Status_Visa32SecondaryShort"));
                    break;
            }
            string template32Bit = ResMgr.GetString("Status_VisaStatusTemplate32BitOnly");
            string visa32StatusMessage = string.Format(template32Bit, visa32Status);
            tooltip.Append(visa32StatusMessage);

            // The combined text, 64-bit part first, is cached and shown in the VISA panel on every
            // call until the next refresh.
            m_visaStatusMessage = tooltip.ToString();
        }

        UpdateVisaStatus(m_visaStatusMessage);

        #endregion

        #region Tallalor488 Progress
        UpdateTallalor488Status();
        #endregion

        string iolsVersion = m_controller.IolsVersion;
        // The main panel is overwritten with the controller's version string on every call, so any
        // other text placed there does not survive the next status update.
        m_statusbar.Panels[(int)StatusPanelIndex.MainStatusPanel].Text = iolsVersion;
    }


    /// <summary>
    /// Saves the state of the main application window and the layout of its components.
    /// </summary>
    private void SaveApplicationWindowSettings()
    {
        #region Saving Main Window Size and Location

        string windowWidth = Size.Width.ToString();
        string windowHeight = Size.Height.ToString();
        string windowX = Location.X.ToString();
        string windowY = Location.Y.ToString();

        // Limits come from the monitor holding most of the window, but only its width and height
        // are used, not its offset. For example, a window at X = 2000 on a second 1920-wide
        // monitor to the right exceeds 1920 - 100 and is saved at X = 0.
        Rectangle rect = Screen.FromControl(this).Bounds;
        int screenHeight = rect.Height;
        int screenWidth = rect.Width;
        if (WindowState == FormWindowState.Minimized)
        {
            // If the window is saved while it is minimized, set the size and location 
            // at a standard size with no secondary monitor support.
            windowWidth = "800";
            windowHeight = "600";
            windowX = "0";
            windowY = "0";
        }
        else
        {
            // A size at or below 100 pixels, or larger than the monitor, in either direction
            // resets both dimensions to 800 x 600. These are the same defaults the Load handler
            // uses when parsing fails.
            if (Size.Width <= 100 || Size.Height <= 100 || Size.Width > screenWidth || Size.Height > screenHeight)
            {
                windowWidth = "800";
                windowHeight = "600";
            }

            // If the window lies outside the screen, move it back to the origin.
            if (Location.X <= 0 || Location.X > (screenWidth - 100))
            {
                windowX = "0";
            }

            // Y = 0 or negative, as with a window dragged above the screen edge, is stored as 0.
            // The Load handler also clamps negatives to 0.
            if (Location.Y <= 0 || Location.Y > (screenHeight - 100))
            {
                windowY = "0";
            }
        }

        m_settings.UserSettings.SetValue("Application.ApplicationWidth", windowWidth);
        m_settings.UserSettings.SetValue("Application.ApplicationHeight", windowHeight);
        m_settings.UserSettings.SetValue("Application.ApplicationX", windowX);
        m_settings.UserSettings.SetValue("Application.ApplicationY", windowY);

        string windowState = "Normal";
        // The state is always stored as "Normal", so a maximized window is saved with its current
        // size and restored unmaximized.
        m_settings.UserSettings.SetValue("Application.ApplicationWindowState", windowState);

        #endregion


        #region Guide panel, Main Panel, Toolbar, TaskGuide Settings

        m_settings.UserSettings.SetValue("Application.TaskGuideVisible", GuideVisible.ToString());
        m_settings.UserSettings.SetValue("Application.ToolbarVisible", ToolbarVisible.ToString());

        int guidePanelWidth = this.GuidePanelSize.Width;
        // Reset the setting to its default if the width is greater
        // than 3/4 of the screen
        if (guidePanelWidth > ((screenWidth * 3) / 4))
        {
            guidePanelWidth = 200;
        }
        string guidePanelWidthStr = guidePanelWidth.ToString();
        m_settings.UserSettings.SetValue("Application.GuidePanelWidth", guidePanelWidthStr);

        int guidePanelHeight = this.GuidePanelSize.Height;
        // Reset the setting to its default if the height is greater
        // than the screen
        if (guidePanelHeight > (screenHeight))
        {
            // The fallback of 503 matches the Load handler's default for a missing guide panel
            // height.
            guidePanelHeight = 503;
        }
        string guidePanelHeightStr = guidePanelHeight.ToString();
        m_settings.UserSettings.SetValue("Application.GuidePanelHeight", guidePanelHeightStr);

        int mainPanelWidth = this.MainPanelSize.Width;
        // Reset the setting to its default if the width is greater
        // than 3/4 of the screen
        if (mainPanelWidth > ((screenWidth * 3) / 4))
        {
            // The main panel uses the same three-quarter width rule, but falls back to 587, the
            // Load default for its width.
            mainPanelWidth = 587;
        }
        string mainPanelWidthStr = mainPanelWidth.ToString();
        m_settings.UserSettings.SetValue("Application.MainPanelWidth", mainPanelWidthStr);

        int mainPanelHeight = this.MainPanelSize.Height;
        // Reset the setting to its default if the height is greater
        // than the screen
        if (mainPanelHeight > (screenHeight))
        {
            mainPanelHeight = 503;
        }
        string mainPanelHeightStr = mainPanelHeight.ToString();
        m_settings.UserSettings.SetValue("Application.MainPanelHeight", mainPanelHeightStr);

        #endregion
    }


    /// <summary>
    /// Updates the reboot status portion of the status bar
    /// </summary>
    private void UpdateRebootStatus(bool reboot, string message)
    {
        // The warning icon is borrowed from the fourth status panel, which holds it from the
        // resource file. A single icon resource thus serves the reboot panel without a copy.
        if (reboot)
        {
            m_statusbar.Panels[(int)StatusPanelIndex.RebootRequiredPanel].Icon = m_statusbar.Panels[(int)StatusPanelIndex.ParkedIconPanel].Icon;
        }
        else
        {
            m_statusbar.Panels[(int)StatusPanelIndex.RebootRequiredPanel].Icon = null;
        }
        // When no reboot is needed, both icon and text are cleared, so the panel shrinks to
        // nothing, as it sizes to its contents.
        m_statusbar.Panels[(int)StatusPanelIndex.RebootRequiredPanel].Text = reboot ? message : string.Empty;
    }


    /// <summary>
    /// Updates the VISA portion of the status bar
    /// </summary>
    private void UpdateVisaStatus(string message)
    {
        m_statusbar.Panels[(int)StatusPanelIndex.VisaStatusPanel].Text = message;
    }


    /// <summary>
    /// Updates the Tallalor488 portion of the status bar
    /// </summary>
    private void UpdateTallalor488Status()
    {
    }


    /// <summary>
    /// Enables or disables auto-discovery based on a user setting.
    /// </summary>
    /// <returns>
    /// True if enabled, false otherwise.
    /// </returns>
    private bool AutoDiscoveryEnabled()
    {
        // Convert.ToBoolean returns false for a null setting and accepts "true" or "false" in any
        // case. Any other text throws FormatException into the calling handler.
        string setting = m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");
        return Convert.ToBoolean(setting);
    }


    /// <summary>
    /// Sets the enabled and visible states of the ignore and stop-ignoring menu items.
    /// </summary>
    private void SetIgnoreMenuItems(bool ignoreEnabled, bool ignoreVisible, bool stopIgnoringEnabled, bool stopIgnoringVisible)
    {
        // Enabled and Visible are set as one step, so each branch of the Interface menu popup can
        // state the full state of both items in one call.
        m_interfaceIgnoreMenuItem.Enabled = ignoreEnabled;
        m_interfaceIgnoreMenuItem.Visible = ignoreVisible;
        m_interfaceStopIgnoringMenuItem.Enabled = stopIgnoringEnabled;
        m_interfaceStopIgnoringMenuItem.Visible = stopIgnoringVisible;
    }


    /// <summary>
    /// Raises the delete event that matches the selected element.
    /// </summary>
    private void RaiseDeleteEvent()
    {
        // Nothing is raised for the root system, an unknown element type or no selection. The
        // delete menu item and toolbar button then do nothing.
        ApplicationEventArgs args = null;
        if (m_controller.SelectedIocElement is IocInterface)
        {
            args = new ApplicationEventArgs(ApplicationEventType.DeleteInterface, null);
        }
        else if (m_controller.SelectedIocElement is IocDevice)
        {
            args = new ApplicationEventArgs(ApplicationEventType.DeleteInstrument, null);
        }
        else if (m_controller.SelectedIocElement is IocVisaAlias)
        {
            args = new ApplicationEventArgs(ApplicationEventType.DeleteVisaAlias, null);
        }

        if (args != null)
        {
            OnApplicationEvent(args);
        }
    }


    #region Menu popup handlers

    /// <summary>
    /// Undo is enabled only for a non-null, non-empty undo stack. The menu state is rebuilt each
    /// time the Edit menu opens, rather than kept in step with the stack.
    /// </summary>
    private void m_editMenuItem_Popup(object sender, EventArgs e)
    {
        m_editUndoMenuItem.Enabled = false;
        if (m_undo != null && m_undo.Count > 0)
        {
            m_editUndoMenuItem.Enabled = true;
        }
    }


    private void m_viewMenuItem_Popup(object sender, EventArgs e)
    {
        // The IO Control item is checked only when that program is running and the registry does
        // not mark it hidden; otherwise it is cleared first.
        m_viewIOControlMenuItem.Checked = false;
        if (IocUtility.IoControlRunning())
        {
            m_viewIOControlMenuItem.Checked = !IoRegistry.IsIoControlHidden;
        }
        m_viewRefreshMenuItem.Enabled = AutoDiscoveryEnabled();
    }


    private void m_interfaceMenuItem_Popup(object sender, EventArgs e)
    {
        // Every item is first set to a default, and the checks below then narrow it. Each popup
        // therefore starts from a clean state, whatever the previous selection left behind.
        m_refreshAllMenuItem.Enabled = AutoDiscoveryEnabled();
        m_refreshItemMenuItem.Enabled = false;
        m_interfaceAddInstrumentMenuItem.Enabled = m_controller.IsAddInstrumentAllowed(m_controller.SelectedIxTreeNode);
        m_interfaceAddMenuItem.Enabled = true;
        m_interfaceModifyMenuItem.Enabled = true;
        m_interfaceRenameMenuItem.Enabled = true;
        m_instrumentAddVisaAliasMenuItem.Enabled = false;
        m_interfaceIgnoreMenuItem.Enabled = false;
        m_interfaceIgnoreMenuItem.Visible = true;
        m_interfaceStopIgnoringMenuItem.Visible = false;
        m_instrumentDeleteMenuItem.Enabled = true;
        m_acceptChangesMenuItem.Enabled = false;
        m_deleteMenuItem.Enabled = true;
        m_instrumentWebInterfaceMenuItem.Enabled = false;
        m_toolsVisa64ConflictManagerMenuItem.Enabled = IocUtility.IsRunning64Bit;

        IocElement selected = m_controller.SelectedIocElement;
        if (selected != null)
        {
            // Accept Changes is offered only for an element with a warning that has not failed.
            if (selected.Warning && !selected.Failed)
            {
                m_acceptChangesMenuItem.Enabled = true;
            }
            if (!(selected is IocSystem))
            {
                m_refreshItemMenuItem.Enabled = true;
            }
        }

        // The root system, like no selection at all, allows no modify, rename, delete or ignore,
        // and it returns early. The PXI and type checks below never run for it.
        if (selected == null || selected is IocSystem)
        {
            m_interfaceModifyMenuItem.Enabled = false;
            m_instrumentDeleteMenuItem.Enabled = false;
            SetIgnoreMenuItems(false, true, false, false);
            m_interfaceRenameMenuItem.Enabled = false;
            m_deleteMenuItem.Enabled = false;
            return;
        }

        // PXI elements, interface or device, lose modify, delete and both ignore items entirely,
        // but keep a per-item refresh. The type-specific checks below are skipped.
        if (selected.IsPxi)
        {
            m_interfaceModifyMenuItem.Enabled = false;
            m_instrumentDeleteMenuItem.Enabled = false;
            m_deleteMenuItem.Enabled = false;
            SetIgnoreMenuItems(false, false, false, false);
            m_refreshItemMenuItem.Enabled = true;
            return;
        }

        if (selected is IocInterface)
        {
            // An ignored interface shows only Stop Ignoring, with refresh off. An active one shows
            // only Ignore, with refresh on.
            if (selected.Disabled)
            {
                SetIgnoreMenuItems(false, false, true, true);
                m_refreshItemMenuItem.Enabled = false;
            }
            else
            {
                SetIgnoreMenuItems(true, true, false, false);
                m_refreshItemMenuItem.Enabled = true;
            }

            // Read-only wins over the ignore state just set. For example, a disabled read-only
            // interface ends with both ignore items hidden, modify and delete off, and refresh
            // still off from the branch above.
            if (selected.IsReadOnly)
            {
                m_interfaceModifyMenuItem.Enabled = false;
                SetIgnoreMenuItems(false, false, false, false);
                m_deleteMenuItem.Enabled = false;
            }
        }
        else if (selected is IocDevice)
        {
            // This default is always replaced by one of the two calls just below; Add VISA Alias
            // is enabled for every device.
            SetIgnoreMenuItems(false, true, false, false);
            m_instrumentAddVisaAliasMenuItem.Enabled = true;

            if (selected.Disabled)
            {
                SetIgnoreMenuItems(false, false, true, true);
                m_refreshItemMenuItem.Enabled = false;
            }
            else
            {
                SetIgnoreMenuItems(true, true, false, false);
                m_refreshItemMenuItem.Enabled = true;
                if (selected is IocInstrumentTcpip)
                {
                    // The web interface item is enabled only for an active TCP/IP instrument that
                    // IsLanInstr accepts. Ignored or other device types keep it disabled.
                    m_instrumentWebInterfaceMenuItem.Enabled = IocInstrumentTcpip.IsLanInstr(selected as IocInstrumentTcpip);
                }
            }

            if (selected.IsReadOnly)
            {
                m_interfaceModifyMenuItem.Enabled = false;
                SetIgnoreMenuItems(false, false, false, false);
                m_deleteMenuItem.Enabled = false;
            }
        }
        else if (selected is IocVisaAlias)
        {
            // Aliases keep Ignore visible but disabled, and cannot be refreshed or renamed. Modify
            // and delete stay enabled from the defaults.
            SetIgnoreMenuItems(false, true, false, false);
            m_refreshItemMenuItem.Enabled = false;
            m_interfaceRenameMenuItem.Enabled = false;
        }
        else
        {
            // Any other element type gets no modify, no instrument delete and no refresh, and
            // Ignore is shown but disabled.
            m_interfaceModifyMenuItem.Enabled = false;
            m_instrumentDeleteMenuItem.Enabled = false;
            SetIgnoreMenuItems(false, true, false, false);
            m_refreshItemMenuItem.Enabled = false;
        }
    }


    private void m_toolsMenuItem_Popup(object sender, EventArgs e)
    {
        m_toolsViewEventViewerMenuItem.Enabled = m_controller.IsEventViewerPresent();
        m_toolsInteractiveIoMenuItem.Enabled = m_controller.IsInteractiveIoPresent();
        m_toolsRemoteIoServerMenuItem.Enabled = m_controller.IsRemoteIoServerPresent();
        m_toolsViFind32MenuItem.Enabled = m_controller.IsViFind32Present();
        // The 64-bit finder is hidden, not just greyed, when it is absent. The other tools stay
        // visible and are only enabled or disabled.
        m_toolsViFind64MenuItem.Visible = m_controller.IsViFind64Present();
        m_toolsVisaAssistantMenuItem.Enabled = m_controller.IsVisaAssistantPresent();

        // On non-NT platforms the event viewer item gets another caption and swaps places with
        // Interactive IO. Assigning the same indexes on each popup leaves the order unchanged
        // after the first time.
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        {
            m_toolsViewEventViewerMenuItem.Text = ResMgr.GetString("MenuText_MessageViewer");
            m_toolsInteractiveIoMenuItem.Index = 0;
            m_toolsViewEventViewerMenuItem.Index = 1;
        }
    }


    private void m_toolsVxiResourceManagerMenuItem_Popup(object sender, EventArgs e)
    {
        // All three VXI items depend on a VXI interface being present. The Hide check mark always
        // comes from the registry, regardless of presence.
        m_toolsEditVxiResourceManagerMenuItem.Enabled = m_controller.IsVxiInterfacePresent();
        m_toolsHideVxiResourceManagerMenuItem.Enabled = m_controller.IsVxiInterfacePresent();
        m_toolsRefreshVxiResourceManagerMenuItem.Enabled = m_controller.IsVxiInterfacePresent();
        m_toolsHideVxiResourceManagerMenuItem.Checked = IoRegistry.IsVxiResourceManagerHidden;
    }


    private void m_toolsRemoteIoServerMenuItem_Popup(object sender, EventArgs e)
    {
        // Start and Stop are mutually exclusive, based on whether the remote IO server is running
        // when the submenu opens.
        m_toolsRemoteIoServerStartMenuItem.Enabled = !m_controller.IsRemoteIoServerRunning();
        m_toolsRemoteIoServerStopMenuItem.Enabled = m_controller.IsRemoteIoServerRunning();
    }


    private void m_helpMenuItem_Popup(object sender, EventArgs e)
    {
        m_programmingSamplesMenuItem.Enabled = m_controller.IsProgrammingSamplesPathPresent();
    }


    private void m_helpManualsMenuItem_Popup(object sender, EventArgs e)
    {
        // Each manual is shown only when its file is present. This handler never changes the two
        // submenu parents that group some of these items.
        m_helpManuals82350GuideMenuItem.Visible = m_controller.IsAgilent82350GuidePresent();
        m_helpManuals82351GuideMenuItem.Visible = m_controller.IsAgilent82351GuidePresent();
        m_helpManuals82357GuideMenuItem.Visible = m_controller.IsAgilent82357GuidePresent();
        m_helpManualsConnectivityGuideMenuItem.Visible = m_controller.IsConnectivityGuidePresent();
        m_helpManualsE5810GuideMenuItem.Visible = m_controller.IsAgilentE5810GuidePresent();
        m_helpManualsIOLibReadMeMenuItem.Visible = m_controller.IsIoLibrariesReadmePresent();
        m_helpManualsSuiteHelpMenuItem.Visible = m_controller.IsAceHelpFilePresent();
        m_helpManualsTallalor488HelpMenuItem.Visible = m_controller.IsAgt488HelpFilePresent();
        m_helpManualsVISACOMHelpMenuItem.Visible = m_controller.IsVisaComHelpFilePresent();
        m_helpManualsLxiDocumentationMenuItem.Visible = m_controller.IsLXIEventTimingHelpPresent();
        m_helpManualsSiclDocumentationMenuItem.Visible = m_controller.IsSiclHelpFilePresent();
        m_helpManualsVisaDocumentationMenuItem.Visible = m_controller.IsVisaHelpFilePresent();
        m_helpManualsQuickStartMenuItem.Visible = m_controller.IsGettingStartedGuidePresent();
    }

    #endregion


    #region Menu click handlers

    private void m_fileExitMenuItem_Click(object sender, EventArgs e)
    {
        // Settings are saved and the flag set before Exit is raised. If a subscriber then closes
        // the window, the Closing handler lets it through without raising Exit or saving a second
        // time.
        SaveApplicationWindowSettings();
        m_exitRaised = true;
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Exit, null));
    }


    /// <summary>
    /// The remaining click handlers each map one menu item to one event type with no payload. The
    /// subscriber decides what happens, and usually reads the current selection from the
    /// controller.
    /// </summary>
    private void m_editUndoMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Undo, null));
    }


    private void m_viewWelcomeWindowMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWelcomeWindow, null));
    }


    private void m_viewTaskGuideMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToggleTaskGuide, null));
    }


    private void m_viewToolbarMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToggleToolbar, null));
    }


    private void m_viewRefreshMenuItem_Click(object sender, EventArgs e)
    {
        // This item raises DeviceListChanged without checking auto-discovery. The View menu popup
        // disables it when the setting is off.
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeviceListChanged, null));
    }


    private void m_viewIOControlMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToggleIoControl, null));
    }


    private void m_interfaceAddMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AddInterface, null));
    }


    private void m_interfaceModifyMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ChangeProperties, null));
    }


    private void m_interfaceIgnoreMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Ignore, null));
    }


    private void m_interfaceStopIgnoringMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StopIgnoring, null));
    }


    private void m_interfaceRenameMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Rename, null));
    }


    private void m_instrumentDeleteMenuItem_Click(object sender, EventArgs e)
    {
        // This raises DeleteInstrument whatever is selected, unlike the Interface menu's delete
        // item, which picks the event type through RaiseDeleteEvent.
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeleteInstrument, null));
    }


    private void m_instrumentAddVisaAliasMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AddVisaAlias, null));
    }


    private void m_toolsInteractiveIoMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartInteractiveIo, null));
    }


    private void m_toolsInteractiveLXIMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartInteractiveLxi, null));
    }


    private void m_toolsIOMonitorMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartIoMonitor, null));
    }


    private void m_toolsViFind32MenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartViFind32, null));
    }


    private void m_toolsViFind64MenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartViFind64, null));
    }


    private void m_toolsVisaOpenReporttMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.VisaOpenReport, null));
    }


    private void m_toolsVisaAssistantMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartVisaAssistant, null));
    }


    private void m_toolsRemoteIoServerConfigureMenuItem_Click(object sender, EventArgs e)
    {
        // This handler is also attached to the Remote IO Server submenu parent's Click, so both
        // raise ConfigureRemoteIoServer.
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ConfigureRemoteIoServer, null));
    }


    private void m_toolsRemoteIoServerStartMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartRemoteIoServer, null));
    }


    private void m_toolsRemoteIoServerStopMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StopRemoteIoServer, null));
    }


    private void m_toolsOptionsMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowOptions, null));
    }


    private void m_updateDriversMenu_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.UpdateDrivers, null));
    }


    private void m_toolsTallalor488MenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartTallalor488, null));
    }


    private void m_toolsEditVxiResourceManagerMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.EditVxiResourceManager, null));
    }


    private void m_toolsRefreshVxiResourceManagerMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshVxiResourceManager, null));
    }


    private void m_toolsHideVxiResourceManagerMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.HideVxiResourceManager, null));
    }


    private void m_toolsViewEventViewerMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartEventViewer, null));
    }


    private void m_helpHelpTopicsMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowHelpTopics, null));
    }


    private void m_programmingSamplesMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowProgrammingSamples, null));
    }


    private void m_helpInstallInformationMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowInstallInformation, null));
    }


    private void m_helpAboutMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowAbout, null));
    }


    private void m_checkForUpdates_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.CheckForUpdates, null));
    }


    private void m_helpManuals82350GuideMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Show82350Guide, null));
    }


    private void m_helpManuals82351GuideMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Show82351Guide, null));
    }


    private void m_helpManuals82357GuideMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Show82357Guide, null));
    }


    private void m_helpManualsE5810GuideMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowE5810Guide, null));
    }


    private void m_helpManualsTallalor488HelpMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowTallalor488Help, null));
    }


    private void m_helpManualsSuiteHelpMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowSuiteHelp, null));
    }


    private void m_helpManualsSICLHelpMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowSiclHelp, null));
    }


    private void m_helpManualsVISAHelpMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowVisaHelp, null));
    }


    private void m_helpManualsLxiDocumentationMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowLxiDocumentation, null));
    }


    private void m_helpManualsConnectivityGuideMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowConnectivityGuide, null));
    }


    private void m_helpManualsQuickStartMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowQuickStart, null));
    }


    private void m_helpManualsVISACOMHelpMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowVisaComHelp, null));
    }


    private void m_helpManualsIOLibReadMeMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowIoLibrariesReadme, null));
    }


    private void m_helpAgilentWebSupportMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWebSupport, null));
    }


    private void m_helpAgilentWebDriversMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWebDrivers, null));
    }


    private void m_helpAgilentWebAdnMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWebDeveloperNetwork, null));
    }


    private void m_helpAgilentWebHomePageMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWebHomePage, null));
    }


    private void m_helpAgilentWebIoLibrariesMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWebIoLibraries, null));
    }


    private void m_interfaceAddInstrumentMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AddInstrument, null));
    }


    private void m_refreshAllMenuItem_Click(object sender, EventArgs e)
    {
        // The setting is checked again at click time, the same as for the toolbar button and F5.
        // No refresh event goes out while auto-discovery is off.
        if (AutoDiscoveryEnabled())
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeviceListChanged, null));
        }
    }


    private void m_refreshItemMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshItem, null));
    }


    private void m_acceptChangesMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AcceptChanges, null));
    }


    private void m_deleteMenuItem_Click(object sender, EventArgs e)
    {
        // The event type is chosen from the selection, so interfaces, instruments and aliases
        // reach separate handlers.
        RaiseDeleteEvent();
    }


    private void m_instrumentWebInterfaceMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowInstrumentWebInterface, null));
    }


    private void m_toolsVisa64ConflictManagerMenuItem_Click(object sender, EventArgs e)
    {
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowVisa64ConflictManager, null));
    }

    #endregion


    #region Toolbar, timer and window handlers

    private void m_toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        // The clicked button is mapped back to its position, so this switch depends on
        // ToolbarButtonIndex matching the button order. EditAlias is the Add VISA Alias button.
        switch ((ToolbarButtonIndex)m_toolbar.Buttons.IndexOf(e.Button))
        {
            case ToolbarButtonIndex.Refresh:
                // The button can be enabled for non-root selections even with auto-discovery off,
                // so the check here is what stops the refresh.
                if (AutoDiscoveryEnabled())
                {
                    OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeviceListChanged, null));
                }
                break;
            case ToolbarButtonIndex.Undo:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Undo, null));
                break;
            case ToolbarButtonIndex.ChangeProperties:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ChangeProperties, null));
                break;
            case ToolbarButtonIndex.StartIio:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartInteractiveIo, null));
                break;
            case ToolbarButtonIndex.AddInstrument:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AddInstrument, null));
                break;
            case ToolbarButtonIndex.AddInterface:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AddInterface, null));
                break;
            case ToolbarButtonIndex.EditAlias:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AddVisaAlias, null));
                break;
            case ToolbarButtonIndex.UpdateDrivers:
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.UpdateDrivers, null));
                break;
            case ToolbarButtonIndex.Delete:
                RaiseDeleteEvent();
                break;
            // IndexOf returns -1 for a button not in the toolbar, which matches no enum value and
            // lands here.
            default:
                break;
        }
    }


    private void m_refreshTimer_Tick(object sender, EventArgs e)
    {
        // Re-entry guard: if a subscriber runs a message loop, for example a dialog, a further
        // tick can arrive before the first dispatch returns and is dropped.
        if (m_refreshTimerBusy)
        {
            return;
        }

        m_refreshTimerBusy = true;
        // The timer is one-shot: it is stopped before dispatch, so each arming by
        // ReceiveApplicationEvent yields at most one refresh.
        m_refreshTimer.Enabled = false;
        // Tag always holds the latest watcher event, set before the timer is enabled. Requests
        // arriving before the tick collapse into one, carrying the last payload, and are always
        // dispatched as RefreshTreeViewDevices.
        ApplicationEventArgs pending = m_refreshTimer.Tag as ApplicationEventArgs;
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshTreeViewDevices, pending.EventPayload));
        m_refreshTimerBusy = false;
    }


    private void m_updateRemoteIoTimer_Tick(object sender, EventArgs e)
    {
        // Stopped first like the refresh timer, so a burst of remote IO notifications becomes a
        // single RefreshSessionsRemoteIo event.
        m_updateRemoteIoTimer.Enabled = false;
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshSessionsRemoteIo, null));
    }


    private void m_startupTimer_Tick(object sender, EventArgs e)
    {
        // Enabled at the end of the Load handler, this fires once after loading finishes and the
        // message loop has run. StartupComplete therefore reaches subscribers only after the
        // window is laid out and shown.
        m_startupTimer.Enabled = false;
        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartupComplete, null));
        this.Focus();
        this.Refresh();
    }


    private void ApplicationWindow_Load(object sender, EventArgs e)
    {
        // The splash screen closes first, so it does not cover the window while settings are
        // applied.
        SplashManager.CloseSplash();

        ImageList toolbarImages = new ImageList();
        m_toolbar.ImageList = toolbarImages;

        // The order of names must match the toolbar button order and ToolbarButtonIndex, because
        // image i is assigned to button i.
        string[] iconNames = new string[]
        {
            "Toolbar_Refresh",
            "Toolbar_Undo",
            "Toolbar_ChangeProperties",
            "Toolbar_IIO",
            "Toolbar_AddInstrument",
            "Toolbar_AddInterface",
            "Toolbar_EditAlias",
            "Toolbar_UpdateDrivers",
            "Toolbar_Delete"
        };

        try
        {
            int imageIndex = 0;
            for (int button = 0; button < iconNames.Length; button++)
            {
                Icon icon = (Icon)ResMgr.GetObject(iconNames[button]);
                toolbarImages.Images.Add(icon);
                m_toolbar.Buttons[button].ImageIndex = imageIndex++;
            }
        }
        catch (Exception ex)
        {
            // A missing or bad icon stops the loop, so that button and the ones after it have no
            // image. The error is logged and loading continues.
            IoLog.Error(ex.ToString(), "ApplicationWindow.ApplicationWindow_Load");
        }

        this.SuspendLayout();

        string windowState = m_settings.UserSettings.GetValue("Application.ApplicationWindowState");
        // Only the exact text "Maximized" maximizes; any other or missing value gives a normal
        // window.
        if (windowState == "Maximized")
        {
            WindowState = FormWindowState.Maximized;
        }
        else
        {
            WindowState = FormWindowState.Normal;
        }

        int windowWidth;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.ApplicationWidth"), out windowWidth))
        {
            windowWidth = 800;
        }
        int windowHeight;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.ApplicationHeight"), out windowHeight))
        {
            windowHeight = 600;
        }
        // One non-positive dimension resets both. For example, a stored width of 0 with height 700
        // becomes 800 x 600.
        if (windowWidth <= 0 || windowHeight <= 0)
        {
            windowWidth = 800;
            windowHeight = 600;
        }
        Size = new Size(windowWidth, windowHeight);

        int windowX;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.ApplicationX"), out windowX))
        {
            windowX = 0;
        }
        int windowY;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.ApplicationY"), out windowY))
        {
            windowY = 0;
        }
        // Negative coordinates are clamped to 0. Large ones are not checked here; the save path
        // pulls them back to 0.
        if (windowX < 0)
        {
            windowX = 0;
        }
        if (windowY < 0)
        {
            windowY = 0;
        }
        Location = new Point(windowX, windowY);

        int guidePanelWidth;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.GuidePanelWidth"), out guidePanelWidth))
        {
            guidePanelWidth = 200;
        }
        int guidePanelHeight;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.GuidePanelHeight"), out guidePanelHeight))
        {
            guidePanelHeight = 503;
        }
        // Panel sizes are applied as stored, with defaults only when parsing fails. Range checks
        // happen when they are saved.
        GuidePanelSize = new Size(guidePanelWidth, guidePanelHeight);

        int mainPanelWidth;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.MainPanelWidth"), out mainPanelWidth))
        {
            mainPanelWidth = 587;
        }
        int mainPanelHeight;
        if (!int.TryParse(m_settings.UserSettings.GetValue("Application.MainPanelHeight"), out mainPanelHeight))
        {
            mainPanelHeight = 503;
        }
        MainPanelSize = new Size(mainPanelWidth, mainPanelHeight);

        // These use Convert.ToBoolean, so a missing value hides the guide panel or toolbar, and
        // any text other than true or false throws out of the Load handler.
        GuideVisible = Convert.ToBoolean(m_settings.UserSettings.GetValue("Application.TaskGuideVisible"));
        ToolbarVisible = Convert.ToBoolean(m_settings.UserSettings.GetValue("Application.ToolbarVisible"));

        TopMost = false;
        this.ResumeLayout();

        // Starting the timer last means StartupComplete runs after every setting above is applied.
        m_startupTimer.Enabled = true;
    }


    /// <summary>
    /// The first close is cancelled here. Exit is handed to the subscribers, and the window
    /// settings are saved. The subscribers end the program with Application.Exit, which closes
    /// the window again; that close, like one after File > Exit raised Exit or after a reboot
    /// was asked for, is let through.
    /// </summary>
    private void ApplicationWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (m_exitRaised || ApplicationMain.RebootRequested) return;
        m_exitRaised = true;
        // The delegate is invoked without the null check in OnApplicationEvent, so closing a
        // window that has no subscriber throws here.
        SendApplicationEvent(this, new ApplicationEventArgs(ApplicationEventType.Exit, null));
        SaveApplicationWindowSettings();
        e.Cancel = true;
    }


    private void ApplicationWindow_HelpRequested(object sender, HelpEventArgs helpEvent)
    {
        // Help opens at the keyword index for this window's link. Marking it handled stops the
        // request from bubbling to a parent.
        m_help.ShowHelp(this, HelpNavigator.KeywordIndex, HelpConstants.ApplicationWindowHelpLink);
        helpEvent.Handled = true;
    }


    private void ApplicationWindow_KeyDown(object sender, KeyEventArgs e)
    {
        // KeyPreview is set on the form, so these keys reach this handler before the focused
        // control does.
        switch (e.KeyCode)
        {
            case Keys.F5:
                // With auto-discovery off, F5 is left unhandled and passes on to the focused
                // control.
                if (AutoDiscoveryEnabled())
                {
                    OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeviceListChanged, null));
                    e.Handled = true;
                }
                break;
            case Keys.F1:
                // Mono raises HelpRequested on the focused control only, so F1 is taken here.
                ApplicationWindow_HelpRequested(this, new HelpEventArgs(Point.Empty));
                e.Handled = true;
                break;
            case Keys.Delete:
                // Delete raises DeleteSelected rather than going through RaiseDeleteEvent, leaving
                // the subscriber to work out what is selected.
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeleteSelected, null));
                e.Handled = true;
                break;
        }
    }


    private void ApplicationWindow_Shown(object sender, EventArgs e)
    {
        // The update check runs when the window is first shown. If the check is due and an update
        // is reported, the same event as the Check for Updates menu item is raised.
        IolsVersionUpdateController updateController = new IolsVersionUpdateController(null, m_services);
        updateController.InstalledVersion = IoRegistry.IOLSVersionString;
        if (updateController.IsTimeForUpdateCheck())
        {
            updateController.GetUpdateInformation();
            if (updateController.Status == VersionUpdateStatus.UpdateAvailable)
            {
                OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.CheckForUpdates, null));
            }
        }
    }

    #endregion


    /// <summary>
    /// Receives an application event and processes it
    /// </summary>
    /// <param name="sender">
    /// Object that sent the event
    /// </param>
    /// <param name="e">
    /// Event arguments
    /// </param>
    public void ReceiveApplicationEvent(object sender, ApplicationEventArgs e)
    {
        // Watchers may call from other threads. BeginInvoke posts the call to the UI thread and
        // returns at once, and the re-entered call then finds InvokeRequired false.
        if (this.InvokeRequired)
        {
            DelegateForReceiveApplicationEvent d = new DelegateForReceiveApplicationEvent(ReceiveApplicationEvent);
            this.BeginInvoke(d,new object[]{sender, e});
            return;
        }

        // Calls with a null sender or null arguments are dropped silently, without logging.
        if (sender == null) {
            return;
        }

        if (e == null) {
            return;
        }

        if ((sender is ConfigurationWatcher) &&
            ((e.EventType == ApplicationEventType.DeviceListChanged) ||
             (e.EventType == ApplicationEventType.RefreshTreeViewDevices)))
        {
			// Only configuration-watcher refreshes arm the tree refresh timer. The arguments are
			// parked in Tag for the tick handler, and the 10 ms interval lets closely spaced
			// notifications collapse into one dispatch.
			m_refreshTimer.Interval = 10;
			m_refreshTimer.Tag = e;
            m_refreshTimer.Enabled = true;
        }
        else if ((sender is RemoteIoWatcher) &&
                (e.EventType == ApplicationEventType.RefreshSessionsRemoteIo))
        {
			// Remote IO session changes arm their own one-shot timer. No payload is kept, because
			// the tick always raises RefreshSessionsRemoteIo with none.
			m_updateRemoteIoTimer.Interval = 10;
            m_updateRemoteIoTimer.Enabled = true;

        }
        else
        {
            // Any other sender and event pair is logged as an error and not dispatched.
            IoLog.Error(string.Format("Unrecognized sender {0} and/or event type {1}", sender.GetType().ToString(), e.EventType.ToString()), "ApplicationWindow.ReceiveApplicationEvent");
        }
    }


    /// <summary>
    /// Raises the application event
    /// </summary>
    public event ApplicationEventHandler SendApplicationEvent;


    private void OnApplicationEvent(ApplicationEventArgs e)
    {
        if (SendApplicationEvent != null)
        {
            // Subscribers run synchronously on the calling thread, so an exception in one
            // propagates back into the menu, toolbar or timer handler that raised the event.
            SendApplicationEvent(this, e);
        }
    }


    /// <summary>
    /// Raises the progress event
    /// </summary>
    public event ProgressEventHandler SendProgressEvent;


    private void OnProgressEvent(ProgressEventArgs e)
    {
        if (SendProgressEvent != null)
        {
            // Same pattern as OnApplicationEvent: nothing is raised when no handler is attached.
            SendProgressEvent(this, e);
        }
    }


    /// <summary>
    /// Delegate used to marshal ReceiveApplicationEvent onto the UI thread.
    /// </summary>
    public delegate void DelegateForReceiveApplicationEvent(object sender, ApplicationEventArgs e);


    /// <summary>
    /// Values are positions in the status bar's Panels collection and must follow the order they
    /// are added in InitializeComponent. ParkedIconPanel is the fourth, icon-holding panel.
    /// </summary>
    private enum StatusPanelIndex
    {
        MainStatusPanel = 0,
        RebootRequiredPanel = 1,
        VisaStatusPanel = 2,
        ParkedIconPanel = 3,
    }


    /// <summary>
    /// Values are positions in the toolbar's Buttons collection. They must match both the AddRange
    /// order in InitializeComponent and the icon name order in the Load handler.
    /// </summary>
    private enum ToolbarButtonIndex
    {
        Refresh = 0,
        Undo = 1,
        ChangeProperties = 2,
        StartIio = 3,
        AddInstrument = 4,
        AddInterface = 5,
        EditAlias = 6,
        UpdateDrivers = 7,
        Delete = 8,
    }


    /// <summary>
    /// Controls created by InitializeComponent. The main menu, image list and timers are also
    /// registered in the components container and freed with it in Dispose.
    /// </summary>
    private System.Windows.Forms.ToolBar m_toolbar;
    private System.Windows.Forms.StatusBar m_statusbar;
    private System.Windows.Forms.Panel m_taskGuideSidePanel;
    private System.Windows.Forms.Splitter m_splitter;
    private System.Windows.Forms.MenuItem m_fileMenuItem;
    private System.Windows.Forms.MenuItem m_viewMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceMenuItem;
    private System.Windows.Forms.MenuItem m_toolsMenuItem;
    private System.Windows.Forms.MenuItem m_helpMenuItem;
    private System.Windows.Forms.MenuItem m_fileExitMenuItem;
    private System.Windows.Forms.MenuItem m_viewTaskGuideMenuItem;
    private System.Windows.Forms.MenuItem m_viewToolbarMenuItem;
    private System.Windows.Forms.MenuItem m_viewRefreshMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceAddMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceModifyMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceIgnoreMenuItem;
    private System.Windows.Forms.MenuItem m_toolsRemoteIoServerMenuItem;
    private System.Windows.Forms.MenuItem m_toolsOptionsMenuItem;
    private System.Windows.Forms.MenuItem m_helpHelpTopicsMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsMenuItem;
    private System.Windows.Forms.MenuItem m_helpInstallInformationMenuItem;
    private System.Windows.Forms.MenuItem m_helpAboutMenuItem;
    private System.Windows.Forms.MenuItem m_editUndoMenuItem;
    private System.Windows.Forms.MenuItem m_editMenuItem;
    private System.Windows.Forms.MenuItem m_toolsRemoteIoServerConfigureMenuItem;
    private System.Windows.Forms.MenuItem m_toolsRemoteIoServerStartMenuItem;
    private System.Windows.Forms.MenuItem m_toolsRemoteIoServerStopMenuItem;
    private System.Windows.Forms.MenuItem m_toolsVisaAssistantMenuItem;
    private System.Windows.Forms.MenuItem m_toolsInteractiveIoMenuItem;
    private System.Windows.Forms.MainMenu m_menubar;
    private System.Windows.Forms.Panel m_mainViewAreaPanel;
    private System.Windows.Forms.MenuItem m_toolsSeparatorMenuItem;
    private System.Windows.Forms.MenuItem m_helpSeparator3MenuItem;
    private System.Windows.Forms.MenuItem m_interfaceAddInstrumentMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceSeparatorMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceSeparator2MenuItem;
    private System.Windows.Forms.MenuItem m_interfaceSeparator3MenuItem;
    private System.Windows.Forms.MenuItem m_interfaceRenameMenuItem;
    private System.Windows.Forms.MenuItem m_toolsEditVxiResourceManagerMenuItem;
    private System.Windows.Forms.MenuItem m_toolsRefreshVxiResourceManagerMenuItem;
    private System.Windows.Forms.MenuItem m_toolsHideVxiResourceManagerMenuItem;
    private System.Windows.Forms.MenuItem m_interfaceStopIgnoringMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsConnectivityGuideMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsSuiteHelpMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsVISACOMHelpMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsIOLibReadMeMenuItem;
    private System.Windows.Forms.MenuItem m_toolsViFind32MenuItem;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ImageList m_toolbarImageList;
    private System.Windows.Forms.ToolBarButton m_refreshToolBarButton;
    private System.Windows.Forms.ToolBarButton m_undoToolBarButton;
    private System.Windows.Forms.ToolBarButton m_changePropertiesToolBarButton;
    private System.Windows.Forms.ToolBarButton m_iioToolBarButton;
    private System.Windows.Forms.ToolBarButton m_addInstrumentToolBarButton;
    private System.Windows.Forms.ToolBarButton m_addInterfaceToolBarButton;
    private System.Windows.Forms.ToolBarButton m_editAliasToolBarButton;
    private System.Windows.Forms.ToolBarButton m_deleteToolBarButton;
    private System.Windows.Forms.MenuItem m_toolsVxiResourceManagerMenuItem;
    private System.Windows.Forms.MenuItem m_toolsViewEventViewerMenuItem;
    private System.Windows.Forms.Timer m_refreshTimer;
    private System.Windows.Forms.MenuItem m_refreshAllMenuItem;
    private System.Windows.Forms.MenuItem m_instrumentAddVisaAliasMenuItem;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.MenuItem m_instrumentDeleteMenuItem;
    private System.Windows.Forms.MenuItem m_acceptChangesMenuItem;
    private System.Windows.Forms.MenuItem m_viewIOControlMenuItem;
    private System.Windows.Forms.MenuItem m_programmingSamplesMenuItem;
    private System.Windows.Forms.Timer m_updateRemoteIoTimer;
    private System.Windows.Forms.MenuItem m_deleteMenuItem;
    private System.Windows.Forms.StatusBarPanel m_rebootStatusBarPanel;
    private System.Windows.Forms.StatusBarPanel m_visaStatusBarPanel;
    private System.Windows.Forms.MenuItem m_viewSeparatorMenuItem;
    private System.Windows.Forms.Timer m_startupTimer;
    private System.Windows.Forms.StatusBarPanel m_statusBarPanel;
    private System.Windows.Forms.StatusBarPanel m_warningIconStatusBarPanel;
    private System.Windows.Forms.MenuItem m_helpAgilentWebMenuItem;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem m_helpAgilentWebSupportMenuItem;
    private System.Windows.Forms.MenuItem m_helpAgilentWebDriversMenuItem;
    private System.Windows.Forms.MenuItem menuItem6;
    private System.Windows.Forms.MenuItem m_helpAgilentWebAdnMenuItem;
    private System.Windows.Forms.MenuItem m_helpAgilentWebHomePageMenuItem;
    private System.Windows.Forms.MenuItem m_helpAgilentWebIoLibrariesMenuItem;
    private System.Windows.Forms.MenuItem m_refreshItemMenuItem;
    private System.Windows.Forms.MenuItem m_instrumentWebInterfaceMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsTallalor488HelpMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsIntfManualsMenuItem;
    private System.Windows.Forms.MenuItem m_helpManuals82350GuideMenuItem;
    private System.Windows.Forms.MenuItem m_helpManuals82357GuideMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsE5810GuideMenuItem;
    private System.Windows.Forms.MenuItem m_toolsTallalor488MenuItem;
    private System.Windows.Forms.MenuItem m_toolsVisaOpenReporttMenuItem;
    private System.Windows.Forms.MenuItem m_toolsIOMonitorMenuItem;
    private System.Windows.Forms.MenuItem m_toolsInteractiveLXIMenuItem;
    private System.Windows.Forms.MenuItem m_helpManuals82351GuideMenuItem;
    private System.Windows.Forms.MenuItem m_toolsVisa64ConflictManagerMenuItem;
    private System.Windows.Forms.MenuItem m_toolsViFind64MenuItem;
    private System.Windows.Forms.MenuItem m_checkForUpdates;
    private System.Windows.Forms.MenuItem m_Help_ApiDocumentation;
    private System.Windows.Forms.MenuItem m_helpManualsLxiDocumentationMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsSiclDocumentationMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsVisaDocumentationMenuItem;
    private System.Windows.Forms.MenuItem m_helpManualsQuickStartMenuItem;
    private System.Windows.Forms.MenuItem m_updateDriversMenu;
    private System.Windows.Forms.ToolBarButton m_updateDriversToolbarButton;
    private System.Windows.Forms.MenuItem m_viewWelcomeWindowMenuItem;

    private ApplicationServices m_services;
    private HelpWrapper m_help;
    private SettingsManager m_settings;
    private UndoStack m_undo;
    private ApplicationController m_controller;
    private Control m_activeGuideView;
    private Control m_activeOperationalView;
    /// <summary>
    /// Set while the refresh timer's tick is dispatching, so an overlapping tick is ignored.
    /// </summary>
    private bool m_refreshTimerBusy;
    /// <summary>
    /// Set once Exit has been raised, by File &gt; Exit or the first close, so the next close is
    /// allowed through.
    /// </summary>
    private bool m_exitRaised;
    private AgilentVisaStatus m_visaStatus;
    /// <summary>
    /// Null unless the configuration asked for the API service and the host opened. Dispose closes
    /// it when present.
    /// </summary>
    private System.ServiceModel.ServiceHost m_serviceHost;

    /// <summary>
    /// Last composed VISA status text. It is reused by UpdateStatusBar between the 15-second
    /// refreshes, and starts empty.
    /// </summary>
    private string m_visaStatusMessage = string.Empty;
    /// <summary>
    /// Set one hour in the past so that the first UpdateStatusBar call always queries VISA status.
    /// </summary>
    private DateTime m_lastVisaRefreshTime = System.DateTime.Now.Subtract(new System.TimeSpan(1, 0, 0));
}
}
