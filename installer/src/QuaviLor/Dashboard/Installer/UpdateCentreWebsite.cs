/*
 * Generates a static HTML update-centre page in the temp folder from an update XML file.
 * CreateWebsite walks CurrentVersion.Components.Section four times, emitting script, styles, menu
 * rows and content divs. Each pass derives element ids from the same Identifier(DivName), so the
 * script, the menu links and the divs refer to matching elements. Text goes through HtmlEncode and
 * the install URL through ScriptString. IsComponentInstalled checks the saved preferences to
 * decide whether a component gets an install button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Media;
using System.Net;
using System.Text;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Updater;

namespace QuaviLor.Dashboard.Installer
{
	public class UpdateCentreWebsite
	{
		public static void CreateWebsite(string UpdateXMLPath)
		{
			// Every loop below reads sections and components from this object through
			// CurrentVersion.Components.Section.
			UpdateFile m_dcUpdateFile = new UpdateFile(UpdateXMLPath);

			// The output name is fixed, so each call replaces the page written by the previous
			// call.
			StreamWriter sw = new StreamWriter(Path.GetTempPath() + "updatecentre.html");
            
            // Print out <html>...</html> initial text.
            sw.WriteLine("<HTML><head><title>Dashboard Update Centre</title>");
            sw.WriteLine("<script language=\"JavaScript\">");
            sw.WriteLine("function ClearAllTables()");
            sw.WriteLine("{");
            sw.WriteLine("   welcome.style.visibility='hidden';");
			// Hides the welcome div and every section div, and resets each menu entry's colours.
			// The ids come from Identifier plus the suffixes "link" and "linkarea", which must
			// match the rows written in the menu loop. For example, DivName "core-updates" gives
			// "coreupdates", "coreupdateslink" and "coreupdateslinkarea".
			for(int j=0; j<m_dcUpdateFile.CurrentVersion.Components.Section.Length; j++)
			{
				sw.WriteLine("   " + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "link.style.color='#6F6FFF';");
				sw.WriteLine("   " + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "linkarea.style.backgroundColor='#ECECFF';");
				sw.WriteLine("   " + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + ".style.visibility='hidden';");
			}
            sw.WriteLine("}");
            // Calls ClearAllTables first, so only the chosen section stays visible and
            // highlighted.
            sw.WriteLine("function switchSection(section,sectionlink,sectionarea)");
            sw.WriteLine("{");
            sw.WriteLine("   ClearAllTables();");
            sw.WriteLine("   section.style.visibility='visible';");
            sw.WriteLine("   sectionlink.style.color='white';");
            sw.WriteLine("   sectionarea.style.backgroundColor='#6699FF';");
            sw.WriteLine("}");
			// Replaces the clicked button before navigating to the install URL, so the page no
			// longer offers the same install again.
			sw.WriteLine("function InstallComponent(pimsxml,id)");
			sw.WriteLine("{");
			sw.WriteLine("   id.outerHTML = '<b>Component is already installed</b>';");
			sw.WriteLine("   location.href=pimsxml;");
			sw.WriteLine("}");
			sw.WriteLine("</script>");
			sw.WriteLine("");
			sw.WriteLine("<style type=\"text/css\">");
			sw.WriteLine("H1 {font-family:Times New Roman; font-size:20px; font-weight:bold; text-decoration:none; text-align:center; color:#6F6FFF}");
			sw.WriteLine("H2 {font-family:Verdana; font-size:10px; font-weight:bold; text-decoration:none; color:#6F6FFF;}");
			sw.WriteLine("BODY {font-family:Verdana; font-size:10px; font-color:black;}");
			sw.WriteLine("TD {font-family:Verdana; font-size:10px; font-color:black;}");
			sw.WriteLine("A {font-color:blue; font-weight:bold; text-decoration:none;}");
			sw.WriteLine("A:hover {font-color:red; text-decoration:underline;}");
			sw.WriteLine("A:visited {font-color:blue; text-decoration:none;}");
			sw.WriteLine("#topdiv {position:absolute; top:0; left:25;}");
			sw.WriteLine("#welcome {position:absolute; top:150; left:235; width:475;}");
			sw.WriteLine("#menudiv {position:absolute; top:150; left:25; width:200;}");
			sw.WriteLine("#summarydiv {position:absolute; top:115; left:25; width:675; height:20;}");
			sw.WriteLine(".newslink {color:6F6FFF;}");
			sw.WriteLine(".newslink:hover {text-decoration:none;}");
			// Each section div is placed at the same position and width as #welcome, so they
			// overlap and visibility alone decides which one shows.
			for(int j=0; j<m_dcUpdateFile.CurrentVersion.Components.Section.Length; j++)
			{
				sw.WriteLine("#" + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + " {position:absolute; top:150; left:235; width:475;}");
			}
			sw.WriteLine("</style>");
			sw.WriteLine("</head>");
			sw.WriteLine("<div id=\"topdiv\">");
			sw.WriteLine("<img src=\"" + Application.StartupPath + "\\Images\\dblogo-blue.bmp\">");
			sw.WriteLine("</div>");
			sw.WriteLine("<div id=\"summarydiv\">");
			sw.WriteLine("<table width=100% border=1 cellpadding=3 bgcolor=silver><tr><td>");
			sw.WriteLine("There are no updates currently waiting to be installed.");
			sw.WriteLine("</td></tr></table>");
			sw.WriteLine("</div>");
			sw.WriteLine("<div id=\"menudiv\">");
			sw.WriteLine("<table width=100% border=1 bordercolor=black bgcolor=#ECECFF style=\"border-collapse:collapse\">");
			sw.WriteLine("<tr><td width=100% bgcolor=#003399 height=20><center><font color=white><b>Update Centre</b></font></center></td></tr>");
			sw.WriteLine("<tr><td>");
			sw.WriteLine("<center><table width=85% border=0 bgcolor=#ECECFF>");
			sw.WriteLine("<tr><td height=20 width=100%><font color=black><b>Install Components</b></font></td></tr>");
			for(int j=0; j<m_dcUpdateFile.CurrentVersion.Components.Section.Length; j++)
			{
				// The link passes the section div, anchor and cell by bare id name, so Identifier
				// must turn DivName into a usable script name. The visible Name is HTML-encoded
				// separately.
				sw.WriteLine("<tr><td height=13 id=\"" + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "linkarea\" bgcolor=#ECECFF>&nbsp;&nbsp;&nbsp;<a id=\"" + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "link\" href=\"javascript:switchSection(" + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "," + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "link," + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "linkarea)\">" + WebUtility.HtmlEncode(m_dcUpdateFile.CurrentVersion.Components.Section[j].Name) + "</a></td></tr>");
			}
			sw.WriteLine("<tr><td height=20 width=100%><font color=black><b>News Components</b></font></td></tr>");
			sw.WriteLine("<tr><td height=13>&nbsp;&nbsp;&nbsp;<a class=\"newslink\" href=\"pimsnews://\">Install News Components</a></td></tr>");
			sw.WriteLine("</table></center>");
			sw.WriteLine("</td></tr>");
			sw.WriteLine("</table>");
			sw.WriteLine("</div>");
			sw.WriteLine("<div id=\"welcome\">");
			sw.WriteLine("<h1>Dashboard Update Centre</h1>");
			sw.WriteLine("<p>Welcome to the Codename: Dashboard Update Centre. From here, you can install available program updates, and install new components.</p>");
			sw.WriteLine("<p>To install updates and components, visit each section that you want to install from and choose the components you want to install.</p>");
			sw.WriteLine("</div>");
			for(int j=0; j<m_dcUpdateFile.CurrentVersion.Components.Section.Length; j++)
			{
				sw.WriteLine("<div id=\"" + Identifier(m_dcUpdateFile.CurrentVersion.Components.Section[j].DivName) + "\">");
				sw.WriteLine("<h1>" + WebUtility.HtmlEncode(m_dcUpdateFile.CurrentVersion.Components.Section[j].Name) + "</h1>");
				// Each component gets its own IsComponentInstalled call, which re-reads the
				// preferences every time.
				for(int i=0; i<m_dcUpdateFile.CurrentVersion.Components.Section[j].Component.Length; i++)
				{
					sw.WriteLine("<hr>");
					sw.WriteLine("<b>" + WebUtility.HtmlEncode(m_dcUpdateFile.CurrentVersion.Components.Section[j].Component[i].Name) + "</b><br><br>");
					sw.WriteLine(WebUtility.HtmlEncode(m_dcUpdateFile.CurrentVersion.Components.Section[j].Component[i].Description) + "<br><br>");
					// A match is decided by assembly file name only (see IsComponentInstalled).
					if(IsComponentInstalled(m_dcUpdateFile.CurrentVersion.Components.Section[j].Component[i].File)==false)
					{
						// Pims is placed inside a single-quoted script string within a double-quoted
						// attribute, so it goes through ScriptString rather than HtmlEncode. The
						// button passes itself, for InstallComponent to replace.
						sw.WriteLine("<p align=\"right\"><button id=\"" + WebUtility.HtmlEncode(m_dcUpdateFile.CurrentVersion.Components.Section[j].Component[i].Name) + "\" onClick=\"javascript:InstallComponent('"+ScriptString(m_dcUpdateFile.CurrentVersion.Components.Section[j].Component[i].Pims)+"',this);\">Install Now</button>");
					}
					else
					{
						sw.WriteLine("<p align=\"right\"><b>This component is already installed</b></p>");
					}
				}
				sw.WriteLine("<hr>");
				sw.WriteLine("</div>");
			}
			// On load, every section is hidden and then only the welcome div is shown.
			sw.WriteLine("<body bgcolor=\"white\" onLoad=\"ClearAllTables(); welcome.style.visibility='visible';\">");
			sw.WriteLine("</body>");
			sw.WriteLine("</HTML>");
			sw.Close();
		}

		/// <summary>
		/// Keeps letters, digits, '_' and '$' and drops everything else; null is returned
		/// unchanged. DivNames that differ only in dropped characters produce the same id. A name
		/// made only of dropped characters produces an empty string.
		/// </summary>
		private static string Identifier(string name)
		{
			if (name == null)
				return name;
			StringBuilder sb = new StringBuilder(name.Length);
			foreach (char c in name)
			{
				if (char.IsLetterOrDigit(c) || c == '_' || c == '$')
					sb.Append(c);
			}
			return sb.ToString();
		}

		private static string ScriptString(string text)
		{
			if (text == null)
				return text;
			StringBuilder sb = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		public static bool IsComponentInstalled(string strFile)
		{
			// One Feature instance is reused and refilled by each Deserialize call in the loop.
			Feature m_dcCurrentFeature = new Feature();
			PrefsClass m_dcPrefs = new PrefsClass();

			PrefsSerializer.Deserialize(ref m_dcPrefs);

            // A NullReferenceException anywhere in the loop ends the search, and the component is
            // reported as not installed.
            try
            {
			    for (int i = 0; i < m_dcPrefs.igGroup.ifFeature.Length; i++)
			    {
				    FeatureSerializer.Deserialize(ref m_dcCurrentFeature, m_dcPrefs.igGroup.ifFeature[i].strFile);

				    // Only the file-name part of the stored location is compared, with
				    // case-sensitive string equality. For example, "C:\Apps\Foo.dll" matches
				    // "Foo.dll" but not "foo.dll". The first match returns true.
				    if(System.IO.Path.GetFileName(m_dcCurrentFeature.strAssemblyLocation) == strFile)
				    {
					    return true;
				    }
			    }
            }
            catch (NullReferenceException)
            {
            }
			// Reached when no feature matches or when the loop was cut short by the caught
			// exception.
			return false;
		}
	}
}
