/*
 * Maps version 2.1 of the install descriptor: the version 2 layout plus a restart flag and a list
 * of requirements, each with File and Name child elements. Every helper class is a separate _v21
 * copy, so it can share the namespace with the version 2 types that have identical XML shapes.
 * Serialize and Deserialize behave as in the earlier versions, with Deserialize replacing the
 * caller's reference.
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
	public class InstallComponent_v21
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
		[XmlElement("HasPreferences")] public bool bHasPrefs;
		[XmlElement("HasDependencies")] public bool bHasDepends;
		/// <summary>
		/// Like the other flags, RestartRequired and HasRequirements default to false when their
		/// elements are absent. A version 2 file therefore reads into this class with both flags
		/// false and Requires null.
		/// </summary>
		[XmlElement("RestartRequired")] public bool bRestartRequired;
		[XmlElement("HasRequirements")] public bool bHasRequirements;
		[XmlElement("Preferences")] public PrefsGroup_v21 Preferences;
		[XmlElement("Dependencies")] public DependsGroup_v21 Dependencies;
		/// <summary>
		/// The field is named Requires, but its XML element is Requirements and its children are
		/// Requirement elements. Code uses the field name, while files use the element names.
		/// </summary>
		[XmlElement("Requirements")] public RequiresGroup_v21 Requires;
	}

	public class PrefsGroup_v21
	{
		[XmlAttribute("root")] public string strRootNode;
		[XmlElement("Preference")] public PreferenceClass_v21[] Preference;
		[XmlElement("BarePreference")] public BarePreferenceClass_v21[] BarePreference;
	}

	public class BarePreferenceClass_v21
	{
		[XmlAttribute("name")] public string strName;
		[XmlText()] public string strValue;
	}

	public class PreferenceClass_v21
	{
		[XmlAttribute("name")] public string strName;
		[XmlElement("SubPreference")] public SubPreferenceClass_v21[] SubPreference;
	}

	public class SubPreferenceClass_v21
	{
		[XmlAttribute("name")] public string strName;
		[XmlText()] public string strValue;
	}

	public class DependsGroup_v21
	{
		[XmlElement("Dependency")] public DependencyClass_v21[] Dependency;
	}

	public class DependencyClass_v21
	{
		[XmlAttribute("folder")] public string strFolder;
		[XmlText()] public string strAssemblyLocation;
	}

	public class RequiresGroup_v21
	{
		[XmlElement("Requirement")] public RequiresClass_v21[] Requirement;
	}

	public class RequiresClass_v21
	{
		/// <summary>
		/// File and Name are child elements rather than attributes, unlike the name and folder
		/// attributes in the other item classes, e.g.
		/// &lt;Requirement&gt;&lt;File&gt;x&lt;/File&gt;&lt;Name&gt;y&lt;/Name&gt;&lt;/Requirement&gt;.
		/// </summary>
		[XmlElement("File")] public string File;
		[XmlElement("Name")] public string Name;
	}

	/// <summary>
	/// The serializer class.
	/// </summary>

	public class InstallComponentSerializerV21
	{
		/// <summary>
		/// Xml Serialization
		/// </summary>

		public static void Serialize(ref InstallComponent_v21 icComponent, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InstallComponent_v21));
			using (StreamWriter sw = new StreamWriter(strFile))
				s.Serialize(sw, icComponent);
		}

		/// <summary>
		/// Xml Deserialization
		/// </summary>
		
		public static void Deserialize(ref InstallComponent_v21 icComponent, string strFile)
		{
			System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(InstallComponent_v21));
			using (StreamReader f = new StreamReader(strFile))
				icComponent = (InstallComponent_v21) s.Deserialize(f);
		}

		
	}
}
