/*
 * Installs a dashboard component described by an InstallComponent XML file, read from a local path
 * or downloaded from a URL. Both public methods place it at newcomponent.xml in the temp folder,
 * load the message language from preferences and dispatch on the version attribute to the 2.0 or
 * 2.1 handler. The handlers read the temp copy, copy local files or queue remote ones for the
 * native downloader or SecondaryDownloadForm, write the component's preference file and Feature
 * file, register the feature in the dashboard preferences and message the window whose handle
 * those preferences store. Handled failures show localized message boxes and return false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QuaviLor.Dashboard.Translation;
using QuaviLor.Core;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Class used to install Dashboard components.
	/// </summary>
	public class DashboardInstaller
	{
		/// <summary>
		/// Language strings for every message box. The two public install methods set it before
		/// dispatching, and the version handlers read it without setting it, so a handler reached
		/// any other way would find it unset.
		/// </summary>
		private LanguageClass currentLanguage;

		#region DLL Imports
		/// <summary>
		/// Receives the application startup folder. Each handler calls it once, before any
		/// AddFileToList call; a DllNotFoundException or EntryPointNotFoundException, both
		/// TypeLoadExceptions, sends the handler to the managed download form instead.
		/// </summary>
		[DllImport("downloader.dll")]
		public static extern void InitializeDownload(StringBuilder ProgramDir);

		/// <summary>
		/// Takes one remote location and its full local target path; the handlers call it only
		/// after InitializeDownload returned normally.
		/// </summary>
		[DllImport("downloader.dll")]
		public static extern void AddFileToList(StringBuilder RemotePath, StringBuilder Directory);

		/// <summary>
		/// Called only when something remote was queued; an SEHException from it makes the handler
		/// fall back to SecondaryDownloadForm with the same list.
		/// </summary>
		[DllImport("downloader.dll")]
		public static extern void ShowDownloadForm();

		/// <summary>
		/// Win32 SendMessage, given the window handle stored in the dashboard preferences (nHandle)
		/// and a message number; the handlers send 0x0402 after registering a feature and 0x0403
		/// before a restart.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SendMessage(int _WindowHandler, int _WM_USER, int _data, int _id);
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public DashboardInstaller()
		{
		}

		#region Namespace Functions

		/// <summary>
		/// Installs a Dashboard 2.0 component. This method will handle installing from remote or local locations.
		/// </summary>
		/// <param name="PIMSXMLFile">Location of the PIMS-XML file.</param>
		/// <returns></returns>
		public bool InstallLocalComponent(string PIMSXMLFile)
		{
			// Stays false when no InstallComponent element is found, when the version is neither
			// 2.0 nor 2.1, or when the handler reports failure.
			bool bInstalled = false;

			// Make a temp copy of the file
			File.Copy(PIMSXMLFile,Path.GetTempPath() + "newcomponent.xml",true);

			// The handlers load the temp copy rather than PIMSXMLFile, so the copy above must
			// finish first; exceptions from that File.Copy, such as a missing source, are not
			// caught and leave this method.
			PrefsClass preferences = new PrefsClass();
			PrefsSerializer.Deserialize(ref preferences);
			currentLanguage = new LanguageClass(preferences.pnPrefs.Language);
			// Scans nodes until the first one named InstallComponent and uses only its version
			// attribute; nothing after that node is read here.
			XmlTextReader TempComponentReader = new XmlTextReader(Path.GetTempPath() + "newcomponent.xml");
			try
			{
				while (TempComponentReader.Read())
				{
					if (TempComponentReader.Name == "InstallComponent")
					{
						if (TempComponentReader.GetAttribute("version") == "2.0")
						{
							// Closed before dispatch so the temp file is not held open while the
							// handler deserializes it; the Close in finally then runs on an
							// already closed reader.
							TempComponentReader.Close();
							bInstalled = InstallComponentVersion2(PIMSXMLFile);
						}
						else if (TempComponentReader.GetAttribute("version") == "2.1")
						{
							TempComponentReader.Close();
							bInstalled = InstallComponentVersion21(PIMSXMLFile);
						}
						else
						{
							TempComponentReader.Close();
							MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.PIMS2Supported,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
						}

						// Leaving after the first match also keeps the end tag of the same name
						// from being handled as a second install.
						break;
					}
					else
					{
						continue;
					}
				}
			}
			catch (XmlException)
			{
				// Any XmlException thrown inside the try, including one raised while a handler
				// runs, lands here and returns false.
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentInstallError,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.ComponentInstall,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			finally  // Use try / finally to ensure that the XML file closes when the method terminates
			{
				try
				{
					TempComponentReader.Close();
				}
				catch (Exception)
				{
					// Don't do Anything
				}
			}
			return bInstalled;
		}

		/// <summary>
		/// Installs a Dashboard 2.0 components from a location on the web.
		/// This method will handle dependicies, and multiple versions.
		/// </summary>
		/// <param name="PIMSXMLURL">Address of the PIMS-XML file.</param>
		/// <returns></returns>
		public bool InstallRemoteComponent(string PIMSXMLURL)
		{
			// Uses the same temp file name as InstallLocalComponent, so the downloaded copy
			// replaces any earlier one before parsing.
			bool bInstalled = false;

			// Get needed info from preferences files
			PrefsClass preferences = new PrefsClass();
			PrefsSerializer.Deserialize(ref preferences);
			currentLanguage = new LanguageClass(preferences.pnPrefs.Language);
			WebClient PIMSXMLDownloader = new WebClient();
			try
			{
				PIMSXMLDownloader.DownloadFile(PIMSXMLURL,Path.GetTempPath() + "newcomponent.xml");
			}
			catch (WebException webEx)
			{
				// The WebException text follows the localized message after a blank line; nothing
				// is parsed when the download fails.
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentDownloadError + "\n\n" + webEx.Message,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.DownloadError,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			catch (Exception)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentUnspecifiedError,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.DownloadError,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			// Same scan as in InstallLocalComponent, except that the handlers receive the URL.
			XmlTextReader TempComponentReader = new XmlTextReader(Path.GetTempPath() + "newcomponent.xml");
			try
			{
				while (TempComponentReader.Read())
				{
					// This statement should always be met.  This just makes sure that the correct configuation
					// file was provided.
					if (TempComponentReader.Name == "InstallComponent")
					{
						// Need to check for version number here
						if (TempComponentReader.GetAttribute("version") == "2.0")
						{
							TempComponentReader.Close();
							bInstalled = InstallComponentVersion2(PIMSXMLURL);
						}
						else if (TempComponentReader.GetAttribute("version") == "2.1")
						{
							TempComponentReader.Close();
							bInstalled = InstallComponentVersion21(PIMSXMLURL);
						}
						else
						{
							// Unlike the local path, the reader is not closed here; the finally
							// block closes it.
							MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentInstallFileError,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
						}

						break;
					}
					else
					{
						continue;
					}
				}
			}
			catch (XmlException)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentConfigReadError,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.ReadError,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			finally  // Use try / finally to ensure that the XML file closes when the method terminates
			{
				try
				{
					TempComponentReader.Close();
				}
				catch (Exception)
				{
					// Don't do Anything
				}
			}

			return bInstalled;
		}

		/// <summary>
		/// Grabs the name of a component out of a URL.
		/// </summary>
		/// <param name="strAssemblyLocation"></param>
		/// <returns></returns>
		private string GetComponentName(string strAssemblyLocation)
		{
			string strComponentName = "";
			for (int x=0; x < strAssemblyLocation.Length;x++)
			{
				if (strAssemblyLocation[x] == '/')
				{
					strComponentName = "";
				}
				else
				{
					strComponentName = strComponentName + strAssemblyLocation[x];
				}
			}
			return strComponentName;
		}
		#endregion

		#region Version Handling Functions
		private void InstallComponentVersion1(string PIMSXMLURL)
		{
			// Get needed info from preferences files
			PrefsClass preferences = new PrefsClass();
			PrefsSerializer.Deserialize(ref preferences);
			currentLanguage = new LanguageClass(preferences.pnPrefs.Language);
			MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.PimsxmlVersion1Called,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		/// <summary>
		/// Loads the 2.0 description from the temp file, places the assembly and its dependencies,
		/// optionally writes the component's preference file, then records a Feature file and the
		/// dashboard preference entry. It returns false only when reading the temp file or copying
		/// a local assembly raises an IOException.
		/// </summary>
		private bool InstallComponentVersion2(string PIMSXMLURL)
		{
			// Becomes true only when some remote location is queued; local copies never set it, so
			// the download forms open only for http or https sources.
			bool Download = false;

			// Load the componet's config file.
			InstallComponent_v2 component = new InstallComponent_v2();

			try
			{
				InstallComponentSerializerV2.Deserialize(ref component,Path.GetTempPath() + "newcomponent.xml");
			}
			catch (IOException)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.CannotAccessInstallFile,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}

			// Startup folder handed to InitializeDownload; every target path below is also built
			// under Application.StartupPath.
			StringBuilder temp = new StringBuilder(Application.StartupPath);
			bool DownloadSetByCLR = false;
			// SecondaryDownloadFile entries are collected even when the native downloader is
			// active, so the managed form can take over with the same files if ShowDownloadForm
			// fails.
			ArrayList DownloadList = new ArrayList();
			try
			{
				InitializeDownload(temp);
				DownloadSetByCLR = true;
			}
			catch (NullReferenceException)
			{
				DownloadSetByCLR = false;
			}
			catch (TypeLoadException)
			{
				// downloader.dll is missing or lacks the entry point: the SecondaryDownloadForm downloads the files.
				DownloadSetByCLR = false;
			}

			StringBuilder RemoteCom;
			StringBuilder LocalCom;

			#region prep http downloads of the file
			if (component.strAssemblyLocation.IndexOf("http://") != -1 || component.strAssemblyLocation.IndexOf("https://") != -1)
			{
				// Any URI location is a web site, so we will assume that the Dashboard Component is to
				// be downloaded.
				RemoteCom = new StringBuilder(component.strAssemblyLocation);
				// The local name is URI.GetRemoteFileName reduced by Path.GetFileName, so the file
				// lands directly in Downloaded Components.
				LocalCom = new StringBuilder(Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(URI.GetRemoteFileName(component.strAssemblyLocation)));
				if (DownloadSetByCLR)
				{
					AddFileToList(RemoteCom,LocalCom);
					Download = true;
				}
				SecondaryDownloadFile tmpFile = new SecondaryDownloadFile(RemoteCom.ToString(),LocalCom.ToString());
				DownloadList.Add(tmpFile);
				Download = true;
			}
			else
			{
				// If we did not get a URI, then we will assume that the Dashboard component is a file
				// on the local machine or a UNC path.
				try
				{
					// Overwrites an existing copy. A missing Downloaded Components folder raises
					// DirectoryNotFoundException, which is an IOException, so it also shows
					// InstallFileInUse and returns false.
					File.Copy(component.strAssemblyLocation,Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(component.strAssemblyLocation),true);
				}
				catch (IOException)
				{
					MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.InstallFileInUse,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			#endregion

			#region create featureFile for Feature.xml
			// The Feature always points at Downloaded Components plus the bare file name of
			// strAssemblyLocation, whichever branch placed the file.
			Feature featureFile = new Feature();
			featureFile.ctType.strContentType = "Assembly";
			featureFile.strAssemblyLocation = Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(component.strAssemblyLocation);
			featureFile.strClassName = component.strClassName;
			featureFile.strDescription = component.strDescription;
			featureFile.strName = component.strComponentName;
			// strPrefsLocation is filled in later, only when the component declares preferences,
			// so this object must be serialized after that step.
			featureFile.strPIMSXMLLocation = "";
			featureFile.strPublisher = component.strPublisher;
			featureFile.strHomepage = component.strSupportURL;
			#endregion

			#region prep http downloads for dependicies
			// Remote dependencies go to Downloaded Components when strFolder is exactly Components
			// and to Images for any other value; local ones are copied only for Images or
			// Components and skipped otherwise.
			if (component.bHasDepends)
			{
				try
				{
					// A null Dependencies, array or entry raises NullReferenceException, which
					// ends the loop; entries handled before it stay queued or copied. An
					// IOException from a local copy is not caught here and leaves the method.
					for (int x=0; x < component.Dependencies.Dependency.Length;x++)
					{
						if(component.Dependencies.Dependency[x].strAssemblyLocation.IndexOf("http://") != -1 || component.Dependencies.Dependency[x].strAssemblyLocation.IndexOf("https://") != -1)
						{
							if (component.Dependencies.Dependency[x].strFolder == "Components")
							{
								RemoteCom = new StringBuilder(component.Dependencies.Dependency[x].strAssemblyLocation);
								LocalCom = new StringBuilder(Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(URI.GetRemoteFileName(component.Dependencies.Dependency[x].strAssemblyLocation)));
								if (DownloadSetByCLR)
								{
									AddFileToList(RemoteCom,LocalCom);
								}
								SecondaryDownloadFile tmpFile = new SecondaryDownloadFile(RemoteCom.ToString(),LocalCom.ToString());
								DownloadList.Add(tmpFile);
							}
							else
							{
								RemoteCom = new StringBuilder(component.Dependencies.Dependency[x].strAssemblyLocation);
								LocalCom = new StringBuilder(Application.StartupPath + @"\Images\" + Path.GetFileName(URI.GetRemoteFileName(component.Dependencies.Dependency[x].strAssemblyLocation)));
								if (DownloadSetByCLR)
								{
									AddFileToList(RemoteCom,LocalCom);
								}
								SecondaryDownloadFile tmpFile = new SecondaryDownloadFile(RemoteCom.ToString(),LocalCom.ToString());
								DownloadList.Add(tmpFile);
							}
							Download = true;
						}
						else
						{
							if (component.Dependencies.Dependency[x].strFolder == "Images")
							{
								File.Copy(component.Dependencies.Dependency[x].strAssemblyLocation,Application.StartupPath + @"\Images\" + Path.GetFileName(component.Dependencies.Dependency[x].strAssemblyLocation),true);
							}
							else if (component.Dependencies.Dependency[x].strFolder == "Components")
							{
								File.Copy(component.Dependencies.Dependency[x].strAssemblyLocation,Application.StartupPath + @"\Downloaded Components\" +  Path.GetFileName(component.Dependencies.Dependency[x].strAssemblyLocation),true);
							}
						}
					}
				}
				catch (NullReferenceException)
				{
					// Nothing requires downloading if the caught even is hit.
				}
			}
			#endregion

			// Download the Files (if some were specified)
			if (Download)
			{
				// ShowDialog blocks until the managed form closes, so the preference and Feature
				// files below are written after its downloads.
				if (DownloadSetByCLR)
				{
					try
					{
						ShowDownloadForm();
					}
					catch (System.Runtime.InteropServices.SEHException)
					{
						SecondaryDownloadForm tempForm = new SecondaryDownloadForm();
						tempForm.DownloadList = DownloadList;
						tempForm.ShowDialog();
					}
				}
				else
				{
					SecondaryDownloadForm tempForm = new SecondaryDownloadForm();
					tempForm.DownloadList = DownloadList;
					tempForm.ShowDialog();
				}

				
			}

			// Save the preferences files
			//COpy preferences from XML file to internal directory
			if (component.bHasPrefs)
			{
				// Save the widget's preferences linking information in the Feature.xml file
				string strWidgetFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				// Path.GetFileName keeps only the last segment of the component name, e.g.
				// Tools\Clock gives ...\ComponentPrefs\Clock.xml; the Features file below uses the
				// same rule.
				strWidgetFile = strWidgetFile + @"\Dashboard\ComponentPrefs\" + Path.GetFileName(component.strComponentName) + ".xml";
				featureFile.strPrefsLocation = strWidgetFile;

				// StreamWriter creates or overwrites the file, and the elements are written by
				// hand with tab nesting.
				StreamWriter WidgetFileOut = new StreamWriter(strWidgetFile);
				WidgetFileOut.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
				WidgetFileOut.WriteLine("<" + component.Preferences.strRootNode + ">");

				try
				{
					// Element names are written as given, while values go through
					// SecurityElement.Escape, so a<b&c becomes a&lt;b&amp;c. A null Preference
					// array or entry throws before its opening tag is written, and a null
					// SubPreference list is caught inside, so each opened element is still closed.
					for (int x=0; x < component.Preferences.Preference.Length;x++)
					{
					
						WidgetFileOut.WriteLine("\t<" + component.Preferences.Preference[x].strName + ">");
			
						try
						{
							for (int y=0; y < component.Preferences.Preference[x].SubPreference.Length;y++)
							{
								WidgetFileOut.WriteLine("\t\t<" + component.Preferences.Preference[x].SubPreference[y].strName + ">" + SecurityElement.Escape(component.Preferences.Preference[x].SubPreference[y].strValue) + "</" + component.Preferences.Preference[x].SubPreference[y].strName + ">");
							}
						}
						catch (NullReferenceException)
						{
							// Nothing wrong happened.  Subpreferences are not requided.
						}
			
						WidgetFileOut.WriteLine("\t</" + component.Preferences.Preference[x].strName + ">");
					}
				}
				catch (NullReferenceException)
				{
					// Nothing wrong happened.  Preferences are not requided.
				}

				try
				{
					// BarePreference entries follow all Preference groups as single-level elements
					// directly under the root.
					for (int x=0; x < component.Preferences.BarePreference.Length;x++)
					{			
						WidgetFileOut.WriteLine("\t<" + component.Preferences.BarePreference[x].strName + ">" + SecurityElement.Escape(component.Preferences.BarePreference[x].strValue) + "</" + component.Preferences.BarePreference[x].strName + ">");
					}
				}
				catch (NullReferenceException)
				{
					// Nothing wrong happened.  Barepreferences are not requided.
				}

				WidgetFileOut.WriteLine("</" + component.Preferences.strRootNode + ">");
				WidgetFileOut.Close();
			}

			// Now Write out the Feature.xml file.
			FeatureSerializer.Serialize(ref featureFile,Application.StartupPath + @"\Features\" + Path.GetFileName(component.strComponentName) + ".xml");

			// Save settings to Dashboard Preferences file
			PrefsClass dbPrefs = new PrefsClass();
			// Preferences are read fresh here, and AddFeature receives the same Features path as
			// the file just serialized, so the entry and the file refer to one another.
			PrefsSerializer.Deserialize(ref dbPrefs);
			dbPrefs.igGroup.AddFeature(component.nComponentSize,Application.StartupPath + @"\Features\" + Path.GetFileName(component.strComponentName) + ".xml",component.strComponentName,component.strComponentName,false,true);
			PrefsSerializer.Serialize(ref dbPrefs);

			// Sent only after the preferences are saved, so the file already lists the new feature
			// when the window with handle nHandle receives 0x0402.
			SendMessage(dbPrefs.nHandle, 0x0402, 0, 0);

			return true;
		}

		/// <summary>
		/// Follows the same steps as InstallComponentVersion2, adding a requirements check before
		/// dependencies are handled and a restart path when bRestartRequired is set.
		/// </summary>
		private bool InstallComponentVersion21(string PIMSXMLURL)
		{
			bool Download = false;

			// Load the componet's config file.
			InstallComponent_v21 component = new InstallComponent_v21();

			try
			{
				InstallComponentSerializerV21.Deserialize(ref component,Path.GetTempPath() + "newcomponent.xml");
			}
			catch (IOException)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.CannotAccessInstallFile,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}

			StringBuilder temp = new StringBuilder(Application.StartupPath);
			bool DownloadSetByCLR = false;
			ArrayList DownloadList = new ArrayList();
			try
			{
				InitializeDownload(temp);
				DownloadSetByCLR = true;
			}
			catch (NullReferenceException)
			{
				DownloadSetByCLR = false;
			}
			catch (TypeLoadException)
			{
				// downloader.dll is missing or lacks the entry point: the SecondaryDownloadForm downloads the files.
				DownloadSetByCLR = false;
			}

			StringBuilder RemoteCom;
			StringBuilder LocalCom;

			#region prep http downloads of the file
			// Same case-sensitive http/https test and target naming as in
			// InstallComponentVersion2.
			if (component.strAssemblyLocation.IndexOf("http://") != -1 || component.strAssemblyLocation.IndexOf("https://") != -1)
			{
				// Any URI location is a web site, so we will assume that the Dashboard Component is to
				// be downloaded.
				RemoteCom = new StringBuilder(component.strAssemblyLocation);
				LocalCom = new StringBuilder(Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(URI.GetRemoteFileName(component.strAssemblyLocation)));
				if (DownloadSetByCLR)
				{
					AddFileToList(RemoteCom,LocalCom);
				}
				SecondaryDownloadFile tmpFile = new SecondaryDownloadFile(RemoteCom.ToString(),LocalCom.ToString());
				DownloadList.Add(tmpFile);
				Download = true;
			}
			else
			{
				// If we did not get a URI, then we will assume that the Dashboard component is a file
				// on the local machine or a UNC path.
				try
				{
					File.Copy(component.strAssemblyLocation,Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(component.strAssemblyLocation),true);
				}
				catch (IOException)
				{
					MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.InstallFileInUse,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			#endregion

			#region Requires Tag
			// Starts true, so a component without requirements, or one whose Requires is null,
			// passes.
			bool passRequirementFile = true;
			if (component.bHasRequirements)
			{
				passRequirementFile = true;
				string tempReqFilename = "";
				try
				{
					// Each requirement's File must exist after its placeholders are replaced; one
					// missing file fails the whole check, yet the loop keeps going. A null entry
					// or File ends the loop early with the result reached so far.
					for (int x=0; x < component.Requires.Requirement.Length; x++)
					{
						tempReqFilename = component.Requires.Requirement[x].File;
						// Replacements run in this order, so %System%\x.dll becomes the system
						// folder followed by \x.dll; a name without placeholders is checked as
						// written, relative to the current directory.
						tempReqFilename = tempReqFilename.Replace("%Windir%",URI.GetLastDirectory(Environment.GetFolderPath(Environment.SpecialFolder.System)));
						tempReqFilename = tempReqFilename.Replace("%System%",Environment.GetFolderPath(Environment.SpecialFolder.System));
						tempReqFilename = tempReqFilename.Replace("%ProgramFiles%",Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

						if (!File.Exists(tempReqFilename))
						{
							passRequirementFile = false;
						}
					}
				}
				catch (NullReferenceException)
				{
					// nothing needs happened
				}

				// The message lists the Name of every requirement after two line breaks; the
				// assembly placed above stays in Downloaded Components.
				if (passRequirementFile == false)
				{
					string failedrequirements = currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.RequirementsNotMet;
					failedrequirements += Environment.NewLine;
					failedrequirements += Environment.NewLine;
					for (int x=0;x<component.Requires.Requirement.Length;x++)
					{
						failedrequirements += component.Requires.Requirement[x].Name + Environment.NewLine;
					}
					MessageBox.Show(failedrequirements,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			#endregion

			#region create featureFile for Feature.xml
			Feature featureFile = new Feature();
			featureFile.ctType.strContentType = "Assembly";
			featureFile.strAssemblyLocation = Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(component.strAssemblyLocation);
			featureFile.strClassName = component.strClassName;
			featureFile.strDescription = component.strDescription;
			featureFile.strName = component.strComponentName;
			featureFile.strPIMSXMLLocation = "";
			featureFile.strPublisher = component.strPublisher;
			featureFile.strHomepage = component.strSupportURL;
			#endregion

			#region prep http downloads for dependicies
			// Dependency handling is the same as in InstallComponentVersion2.
			if (component.bHasDepends)
			{
				try
				{
					for (int x=0; x < component.Dependencies.Dependency.Length;x++)
					{
						if(component.Dependencies.Dependency[x].strAssemblyLocation.IndexOf("http://") != -1 || component.Dependencies.Dependency[x].strAssemblyLocation.IndexOf("https://") != -1)
						{
							if (component.Dependencies.Dependency[x].strFolder == "Components")
							{
								RemoteCom = new StringBuilder(component.Dependencies.Dependency[x].strAssemblyLocation);
								LocalCom = new StringBuilder(Application.StartupPath + @"\Downloaded Components\" + Path.GetFileName(URI.GetRemoteFileName(component.Dependencies.Dependency[x].strAssemblyLocation)));
								if (DownloadSetByCLR)
								{
									AddFileToList(RemoteCom,LocalCom);
								}
								SecondaryDownloadFile tmpFile = new SecondaryDownloadFile(RemoteCom.ToString(),LocalCom.ToString());
								DownloadList.Add(tmpFile);
							}
							else
							{
								RemoteCom = new StringBuilder(component.Dependencies.Dependency[x].strAssemblyLocation);
								LocalCom = new StringBuilder(Application.StartupPath + @"\Images\" + Path.GetFileName(URI.GetRemoteFileName(component.Dependencies.Dependency[x].strAssemblyLocation)));
								if (DownloadSetByCLR)
								{
									AddFileToList(RemoteCom,LocalCom);
								}
								SecondaryDownloadFile tmpFile = new SecondaryDownloadFile(RemoteCom.ToString(),LocalCom.ToString());
								DownloadList.Add(tmpFile);
							}
							Download = true;
						}
						else
						{
							if (component.Dependencies.Dependency[x].strFolder == "Images")
							{
								File.Copy(component.Dependencies.Dependency[x].strAssemblyLocation,Application.StartupPath + @"\Images\" + Path.GetFileName(component.Dependencies.Dependency[x].strAssemblyLocation),true);
							}
							else if (component.Dependencies.Dependency[x].strFolder == "Components")
							{
								File.Copy(component.Dependencies.Dependency[x].strAssemblyLocation,Application.StartupPath + @"\Downloaded Components\" +  Path.GetFileName(component.Dependencies.Dependency[x].strAssemblyLocation),true);
							}
						}
					}
				}
				catch (NullReferenceException)
				{
					// Nothing requires downloading if the caught even is hit.
				}
			}
			#endregion

			#region Download the Files
			// As in InstallComponentVersion2, the managed form replaces the native one when
			// ShowDownloadForm throws SEHException or the downloader never initialized.
			if (Download)
			{
				if (DownloadSetByCLR)
				{
					try
					{
						ShowDownloadForm();
					}
					catch (System.Runtime.InteropServices.SEHException)
					{
						SecondaryDownloadForm tempForm = new SecondaryDownloadForm();
						tempForm.DownloadList = DownloadList;
						tempForm.ShowDialog();
					}
				}
				else
				{
					SecondaryDownloadForm tempForm = new SecondaryDownloadForm();
					tempForm.DownloadList = DownloadList;
					tempForm.ShowDialog();
				}
				
			}
			#endregion

			#region  Save the preferences files
			//COpy preferences from XML file to internal directory
			if (component.bHasPrefs)
			{
				// Save the widget's preferences linking information in the Feature.xml file
				string strWidgetFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				// Same naming rule as in InstallComponentVersion2: only the last segment of the
				// component name is used.
				strWidgetFile = strWidgetFile + @"\Dashboard\ComponentPrefs\" + Path.GetFileName(component.strComponentName) + ".xml";
				featureFile.strPrefsLocation = strWidgetFile;

				StreamWriter WidgetFileOut = new StreamWriter(strWidgetFile);
				WidgetFileOut.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
				WidgetFileOut.WriteLine("<" + component.Preferences.strRootNode + ">");

				try
				{
					for (int x=0; x < component.Preferences.Preference.Length;x++)
					{
					
						WidgetFileOut.WriteLine("\t<" + component.Preferences.Preference[x].strName + ">");
			
						try
						{
							for (int y=0; y < component.Preferences.Preference[x].SubPreference.Length;y++)
							{
								WidgetFileOut.WriteLine("\t\t<" + component.Preferences.Preference[x].SubPreference[y].strName + ">" + SecurityElement.Escape(component.Preferences.Preference[x].SubPreference[y].strValue) + "</" + component.Preferences.Preference[x].SubPreference[y].strName + ">");
							}
						}
						catch (NullReferenceException)
						{
							// Nothing wrong happened.  Subpreferences are not requided.
						}
			
						WidgetFileOut.WriteLine("\t</" + component.Preferences.Preference[x].strName + ">");
					}
				}
				catch (NullReferenceException)
				{
					// Nothing wrong happened.  Preferences are not requided.
				}

				try
				{
					for (int x=0; x < component.Preferences.BarePreference.Length;x++)
					{			
						WidgetFileOut.WriteLine("\t<" + component.Preferences.BarePreference[x].strName + ">" + SecurityElement.Escape(component.Preferences.BarePreference[x].strValue) + "</" + component.Preferences.BarePreference[x].strName + ">");
					}
				}
				catch (NullReferenceException)
				{
					// Nothing wrong happened.  Barepreferences are not requided.
				}

				WidgetFileOut.WriteLine("</" + component.Preferences.strRootNode + ">");
				WidgetFileOut.Close();
			}
			#endregion

			#region Save Settings to Dashboard Preferences file
			// Now Write out the Feature.xml file.
			FeatureSerializer.Serialize(ref featureFile,Application.StartupPath + @"\Features\" + Path.GetFileName(component.strComponentName) + ".xml");

			// Save settings to Dashboard Preferences file
			PrefsClass dbPrefs = new PrefsClass();
			// Read after the Feature file is written. An nHandle of 0 skips the shutdown message
			// and dialog below, but not the dbstart.exe launch at the end.
			PrefsSerializer.Deserialize(ref dbPrefs);
			if (component.bRestartRequired && dbPrefs.nHandle != 0)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.MustRestartToFinishInstall,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,MessageBoxButtons.OK,MessageBoxIcon.Information);
				// 0x0403 is sent before StartForm is shown modally, and the preferences are read
				// again after it closes so AddFeature works on the file as it stands then.
				SendMessage(dbPrefs.nHandle, 0x0403, 0, 0);
				StartForm startForm = new StartForm();
				startForm.ShowDialog();
				PrefsSerializer.Deserialize(ref dbPrefs);
			}
			// Registers the feature in whichever copy was read last, then saves it.
			dbPrefs.igGroup.AddFeature(component.nComponentSize,Application.StartupPath + @"\Features\" + Path.GetFileName(component.strComponentName) + ".xml",component.strComponentName,component.strComponentName,false,true);
			PrefsSerializer.Serialize(ref dbPrefs);
			#endregion

			// Without a restart the window receives 0x0402 as in version 2.0; with one,
			// dbstart.exe is started from the startup folder instead.
			if (component.bRestartRequired == false)
			{
				SendMessage(dbPrefs.nHandle, 0x0402, 0, 0);
			}
			else
			{
				// Backslashes are swapped for the platform separator, which leaves a Windows path
				// unchanged.
				System.Diagnostics.Process.Start((Application.StartupPath + @"\dbstart.exe").Replace('\\', Path.DirectorySeparatorChar));
			}

			return true;
		}
		#endregion
	}
}
