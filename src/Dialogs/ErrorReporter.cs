using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// What an error report holds: where it goes, the application and the exception.
	/// </summary>
	public class ErrorReporter
	{
		public ErrorReporter(string reportAddress, string applicationName, Exception exception)
		{
			ReportAddress = reportAddress;
			ApplicationName = applicationName;
			Exception = exception;
		}
		public string ReportAddress { get; private set; }
		public string ApplicationName { get; private set; }
		public Exception Exception { get; private set; }
	}

	/// <summary>
	/// Tells the user that the application met an error it could not handle and shows the
	/// exception; OK closes it.
	/// </summary>
	public class ErrorReporterForm : Form
	{
		public ErrorReporterForm(ErrorReporter reporter)
		{
			Text = reporter.ApplicationName + " Error Report";
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(560, 320);
			MinimizeBox = false;
			Label message = new Label();
			message.SetBounds(12, 12, 536, 40);
			message.Text = string.Format("{0} has met an error it could not handle and will close.\nPlease report it to {1}.",
				reporter.ApplicationName, reporter.ReportAddress);
			TextBox details = new TextBox();
			details.SetBounds(12, 56, 536, 220);
			details.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			details.Multiline = true;
			details.ReadOnly = true;
			details.TabStop = false;
			details.ScrollBars = ScrollBars.Both;
			details.Text = reporter.Exception.ToString();
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(473, 286, 75, 25);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Controls.AddRange(new Control[] { message, details, ok });
			AcceptButton = ok;
			CancelButton = ok;
		}
	}
}
