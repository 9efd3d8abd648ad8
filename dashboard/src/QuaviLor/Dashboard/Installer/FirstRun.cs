/*
 * Prepares per-user folders, folders beside the executable and a default preferences XML document
 * for the dashboard's first launch. CreateFirstRunFiles creates the directories and then reads a
 * per-user registry value. If the prefs file is missing or that value is "true", it calls
 * CreatePrefsFileOnly and stores "false", so later starts keep the user's file.
 * CreatePrefsFileOnly needs the Dashboard folder to exist already, which is why the directories
 * come first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32; 
using QuaviLor.Dashboard;
namespace QuaviLor.Dashboard.Installer
{
	public sealed class FirstRun
	{

		/// <summary>
		/// Overwrites any existing prefs.xml under roaming AppData; StreamWriter throws if the
		/// Dashboard folder there has not been created yet.
		/// </summary>
		public static void CreatePrefsFileOnly()
		{
		
			string fileLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			fileLocation += "\\Dashboard\\prefs.xml";
			StreamWriter sw = new StreamWriter(fileLocation);

			sw.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
			sw.WriteLine(@"<Dashboard>");
			sw.WriteLine("\t<Prefs>");
			sw.WriteLine("\t\t<Side>Right</Side>");
			sw.WriteLine("\t\t<CloseWarning>true</CloseWarning>");
			sw.WriteLine("\t\t<CurrentTheme>V1</CurrentTheme>");
			sw.WriteLine("\t\t<WorkingScreen>0</WorkingScreen>");
			sw.WriteLine("\t\t<ShowSplash>true</ShowSplash>");
			sw.WriteLine("\t\t<BrowserLocation>iexplore.exe</BrowserLocation>");
			sw.WriteLine("\t\t<AutoHide>false</AutoHide>");
			sw.WriteLine("\t\t<DoFading>true</DoFading>");
			sw.WriteLine("\t\t<UpdateNextStart>false</UpdateNextStart>");
			sw.WriteLine("\t\t<CheckForUpdates>true</CheckForUpdates>");

			// With exactly one language file, English is written without asking; with zero, or two
			// or more, the picker form's returned string goes into the element as it is.
			string[] languageDir = Directory.GetFiles(Application.StartupPath + "\\Language Files", "*.xml");
			if(languageDir.Length == 1)
			{
				sw.WriteLine("\t\t<CurrentLanguage>English</CurrentLanguage>");
			}
			else
			{
				FirstRunLanguageForm firstRunLanguageForm = new FirstRunLanguageForm();
				sw.WriteLine("\t\t<CurrentLanguage>" + firstRunLanguageForm.ShowForm() + @"</CurrentLanguage>");
			}

			sw.WriteLine("\t</Prefs>");
			// The Installed section starts empty.
			sw.WriteLine("\t<Installed>");
			sw.WriteLine("\t</Installed>");
			sw.WriteLine(@"</Dashboard>");
			
			sw.Close();
		}
		public static bool CreateFirstRunFiles()
		{
			// Stays false unless defaults are written, so the caller learns whether this start ran
			// first-run setup.
			bool ranFirstRun = false;
			string fileLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string working = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string prefsLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

			fileLocation += "\\Dashboard";
			working += "\\Dashboard\\ComponentPrefs";
			prefsLocation += "\\Dashboard\\prefs.xml";
			if ( ! Directory.Exists ( System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Dashboard" ))
			{
				Directory.CreateDirectory ( System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Dashboard" );
			}
			if ( ! Directory.Exists ( System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\ComponentPrefs" ))
			{
				Directory.CreateDirectory (System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\ComponentPrefs" );
			}
			if( ! Directory.Exists ( System.Windows.Forms.Application.StartupPath + "\\Features" ))
			{
				Directory.CreateDirectory ( System.Windows.Forms.Application.StartupPath + "\\Features" );
			}
			if( ! Directory.Exists( System.Windows.Forms.Application.StartupPath + "\\Downloaded Components" ))
			{
				Directory.CreateDirectory ( System.Windows.Forms.Application.StartupPath + "\\Downloaded Components" );
			}
						
			// These are the same paths created just above, so both checks find them present.
			if ( ! Directory.Exists ( fileLocation ))
			{
				Directory.CreateDirectory(fileLocation);
			}
			if ( ! Directory.Exists ( working ) )
			{
				Directory.CreateDirectory ( working );
			}
			// Opened writable so FirstRun can be reset; an absent key is created, and its missing
			// FirstRun reads as null.
			RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\STOP Network Productions\\Dashboard");
			// A missing value reads as null, not "true", so then only a missing prefs file
			// triggers the defaults.
			string firstRun = (string)rk.GetValue("FirstRun");
			// Example: prefs.xml present and FirstRun "false" writes nothing and returns false;
			// FirstRun "true" rewrites the defaults.
			if( (!File.Exists(prefsLocation)) | ( firstRun == "true" ))
			{
				//Create default preferences file in AppData
				CreatePrefsFileOnly();
				rk.SetValue("FirstRun", "false");
				ranFirstRun = true;
			}
			rk.Close();
			return ranFirstRun;
		}
	}
}
