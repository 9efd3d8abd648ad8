/*
 * Writes a ThemePrefs_V1 to a file as XML and reads one back, each through an XmlSerializer built
 * for that type. Deserialize replaces the caller's reference with a newly built object instead of
 * filling in the one passed.
 */
namespace QuaviLor.Dashboard.Themer
{
    public class ThemeSerializer_V1
    {
        public static void Serialize(ref ThemePrefs_V1 tpPrefs, string strFile)
        {
            System.Xml.Serialization.XmlSerializer xsSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ThemePrefs_V1));
            // This StreamWriter constructor creates the file or overwrites an existing one,
            // writing UTF-8.
            System.IO.StreamWriter swStream = new System.IO.StreamWriter(strFile);
            xsSerializer.Serialize(swStream, tpPrefs);
            swStream.Close();
        }

        /// <summary>
        /// The incoming value of tpPrefs is ignored; it is replaced only when deserialization
        /// succeeds and left as it was if it throws.
        /// </summary>
        public static void Deserialize(ref ThemePrefs_V1 tpPrefs, string strFile)
        {
            System.Xml.Serialization.XmlSerializer xsSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ThemePrefs_V1));
            System.IO.StreamReader srStream = new System.IO.StreamReader(strFile);
            System.Xml.XmlReaderSettings xrsSettings = new System.Xml.XmlReaderSettings();
            // Ignoring the DTD and clearing the resolver lets a DOCTYPE pass without stopping the
            // parse and keeps external entities from being fetched.
            xrsSettings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
            xrsSettings.XmlResolver = null;
            System.Xml.XmlReader xrReader = System.Xml.XmlReader.Create(srStream, xrsSettings);
            // Malformed XML or an unexpected root throws InvalidOperationException; reader and
            // stream are closed either way.
            try
            {
                tpPrefs = ((ThemePrefs_V1)(xsSerializer.Deserialize(xrReader)));
            }
            finally
            {
                xrReader.Close();
                srStream.Close();
            }
        }
    }
}
