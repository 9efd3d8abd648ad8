/*
 * Defines the XML layout of a version-1 theme file: a Theme root with a Name attribute, string
 * child elements, and three colour elements sharing one colour type. ThemeSerializer_V1 reads and
 * writes this class, so the names passed to the attributes are the file format itself, and
 * renaming one stops older files from filling that field.
 */
namespace QuaviLor.Dashboard.Themer
{
    [System.Xml.Serialization.XmlRootAttribute("Theme")]
    public class ThemePrefs_V1
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Name")]
        public string strName;

        /// <summary>
        /// A string element missing from the file leaves its field null rather than empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TitleBack")]
        public string strTitleBack;

        [System.Xml.Serialization.XmlElementAttribute("TitleLeft")]
        public string strTitleLeft;

        [System.Xml.Serialization.XmlElementAttribute("TitleRight")]
        public string strTitleRight;

        [System.Xml.Serialization.XmlElementAttribute("TitleLeft1")]
        public string strTitleLeft1;

        [System.Xml.Serialization.XmlElementAttribute("TitleRight1")]
        public string strTitleRight1;

        [System.Xml.Serialization.XmlElementAttribute("TitleLeft3")]
        public string strTitleLeft3;

        [System.Xml.Serialization.XmlElementAttribute("TitleRight3")]
        public string strTitleRight3;

        [System.Xml.Serialization.XmlElementAttribute("MinButton")]
        public string strMinButton;

        [System.Xml.Serialization.XmlElementAttribute("OutButton")]
        public string strOutButton;

        [System.Xml.Serialization.XmlElementAttribute("OpenButton")]
        public string strOpenButton;

        [System.Xml.Serialization.XmlElementAttribute("CloseButton")]
        public string strCloseButton;

        [System.Xml.Serialization.XmlElementAttribute("Left")]
        public string strLeft;

        [System.Xml.Serialization.XmlElementAttribute("Right")]
        public string strRight;

        [System.Xml.Serialization.XmlElementAttribute("FolderLight")]
        public string strFolderLight;

        [System.Xml.Serialization.XmlElementAttribute("FolderDark")]
        public string strFolderDark;

        /// <summary>
        /// These three fields share one type, so each element carries the same red, green, blue and
        /// webcolor attributes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("BackColor")]
        public BackColorClass_V1 bcColor;

        [System.Xml.Serialization.XmlElementAttribute("ComponentBackColor")]
        public BackColorClass_V1 bcWebColor;

        [System.Xml.Serialization.XmlElementAttribute("TextColor")]
        public BackColorClass_V1 bcTextColor;
    }

    /// <summary>
    /// Written as attributes on a single element, e.g. BackColor red="255" green="0" blue="0".
    /// </summary>
    public class BackColorClass_V1
    {
        /// <summary>
        /// A missing attribute leaves the channel at 0, while text that is not an integer makes
        /// deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("red")]
        public int nRed;

        [System.Xml.Serialization.XmlAttributeAttribute("green")]
        public int nGreen;

        [System.Xml.Serialization.XmlAttributeAttribute("blue")]
        public int nBlue;

        /// <summary>
        /// Kept as text with no check against the three numeric channels, and null when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("webcolor")]
        public string strWebColor;
    }
}
