/*
 * Maps the Components branch of a language XML file onto plain objects that XmlSerializer fills.
 * ComponentsClass holds one nested object per component element, and each nested class holds
 * public string fields. Each field is bound by its attribute to a child element whose name may
 * differ from the field's. The classes have no methods or state of their own: XmlSerializer
 * creates each object through the implicit parameterless constructor and sets the public fields
 * while reading. An absent element leaves its field null, so code reading
 * WeatherComponentPrefs.Title must allow for null when the file leaves out either level.
 */
namespace QuaviLor.Dashboard.Translation
{
	/// <summary>
	/// Reached at Dashboard/Language/Components in a language file. Every field here is an object,
	/// so if Components exists but a child such as NotepadPrefs is missing, only that field is null
	/// and the others still load.
	/// </summary>
	public class ComponentsClass 
	{
        [System.Xml.Serialization.XmlElementAttribute("WeatherComponentPrefs")]
        public WeatherClass WeatherComponentPrefs;

        [System.Xml.Serialization.XmlElementAttribute("EmailComponentPrefs")]
        public EmailClass EmailComponentPrefs;

        [System.Xml.Serialization.XmlElementAttribute("FolderWatcherPrefs")]
        public FoldersClass FolderWatcherPrefs;

        [System.Xml.Serialization.XmlElementAttribute("EmailReceiveScreen")]
        public EmailReceiveScreenClass EmailReceiveScreen;

        [System.Xml.Serialization.XmlElementAttribute("EmailSendScreen")]
        public EmailSendScreenClass EmailSendScreen;

        [System.Xml.Serialization.XmlElementAttribute("QuicklaunchPrefs")]
        public QuicklaunchPrefsClass QuicklaunchPrefs;

        [System.Xml.Serialization.XmlElementAttribute("NotepadPrefs")]
        public NotepadPrefsClass NotepadPrefs;

        [System.Xml.Serialization.XmlElementAttribute("OutlookMailPrefs")]
        public OutlookMailPrefsClass OutlookMailPrefs;

        [System.Xml.Serialization.XmlElementAttribute("ClipboardPrefs")]
        public ClipboardPrefsClass ClipboardPrefs;

        [System.Xml.Serialization.XmlElementAttribute("TaskManagerPrefs")]
        public TaskManagerPrefsClass TaskManagerPrefs;

        [System.Xml.Serialization.XmlElementAttribute("SlideshowPrefs")]
        public SlideshowPrefsClass SlideshowPrefs;

        [System.Xml.Serialization.XmlElementAttribute("Calculator")]
        public CalculatorClass Calculator;

        /// <summary>
        /// Element name and field name differ here: the file must spell the element with an s after
        /// Task, while code reads the field without it. Renaming the field alone keeps existing
        /// files working, but changing the attribute string stops them filling this field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OutlookTasksPrefs")]
        public OutlookTaskClass OutlookTaskPrefs;

        [System.Xml.Serialization.XmlElementAttribute("NewsAggregatorPrefs")]
        public NewsAggregatorPrefsClass NewsAggregatorPrefs;

        /// <summary>
        /// Bound to the element QuicklaunchChangeIconForm rather than to the field name, so a file
        /// that writes QuicklaunchChangeIcon leaves this field null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("QuicklaunchChangeIconForm")]
        public QuicklaunchChangeIconClass QuicklaunchChangeIcon;

        [System.Xml.Serialization.XmlElementAttribute("NoteManager")]
        public NoteManagerClass NoteManager;
	}

    /// <summary>
    /// Element text is taken as is. An empty Title element gives an empty string while a missing
    /// one gives null, so code that checks for only one of the two can still see the other.
    /// </summary>
    public class WeatherClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Link1")]
        public string Link1;

        [System.Xml.Serialization.XmlElementAttribute("Link2")]
        public string Link2;

        [System.Xml.Serialization.XmlElementAttribute("Link3")]
        public string Link3;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem1")]
        public string LocationItem1;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem2")]
        public string LocationItem2;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem3")]
        public string LocationItem3;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem4")]
        public string LocationItem4;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem5")]
        public string LocationItem5;

        /// <summary>
        /// LocationItem5b, 5c and 5d are separate elements with their own names, and none of them
        /// is filled from LocationItem5. A file that has LocationItem5 but lacks 5b leaves
        /// LocationItem5b null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LocationItem5b")]
        public string LocationItem5b;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem5c")]
        public string LocationItem5c;

        [System.Xml.Serialization.XmlElementAttribute("LocationItem5d")]
        public string LocationItem5d;

        [System.Xml.Serialization.XmlElementAttribute("PrefsItem")]
        public string PrefsItem;
    }

    /// <summary>
    /// Nineteen string fields, each filled from the element text. The POP and SMTP entries are
    /// strings too, so any text in POPPort or SMTPPort loads without a numeric check at this level.
    /// </summary>
    public class EmailClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("AddLabel")]
        public string AddLabel;

        [System.Xml.Serialization.XmlElementAttribute("NewAccount1")]
        public string NewAccount1;

        [System.Xml.Serialization.XmlElementAttribute("NewAccount2")]
        public string NewAccount2;

        [System.Xml.Serialization.XmlElementAttribute("NewAccount3")]
        public string NewAccount3;

        [System.Xml.Serialization.XmlElementAttribute("NewAccount4")]
        public string NewAccount4;

        [System.Xml.Serialization.XmlElementAttribute("NewAccount5")]
        public string NewAccount5;

        [System.Xml.Serialization.XmlElementAttribute("NewAccount6")]
        public string NewAccount6;

        [System.Xml.Serialization.XmlElementAttribute("AddAccountTitle")]
        public string AddAccountTitle;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;

        [System.Xml.Serialization.XmlElementAttribute("AddNewAccountLink")]
        public string AddNewAccountLink;

        [System.Xml.Serialization.XmlElementAttribute("POPUsername")]
        public string POPUsername;

        [System.Xml.Serialization.XmlElementAttribute("POPPassword")]
        public string POPPassword;

        [System.Xml.Serialization.XmlElementAttribute("POPPort")]
        public string POPPort;

        [System.Xml.Serialization.XmlElementAttribute("SMTPUsername")]
        public string SMTPUsername;

        [System.Xml.Serialization.XmlElementAttribute("SMTPPassword")]
        public string SMTPPassword;

        [System.Xml.Serialization.XmlElementAttribute("SMTPPort")]
        public string SMTPPort;

        [System.Xml.Serialization.XmlElementAttribute("POPServer")]
        public string POPServer;

        [System.Xml.Serialization.XmlElementAttribute("SMTPServer")]
        public string SMTPServer;
    }

    /// <summary>
    /// Has one field only. XmlSerializer by default skips other children of FolderWatcherPrefs
    /// rather than failing, so extra elements there are ignored.
    /// </summary>
    public class FoldersClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("SizeLabel")]
        public string SizeLabel;
    }

    /// <summary>
    /// Shares the element names Title, From and Subject with EmailSendScreenClass. The two types
    /// are read from different parent elements, so their values are independent even when the text
    /// matches.
    /// </summary>
    public class EmailReceiveScreenClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("New")]
        public string New;

        [System.Xml.Serialization.XmlElementAttribute("Reply")]
        public string Reply;

        [System.Xml.Serialization.XmlElementAttribute("Forward")]
        public string Forward;

        [System.Xml.Serialization.XmlElementAttribute("From")]
        public string From;

        [System.Xml.Serialization.XmlElementAttribute("Subject")]
        public string Subject;
    }

    /// <summary>
    /// An element such as Reply placed under EmailSendScreen has no field here and is skipped, so
    /// each screen's text must sit under its own parent.
    /// </summary>
    public class EmailSendScreenClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("To")]
        public string To;

        [System.Xml.Serialization.XmlElementAttribute("From")]
        public string From;

        [System.Xml.Serialization.XmlElementAttribute("Subject")]
        public string Subject;

        [System.Xml.Serialization.XmlElementAttribute("Send")]
        public string Send;
    }

    /// <summary>
    /// Radio1 to Radio4 and Label1 and Label2 are distinct elements. A file that stops at Radio3
    /// leaves Radio4 null while the rest still load.
    /// </summary>
    public class QuicklaunchPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Section1")]
        public string Section1;

        [System.Xml.Serialization.XmlElementAttribute("Section2")]
        public string Section2;

        [System.Xml.Serialization.XmlElementAttribute("CheckBox1")]
        public string CheckBox1;

        [System.Xml.Serialization.XmlElementAttribute("Label1")]
        public string Label1;

        [System.Xml.Serialization.XmlElementAttribute("Label2")]
        public string Label2;

        [System.Xml.Serialization.XmlElementAttribute("Radio1")]
        public string Radio1;

        [System.Xml.Serialization.XmlElementAttribute("Radio2")]
        public string Radio2;

        [System.Xml.Serialization.XmlElementAttribute("Radio3")]
        public string Radio3;

        [System.Xml.Serialization.XmlElementAttribute("Radio4")]
        public string Radio4;
    }

    public class NotepadPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;
    }

    /// <summary>
    /// Headings and radios are filled independently from one parent element; a missing Heading2
    /// leaves only that field null.
    /// </summary>
    public class OutlookMailPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;

        [System.Xml.Serialization.XmlElementAttribute("Heading2")]
        public string Heading2;

        [System.Xml.Serialization.XmlElementAttribute("Radio1")]
        public string Radio1;

        [System.Xml.Serialization.XmlElementAttribute("Radio2")]
        public string Radio2;

        [System.Xml.Serialization.XmlElementAttribute("Radio3")]
        public string Radio3;
    }

    /// <summary>
    /// Same two fields as NotepadPrefsClass but a separate type, so the text under ClipboardPrefs
    /// and under NotepadPrefs is bound to different objects.
    /// </summary>
    public class ClipboardPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;
    }

    /// <summary>
    /// The component's display name is read separately, from ProgramComponentNames.TaskManager,
    /// whose element is Tasks rather than anything under TaskManagerPrefs.
    /// </summary>
    public class TaskManagerPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;

        [System.Xml.Serialization.XmlElementAttribute("Heading2")]
        public string Heading2;
    }

    /// <summary>
    /// Carries Radio1 and Radio2 only; a third radio element under SlideshowPrefs would be skipped
    /// because no field is bound to it.
    /// </summary>
    public class SlideshowPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;

        [System.Xml.Serialization.XmlElementAttribute("Radio1")]
        public string Radio1;

        [System.Xml.Serialization.XmlElementAttribute("Radio2")]
        public string Radio2;
    }

    /// <summary>
    /// The only class in this branch without a Title field: the Calculator element supplies just
    /// Part1 and Part2.
    /// </summary>
    public class CalculatorClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Part1")]
        public string Part1;

        [System.Xml.Serialization.XmlElementAttribute("Part2")]
        public string Part2;
    }

    /// <summary>
    /// Filled from whatever element ComponentsClass.OutlookTaskPrefs is bound to, whose name
    /// differs from that field name by one letter.
    /// </summary>
    public class OutlookTaskClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;

        [System.Xml.Serialization.XmlElementAttribute("AddNewTask")]
        public string AddNewTask;
    }

    /// <summary>
    /// Label1 and Label2 here are unrelated to the Label1 and Label2 of QuicklaunchPrefsClass and
    /// QuicklaunchChangeIconClass; each pair is read only from its own parent element.
    /// </summary>
    public class NewsAggregatorPrefsClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Heading1")]
        public string Heading1;

        [System.Xml.Serialization.XmlElementAttribute("Heading2")]
        public string Heading2;

        [System.Xml.Serialization.XmlElementAttribute("Radio1")]
        public string Radio1;

        [System.Xml.Serialization.XmlElementAttribute("Radio2")]
        public string Radio2;

        [System.Xml.Serialization.XmlElementAttribute("Label1")]
        public string Label1;

        [System.Xml.Serialization.XmlElementAttribute("Label2")]
        public string Label2;
    }

    /// <summary>
    /// Reached through ComponentsClass.QuicklaunchChangeIcon, so its Title and two labels are
    /// looked up under the QuicklaunchChangeIconForm element.
    /// </summary>
    public class QuicklaunchChangeIconClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public string Title;

        [System.Xml.Serialization.XmlElementAttribute("Label1")]
        public string Label1;

        [System.Xml.Serialization.XmlElementAttribute("Label2")]
        public string Label2;
    }

    /// <summary>
    /// Holds only AddNewNote. The component's display name is a different value,
    /// ProgramComponentNames.NoteManager, read from Program rather than from Components.
    /// </summary>
    public class NoteManagerClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("AddNewNote")]
        public string AddNewNote;
    }
}
