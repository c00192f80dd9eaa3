/*
 * Enumerates result codes an application run can report, from Success through specific failure
 * states.
 */
namespace Agilent.TMFramework.Connectivity
{
	public enum ApplicationStatus
	{
		Success,
		RebootRequired,
		UnhandledException,
		ApplicationRunning,
		NotAdministrator,
		HelpDisplayed,
		AceLockFailed,
		ApplicationRunningOtherProc
	};
}
