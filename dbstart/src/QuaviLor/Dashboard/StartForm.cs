/*
 * A hidden, borderless, zero-size dialog closes itself about three seconds after it is created,
 * which gives LoadDelayed a blocking pause.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard {
	public class StartForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		public StartForm()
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 3000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// StartForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(0, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "StartForm";
			this.ShowInTaskbar = false;
			this.Text = "StartForm";

		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Closing ends ShowDialog, which lets the dashboard launch proceed.
			Close();
		}
	}
}
