// Stand-in for the outside JCMLib library (JCMLib.NotifyIconEx, a tray icon with balloon tips),
// which these machines do not have. Only the members that dashboard.exe calls, over the
// framework's own NotifyIcon.
namespace JCMLib
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class NotifyIconEx : Component
	{
		public enum NotifyInfoFlags
		{
			Info
		}

		private NotifyIcon niIcon = new NotifyIcon();

		public event EventHandler Click;

		public NotifyIconEx()
		{
			niIcon.Click += new EventHandler(this.niIcon_Click);
			// Mono's NotifyIcon fails in its finalizer once the display is gone, so the icon is
			// released when the application exits.
			Application.ApplicationExit += new EventHandler(this.Application_Exit);
		}

		private void Application_Exit(object sender, EventArgs e)
		{
			niIcon.Dispose();
		}

		public ContextMenu ContextMenu
		{
			get { return niIcon.ContextMenu; }
			set { niIcon.ContextMenu = value; }
		}

		public Icon Icon
		{
			get { return niIcon.Icon; }
			set { niIcon.Icon = value; }
		}

		public string Text
		{
			get { return niIcon.Text; }
			set { niIcon.Text = value; }
		}

		public bool Visible
		{
			get { return niIcon.Visible; }
			set { niIcon.Visible = value; }
		}

		/// <summary>
		/// Shows a balloon tip at the icon for nTimeout milliseconds.
		/// </summary>
		public void ShowBalloon(string strTitle, string strText, NotifyInfoFlags nfType, int nTimeout)
		{
			niIcon.ShowBalloonTip(nTimeout, strTitle, strText, ToolTipIcon.Info);
		}

		private void niIcon_Click(object sender, EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				niIcon.Dispose();
			base.Dispose(disposing);
		}
	}
}
