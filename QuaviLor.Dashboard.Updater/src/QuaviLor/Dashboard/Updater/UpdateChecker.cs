/*
 * Checks for program updates against a downloaded version manifest and fetches whatever is newer.
 * The manifest goes to the temp folder, and UpdateFile parses it. Each listed program file's
 * installed version is compared with the manifest, and newer copies are downloaded into the
 * DBUpdate subfolder of the startup path. Each listed assembly then gets a name\version__token
 * folder under assembly\GAC, beside the folder URI.GetLastDirectory derives from the Windows
 * folder. A folder that does not exist yet is created and filled with the downloaded file and an
 * __AssemblyInfo__.ini. One WebClient serves every download.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using QuaviLor.Core;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.Updater
{
	public sealed class UpdateChecker
	{
		/// <summary>
		/// Returns true only when at least one program file was downloaded. Assembly downloads
		/// never change the result, and a failed manifest download returns false before any file or
		/// folder is touched.
		/// </summary>
		public static bool CheckForUpdates()
		{
			bool retVal = false;
			WebClient wc = new WebClient();
			try
			{
				wc.DownloadFile("http://updates.example/Components/Repository-1_1/currentversion.xml", Path.GetTempPath() + "currentversion.xml");
			}
			catch(System.Net.WebException )
			{
				return false;
			}
			UpdateFile uf = new UpdateFile(Path.GetTempPath() + "currentversion.xml");
			// The null-conditional count lets a manifest with no ProgramFiles or File elements
			// skip this loop entirely.
			for (int i=0; i<(uf.CurrentVersion.ProgramFiles?.File?.Length ?? 0); i++)
			{
				bool update = false;
				if (!File.Exists(Application.StartupPath + "\\" + uf.CurrentVersion.ProgramFiles.File[i].FileName))
				{
					update = true;
				}
				else
				{
					FileVersionInfo fv = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\" + uf.CurrentVersion.ProgramFiles.File[i].FileName);
					// The three checks together compare major, then minor, then build. For
					// example, installed 2.3.5 against manifest 2.4.0 has equal majors and minor 3
					// < 4, so it updates. Installed 3.0.0 against 2.9.9 passes none of the checks.
					// The revision part is never compared.
					if (fv.FileMajorPart < uf.CurrentVersion.ProgramFiles.File[i].MajorVersion)
					{
						update = true;
					}
					if (fv.FileMajorPart == uf.CurrentVersion.ProgramFiles.File[i].MajorVersion && fv.FileMinorPart < uf.CurrentVersion.ProgramFiles.File[i].MinorVersion)
					{
						update = true;
					}
					if (fv.FileMajorPart == uf.CurrentVersion.ProgramFiles.File[i].MajorVersion && fv.FileMinorPart == uf.CurrentVersion.ProgramFiles.File[i].MinorVersion && fv.FileBuildPart < uf.CurrentVersion.ProgramFiles.File[i].BuildVersion)
					{
						update = true;
					}
				}
				if (update)
				{
					try
					{
						// The download path includes the running CLR version from
						// Environment.Version. A failed download is skipped silently and leaves
						// retVal as it was.
						wc.DownloadFile("http://updates.example/Dashboard1_1/" + Environment.Version.ToString() + "/" + uf.CurrentVersion.ProgramFiles.File[i].FileName, Application.StartupPath + "\\DBUpdate\\" + URI.GetFileName(uf.CurrentVersion.ProgramFiles.File[i].FileName));
						retVal = true;
					}
					catch(System.Net.WebException ) {}
				}
			}
			string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			strFolder = URI.GetLastDirectory(strFolder);
			strFolder += "\\assembly\\GAC";
			for (int i=0; i<(uf.CurrentVersion.Assemblies?.Assembly?.Length ?? 0); i++)
			{
				string dir = strFolder + "\\" + URI.GetFileName(uf.CurrentVersion.Assemblies.Assembly[i].Name) + "\\" + URI.GetFileName(uf.CurrentVersion.Assemblies.Assembly[i].Version) + "__" + URI.GetFileName(uf.CurrentVersion.Assemblies.Assembly[i].PublicKeyToken);
				if (!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
					try
					{
						wc.DownloadFile("http://updates.example/Dashboard1_1/" + uf.CurrentVersion.Assemblies.Assembly[i].Version + "/" + uf.CurrentVersion.Assemblies.Assembly[i].File, dir + "\\" + URI.GetFileName(uf.CurrentVersion.Assemblies.Assembly[i].File));
					}
					catch (System.Net.WebException)
					{
						// Removing the folder just created means the next run sees it as missing
						// and tries the download again.
						Directory.Delete(dir, true);
						continue;
					}
					StreamWriter writer = new StreamWriter(dir + "\\__AssemblyInfo__.ini");
					writer.WriteLine("[AssemblyInfo]");
					string info = "DisplayName=" + uf.CurrentVersion.Assemblies.Assembly[i].Name;
					info += ", Version=" + uf.CurrentVersion.Assemblies.Assembly[i].Version;
					info += ", Culture=neutral";
					info += ", PublicKeyToken=" + uf.CurrentVersion.Assemblies.Assembly[i].PublicKeyToken;
					writer.WriteLine(info);
					writer.Close();
				}
			}
			PrefsClass conf = new PrefsClass();
			PrefsSerializer.Deserialize(ref conf);
			return retVal;
		}
	}
}
