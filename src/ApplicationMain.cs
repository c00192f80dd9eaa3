/*
 * Starts the program in one of two modes, chosen by whether any command-line arguments are given:
 * an interactive windowed run, or a silent run driven by keyword arguments. Both paths take a
 * process-wide lock through IocUtility.AceLock before doing any work and release it once they have
 * taken it. Both also build a shared ApplicationServices, register components, and at the end save
 * settings and close the log. The status each path returns becomes the process exit code.
 * Exception handlers are installed first and record that a failure happened, so either path can
 * turn its result into UnhandledException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using Microsoft.Win32;
using Unity; using Unity.Lifetime;

using Agilent.TMFramework.Connectivity.Common.ApplicationUtilities;

namespace Agilent.TMFramework.Connectivity
{
    public class ApplicationMain
    {
        /// <summary>
        /// Read after the main window's message loop ends; when it is set, the normal path reboots
        /// the machine once services are finalized. The silent path does not read it.
        /// </summary>
        public static bool RebootRequested = false;
        /// <summary>
        /// Assigned only by the normal path, just before Application.Run, so it stays null in
        /// silent runs; ExceptionHandlers tests it for null before hiding or disposing the window.
        /// </summary>
        static internal ApplicationWindow m_applicationWindow;

        [STAThread]
        static public int Main(string[] args)
        {
            // Handlers are attached before anything else, so failures anywhere in startup are
            // reported and counted, including failures in the registry and resource calls.
            InitializeExceptionHandlers();

            int result = 0;
            // The registry wrapper stays open until the chosen run returns, so every flag write
            // below goes through this one instance and it is disposed afterwards.
            using (IoRegistry reg = new IoRegistry())
            {
                // Any argument at all selects silent mode, even one that is not recognised;
                // unrecognised words later lead to the help dialog.
                if (args.Length == 0)
                {
                    //
                    //  The value is a string because the registry value type is sz.
                    //
                    reg.SetValue("SilentConfigurationActive", "0");
                    // The status enum is cast to int, and Main returns that number as the process
                    // exit code.
                    result = (int)RunApplicationNormal();
                }
                else
                {
                    // Marks a silent run as in progress for as long as RunApplicationSilent runs.
                    reg.SetValue("SilentConfigurationActive", "1");
                    // The flag is reset also when RunApplicationSilent throws.
                    try
                    {
                        result = (int)RunApplicationSilent(args);
                    }
                    finally
                    {
                        reg.SetValue("SilentConfigurationActive", "0");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Runs the windowed mode. It takes the lock, shows a splash, starts mDNS monitoring, then
        /// builds and registers services and blocks in Application.Run until the main window
        /// closes. Afterwards it stops monitoring, releases the lock and finalizes services, in
        /// that order, and reboots only if asked to.
        /// </summary>
        static ApplicationStatus RunApplicationNormal()
        {
            Application.EnableVisualStyles();
            Application.DoEvents();

            // A lock failure has three outcomes: another copy in this session was focused (the
            // method exits quietly), copies exist only in other sessions (a dialog is shown), or
            // no other copy runs, which is reported as the server not running.
            ApplicationStatus status = TestAceLockForNormal();
            if (status != ApplicationStatus.Success)
            {
                if (status == ApplicationStatus.ApplicationRunning)
                {
                    return status;
                }
                else if (status == ApplicationStatus.ApplicationRunningOtherProc)
                {
                    CanotStartMultipleInstancesDialog dlg = new CanotStartMultipleInstancesDialog();
                    dlg.ShowDialog();
                    // This is reported with the same status as a focused copy in this session, so
                    // the exit code does not tell the two cases apart.
                    return ApplicationStatus.ApplicationRunning;
                }
                string msg = string.Format("{0}\n{1}",
                        ResMgr.GetString("NKO_Server_Not_Running_Message1"),
                        ResMgr.GetString("NKO_Server_Not_Running_Message2"));
                string title = ResMgr.GetString("NKO_Server_NotRunning_Title");
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return status;
            }
            SplashManager.ShowSplash();
            SplashManager.UpdatePhase(ResMgr.GetString("ProgressPhase_ApplicationStarting"));
            status = TestStartConditionsForNormal();
            if (status != ApplicationStatus.Success)
            {
                // The splash and the lock are both undone here, because the lock is held once
                // TestAceLockForNormal has succeeded.
                SplashManager.CloseSplash();
                ReleaseAceLock();
                return status;
            }
            // A nonzero debug setting turns discovery logging on; zero turns it off.
            int monitoringSetting = AgDebugSettings.GetAttributeValueInt("mDNSMonitor", "LoggingEnabled", 0);
            if (monitoringSetting == 0)
            {
                mDNSDiscoveryLog.LoggingEnabled = false;
            }
            else
            {
                mDNSDiscoveryLog.LoggingEnabled = true;
            }

            // Monitoring starts before the services and the window are created, and it is stopped
            // only after the message loop returns.
            mDNSMonitor.StartMonitoring();
            ApplicationServices services = InitializeApplicationServices();

            RegisterSystemComponents registerServices = new RegisterSystemComponents(services);
            // Components are registered before the window is constructed from the same services
            // object.
            registerServices.RegisterAll();
            m_applicationWindow = new ApplicationWindow(services);
            m_applicationWindow.InitializeDiscovery();
            m_applicationWindow.TopMost = true;
            // Blocks on the UI thread until the main window closes or Application.Exit is called,
            // which HandleException does after an error report.
            Application.Run(m_applicationWindow);

            mDNSMonitor.StopMonitoring();

            // An unhandled exception takes precedence over a reboot request; if neither is set,
            // status stays Success from the start checks.
            if (ExceptionHandlers.ExceptionCaught) status = ApplicationStatus.UnhandledException;
            else if (IocUtility.RebootRequired) status = ApplicationStatus.RebootRequired;

            ReleaseAceLock();
            FinalizeApplicationServices(services);
            // The reboot comes after settings are saved and the log is uninitialized, so both are
            // written out before the machine restarts.
            if (RebootRequested)
            {
                SystemRebooter.RebootNow();
            }
            return status;
        }
        /// <summary>
        /// Runs the command-line mode without a main window. It takes the lock, stops if another
        /// process of the same name exists, then parses keyword arguments and runs
        /// auto-configuration, removes the discovered instruments, or shows help. The lock is
        /// released at the end whenever it was taken.
        /// </summary>
        static ApplicationStatus RunApplicationSilent(string[] args)
        {
            ApplicationStatus status = TestAceLockForSilent();
            if (status != ApplicationStatus.Success)
            {
                return status;
            }
            // Even when the lock was taken, any other process with the same name ends the run with
            // ApplicationRunning; the lock is still released below.
            status = TestStartConditionsForSilent();
            if (status == ApplicationStatus.Success)
            {
                // The caller is requesting an autoconfiguration
                // available commands/options:
                // "auto" automatically discovers instruments on the LAN
                // "write_configuration" used with "auto", informs ACE to save the new configuration to NKO server
                // "remove_all" removes all discoverable instruments
                // Example: ace.exe auto write_configuration
                bool auto = false;
                bool remove = false;
                bool reboot = false;
                bool writeConfiguration = false;

                // Matching is exact and case-sensitive, unrecognised words are ignored, and
                // repeated words change nothing; "auto write_configuration", for example, sets
                // auto and writeConfiguration.
                foreach (string cmdline in args)
                {
                    if (cmdline == "auto")
                        auto = true;
                    else if (cmdline == "remove_all")
                        remove = true;
                    else if (cmdline == "reboot")
                        reboot = true;
                    else if (cmdline == "write_configuration")
                        writeConfiguration = true;
                }
                {
                    ApplicationServices services = InitializeApplicationServices();
                    {

                        RegisterSystemComponents registerServices = new RegisterSystemComponents(services);
                        registerServices.RegisterAll();

                        // These resolutions must follow RegisterAll, so that the container already
                        // holds the registrations when the static IocAgent fields are filled.
                        IocAgent.AgentDiscovery = services.Container.Resolve<IConfigAgentDiscovery>();
                        IocAgent.ConfigurationDataManager = services.Container.Resolve<IConfigDataManager>();

                        {
                            // "reboot" on its own also runs auto-configuration, which writes the
                            // configuration only when write_configuration is given as well; auto
                            // or reboot wins over remove_all when both appear.
                            if (auto || reboot)
                            {
                                IocDiscoveryManager.AutoConfiguration(services, writeConfiguration);
                            }
                            else if (remove)
                            {
                                IocDiscoveryManager.RemoveConfiguration(services);
                            }
                            else
                            {
                                CommandLineHelpDialog dlg = new CommandLineHelpDialog();
                                dlg.ShowDialog();
                                status = ApplicationStatus.HelpDisplayed;
                            }

                            // As in normal mode, an exception overrides every other result.
                            // Otherwise the reboot keyword alone is enough to report
                            // RebootRequired, which can replace HelpDisplayed; this method does
                            // not reboot the machine itself.
                            if (ExceptionHandlers.ExceptionCaught) status = ApplicationStatus.UnhandledException;
                            else if (IocUtility.RebootRequired || reboot) status = ApplicationStatus.RebootRequired;

                            FinalizeApplicationServices(services);
                        }
                    }
                }
            }
            ReleaseAceLock();
            return status;
        }
        /// <summary>
        /// Hooks both the domain-wide event for unhandled exceptions on any thread and the Windows
        /// Forms event for exceptions in the UI message loop, and both lead to HandleException.
        /// </summary>
        static void InitializeExceptionHandlers()
        {
            ExceptionHandlers.ApplicationName = ResMgr.GetString("Application_ApplicationName");
            AppDomain.CurrentDomain.UnhandledException += ExceptionHandlers.UnhandledException;
            Application.ThreadException += ExceptionHandlers.ThreadException;
        }
        /// <summary>
        /// User settings load before the config settings are initialized, and SettingsConstants
        /// receives the manager only after both. The log is configured from those settings and
        /// opened last, so nothing in this method can be logged before IoLog.Initialize.
        /// </summary>
        static ApplicationServices InitializeApplicationServices()
        {
            ApplicationServices services = new ApplicationServices();
            services.SettingsManager.UserSettings.LoadSettings();
            services.SettingsManager.InitializeSettings();

            // Initialize the single program settings singleton class after the config settings manager has been loaded
            SettingsConstants.InitializeSettings(services.SettingsManager);

            services.HelpWrapper.HelpFilePath = services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.HelpFilePath");

            string logFileSizeString = services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ApplicationLogFileSize");
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text; likewise Convert.ToBoolean gives false for null and throws for
            // anything other than "True" or "False" in any letter case.
            int logFileSize = Convert.ToInt32(logFileSizeString);
            IoLog.MaxLogFileSize = logFileSize;

            string flushAfterWriteToFileString = services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.FlushAfterWriteToLogFile");
            bool flushAfterWriteToFile = Convert.ToBoolean(flushAfterWriteToFileString);
            IoLog.FlushAfterWriteToFile = flushAfterWriteToFile;

            string logFileName = services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ApplicationLogFileName");
            // If the configured name is an absolute path, Path.Combine returns it unchanged and
            // ignores IoLogPath.
            logFileName = Path.Combine(IoPaths.IoLogPath, logFileName);
            IoLog.Initialize(logFileName);

            // The assembly tag below is critical to assist in incorrect assembly detection. Please leave it BEFORE AND RIGHT
            // below the IoLog.Initialize(logFileNameFullPath).
            string fullName = Assembly.GetExecutingAssembly().FullName;
            IoLog.Message(fullName, "Assembly Information");

            return services;
        }
        /// <summary>
        /// Saves user settings before the log is closed, then clears the per-user data directories;
        /// each run path calls it once, after the work that needs services.
        /// </summary>
        static void FinalizeApplicationServices(ApplicationServices services)
        {
            services.SettingsManager.UserSettings.SaveSettings();
            IoLog.Uninitialize();
            IoPaths.CleanUpAppUserDataDirectories();
        }
        /// <summary>
        /// Passing true asks for the lock. On failure, other processes with this process's name
        /// decide the outcome: a copy in this session whose window is brought forward gives
        /// ApplicationRunning, copies only in other sessions give ApplicationRunningOtherProc, and
        /// no other copy gives AceLockFailed.
        /// </summary>
        static ApplicationStatus TestAceLockForNormal()
        {
            if( IocUtility.AceLock(true) )
            {
                return ApplicationStatus.Success;
            }
            string applicationName = ResMgr.GetString("Application_ApplicationName");
            int testResult = TestForApplicationAlreadyRunning();
            if (testResult != 0)
            {
                if (SetFocusToApplicationAlreadyRunning(applicationName)) return ApplicationStatus.ApplicationRunning;
                return ApplicationStatus.ApplicationRunningOtherProc;
            }
            return ApplicationStatus.AceLockFailed;
        }
        /// <summary>
        /// Makes the same decision as the normal check, but logs errors instead of showing dialogs
        /// and does not tell sessions apart.
        /// </summary>
        static ApplicationStatus TestAceLockForSilent()
        {
            if (!IocUtility.AceLock(true))
            {
                int ret = TestForApplicationAlreadyRunning();
                if (ret != 0)
                {
                    IoLog.Error("ACE application is already running.", "ApplicationMain.TestSilentStartConditions");
                    return ApplicationStatus.ApplicationRunning;
                }
                
                IoLog.Error("NKO server is not running.", "ApplicationMain.TestSilentStartConditions");
                return ApplicationStatus.AceLockFailed;
            }
            return ApplicationStatus.Success;
        }
        static void ReleaseAceLock()
        {
            // Called with false, as the counterpart of the AceLock(true) calls that take the lock.
            IocUtility.AceLock(false);
        }
        static ApplicationStatus TestStartConditionsForNormal()
        {
            return ApplicationStatus.Success;
        }
        static ApplicationStatus TestStartConditionsForSilent()
        {
            int ret = TestForApplicationAlreadyRunning();
            if (ret != 0)
            {
                IoLog.Error("IO Config application is already running.", "ApplicationMain.TestSilentStartConditions");
                return ApplicationStatus.ApplicationRunning;
            }
            return ApplicationStatus.Success;
        }
        /// <summary>
        /// The process list includes this process, so subtracting one gives the number of other
        /// copies: with two running, GetProcessesByName returns two entries and this returns 1.
        /// Copies in every session are counted.
        /// </summary>
        static int TestForApplicationAlreadyRunning()
        {
            string curProc = Process.GetCurrentProcess().ProcessName;
            Process[] procs = Process.GetProcessesByName(curProc);
            return procs.Length - 1;
        }
        static bool SetFocusToApplicationAlreadyRunning(string applicationName)
        {
            var procs = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            Process myProc = Process.GetCurrentProcess();
            // Copies in other sessions are skipped and this process is excluded by Id; if no copy
            // remains, the caller reports ApplicationRunningOtherProc.
            var otherProcs = procs.Where(p => p.SessionId == myProc.SessionId && !(p.Id == myProc.Id));
            var proc = otherProcs.FirstOrDefault();
            if (proc == null)
            {
                return false;
            }
            int hwnd = proc.MainWindowHandle.ToInt32();
            int isIconic = Win32ApiWrapper.IsIconic(hwnd);
            // A minimized window is shown and restored before being brought forward; any other
            // window is only raised in the z-order. SetForegroundWindow runs in both cases.
            if (isIconic != 0)
            {
                // SW_SHOW
                Win32ApiWrapper.ShowWindow(hwnd, 5);
                Win32ApiWrapper.OpenIcon(hwnd);
            }
            else
            {
                Win32ApiWrapper.BringWindowToTop(hwnd);
            }
            Win32ApiWrapper.SetForegroundWindow(hwnd);
            return true;
        }

    }
    /// <summary>
    /// Holds the static state shared by the two global exception events: the flag that both run
    /// paths read after their work to choose UnhandledException, and the name passed to the error
    /// report.
    /// </summary>
    internal sealed class ExceptionHandlers
    {
        // Ensure the class can't be created
        private ExceptionHandlers() { }

        static string s_applicationName = string.Empty;
        static bool s_exceptionCaught = false;

        public static string ApplicationName
        {
            get { return s_applicationName; }
            // Null is stored as an empty string, so the report never receives a null name.
            set { s_applicationName = (value != null) ? value : string.Empty; }
        }

        public static bool ExceptionCaught
        {
            get { return s_exceptionCaught; }
            set { s_exceptionCaught = value; }
        }

        public static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.IsTerminating == true)
            {
                HandleException((Exception)e.ExceptionObject);
            }
            else
            {
                //
                //  This IS A HACK: catch the special case where the Close
                //  Window command is executed.  This hack will succeed in
                //  posting the close window dialog to the user, and that
                //  will continue to function, but it will not exit the
                //  application gracefully like it is supposed to.
                //
                if (e.ExceptionObject is System.Threading.ThreadAbortException)
                {
                    return;
                }
                HandleException((Exception)e.ExceptionObject);
            }
        }
        public static void ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        /// <summary>
        /// Records the failure, hides the main window, shows the error report modally, then
        /// disposes the window, logs the exception and ends the program. Hiding and disposing go
        /// through OnWindowThread because this method may run on a worker thread. The exit code
        /// passed to Environment.Exit is the same UnhandledException value that ApplicationMain
        /// returns.
        /// </summary>
        private static void HandleException(Exception ex)
        {
            s_exceptionCaught = true;
            if (ApplicationMain.m_applicationWindow != null) OnWindowThread(ApplicationMain.m_applicationWindow.Hide);

            Agilent.TMFramework.InternalUtils.WinForms.ErrorReporter reporter =
                new Agilent.TMFramework.InternalUtils.WinForms.ErrorReporter("IO_Libraries:ErrorReport@reports.example",
                    s_applicationName, ex);
            Agilent.TMFramework.InternalUtils.WinForms.ErrorReporterForm form =
                new Agilent.TMFramework.InternalUtils.WinForms.ErrorReporterForm(reporter);
            form.ShowDialog();

            if (ApplicationMain.m_applicationWindow != null) OnWindowThread(ApplicationMain.m_applicationWindow.Dispose);

            IoLog.Error(ex.ToString(), "ApplicationExceptionHandlers.HandleException");
           
            // Ensure the app exits. Under Mono Application.Exit cannot end the main loop once the
            // main window is disposed, so the process ends when that loop is idle with no form left.
            Application.Exit();
            Application.Idle += delegate
            {
                // The Idle handler stays attached, so this check repeats on every idle pass until
                // no form remains open.
                if (Application.OpenForms.Count == 0) Environment.Exit((int)ApplicationStatus.UnhandledException);
            };
        }
        /// <summary>
        /// An exception on a worker thread is handled on that thread; the window is changed on its own.
        /// </summary>
        private static void OnWindowThread(MethodInvoker action)
        {
            // Invoke is synchronous, so a worker thread waits here until the window has been
            // hidden or disposed before it continues.
            if (ApplicationMain.m_applicationWindow.InvokeRequired) ApplicationMain.m_applicationWindow.Invoke(action);
            else action();
        }
    }
    /// <summary>
    /// Holds static P/Invoke declarations for user32 window functions; every window handle is
    /// passed as an int.
    /// </summary>
    internal sealed class Win32ApiWrapper
    {
        internal const uint _MCW_EM = 0x0008001f;
        internal const uint _EM_DISABLE_ALL = 0x0008001f;

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int GetLastActivePopup(int hwndOwnder);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int BringWindowToTop(int hwnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int OpenIcon(int hwnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int IsIconic(int hwnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int CloseWindow(int hwnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int DestroyWindow(int hwnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int SetForegroundWindow(int hwnd);

		[System.Runtime.InteropServices.DllImport("msvcr71.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern uint _control87(uint newValue, uint maskValue);

        // Ensure that the class can't be created
        private Win32ApiWrapper() { }
    }
}
