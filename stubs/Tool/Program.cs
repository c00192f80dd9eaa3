// Stands in for the programs ace.exe starts (interactive I/O, I/O monitor, VISA tools, I/O control,
// event viewer, file browser, help viewer, PDF reader, web browser, the shell opener, ...): each is
// a copy of this program named after the tool. It appends "<tool name> <arguments>" to tools.log in
// the data folder (ACE_DATA_PATH, else its own folder) and exits. As RemoteIoServer it also tells
// the configuration server (ACE_SERVER_PORT, else 47011) that the LAN server started or stopped; as
// IoControl it keeps its own shown/hidden state and the VXI resource manager's in the registry.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;

namespace Tool
{
	/// <summary>
	/// The tool stand-in.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string name = Path.GetFileNameWithoutExtension(typeof(Program).Assembly.Location);
			string folder = Environment.GetEnvironmentVariable("ACE_DATA_PATH");
			if (string.IsNullOrEmpty(folder)) folder = AppDomain.CurrentDomain.BaseDirectory;
			// Tools started together append one at a time: the one that creates tools.lock writes (a
			// lock left by a tool that was ended while it wrote is taken away after two seconds).
			string lockFile = Path.Combine(folder, "tools.lock");
			for (int i = 0; ; i++)
			{
				try
				{
					new FileStream(lockFile, FileMode.CreateNew).Dispose();
					break;
				}
				catch (IOException) when (i < 200)
				{
					if (File.GetLastWriteTimeUtc(lockFile) < DateTime.UtcNow.AddSeconds(-2)) File.Delete(lockFile);
					Thread.Sleep(25);
				}
			}
			try
			{
				File.AppendAllText(Path.Combine(folder, "tools.log"), name + " " + string.Join(" ", args) + Environment.NewLine);
			}
			finally
			{
				File.Delete(lockFile);
			}
			if (name == "RemoteIoServer" && args.Length > 0)
			{
				string port = Environment.GetEnvironmentVariable("ACE_SERVER_PORT");
				using (TcpClient server = new TcpClient("127.0.0.1", string.IsNullOrEmpty(port) ? 47011 : int.Parse(port)))
				{
					StreamWriter writer = new StreamWriter(server.GetStream());
					writer.WriteLine(args[0] == "-start" ? "lan start" : "lan stop");
					writer.Flush();
					new StreamReader(server.GetStream()).ReadToEnd();
				}
			}
			if (name == "IoControl" && args.Length > 0)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Agilent\IO Libraries"))
				{
					if (args[0] == "-s0" || args[0] == "-s1") key.SetValue("IoControlHidden", args[0] == "-s1" ? 1 : 0);
					if (args[0] == "-h") key.SetValue("VxiResourceManagerHidden", Convert.ToInt32(key.GetValue("VxiResourceManagerHidden", 0)) == 0 ? 1 : 0);
				}
			}
			return 0;
		}
	}
}
