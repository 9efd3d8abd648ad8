/*
 * Lets the user type or browse for an icon file for a shortcut and reports through Result whether
 * a new icon was accepted. The caller sets ShortcutName, ShortcutPath and ShortcutIcon, shows the
 * form, then reads Result and ShortcutIcon. The constructor reads the saved language straight
 * away, so the texts are in place before the form is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.QuickLaunch
{
	/// <summary>
	/// Chooses the icon file of a shortcut; Result tells the control whether to keep it.
	/// </summary>
	public class ChangeIconForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblShortcutName;
		private System.Windows.Forms.Label lblIcon;
		private System.Windows.Forms.TextBox txtIcon;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Used only to pick the folder the browse dialog opens in.
		/// </summary>
		private string strPath = "";
		/// <summary>
		/// Stays Cancel unless OK is pressed with a non-empty entry; closing by the cancel button
		/// or the window frame leaves it as Cancel.
		/// </summary>
		private DialogResult dlgResult = DialogResult.Cancel;
		private QuaviLor.Dashboard.Translation.LanguageClass currentLanguage;

		public string ShortcutIcon
		{
			// Reads and writes the text box directly, so a value set before showing is the one the
			// user edits and the one read back.
			get{ return txtIcon.Text; }
			set{ txtIcon.Text = value; }
		}

		public string ShortcutPath
		{
			set{ strPath = value; }
		}

		public string ShortcutName
		{
			set{ lblShortcutName.Text = value; }
		}

		public DialogResult Result
		{
			get{ return dlgResult; }
		}

		public ChangeIconForm()
		{
			InitializeComponent();

			PrefsClass	tempPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref tempPrefs);
			currentLanguage = new QuaviLor.Dashboard.Translation.LanguageClass(tempPrefs.pnPrefs.Language);
			this.Text		= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchChangeIcon.Title;
			lblIcon.Text	= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchChangeIcon.Label1;
			lblName.Text	= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchChangeIcon.Label2;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblShortcutName = new System.Windows.Forms.Label();
			this.lblIcon = new System.Windows.Forms.Label();
			this.txtIcon = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 8);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 16);
			this.lblName.TabIndex = 0;
			// 
			// lblShortcutName
			// 
			this.lblShortcutName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblShortcutName.Location = new System.Drawing.Point(80, 8);
			this.lblShortcutName.Name = "lblShortcutName";
			this.lblShortcutName.Size = new System.Drawing.Size(256, 16);
			this.lblShortcutName.TabIndex = 1;
			// 
			// lblIcon
			// 
			this.lblIcon.Location = new System.Drawing.Point(8, 35);
			this.lblIcon.Name = "lblIcon";
			this.lblIcon.Size = new System.Drawing.Size(72, 16);
			this.lblIcon.TabIndex = 2;
			// 
			// txtIcon
			// 
			this.txtIcon.Location = new System.Drawing.Point(80, 32);
			this.txtIcon.Name = "txtIcon";
			this.txtIcon.Size = new System.Drawing.Size(224, 20);
			this.txtIcon.TabIndex = 3;
			this.txtIcon.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(308, 31);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(28, 22);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(180, 62);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(261, 62);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// ChangeIconForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 92);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.btnBrowse,
																		  this.txtIcon,
																		  this.lblIcon,
																		  this.lblShortcutName,
																		  this.lblName});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeIconForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog	dlgNewIcon = new OpenFileDialog();
			dlgNewIcon.Multiselect = false;
			// The dialog opens in the folder part of ShortcutPath, next to the shortcut's target.
			dlgNewIcon.InitialDirectory = System.IO.Path.GetDirectoryName(strPath);
			dlgNewIcon.Filter = "Icon Files|*.ico|All Files|*.*";

			// A cancelled dialog leaves the typed entry untouched.
			if( dlgNewIcon.ShowDialog() == DialogResult.OK )
				txtIcon.Text = dlgNewIcon.FileName;
		}

		/// <summary>
		/// An empty icon entry is not taken.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if( txtIcon.Text == "" )
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.BlankIconEntry,
					currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Set before Close so that Result reads OK once the form is gone.
			dlgResult = DialogResult.OK;
			this.Close();
		}
	}
}
