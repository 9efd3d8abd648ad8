/*
 * Maps version 2 of the install descriptor, which adds size, dependency and richer preference
 * data. It shares the InstallComponent root name with version 1, so the root name alone doesn't
 * tell the two apart. The serializer pair works as in version 1: Serialize overwrites the target
 * file, and Deserialize assigns a fresh object to the caller's reference.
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
	public class InstallComponent_v2
	{
		[XmlAttribute("version")] public string strPIMSXMLVersion;
		[XmlElement("ComponentName")] public string strComponentName;
		[XmlElement("ComponentType")] public string strComponentType;
		[XmlElement("AssemblyLocation")] public string strAssemblyLocation;
		[XmlElement("Publisher")] public string strPublisher;
		[XmlElement("Description")] public string strDescription;
		[XmlElement("ClassName")] public string strClassName;
		[XmlElement("ComponentSize")] public int nComponentSize;
		[XmlElement("SupportURL")] public string strSupportURL;
		/// <summary>
		/// HasPreferences and HasDependencies are separate elements from the Preferences and
		/// Dependencies groups. Nothing in these classes keeps a flag and its group in agreement.
		/// </summary>
		[XmlElement("HasPreferences")] public bool bHasPrefs;
		[XmlElement("HasDependencies")] public bool bHasDepends;
		[XmlElement("Preferences")] public PrefsGroup Preferences;
		[XmlElement("Dependencies")] public DependsGroup Dependencies;

	}

	public class PrefsGroup
	{
		[XmlAttribute("root")] public string strRootNode;
		/// <summary>
		/// Preferences can mix two forms as flat repeated children. A Preference holds named
		/// SubPreference values, e.g. &lt;Preference name="a"&gt;&lt;SubPreference
		/// name="b"&gt;v&lt;/SubPreference&gt;&lt;/Preference&gt;. A BarePreference's name
		/// attribute and text form a single pair. An array stays null when none of its elements
		/// appear.
		/// </summary>
		[XmlElement("Preference")] public PreferenceClass[] Preference;
		[XmlElement("BarePreference")] public BarePreferenceClass[] BarePreference;
	}

	public class BarePreferenceClass
	{
		[XmlAttribute("name")] public string strName;
		[XmlText()] public string strValue;
	}

	public class PreferenceClass
	{
		[XmlAttribute("name")] public string strName;
		[XmlElement("SubPreference")] public SubPreferenceClass[] SubPreference;
	}

	public class SubPreferenceClass
	{
		[XmlAttribute("name")] public string strName;
		[XmlText()] public string strValue;
	}

	public class DependsGroup
	{
		[XmlElement("Dependency")] public DependencyClass[] Dependency;
	}

	public class DependencyClass
	{
		[XmlAttribute("folder")] public string strFolder;
		[XmlText()] public string strAssemblyLocation;
	}

	/// <summary>
	/// The serializer class.
	/// </summary>

	public class InstallComponentSerializerV2
	{
		/// <summary>
		/// Xml Serialization
		/// </summary>

		public static void Serialize(ref InstallComponent_v2 icComponent, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InstallComponent_v2));
			using (StreamWriter sw = new StreamWriter(strFile))
				s.Serialize(sw, icComponent);
		}

		/// <summary>
		/// Xml Deserialization
		/// </summary>
		
		public static void Deserialize(ref InstallComponent_v2 icComponent, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InstallComponent_v2));
			using (StreamReader f = new StreamReader(strFile))
				icComponent = (InstallComponent_v2) s.Deserialize(f);
		}

		
	}
}
