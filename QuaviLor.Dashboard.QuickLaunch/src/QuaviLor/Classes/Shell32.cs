using System;
using System.Drawing;

namespace QuaviLor.Classes
{
	/// <summary>
	/// Icons of files as the shell shows them.
	/// </summary>
	public class Shell32
	{
		/// <summary>
		/// The small (16x16) icon the shell shows for the file; a file that is not there gets the
		/// default application icon, as the shell shows for a shortcut whose target is gone.
		/// </summary>
		public static Icon ExtractIcon(string strPath)
		{
			Icon	icoFile = SystemIcons.Application;
			if( System.IO.File.Exists(strPath) )
				icoFile = Icon.ExtractAssociatedIcon(strPath);
			return Icon.FromHandle(new Bitmap(icoFile.ToBitmap(), 16, 16).GetHicon());
		}
	}
}
