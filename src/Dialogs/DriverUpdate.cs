/*
 * Lets the user type an instrument model and lists the matching drivers from a text catalog. Each
 * change of the model text rereads the whole catalog and refills the list, so
 * InitialInstrumentModel, which sets that text, fills the list before the dialog is shown.
 * FindDrivers is static and can be used without the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs.DriverUpdate
{
	public interface IDriverUpdateDialog
	{
		void InitialInstrumentModel(string model);
		DialogResult ShowDialog();
	}

	/// <summary>
	/// Lists the drivers the driver catalog offers for an instrument model. The catalog is the
	/// file that the config setting DriverUpdate.CatalogFile names: one driver a line,
	/// "model | driver | version"; lines starting with # are comments.
	/// </summary>
	public class DriverUpdateDialog : Form, IDriverUpdateDialog
	{
		public const string CatalogFileSetting = "DriverUpdate.CatalogFile";
		private string m_catalogFile;
		private TextBox m_model = new TextBox();
		private ListBox m_drivers = new ListBox();

		public DriverUpdateDialog(ApplicationServices services)
		{
			// The catalog path is resolved once here, so a later change to the setting does not
			// reach a dialog that already exists.
			m_catalogFile = IoPaths.InInstallFolder(services.SettingsManager.ConfigSettings.GetValue(CatalogFileSetting));
			Text = "Update Drivers";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(420, 250);
			Label modelLabel = new Label();
			modelLabel.Text = "Instrument model:";
			modelLabel.SetBounds(12, 15, 110, 20);
			m_model.SetBounds(128, 12, 280, 20);
			// Fires on every keystroke, and each time the catalog file is read again.
			m_model.TextChanged += delegate { FillDrivers(); };
			Label driversLabel = new Label();
			driversLabel.Text = "Drivers available for this model:";
			driversLabel.SetBounds(12, 44, 396, 20);
			m_drivers.SetBounds(12, 66, 396, 140);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(252, 214, 75, 25);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(333, 214, 75, 25);
			Controls.AddRange(new Control[] { modelLabel, m_model, driversLabel, m_drivers, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}
		public void InitialInstrumentModel(string model)
		{
			m_model.Text = model;
		}
		private void FillDrivers()
		{
			// Cleared before the read so that when the catalog is missing or unreadable the list
			// stays empty and only the log records the failure.
			m_drivers.Items.Clear();
			try
			{
				m_drivers.Items.AddRange(FindDrivers(m_catalogFile, m_model.Text).ToArray());
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "DriverUpdateDialog.FillDrivers");
			}
		}
		/// <summary>
		/// The catalog's drivers for the model (compared without case), as "driver version".
		/// </summary>
		public static List<string> FindDrivers(string catalogFile, string model)
		{
			List<string> drivers = new List<string>();
			foreach (string line in File.ReadAllLines(catalogFile))
			{
				string[] fields = line.Split('|');
				// A comment line, a blank line or a line with fewer than three fields is skipped;
				// fields past the third are ignored.
				if (line.TrimStart().StartsWith("#") || fields.Length < 3) continue;
				// For example, the line "34401A | IviDmm | 2.1" and the model " 34401a " match
				// after trimming and case folding, which adds "IviDmm 2.1".
				if (string.Equals(fields[0].Trim(), model.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					drivers.Add(fields[1].Trim() + " " + fields[2].Trim());
				}
			}
			// The list is empty when no line matches.
			return drivers;
		}
	}
}
