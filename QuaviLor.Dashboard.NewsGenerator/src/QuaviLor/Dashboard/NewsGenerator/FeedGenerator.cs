/*
 * Builds a feed-reading component at runtime from a C# template for RDF or RSS. It fills the
 * template's placeholders with a namespace, class name, feed URL and cache file name taken from
 * the feed name and URL, then compiles the result into a DLL in the temp folder. It then writes an
 * XML install manifest next to the DLL and passes it to the dashboard installer. Preferences are
 * read only to choose the language of the message shown when compilation fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using System.Security;
using System.Text;
using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.NewsGenerator
{
	public enum FeedType{RDF=0,RSS=1}

	public class FeedGenerator
	{
		[DllImport("user32.dll")] 
		private static extern int SendMessage(int _WindowHandler, int _WM_USER, int _data, int _id);

		/// <summary>
		/// Keeps only letters, digits and underscores so the name can go into namespace, class and
		/// file names; "My Feed-2" gives "MyFeed2". Names that differ only in dropped characters,
		/// such as "A B" and "AB", give the same value and so write the same files.
		/// </summary>
		private static string ToIdentifierPart(string value)
		{
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(char.IsLetterOrDigit(c) || c=='_')
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Percent-encodes the UTF-8 bytes of each quote, backslash, control character and line or
		/// paragraph separator, so none of the characters that would end or break a C# string
		/// literal remain. A quote becomes %22 and a tab %09; all other characters pass unchanged.
		/// </summary>
		private static string EncodeUrlForLiteral(string url)
		{
			StringBuilder sb=new StringBuilder(url.Length);
			foreach(char c in url)
			{
				if(c=='"' || c=='\\' || char.IsControl(c) || c=='\u2028' || c=='\u2029')
				{
					foreach(byte b in Encoding.UTF8.GetBytes(c.ToString()))
						sb.Append('%').Append(b.ToString("X2"));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public static void CreateNewsFeedComponent(string strFeedName, string strFeedURL, FeedType eType)
		{
			string strContent;
			
			QuaviLor.Dashboard.PrefsClass _prefs=new PrefsClass();
			// Fills _prefs by reference; its language setting is only used if compilation fails.
			PrefsSerializer.Deserialize(ref _prefs);

			StreamReader rd;
			// Any type other than RDF uses the RSS template.
			if(eType==FeedType.RDF)
			{
				rd=new StreamReader(Application.StartupPath+"\\Source\\TemplateRDFControl.cs");
				strContent=rd.ReadToEnd();
				rd.Close();
			}
			else
			{
				rd=new StreamReader(Application.StartupPath+"\\Source\\TemplateRSSControl.cs");
				strContent=rd.ReadToEnd();
				rd.Close();
			}
		
			string tempName=ToIdentifierPart(strFeedName);

			string strNameSpace="QuaviLor.Dashboard."+tempName;
			string strClassName=tempName+"Control";

			// Replace substitutes every occurrence of each placeholder, not just the first.
			strContent=strContent.Replace("***NAMESPACE***", strNameSpace);
			strContent=strContent.Replace("***CLASSNAME***", strClassName);
			strContent=strContent.Replace("***NEWSFEEDLOCATION***", EncodeUrlForLiteral(strFeedURL));
			strContent=strContent.Replace("***TEMPFILENAME***", tempName+".xml");

			CSharpCodeProvider compiler = new CSharpCodeProvider();
			ICodeCompiler assemblyGenerator = compiler.CreateCompiler();
			CompilerParameters compilerParameters = new CompilerParameters();

			compilerParameters.GenerateExecutable = false;
			compilerParameters.GenerateInMemory = false;
            compilerParameters.IncludeDebugInformation = false;

			// GenerateInMemory is false, so the DLL stays on disk; the manifest below must name
			// this same path.
			compilerParameters.OutputAssembly = Path.GetTempPath()+"QuaviLor.Dashboard."+tempName+".dll";


			Assembly[] assemblies;
			assemblies=new Assembly[5];
			// These assemblies are loaded only to get the full Location path of each one for the
			// compiler references. LoadFrom throws if any file is missing, before anything is
			// compiled.
			assemblies[0]=Assembly.LoadFrom(Application.StartupPath+"\\Source\\ComponentControl.dll");
			assemblies[1]=Assembly.LoadFrom(Application.StartupPath+"\\Source\\ComponentInterface.dll");
			assemblies[2]=Assembly.LoadFrom(Application.StartupPath+"\\Source\\dashmaint.dll");
			assemblies[3]=Assembly.LoadFrom(Application.StartupPath+"\\Source\\themer.dll");
			assemblies[4]=Assembly.LoadFrom(Application.StartupPath+"\\Source\\language.dll");
			
			foreach(Assembly asm in assemblies)
			{
				compilerParameters.ReferencedAssemblies.Add(asm.Location);
			}

			// Framework assemblies are given by file name alone and resolved by the compiler.
			compilerParameters.ReferencedAssemblies.Add("System.dll");
			compilerParameters.ReferencedAssemblies.Add("System.Data.dll");
			compilerParameters.ReferencedAssemblies.Add("System.Xml.dll");
			compilerParameters.ReferencedAssemblies.Add("System.Drawing.dll");
			compilerParameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");

			// A library that was not built (e.g. an all-symbol name, or an output file in use) is
			// reported, and no manifest is written or installed for it.
			CompilerResults compilerResults = assemblyGenerator.CompileAssemblyFromSource(compilerParameters, strContent);
			// HasErrors ignores warnings, so a build with only warnings goes on to install.
			if(compilerResults.Errors.HasErrors)
			{
				LanguageClass currentLanguage=new LanguageClass(_prefs.pnPrefs.Language);
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentInstallError,currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.ComponentInstall,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			StreamWriter sw;
			sw=new StreamWriter(Path.GetTempPath()+tempName+".pimsxml");
			sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			sw.WriteLine("<InstallComponent version=\"2.0\">");
			// Only the display name needs escaping; the values built from tempName hold just
			// letters, digits and underscores.
			sw.WriteLine("<ComponentName>"+SecurityElement.Escape(strFeedName)+"</ComponentName>");
			sw.WriteLine("<ComponentType>Assembly</ComponentType>");
			sw.WriteLine("<AssemblyLocation>"+Path.GetTempPath()+"QuaviLor.Dashboard."+tempName+".dll</AssemblyLocation>");
			sw.WriteLine("<Publisher>Northwind Widgets</Publisher>");
			sw.WriteLine("<Description/>");
			sw.WriteLine("<ClassName>"+strNameSpace+"."+strClassName+"</ClassName>");
			sw.WriteLine("<HasPreferences>false</HasPreferences>");
			sw.WriteLine("<HasDependencies>false</HasDependencies>");
			sw.WriteLine("<ComponentSize resizeself=\"true\">100</ComponentSize>");
			sw.WriteLine("</InstallComponent>");
			sw.Close();

			QuaviLor.Dashboard.Installer.DashboardInstaller di=new QuaviLor.Dashboard.Installer.DashboardInstaller();
			// The installer reads the manifest from this path, the same one written above.
			di.InstallLocalComponent(Path.GetTempPath()+tempName+".pimsxml");
		}
	}
}
