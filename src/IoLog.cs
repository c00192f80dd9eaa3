using System;
using System.Diagnostics;
using System.IO;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The application log. Until Initialize names the file, and after Uninitialize, lines go to
	/// the default log file in IoPaths.IoLogPath. A file past MaxLogFileSize bytes is moved to
	/// ".old" and started anew. Safe from any thread.
	/// </summary>
	public static class IoLog
	{
		public const string DefaultLogFileName = "ace.log";
		private static object s_lock = new object();
		private static string s_fileName;
		private static int s_maxLogFileSize;
		private static bool s_flushAfterWriteToFile;
		private static StreamWriter s_writer;

		public static int MaxLogFileSize
		{
			set { s_maxLogFileSize = value; }
		}
		public static bool FlushAfterWriteToFile
		{
			set { s_flushAfterWriteToFile = value; }
		}
		public static void Initialize(string logFileFullPath)
		{
			lock (s_lock)
			{
				Uninitialize();
				s_fileName = logFileFullPath;
			}
		}
		public static void Uninitialize()
		{
			lock (s_lock)
			{
				if (s_writer != null) s_writer.Dispose();
				s_writer = null;
				s_fileName = null;
			}
		}
		public static void Error(string message, string source)
		{
			Write("Error", message, source);
		}
		public static void Message(string message, string source)
		{
			Write("Message", message, source);
		}
		private static void Write(string kind, string message, string source)
		{
			lock (s_lock)
			{
				try
				{
					string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}", DateTime.Now, kind, source, message);
					if (s_fileName == null)
					{
						File.AppendAllText(Path.Combine(IoPaths.IoLogPath, DefaultLogFileName), line + Environment.NewLine);
						return;
					}
					if (s_writer != null && s_maxLogFileSize > 0 && s_writer.BaseStream.Length > s_maxLogFileSize)
					{
						s_writer.Dispose();
						s_writer = null;
						File.Copy(s_fileName, s_fileName + ".old", true);
						File.Delete(s_fileName);
					}
					if (s_writer == null)
					{
						s_writer = new StreamWriter(s_fileName, true);
					}
					s_writer.WriteLine(line);
					if (s_flushAfterWriteToFile) s_writer.Flush();
				}
				catch (Exception)
				{
					// A log that cannot be written must not stop the program.
				}
			}
		}
		/// <summary>
		/// The event viewer is present when its executable is installed.
		/// </summary>
		public static bool TestEventViewer()
		{
			return File.Exists(IoPaths.EventViewer);
		}
		public static Process StartEventViewer()
		{
			try
			{
				return Process.Start(IoPaths.EventViewer);
			}
			catch (Exception exception)
			{
				Error(exception.ToString(), "IoLog.StartEventViewer");
				return null;
			}
		}
	}
}
