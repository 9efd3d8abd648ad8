/*
 * Maps a dashboard feature description to and from an XML file with XmlSerializer. Feature is the
 * root element, with its name as an attribute and the rest as child elements, and ContentType
 * nested as a type attribute around a text location. Saving writes the object straight to the
 * file. Loading first rewrites the file into a temp copy with bare ampersands replaced by a
 * marker, parses that copy, then puts the ampersands back into the text fields.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using QuaviLor.Core;

namespace QuaviLor.Dashboard 
{ 
	[XmlRoot("DashboardFeature")]
    public sealed class Feature
    {
        [XmlAttribute("name")]
        public string strName;

        [XmlElement("Homepage")]
        public string strHomepage;
        
        [XmlElement("Publisher")]
        public string strPublisher;

        [XmlElement("Description")]
        public string strDescription;

        [XmlElement("ClassName")]
        public string strClassName;

        [XmlElement("AssemblyLocation")]
        public string strAssemblyLocation;

        [XmlElement("PIMSXMLLocation")]
        public string strPIMSXMLLocation; 

        [XmlElement("PrefsLocation")]
        public string strPrefsLocation;

        /// <summary>
        /// Created up front so ctType is not null on a new Feature, and it stays this instance when
        /// a loaded file has no ContentType element.
        /// </summary>
        [XmlElement("ContentType")]
        public ContentType ctType = new ContentType();
    }

    public sealed class ContentType 
    {
        [XmlAttribute("type")]
        public string strContentType;

        /// <summary>
        /// The element's type attribute goes to strContentType and its text content to strLocation.
        /// </summary>
        [XmlText()]
        public string strLocation;
    }

	/// <summary>
	/// Serializer for Feature
	/// writes and reads data from HD
	/// </summary>
	public sealed class FeatureSerializer
	{
		/// <summary>
		/// Creates or overwrites the target file; the object is only read, so the ref changes
		/// nothing for the caller.
		/// </summary>
		public static void Serialize(ref Feature thisFeature, string strFeatureFile)  
		{
            XmlSerializer serializerXml = new XmlSerializer(typeof(Feature));
            StreamWriter stmWriter = new StreamWriter(strFeatureFile);
			serializerXml.Serialize(stmWriter, thisFeature);
            stmWriter.Close();

		}



        /// <summary>
        /// Parses a rewritten copy in the temp folder: every bare "&" (one that starts no entity)
        /// becomes "AMPERSAND", so bare ampersands in the file no longer break the XML parser. The
        /// feature file itself is left as it is.
        /// </summary>
        public static void Deserialize(ref Feature thisFeature, string strFeatureFile)
		{
            StreamReader reader = new StreamReader(strFeatureFile);
            // The copy sits in the system temp folder under the name URI.GetFileName returns for
            // the feature path, and StreamWriter overwrites it on each call.
            StreamWriter writer = new StreamWriter(System.IO.Path.GetTempPath() + URI.GetFileName(strFeatureFile));
            string strLine; 
            strLine = reader.ReadLine();
            while(strLine != null)
            {
				// For example, "Tom & Jerry" becomes "Tom AMPERSAND Jerry", while "&amp;" or
				// "&#38;" is kept because the lookahead sees a known entity, and the parser
				// decodes it later as usual.
				strLine = System.Text.RegularExpressions.Regex.Replace(strLine, "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "AMPERSAND");
                writer.WriteLine(strLine);
                strLine = reader.ReadLine();
            }
            writer.Close();
            reader.Close();

            XmlSerializer serializerXml = new XmlSerializer(typeof(Feature));
            // Reassigns the caller's variable with a new Feature, so the object passed in is
            // replaced rather than filled.
            using (reader = new StreamReader(System.IO.Path.GetTempPath() + URI.GetFileName(strFeatureFile)))
                thisFeature = (Feature)serializerXml.Deserialize(reader);

            // The text fields get "&" back. A missing element leaves the field null, and the catch
            // skips it.
            try { thisFeature.strAssemblyLocation = thisFeature.strAssemblyLocation.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strPrefsLocation = thisFeature.strPrefsLocation.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strPublisher = thisFeature.strPublisher.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strDescription = thisFeature.strDescription.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strName = thisFeature.strName.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strHomepage = thisFeature.strHomepage.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strClassName = thisFeature.strClassName.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.strPIMSXMLLocation = thisFeature.strPIMSXMLLocation.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}

            try { thisFeature.ctType.strLocation = thisFeature.ctType.strLocation.Replace("AMPERSAND", "&"); }
            catch(System.NullReferenceException) {}
                
        }

	}
}
