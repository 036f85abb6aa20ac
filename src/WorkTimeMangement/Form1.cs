/*
 * Main window of a work timer. After Options.LoadData it lists Options.LstProjects, and picking a
 * project lists its sections. Start runs a one-second timer that adds to the chosen Section's
 * Time, and Stop saves Options.hxe to Options.WorkTimeDataPath. Hide moves the window to the tray
 * icon, and a double-click on the icon brings it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WorkTimeMangement.Libraries;
using GalbeNor.hXML;
using WorkTimeMangement.Properties;

namespace WorkTimeMangement
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Section being timed; it is null until one is picked and is reset whenever the project
		/// changes.
		/// </summary>
		private Section cSection;

		public Form1()
		{
			InitializeComponent();
			Options.LoadData();
			cbProjects.Items.AddRange(Options.LstProjects);

		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			if (cSection == null)
			{
				MessageBox.Show("Please choose a section before start!");
				return;
			}
			// Locking both lists keeps cSection fixed while the timer runs, which btnStop_Click
			// relies on.
			cbProjects.Enabled = false;
			cBSections.Enabled = false;
			timer1.Enabled = true;
			btnStart.Enabled = false;
			btnStop.Enabled = true;
			Icon = Resources.Edit;
			nIcon.Icon = Resources.Edit;
			LogClass.Write("Start timing, current section is " + cSection.Name + " of " + cSection.Parent.Name + ".");
			LogClass.Write("Time : " + cSection.Time.ToString());
			LogClass.Write("-------------------------------------------------");
		}

		private void cbProjects_SelectedValueChanged(object sender, EventArgs e)
		{
			cBSections.Items.Clear();
			cSection = null;
			cBSections.Items.AddRange(((Project)cbProjects.SelectedItem).Sections);
		}

		private void cBSections_SelectedValueChanged(object sender, EventArgs e)
		{
			lblTimeEslapse.Text = ((Section)cBSections.SelectedItem).Time.ToString();
			cSection = (Section)cBSections.SelectedItem;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			if (cSection != null)
			{
				// Time grows by one second per tick delivered, not by clock time.
				cSection.Time = cSection.Time + new TimeSpan(0, 0, 1);
				lblTimeEslapse.Text = cSection.Time.ToString();
			}
			else
				LogClass.Write("cSection is null??? WHY???");
		}

		/// <summary>
		/// cSection is not null here, because Stop is enabled only after Start passed its null
		/// check and the lists stay locked until now.
		/// </summary>
		private void btnStop_Click(object sender, EventArgs e)
		{
            LogClass.Write("-------------------------------------------------");
            LogClass.Write("Stop timing, current section is " + cSection.Name + " of " + cSection.Parent.Name + ".");
            LogClass.Write("Time : " + cSection.Time.ToString());
			timer1.Enabled = false;
			cBSections.Enabled = true;
			cbProjects.Enabled = true;
			btnStop.Enabled = false;
			btnStart.Enabled = true;
			cSection.SaveTime();
			hXML.SaveXMLFile(Options.hxe, Options.WorkTimeDataPath);
			nIcon.Icon = Resources.Burn_Folder;
			Icon = Resources.Burn_Folder;
		}

		public void ShowText(string text, Font font, System.Drawing.Color col)
		{
			// Draws the text into a 16x16 bitmap and gives the same new Icon to both the tray and
			// the window, after disposing the icons they held.
			Brush br = new SolidBrush(col);
			Bitmap bitmap = new Bitmap(16, 16);
			Graphics graphic = Graphics.FromImage(bitmap);
            graphic.DrawString(text, font, br, 0.0f, 0.0f);
			IntPtr Hicon = bitmap.GetHicon();
			Icon temp = Icon.FromHandle(Hicon);
			nIcon.Icon.Dispose();
			Icon.Dispose();
			nIcon.Icon = temp;
			this.Icon = temp;
			graphic.Dispose();
			br.Dispose();
			bitmap.Dispose();
		}

		private void btnHide_Click(object sender, EventArgs e)
		{
			nIcon.Visible = true;
			this.Hide();
		}

		private void nIcon_DoubleClick(object sender, EventArgs e)
		{
			nIcon.Visible = false;
			this.Show();
		}


	}
}
