/*
 * Shows and edits the image list in FormPrefs.Images. The list box mirrors ImageURI, so its index
 * is the image's index, and it is refilled after every add or remove. While the first radio button
 * is checked, a local file can be picked with the browse button; otherwise a URL is typed into the
 * same text box. FormPrefs must be set before InitializeForm, which calls the base form first,
 * then sets the language texts and fills the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.SlideShow {
	/// <summary>
	/// Preferences of the slide show: the list of images, to which a local image file or an
	/// http image URL is added and from which the selected image is removed.
	/// </summary>
	public class MainPrefsForm : ComponentForm {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.ComponentModel.Container components = null;
		private SlideShowPrefs pcPrefs;
		public SlideShowPrefs FormPrefs {
			get {
				return pcPrefs;
			}
			set {
				pcPrefs = value;
			}
		}

		public MainPrefsForm() {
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
		/// Takes the texts of the current language and lists the images of FormPrefs.
		/// </summary>
		public override void InitializeForm() {
			base.InitializeForm();
			PrefsClass tempPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref tempPrefs);
			LanguageClass currentLanguage = new LanguageClass(tempPrefs.pnPrefs.Language);
			this.Title = currentLanguage.CurrentLanguage.ProgramItems.Components.SlideshowPrefs.Title;
			this.label1.Text = currentLanguage.CurrentLanguage.ProgramItems.Components.SlideshowPrefs.Heading1;
			this.radioButton1.Text = currentLanguage.CurrentLanguage.ProgramItems.Components.SlideshowPrefs.Radio1;
			this.radioButton2.Text = currentLanguage.CurrentLanguage.ProgramItems.Components.SlideshowPrefs.Radio2;
			this.button1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.Add;
			this.button2.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.Remove;
			this.button3.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.PrefsScreen.Browse;
			FillList();
		}

		private void FillList() {
			// Cleared first so that a refill after a change shows exactly the current ImageURI.
			listBox1.Items.Clear();
			try {
				foreach (string s in pcPrefs.Images.ImageURI) {
					listBox1.Items.Add(s);
				}
			}
			catch (NullReferenceException) {
				// No image array!
			}
		}

		#region "Windows Form Designer generated code"
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(10, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(284, 16);
			this.label1.TabIndex = 0;
			// 
			// listBox1
			// 
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.Location = new System.Drawing.Point(10, 60);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(284, 108);
			this.listBox1.TabIndex = 1;
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(10, 174);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(140, 20);
			this.radioButton1.TabIndex = 2;
			this.radioButton1.TabStop = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(154, 174);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(140, 20);
			this.radioButton2.TabIndex = 3;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(10, 198);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(204, 20);
			this.textBox1.TabIndex = 4;
			this.textBox1.Text = "";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(219, 197);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 22);
			this.button3.TabIndex = 5;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(138, 226);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 22);
			this.button1.TabIndex = 6;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(219, 226);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 22);
			this.button2.TabIndex = 7;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// MainPrefsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 290);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button2,
																		  this.button1,
																		  this.button3,
																		  this.textBox1,
																		  this.radioButton2,
																		  this.radioButton1,
																		  this.listBox1,
																		  this.label1});
			this.Name = "MainPrefsForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		#region "Events"

		/// <summary>
		/// Browsing is for a local file only; an http URL is typed in.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e) {
			// This also fires when radioButton2 is checked, since that unchecks radioButton1. The
			// first button starts checked, so Browse starts enabled.
			button3.Enabled = radioButton1.Checked;
		}

		private void button3_Click(object sender, System.EventArgs e) {
			// Choose a local image
			OpenFileDialog dlgOpen = new OpenFileDialog();
			// Only the listed image extensions are offered. The chosen path goes into the text box
			// and is added only when the Add button is pressed.
			dlgOpen.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png";
			if (dlgOpen.ShowDialog(this) == DialogResult.OK) {
				textBox1.Text = dlgOpen.FileName;
			}
		}

		private void button1_Click(object sender, System.EventArgs e) {
			// Add the image file or URL
			if (textBox1.Text.Length > 0) {
				// Whatever text is in the box is added, whichever radio button is checked; the box
				// is then cleared for the next entry.
				pcPrefs.Images.AddImage(textBox1.Text);
				textBox1.Text = "";
				FillList();
			}
		}

		private void button2_Click(object sender, System.EventArgs e) {
			// Remove the selected image
			if (listBox1.SelectedIndex != -1) {
				// The selected index is passed straight through, which holds because FillList adds
				// entries in ImageURI order.
				pcPrefs.Images.RemoveImage(listBox1.SelectedIndex);
				// After the refill no entry is selected, so Remove does nothing until an entry is
				// picked again.
				FillList();
			}
		}
		#endregion
	}
}
