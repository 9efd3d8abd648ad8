/*
 * Edits a shortcut's name and path in two text boxes. The properties read and write those boxes
 * directly, so the caller sets them, shows the form, and reads them back after it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.QuickLaunch
{
	/// <summary>
	/// Edits the name and the path of a single-command shortcut; the control takes both back
	/// when the form closes.
	/// </summary>
	public class EditShortcutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Nothing is checked here: OK closes the modal form with DialogResult.OK whatever the
		/// boxes hold, empty included.
		/// </summary>
		public string ShortcutName
		{
			get{ return txtName.Text; }
			set{ txtName.Text = value; }
		}

		public string ShortcutPath
		{
			get{ return txtPath.Text; }
			set{ txtPath.Text = value; }
		}

		public EditShortcutForm()
		{
			InitializeComponent();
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
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblPath = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 11);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(48, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(56, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(280, 20);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			// 
			// lblPath
			// 
			this.lblPath.Location = new System.Drawing.Point(8, 39);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(48, 16);
			this.lblPath.TabIndex = 2;
			this.lblPath.Text = "Path:";
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(56, 36);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(280, 20);
			this.txtPath.TabIndex = 3;
			this.txtPath.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(261, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// EditShortcutForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 94);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.txtPath,
																		  this.lblPath,
																		  this.txtName,
																		  this.lblName});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditShortcutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit Shortcut";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
