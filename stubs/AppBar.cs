// Stand-in for the outside AppBars library (AppBars.AppBar, AppBars.AppBarDockStyle), which these
// machines do not have. Only the members that dashboard.exe calls. Reserving screen space is a
// Windows shell service with no counterpart here; the bar still places itself on its edge.
namespace AppBars
{
	using System.Drawing;
	using System.Windows.Forms;

	public enum AppBarDockStyle
	{
		Left,
		Right
	}

	/// <summary>
	/// A form that, while registered, places itself on the left or right edge of the primary
	/// screen at IdealSize width and the full working-area height whenever AppBarDock is set.
	/// </summary>
	public class AppBar : Form
	{
		private bool				bDoDock = true;
		private bool				bRegistered = false;
		private Size				szIdeal;
		private AppBarDockStyle		abDock = AppBarDockStyle.Left;

		/// <summary>
		/// false: the bar is placed, but does not ask for screen space.
		/// </summary>
		public bool DoDock
		{
			get { return bDoDock; }
			set { bDoDock = value; }
		}

		public Size IdealSize
		{
			get { return szIdeal; }
			set { szIdeal = value; }
		}

		public AppBarDockStyle AppBarDock
		{
			get { return abDock; }
			set
			{
				abDock = value;
				if (bRegistered)
					PlaceBar();
			}
		}

		public void RegisterAppBar()
		{
			bRegistered = true;
		}

		public void UnregisterAppBar()
		{
			bRegistered = false;
		}

		private void PlaceBar()
		{
			Rectangle rcWork = Screen.PrimaryScreen.WorkingArea;
			int nLeft = (abDock == AppBarDockStyle.Left) ? rcWork.Left : rcWork.Right - szIdeal.Width;
			Bounds = new Rectangle(nLeft, rcWork.Top, szIdeal.Width, rcWork.Height);
		}
	}
}
