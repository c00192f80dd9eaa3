using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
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

	public class ErrorReporterForm : Form
	{
		public ErrorReporterForm(ErrorReporter reporter)
		{
		}
	}
}
