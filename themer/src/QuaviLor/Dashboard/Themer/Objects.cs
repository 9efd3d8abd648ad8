/*
 * Plain data holders for theme credits and for a font; XmlSerializer maps each public field to the
 * child element or attribute named in its attribute argument.
 */
namespace QuaviLor.Dashboard.Themer
{
    public class ThemeAbout
    {
        [System.Xml.Serialization.XmlElementAttribute("Publisher")]
        public string strPublisher;

        [System.Xml.Serialization.XmlElementAttribute("Designer")]
        public string strDesigner;

        [System.Xml.Serialization.XmlElementAttribute("Website")]
        public string strWebsite;

        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public string strDescription;
    }

    /// <summary>
    /// A font becomes one element with size and colour attributes and the font name as its text,
    /// e.g. size="10" red="0" green="0" blue="0" around the text Arial.
    /// </summary>
    public class ThemeFont
    {
        [System.Xml.Serialization.XmlAttributeAttribute("size")]
        public float dSize;

        [System.Xml.Serialization.XmlAttributeAttribute("red")]
        public int nColorRed;

        [System.Xml.Serialization.XmlAttributeAttribute("green")]
        public int nColorGreen;

        [System.Xml.Serialization.XmlAttributeAttribute("blue")]
        public int nColorBlue;

        [System.Xml.Serialization.XmlTextAttribute()]
        public string strFontName;
    }
}
