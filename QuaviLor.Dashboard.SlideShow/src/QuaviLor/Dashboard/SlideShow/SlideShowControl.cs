using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Runtime;
using Microsoft.Win32;

using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using QuaviLor.Core;

namespace QuaviLor.Dashboard.SlideShow {
	/// <summary>
	/// Slideshow Component allows the user to chose images that they would like to have "slide" by on the 
	/// Dashboard Component interface.
	/// </summary>
	public class SlideShowControl : ComponentControl {
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Drawing.Bitmap bmpCurrent;
		/// <summary>
		/// Index of the next image to show, not the one on screen. It starts at 1 because
		/// InitializeControl displays image 0 directly.
		/// </summary>
		private int nCurrentImage = 1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The preferences container for the Slideshow control
		/// </summary>
		private SlideShowPrefs pcPrefs = new SlideShowPrefs();

		public SlideShowControl() {
			// This call is required by the Windows.Forms Designer.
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

		/// <summary>
		/// Overrides Initialize Control
		/// </summary>
		public override void InitializeControl() {
			// Run the method in the class we inherit from
			base.InitializeControl();			

			// Check that the ComponentPrefs forlder exists... 
			if (System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dashboard\ComponentPrefs\SlideShow") == false) {
				// If not MAKE IT
				System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dashboard\ComponentPrefs\SlideShow");
			}
			// Set a temporary file path name to be able to search for the existance of our preferences.
			string sTemp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// The prefs file sits one folder above the image cache. If it is missing, FirstRunCode
			// runs and writes it before Deserialize reads it.
			sTemp = sTemp + @"\Dashboard\ComponentPrefs\Slide Show.xml";
			
			// Do the first run check
			if (File.Exists(sTemp) == false) {
				// Branch to the first run code
				FirstRunCode();
			}
			// Load the preferences

			SlideShowSerializer.Deserialize(ref pcPrefs);

			// Check for remote images and sometimes download them...
			RetrieveRemoteImages();

			// Select the first image.
			try {
				// Remote entries are never read from the web here, only from the copy
				// RetrieveRemoteImages left in the cache folder.
				if (this.pcPrefs.Images.ImageURI[0].IndexOf("http://") == -1) {
					this.bmpCurrent = new Bitmap(this.pcPrefs.Images.ImageURI[0].Replace('\\', Path.DirectorySeparatorChar));
				}
				else {
					// Use the cached version of the file
					this.bmpCurrent = new Bitmap((Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dashboard\ComponentPrefs\SlideShow\" + URI.GetRemoteFileName(this.pcPrefs.Images.ImageURI[0])).Replace('\\', Path.DirectorySeparatorChar));
				}
				this.pictureBox1.Image = bmpCurrent;
			}
			catch (NullReferenceException){
				// No image array!
			}
			catch (IndexOutOfRangeException){
				// No image array!
			}
			catch (ArgumentException){
				// ImageURI[0] is not a valid path - ignore it
			}
			// Size the control
			if (this.Closed == false) {
				this.Height = 192;
				this.ComponentResize();
			}
			else {
				this.LastHeight = 192;
			}
			// Start the Timer
			timer1.Enabled = true;
		}

		/// <summary>
		/// Overrides Show Preferences
		/// </summary>
		public override void ShowPreferences() {
			// Pause auto hide and the slide show
			this.HaltAutoHide();
			// Stopped so the slideshow doesn't advance while the modal preferences dialog is open.
			timer1.Stop();
			
			MainPrefsForm tempForm = new MainPrefsForm();
			tempForm.FormPrefs = this.pcPrefs;
			tempForm.Top = this.Top;
			tempForm.Title = "Slideshow Preferences";
			if (this.mainPrefs.pnPrefs.strSide == "Right") {
				tempForm.Left = this.Parent.Location.X - tempForm.Width;
			}
			else {
				tempForm.Left = 156;
			}
			// Shifts the dialog down by its height minus the control's. For example, Top 100,
			// dialog 300, control 192 gives Top 208.
			if (tempForm.Top < Parent.Top) {
				// Move to bottom of control
				tempForm.Top = tempForm.Top + tempForm.Height;
				tempForm.Top -= Height;
			}
			// Sets Top to the control's Top - dialog height + control height, so the dialog's
			// bottom lines up with the control's bottom.
			if (tempForm.Bottom > this.Parent.Bottom) {
				// Move to the top of the control
				tempForm.Top -= tempForm.Height;
				tempForm.Top += Height;
			}
			tempForm.InitializeForm();
			tempForm.ShowDialog(this);
			// Serialize any changes made
			this.pcPrefs = tempForm.FormPrefs;
			SlideShowSerializer.Serialize(ref pcPrefs);

			// Check for remote images and sometimes download them...
			RetrieveRemoteImages();
			
			// Display the first image and restart our timer
			nCurrentImage = 0;
			// With the index reset to 0, this tick shows image 0 and leaves the index at 1.
			// Restarting the timer afterwards gives that image a full interval.
			timer1_Tick(null, null);
			timer1.Start();
			this.ResumeAutoHide();
		}

		/// <summary>
		/// Overrides Suspend Component
		/// </summary>
		public override void SuspendComponent() {
			base.SuspendComponent();
			this.timer1.Stop();
			// Here you would deselect or stop your timers.  This may be called to suspend
			// CPU intensive activity due to other computing needs.  All our example
			// does is stop the timer that rotates background images.
		}
		
		/// <summary>
		/// Overrides Resume Component
		/// </summary>
		public override void ResumeComponent() {
			base.ResumeComponent();
			// Here you would rebegin your timers or resume your activity.
			// Our example just restarts the background slide show.
			nCurrentImage = 0;
			// Opens the modal download form on every resume.
			this.RetrieveRemoteImages();
			// Unload the previous image (which will be the same as the last we loaded).
			try {
				// ReRegisterForFinalize throws ArgumentNullException when no bitmap is loaded yet.
				// The catch covers that case.
				GC.ReRegisterForFinalize(this.bmpCurrent);
				this.bmpCurrent.Dispose();
				bmpCurrent = null;
				GC.Collect();
			}
			catch (ObjectDisposedException){}
			catch (ArgumentNullException){}
			// Load up the first image
			timer1_Tick(null, null);
			timer1.Start();
		}
		#region "Windows Form Designer generated code"
		/// <summary>
		/// timer1 rotates slides every 20000 ms (20 s). timer2 refreshes remote copies every 300000
		/// ms (5 min) and is enabled from construction.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SlideShowControl));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 24);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(144, 120);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			// 
			// timer1
			// 
			this.timer1.Interval = 20000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Enabled = true;
			this.timer2.Interval = 300000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox2.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(24, 152);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 24);
			this.pictureBox2.TabIndex = 4;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox3.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(104, 152);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(32, 24);
			this.pictureBox3.TabIndex = 5;
			this.pictureBox3.TabStop = false;
			this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
			// 
			// SlideShowControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureBox3,
																		  this.pictureBox2,
																		  this.pictureBox1});
			this.Name = "SlideShowControl";
			this.Size = new System.Drawing.Size(156, 184);
			this.ResumeLayout(false);

		}
		#endregion
		#region "Programmer-defined Code"
		/// <summary>
		/// Writes the prefs XML (SlideShowPrefs/Images/ImageURI) listing the pictures folder's
		/// images, grouped by type: bmp, gif, jpg, jpeg, png.
		/// </summary>
		private void FirstRunCode() {
			string[] sImagesBMP = null;
			string[] sImagesGIF = null;
			string[] sImagesJPG = null;
			string[] sImagesJPEG = null;
			string[] sImagesPNG = null;
			
			XmlTextWriter MyWriter = new XmlTextWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dashboard\ComponentPrefs\Slide Show.xml", System.Text.Encoding.UTF8);
			MyWriter.Formatting = System.Xml.Formatting.Indented;
			MyWriter.WriteStartDocument();
			MyWriter.WriteStartElement("SlideShowPrefs");
		
			// ImageControlPrefs
			MyWriter.WriteStartElement("Images");

			string strTemp = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\My Pictures";
			// If there is no My Pictures folder under Personal, the user is asked to pick a folder
			// instead.
			if (Directory.Exists(strTemp) == false) {
				Utility.BrowseForFolder.BrowseForFolderClass objBrowseFD =
					new Utility.BrowseForFolder.BrowseForFolderClass();
				strTemp = objBrowseFD.BrowseForFolder("Choose a directory of images to display");
			}
			// A cancelled chooser gives "": no folder is listed and the null arrays write no images.
			if (strTemp != "") {
				sImagesBMP = Directory.GetFiles(strTemp, "*.bmp");
				sImagesGIF = Directory.GetFiles(strTemp, "*.gif");
				sImagesJPG = Directory.GetFiles(strTemp, "*.jpg");
				sImagesJPEG = Directory.GetFiles(strTemp, "*.jpeg");
				sImagesPNG = Directory.GetFiles(strTemp, "*.png");
			}
			try {
				foreach (string sResult in sImagesBMP) {
					MyWriter.WriteStartElement("ImageURI");
					MyWriter.WriteString(sResult);
					MyWriter.WriteEndElement();
				}
				
			}
			catch (System.NullReferenceException) {}
			try {
				foreach (string sResult in sImagesGIF) {
					MyWriter.WriteStartElement("ImageURI");
					MyWriter.WriteString(sResult);
					MyWriter.WriteEndElement();
				}
				
			}
			catch (System.NullReferenceException) {}
			try {
				foreach (string sResult in sImagesJPG) {
					MyWriter.WriteStartElement("ImageURI");
					MyWriter.WriteString(sResult);
					MyWriter.WriteEndElement();
				}
				
			}
			catch (System.NullReferenceException) {}
			try {
				foreach (string sResult in sImagesJPEG) {
					MyWriter.WriteStartElement("ImageURI");
					MyWriter.WriteString(sResult);
					MyWriter.WriteEndElement();
				}
				
			}
			catch (System.NullReferenceException) {}
			try {
				foreach (string sResult in sImagesPNG) {
					MyWriter.WriteStartElement("ImageURI");
					MyWriter.WriteString(sResult);
					MyWriter.WriteEndElement();
				}
				
			}
			catch (System.NullReferenceException) {}
			MyWriter.WriteEndElement();
			MyWriter.WriteEndElement();
			MyWriter.Close();
		}
		/// <summary>
		/// Blocks until the modal form finishes. Only remote images with no cached copy are
		/// downloaded.
		/// </summary>
		private void RetrieveRemoteImages() {
			RetrieveRemoteForm objNetworkForm = new RetrieveRemoteForm();
			objNetworkForm.FormPrefs = this.pcPrefs;
			objNetworkForm.ShowDialog(this);
		}
		#endregion

		#region "Events"

		/// <summary>
		/// The picture box is cleared before the bitmap is disposed, so it is never left holding a
		/// disposed image.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e) {
			// Drop the current image
			this.pictureBox1.Image = null;
			try {
				GC.ReRegisterForFinalize(this.bmpCurrent);
				this.bmpCurrent.Dispose();
				bmpCurrent = null;
				GC.Collect();
			}
			catch (ArgumentNullException){
				// Probably the first time it's been run
			}
			catch (ArgumentException){
				// Been run alot!
			}
			try {
				// Move onto the next image
				if (nCurrentImage >= this.pcPrefs.Images.ImageURI.Length) {
					nCurrentImage = 0;
				}
				// Going back from index 0 arrives here as -1. With 5 images, -1 + 5 = 4, the last
				// one.
				if (nCurrentImage < 0) {
					// Wrap around to the end of the list
					nCurrentImage += this.pcPrefs.Images.ImageURI.Length;
				}
				if (this.pcPrefs.Images.ImageURI[nCurrentImage].IndexOf("http://") == -1) {
					// Use the registered local path for this image; a deleted or unreadable file
					// leaves bmpCurrent null, as a missing cache file does below.
					try {
						this.bmpCurrent = new Bitmap(this.pcPrefs.Images.ImageURI[nCurrentImage].Replace('\\', Path.DirectorySeparatorChar));
					}
					catch (ArgumentException){}
				}
				else {
					// Work with the cached file 
					string sFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
						+ @"\Dashboard\ComponentPrefs\SlideShow\" + URI.GetRemoteFileName(this.pcPrefs.Images.ImageURI[nCurrentImage]);
					// A missing or unreadable cache file leaves bmpCurrent null. The picture box
					// goes blank, but the index still advances.
					try {
						this.bmpCurrent = new Bitmap(sFile.Replace('\\', Path.DirectorySeparatorChar));
					}
					catch (ArgumentNullException){}
					catch (ArgumentException){}
					catch (FileNotFoundException) {}
				}
				this.pictureBox1.Image = this.bmpCurrent;
				// Records the displayed index for the double-click handler, since nCurrentImage
				// already points one past it.
				this.pictureBox1.Tag = nCurrentImage;
				nCurrentImage ++;
			}
			catch (NullReferenceException){
				// No image array!
			}
			catch (System.IndexOutOfRangeException){
				// No image array!
			}
		}

		/// <summary>
		/// Opens the file with its associated program. Remote images open their cached copy, not
		/// the URL.
		/// </summary>
		private void pictureBox1_DoubleClick(object sender, System.EventArgs e) {
			// An empty list or an image that could not be read leaves the box empty: nothing to
			// open.
			if (pictureBox1.Image == null)
				return;
			// Just executing this without checking for the extension since it is variable
			if (this.pcPrefs.Images.ImageURI[Convert.ToInt32(pictureBox1.Tag)].IndexOf("http://") == -1) {
				Process proc = new Process();
				proc.StartInfo = new ProcessStartInfo(this.pcPrefs.Images.ImageURI[Convert.ToInt32(pictureBox1.Tag)]);
				proc.Start();
			}
			else {
				string sFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dashboard\ComponentPrefs\SlideShow\";
				sFile += URI.GetRemoteFileName(this.pcPrefs.Images.ImageURI[Convert.ToInt32(pictureBox1.Tag)]);
				Process proc = new Process();
				proc.StartInfo = new ProcessStartInfo(sFile);
				proc.Start();
			}
		}
		
		/// <summary>
		/// Downloads every remote image again, overwriting its cached copy, synchronously on the UI
		/// thread. Failures are ignored and the entry stays in the list, unlike in
		/// RetrieveRemoteForm.
		/// </summary>
		private void timer2_Tick(object sender, System.EventArgs e) {
			// Periodically re-download remote images
			WebClient wClient = new WebClient();
			try 
			{
				for (int i=0;i<this.pcPrefs.Images.ImageURI.Length;i++) {
					try {
						if (this.pcPrefs.Images.ImageURI[i].IndexOf("http://") != -1) {
							// Do our own browser caching
							string sFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
							sFile = sFile + @"\Dashboard\ComponentPrefs\SlideShow\" + URI.GetRemoteFileName(this.pcPrefs.Images.ImageURI[i]);
							// Download the file
							try {
								wClient.DownloadFile(this.pcPrefs.Images.ImageURI[i],sFile);
							}
							catch (WebException){
							}
						}
					}
					catch (NullReferenceException){}
				}
			}
			catch (NullReferenceException){}
			wClient.Dispose();
		}

		private void pictureBox3_Click(object sender, System.EventArgs e) {
			// Show the previous image
			nCurrentImage = nCurrentImage - 2;
			timer1_Tick(null, null);
		}

		/// <summary>
		/// Advances immediately without restarting timer1, so the next automatic change keeps the
		/// timer's existing schedule.
		/// </summary>
		private void pictureBox2_Click(object sender, System.EventArgs e) {
			// Show the next image
			timer1_Tick(null, null);
		}
		#endregion
	}
}
