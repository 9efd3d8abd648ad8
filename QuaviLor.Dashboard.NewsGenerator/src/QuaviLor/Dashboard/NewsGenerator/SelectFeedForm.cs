/*
 * Collects a feed name, address and type, checks that all three are given, and hands them to
 * FeedGenerator.CreateNewsFeedComponent before closing. Load reads the saved language and replaces
 * the designer texts. The OK handler uses the same language object for its messages, so Load must
 * have run first. Cancel closes through the cancel button's dialog result and creates nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.NewsGenerator
{
	/// <summary>
	/// Asks for the name, address and kind (RDF or RSS) of a news feed and makes a news
	/// component of it with FeedGenerator.
	/// </summary>
	public class SelectFeedForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Set in Load and used later by the OK handler for its message texts.
		/// </summary>
		private LanguageClass currentLanguage;
		private System.ComponentModel.Container components = null;

		public SelectFeedForm()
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter the name and address of the news feed to make a news component of it.";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Feed name:";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(96, 48);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(288, 20);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Feed URL:";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(96, 76);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(288, 20);
			this.textBox2.TabIndex = 4;
			this.textBox2.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 108);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "Feed type:";
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(96, 104);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(80, 20);
			this.radioButton1.TabIndex = 6;
			this.radioButton1.Text = "RDF";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(184, 104);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(80, 20);
			this.radioButton2.TabIndex = 7;
			this.radioButton2.Text = "RSS";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(224, 136);
			this.button1.Name = "button1";
			this.button1.TabIndex = 8;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(308, 136);
			this.button2.Name = "button2";
			this.button2.TabIndex = 9;
			this.button2.Text = "Cancel";
			// 
			// SelectFeedForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(392, 168);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button2,
																		  this.button1,
																		  this.radioButton2,
																		  this.radioButton1,
																		  this.label4,
																		  this.textBox2,
																		  this.label3,
																		  this.textBox1,
																		  this.label2,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectFeedForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "News Generator";
			this.Load += new System.EventHandler(this.SelectFeedForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void SelectFeedForm_Load(object sender, System.EventArgs e)
		{
			PrefsClass pcPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcPrefs);
			currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);

			this.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Title;
			label1.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Label1;
			label2.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Label2;
			label3.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Label3;
			label4.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Label4;
			radioButton1.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Radio1;
			radioButton2.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.Radio2;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Only the empty string is refused. This check runs before the type check, so when
			// both are missing only this message appears.
			if (textBox1.Text == "" || textBox2.Text == "")
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.FeedAndURLNeeded,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			// Neither radio button starts checked, so the user must pick one before anything is
			// created.
			if (!radioButton1.Checked && !radioButton2.Checked)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.NewsGenerator.SelectErrorMessage,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			// The check above means that if RDF is not checked then RSS is, so the conditional
			// passes exactly the chosen type.
			FeedGenerator.CreateNewsFeedComponent(textBox1.Text, textBox2.Text, radioButton1.Checked ? FeedType.RDF : FeedType.RSS);
			// Reached only after the component is made; a failed check above returns and leaves
			// the form open for another try.
			this.Close();
		}
	}
}
