/*
 * Maps user-interface text and other localized objects to keys in one embedded resource table and
 * fetches them when asked. The constant fields hold the lookup keys, grouped by the screen or
 * feature that uses them, and callers pass one of them to GetString or GetObject. A single
 * ResourceManager is created lazily the first time any accessor runs. It is then kept in a static
 * field shared by every call, so no setup call is needed before a lookup.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Has only static members, and its private constructor prevents instances, so all access goes
    /// through the static accessors and the shared manager field.
    /// </summary>
    internal sealed class ResMgr
    {
        /// <summary>
        /// Each constant's value is the key searched for in the resource table, not the text users
        /// see. Renaming a key means renaming the matching resource entry too, or lookups for it
        /// return null.
        /// </summary>
        internal const string Application_ApplicationName = "Application_ApplicationName";
        internal const string Application_IoConfigUtilityTitle = "Application_IoConfigUtilityTitle";
        internal const string Application_IoConfigIsRunning = "Application_IoConfigIsRunning";
        internal const string Application_AceAbortedBecauseUserNotAdmin = "Application_AceAbortedBecauseUserNotAdmin";

        /// <summary>
        /// Constants here only share a prefix; nothing in this class joins the two message parts
        /// and the title, so each is fetched by its own call.
        /// </summary>
        internal const string NKO_Server_Not_Running_Message1 = "NKO_Server_Not_Running_Message1";
        internal const string NKO_Server_Not_Running_Message2 = "NKO_Server_Not_Running_Message2";
        /// <summary>
        /// The key string differs from the constant's name: it has no underscore between Not and
        /// Running. The resource entry must match the string value, not the identifier.
        /// </summary>
        internal const string NKO_Server_Not_Running_Title = "NKO_Server_NotRunning_Title";

        internal const string ViewTitle_TaskGuide = "ViewTitle_TaskGuide";
        internal const string ViewTitle_InstrumentExplorer = "ViewTitle_InstrumentExplorer";

        internal const string AboutBox_Title = "AboutBox_Title";
        internal const string AboutBox_Description = "AboutBox_Description";
        internal const string AboutInfo_MissingDLL = "AboutInfo_MissingDLL";
        internal const string AboutInfo_SecondaryInstall = "AboutInfo_SecondaryInstall";
        internal const string AboutInfo_PrimaryOverwritten = "AboutInfo_PrimaryOverwritten";
        internal const string AboutInfo_OperatingPrimary = "AboutInfo_OperatingPrimary";
        internal const string AboutInfo_OperatingSecondary = "AboutInfo_OperatingSecondary";

        internal const string InstallInfo_Version = "InstallInfo_Version";
        internal const string InstallInfo_AgtVisa32On64 = "InstallInfo_AgtVisa32On64";
        internal const string InstallInfo_AgtVisa32 = "InstallInfo_AgtVisa32";
        internal const string InstallInfo_OtherVisa = "InstallInfo_OtherVisa";
        internal const string InstallInfo_ACEPath = "InstallInfo_ACEPath";
        internal const string InstallInfo_IVIPath = "InstallInfo_IVIPath";
        internal const string InstallInfo_VisaPATH = "InstallInfo_VisaPATH";
        internal const string InstallInfo_RegPath = "InstallInfo_RegPath";
        internal const string InstallInfo_Unavailable = "InstallInfo_Unavailable";
        internal const string InstallInfo_Visa64Info = "InstallInfo_Visa64Info";


        internal const string Toolbar_Refresh = "Toolbar_Refresh";
        internal const string Toolbar_Undo = "Toolbar_Undo";
        internal const string Toolbar_ChangeProperties = "Toolbar_ChangeProperties";
        internal const string Toolbar_IIO = "Toolbar_IIO";
        internal const string Toolbar_AddInstrument = "Toolbar_AddInstrument";
        internal const string Toolbar_AddInterface = "Toolbar_AddInterface";
        internal const string Toolbar_EditAlias = "Toolbar_EditAlias";
        internal const string Toolbar_Delete = "Toolbar_Delete";
        internal const string Toolbar_UpdateDrivers = "Toolbar_UpdateDrivers";


        /// <summary>
        /// Keys ending in Template or Short are looked up like any other key here; filling in any
        /// placeholders in the returned text happens outside this class.
        /// </summary>
        internal const string Status_RebootRequired = "Status_RebootRequired";
        /// <summary>
        /// In these two keys the words after Status_ come in a different order than in the constant
        /// names, so the resource file must use the string values.
        /// </summary>
        internal const string Status_AgilentPrimaryVisa = "Status_AgilentVisaPrimary";
        internal const string Status_AgilentSecondaryVisa = "Status_AgilentVisaSecondary";
        internal const string Status_InstalledAsPrimaryVisa = "Status_InstalledAsPrimaryVisa";
        internal const string Status_InstalledAsPrimaryVisaButOverWritten = "Status_InstalledAsPrimaryVisaButOverWritten";
        internal const string Status_OtherVisaNotInstalled = "Status_OtherVisaNotInstalled";
        internal const string Status_OtherVisaNotInstalledOroverwritten = "Status_OtherVisaNotInstalledOroverwritten";
        internal const string Status_InstalledAsSecondaryOperatingAsPrimary = "Status_InstalledAsSecondaryOperatingAsPrimary";
        internal const string Status_InstalledAsSecondaryVisa = "Status_InstalledAsSecondaryVisa";
        internal const string Status_InstalledAsPrimaryVisaButVisa32Missing = "Status_InstalledAsPrimaryVisaButVisa32Missing";
        internal const string Status_InstalledAsSecondaryVisaButVisa32Missing = "Status_InstalledAsSecondaryVisaButVisa32Missing";
        internal const string Status_AgilentVisa = "Status_AgilentVisa";
        internal const string Status_Agt488_Disabled = "Status_Agt488_Disabled";
        internal const string Status_Visa32StatusTemplate = "Status_Visa32StatusTemplate";
        internal const string Status_NumberVisa64Providers = "Status_NumberVisa64Providers";
        internal const string Status_VisaStatusTemplate = "Status_VisaStatusTemplate";
        internal const string Status_VisaStatusTemplate32BitOnly = "Status_VisaStatusTemplate32BitOnly";
        internal const string Status_Visa64Template = "Status_Visa64Template";
        internal const string Status_Visa64TemplateSingle = "Status_Visa64TemplateSingle";
        internal const string Status_Visa32ShortTemplate = "Status_Visa32ShortTemplate";
        internal const string Status_Visa32PrimaryShort = "Status_Visa32PrimaryShort";
        internal const string Status_Visa32SecondaryShort = "Status_Visa32SecondaryShort";


        internal const string DialogTitle_ConnectionExpert = "DialogTitle_ConnectionExpert";
        internal const string DialogTitle_InstallInformation = "DialogTitle_InstallInformation";

        internal const string DialogMessage_FailedToShowProgrammingSamples = "DialogMessage_FailedToShowProgrammingSamples";
        internal const string DialogMessage_FailedToStartEventViewer = "DialogMessage_FailedToStartEventViewer";
        internal const string DialogMessage_FailedToShowChmHelpFile = "DialogMessage_FailedToShowChmHelpFile";
        internal const string DialogMessage_FailedToShowHtmHelpFile = "DialogMessage_FailedToShowHtmHelpFile";
        internal const string DialogMessage_FailedToShowPdfHelpFile = "DialogMessage_FailedToShowPdfHelpFile";
        internal const string DialogMessage_FailedToShowWebSite = "DialogMessage_FailedToShowWebSite";


        internal const string DocTitle_Agilent82350Guide = "DocTitle_Agilent82350Guide";
        internal const string DocTitle_Agilent82351Guide = "DocTitle_Agilent82351Guide";
        internal const string DocTitle_Agilent82357Guide = "DocTitle_Agilent82357Guide";
        internal const string DocTitle_ConnectivityGuide = "DocTitle_ConnectivityGuide";
        internal const string DocTitle_AgilentE5810Guide = "DocTitle_AgilentE5810Guide";
        internal const string DocTitle_AgilentE5805Guide = "DocTitle_AgilentE5805Guide";
        internal const string DocTitle_AgilentE5813Guide = "DocTitle_AgilentE5813Guide";
        internal const string DocTitle_GettingStartedGuide = "DocTitle_GettingStartedGuide";
        internal const string DocTitle_LXIEventTimingGuide = "DocTitle_LXIEventTimingGuide";
        internal const string DocTitle_IoLibrariesReadme = "DocTitle_IoLibrariesReadme";
        internal const string DocTitle_SiclGuide = "DocTitle_SiclGuide";
        internal const string DocTitle_SiclHelpFile = "DocTitle_SiclHelpFile";
        internal const string DocTitle_AceHelpFile = "DocTitle_AceHelpFile";
        internal const string DocTitle_Agt488HelpFile = "DocTitle_Agt488HelpFile";
        internal const string DocTitle_VisaComHelpFile = "DocTitle_VisaComHelpFile";
        internal const string DocTitle_VisaGuide = "DocTitle_VisaGuide";
        internal const string DocTitle_VisaHelpFile = "DocTitle_VisaHelpFile";
        internal const string DocTitle_InteractiveIOHelpFile = "DocTitle_InteractiveIOHelpFile";
        internal const string DocTitle_InteractiveLXIHelpFile = "DocTitle_InteractiveLXIHelpFile";
        internal const string DocTitle_IOMonitorHelpFile = "DocTitle_IOMonitorHelpFile";
        internal const string DocTitle_LXICAPIHelpFile = "DocTitle_LXICAPIHelpFile";
        internal const string DocTitle_LXIManagerHelpFile = "DocTitle_LXIManagerHelpFile";
        internal const string DocTitle_TroubleshootingHelpFile = "DocTitle_TroubleshootingHelpFile";

        internal const string MenuText_MessageViewer = "MenuText_MessageViewer";
        internal const string MenuText_Separator = "MenuText_Separator";
        internal const string MenuText_SendCommands = "MenuText_SendCommands";

        internal const string ProgressTitle_RefreshExternal = "ProgressTitle_RefreshExternal";
        internal const string ProgressDescription_Default = "ProgressDescription_Default";
        internal const string ProgressPhase_ApplicationStarting = "ProgressPhase_ApplicationStarting";


        internal const string WebsiteTitle_IoLibrariesSuite = "WebsiteTitle_IoLibrariesSuite";
        internal const string WebsiteTitle_IoLibrariesSupport = "WebsiteTitle_IoLibrariesSupport";
        internal const string WebsiteTitle_InstrumentDrivers = "WebsiteTitle_InstrumentDrivers";
        internal const string WebsiteTitle_AgilentDeveloperNetwork = "WebsiteTitle_AgilentDeveloperNetwork";
        internal const string WebsiteTitle_AgilentHomePage = "WebsiteTitle_AgilentHomePage";

        /// <summary>
        /// Unlike the option keys below them, these keys carry no group prefix, so searching the
        /// resource file by prefix will not find them.
        /// </summary>
        internal const string Agt488Enabled = "Agt488Enabled";
        internal const string Agt488Disabled = "Agt488Disabled";
        internal const string Agt488EnableFailure = "Agt488EnableFailure";
        internal const string Agt488DisableFailure = "Agt488DisableFailure";
        internal const string Ag488Options_UseAgilentOn = "Ag488Options_UseAgilentOn";
        internal const string Ag488Options_UseAgilentOn2 = "Ag488Options_UseAgilentOn2";
        internal const string Ag488Options_UseAgilentOff = "Ag488Options_UseAgilentOff";
        internal const string Ag488Options_UseAgilentOff2 = "Ag488Options_UseAgilentOff2";

        internal const string Agt488Discussion1 = "Agt488Discussion1";
        internal const string Agt488Discussion2 = "Agt488Discussion2";

        /// <summary>
        /// Shared manager for every lookup. It is null until InitResourceManager first runs and is
        /// never reset by this class afterwards, so later calls reuse one instance and its cached
        /// resource sets.
        /// </summary>
        private static System.Resources.ResourceManager s_rm = null;


        //Constructor Needs to be private as it is shared only
        private ResMgr()
        {
        }

        //We need a shared method to instantiate our resource manager class
        //and return the reference to it
        internal static ResourceManager ResourceManager
        {
            // Tests the field before calling InitResourceManager, so once the manager exists,
            // reads skip the lock entirely; InitResourceManager repeats the test under the lock.
            get
            {
                if (s_rm == null)
                    InitResourceManager();

                return s_rm;
            }
        }
        /// <summary>
        /// Double-checked creation. The outer null test avoids taking the lock once the manager
        /// exists. The inner test inside the lock stops two threads that both saw null from each
        /// building a manager and overwriting the field. The lock is taken on the ResMgr Type
        /// object.
        /// </summary>
        private static ResourceManager InitResourceManager()
        {
            if (s_rm == null)
            {
                Type thisType = typeof(ResMgr);
                lock (thisType)
                {
                    if (s_rm == null)
                    {
                        //Here we use the ResourceManager base class to create the Resource manager
                        string s = thisType.Namespace + ".Res"; 
                        // Resources are read from the assembly containing this class's module,
                        // which is the assembly this file is compiled into, so the table must be
                        // embedded there.
                        s_rm = new ResourceManager(s, thisType.Module.Assembly);                        
                    }
                }
            }
            return s_rm;
        }

        //Provide two overloaded getstring functions to get a resource or a culture specific resource
        internal static string GetString(string name)
        {
            // Repeats the lazy check from the property, so lookups work even if the property is
            // never read.
            if (s_rm == null) InitResourceManager();

            // Uses the calling thread's current UI culture. A key missing from every culture in
            // the fallback chain returns null, while a missing resource table throws
            // MissingManifestResourceException.
            return s_rm.GetString(name);
        }

        internal static string GetString(string name, System.Globalization.CultureInfo culture)
        {
            if (s_rm == null) InitResourceManager();

            // Searches the given culture first, then its parent cultures, then the neutral
            // resources. A null culture means the current UI culture.
            return s_rm.GetString(name, culture);
        }

        //Provides two overloaded GetObject functions to get a resource or a culture specific resource
        internal static object GetObject(string name)
        {
            if (s_rm == null) InitResourceManager();

            // Returns the stored entry unchanged, such as an image or a string. Use this for
            // non-string entries, since GetString throws InvalidOperationException when the value
            // found is not a string.
            return s_rm.GetObject(name);
        }

        internal static object GetObject(string name, CultureInfo culture)
        {
            if (s_rm == null) InitResourceManager();

            // Follows the same culture fallback as the culture-specific GetString, and returns
            // null for a key found in no culture along the chain.
            return s_rm.GetObject(name, culture);
        }

    }

}
