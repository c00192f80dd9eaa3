/*
 * Runs a background thread that reports when the LAN server starts or stops, raising
 * LanServerStateChange events with true for started and false for stopped. The thread first
 * reports a server that is already running, then waits repeatedly on the IocUtility
 * startup/shutdown wait. Stop sets a flag that the loop checks every 250 ms, then waits for the
 * thread to end.
 */
using System.Threading;
using Agilent.TMFramework.Connectivity;


namespace Agilent.TMFramework.Connectivity
{
    internal class RemoteIoWatcher
    {
        /// <summary>
        /// These are the results of LanServerStartupShutdownWait: 1 means started, 2 stopped, 0
        /// timed out, and any other value ends the loop.
        /// </summary>
        private const int waitServerStarted = 1;
        private const int waitServerStopped = 2;
        private const int waitTimedOut = 0;
        private const int waitFailed = -1;
        private const int waitIntervalInMs = 250;

        private bool m_stop = false;
        private bool m_fail = false;

        private System.Threading.Thread m_thread = null;
        public event ApplicationEventHandler SendApplicationEvent;

        public RemoteIoWatcher()
        {
        }
        public void Start()
        {
            m_stop = false;
            m_fail = false;
            m_thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProc));
            m_thread.Start();
        }
        /// <summary>
        /// Spins until the thread has ended, so calling it from a handler on the watcher thread
        /// would never return.
        /// </summary>
        public void Stop()
        {
            if (m_thread != null && m_thread.IsAlive)
            {
                m_stop = true;
                do
                {
                } while (m_thread.IsAlive == true);
            }
        }
        private void ThreadProc()
        {
            lock (this)
            {
                //
                //  Send the current server state event before doing a blocking wait.
                //
                if (IocUtility.LanServerRunning())
                {
                    OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.LanServerStateChange, true));
                }
                while (!m_stop && !m_fail)
                {
                    int waitResult = IocUtility.LanServerStartupShutdownWait(waitIntervalInMs);
                    // Each result resets its own event before the notification is raised.
                    if (waitResult == waitServerStarted)
                    {
                        IocUtility.ResetLanServerStartupEvent();
                        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.LanServerStateChange, true));
                    }
                    else if (waitResult == waitServerStopped)
                    {
                        IocUtility.ResetLanServerShutdownEvent();
                        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.LanServerStateChange, false));
                    }
                    else if (waitResult != waitTimedOut)
                    {
                        // After a failed wait the thread ends for good; a new Start call clears
                        // the flag and begins watching again.
                        m_fail = true;
                    }
                }
            }
        }
        private void OnApplicationEvent(ApplicationEventArgs e)
        {
            // Handlers run on the watcher thread, not on the UI thread.
            if (SendApplicationEvent != null) { SendApplicationEvent(this, e); }
        }
    }
}
