using System;
using System.Collections.Generic;
using System.Threading;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Watches the LAN instruments that announce themselves (mDNS) while the window is open: a
	/// thread asks the I/O libraries every few seconds and raises InstrumentAnnounced, on its own
	/// thread, for each address not announced at the previous look.
	/// </summary>
	public static class mDNSMonitor
	{
		private const int PollIntervalMs = 3000;
		private static List<string> s_announced = new List<string>();
		private static Thread s_thread;
		private static ManualResetEvent s_stop = new ManualResetEvent(false);

		public static event Action<string> InstrumentAnnounced;

		/// <summary>
		/// The addresses announced at the last look while monitoring.
		/// </summary>
		public static string[] Announced
		{
			get { lock (s_announced) { return s_announced.ToArray(); } }
		}
		public static void StartMonitoring()
		{
			if (s_thread != null) return;
			s_stop.Reset();
			s_thread = new Thread(new ThreadStart(Poll));
			s_thread.IsBackground = true;
			s_thread.Start();
		}
		public static void StopMonitoring()
		{
			if (s_thread == null) return;
			s_stop.Set();
			s_thread.Join();
			s_thread = null;
			lock (s_announced) s_announced.Clear();
		}
		private static void Poll()
		{
			do
			{
				try
				{
					List<string> now = new List<string>(IocUtility.AnnouncedLanInstruments());
					List<string> added;
					lock (s_announced)
					{
						added = now.FindAll(address => !s_announced.Contains(address));
						s_announced.Clear();
						s_announced.AddRange(now);
					}
					foreach (string address in added)
					{
						mDNSDiscoveryLog.Log("Announced: " + address);
						Action<string> handler = InstrumentAnnounced;
						if (handler != null) handler(address);
					}
				}
				catch (Exception exception)
				{
					IoLog.Error(exception.Message, "mDNSMonitor.Poll");
				}
			}
			while (!s_stop.WaitOne(PollIntervalMs));
		}
	}

	/// <summary>
	/// The mDNS discovery log: lines go to the application log while LoggingEnabled is set (the
	/// debug setting mDNSMonitor/LoggingEnabled).
	/// </summary>
	public static class mDNSDiscoveryLog
	{
		public static bool LoggingEnabled { get; set; }

		public static void Log(string message)
		{
			if (LoggingEnabled) IoLog.Message(message, "mDNSDiscovery");
		}
	}
}
