using System;
using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The 2 px strip shown on the screen edge while the bar is hidden. Touching it with the mouse
	/// (or clicking it) brings the bar back through MainForm.RestoreWindow. MainForm places it and
	/// shows it with ShowDialog(this), so the owner is the bar.
	/// </summary>
	public class ReVisWnd : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public ReVisWnd()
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
			// 
			// ReVisWnd
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.SteelBlue;
			this.ClientSize = new System.Drawing.Size(2, 344);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ReVisWnd";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.Click += new System.EventHandler(this.ReVisWnd_MouseEnter);
			this.MouseEnter += new System.EventHandler(this.ReVisWnd_MouseEnter);
		}
		#endregion

		private void ReVisWnd_MouseEnter(object sender, System.EventArgs e)
		{
			((MainForm)Owner).RestoreWindow();
		}
	}
}
