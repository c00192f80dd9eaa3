// Stands in for the programs ace.exe starts (interactive I/O, I/O monitor, VISA tools, I/O control,
// event viewer, file browser, help viewer, PDF reader, web browser, the shell opener, ...): each is
// a copy of this program named after the tool. It appends "<tool name> <arguments>" to tools.log in
// the data folder (ACE_DATA_PATH, else its own folder) and exits.
using System;
using System.IO;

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
			File.AppendAllText(Path.Combine(folder, "tools.log"), name + " " + string.Join(" ", args) + Environment.NewLine);
			return 0;
		}
	}
}
