// Stands in for the configuration server (the code's "NKO server") and for the instrument buses,
// on 127.0.0.1 only. One request line per connection, answers are lines until the server closes:
//   lock                 -> OK (held until "unlock" or the connection closes) or BUSY
//   watch                -> OK, then pushed lines "config <message>", "lan start", "lan stop"
//   post <message>       -> OK; passes a configuration event to every watching connection
//   lan start|stop       -> OK; the LAN (remote I/O) server started or stopped, pushed to watchers
//   lan                  -> running or stopped
//   interfaces           -> the device table's interfaces, "NAME TYPE"
//   resources <NAME>     -> the device table's addresses on that interface
//   announced            -> the device table's LAN (TCPIP) addresses, as announced on the network
//   query <ADDR> <CMD>   -> the device table's answer, or nothing
// The device table is <install>/devices.txt; a "TCPIPn::127.0.0.1::<port>::SOCKET" instrument in it
// is also served on that loopback port. At its start the server writes the registry values that
// the I/O libraries' installer would have written, from <install>/visa.ini.
// Usage: NkoServer.exe [port]                 serves (port: else ACE_SERVER_PORT, else 47011)
//        NkoServer.exe [port] <request...>    sends one request, e.g. post add:NAME, lan start
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;

namespace NkoServer
{
	/// <summary>
	/// The configuration-server and bus stand-in.
	/// </summary>
	public static class Program
	{
		private static object s_gate = new object();
		private static TcpClient s_lockHolder;
		private static bool s_lanRunning;
		private static List<StreamWriter> s_watchers = new List<StreamWriter>();
		private static string s_installPath;

		public static int Main(string[] args)
		{
			int port;
			int first = 0;
			if (args.Length > 0 && int.TryParse(args[0], out port)) first = 1;
			else if (!int.TryParse(Environment.GetEnvironmentVariable("ACE_SERVER_PORT"), out port)) port = 47011;
			if (args.Length > first) return Send(port, string.Join(" ", args, first, args.Length - first));

			s_installPath = Environment.GetEnvironmentVariable("ACE_INSTALL_PATH");
			if (string.IsNullOrEmpty(s_installPath)) s_installPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../install");
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			WriteRegistry();
			foreach (string address in Devices().Select(d => d[0]).Distinct())
			{
				string[] parts = address.Split(new string[] { "::" }, StringSplitOptions.None);
				if (parts.Length == 4 && parts[0].StartsWith("TCPIP") && parts[1] == "127.0.0.1" && parts[3] == "SOCKET")
				{
					ServeInstrument(address, int.Parse(parts[2]));
				}
			}
			Console.WriteLine("NkoServer listening on 127.0.0.1:{0}", port);
			while (true)
			{
				TcpClient connection = listener.AcceptTcpClient();
				new Thread(() => Handle(connection)) { IsBackground = true }.Start();
			}
		}
		/// <summary>
		/// Client mode: sends one request and prints the answer lines until the server closes.
		/// </summary>
		private static int Send(int port, string request)
		{
			using (TcpClient connection = new TcpClient("127.0.0.1", port))
			{
				StreamReader reader = new StreamReader(connection.GetStream());
				StreamWriter writer = new StreamWriter(connection.GetStream()) { AutoFlush = true };
				writer.WriteLine(request);
				string line;
				while ((line = reader.ReadLine()) != null) Console.WriteLine(line);
			}
			return 0;
		}
		private static void Handle(TcpClient connection)
		{
			using (connection)
			{
				try
				{
					StreamReader reader = new StreamReader(connection.GetStream());
					StreamWriter writer = new StreamWriter(connection.GetStream()) { AutoFlush = true };
					string request = reader.ReadLine() ?? string.Empty;
					Console.WriteLine(request);
					string[] words = request.Split(new char[] { ' ' }, 2);
					string argument = words.Length > 1 ? words[1] : string.Empty;
					switch (words[0])
					{
						case "lock":
							lock (s_gate) { if (s_lockHolder == null) s_lockHolder = connection; }
							if (s_lockHolder != connection)
							{
								writer.WriteLine("BUSY");
								break;
							}
							writer.WriteLine("OK");
							try
							{
								string line;
								while ((line = reader.ReadLine()) != null && line != "unlock") { }
							}
							finally
							{
								s_lockHolder = null;
								Console.WriteLine("unlocked");
							}
							break;
						case "watch":
							lock (s_watchers) s_watchers.Add(writer);
							writer.WriteLine("OK");
							try
							{
								while (reader.ReadLine() != null) { }
							}
							finally
							{
								lock (s_watchers) s_watchers.Remove(writer);
							}
							break;
						case "post":
							Push("config " + argument);
							writer.WriteLine("OK");
							break;
						case "lan":
							if (argument == "start" || argument == "stop")
							{
								s_lanRunning = argument == "start";
								Push("lan " + argument);
								writer.WriteLine("OK");
							}
							else writer.WriteLine(s_lanRunning ? "running" : "stopped");
							break;
						case "interfaces":
							foreach (string line in File.ReadAllLines(DeviceTable).Where(l => l.Length > 0 && !l.StartsWith("#") && !l.Contains("::"))) writer.WriteLine(line);
							break;
						case "resources":
							foreach (string address in Devices().Select(d => d[0]).Distinct().Where(a => a.StartsWith(argument + "::"))) writer.WriteLine(address);
							break;
						case "announced":
							foreach (string address in Devices().Select(d => d[0]).Distinct().Where(a => a.StartsWith("TCPIP"))) writer.WriteLine(address);
							break;
						case "query":
							string[] query = argument.Split(new char[] { ' ' }, 2);
							string answer = Answer(query[0], query.Length > 1 ? query[1] : string.Empty);
							if (answer != null) writer.WriteLine(answer);
							break;
						default:
							writer.WriteLine("ERROR unknown request");
							break;
					}
				}
				catch (IOException)
				{
				}
			}
		}
		private static void Push(string line)
		{
			lock (s_watchers)
			{
				foreach (StreamWriter watcher in s_watchers)
				{
					try { watcher.WriteLine(line); } catch (IOException) { }
				}
			}
		}
		private static string DeviceTable
		{
			get { return Path.Combine(s_installPath, "devices.txt"); }
		}
		/// <summary>
		/// The device table's instrument lines "ADDRESS COMMAND ANSWER", each split in three.
		/// </summary>
		private static IEnumerable<string[]> Devices()
		{
			return File.ReadAllLines(DeviceTable).Where(l => !l.StartsWith("#") && l.Contains("::"))
				.Select(l => l.Split(new char[] { ' ' }, 3)).Where(d => d.Length == 3);
		}
		private static string Answer(string address, string command)
		{
			return Devices().Where(d => d[0] == address && d[1] == command).Select(d => d[2]).FirstOrDefault();
		}
		/// <summary>
		/// Serves a LAN socket instrument on its loopback port: each query line gets the table's answer.
		/// </summary>
		private static void ServeInstrument(string address, int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			try
			{
				listener.Start();
			}
			catch (SocketException exception)
			{
				Console.WriteLine("{0}: {1}", address, exception.Message);
				return;
			}
			new Thread(() =>
			{
				while (true)
				{
					TcpClient connection = listener.AcceptTcpClient();
					new Thread(() =>
					{
						using (connection)
						{
							try
							{
								StreamReader reader = new StreamReader(connection.GetStream());
								StreamWriter writer = new StreamWriter(connection.GetStream()) { AutoFlush = true };
								string line;
								while ((line = reader.ReadLine()) != null)
								{
									string answer = Answer(address, line.Trim());
									if (answer != null) writer.WriteLine(answer);
								}
							}
							catch (IOException)
							{
							}
						}
					}) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
		}
		/// <summary>
		/// What the I/O libraries' installer would have left in the registry: their version, and
		/// the PDF reader's key when visa.ini says a reader is installed.
		/// </summary>
		private static void WriteRegistry()
		{
			Dictionary<string, string> values = File.ReadAllLines(Path.Combine(s_installPath, "visa.ini"))
				.Where(l => l.Contains("=") && !l.StartsWith(";")).Select(l => l.Split(new char[] { '=' }, 2))
				.GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.First()[1].Trim());
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Agilent\IO Libraries"))
			{
				key.SetValue("Version", values["Version"]);
			}
			if (values["PdfReader"] == "1") Registry.CurrentUser.CreateSubKey(@"Software\Adobe\Acrobat Reader").Close();
			else Registry.CurrentUser.DeleteSubKeyTree(@"Software\Adobe\Acrobat Reader", false);
		}
	}
}
