/*
 * Fills a sorted drop-down with the base names of the .xml files in the Language Files folder
 * under the start-up path, preselects English, and shows itself modally. ShowForm then returns the
 * selected name, or English when nothing is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Lets the user pick the language on the first run when Language Files holds more than one
	/// file. No language is chosen yet, so the texts are English.
	/// </summary>
	public class FirstRunLanguageForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.ComponentModel.Container components = null;

		public FirstRunLanguageForm()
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
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(248, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please choose your language:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(8, 32);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(248, 21);
			this.comboBox1.Sorted = true;
			this.comboBox1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(181, 64);
			this.button1.Name = "button1";
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			// 
			// FirstRunLanguageForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 96);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.comboBox1,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FirstRunLanguageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the list of language files and returns the chosen name without .xml; English
		/// when nothing is chosen.
		/// </summary>
		public string ShowForm()
		{
			string[] languageDir = Directory.GetFiles(Application.StartupPath + "\\Language Files", "*.xml");
			for (int i = 0; i < languageDir.Length; i++)
				comboBox1.Items.Add(Path.GetFileNameWithoutExtension(languageDir[i]));
			// If there is no English file, this finds no matching item and nothing stays selected,
			// so the null check below returns English.
			comboBox1.SelectedItem = "English";
			ShowDialog();
			// The result of ShowDialog is ignored, so closing the window with its close box still
			// returns whatever is selected.
			if (comboBox1.SelectedItem == null)
				return "English";
			return comboBox1.SelectedItem.ToString();
		}
	}
}
