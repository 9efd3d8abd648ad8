/*
 * Maps the update manifest XML onto plain classes through XmlSerializer attributes. The root
 * DashboardUpdate element carries a ProgramVersion attribute and Assemblies, ProgramFiles,
 * LanguageFiles and Components children. UpdateFile takes a path and hands it to
 * UpdateFileSerializer.Deserialize, which replaces the object passed by ref with the parsed one.
 * After parsing, parentheses in component names and descriptions are turned into angle brackets.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace QuaviLor.Dashboard.Updater
{
public class UpdateFile
{
	public UpdateFileClass CurrentVersion;

	/// <summary>
	/// No exception is caught here, so a missing file or malformed XML surfaces to whoever
	/// constructs UpdateFile.
	/// </summary>
	public UpdateFile(string strPath)
	{
		CurrentVersion = new UpdateFileClass();
		UpdateFileSerializer.Deserialize(ref CurrentVersion, strPath);
	}
}
/// <summary>
/// The document's root element must be named DashboardUpdate, or XmlSerializer rejects the file.
/// </summary>
[XmlRoot("DashboardUpdate")]
public class UpdateFileClass
{
	[XmlAttribute("ProgramVersion")]
	public string ProgramVersion;
	[XmlElement("Assemblies")]
	public AssembliesClass Assemblies;
	[XmlElement("ProgramFiles")]
	public ProgramFilesClass ProgramFiles;
	[XmlElement("LanguageFiles")]
	public LanguageFileClass LanguageFiles;
	[XmlElement("Components")]
	public ComponentsClass Components;
}
public class AssembliesClass
{
	[XmlElement("Assembly")]
	public AssemblyClass[] Assembly;
}
public class AssemblyClass
{
	[XmlAttribute("file")]
	public string File;
	[XmlAttribute("name")]
	public string Name;
	[XmlAttribute("version")]
	public string Version;
	[XmlAttribute("publickeytoken")]
	public string PublicKeyToken;
}
public class ProgramFilesClass
{
	[XmlElement("File")]
	public FileClass[] File;
}
public class LanguageFileClass
{
	[XmlAttribute("lastupdate")]
	public DateTime LastUpdate;
	[XmlElement("File")]
	public FileNameClass[] File;
}
public class FileNameClass
{
	/// <summary>
	/// The File element's inner text becomes FileName, since it has no attributes.
	/// </summary>
	[XmlText]
	public string FileName;
}
public class FileClass
{
	[XmlAttribute("type")]
	public string Type;
	[XmlAttribute("filename")]
	public string FileName;
	/// <summary>
	/// These three int attributes are what UpdateChecker compares with the installed file's major,
	/// minor and build parts. A non-numeric value makes deserialization throw.
	/// </summary>
	[XmlAttribute("majorversion")]
	public int MajorVersion;
	[XmlAttribute("minorversion")]
	public int MinorVersion;
	[XmlAttribute("buildversion")]
	public int BuildVersion;
}
public class ComponentsClass
{
	[XmlElement("Section")]
	public SectionClass[] Section;
}
public class SectionClass
{
	[XmlAttribute("name")]
	public string Name;
	[XmlAttribute("divname")]
	public string DivName;
	[XmlElement("Component")]
	public ComponentClass[] Component;
}
public class ComponentClass
{
	[XmlAttribute("file")]
	public string File;
	[XmlAttribute("pims")]
	public string Pims;
	[XmlAttribute("description")]
	public string Description;
	/// <summary>
	/// The component's name is the element text, while file, pims and description are attributes.
	/// </summary>
	[XmlText]
	public string Name;
}
public class UpdateFileSerializer
{
	public static void Deserialize(ref UpdateFileClass theFile, string strPath)
	{
		XmlSerializer mySerializer = new XmlSerializer(typeof(UpdateFileClass));
		StreamReader myReader = new StreamReader(strPath);
		XmlReaderSettings settings = new XmlReaderSettings();
		// Ignoring the DTD and clearing the resolver keep the reader from fetching external
		// entities or schemas while parsing.
		settings.DtdProcessing = DtdProcessing.Ignore;
		settings.XmlResolver = null;
		XmlReader xmlReader = XmlReader.Create(myReader, settings);
		// Deserialize the object
		using (myReader)
			theFile = (UpdateFileClass) mySerializer.Deserialize(xmlReader);
		xmlReader.Close();
		// The null-conditional lengths let a manifest omit Components, Section or Component
		// entirely. Each name and description has ( replaced with < and ) with >, so Clock
		// (analog) becomes Clock <analog>. This lets the manifest carry angle brackets without XML
		// escaping.
		for (int intCounter=0; intCounter<(theFile.Components?.Section?.Length ?? 0); intCounter++)
		{
			for (int intCounter2=0; intCounter2<(theFile.Components.Section[intCounter].Component?.Length ?? 0); intCounter2++)
			{
				theFile.Components.Section[intCounter].Component[intCounter2].Description = theFile.Components.Section[intCounter].Component[intCounter2].Description?.Replace('(', '<');
				theFile.Components.Section[intCounter].Component[intCounter2].Description = theFile.Components.Section[intCounter].Component[intCounter2].Description?.Replace(')', '>');
				theFile.Components.Section[intCounter].Component[intCounter2].Name = theFile.Components.Section[intCounter].Component[intCounter2].Name?.Replace('(', '<');
				theFile.Components.Section[intCounter].Component[intCounter2].Name = theFile.Components.Section[intCounter].Component[intCounter2].Name?.Replace(')', '>');
			}
		}
	}
}
}
