using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

namespace Ace.Tests
{
	/// <summary>
	/// Runs ApplicationMain.Main on an STA thread as the program's own start does. The steps run
	/// one after the other on the idle of its message loops: a step runs again until it returns
	/// true, and the step after one that opens a modal dialog runs in the dialog's loop.
	/// </summary>
	static class AceRun
	{
		public static int Main(string[] args, params Func<bool>[] steps)
		{
			int result = -1;
			int next = 0;
			Thread thread = new Thread(() =>
			{
				// A step that is not ready yet runs again after a short wait, though no other message comes.
				System.Windows.Forms.Timer retry = new System.Windows.Forms.Timer { Interval = 50 };
				retry.Tick += (s, e) => retry.Stop();
				// Mono takes a closed dialog out of the open forms before its modal loop ends, and may
				// raise Idle in that loop once more: a step waits until the loop has returned, so that
				// what it opens or closes is not nested in the ending loop.
				List<Form> dialogs = new List<Form>();
				EventHandler idle = (s, e) =>
				{
					dialogs.AddRange(Application.OpenForms.Cast<Form>().Where(f => f.Modal).Except(dialogs).ToArray());
					dialogs.RemoveAll(d => !d.Modal);
					if (next >= steps.Length) return;
					if (dialogs.Except(Application.OpenForms.Cast<Form>()).Any())
					{
						retry.Start();
						return;
					}
					int current = next++;
					if (steps[current]()) return;
					next = current;
					retry.Start();
				};
				Application.Idle += idle;
				try
				{
					result = ApplicationMain.Main(args);
				}
				finally
				{
					Application.Idle -= idle;
					retry.Dispose();
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromSeconds(120)), "ace.exe did not end");
			return result;
		}

		/// <summary>
		/// Starts ace.exe in a process of its own through the launcher named ace, as ./ace.sh does.
		/// </summary>
		public static Process Start(string arguments)
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/bin/Debug/net48/");
			return Process.Start(new ProcessStartInfo(folder + "ace", "\"" + folder + "ace.exe\" " + arguments) { UseShellExecute = false });
		}

		public static int ExitCode(Process process)
		{
			Assert.True(process.WaitForExit(60000), "ace.exe did not end");
			return process.ExitCode;
		}

		/// <summary>
		/// Writes the user settings a run starts with: no welcome window and no update check due,
		/// then the given names and values.
		/// </summary>
		public static void Settings(params string[] namesAndValues)
		{
			Settings settings = new SettingsManager().UserSettings;
			settings.SetValue("Application.ShowWelcomeWindow", "False");
			settings.SetValue("IolsVersionUpdate.LastCheck", DateTime.Now.ToString("o"));
			for (int i = 0; i < namesAndValues.Length; i += 2) settings.SetValue(namesAndValues[i], namesAndValues[i + 1]);
			settings.SaveSettings();
		}

		/// <summary>
		/// The main window once it is shown and its startup work (raised by its startup timer) has
		/// begun, else null.
		/// </summary>
		public static ApplicationWindow Window
		{
			get
			{
				ApplicationWindow window = ApplicationMain.m_applicationWindow;
				if (window == null || window.IsDisposed || !window.Visible) return null;
				FieldInfo startup = typeof(ApplicationWindow).GetField("m_startupTimer", BindingFlags.NonPublic | BindingFlags.Instance);
				return ((System.Windows.Forms.Timer)startup.GetValue(window)).Enabled ? null : window;
			}
		}

		/// <summary>
		/// The window's menu item of that field name, after its menu's popup handler has run.
		/// </summary>
		public static MenuItem Item(string name)
		{
			MenuItem item = (MenuItem)typeof(ApplicationWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window);
			typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item.Parent, new object[] { EventArgs.Empty });
			return item;
		}

		/// <summary>
		/// Raises the key's KeyDown on the form, as its KeyPreview handler gets a key pressed in it.
		/// </summary>
		public static void Key(Form form, Keys key)
		{
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(key) });
		}

		/// <summary>
		/// The first open form of the given type, else null.
		/// </summary>
		public static T Open<T>() where T : Form
		{
			return Application.OpenForms.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Closes the first open form of the given type; true when it did.
		/// </summary>
		public static bool Close<T>() where T : Form
		{
			T form = Open<T>();
			if (form != null) form.Close();
			return form != null;
		}

		/// <summary>
		/// Clicks the button with that text on the shown form whose title is given (a message box's
		/// too); true when it did.
		/// </summary>
		public static bool Answer(string title, string button)
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
			Button found = form == null ? null : Buttons(form).FirstOrDefault(b => b.Text.Replace("&", "") == button && b.CanSelect);
			if (found != null) found.PerformClick();
			return found != null;
		}
		private static IEnumerable<Button> Buttons(Control control)
		{
			return control.Controls.OfType<Button>().Concat(control.Controls.Cast<Control>().SelectMany(Buttons));
		}
	}

	/// <summary>
	/// What is appended to a file of the data folder (ace.log, tools.log) from now on.
	/// </summary>
	class Appended
	{
		private string m_path;
		private long m_start;

		public Appended(string name)
		{
			m_path = Path.Combine(IoPaths.IoLogPath, name);
			m_start = File.Exists(m_path) ? new FileInfo(m_path).Length : 0;
		}
		public override string ToString()
		{
			if (!File.Exists(m_path)) return string.Empty;
			using (FileStream file = new FileStream(m_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				file.Position = m_start;
				return new StreamReader(file).ReadToEnd();
			}
		}
		/// <summary>
		/// The appended text once it holds all the given texts (tools write when they have
		/// started), or after ten seconds.
		/// </summary>
		public string Wait(params string[] texts)
		{
			for (int i = 0; i < 100 && !texts.All(ToString().Contains); i++) Thread.Sleep(100);
			return ToString();
		}
	}
}
