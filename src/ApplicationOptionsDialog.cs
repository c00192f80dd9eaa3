/*
 * A modal options dialog reads VISA logging, default lock-wait, auto-discovery and
 * auto-configuration, PXI address format and 488 enable state into its controls, and writes them
 * back when OK is clicked. The services constructor stores the settings and help objects and loads
 * state, and Load reloads it after closing the remote client. OK applies the values and runs
 * Set488State, which renames GPIB DLLs in system32 and, on 64-bit, SysWow64, rolling back the
 * first rename when the second fails. It then raises UpdateIoEvent and closes and disposes the
 * form. A single failure dialog is created once per form, and its focus event is relayed to this
 * dialog's own subscribers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ServiceModel;

using Agilent.TMFramework;
using Agilent.TMFramework.IOTools.WinForms;
using Agilent.TMFramework.ApplicationBase.Datatypes;
using Agilent.TMFramework.ApplicationBase.WinForms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.ApplicationUtilities;

namespace Agilent.TMFramework.Connectivity
{
	public class ApplicationOptionsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// These indices follow the order in which InitializeComponent adds the pages: VISA, IO
		/// configuration, NIC. The 82357 page is fourth, so removing it leaves these three
		/// unchanged.
		/// </summary>
		const int VisaOptionsTabIndex = 0;
		const int ConfigurationOptionsTabIndex = 1;
		const int Agilent488TabIndex = 2;
		/// <summary>
		/// These name the boolean argument of GetSavedGpib32Status. Set488State passes False for
		/// the system32 status and True inside the SysWow64 branch.
		/// </summary>
		const bool SysWow64True = true;
		const bool SysWow64False = false;

		/// <summary>
		/// Raised through OnApplicationEvent. It carries UpdateIoEvent after OK and relays
		/// ReceiveFocusEvent from the failure dialog.
		/// </summary>
		public event ApplicationEventHandler SendApplicationEvent;

		private System.Windows.Forms.Button m_optionDlgOkButton;
		private System.Windows.Forms.Button m_optionDlgCancelButton;
		private SettingsManager m_settings;
		private HelpWrapper m_help;
		private ApplicationWindow m_applicationWindow;
		private FailedToEnableDisable488Dialog m_failedEnable488Dialog;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton m_pxiStandardFormatRadioButton;
		private System.Windows.Forms.RadioButton m_pxiLegacyFormatRadioButton;
		/// <summary>
		/// Counts double-clicks on the configuration picture box over the form's life. It is never
		/// reset.
		/// </summary>
		private int m_dumpTestDoubleClicks;

		private void OnApplicationEvent(ApplicationEventArgs e)
		{
			// The null check makes raising the event a no-op when there are no subscribers.
			if (SendApplicationEvent != null)
			{
				SendApplicationEvent(this, e);
			}
		}

		/// <summary>
		/// Subscribed to the failure dialog. Only ReceiveFocusEvent is forwarded, as new args with
		/// null data and this form as sender; every other event type is dropped.
		/// </summary>
		public void ReceiveApplicationEvent(object sender, ApplicationEventArgs e)
		{
			switch (e.EventType)
			{
				case ApplicationEventType.ReceiveFocusEvent:
					OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ReceiveFocusEvent, null));
					break;
			}
		}

		public ApplicationOptionsDialog()
		{
			// Builds the controls only. Settings, help and the failure dialog stay null, and the
			// OK, help and Load handlers all dereference them.
			InitializeComponent();
		}

		public ApplicationOptionsDialog(ApplicationServices services, ApplicationWindow mainWindow)
		{
			InitializeComponent();

			// The loop breaks right after Remove, because changing TabPages while the foreach
			// enumerator is still active would invalidate the enumerator.
			foreach (System.Windows.Forms.TabPage page in m_optionTabControl.TabPages)
			{
				if (page.Name == "m_82357TabPage")
				{
					m_optionTabControl.TabPages.Remove(page);
					break;
				}
			}


			m_settings = services.SettingsManager;
			m_help = services.HelpWrapper;
			m_applicationWindow = mainWindow;

			// State is loaded here and again in Load. InitializeOptionDialogState guards against
			// creating a second failure dialog.
			InitializeOptionDialogState();
		}

		private void m_optionDlgOkButton_Click(object sender, System.EventArgs e)
		{
			// If none of the three logging radio buttons is checked, this falls through to Off.
			if (m_loggingEViewerRadioButton.Checked)
			{
				VisaOption.Logging = LoggingValue.EventlogViewer;
			}
			else if (m_loggingDWindowRadioButton.Checked)
			{
				VisaOption.Logging = LoggingValue.DebuggingWindow;
			}
			else
			{
				VisaOption.Logging = LoggingValue.Off;
			}

			if (m_trueLockwaitRadioButton.Checked)
			{
				VisaOption.DefaultLockWait = true;
			}
			else
			{
				VisaOption.DefaultLockWait = false;
			}

			// Runs while the form is still open, because its failure dialogs are shown modally
			// with this form as owner.
			Set488State();
			
			// Booleans are stored as the strings "True" or "False" from bool.ToString, which
			// InitializeOptionDialogState reads back with Convert.ToBoolean.
			m_settings.UserSettings.SetValue("ApplicationUtilities.AutoDiscoveryEnabled", m_optionDlgAutoDiscoveryCheckBox.Checked.ToString(), SettingsScope.User);

			m_settings.UserSettings.SetValue("ApplicationUtilities.AutoConfigurationEnabled", m_optionDlgAutoConfigCheckBox.Checked.ToString(), SettingsScope.User);

			// The standard format is implied whenever the legacy button is unchecked.
			IoRegistry.IsLegacyPxiVisaAddressFormat = m_pxiLegacyFormatRadioButton.Checked;

			this.DialogResult = DialogResult.OK;

			// Raised only after every value above has been written, so a listener refreshing IO
			// sees the new settings.
			OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.UpdateIoEvent, null));

			// After this the form is disposed, so it cannot be shown again.
			DestroyDialog();
		}

		/// <summary>
		/// Shared by OK and Cancel. Close runs first, then the relay handler is detached from the
		/// failure dialog, then Dispose also disposes that dialog through the Dispose override.
		/// </summary>
		private void DestroyDialog()
		{
			this.Close();
			m_failedEnable488Dialog.SendApplicationEvent -= new ApplicationEventHandler(this.ReceiveApplicationEvent);
			Dispose();
		}

		private void m_optionDlgCancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			DestroyDialog();
		}

		private void m_optionDlgHelpButton_Click(object sender, System.EventArgs e)
		{
			string helpKeyword = HelpConstants.ApplicationOptionsDialogHelpLink;

			m_help.ShowHelp(this, HelpNavigator.KeywordIndex, helpKeyword);
		}

		private void ApplicationOptionsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			string helpKeyword = HelpConstants.ApplicationOptionsDialogHelpLink;

			m_help.ShowHelp(this, HelpNavigator.KeywordIndex, helpKeyword);

			// Marking the event handled stops it from bubbling up to the parent control.
			hlpevent.Handled = true;
		}

		private void ApplicationOptionsDialog_KeyDown(object sender, KeyEventArgs e)
		{
			// Mono raises HelpRequested on the focused control only, so F1 is taken here.
			if (e.KeyCode == Keys.F1)
			{
				// Point.Empty is used because an F1 key press has no mouse position. KeyPreview,
				// set in InitializeComponent, lets the form see the key before the focused control
				// does.
				ApplicationOptionsDialog_HelpRequested(this, new HelpEventArgs(Point.Empty));
				e.Handled = true;
			}
		}

		private void ApplicationOptionsDialog_Load(object sender, System.EventArgs e)
		{
			// The remote client is closed before the controls are refreshed from settings and
			// registry.
			IORemoteClient.RemoteClientClose();

			InitializeOptionDialogState();
		}

		private void m_agt488InfoLinkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string helpKeyword = "enable488";

			m_help.ShowHelp(this, HelpNavigator.KeywordIndex, helpKeyword);
		}

		private void m_configOptionsPictureBox1_DoubleClick(object sender, System.EventArgs e)
		{
			// The first double-click is only counted. From the second onward an
			// ApplicationException is thrown out of the handler; for example, a count of 1 does
			// nothing and a count of 2 throws.
			m_dumpTestDoubleClicks++;
			if (m_dumpTestDoubleClicks >= 2)
			{
				throw new System.ApplicationException("Intentionally generated error report. This is a test feature.");
			}
		}

		private void InitializeOptionDialogState()
		{
			string autoDiscoveryStrValue = m_settings.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");
			string autocConfigStrValue = m_settings.UserSettings.GetValue("ApplicationUtilities.AutoConfigurationEnabled");
			// Convert.ToBoolean returns false for a null string, accepts "True" or "False"
			// case-insensitively, and throws FormatException for any other text.
			bool autoDiscoveryEnable = Convert.ToBoolean(autoDiscoveryStrValue);
			bool autoConfigEnable = Convert.ToBoolean(autocConfigStrValue);
	
			m_optionDlgAutoDiscoveryCheckBox.Checked = autoDiscoveryEnable;
			m_optionDlgAutoConfigCheckBox.Checked = autoConfigEnable;

			if (VisaOption.DefaultLockWait)
			{
				// Checking one radio button clears its sibling in the same group box, so one
				// assignment per group is enough.
				m_trueLockwaitRadioButton.Checked = true;
			}
			else
			{
				m_falseLockwaitRadioButton.Checked = true;
			}

			if (VisaOption.Logging == LoggingValue.DebuggingWindow)
			{
				m_loggingDWindowRadioButton.Checked = true;
			}
			else if (VisaOption.Logging == LoggingValue.EventlogViewer)
			{
				m_loggingEViewerRadioButton.Checked = true;
			}
			else
			{
				m_loggingOffRadioButton.Checked = true;
			}

			bool agilent488Enabled = IocUtility.Agilent488EnableState;

			// The two resource strings are joined with a blank line between them.
			m_nicStatusLabel2.Text = ResMgr.GetString("Agt488Discussion1") + "\n\n" + ResMgr.GetString("Agt488Discussion2");

			if (agilent488Enabled)
			{
				m_useNicCheckBox.Checked = true;
			}
			else
			{
				m_useNicCheckBox.Checked = false;
			}

			// One failure dialog serves the dialog's life, though the state is loaded twice.
			if (m_failedEnable488Dialog == null)
			{
				m_failedEnable488Dialog = new FailedToEnableDisable488Dialog(m_help);
				m_failedEnable488Dialog.SendApplicationEvent += new ApplicationEventHandler(this.ReceiveApplicationEvent);
			}

			// Both buttons are set explicitly, so the result does not depend on the designer
			// default, which checks Legacy.
			m_pxiLegacyFormatRadioButton.Checked = IoRegistry.IsLegacyPxiVisaAddressFormat;
			m_pxiStandardFormatRadioButton.Checked = !IoRegistry.IsLegacyPxiVisaAddressFormat;
		}

		/// <summary>
		/// The checkbox selects the enable or disable path, and each path branches on the GPIB-32
		/// DLL company name: empty, non-Agilent, or Agilent. On 64-bit, SysWow64 is handled only
		/// after system32 has ended in the requested state. A SysWow64 failure renames system32
		/// back and restores its saved status. The final state is written to
		/// IocUtility.Agilent488EnableState.
		/// </summary>
		private void Set488State()
		{
			bool enableStateOn;
			int oldGpib32Status;
			bool rename64DllOn;

			if (m_useNicCheckBox.Checked)	//USER IS ENABLING THE 488 DRIVER
			{
				// Starts false, and only the success branches set it true, so a failed rename
				// leaves 488 recorded as disabled.
				enableStateOn = false;
				// Captured before any rename so that a later rollback can restore it.
				oldGpib32Status = IocUtility.GetSavedGpib32Status(SysWow64False);

				if (IocUtility.GpibDash32CompanyName == string.Empty)	//WE HAVE NO 488 DRIVERS IN THE SYSTEM.
				{
					if (IocUtility.RenameGpib32Dll(IocUtility.EnableGpib32Name))
					{
						IoRegistry.Gpib32Status = (int)Gpib32Status.AgtEnableName;
						enableStateOn = true;
					}
					else	// Interpretation of rename failed, raise dialog to user to run diagnosis tool.
					{
						try
						{
							m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Agt488EnableFailure");
							m_failedEnable488Dialog.ShowDialog(this);
						}
						catch(Exception ex)
						{
							IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
						}	
					}
				}
				else if (IocUtility.GpibDash32CompanyName.IndexOf(ServConstants.AgilentCompanyName) == -1)	//THE 488 DRIVER IS NOT AN AGILENT DRIVER
				{
					if (IocUtility.RenameGpib32Dll(IocUtility.EnableGpib32Name))
					{
						IoRegistry.Gpib32Status = (int)Gpib32Status.AgtEnableNameForExternalDriver;
						enableStateOn = true;
					}
					else	// Interpretation of rename failed, raise dialog to user to run diagnosis tool.
					{
						try
						{
							m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Agt488EnableFailure");
							m_failedEnable488Dialog.ShowDialog(this);
						}
						catch(Exception ex)
						{
							IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
						}	
					}
				}
				else  //THE DRIVER IS AN AGILENT DRIVER AND IT IS TIME TO LEAVE
				{
					// No rename is needed here. An empty original company name selects
					// AgtEnableName; any other value selects AgtEnableNameForExternalDriver.
					if (IocUtility.GpibDash32OrigCompanyName == string.Empty)
					{
						IoRegistry.Gpib32Status = (int)Gpib32Status.AgtEnableName;
					}
					else
					{
						IoRegistry.Gpib32Status = (int)Gpib32Status.AgtEnableNameForExternalDriver;
					}
					enableStateOn = true;	// ALREADY ENABLED
				}

				////////////////////////////////////////////////////////////////////////
				// 64BIT
				////////////////////////////////////////////////////////////////////////
				if (IocUtility.IsRunning64Bit)
				{
					// SysWow64 is touched only when the system32 step ended enabled.
					if (enableStateOn)
					{
						rename64DllOn = false;
						if (IocUtility.GpibDash32SysWow64CompanyName == string.Empty) //WE HAVE NO 488 DRIVERS IN THE SYSTEM.
						{
							if(IocUtility.RenameGpib32SysWow64Dll(IocUtility.EnableGpib32Name))
							{
								IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.AgtEnableName;
								rename64DllOn = true;
							}
							else	// Interpretation of rename failed, raise dialog to user to run diagnosis tool. Rollback system32.
							{
								// This rollback restores the status but leaves enableStateOn true.
								// The combine at the end still yields false, because rename64DllOn
								// stays false.
								if (IocUtility.RenameGpib32Dll(IocUtility.DisableGpib32Name))
								{
									IoRegistry.Gpib32Status = oldGpib32Status;
								}
								try
								{
									m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Agt488EnableFailure");
									m_failedEnable488Dialog.ShowDialog(this);
								}
								catch(Exception ex)
								{
									IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
								}	
							}
						}
						else if (IocUtility.GpibDash32SysWow64CompanyName.IndexOf(ServConstants.AgilentCompanyName) == -1)	//THE 488 DRIVER IS NOT AN AGILENT DRIVER
						{
							if (IocUtility.RenameGpib32SysWow64Dll(IocUtility.EnableGpib32Name))
							{
								IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.AgtEnableNameForExternalDriver;
								rename64DllOn = true;
							}
							else	// Interpretation of rename failed, raise dialog to user to run diagnosis tool. Rollback system32.
							{
								// Rollback renames system32 back to the disable name and restores
								// the saved status.
								if (IocUtility.RenameGpib32Dll(IocUtility.DisableGpib32Name))
								{
									enableStateOn = false;
									IoRegistry.Gpib32Status = oldGpib32Status;
								}
								else
								{
									IoLog.Message("RenameGpib32SysWow64Dll enable failed, system32 directory rollback failed.", "");
								}
								try
								{
									m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Agt488EnableFailure");
									m_failedEnable488Dialog.ShowDialog(this);
								}
								catch(Exception ex)
								{
									IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
								}	
							}
						}
						else	//THE DRIVER IS AN AGILENT DRIVER AND IT IS TIME TO LEAVE
						{
							if (IocUtility.GpibDash32OrigSysWow64CompanyName == string.Empty)
							{
								IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.AgtEnableName;
							}
							else
							{
								IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.AgtEnableNameForExternalDriver;
							}
							rename64DllOn = true;	// ALREADY ENABLED
						}
						// This equals enableStateOn && rename64DllOn. For example, true and false
						// gives false, and true and true gives true.
						enableStateOn = enableStateOn ? rename64DllOn : false;
					}
				}
				// Written on every enable path, including 32-bit systems that skip the SysWow64
				// block.
				IocUtility.Agilent488EnableState = enableStateOn;
			}

			else  // User is disabling the 488 driver
			{
				// This value goes straight into Agilent488EnableState, so false means disabled. It
				// becomes true only when a failed rename leaves the driver enabled.
				bool disableStateOn = false;
				oldGpib32Status = IocUtility.GetSavedGpib32Status(SysWow64False);
				// With a non-Agilent driver nothing is renamed and the status is left as is, so
				// disableStateOn stays false.
				if (IocUtility.GpibDash32CompanyName != string.Empty)	//WE HAVE A 488 DRIVERS IN THE SYSTEM.
				{
					if (IocUtility.GpibDash32CompanyName.IndexOf(ServConstants.AgilentCompanyName) != -1)	//THE 488 DRIVER IS AN AGILENT DRIVER
					{
						// A saved AgtEnableName maps to AgtDisableName; any other saved value maps
						// to ExtDisableName. The status is written before the rename and restored
						// if the rename fails.
						if (oldGpib32Status == (int)Gpib32Status.AgtEnableName)
						{
							IoRegistry.Gpib32Status = (int)Gpib32Status.AgtDisableName;
						}
						else
						{
							IoRegistry.Gpib32Status = (int)Gpib32Status.ExtDisableName;
						}

						if (IocUtility.RenameGpib32Dll(IocUtility.DisableGpib32Name))
						{
							disableStateOn = false;
						}
						else	// Interpretation of rename failed, raise dialog to user to run diagnosis tool.
						{
							IoRegistry.Gpib32Status = oldGpib32Status;
							disableStateOn = true;
							try
							{
								m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Agt488DisableFailure");
								m_failedEnable488Dialog.ShowDialog(this);
							}
							catch(Exception ex)
							{
								IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
							}	
						}

					}
				}
				else	
				{
					// With no driver present, only the disabled status is recorded.
					IoRegistry.Gpib32Status = (int)Gpib32Status.AgtDisableName;
					disableStateOn = false;
				}

				////////////////////////////////////////////////////////////////////////
				// 64BIT
				////////////////////////////////////////////////////////////////////////
				if (IocUtility.IsRunning64Bit)
				{
					// SysWow64 is touched only when the system32 step ended disabled.
					if (!disableStateOn)
					{
						bool disable64StateOn = false;
						if (IocUtility.GpibDash32SysWow64CompanyName != string.Empty)	//WE HAVE A 488 DRIVERS IN THE SYSTEM.
						{
							if (IocUtility.GpibDash32SysWow64CompanyName.IndexOf(ServConstants.AgilentCompanyName) != -1)	//THE 488 DRIVER IS AN AGILENT DRIVER
							{
								// Read with SysWow64True, separately from the system32 status read
								// earlier.
								int oldGpib32StatusSyswow64 = IocUtility.GetSavedGpib32Status(SysWow64True);
								if (oldGpib32StatusSyswow64 == (int)Gpib32Status.AgtEnableName)
								{
									IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.AgtDisableName;
								}
								else
								{
									IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.ExtDisableName;
								}

								if (IocUtility.RenameGpib32SysWow64Dll(IocUtility.DisableGpib32Name))
								{
									disable64StateOn = false;
								}
								else	// Interpretation of rename failed, raise dialog to user to run diagnosis tool. Rollback system32.
								{
									IoRegistry.Gpib32StatusSysWow64 = oldGpib32StatusSyswow64;
									disable64StateOn = true;
									// Rollback renames system32 back to the enable name. When that
									// succeeds, disableStateOn becomes true, so 488 stays recorded
									// as enabled.
									if (IocUtility.RenameGpib32Dll(IocUtility.EnableGpib32Name))
									{
										disableStateOn = true;
										IoRegistry.Gpib32Status = oldGpib32Status;
									}
									else
									{
										IoLog.Message("RenameGpib32SysWow64Dll disable failed, system32 directory rollback failed.", "");
									}
									try
									{
										m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Agt488DisableFailure");
										m_failedEnable488Dialog.ShowDialog(this);
									}
									catch(Exception ex)
									{
										IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
									}	
								}

							}
						}
						else	
						{
							IoRegistry.Gpib32StatusSysWow64 = (int)Gpib32Status.AgtDisableName;
							disable64StateOn = false;
						}
						// Traces: SysWow64 rename succeeded gives false and false, so false.
						// Rollback succeeded gives true and true, so true. Rollback failed gives
						// false, so false.
						disableStateOn = disableStateOn ? disable64StateOn : false;
					}
				}
				IocUtility.Agilent488EnableState = disableStateOn;
			}
		}


		public void ShowVisaOptionsTab()
		{
			this.m_optionTabControl.SelectedIndex = VisaOptionsTabIndex;
		}

		public void ShowConfigurationOptionsTab()
		{
			this.m_optionTabControl.SelectedIndex = ConfigurationOptionsTabIndex;
		}

		/// <summary>
		/// Index 2 selects the NIC page.
		/// </summary>
		public void Show488Tab()
		{
			this.m_optionTabControl.SelectedIndex = Agilent488TabIndex;
		}
		
		private System.Windows.Forms.TabPage m_ioConfigTabPage;
		private System.Windows.Forms.TabPage m_agilentVISATabPage;
		private System.Windows.Forms.TabControl m_optionTabControl;
		private System.Windows.Forms.RadioButton m_loggingOffRadioButton;
		private System.Windows.Forms.RadioButton m_loggingEViewerRadioButton;
		private System.Windows.Forms.RadioButton m_loggingDWindowRadioButton;
		private System.Windows.Forms.ToolTip m_toolTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_optionDlgHelpButton;
		private System.Windows.Forms.GroupBox m_defaultLockwaitGrpBox;
		private System.Windows.Forms.GroupBox m_visaLoggingGrpBox;
		private System.Windows.Forms.RadioButton m_trueLockwaitRadioButton;
		private System.Windows.Forms.RadioButton m_falseLockwaitRadioButton;
		private System.Windows.Forms.CheckBox m_optionDlgAutoConfigCheckBox;
		private System.Windows.Forms.CheckBox m_optionDlgAutoDiscoveryCheckBox;
		private System.Windows.Forms.GroupBox m_configSettingGrpBox;
		private System.Windows.Forms.TabPage m_nicTabPage;
		private System.Windows.Forms.CheckBox m_useNicCheckBox;
		private System.Windows.Forms.GroupBox m_nicStatusGroupBox;
		private System.Windows.Forms.TabPage m_82357TabPage;
		private System.Windows.Forms.GroupBox m_82357GroupBox;
		private System.Windows.Forms.RadioButton m_82357AlwaysRadioButton;
		private System.Windows.Forms.RadioButton m_82357NewRadioButton;
		private System.Windows.Forms.RadioButton m_82357NeverRadioButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox m_configOptionsPictureBox1;
		private System.Windows.Forms.PictureBox m_agt488EnablePictureBox;
		private System.Windows.Forms.Label m_nicStatusLabel2;
		private System.Windows.Forms.LinkLabel m_agt488InfoLinkLabel2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container m_components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the tooltip created in InitializeComponent.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The failure dialog is owned by this form and is disposed along with it.
			if (disposing && m_failedEnable488Dialog != null)
			{
				m_failedEnable488Dialog.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationOptionsDialog));
            this.m_optionDlgOkButton = new System.Windows.Forms.Button();
            this.m_optionDlgCancelButton = new System.Windows.Forms.Button();
            this.m_optionTabControl = new System.Windows.Forms.TabControl();
            this.m_agilentVISATabPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_pxiStandardFormatRadioButton = new System.Windows.Forms.RadioButton();
            this.m_pxiLegacyFormatRadioButton = new System.Windows.Forms.RadioButton();
            this.m_visaLoggingGrpBox = new System.Windows.Forms.GroupBox();
            this.m_loggingDWindowRadioButton = new System.Windows.Forms.RadioButton();
            this.m_loggingEViewerRadioButton = new System.Windows.Forms.RadioButton();
            this.m_loggingOffRadioButton = new System.Windows.Forms.RadioButton();
            this.m_defaultLockwaitGrpBox = new System.Windows.Forms.GroupBox();
            this.m_trueLockwaitRadioButton = new System.Windows.Forms.RadioButton();
            this.m_falseLockwaitRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ioConfigTabPage = new System.Windows.Forms.TabPage();
            this.m_configSettingGrpBox = new System.Windows.Forms.GroupBox();
            this.m_configOptionsPictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_optionDlgAutoDiscoveryCheckBox = new System.Windows.Forms.CheckBox();
            this.m_optionDlgAutoConfigCheckBox = new System.Windows.Forms.CheckBox();
            this.m_nicTabPage = new System.Windows.Forms.TabPage();
            this.m_nicStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.m_agt488InfoLinkLabel2 = new System.Windows.Forms.LinkLabel();
            this.m_nicStatusLabel2 = new System.Windows.Forms.Label();
            this.m_agt488EnablePictureBox = new System.Windows.Forms.PictureBox();
            this.m_useNicCheckBox = new System.Windows.Forms.CheckBox();
            this.m_82357TabPage = new System.Windows.Forms.TabPage();
            this.m_82357GroupBox = new System.Windows.Forms.GroupBox();
            this.m_82357NeverRadioButton = new System.Windows.Forms.RadioButton();
            this.m_82357NewRadioButton = new System.Windows.Forms.RadioButton();
            this.m_82357AlwaysRadioButton = new System.Windows.Forms.RadioButton();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_optionDlgHelpButton = new System.Windows.Forms.Button();
            this.m_optionTabControl.SuspendLayout();
            this.m_agilentVISATabPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_visaLoggingGrpBox.SuspendLayout();
            this.m_defaultLockwaitGrpBox.SuspendLayout();
            this.m_ioConfigTabPage.SuspendLayout();
            this.m_configSettingGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_configOptionsPictureBox1)).BeginInit();
            this.m_nicTabPage.SuspendLayout();
            this.m_nicStatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_agt488EnablePictureBox)).BeginInit();
            this.m_82357TabPage.SuspendLayout();
            this.m_82357GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_optionDlgOkButton
            // 
            resources.ApplyResources(this.m_optionDlgOkButton, "m_optionDlgOkButton");
            this.m_optionDlgOkButton.Name = "m_optionDlgOkButton";
            this.m_optionDlgOkButton.Click += new System.EventHandler(this.m_optionDlgOkButton_Click);
            // 
            // m_optionDlgCancelButton
            // 
            resources.ApplyResources(this.m_optionDlgCancelButton, "m_optionDlgCancelButton");
            this.m_optionDlgCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_optionDlgCancelButton.Name = "m_optionDlgCancelButton";
            this.m_optionDlgCancelButton.Click += new System.EventHandler(this.m_optionDlgCancelButton_Click);
            // 
            // m_optionTabControl
            // 
            this.m_optionTabControl.Controls.Add(this.m_agilentVISATabPage);
            this.m_optionTabControl.Controls.Add(this.m_ioConfigTabPage);
            this.m_optionTabControl.Controls.Add(this.m_nicTabPage);
            this.m_optionTabControl.Controls.Add(this.m_82357TabPage);
            resources.ApplyResources(this.m_optionTabControl, "m_optionTabControl");
            this.m_optionTabControl.Name = "m_optionTabControl";
            this.m_optionTabControl.SelectedIndex = 0;
            // 
            // m_agilentVISATabPage
            // 
            this.m_agilentVISATabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_agilentVISATabPage.Controls.Add(this.groupBox1);
            this.m_agilentVISATabPage.Controls.Add(this.m_visaLoggingGrpBox);
            this.m_agilentVISATabPage.Controls.Add(this.m_defaultLockwaitGrpBox);
            resources.ApplyResources(this.m_agilentVISATabPage, "m_agilentVISATabPage");
            this.m_agilentVISATabPage.Name = "m_agilentVISATabPage";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Controls.Add(this.m_pxiStandardFormatRadioButton);
            this.groupBox1.Controls.Add(this.m_pxiLegacyFormatRadioButton);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_pxiStandardFormatRadioButton
            // 
            resources.ApplyResources(this.m_pxiStandardFormatRadioButton, "m_pxiStandardFormatRadioButton");
            this.m_pxiStandardFormatRadioButton.Name = "m_pxiStandardFormatRadioButton";
            this.m_toolTip.SetToolTip(this.m_pxiStandardFormatRadioButton, resources.GetString("m_pxiStandardFormatRadioButton.ToolTip"));
            // 
            // m_pxiLegacyFormatRadioButton
            // 
            resources.ApplyResources(this.m_pxiLegacyFormatRadioButton, "m_pxiLegacyFormatRadioButton");
            this.m_pxiLegacyFormatRadioButton.Checked = true;
            this.m_pxiLegacyFormatRadioButton.Name = "m_pxiLegacyFormatRadioButton";
            this.m_pxiLegacyFormatRadioButton.TabStop = true;
            this.m_toolTip.SetToolTip(this.m_pxiLegacyFormatRadioButton, resources.GetString("m_pxiLegacyFormatRadioButton.ToolTip"));
            // 
            // m_visaLoggingGrpBox
            // 
            resources.ApplyResources(this.m_visaLoggingGrpBox, "m_visaLoggingGrpBox");
            this.m_visaLoggingGrpBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_visaLoggingGrpBox.Controls.Add(this.m_loggingDWindowRadioButton);
            this.m_visaLoggingGrpBox.Controls.Add(this.m_loggingEViewerRadioButton);
            this.m_visaLoggingGrpBox.Controls.Add(this.m_loggingOffRadioButton);
            this.m_visaLoggingGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaLoggingGrpBox.Name = "m_visaLoggingGrpBox";
            this.m_visaLoggingGrpBox.TabStop = false;
            // 
            // m_loggingDWindowRadioButton
            // 
            resources.ApplyResources(this.m_loggingDWindowRadioButton, "m_loggingDWindowRadioButton");
            this.m_loggingDWindowRadioButton.Name = "m_loggingDWindowRadioButton";
            this.m_toolTip.SetToolTip(this.m_loggingDWindowRadioButton, resources.GetString("m_loggingDWindowRadioButton.ToolTip"));
            // 
            // m_loggingEViewerRadioButton
            // 
            resources.ApplyResources(this.m_loggingEViewerRadioButton, "m_loggingEViewerRadioButton");
            this.m_loggingEViewerRadioButton.Name = "m_loggingEViewerRadioButton";
            this.m_toolTip.SetToolTip(this.m_loggingEViewerRadioButton, resources.GetString("m_loggingEViewerRadioButton.ToolTip"));
            // 
            // m_loggingOffRadioButton
            // 
            resources.ApplyResources(this.m_loggingOffRadioButton, "m_loggingOffRadioButton");
            this.m_loggingOffRadioButton.Checked = true;
            this.m_loggingOffRadioButton.Name = "m_loggingOffRadioButton";
            this.m_loggingOffRadioButton.TabStop = true;
            this.m_toolTip.SetToolTip(this.m_loggingOffRadioButton, resources.GetString("m_loggingOffRadioButton.ToolTip"));
            // 
            // m_defaultLockwaitGrpBox
            // 
            resources.ApplyResources(this.m_defaultLockwaitGrpBox, "m_defaultLockwaitGrpBox");
            this.m_defaultLockwaitGrpBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_defaultLockwaitGrpBox.Controls.Add(this.m_trueLockwaitRadioButton);
            this.m_defaultLockwaitGrpBox.Controls.Add(this.m_falseLockwaitRadioButton);
            this.m_defaultLockwaitGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_defaultLockwaitGrpBox.Name = "m_defaultLockwaitGrpBox";
            this.m_defaultLockwaitGrpBox.TabStop = false;
            // 
            // m_trueLockwaitRadioButton
            // 
            resources.ApplyResources(this.m_trueLockwaitRadioButton, "m_trueLockwaitRadioButton");
            this.m_trueLockwaitRadioButton.Name = "m_trueLockwaitRadioButton";
            this.m_toolTip.SetToolTip(this.m_trueLockwaitRadioButton, resources.GetString("m_trueLockwaitRadioButton.ToolTip"));
            // 
            // m_falseLockwaitRadioButton
            // 
            resources.ApplyResources(this.m_falseLockwaitRadioButton, "m_falseLockwaitRadioButton");
            this.m_falseLockwaitRadioButton.Checked = true;
            this.m_falseLockwaitRadioButton.Name = "m_falseLockwaitRadioButton";
            this.m_falseLockwaitRadioButton.TabStop = true;
            this.m_toolTip.SetToolTip(this.m_falseLockwaitRadioButton, resources.GetString("m_falseLockwaitRadioButton.ToolTip"));
            // 
            // m_ioConfigTabPage
            // 
            this.m_ioConfigTabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_ioConfigTabPage.Controls.Add(this.m_configSettingGrpBox);
            resources.ApplyResources(this.m_ioConfigTabPage, "m_ioConfigTabPage");
            this.m_ioConfigTabPage.Name = "m_ioConfigTabPage";
            // 
            // m_configSettingGrpBox
            // 
            resources.ApplyResources(this.m_configSettingGrpBox, "m_configSettingGrpBox");
            this.m_configSettingGrpBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_configSettingGrpBox.Controls.Add(this.m_configOptionsPictureBox1);
            this.m_configSettingGrpBox.Controls.Add(this.label1);
            this.m_configSettingGrpBox.Controls.Add(this.m_optionDlgAutoDiscoveryCheckBox);
            this.m_configSettingGrpBox.Controls.Add(this.m_optionDlgAutoConfigCheckBox);
            this.m_configSettingGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_configSettingGrpBox.Name = "m_configSettingGrpBox";
            this.m_configSettingGrpBox.TabStop = false;
            // 
            // m_configOptionsPictureBox1
            // 
            resources.ApplyResources(this.m_configOptionsPictureBox1, "m_configOptionsPictureBox1");
            this.m_configOptionsPictureBox1.Name = "m_configOptionsPictureBox1";
            this.m_configOptionsPictureBox1.TabStop = false;
            this.m_configOptionsPictureBox1.DoubleClick += new System.EventHandler(this.m_configOptionsPictureBox1_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_optionDlgAutoDiscoveryCheckBox
            // 
            resources.ApplyResources(this.m_optionDlgAutoDiscoveryCheckBox, "m_optionDlgAutoDiscoveryCheckBox");
            this.m_optionDlgAutoDiscoveryCheckBox.Checked = true;
            this.m_optionDlgAutoDiscoveryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_optionDlgAutoDiscoveryCheckBox.Name = "m_optionDlgAutoDiscoveryCheckBox";
            this.m_toolTip.SetToolTip(this.m_optionDlgAutoDiscoveryCheckBox, resources.GetString("m_optionDlgAutoDiscoveryCheckBox.ToolTip"));
            // 
            // m_optionDlgAutoConfigCheckBox
            // 
            resources.ApplyResources(this.m_optionDlgAutoConfigCheckBox, "m_optionDlgAutoConfigCheckBox");
            this.m_optionDlgAutoConfigCheckBox.Checked = true;
            this.m_optionDlgAutoConfigCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_optionDlgAutoConfigCheckBox.Name = "m_optionDlgAutoConfigCheckBox";
            this.m_toolTip.SetToolTip(this.m_optionDlgAutoConfigCheckBox, resources.GetString("m_optionDlgAutoConfigCheckBox.ToolTip"));
            // 
            // m_nicTabPage
            // 
            this.m_nicTabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_nicTabPage.Controls.Add(this.m_nicStatusGroupBox);
            resources.ApplyResources(this.m_nicTabPage, "m_nicTabPage");
            this.m_nicTabPage.Name = "m_nicTabPage";
            // 
            // m_nicStatusGroupBox
            // 
            resources.ApplyResources(this.m_nicStatusGroupBox, "m_nicStatusGroupBox");
            this.m_nicStatusGroupBox.Controls.Add(this.m_agt488InfoLinkLabel2);
            this.m_nicStatusGroupBox.Controls.Add(this.m_nicStatusLabel2);
            this.m_nicStatusGroupBox.Controls.Add(this.m_agt488EnablePictureBox);
            this.m_nicStatusGroupBox.Controls.Add(this.m_useNicCheckBox);
            this.m_nicStatusGroupBox.Name = "m_nicStatusGroupBox";
            this.m_nicStatusGroupBox.TabStop = false;
            // 
            // m_agt488InfoLinkLabel2
            // 
            resources.ApplyResources(this.m_agt488InfoLinkLabel2, "m_agt488InfoLinkLabel2");
            this.m_agt488InfoLinkLabel2.Name = "m_agt488InfoLinkLabel2";
            this.m_agt488InfoLinkLabel2.TabStop = true;
            this.m_agt488InfoLinkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_agt488InfoLinkLabel2_LinkClicked);
            // 
            // m_nicStatusLabel2
            // 
            resources.ApplyResources(this.m_nicStatusLabel2, "m_nicStatusLabel2");
            this.m_nicStatusLabel2.Name = "m_nicStatusLabel2";
            // 
            // m_agt488EnablePictureBox
            // 
            resources.ApplyResources(this.m_agt488EnablePictureBox, "m_agt488EnablePictureBox");
            this.m_agt488EnablePictureBox.Name = "m_agt488EnablePictureBox";
            this.m_agt488EnablePictureBox.TabStop = false;
            // 
            // m_useNicCheckBox
            // 
            resources.ApplyResources(this.m_useNicCheckBox, "m_useNicCheckBox");
            this.m_useNicCheckBox.Name = "m_useNicCheckBox";
            this.m_toolTip.SetToolTip(this.m_useNicCheckBox, resources.GetString("m_useNicCheckBox.ToolTip"));
            // 
            // m_82357TabPage
            // 
            this.m_82357TabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_82357TabPage.Controls.Add(this.m_82357GroupBox);
            resources.ApplyResources(this.m_82357TabPage, "m_82357TabPage");
            this.m_82357TabPage.Name = "m_82357TabPage";
            // 
            // m_82357GroupBox
            // 
            resources.ApplyResources(this.m_82357GroupBox, "m_82357GroupBox");
            this.m_82357GroupBox.Controls.Add(this.m_82357NeverRadioButton);
            this.m_82357GroupBox.Controls.Add(this.m_82357NewRadioButton);
            this.m_82357GroupBox.Controls.Add(this.m_82357AlwaysRadioButton);
            this.m_82357GroupBox.Name = "m_82357GroupBox";
            this.m_82357GroupBox.TabStop = false;
            // 
            // m_82357NeverRadioButton
            // 
            resources.ApplyResources(this.m_82357NeverRadioButton, "m_82357NeverRadioButton");
            this.m_82357NeverRadioButton.Name = "m_82357NeverRadioButton";
            this.m_toolTip.SetToolTip(this.m_82357NeverRadioButton, resources.GetString("m_82357NeverRadioButton.ToolTip"));
            // 
            // m_82357NewRadioButton
            // 
            resources.ApplyResources(this.m_82357NewRadioButton, "m_82357NewRadioButton");
            this.m_82357NewRadioButton.Name = "m_82357NewRadioButton";
            this.m_toolTip.SetToolTip(this.m_82357NewRadioButton, resources.GetString("m_82357NewRadioButton.ToolTip"));
            // 
            // m_82357AlwaysRadioButton
            // 
            resources.ApplyResources(this.m_82357AlwaysRadioButton, "m_82357AlwaysRadioButton");
            this.m_82357AlwaysRadioButton.Name = "m_82357AlwaysRadioButton";
            this.m_toolTip.SetToolTip(this.m_82357AlwaysRadioButton, resources.GetString("m_82357AlwaysRadioButton.ToolTip"));
            // 
            // m_optionDlgHelpButton
            // 
            resources.ApplyResources(this.m_optionDlgHelpButton, "m_optionDlgHelpButton");
            this.m_optionDlgHelpButton.Name = "m_optionDlgHelpButton";
            this.m_optionDlgHelpButton.Click += new System.EventHandler(this.m_optionDlgHelpButton_Click);
            // 
            // ApplicationOptionsDialog
            // 
            this.AcceptButton = this.m_optionDlgOkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_optionDlgCancelButton;
            this.Controls.Add(this.m_optionDlgHelpButton);
            this.Controls.Add(this.m_optionTabControl);
            this.Controls.Add(this.m_optionDlgCancelButton);
            this.Controls.Add(this.m_optionDlgOkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationOptionsDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ApplicationOptionsDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApplicationOptionsDialog_HelpRequested);
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplicationOptionsDialog_KeyDown);
            this.m_optionTabControl.ResumeLayout(false);
            this.m_agilentVISATabPage.ResumeLayout(false);
            this.m_agilentVISATabPage.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_visaLoggingGrpBox.ResumeLayout(false);
            this.m_visaLoggingGrpBox.PerformLayout();
            this.m_defaultLockwaitGrpBox.ResumeLayout(false);
            this.m_defaultLockwaitGrpBox.PerformLayout();
            this.m_ioConfigTabPage.ResumeLayout(false);
            this.m_ioConfigTabPage.PerformLayout();
            this.m_configSettingGrpBox.ResumeLayout(false);
            this.m_configSettingGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_configOptionsPictureBox1)).EndInit();
            this.m_nicTabPage.ResumeLayout(false);
            this.m_nicTabPage.PerformLayout();
            this.m_nicStatusGroupBox.ResumeLayout(false);
            this.m_nicStatusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_agt488EnablePictureBox)).EndInit();
            this.m_82357TabPage.ResumeLayout(false);
            this.m_82357TabPage.PerformLayout();
            this.m_82357GroupBox.ResumeLayout(false);
            this.m_82357GroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

	}
}
