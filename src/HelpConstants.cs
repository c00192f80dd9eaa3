/*
 * Holds constant help-topic keys; the window and exit-dialog keys share one value.
 */
namespace Agilent.TMFramework.Connectivity
{
    internal sealed class HelpConstants
    {
        public const string ApplicationWindowHelpLink      = "Explorer";
        public const string ApplicationExitDialogLink      = "Explorer";
        public const string ApplicationOptionsDialogHelpLink = "options dialog";
    }
};
