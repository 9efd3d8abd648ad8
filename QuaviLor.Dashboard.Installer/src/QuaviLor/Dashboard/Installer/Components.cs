/*
 * Collects remote files to download into four groups, queues them all with a native downloader,
 * then prepares and installs the component descriptors that arrived in the DBUpdate folder. Each
 * Add method appends one entry by copying the current array into an ArrayList, adding the new item
 * and building a fresh array. InstallAllFiles is meant to run after those calls. It queues every
 * remote/local pair group by group, shows the download form, and then rewrites each .pimsxml
 * descriptor so its assembly paths point into DBUpdate before handing it to DashboardInstaller. A
 * group whose array is still null is skipped.
 */
namespace QuaviLor.Dashboard.Installer
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Security.Cryptography;
	using System.Runtime.InteropServices; //Dll Importing
	using Microsoft.Win32;

	using QuaviLor.Dashboard;

	public class UpdateCentreInstall
	{
		// DLL Imports ////////
		[DllImport("downloader.dll")]
		public static extern void AddFileToList(string RemoteFile, string Directory);
		[DllImport("downloader.dll")]
		public static extern void ShowDownloadForm();

		// Variables //////////
		public InstallComponent[] Components;
		/// <summary>
		/// These arrays stay null until their Add method first runs, and every reader catches the
		/// resulting NullReferenceException to mean an empty group.
		/// </summary>
		public InstallProgramFile[] ProgramFiles;
		public InstallAssembly[] Assemblies;
		public InstallImage[] Images;
		
		// Constructor //////////////////////
		public UpdateCentreInstall() {}

		// Methods //////////////////////
		public void InstallAllFiles()
		{
			int i, j;

			// The catch skips the group when Components is null, but it also abandons the
			// remaining entries if any element or its arrays are null.
			try
			{
				for(i = 0; i < Components.Length; i++)
				{
					// strRemoteFile and strLocalFile are paired by index, so strLocalFile must be
					// at least as long as strRemoteFile.
					for(j = 0; j < Components[i].strRemoteFile.Length; j++)
					{
						AddFileToList(Components[i].strRemoteFile[j], Components[i].strLocalFile[j]);
					}
				}
			}
			catch(NullReferenceException e)
			{
				//No install components to install.
			}

			try
			{
				for(i = 0; i < ProgramFiles.Length; i++)
				{
					AddFileToList(ProgramFiles[i].strRemoteFile, ProgramFiles[i].strLocalFile);
				}
			}
			catch(NullReferenceException e)
			{
				//No Program files to install.
			}

			try
			{
				for(i = 0; i < Assemblies.Length; i++)
				{
					AddFileToList(Assemblies[i].strRemoteFile, Assemblies[i].strLocalFile);
					// The target folder is created now so the ini file can be written beside where
					// the downloader will place the assembly.
					if(!Directory.Exists(Path.GetDirectoryName(Assemblies[i].strLocalFile)))
						Directory.CreateDirectory(Path.GetDirectoryName(Assemblies[i].strLocalFile));
					StreamWriter strmWriter = new StreamWriter(Path.GetDirectoryName(Assemblies[i].strLocalFile) + "\\__AssemblyInfo__.ini");
					strmWriter.WriteLine("[AssemblyInfo]");
					strmWriter.WriteLine("DisplayName=" + Path.GetFileNameWithoutExtension(Assemblies[i].strLocalFile) + ", Version=" + Assemblies[i].strVersion + ", Culture=neutral, PublicKeyToken=" + Assemblies[i].strPublicKeyToken);
					strmWriter.Close();
				}
			}
			catch(NullReferenceException e)
			{
				//No Assemblies to install.
			}

			try
			{
				for(i = 0; i < Images.Length; i++)
				{
					AddFileToList(Images[i].strRemoteFile, Images[i].strLocalFile);
				}
			}
			catch(NullReferenceException e)
			{
				//No Images to install.
			}

			// Queued files are downloaded here, after all four groups are listed and before the
			// descriptors are processed.
			ShowDownloadForm();

			// DBUpdate must exist, because GetFiles throws on a missing folder;
			// AddInstallComponent already downloads descriptors into it.
			string[] strPimsStringArray = Directory.GetFiles(Application.StartupPath + "\\DBUpdate", "*.pimsxml");
			// One instance is reused for every file and passed by ref, so each deserialize call
			// supplies that file's values.
			InstallComponent_v2 pimsComponent = new InstallComponent_v2();
			foreach(string strPimsFile in strPimsStringArray)
			{
				InstallComponentSerializerV2.Deserialize(ref pimsComponent, strPimsFile);
				// Only the file name of the remote location is kept and re-rooted under
				// StartupPath\DBUpdate, where the downloads were saved.
				pimsComponent.strAssemblyLocation = Application.StartupPath + "\\DBUpdate\\" + QuaviLor.Core.URI.GetRemoteFileName(pimsComponent.strAssemblyLocation);

				try
				{
					for(i = 0; i < pimsComponent.Dependencies.Dependency.Length; i++)
					{
						pimsComponent.Dependencies.Dependency[i].strAssemblyLocation = Application.StartupPath + "\\DBUpdate\\" + QuaviLor.Core.URI.GetRemoteFileName(pimsComponent.Dependencies.Dependency[i].strAssemblyLocation);
					}
				}
				catch (NullReferenceException)
				{
					//No dependencies to install.
				}

				// The rewritten descriptor overwrites the original so that InstallLocalComponent
				// reads the local paths.
				InstallComponentSerializerV2.Serialize(ref pimsComponent, strPimsFile);
				DashboardInstaller dInstaller = new DashboardInstaller();
				dInstaller.InstallLocalComponent(strPimsFile);
			}
		}

		/// <summary>
		/// The descriptor at PIMS is downloaded at once, synchronously, rather than queued. Local
		/// files are flattened to their file names under DBUpdate, so bin\x.dll becomes
		/// StartupPath\DBUpdate\x.dll.
		/// </summary>
		public void AddInstallComponent(string Name, string[] RemoteFile, string[] LocalFile, string PIMS)
		{
			System.Collections.ArrayList InstallComponentArray = new System.Collections.ArrayList();

			try
			{
				for(int i = 0; i < Components.Length; i++)
				{
					InstallComponentArray.Add(Components[i]);
				}
			}
			catch(NullReferenceException e)
			{
				//No existing components.
			}

			using(System.Net.WebClient wClient = new System.Net.WebClient())
				wClient.DownloadFile(PIMS, Application.StartupPath + "\\DBUpdate\\" + QuaviLor.Core.URI.GetRemoteFileName(PIMS));
			 
			InstallComponent NewComp = new InstallComponent();
			NewComp.strComponentName = Name;
			NewComp.strRemoteFile = RemoteFile;
			NewComp.strLocalFile = new string[LocalFile.Length];
			NewComp.strPims = Application.StartupPath + "\\DBUpdate\\" + QuaviLor.Core.URI.GetRemoteFileName(PIMS);

			for(int i = 0; i < LocalFile.Length; i++)
			{
				NewComp.strLocalFile[i] = Application.StartupPath + "\\DBUpdate\\" + Path.GetFileName(LocalFile[i]);
			}


			InstallComponentArray.Add(NewComp);

			// The array is rebuilt one element larger, so earlier entries keep their order and the
			// new one is last.
			Components = new InstallComponent[InstallComponentArray.Count];
			for(int i = 0; i < InstallComponentArray.Count; i++)
			{
				Components[i] = ((InstallComponent)InstallComponentArray[i]);
			}
		}
		public void AddInstallProgramFile(string RemoteFile, string LocalFile)
		{
			System.Collections.ArrayList InstallProgramArray = new System.Collections.ArrayList();

			try
			{
				for(int i = 0; i < ProgramFiles.Length; i++)
				{
					InstallProgramArray.Add(ProgramFiles[i]);
				}
			}
			catch(NullReferenceException e)
			{
				//No existing program files.
			}

			InstallProgramFile NewComp = new InstallProgramFile();
			// LocalFile is appended to DBUpdate as given, keeping any subfolders, unlike component
			// files, which are reduced to their file name.
			NewComp.strLocalFile = Application.StartupPath + "\\DBUpdate\\" + LocalFile;
			NewComp.strRemoteFile = RemoteFile;

			InstallProgramArray.Add(NewComp);

			ProgramFiles = new InstallProgramFile[InstallProgramArray.Count];
			for(int i = 0; i < InstallProgramArray.Count; i++)
			{
				ProgramFiles[i] = ((InstallProgramFile)InstallProgramArray[i]);
			}
		}
		public void AddInstallAssembly(string RemoteFile, string LocalFile, string Version, string PublicKeyToken)
		{
			System.Collections.ArrayList InstallAssemblyArray = new System.Collections.ArrayList();

			try
			{
				for(int i = 0; i < Assemblies.Length; i++)
				{
					InstallAssemblyArray.Add(Assemblies[i]);
				}
			}
			catch(NullReferenceException e)
			{
				//No existing Assemblies.
			}

			InstallAssembly NewComp = new InstallAssembly();
			NewComp.strRemoteFile = RemoteFile;
			NewComp.strLocalFile = QuaviLor.Core.URI.GetLastDirectory(Environment.GetFolderPath(Environment.SpecialFolder.System)) + "\\assembly\\GAC\\" + Path.GetFileNameWithoutExtension(LocalFile) + "\\" + Version + "__" + PublicKeyToken + "\\" + LocalFile;
			NewComp.strVersion = Version;
			NewComp.strPublicKeyToken = PublicKeyToken;

			InstallAssemblyArray.Add(NewComp);

			Assemblies = new InstallAssembly[InstallAssemblyArray.Count];
			for(int i = 0; i < InstallAssemblyArray.Count; i++)
			{
				Assemblies[i] = ((InstallAssembly)InstallAssemblyArray[i]);
			}
		}
		public void AddInstallImage(string RemoteFile, string LocalFile)
		{
			System.Collections.ArrayList InstallImageArray = new System.Collections.ArrayList();

			try
			{
				for(int i = 0; i < Images.Length; i++)
				{
					InstallImageArray.Add(Images[i]);
				}
			}
			catch(NullReferenceException e)
			{
				//No existing Images.
			}

			InstallImage NewComp = new InstallImage();
			NewComp.strRemoteFile = RemoteFile;
			// Image paths are stored unchanged, with no DBUpdate or GAC prefix.
			NewComp.strLocalFile = LocalFile;

			InstallImageArray.Add(NewComp);

			Images = new InstallImage[InstallImageArray.Count];
			for(int i = 0; i < InstallImageArray.Count; i++)
			{
				Images[i] = ((InstallImage)InstallImageArray[i]);
			}
		}
	}

	/// <summary>
	/// AddInstallComponent sets strPims to the local copy of the downloaded descriptor.
	/// </summary>
	public class InstallComponent
	{
		public string strComponentName;
		public string strPims;
		public string[] strRemoteFile;
		public string[] strLocalFile;
	}

	public class InstallProgramFile
	{
		public string strRemoteFile;
		public string strLocalFile;
	}

	/// <summary>
	/// strVersion and strPublicKeyToken are used both to build the GAC folder name and to write the
	/// ini file's DisplayName line.
	/// </summary>
	public class InstallAssembly
	{
		public string strRemoteFile;
		public string strLocalFile;
		public string strVersion;
		public string strPublicKeyToken;
	}

	public class InstallImage
	{
		public string strRemoteFile;
		public string strLocalFile;
	}
}
