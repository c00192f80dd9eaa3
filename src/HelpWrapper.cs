using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Opens help files in the help viewer that the config setting ApplicationUtilities.HelpViewer
	/// names, with the file, the navigator and the keyword as its arguments, and closes every
	/// viewer it opened on CloseAll.
	/// </summary>
	public class HelpWrapper
	{
		private string m_helpFilePath;
		private List<Process> m_viewers = new List<Process>();

		public string HelpFilePath
		{
			get { return m_helpFilePath; }
			set { m_helpFilePath = IoPaths.InInstallFolder(value); }
		}
		public void ShowHelp(Control parent, HelpNavigator navigator, string keyword)
		{
			ShowHelp(parent, m_helpFilePath, navigator, keyword);
		}
		public void ShowHelp(Control parent, string helpFilePath, HelpNavigator navigator, string param)
		{
			string viewer = IoPaths.InInstallFolder(ConfigurationManager.AppSettings["ApplicationUtilities.HelpViewer"]);
			string arguments = string.Format("\"{0}\" {1}", helpFilePath, navigator);
			if (!string.IsNullOrEmpty(param)) arguments += string.Format(" \"{0}\"", param);
			Process process = Process.Start(viewer, arguments);
			if (process != null) m_viewers.Add(process);
		}
		public void CloseAll()
		{
			foreach (Process viewer in m_viewers)
			{
				if (!viewer.HasExited) viewer.Kill();
			}
			m_viewers.Clear();
		}
	}
}
