/*
 * Loads a language file into an object tree and defines the top of that tree. The LanguageClass
 * constructor passes a language name to LanguageSerializer.Deserialize. That method builds a path
 * under the program's startup folder and falls back to English.xml when the named file is missing.
 * XmlSerializer then reads the root Dashboard element into Language, then into LanguageCollection,
 * and on into the Program, ProgramScreens and Components branches. The remaining classes form the
 * Program branch: message boxes, general words, menus, tooltips, component names, quick-launch
 * menus and initialization errors, each a set of public strings or nested objects bound by element
 * name.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Translation
{
	/// <summary>
	/// XmlSerializer takes the expected root name from this attribute. A file whose root element is
	/// not Dashboard fails to deserialize with InvalidOperationException instead of loading an
	/// empty Language.
	/// </summary>
	[XmlRootAttribute("Dashboard")]
	public class Language
	{
		/// <summary>
		/// The XML element is Language while the field is ProgramItems; changing the element name
		/// breaks every existing language file.
		/// </summary>
		[XmlElement("Language")]
		public LanguageCollection ProgramItems;
	}

	/// <summary>
	/// Middle level of the tree, reached at Dashboard/Language. Example: the weather title sits at
	/// Dashboard/Language/Components/WeatherComponentPrefs/Title and is read in code as
	/// ProgramItems.Components.WeatherComponentPrefs.Title, with each step null if its element is
	/// missing.
	/// </summary>
	public class LanguageCollection {
		[XmlElement("Program")]
		public ProgramClass Program;
				
		[XmlElement("ProgramScreens")]
		public ProgramScreensClass ProgramScreens;
				
		[XmlElement("Components")]
		public ComponentsClass Components;
	}

	/// <summary>
	/// Keeps no state, so each call builds a new serializer and opens the file again.
	/// </summary>
	public class LanguageSerializer
	{
		/// <summary>
		/// Replaces the caller's reference with a newly deserialized Language, so the object
		/// theLang pointed to before is not filled in but dropped from that variable. Exceptions
		/// are not caught: a missing English.xml reaches the caller as FileNotFoundException from
		/// StreamReader, and malformed XML or a wrong root as InvalidOperationException from
		/// XmlSerializer.
		/// </summary>
		public static void Deserialize(ref Language theLang, string strLang) 
		{
			// Example: with strLang set to French, the path is the startup folder followed by
			// \Language Files\French.xml. The name is inserted as given, so a null strLang
			// concatenates as empty and the path names a file called .xml.
			string inFileName = Application.StartupPath + "\\Language Files\\" + strLang + ".xml";
			// Only existence is checked, not content, so a file that exists for the chosen
			// language is used even if it later fails to parse, and English is not tried in that
			// case.
			if (!File.Exists(inFileName))
				inFileName = Application.StartupPath + "\\Language Files\\English.xml";

			// Built for the root type Language, with nested types reached through its fields.
			// Every class in the tree therefore needs a public parameterless constructor and
			// public fields for the serializer to create and fill.
			XmlSerializer x = new XmlSerializer(typeof(Language));
			// The using block closes the file once Deserialize returns or throws. StreamReader
			// picks the encoding from a byte order mark and otherwise reads UTF-8.
			using (StreamReader inFile = new StreamReader(inFileName))
				theLang = (Language)x.Deserialize(inFile);
		}
	}

	/// <summary>
	/// Constructing an instance performs the file read, so creating one can throw the same
	/// exceptions as Deserialize.
	/// </summary>
	public class LanguageClass {		
		[XmlElement("Language")]
		public Language CurrentLanguage;

		public LanguageClass(string strLanguage)
		{
			// This instance is replaced by the next call, which assigns a different object through
			// the ref argument.
			this.CurrentLanguage = new Language();
			// A field can be passed by ref, so Deserialize writes its result straight into
			// CurrentLanguage.
			LanguageSerializer.Deserialize(ref this.CurrentLanguage, strLanguage);
		}
	}

	/// <summary>
	/// Bound at Program/MessageBoxes through ProgramClass.MessageBoxes. Every entry is a single
	/// string except Titles, a nested object that is null when its element is absent.
	/// </summary>
	public class MessageBoxClass 
	{
        [System.Xml.Serialization.XmlElementAttribute("RepairConfirm")]
        public string RepairConfirm;

        /// <summary>
        /// The element name must match this attribute string exactly, capitals included, because
        /// XML names are case-sensitive. Other capitals leave the field null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Drarivonotrun")]
        public string Drarivonotrun;

        [System.Xml.Serialization.XmlElementAttribute("RepairComplete")]
        public string RepairComplete;

        [System.Xml.Serialization.XmlElementAttribute("ThemerNotSupported")]
        public string ThemerNotSupported;

        [System.Xml.Serialization.XmlElementAttribute("PIMS2Supported")]
        public string PIMS2Supported;

        [System.Xml.Serialization.XmlElementAttribute("ComponentInstallError")]
        public string ComponentInstallError;

        [System.Xml.Serialization.XmlElementAttribute("ComponentDownloadError")]
        public string ComponentDownloadError;

        [System.Xml.Serialization.XmlElementAttribute("ComponentUnspecifiedError")]
        public string ComponentUnspecifiedError;

        [System.Xml.Serialization.XmlElementAttribute("ComponentConfigReadError")]
        public string ComponentConfigReadError;

        [System.Xml.Serialization.XmlElementAttribute("ManagerInvalidParam")]
        public string ManagerInvalidParam;

        [System.Xml.Serialization.XmlElementAttribute("Managernotrun")]
        public string Managernotrun;

        [System.Xml.Serialization.XmlElementAttribute("MustRunOnce")]
        public string MustRunOnce;

        [System.Xml.Serialization.XmlElementAttribute("InstallerInvalidParam")]
        public string InstallerInvalidParam;

        [System.Xml.Serialization.XmlElementAttribute("Installernotrun")]
        public string Installernotrun;

        [System.Xml.Serialization.XmlElementAttribute("RetrievePublisherError")]
        public string RetrievePublisherError;

        [System.Xml.Serialization.XmlElementAttribute("NoThemeSpecified")]
        public string NoThemeSpecified;

        [System.Xml.Serialization.XmlElementAttribute("ThemeInstallernotrun")]
        public string ThemeInstallernotrun;

        [System.Xml.Serialization.XmlElementAttribute("ThemeDownloadError")]
        public string ThemeDownloadError;

        [System.Xml.Serialization.XmlElementAttribute("ThemeAlreadyInstalled")]
        public string ThemeAlreadyInstalled;

        [System.Xml.Serialization.XmlElementAttribute("ThemeInstalled")]
        public string ThemeInstalled;

        [System.Xml.Serialization.XmlElementAttribute("ChangeThemeError")]
        public string ChangeThemeError;

        [System.Xml.Serialization.XmlElementAttribute("UninstallThemeConfirm")]
        public string UninstallThemeConfirm;

        [System.Xml.Serialization.XmlElementAttribute("ThemeSelectRequired")]
        public string ThemeSelectRequired;

        [System.Xml.Serialization.XmlElementAttribute("ComponentUninstallError")]
        public string ComponentUninstallError;

        [System.Xml.Serialization.XmlElementAttribute("ShutdownConfirm")]
        public string ShutdownConfirm;

        [System.Xml.Serialization.XmlElementAttribute("RestartConfirm")]
        public string RestartConfirm;

        [System.Xml.Serialization.XmlElementAttribute("LogoffConfirm")]
        public string LogoffConfirm;

        [System.Xml.Serialization.XmlElementAttribute("SuspendOrHibernate")]
        public string SuspendOrHibernate;

        [System.Xml.Serialization.XmlElementAttribute("ComponentManagerNothingSelected")]
        public string ComponentManagerNothingSelected;

        [System.Xml.Serialization.XmlElementAttribute("UpdateCentreDirMissing")]
        public string UpdateCentreDirMissing;

        [System.Xml.Serialization.XmlElementAttribute("SuspendNotAllowed")]
        public string SuspendNotAllowed;

        [System.Xml.Serialization.XmlElementAttribute("HibernateNotAllowed")]
        public string HibernateNotAllowed;

        [System.Xml.Serialization.XmlElementAttribute("RestartRequired")]
        public string RestartRequired;

        [System.Xml.Serialization.XmlElementAttribute("UpdateCentreNothingSelected")]
        public string UpdateCentreNothingSelected;

        [System.Xml.Serialization.XmlElementAttribute("OldThemeNotSupported")]
        public string OldThemeNotSupported;

        /// <summary>
        /// The two parts are separate elements. A file with only the first part leaves
        /// QuicklaunchFileNotFound2 null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("QuicklaunchFileNotFound1")]
        public string QuicklaunchFileNotFound1;

        [System.Xml.Serialization.XmlElementAttribute("QuicklaunchFileNotFound2")]
        public string QuicklaunchFileNotFound2;

        [System.Xml.Serialization.XmlElementAttribute("ComponentInstallFileError")]
        public string ComponentInstallFileError;

        [System.Xml.Serialization.XmlElementAttribute("PimsxmlVersion1Called")]
        public string PimsxmlVersion1Called;

        [System.Xml.Serialization.XmlElementAttribute("InstallFileInUse")]
        public string InstallFileInUse;

        [System.Xml.Serialization.XmlElementAttribute("RequirementsNotMet")]
        public string RequirementsNotMet;

        [System.Xml.Serialization.XmlElementAttribute("CouldNotDownloadUpdateCentre")]
        public string CouldNotDownloadUpdateCentre;

        [System.Xml.Serialization.XmlElementAttribute("CouldNotCreateUpdateCentre")]
        public string CouldNotCreateUpdateCentre;

        [System.Xml.Serialization.XmlElementAttribute("ErrorLoadingTheme")]
        public string ErrorLoadingTheme;

        [System.Xml.Serialization.XmlElementAttribute("EmailCheckerSuspended")]
        public string EmailCheckerSuspended;

        [System.Xml.Serialization.XmlElementAttribute("BlankIconEntry")]
        public string BlankIconEntry;

        [System.Xml.Serialization.XmlElementAttribute("NoApplicationAssociated")]
        public string NoApplicationAssociated;

        [System.Xml.Serialization.XmlElementAttribute("NoApplicationEditBMP")]
        public string NoApplicationEditBMP;

        [System.Xml.Serialization.XmlElementAttribute("NoApplicationEditHTML")]
        public string NoApplicationEditHTML;

        [System.Xml.Serialization.XmlElementAttribute("NoApplicationEditRTF")]
        public string NoApplicationEditRTF;

        [System.Xml.Serialization.XmlElementAttribute("NoApplicationEditTXT")]
        public string NoApplicationEditTXT;

        [System.Xml.Serialization.XmlElementAttribute("CannotLaunchFile")]
        public string CannotLaunchFile;

        [System.Xml.Serialization.XmlElementAttribute("CannotAccessInstallFile")]
        public string CannotAccessInstallFile;

        [System.Xml.Serialization.XmlElementAttribute("MustRestartToFinishInstall")]
        public string MustRestartToFinishInstall;

        [System.Xml.Serialization.XmlElementAttribute("MustTypeSomething")]
        public string MustTypeSomething;

        [System.Xml.Serialization.XmlElementAttribute("CannotEditBatchShortcuts")]
        public string CannotEditBatchShortcuts;

        [System.Xml.Serialization.XmlElementAttribute("DirectoryDoesNotExist")]
        public string DirectoryDoesNotExist;

        [System.Xml.Serialization.XmlElementAttribute("EmailCheckerThreadException")]
        public string EmailCheckerThreadException;

        [System.Xml.Serialization.XmlElementAttribute("MustHaveOutlook2002")]
        public string MustHaveOutlook2002;

        [System.Xml.Serialization.XmlElementAttribute("MustHaveOutlookComponent")]
        public string MustHaveOutlookComponent;

        [System.Xml.Serialization.XmlElementAttribute("CannotDeleteMailItem")]
        public string CannotDeleteMailItem;

        [System.Xml.Serialization.XmlElementAttribute("ConfirmDelete")]
        public string ConfirmDelete;

        [System.Xml.Serialization.XmlElementAttribute("ErrorSendingMessage")]
        public string ErrorSendingMessage;

        [System.Xml.Serialization.XmlElementAttribute("FeedAndURLNeeded")]
        public string FeedAndURLNeeded;

        [System.Xml.Serialization.XmlElementAttribute("Titles")]
        public MessageBoxTitles Titles;
	}

	/// <summary>
	/// Six title strings read from MessageBoxes/Titles. A message and its title are kept in
	/// different elements and looked up separately.
	/// </summary>
	public class MessageBoxTitles 
	{
        [System.Xml.Serialization.XmlElementAttribute("Global")]
        public string Global;

        [System.Xml.Serialization.XmlElementAttribute("AppError")]
        public string AppError;

        [System.Xml.Serialization.XmlElementAttribute("ComponentInstall")]
        public string ComponentInstall;

        [System.Xml.Serialization.XmlElementAttribute("DownloadError")]
        public string DownloadError;

        [System.Xml.Serialization.XmlElementAttribute("ReadError")]
        public string ReadError;

        [System.Xml.Serialization.XmlElementAttribute("NothingSelected")]
        public string NothingSelected;
	}

	/// <summary>
	/// Root of the Program branch at Dashboard/Language/Program. MenuButton is its only direct
	/// string, and every other field is a nested object, so reading Program.Menu.Exit needs both
	/// the Program and Menu elements present.
	/// </summary>
	public class ProgramClass 
	{
        [System.Xml.Serialization.XmlElementAttribute("MenuButton")]
        public string MenuButton;

        [System.Xml.Serialization.XmlElementAttribute("General")]
        public ProgramGeneral General;

        [System.Xml.Serialization.XmlElementAttribute("Menu")]
        public ProgramMenu Menu;

        [System.Xml.Serialization.XmlElementAttribute("Tooltips")]
        public ProgramTooltips Tooltips;

        [System.Xml.Serialization.XmlElementAttribute("ComponentNames")]
        public ProgramComponentNames ComponentNames;

        [System.Xml.Serialization.XmlElementAttribute("MessageBoxes")]
        public MessageBoxClass MessageBoxes;

        [System.Xml.Serialization.XmlElementAttribute("ErrorForms")]
        public ErrorFormsClass ErrorForms;

        [System.Xml.Serialization.XmlElementAttribute("InitializationErrors")]
        public InitializationErrorsClass InitializationErrors;

        /// <summary>
        /// The element is QuickLaunch with a capital L, unlike QuicklaunchPrefs and the Quicklaunch
        /// component name. Since XML names are case-sensitive, each spelling must match its own
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("QuickLaunch")]
        public ProgramQuickLaunch QuickLaunch;
	}

	/// <summary>
	/// Adds one level of nesting: menu text sits at Program/QuickLaunch/Menus, so reaching
	/// DeleteShortcut goes through both QuickLaunch and Menus, and either can be null.
	/// </summary>
	public class ProgramQuickLaunch 
	{
        [System.Xml.Serialization.XmlElementAttribute("Menus")]
        public ProgramQuickLaunchMenus Menus;
	}

	public class ProgramQuickLaunchMenus 
	{
        [System.Xml.Serialization.XmlElementAttribute("DeleteShortcut")]
        public string DeleteShortcut;

        [System.Xml.Serialization.XmlElementAttribute("ChangeIcon")]
        public string ChangeIcon;

        [System.Xml.Serialization.XmlElementAttribute("EditShortcut")]
        public string EditShortcut;
	}

	/// <summary>
	/// Suspend and Hibernate here are separate from the MessageBoxes entries SuspendNotAllowed and
	/// HibernateNotAllowed, which are filled from different elements.
	/// </summary>
	public class ProgramGeneral 
	{
        [System.Xml.Serialization.XmlElementAttribute("Add")]
        public string Add;

        [System.Xml.Serialization.XmlElementAttribute("Remove")]
        public string Remove;

        [System.Xml.Serialization.XmlElementAttribute("Apply")]
        public string Apply;

        [System.Xml.Serialization.XmlElementAttribute("Cancel")]
        public string Cancel;

        [System.Xml.Serialization.XmlElementAttribute("OK")]
        public string OK;

        [System.Xml.Serialization.XmlElementAttribute("Delete")]
        public string Delete;

        [System.Xml.Serialization.XmlElementAttribute("Suspend")]
        public string Suspend;

        [System.Xml.Serialization.XmlElementAttribute("Hibernate")]
        public string Hibernate;
	}

	/// <summary>
	/// Field and element names match one to one. Renaming a field keeps existing files working, but
	/// changing an attribute string stops them filling that field.
	/// </summary>
	public class ProgramMenu 
	{
        [System.Xml.Serialization.XmlElementAttribute("AddComponent")]
        public string AddComponent;

        [System.Xml.Serialization.XmlElementAttribute("RemoveComponent")]
        public string RemoveComponent;

        [System.Xml.Serialization.XmlElementAttribute("SuspendComponent")]
        public string SuspendComponent;

        [System.Xml.Serialization.XmlElementAttribute("ResumeComponent")]
        public string ResumeComponent;

        [System.Xml.Serialization.XmlElementAttribute("ChangeTheme")]
        public string ChangeTheme;

        [System.Xml.Serialization.XmlElementAttribute("SwitchSide")]
        public string SwitchSide;

        [System.Xml.Serialization.XmlElementAttribute("Preferences")]
        public string Preferences;

        [System.Xml.Serialization.XmlElementAttribute("About")]
        public string About;

        [System.Xml.Serialization.XmlElementAttribute("Exit")]
        public string Exit;
	}

	/// <summary>
	/// Standby here and SuspendOrHibernate in MessageBoxes are unrelated elements, each filled only
	/// from its own place in the file.
	/// </summary>
	public class ProgramTooltips 
	{
        [System.Xml.Serialization.XmlElementAttribute("Shutdown")]
        public string Shutdown;

        [System.Xml.Serialization.XmlElementAttribute("Restart")]
        public string Restart;

        [System.Xml.Serialization.XmlElementAttribute("Standby")]
        public string Standby;

        [System.Xml.Serialization.XmlElementAttribute("Logoff")]
        public string Logoff;

        [System.Xml.Serialization.XmlElementAttribute("Lock")]
        public string Lock;
	}

	/// <summary>
	/// Several fields here are bound to element names that differ from the field names, so a
	/// language file must use the attribute string, not the field name.
	/// </summary>
	public class ProgramComponentNames 
	{
        [System.Xml.Serialization.XmlElementAttribute("WeatherNetwork")]
        public string WeatherNetwork;

        /// <summary>
        /// Lower-case element name; because XML names are case-sensitive, a file must spell it
        /// exactly this way for the field to be set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("stemlchk")]
        public string stemlchk;

        [System.Xml.Serialization.XmlElementAttribute("WMP9")]
        public string WMP9;

        [System.Xml.Serialization.XmlElementAttribute("OutlookMail")]
        public string OutlookMail;

        [System.Xml.Serialization.XmlElementAttribute("OutlookTasks")]
        public string OutlookTasks;

        /// <summary>
        /// Reads the element Folders into FolderWatcher; a file that writes a FolderWatcher element
        /// instead leaves this field null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Folders")]
        public string FolderWatcher;

        /// <summary>
        /// The element is Tasks, so the file never contains the name TaskManager for this entry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Tasks")]
        public string TaskManager;

        [System.Xml.Serialization.XmlElementAttribute("Notepad")]
        public string Notepad;

        /// <summary>
        /// The element Clock fills this field; the field's own name does not appear in the file.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Clock")]
        public string LonghornClock;

        [System.Xml.Serialization.XmlElementAttribute("Slideshow")]
        public string Slideshow;

        [System.Xml.Serialization.XmlElementAttribute("Clipboard")]
        public string Clipboard;

        [System.Xml.Serialization.XmlElementAttribute("Quicklaunch")]
        public string Quicklaunch;

        [System.Xml.Serialization.XmlElementAttribute("MSIELinks")]
        public string MSIELinks;

        [System.Xml.Serialization.XmlElementAttribute("Netmeeting")]
        public string Netmeeting;

        [System.Xml.Serialization.XmlElementAttribute("TVTuner")]
        public string TVTuner;

        [System.Xml.Serialization.XmlElementAttribute("OSSwitcher")]
        public string OSSwitcher;

        [System.Xml.Serialization.XmlElementAttribute("Calculator")]
        public string Calculator;

        [System.Xml.Serialization.XmlElementAttribute("NewsAggregator")]
        public string NewsAggregator;

        [System.Xml.Serialization.XmlElementAttribute("NoteManager")]
        public string NoteManager;

        [System.Xml.Serialization.XmlElementAttribute("Taskbar")]
        public string Taskbar;

        [System.Xml.Serialization.XmlElementAttribute("CommandLine")]
        public string CommandLine;

        [System.Xml.Serialization.XmlElementAttribute("DriveWatcher")]
        public string DriveWatcher;

        /// <summary>
        /// XmlElement and XmlElementAttribute name the same attribute type in C#, so this short
        /// form binds exactly like the longer one used elsewhere.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Collector")]
        public string Collector;
	}

	/// <summary>
	/// Read from Program/InitializationErrors. The element names match exception type names, but to
	/// XmlSerializer they are only element names, each giving one string.
	/// </summary>
	public class InitializationErrorsClass 
	{
        [System.Xml.Serialization.XmlElementAttribute("FileNotFound")]
        public string FileNotFound;

        [System.Xml.Serialization.XmlElement("ArgumentNullException")]
        public string ArgumentNullException;

        [System.Xml.Serialization.XmlElement("FileLoadException")]
        public string FileLoadException;

        [System.Xml.Serialization.XmlElement("FileNotFoundException")]
        public string FileNotFoundException;

        [System.Xml.Serialization.XmlElement("BadImageFormatException")]
        public string BadImageFormatException;
	}
}
