using System;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

namespace Ace.Tests
{
	/// <summary>
	/// Runs ApplicationMain.Main on an STA thread as the program's own start does; step runs on
	/// each idle of its message loops until it returns true.
	/// </summary>
	static class AceRun
	{
		public static int Main(string[] args, Func<bool> step)
		{
			int result = -1;
			bool done = false;
			Thread thread = new Thread(() =>
			{
				Application.Idle += (s, e) => { if (!done) done = step(); };
				result = ApplicationMain.Main(args);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(120)), "ace.exe did not end");
			return result;
		}

		/// <summary>
		/// Closes the first open form of the given type; true when it did.
		/// </summary>
		public static bool Close<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form is T) { form.Close(); return true; }
			}
			return false;
		}
	}
}
