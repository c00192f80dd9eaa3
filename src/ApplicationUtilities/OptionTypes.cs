using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.ApplicationBase.Datatypes
{
	/// <summary>
	/// Where VISA sends its log messages.
	/// </summary>
	public enum LoggingValue
	{
		Off,
		DebuggingWindow,
		EventlogViewer,
	}

	/// <summary>
	/// The VISA logging and default lock-wait values, kept in the I/O libraries' registry key where
	/// VISA reads them.
	/// </summary>
	public static class VisaOption
	{
		public const string LoggingValueName = "VisaLogging";
		public const string DefaultLockWaitValueName = "VisaDefaultLockWait";

		public static LoggingValue Logging
		{
			get { return (LoggingValue)Convert.ToInt32(Connectivity.IoRegistry.ReadValue(LoggingValueName, 0)); }
			set { Connectivity.IoRegistry.WriteValue(LoggingValueName, (int)value); }
		}
		public static bool DefaultLockWait
		{
			get { return Convert.ToInt32(Connectivity.IoRegistry.ReadValue(DefaultLockWaitValueName, 0)) != 0; }
			set { Connectivity.IoRegistry.WriteValue(DefaultLockWaitValueName, value ? 1 : 0); }
		}
	}
}

namespace Agilent.TMFramework.IOTools.WinForms
{
	/// <summary>
	/// The remote I/O client that the I/O tools share.
	/// </summary>
	public static class IORemoteClient
	{
		/// <summary>
		/// Closes the open remote I/O client connection. This program opens none, so there is
		/// nothing to close here.
		/// </summary>
		public static void RemoteClientClose()
		{
		}
	}
}

namespace Agilent.TMFramework.Connectivity.ApplicationUtilities
{
	/// <summary>
	/// The name state of the GPIB-32 library, stored as an int in the registry; 0 means none
	/// was recorded yet.
	/// </summary>
	public enum Gpib32Status
	{
		AgtEnableName = 1,
		AgtEnableNameForExternalDriver,
		AgtDisableName,
		ExtDisableName,
	}

	public static class ServConstants
	{
		/// <summary>
		/// The vendor text looked for in the GPIB-32 library's company name.
		/// </summary>
		public const string AgilentCompanyName = "Agilent Technologies";
	}
}

namespace Agilent.TMFramework.ApplicationBase.WinForms
{
	using Agilent.TMFramework.Connectivity;

	/// <summary>
	/// Tells that enabling or disabling the 488 library failed, with a help button. Closing
	/// only hides it, so one instance is shown again and again.
	/// </summary>
	public class FailedToEnableDisable488Dialog : Form
	{
		private HelpWrapper m_help;
		private Label m_message = new Label();

		public event ApplicationEventHandler SendApplicationEvent;

		public FailedToEnableDisable488Dialog(HelpWrapper help)
		{
			m_help = help;
			Text = ResMgr.GetString("DialogTitle_ConnectionExpert");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(420, 150);
			m_message.SetBounds(12, 12, 396, 90);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(252, 112, 75, 25);
			Button helpButton = new Button();
			helpButton.Text = "Help";
			helpButton.SetBounds(333, 112, 75, 25);
			helpButton.Click += delegate { m_help.ShowHelp(this, HelpNavigator.KeywordIndex, "enable488"); };
			Controls.AddRange(new Control[] { m_message, ok, helpButton });
			AcceptButton = ok;
			Activated += delegate
			{
				if (SendApplicationEvent != null)
				{
					SendApplicationEvent(this, new ApplicationEventArgs(ApplicationEventType.ReceiveFocusEvent, null));
				}
			};
		}
		public string MessageStr
		{
			get { return m_message.Text; }
			set { m_message.Text = value; }
		}
	}
}
