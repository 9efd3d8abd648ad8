/*
 * Writes the files that register a fixed set of Dashboard components and adds each one to the
 * user's feature list. Each Install method repeats one sequence. It writes a feature XML file
 * under the Features folder beside the executable, and for some components it also writes starting
 * preferences XML under the user's roaming application data. It then calls
 * pcPrefs.igGroup.AddFeature with a category number, the feature file path and display names. A
 * feature file's PrefsLocation holds the exact path its prefs file is written to. The methods
 * share no state beyond the PrefsClass passed in, and each overwrites files it wrote before.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;


namespace QuaviLor.Dashboard.Installer

{
	/// <summary>
	///  Pre-installation utilities for common Dashboard Components
	/// </summary>

	public sealed class DashInstallPre
	{
		/// <summary>
		/// Builds the prefs path, writes the feature file that points at it, writes the default
		/// prefs there, and then registers the feature. The Features folder under the startup path
		/// and the Dashboard\ComponentPrefs folder under application data must already exist,
		/// because StreamWriter creates files but not directories.
		/// </summary>
		public static void InstallEmailChecker(ref PrefsClass pcPrefs)
		{
			/****************************************/
			/* First, generate the Email Checker 	*/
			/* feature file.						*/
			/****************************************/

			string strEmailPrefs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			// This one variable supplies both the PrefsLocation written into the feature file and
			// the path the default prefs are written to, so the two can't drift apart.
			strEmailPrefs += "\\Dashboard\\ComponentPrefs\\Email Checker.xml";

			// A StreamWriter opened on a path creates or overwrites the file and writes UTF-8,
			// which matches the header line. Running the installer again replaces the feature file
			// instead of appending to it.
			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\Email Checker.xml");

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");

			sw.WriteLine("<DashboardFeature name=\"Email Checker\">");
			sw.WriteLine("\t<Homepage>http://www.widgetmaker.example</Homepage>");
			sw.WriteLine("\t<Publisher>Example Vendor Inc.</Publisher>");
			sw.WriteLine("\t<Description>Email Checker Component for Dashboard</Description>");
			sw.WriteLine("\t<ContentType type=\"Assembly\"></ContentType>");
			sw.WriteLine("\t<ClassName>QuaviLor.Dashboard.EmailChecker.EmailCheckerControl</ClassName>");
			// AssemblyLocation only names a DLL in the Downloaded Components folder beside the
			// executable. Nothing here copies the DLL or checks that it exists.
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\QuaviLor.Dashboard.EmailChecker.dll</AssemblyLocation>");
			sw.WriteLine("\t<PrefsLocation>" + strEmailPrefs + "</PrefsLocation>");
			sw.WriteLine("</DashboardFeature>");

			// Closing flushes the buffered text, so the feature file is complete before the prefs
			// file is opened.
			sw.Close();

			/************************************************/
			/* Now create the initial prefs for the user	*/
			/* This could use serialization, but this		*/
			/* method is somewhat faster.					*/
			/************************************************/

			sw = new StreamWriter(strEmailPrefs);

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sw.WriteLine("<EmailPrefs>");
			sw.WriteLine("\t<PlaySound>false</PlaySound>");
			sw.WriteLine("\t<SoundToPlay/>");
			// The defaults turn sound off, leave the sound file and account list empty, and write
			// the Interval as a literal whose unit is left to whatever reads it.
			sw.WriteLine("\t<Interval>300000</Interval>");
			sw.WriteLine("\t<Accounts/>");
			sw.WriteLine("</EmailPrefs>");

			// The feature is registered only after both files are written and closed. If either
			// write throws, nothing is added to the feature list.
			sw.Close();

			/************************************************/
			/* Now abuse the heirarchy model to add the 	*/
			/* new component to the master feature list.	*/
			/* Under the Communications [100] category.		*/
			/************************************************/

			pcPrefs.igGroup.AddFeature(100,Application.StartupPath + "\\Features\\Email Checker.xml",
				"Email Checker", "Email Checker", false, true);

		}

		/// <summary>
		/// Follows the same sequence as InstallEmailChecker. The difference is that the default
		/// prefs list every matching image file found directly in the user's My Pictures folder, so
		/// the slide show starts with pictures already on the machine.
		/// </summary>
		public static void InstallSlide(ref PrefsClass pcPrefs)
		{
			/****************************************/
			/* First, generate the Slide Show 		*/
			/* feature file.						*/
			/****************************************/

			string strSlidePrefs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string strMyPics = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			strSlidePrefs += "\\Dashboard\\ComponentPrefs\\Slide Show.xml";
			// My Pictures is appended to the Personal folder path. If that folder doesn't exist,
			// the check below leaves the image list empty.
			strMyPics += "\\My Pictures";

			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\Slide Show.xml");

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");

			sw.WriteLine("<DashboardFeature name=\"Slide Show\">");
			sw.WriteLine("\t<Homepage>http://www.widgetmaker.example</Homepage>");
			sw.WriteLine("\t<Publisher>Example Vendor Inc.</Publisher>");
			sw.WriteLine("\t<Description>Slide Show</Description>");
			sw.WriteLine("\t<ContentType type=\"Assembly\"></ContentType>");
			sw.WriteLine("\t<ClassName>QuaviLor.Dashboard.SlideShow.SlideShowControl</ClassName>");
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\QuaviLor.Dashboard.SlideShow.dll</AssemblyLocation>");
			sw.WriteLine("\t<PrefsLocation>" + strSlidePrefs + "</PrefsLocation>");
			sw.WriteLine("</DashboardFeature>");

			sw.Close();

			/************************************************/
			/* Now create the initial prefs for the user	*/
			/* This could use serialization, but this		*/
			/* method is somewhat faster.					*/
			/************************************************/

			sw = new StreamWriter(strSlidePrefs);

			// Unlike the other prefs files, this one has no XML declaration line, and the root
			// element comes first.
			sw.WriteLine("<SlideShowPrefs>");
			sw.WriteLine("\t<Images>");

			if (Directory.Exists(strMyPics))
			{
				// GetFiles with no pattern returns only files directly in the folder, so pictures
				// inside subfolders are never listed.
				string[] _strFiles = Directory.GetFiles(strMyPics);
				FileInfo theInfo;

				foreach(string strFile in _strFiles)
				{
					theInfo = new FileInfo(strFile);
					// Lowercasing with the invariant culture makes the match case-insensitive. For
					// example, Photo.JPG yields .jpg and is accepted, while a file with no
					// extension yields an empty string and is skipped.
					string strExt = theInfo.Extension.ToLowerInvariant();

					// The non-short-circuit | evaluates every comparison. A match on any one
					// extension writes the file's full path as an ImageURI.
					if(strExt == ".bmp" | strExt == ".gif" | strExt == ".png" | strExt == ".jpg" | strExt == ".jpeg")
					{
						// Escaping keeps file names with XML-special characters valid, e.g. "Tom &
						// Jerry.jpg" becomes "Tom &amp; Jerry.jpg".
						sw.WriteLine("\t\t<ImageURI>" + System.Security.SecurityElement.Escape(strFile) + "</ImageURI>");
					}

					GC.ReRegisterForFinalize(theInfo);
					theInfo = null;
				}
			}

			// The Images element is closed even when no file matched or the folder was missing,
			// which gives an empty image list.
			sw.WriteLine("\t</Images>");
			sw.WriteLine("</SlideShowPrefs>");

			sw.Close();

			/************************************************/
			/* Now abuse the heirarchy model to add the 	*/
			/* new component to the master feature list.	*/
			/* Under the Cool category.						*/
			/************************************************/

			pcPrefs.igGroup.AddFeature(192,Application.StartupPath + "\\Features\\Slide Show.xml",
				"Slide Show", "Slide Show", false, true);

			GC.Collect();
		}

		/// <summary>
		/// Writes only a feature file and registers it. Without a PrefsLocation element, no prefs
		/// file is created or referenced for this component.
		/// </summary>
		public static void InstallClock(ref PrefsClass pcPrefs)
		{
			/************************************************/
			/* Since the clock control doesn't require any	*/
			/* prefs, simply generate the Feature xml file.	*/
			/************************************************/

			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\Longhorn Clock.xml");

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sw.WriteLine("<DashboardFeature name=\"Longhorn Clock\">");
			sw.WriteLine("\t<Homepage>http://www.clockworks.example</Homepage>");
			sw.WriteLine("\t<Publisher>Sample Components Co.</Publisher>");
			sw.WriteLine("\t<Description>Longhorn Clock</Description>");
			sw.WriteLine("\t<ContentType type=\"Assembly\"></ContentType>");
			sw.WriteLine("\t<ClassName>DorviVio.Dashboard.LonghornClock.Clock</ClassName>");
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\DorviVio.Dashboard.LonghornClock.dll</AssemblyLocation>");
			sw.WriteLine("</DashboardFeature>");

			sw.Close();

			/************************************************/
			/* Now abuse the heirarchy model to add the 	*/
			/* new component to the master feature list.	*/
			/* Under the Miscelaneous [120] category.		*/
			/************************************************/

			pcPrefs.igGroup.AddFeature(120,Application.StartupPath + "\\Features\\Longhorn Clock.xml",
				"Longhorn Clock", "Longhorn Clock", false, true);

		}

		/// <summary>
		/// Has the same shape as InstallClock: a feature file with no PrefsLocation, then
		/// registration under its own category number.
		/// </summary>
		public static void InstallMedia(ref PrefsClass pcPrefs)
		{
			/************************************************/
			/* Since the Media Player component doesn't 	*/
			/* require any prefs, simply generate the 		*/
			/* feature file.								*/
			/************************************************/

			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\Media Player.xml");

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");

			sw.WriteLine("<DashboardFeature name=\"Media Player\">");
			sw.WriteLine("\t<Homepage>http://www.clockworks.example</Homepage>");
			sw.WriteLine("\t<Publisher>Sample Components Co.</Publisher>");
			sw.WriteLine("\t<Description>Media Player</Description>");
			sw.WriteLine("\t<ContentType type=\"Assembly\"></ContentType>");
			sw.WriteLine("\t<ClassName>DorviVio.Dashboard.MediaPlayer.WMP</ClassName>");
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\DorviVio.Dashboard.MediaPlayer.dll</AssemblyLocation>");
			sw.WriteLine("</DashboardFeature>");

			sw.Close();

			/************************************************/
			/* Now abuse the heirarchy model to add the 	*/
			/* new component to the master feature list.	*/
			/* Under the Entertainment [160] category.		*/
			/************************************************/

			pcPrefs.igGroup.AddFeature(160,Application.StartupPath + "\\Features\\Media Player.xml",
				"Media Player", "Media Player", false, true);

		}

		/// <summary>
		/// Follows the email checker sequence, with a one-entry prefs file whose Section defaults
		/// to Main.
		/// </summary>
		public static void InstallTC(ref PrefsClass pcPrefs)
		{

			/********************************************/
			/* First, generate the prefs that will      */
			/* be stored in the ComponentPrefs dir.     */
			/********************************************/

			string strTCPrefs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			// The file name Tech Critic.xml differs from the display name Tech-Critic News. The
			// display name is the one used in the feature file's name attribute and passed to
			// AddFeature.
			strTCPrefs += "\\Dashboard\\ComponentPrefs\\Tech Critic.xml";

			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\Tech Critic.xml");

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");

			sw.WriteLine("<DashboardFeature name=\"Tech-Critic News\">");
			sw.WriteLine("\t<Homepage>http://www.newsreview.example</Homepage>");
			sw.WriteLine("\t<Publisher>Example Vendor Inc.</Publisher>");
			sw.WriteLine("\t<Description>Tech-Critic News Component for Dashboard</Description>");
			// In XML, this self-closing ContentType element is equivalent to the empty start and
			// end tag pair the other feature files use, so the type attribute reads the same.
			sw.WriteLine("\t<ContentType type=\"Assembly\"/>");
			sw.WriteLine("\t<ClassName>QuaviLor.Dashboard.TechCritic.TechCriticControl</ClassName>");
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\QuaviLor.Dashboard.TechCritic.dll</AssemblyLocation>");
			sw.WriteLine("\t<PrefsLocation>" + strTCPrefs + "</PrefsLocation>");
			sw.WriteLine("</DashboardFeature>");

			sw.Close();

			/************************************************/
			/* Now create the initial prefs for the user.	*/
			/* This can use serialization, but this			*/
			/* method is somewhat faster.					*/
			/************************************************/

			sw = new StreamWriter(strTCPrefs);

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sw.WriteLine("<TCPrefs>");
			sw.WriteLine("\t<Section>Main</Section>");
			sw.WriteLine("</TCPrefs>");

			// Registered under the same category number as the email checker, and only after the
			// prefs file is closed.
			sw.Close();

			/************************************************/
			/* Now add this new feature to the master list. */
			/************************************************/

			pcPrefs.igGroup.AddFeature(100,Application.StartupPath + "\\Features\\Tech Critic.xml",
				"Tech-Critic News", "Tech-Critic News", false, true);

		}

		/// <summary>
		/// Writes the stock watcher's feature file and default prefs, then registers it. Both files
		/// use the lowercase name stocks.xml, unlike the names the other methods use.
		/// </summary>
		public static void InstallStocks(ref PrefsClass pcPrefs)
		{
			/*****************************************/
			/* First, create the Feature file so 	 */
			/* that DB will recognize it.		 */
			/*****************************************/

			string strStockPrefs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			strStockPrefs += "\\Dashboard\\ComponentPrefs\\stocks.xml";

			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\stocks.xml");

			// The space after the declaration is allowed, because XML permits whitespace between
			// the declaration and the root element.
			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?> ");

			sw.WriteLine("<DashboardFeature name=\"Stock Watcher\">");
			sw.WriteLine("\t<Homepage>http://www.widgetmaker.example</Homepage>");
			sw.WriteLine("\t<Publisher>Example Vendor Inc.</Publisher>");
			sw.WriteLine("\t<Description>Stock Watcher Component for Dashboard</Description>");
			sw.WriteLine("\t<ContentType type=\"Assembly\"></ContentType>");
			sw.WriteLine("\t<ClassName>QuaviLor.Dashboard.StockWatcher.StockControl</ClassName>");
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\QuaviLor.Dashboard.StockWatcher.dll</AssemblyLocation>");
			sw.WriteLine("\t<PrefsLocation>" + strStockPrefs + "</PrefsLocation>");
			sw.WriteLine("</DashboardFeature>");

			sw.Close();

			/*****************************************/
			/* Now create the initial prefs for the  */
			/* user.				 */
			/*****************************************/

			sw = new StreamWriter(strStockPrefs);

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?> ");

			sw.WriteLine("<StockPrefs>");
			// The default prefs hold a Tick literal and a Listing of four Company symbols, one
			// element each. The list is fixed text rather than read from anywhere.
			sw.WriteLine("\t<Tick>300000</Tick>");
			sw.WriteLine("\t<Listing>");
			sw.WriteLine("\t\t<Company>MSFT</Company>");
			sw.WriteLine("\t\t<Company>IBM</Company>");
			sw.WriteLine("\t\t<Company>AOL</Company>");
			sw.WriteLine("\t\t<Company>INTC</Company>");
			sw.WriteLine("\t</Listing>");
			sw.WriteLine("</StockPrefs>");

			sw.Close();

			pcPrefs.igGroup.AddFeature(100,Application.StartupPath + "\\Features\\stocks.xml","Stock Watcher", "Stock Watcher", false, true);
		}

		/// <summary>
		/// Writes the quicklaunch feature file and a prefs file with three starting shortcuts. It
		/// then registers the feature with the last AddFeature flag set to false, where every other
		/// method here passes true.
		/// </summary>
		public static void InstallQuicklaunch (ref PrefsClass pcPrefs)
		{
			/********************************************/
			/* First, generate the prefs that will      */
			/* be stored in the ComponentPrefs dir.     */
			/********************************************/
			string strQuicklaunchPrefs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			strQuicklaunchPrefs += "\\Dashboard\\ComponentPrefs\\Quicklaunch.xml";

			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Features\\Quicklaunch.xml");
			
			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?> ");
			sw.WriteLine("<DashboardFeature name=\"Quicklaunch\">");
			sw.WriteLine("\t<Homepage>http://www.widgetmaker.example</Homepage>");
			sw.WriteLine("\t<Publisher>Example Vendor Inc.</Publisher>");
			sw.WriteLine("\t<Description>Quicklaunch Component for Dashboard</Description>");
			sw.WriteLine("\t<ContentType type=\"Assembly\"></ContentType>");
			sw.WriteLine("\t<ClassName>QuaviLor.Dashboard.QuickLaunch.QuickLaunchControl</ClassName>");
			sw.WriteLine("\t<AssemblyLocation>" + Application.StartupPath + "\\Downloaded Components\\QuaviLor.Dashboard.QuickLaunch.dll</AssemblyLocation>");
			sw.WriteLine("\t<PrefsLocation>" + strQuicklaunchPrefs + "</PrefsLocation>");
			sw.WriteLine("</DashboardFeature>");

			sw.Close();

			/********************************************/
			/* Now create the initial prefs for the     */
			/* user. [Possible Serialization]           */
			/********************************************/

			sw = new StreamWriter(strQuicklaunchPrefs);

			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?> ");
			sw.WriteLine("<QuicklaunchPrefs>");
			// Each shortcut's uri is the Program Files folder path plus a fixed relative path to
			// an executable. The file's existence is not checked, so a shortcut can point at a
			// program that isn't installed.
			sw.WriteLine("\t<Shortcut name=\"Internet Explorer\" uri=\"" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)+ "\\Internet Explorer\\iexplore.exe\"/>");
			sw.WriteLine("\t<Shortcut name=\"Outlook Express\" uri=\"" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)+ "\\Outlook Express\\msimn.exe\"/>");
			sw.WriteLine("\t<Shortcut name=\"Media Player\" uri=\"" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)+ "\\Windows Media Player\\wmplayer.exe\"/>");
			sw.WriteLine("</QuicklaunchPrefs>");

			sw.Close();

			/********************************************/
			/* Now abuse the heirachy model to add the 	*/
			/* new component to the master feature list.*/
			/********************************************/

			pcPrefs.igGroup.AddFeature(100,Application.StartupPath + "\\Features\\Quicklaunch.xml",
										"Quicklaunch","Quicklaunch",false, false);
		}
	}
}
