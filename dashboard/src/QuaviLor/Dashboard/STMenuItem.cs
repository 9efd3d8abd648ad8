using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Menu item that carries the index of the feature it acts on (Remove Component menu).
	/// </summary>
	public class STMenuItem : MenuItem
	{
		private int nTag = -1;

		/// <summary>
		/// Hides the base Tag with an int so the handlers read the index without a cast.
		/// </summary>
		public new int Tag
		{
			get { return this.nTag; }
			set { this.nTag = value; }
		}
	}
}
