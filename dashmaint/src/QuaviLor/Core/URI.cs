using System;

namespace QuaviLor.Core
{
	/// <summary>
	/// Splits local paths and remote addresses the way the program builds them: with backslashes
	/// on Windows, forward slashes in URLs and in paths that the system itself returns.
	/// </summary>
	public sealed class URI
	{
		private static readonly char[] Separators = new char[] {'\\', '/'};

		/// <summary>
		/// The file name of a local path: all after its last separator.
		/// </summary>
		public static string GetFileName(string strPath)
		{
			return strPath.Substring(strPath.LastIndexOfAny(Separators) + 1);
		}

		/// <summary>
		/// The file name that a URL (or a local path) ends with.
		/// </summary>
		public static string GetRemoteFileName(string strURL)
		{
			return GetFileName(strURL);
		}

		/// <summary>
		/// The path of the folder that holds the last element of strPath: C:\Windows\System32 gives C:\Windows.
		/// </summary>
		public static string GetLastDirectory(string strPath)
		{
			string strTrimmed = strPath.TrimEnd(Separators);
			int nIndex = strTrimmed.LastIndexOfAny(Separators);
			return nIndex < 0 ? strTrimmed : strTrimmed.Substring(0, nIndex);
		}
	}
}
