/*
 * Holds one pending download as two strings, the remote location and the full local target path,
 * which DashboardInstaller collects into the list handed to SecondaryDownloadForm.
 */
namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Holds the data about the file being downloaded from the installer application.
	/// </summary>
	public class SecondaryDownloadFile
	{
		/// <summary>
		/// Holds the remote location of the file being downloaded.
		/// </summary>
		public string strRemoteFile;

		/// <summary>
		/// Local directory to store the file.
		/// </summary>
		public string strLocalFile;

		public SecondaryDownloadFile(string RemoteFile, string LocalFile)
		{
			strRemoteFile = RemoteFile;
			strLocalFile = LocalFile;
		}
	}
}
