/*
 * These classes describe the screen-text part of a language file so that XmlSerializer can build
 * objects from it. Each nested element becomes an instance of the matching class, and each text
 * element becomes a string field with the same name. The serializer creates these types through
 * their implicit parameterless constructors and fills only their public fields. Element names, not
 * field names, decide the mapping, so renaming a field is harmless but changing an attribute
 * string breaks the link to existing files.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Translation
{
    /// <summary>
    /// Holds one object per screen, each filled from the child element named in its attribute;
    /// callers reach every translated string through one of these fields.
    /// </summary>
    public class ProgramScreensClass
    {

        /// <summary>
        /// The ProgramScreens element of the language file. Each element name below must match the
        /// language file exactly, including case. A screen element missing from the file leaves its field null, so callers
        /// must check before reading its strings.
        /// </summary>
        [XmlElement("PrefsScreen")]
        public PrefsScreenClass PrefsScreen;

        [XmlElement("AboutScreen")]
        public AboutScreenClass AboutScreen;

        /// <summary>
        /// The file uses the name ChangeThemeWindow while code reads the field ChangeThemeScreen;
        /// the attribute string is what must match the file.
        /// </summary>
        [XmlElement("ChangeThemeWindow")]
        public ChangeThemeClass ChangeThemeScreen;

        /// <summary>
        /// Like the theme entry above, the element name in the file ends in Window, but code reads
        /// the field ComponentRepositoryScreen.
        /// </summary>
        [XmlElement("ComponentRepositoryWindow")]
        public ComponentRepositoryClass ComponentRepositoryScreen;

        [XmlElement("ComponentManager")]
        public ComponentManagerClass ComponentManager;

        [XmlElement("BadStartScreen")]
        public BadStartScreenClass BadStartScreen;

        [XmlElement("Downloader")]
        public DownloaderClass Downloader;

        [XmlElement("NewsGenerator")]
        public NewsGeneratorClass NewsGenerator;

        [XmlElement("InitializeErrorForm")]
        public InitializeErrorFormClass InitializeErrorForm;

        [XmlElement("SecondaryDownloadScreen")]
        public SecondaryDownloadScreenClass SecondaryDownloadScreen;
    }





    /// <summary>
    /// Text for the preferences screen; Options is a nested group, while all other members are
    /// plain strings read from direct children of PrefsScreen.
    /// </summary>
    public class PrefsScreenClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Section1")]
        public String Section1;

        [XmlElement("Section2")]
        public String Section2;

        [XmlElement("Section3")]
        public String Section3;

        [XmlElement("ProxyLabel")]
        public String ProxyLabel;

        [XmlElement("ProxyEdit1")]
        public String ProxyEdit1;

        [XmlElement("ProxyEdit2")]
        public String ProxyEdit2;

        /// <summary>
        /// Filled from an Options element inside PrefsScreen, and left null when that element is
        /// absent.
        /// </summary>
        [XmlElement("Options")]
        public OptionsClass Options;

        [XmlElement("MoveUp")]
        public String MoveUp;

        [XmlElement("MoveDown")]
        public String MoveDown;

        [XmlElement("Browse")]
        public String Browse;

        [XmlElement("CheckNow")]
        public String CheckNow;

        [XmlElement("BrowserFindDialog")]
        public String BrowserFindDialog;

        [XmlElement("BackupPrefsLabel")]
        public String BackupPrefsLabel;

        [XmlElement("RestorePrefsLabel")]
        public String RestorePrefsLabel;

        /// <summary>
        /// This Option8 is read from a direct child of PrefsScreen, so it is separate from the
        /// Option8 inside the Options group.
        /// </summary>
        [XmlElement("Option8")]
        public String Option8;
    }

    /// <summary>
    /// The numbered option labels grouped under the Options element; an element written as empty,
    /// such as &lt;Option3/&gt;, yields an empty string rather than null.
    /// </summary>
    public class OptionsClass
    {
        [XmlElement("Option1")]
        public String Option1;

        [XmlElement("Option2")]
        public String Option2;

        [XmlElement("Option3")]
        public String Option3;

        [XmlElement("Option4")]
        public String Option4;

        [XmlElement("Option5")]
        public String Option5;

        [XmlElement("Option6")]
        public String Option6;

        [XmlElement("Option7")]
        public String Option7;

        [XmlElement("Option8")]
        public String Option8;

    }

    /// <summary>
    /// Text for the about screen; the link fields are plain strings, so whatever text the file
    /// holds is returned unchanged.
    /// </summary>
    public class AboutScreenClass
    {
        [XmlElement("Credit1")]
        public String Credit1;

        [XmlElement("Credit2")]
        public String Credit2;

        [XmlElement("Credit3")]
        public String Credit3;

        [XmlElement("EDMCopyright")]
        public String EDMCopyright;

        [XmlElement("SNPCopyright")]
        public String SNPCopyright;

        [XmlElement("SNPWebLink")]
        public String SNPWebLink;

        [XmlElement("SNPForumLink")]
        public String SNPForumLink;

        [XmlElement("Thanks1")]
        public String Thanks1;

        [XmlElement("Thanks2")]
        public String Thanks2;

        [XmlElement("Title")]
        public String Title;
    }

    /// <summary>
    /// Labels for the theme-change window, filled from the ChangeThemeWindow element.
    /// </summary>
    public class ChangeThemeClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Publisher")]
        public String Publisher;

        [XmlElement("Designer")]
        public String Designer;

        [XmlElement("Description")]
        public String Description;

        [XmlElement("Uninstall")]
        public String Uninstall;

        [XmlElement("Switch")]
        public String Switch;

        [XmlElement("Link")]
        public String Link;
    }

    /// <summary>
    /// Only a title is read for the component repository window; other children of that element are
    /// skipped by the serializer.
    /// </summary>
    public class ComponentRepositoryClass
    {
        [XmlElement("Title")]
        public String Title;
    }

    /// <summary>
    /// Text for the component manager; the three ListHeading fields are three separate strings, not
    /// a list.
    /// </summary>
    public class ComponentManagerClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Information1")]
        public String Information1;

        [XmlElement("ListHeading1")]
        public String ListHeading1;

        [XmlElement("ListHeading2")]
        public String ListHeading2;

        [XmlElement("ListHeading3")]
        public String ListHeading3;
    }

    /// <summary>
    /// Title, label and the three radio-button captions for the bad-start screen.
    /// </summary>
    public class BadStartScreenClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Label")]
        public String Label;

        [XmlElement("Radio1")]
        public String Radio1;

        [XmlElement("Radio2")]
        public String Radio2;

        [XmlElement("Radio3")]
        public String Radio3;
    }

    /// <summary>
    /// Title and four numbered labels for the downloader screen.
    /// </summary>
    public class DownloaderClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Label1")]
        public String Label1;

        [XmlElement("Label2")]
        public String Label2;

        [XmlElement("Label3")]
        public String Label3;

        [XmlElement("Label4")]
        public String Label4;
    }

    /// <summary>
    /// SelectErrorMessage is one of the screen's strings like the labels; it is read from the file
    /// and not built by this class.
    /// </summary>
    public class NewsGeneratorClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("SelectErrorMessage")]
        public String SelectErrorMessage;

        [XmlElement("Radio1")]
        public String Radio1;

        [XmlElement("Radio2")]
        public String Radio2;

        [XmlElement("Label1")]
        public String Label1;

        [XmlElement("Label2")]
        public String Label2;

        [XmlElement("Label3")]
        public String Label3;

        [XmlElement("Label4")]
        public String Label4;
    }

    /// <summary>
    /// Labels and headings for the initialize-error form, each a separate element of that name.
    /// </summary>
    public class InitializeErrorFormClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Label1")]
        public String Label1;

        [XmlElement("Label2")]
        public String Label2;

        [XmlElement("Label3")]
        public String Label3;

        [XmlElement("Label4")]
        public String Label4;

        [XmlElement("Label5")]
        public String Label5;

        [XmlElement("Heading1")]
        public String Heading1;

        [XmlElement("Heading2")]
        public String Heading2;

        [XmlElement("Heading3")]
        public String Heading3;
    }

    /// <summary>
    /// Title and two labels for the secondary download screen; any of them is null when its element
    /// is missing.
    /// </summary>
    public class SecondaryDownloadScreenClass
    {
        [XmlElement("Title")]
        public String Title;

        [XmlElement("Label1")]
        public String Label1;

        [XmlElement("Label2")]
        public String Label2;
    }




}
