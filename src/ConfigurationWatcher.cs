/*
 * Runs a background thread that drains configuration-change messages from the IocUtility event
 * queue and raises one ConfigFileChanged event for each burst of messages. Start creates the
 * thread. Stop sets a flag that the loop checks between 250 ms reads, then waits for the thread to
 * end.
 */
using System.Collections.Generic;
using System.Threading;

namespace Agilent.TMFramework.Connectivity
{
    internal class ConfigurationWatcher
    {
        private const int waitSignaled = 1;
        private const int waitTimedOut = 0;
        private const int waitFailed = -1;
        private const int waitIntervalInMs = 250;

        private object m_lock = new object();
        private bool m_stop = false;
        private bool m_fail = false;

        private System.Threading.Thread m_thread = null;
        public event ApplicationEventHandler SendApplicationEvent;

        public ConfigurationWatcher()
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
        /// Spins until the thread has ended, so it must not be called from an event handler running
        /// on the watcher thread, where the thread would wait for itself.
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
            lock (m_lock)
            {
                // Messages queued before the thread started are discarded, so only changes made
                // after Start produce events.
                IocUtility.ConfigEventQueue_Flush();

                while (!m_stop && !m_fail)
                {
                    string message;
                    bool success = IocUtility.ConfigEventQueue_ReadMessageBlock(out message, waitIntervalInMs);
                    if (success)
                    {
                        List<string> messages = new List<string>();
                        // Reads continue until one times out, so messages arriving within 250 ms
                        // of each other are grouped: three in quick succession become one event
                        // carrying all three.
                        do
                        {
                            messages.Add(message);
                            IoLog.Message(string.Format("{0}", message), "Configuration Event");
                            success = IocUtility.ConfigEventQueue_ReadMessageBlock(out message, waitIntervalInMs);
                        }
                        while (success);
                        string[] multiMessage = messages.ToArray();
                        OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ConfigFileChanged, multiMessage));
                    }
                }
            }
        }
        private void OnApplicationEvent(ApplicationEventArgs e)
        {
            // Handlers run on the watcher thread, so UI code receiving this event has to marshal
            // the work to its own thread.
            if (SendApplicationEvent != null) { SendApplicationEvent(this, e); }
        }
    }
}
