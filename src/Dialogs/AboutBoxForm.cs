/*
 * Builds a fixed About dialog whose text parts are filled by the caller through write-only setters
 * before it is shown, while the picture control is exposed so the caller can load the image
 * itself.
 */
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	/// <summary>
	/// The About box: a picture, the installed version and the VISA information text.
	/// </summary>
	public class AboutBoxForm : Form
	{
		private PictureBox m_pictureBox = new PictureBox();
		private Label m_version = new Label();
		private TextBox m_aboutText = new TextBox();

		public AboutBoxForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(480, 260);
			m_pictureBox.SetBounds(12, 12, 120, 200);
			// Zoom scales any image to fit the 120 by 200 box while keeping its aspect ratio.
			m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			m_version.SetBounds(144, 12, 324, 20);
			m_aboutText.SetBounds(144, 40, 324, 172);
			m_aboutText.Multiline = true;
			m_aboutText.ReadOnly = true;
			m_aboutText.TabStop = false;
			m_aboutText.ScrollBars = ScrollBars.Vertical;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(393, 224, 75, 25);
			Controls.AddRange(new Control[] { m_pictureBox, m_version, m_aboutText, ok });
			AcceptButton = ok;
			// The same button serves Enter and Escape, so either key closes the dialog with
			// DialogResult.OK.
			CancelButton = ok;
		}
		public string AboutText
		{
			set { m_aboutText.Text = value; }
		}
		public PictureBox PictureBox
		{
			get { return m_pictureBox; }
		}
		public string VersionInfo
		{
			// The text is prefixed, so a value of "1.0" shows as "Version 1.0".
			set { m_version.Text = "Version " + value; }
		}
	}
}
