using System;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// About box with the AboutScreen texts of the current language.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private LanguageClass currentLanguage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Stays null because the designer adds no components, which is why Dispose checks it
		/// first.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The property is write-only and read only by the Load handler, so it must be set before
		/// the form is shown.
		/// </summary>
		public LanguageClass CurrentLanguage
		{
			set { currentLanguage = value; }
		}

		public AboutForm()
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
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(352, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Codename: Dashboard";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(352, 16);
			this.label2.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(352, 16);
			this.label3.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(352, 16);
			this.label4.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(352, 16);
			this.label5.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(352, 16);
			this.label6.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 144);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(352, 16);
			this.label7.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 160);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(352, 16);
			this.label8.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 184);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(352, 16);
			this.label9.TabIndex = 8;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 200);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(352, 16);
			this.label10.TabIndex = 9;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(293, 224);
			this.button1.Name = "button1";
			this.button1.TabIndex = 10;
			this.button1.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(384, 256);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.button1,
														  this.label10,
														  this.label9,
														  this.label8,
														  this.label7,
														  this.label6,
														  this.label5,
														  this.label4,
														  this.label3,
														  this.label2,
														  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.Load += new System.EventHandler(this.AboutForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void AboutForm_Load(object sender, System.EventArgs e)
		{
			// Components open the box through InvokeProgramAbout without a language.
			if (currentLanguage == null)
			{
				// Preferences are read fresh, so the fallback language follows the saved setting
				// at the moment the box opens.
				PrefsClass pcPrefs = new PrefsClass();
				PrefsSerializer.Deserialize(ref pcPrefs);
				currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);
			}
			AboutScreenClass about = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.AboutScreen;
			Text = about.Title;
			label2.Text = about.Credit1;
			label3.Text = about.Credit2;
			label4.Text = about.Credit3;
			label5.Text = about.Thanks1;
			label6.Text = about.Thanks2;
			label7.Text = about.SNPCopyright;
			label8.Text = about.EDMCopyright;
			label9.Text = about.SNPWebLink;
			label10.Text = about.SNPForumLink;
			button1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.OK;
		}
	}
}
