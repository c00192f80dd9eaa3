using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The start-up splash: a borderless form with the phase text. Progress events update the
	/// text while it is open and are ignored once it is closed.
	/// </summary>
	public static class SplashManager
	{
		private static Form s_splash;
		private static Label s_phase;
		private static SplashProgress s_progress = new SplashProgress();

		public static IProgressDialog SplashScreen
		{
			get { return s_progress; }
		}
		public static void ShowSplash()
		{
			s_splash = new Form();
			s_splash.FormBorderStyle = FormBorderStyle.FixedSingle;
			s_splash.ControlBox = false;
			s_splash.ShowInTaskbar = false;
			s_splash.StartPosition = FormStartPosition.CenterScreen;
			s_splash.ClientSize = new Size(400, 120);
			s_splash.Text = ResMgr.GetString("Application_ApplicationName");
			s_phase = new Label();
			s_phase.Dock = DockStyle.Fill;
			s_phase.TextAlign = ContentAlignment.MiddleCenter;
			s_splash.Controls.Add(s_phase);
			s_splash.Show();
			Application.DoEvents();
		}
		public static void UpdatePhase(string phase)
		{
			if (s_splash == null) return;
			s_phase.Text = phase;
			Application.DoEvents();
		}
		public static void CloseSplash()
		{
			if (s_splash == null) return;
			s_splash.Close();
			s_splash.Dispose();
			s_splash = null;
		}
		private class SplashProgress : IProgressDialog
		{
			public void ReceiveProgressEvent(object sender, ProgressEventArgs e)
			{
				UpdatePhase(e.Phase);
			}
		}
	}
}
