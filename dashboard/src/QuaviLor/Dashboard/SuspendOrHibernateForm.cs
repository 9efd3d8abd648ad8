/*
 * Defines the three outcomes of a standby prompt and a small modal form that returns one of them
 * through Result. On Load the form reads the saved preferences itself and replaces its English
 * designer texts with those of the saved language. Suspend and Hibernate set Result and close;
 * Cancel, Escape or the close box leave the default Cancel.
 */
using System;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The choice of the standby button; Suspend is 0. Cancel is left when the window is closed
	/// without a choice.
	/// </summary>
	public enum SuspendResult
	{
		Suspend = 0,
		Hibernate = 1,
		Cancel = 2
	}

	/// <summary>
	/// Asks whether to stand by (suspend) or hibernate.
	/// </summary>
	public class SuspendOrHibernateForm : System.Windows.Forms.Form
	{
		private SuspendResult srResult = SuspendResult.Cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.ComponentModel.Container components = null;

		public SuspendResult Result
		{
			get { return srResult; }
		}

		public SuspendOrHibernateForm()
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
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Do you want to stand by or hibernate?";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 48);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Suspend";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(96, 48);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "Hibernate";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(184, 48);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(80, 23);
			this.button3.TabIndex = 3;
			this.button3.Text = "Cancel";
			// 
			// SuspendOrHibernateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button3;
			this.ClientSize = new System.Drawing.Size(272, 80);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button3,
																		  this.button2,
																		  this.button1,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SuspendOrHibernateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard";
			this.Load += new System.EventHandler(this.SuspendOrHibernateForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void SuspendOrHibernateForm_Load(object sender, System.EventArgs e)
		{
			// Prefs are loaded on every open instead of being passed in, so callers need to set
			// nothing before showing the form.
			PrefsClass pcPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcPrefs);
			LanguageClass currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);
			Text = currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global;
			label1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.SuspendOrHibernate;
			button1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.Suspend;
			button2.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.Hibernate;
			button3.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.Cancel;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			srResult = SuspendResult.Suspend;
			// Result is set before Close so it is ready when ShowDialog returns.
			Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			srResult = SuspendResult.Hibernate;
			Close();
		}
	}
}
