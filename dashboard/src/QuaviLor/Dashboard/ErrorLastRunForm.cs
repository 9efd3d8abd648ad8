/*
 * Asks how to start after the previous run did not close cleanly. On load, the form reads the
 * saved preferences and fills every caption from that language's BadStartScreen strings. Clicking
 * OK records the checked option in StartupType and closes the form, and the caller reads
 * StartupType afterwards.
 */
using System;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Asked when the last run did not close: StartupType 0 loads normally, 1 loads with every
	/// component suspended, 2 quits.
	/// </summary>
	public class ErrorLastRunForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts at 0, so closing the window without pressing OK leaves a normal load as the
		/// answer.
		/// </summary>
		private int nStartupType = 0;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.Button button1;
		private System.ComponentModel.Container components = null;

		public int StartupType
		{
			get { return nStartupType; }
		}

		public ErrorLastRunForm()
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
			this.label1 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Codename: Dashboard did not close properly the last time it ran.";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(16, 48);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(328, 20);
			this.radioButton1.TabIndex = 1;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Load";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(16, 72);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(328, 20);
			this.radioButton2.TabIndex = 2;
			this.radioButton2.Text = "Load suspended";
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(16, 96);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(328, 20);
			this.radioButton3.TabIndex = 3;
			this.radioButton3.Text = "Quit";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(269, 128);
			this.button1.Name = "button1";
			this.button1.TabIndex = 4;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ErrorLastRunForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 160);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.radioButton3,
																		  this.radioButton2,
																		  this.radioButton1,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorLastRunForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard";
			this.Load += new System.EventHandler(this.ErrorLastRunForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Preferences and language are loaded on every display; nothing is passed in by the
		/// caller.
		/// </summary>
		private void ErrorLastRunForm_Load(object sender, System.EventArgs e)
		{
			PrefsClass pcPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcPrefs);
			LanguageClass currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);
			Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.BadStartScreen.Title;
			label1.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.BadStartScreen.Label;
			radioButton1.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.BadStartScreen.Radio1;
			radioButton2.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.BadStartScreen.Radio2;
			radioButton3.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.BadStartScreen.Radio3;
			button1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.OK;
		}

		/// <summary>
		/// radioButton1 is the fallback branch, so any state other than the second or third option
		/// checked gives 0.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (radioButton2.Checked)
				nStartupType = 1;
			else if (radioButton3.Checked)
				nStartupType = 2;
			else
				nStartupType = 0;
			Close();
		}
	}
}
