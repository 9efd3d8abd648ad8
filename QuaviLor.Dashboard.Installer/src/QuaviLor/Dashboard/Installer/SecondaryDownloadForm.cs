/*
 * Fetches each entry of DownloadList from its remote address to its local path with WebClient,
 * shows progress, then closes itself. The Load handler reads the saved language, sets the texts
 * and the progress range, and starts a timer. The first tick does all downloads on the UI thread,
 * one after another. DownloadList must be filled before the form is shown, since Load reads its
 * count.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;
using QuaviLor.Core;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Downloads the files of a component when downloader.dll could not be used. Each
	/// SecondaryDownloadFile in DownloadList is fetched to its local file, then the form closes.
	/// </summary>
	public class SecondaryDownloadForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		private LanguageClass currentLanguage;

		/// <summary>
		/// The files to download (SecondaryDownloadFile).
		/// </summary>
		public ArrayList DownloadList = new ArrayList();

		public SecondaryDownloadForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Dashboard is downloading the files of the component.";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(336, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Please wait while they are downloaded.";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(336, 16);
			this.label3.TabIndex = 2;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 96);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(336, 16);
			this.progressBar1.TabIndex = 3;
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SecondaryDownloadForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 122);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.progressBar1,
																		  this.label3,
																		  this.label2,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SecondaryDownloadForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Downloading...";
			this.Load += new System.EventHandler(this.SecondaryDownloadForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SecondaryDownloadForm_Load(object sender, System.EventArgs e)
		{
			PrefsClass pcPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcPrefs);
			currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);

			this.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.SecondaryDownloadScreen.Title;
			label1.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.SecondaryDownloadScreen.Label1;
			label2.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.SecondaryDownloadScreen.Label2;
			// One step per file: with three files the bar runs 1, 2, 3 and ends full.
			progressBar1.Maximum = DownloadList.Count;

			// The form is painted before the downloads block the UI thread.
			timer1.Enabled = true;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Turned off first because the message box below runs its own message loop, and a
			// running timer could start the whole loop again from there.
			timer1.Enabled = false;
			WebClient wClient = new WebClient();
			foreach (SecondaryDownloadFile file in DownloadList)
			{
				label3.Text = URI.GetRemoteFileName(file.strRemoteFile);
				// The UI thread is busy with the downloads, so the label is repainted by hand
				// before each file starts.
				label3.Refresh();
				try
				{
					wClient.DownloadFile(file.strRemoteFile, file.strLocalFile);
				}
				catch (WebException)
				{
					MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentDownloadError,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.DownloadError,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				// A failed file still advances the bar and the loop goes on with the next file, so
				// the bar always ends at Maximum.
				progressBar1.Value++;
			}
			this.Close();
		}
	}
}
