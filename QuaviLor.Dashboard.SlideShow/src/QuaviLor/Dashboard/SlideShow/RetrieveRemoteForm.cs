using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;

using QuaviLor.Core;

namespace QuaviLor.Dashboard.SlideShow {
	/// <summary>
	/// Form that's displayed right after the "Choose Images" dialog is closed and 
	/// before the screensaver resumes to indicate that what remote images (if any)
	/// are downloading.
	/// </summary>
	/// <remarks>
	/// Since the images don't necessarily have to be remote, this form is necessary.  An
	/// effect, we're kind of trading the negligable delay that this form generates for the 
	/// convenience of slide show being able to just do a 
	/// <see cref="System.Drawing.Bitmap.Bitmap(string)">new Bitmap("image")</see>
	/// command without having to check whether the image is remote every time (it happens less
	/// often this way).
	/// </remarks>
	public class RetrieveRemoteForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		private SlideShowPrefs pcPrefs;
		public SlideShowPrefs FormPrefs {
			get {
				return pcPrefs;
			}
			set {
				pcPrefs = value;
			}
		}
		public RetrieveRemoteForm() {
			InitializeComponent();
		}
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region "Windows Form Designer generated code"
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(272, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Codename: Dashboard is now downloading remote images that you may have specified. "
				+ "This may take a few moments.";
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// RetrieveRemoteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 54);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RetrieveRemoteForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Retrieving Images...";
			this.Load += new System.EventHandler(this.RetrieveRemoteForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#region "Events"

		private void RetrieveRemoteForm_Load(object sender, System.EventArgs e) {
			// Start the timer
			timer1.Enabled = true;
		}

		/// <summary>
		/// Disabling the timer first makes this run once per showing. Load only starts a 1000 ms
		/// timer, so the form is painted before the blocking downloads begin on the UI thread.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e) {
			// Check if the user denotes a remote image
			timer1.Enabled = false;
			try {
				foreach (string s in this.pcPrefs.Images.ImageURI) {
					if (s.IndexOf("http://") != -1) {
						// Do our own browser caching
						string sFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dashboard\ComponentPrefs\SlideShow\" + URI.GetRemoteFileName(s);
						// A cached copy that already exists is never fetched again here.
						// Refreshing it is left to the slideshow's periodic timer.
						if (System.IO.File.Exists(sFile) == false) {
							// Download the file
							WebClient wClient = new WebClient();
							try {
								// A failed download drops the URI from the image list, so the
								// slideshow won't look for a cache file that was never written.
								wClient.DownloadFile(s,sFile);
							} catch (WebException){
								if (pcPrefs != null) {
									pcPrefs.Images.RemoveImage(s);
								}
							}
							wClient.Dispose();
						}
					}
				}
			} catch (NullReferenceException) {
				if (pcPrefs != null) {
					this.Close();
					return;
				}
			}
			this.Close();
		}
		#endregion
	}
}
