/*
 * Maps the first version of the component install descriptor, rooted at an InstallComponent
 * element, to plain classes and reads or writes it with XmlSerializer. Serialize writes the object
 * to a file, overwriting it. Deserialize replaces the caller's variable with a new object parsed
 * from the file and ignores whatever the variable held before.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Installation class
	/// 
	/// defines the installation structure
	/// </summary>
	
	[XmlRootAttribute("InstallComponent")]
	public class InstallComponent_v1
	{
		[XmlAttribute("version")] public string strPIMSXMLVersion;
		[XmlElement("ComponentName")] public string strComponentName;
		[XmlElement("ComponentType")] public string strComponentType;
		[XmlElement("AssemblyLocation")] public string strAssemblyLocation;
		[XmlElement("ClassName")] public string strClassName;
		[XmlElement("SupportURL")] public string strSupportURL;
		[XmlElement("Publisher")] public string strPublisher;
		[XmlElement("Description")] public string strDescription;
		[XmlElement("Preferences")] public InstallComponentPrefGroup icpGroup;
		/// <summary>
		/// If a bool or int element is missing, it deserializes to false or 0. A value that XML
		/// can't parse as that type makes Deserialize throw.
		/// </summary>
		[XmlElement("InitialHeight")] public int nHeight;
		[XmlElement("RequiresPermission")] public bool bPrivileges;
		[XmlElement("HasPreferences")] public bool bHasPreferences;
	}

	public class InstallComponentPrefGroup
	{
		[XmlAttribute("root")] public string strRootName;
		/// <summary>
		/// Starts as an array of 50 null slots. Because XmlElement is applied to an array, each
		/// entry maps to a repeated Preference child placed directly under Preferences, with no
		/// wrapper element.
		/// </summary>
		[XmlElement("Preference")] public InstallComponentPref[] icpPref = new InstallComponentPref[50];
	}

	public class InstallComponentPref
	{
		[XmlAttribute("name")] public string strName;
		[XmlText()] public string strPref;
	}

	/// <summary>
	/// The serializer class.
	/// </summary>

	public class InstallComponentSerializerV1
	{
		/// <summary>
		/// Xml Serialization
		/// </summary>

		public static void Serialize(ref InstallComponent_v1 theFile, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InstallComponent_v1));
			using (StreamWriter sw = new StreamWriter(strFile))
				s.Serialize(sw, theFile);
		}

		/// <summary>
		/// Xml Deserialization
		/// </summary>
		
		public static void Deserialize(ref InstallComponent_v1 theFile, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InstallComponent_v1));
			using (StreamReader f = new StreamReader(strFile))
				theFile = (InstallComponent_v1) s.Deserialize(f);
		}

		
	}
}
