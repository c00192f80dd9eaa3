/*
 * Defines the string keys, default values and storage scopes for the application's settings, and
 * seeds a SettingsManager with those defaults. InitializeSettings is the entry point: it runs the
 * user-settings step and then the configuration step against the same manager. The user step
 * checks each key with FindSetting in its scope and calls AddSetting only when the key is absent.
 * Values already stored are therefore kept, and repeated calls add nothing new. Every default is a
 * string, including numbers and booleans, and every user setting here uses
 * SettingsScope.UserLevel.
 */
using Agilent.TMFramework.Connectivity.ApplicationUtilities;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Has only static members and constants; the public key names are the strings under which the
	/// defaults below are stored.
	/// </summary>
	internal sealed class SettingsConstants
	{
		/******************
		 * Initialize the Settings Manager
		 ******************/
		public static void InitializeSettings(SettingsManager settings)
		{
			InitializeUserSettings(settings);
			InitializeConfigSettings(settings);
		}

		private static void InitializeUserSettings(SettingsManager settings)
		{
			// The same find-then-add step repeats for each key. For example, if a user already has
			// Application.ApplicationWidth stored as 1024, FindSetting returns true and AddSetting
			// is skipped, so the 800 default is used only when no value exists.
			if (!settings.UserSettings.FindSetting(UserSetting_TaskGuideVisible, UserSetting_TaskGuideVisible_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_TaskGuideVisible, UserSetting_TaskGuideVisible_DefaultValue, UserSetting_TaskGuideVisible_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_ToolbarVisible, UserSetting_ToolbarVisible_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ToolbarVisible, UserSetting_ToolbarVisible_DefaultValue, UserSetting_ToolbarVisible_SettingsScope);
			}
			// X and Y are both looked up under the shared location scope constant, as width and
			// height are under the shared size scope, so changing one of those constants moves
			// both keys of its pair.
			if (!settings.UserSettings.FindSetting(UserSetting_ApplicationX, UserSetting_ApplicationLocation_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ApplicationX, UserSetting_ApplicationX_DefaultValue, UserSetting_ApplicationLocation_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_ApplicationY, UserSetting_ApplicationLocation_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ApplicationY, UserSetting_ApplicationY_DefaultValue, UserSetting_ApplicationLocation_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_ApplicationWidth, UserSetting_ApplicationSize_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ApplicationWidth, UserSetting_ApplicationWidth_DefaultValue, UserSetting_ApplicationSize_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_ApplicationHeight, UserSetting_ApplicationSize_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ApplicationHeight, UserSetting_ApplicationHeight_DefaultValue, UserSetting_ApplicationSize_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_GuidePanelWidth, UserSetting_GuidePanelSize_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_GuidePanelWidth, UserSetting_GuidePanelWidth_DefaultValue, UserSetting_GuidePanelSize_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_GuidePanelHeight, UserSetting_GuidePanelSize_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_GuidePanelHeight, UserSetting_GuidePanelHeight_DefaultValue, UserSetting_GuidePanelSize_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_MainPanelWidth, UserSetting_MainPanelSize_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_MainPanelWidth, UserSetting_MainPanelWidth_DefaultValue, UserSetting_MainPanelSize_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_MainPanelHeight, UserSetting_MainPanelSize_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_MainPanelHeight, UserSetting_MainPanelHeight_DefaultValue, UserSetting_MainPanelSize_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_ApplicationWindowState, UserSetting_ApplicationWindowState_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ApplicationWindowState, UserSetting_ApplicationWindowState_DefaultValue, UserSetting_ApplicationWindowState_SettingsScope);
			}
			if (!settings.UserSettings.FindSetting(UserSetting_ShowWelcomeWindow, UserSetting_ShowWelcomeWindow_SettingsScope))
			{
				settings.UserSettings.AddSetting(UserSetting_ShowWelcomeWindow, UserSetting_ShowWelcomeWindow_DefaultValue, UserSetting_ShowWelcomeWindow_SettingsScope);
			}
		}

		/// <summary>
		/// Has no statements, so InitializeSettings leaves configuration-level settings as the
		/// manager already holds them.
		/// </summary>
		private static void InitializeConfigSettings(SettingsManager settings)
		{
		}

		/*******************
		 * UserSettings - Settings specific to current user
		 ******************/
		// Task Guide Available
		public const string UserSetting_TaskGuideVisible = "Application.TaskGuideVisible";
		/// <summary>
		/// Boolean defaults are the lowercase string "true" rather than a bool, since every default
		/// constant in this class is a string.
		/// </summary>
		private const string UserSetting_TaskGuideVisible_DefaultValue = "true";
		private const SettingsScope UserSetting_TaskGuideVisible_SettingsScope = SettingsScope.UserLevel;
		// Toolbar
		public const string UserSetting_ToolbarVisible = "Application.ToolbarVisible";
		private const string UserSetting_ToolbarVisible_DefaultValue = "true";
		private const SettingsScope UserSetting_ToolbarVisible_SettingsScope = SettingsScope.UserLevel;

		// Application Location and Size
		public const string UserSetting_ApplicationX = "Application.ApplicationX";
		/// <summary>
		/// Location and size defaults are public, unlike the boolean and window-state defaults, so
		/// code outside this class can read them; the position defaults to 0,0.
		/// </summary>
		public const string UserSetting_ApplicationX_DefaultValue = "0";
		public const string UserSetting_ApplicationY = "Application.ApplicationY";
		public const string UserSetting_ApplicationY_DefaultValue = "0";
		private const SettingsScope UserSetting_ApplicationLocation_SettingsScope = SettingsScope.UserLevel;

		public const string UserSetting_ApplicationWidth = "Application.ApplicationWidth";
		/// <summary>
		/// Numeric defaults are decimal strings, giving an 800 by 600 window until a stored size
		/// replaces them.
		/// </summary>
		public const string UserSetting_ApplicationWidth_DefaultValue = "800";
		public const string UserSetting_ApplicationHeight = "Application.ApplicationHeight";
		public const string UserSetting_ApplicationHeight_DefaultValue = "600";
		private const SettingsScope UserSetting_ApplicationSize_SettingsScope = SettingsScope.UserLevel;

		// Tasking Panel width/height
		public const string UserSetting_GuidePanelWidth = "Application.GuidePanelWidth";
		/// <summary>
		/// The guide panel's default width of 200 plus the main panel's 587 gives 787, against the
		/// default window width of 800; both panel heights default to 503.
		/// </summary>
		public const string UserSetting_GuidePanelWidth_DefaultValue = "200";
		public const string UserSetting_GuidePanelHeight = "Application.GuidePanelHeight";
		public const string UserSetting_GuidePanelHeight_DefaultValue = "503";
		private const SettingsScope UserSetting_GuidePanelSize_SettingsScope = SettingsScope.UserLevel;

		// Main Panel width/height
		public const string UserSetting_MainPanelWidth = "Application.MainPanelWidth";
		public const string UserSetting_MainPanelWidth_DefaultValue = "587";
		public const string UserSetting_MainPanelHeight = "Application.MainPanelHeight";
		public const string UserSetting_MainPanelHeight_DefaultValue = "503";
		private const SettingsScope UserSetting_MainPanelSize_SettingsScope = SettingsScope.UserLevel;

		// Whether the application window is maximized, minimized, or normal.
		public const string UserSetting_ApplicationWindowState = "Application.ApplicationWindowState";
		/// <summary>
		/// Maximized and Normal are the only window-state strings named here. The default is an
		/// alias of Normal, so both resolve to the same text.
		/// </summary>
		public const string UserSetting_ApplicationWindowState_Maximized = "Maximized";
		public const string UserSetting_ApplicationWindowState_Normal = "Normal";
		private const string UserSetting_ApplicationWindowState_DefaultValue = UserSetting_ApplicationWindowState_Normal;
		private const SettingsScope UserSetting_ApplicationWindowState_SettingsScope = SettingsScope.UserLevel;

		// Used to track if we need to show the welcome window or not
		public const string UserSetting_ShowWelcomeWindow = "Application.ShowWelcomeWindow";
		/// <summary>
		/// Starts as "true", so the welcome-window setting is on for any user with no stored value.
		/// </summary>
		private const string UserSetting_ShowWelcomeWindow_DefaultValue = "true";
		private const SettingsScope UserSetting_ShowWelcomeWindow_SettingsScope = SettingsScope.UserLevel;

		/*******************
		 * Application Settings - Settings for this application
		 ******************/
		public const string ExampleConfigurationSetting = "ApplicationSupport.ExampleConfigurationSetting";
		public const string AutoStartApiService = "Application.AutoStartApiService";
	}
}
