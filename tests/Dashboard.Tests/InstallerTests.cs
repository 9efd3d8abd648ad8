/*
 * Drives installer.exe's Main, the component install form, DashboardInstaller, the update centre,
 * the component manager and the news feed generator against the program folder. Message boxes are
 * answered by a timer that records each caption and text. Installed components are then read back
 * from the serialized prefs. Component descriptions are XML files built in a shared temp folder
 * beside a copy of the TechCritic DLL. The constructor writes English prefs, so the expected texts
 * come from the English language file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.NewsGenerator;
using QuaviLor.Dashboard.Translation;
using Xunit;

/// The five jobs of installer.exe and the installer's rules, in the program folder copy of the tests.
public class InstallerTests
{
	/// <summary>
	/// Paths resolve against the program folder the tests run from; Data climbs two levels to the
	/// tests' web data.
	/// </summary>
	static string Dir = Application.StartupPath + "/";
	static string Data = Dir + "../../tests/data/www/";
	/// <summary>
	/// The English texts, matching the English language that the constructor writes into prefs.
	/// </summary>
	static MessageBoxClass Msg = new LanguageClass("English").CurrentLanguage.ProgramItems.Program.MessageBoxes;

	public InstallerTests()
	{
		// FeedGenerator loads the Source copies of the libraries; the program folder's themer.dll,
		// loaded first, stays the one the Change Theme window runs from, beside its user32 stand-in.
		GC.KeepAlive(typeof(QuaviLor.Dashboard.Themer.ThemeClass));
		// Creates every folder the installer writes into and saves prefs with English chosen
		// before each test.
		Directory.CreateDirectory(PrefsTests.Dir + "ComponentPrefs");
		foreach (string d in new string[] { "Features", "Downloaded Components", "Images", "DBUpdate" })
			Directory.CreateDirectory(Dir + d);
		PrefsClass p = new PrefsClass();
		p.pnPrefs.Language = "English";
		PrefsTests.WritePrefs(p);
	}

	/// Runs a, answering each message box it shows; gives back "caption: text" of each.
	static List<string> Answering(Action a)
	{
		List<string> seen = new List<string>();
		// A WinForms timer ticks on the thread that runs the action, so it still fires inside a
		// message box's modal loop; each tick closes at most one box.
		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
		t.Interval = 100;
		t.Tick += delegate {
			foreach (Form f in Application.OpenForms)
				if (f.GetType().Name == "MessageBoxForm") {
					// Text holds only the caption, so the message itself comes from the form's
					// non-public msgbox_text field.
					seen.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					f.Close();
					return;
				}
		};
		t.Start();
		// The timer is disposed even if the action throws, so it cannot close boxes shown by a
		// later test.
		try { a(); } finally { t.Dispose(); }
		return seen;
	}

	/// A component description of the given version, beside a copy of the TechCritic DLL named after it.
	internal static string Describe(string version, string name, string more)
	{
		// All descriptions share one folder and copies overwrite, so a name can be described
		// again; each names a class of the TechCritic DLL, so the copy loads under any name.
		string dir = Directory.CreateDirectory(Path.GetTempPath() + "components/").FullName;
		File.Copy(Dir + "Downloaded Components/QuaviLor.Dashboard.TechCritic.dll", dir + name + ".dll", true);
		File.WriteAllText(dir + name + ".xml", "<InstallComponent version=\"" + version + "\"><ComponentName>" + name +
			"</ComponentName><AssemblyLocation>" + dir + name + ".dll</AssemblyLocation><Publisher>Example Vendor Inc.</Publisher>" +
			"<Description>About " + name + "</Description><ClassName>QuaviLor.Dashboard.TechCritic.TechCriticControl</ClassName>" +
			"<ComponentSize>108</ComponentSize>" + more + "</InstallComponent>");
		return dir + name + ".xml";
	}

	static string[] Installed()
	{
		PrefsClass p = new PrefsClass();
		PrefsSerializer.Deserialize(ref p);
		// No installed features gives an empty array; null entries stay null so gaps would show in
		// the assertions.
		return Array.ConvertAll(p.igGroup.ifFeature ?? new InstalledFeature[0], f => f == null ? null : f.strName);
	}

	/// installer.exe's Main in a thread of its own, as it ends with Application.Exit.
	static List<string> Start(params string[] args)
	{
		List<string> seen = null;
		// seen is set on the new thread and read after Join, which makes the write visible here.
		Thread t = new Thread(() => seen = Answering(() => QuaviLor.Dashboard.Installer.AppStart.Main(args)));
		t.Start();
		t.Join();
		Application.DoEvents();  // takes the quit message of Application.Exit, which comes to the first UI thread
		return seen;
	}

	[Fact]
	public void NoOrUnknownArgumentIsRefusedAndDBUpdateEmptied()
	{
		File.WriteAllText(Dir + "DBUpdate/old.dll", "");
		// With no argument the error titled AppError appears; an unknown switch gets a
		// Global-titled message. The leftover old.dll shows DBUpdate is emptied either way.
		Assert.Equal(new[] { Msg.Titles.AppError + ": " + Msg.Installernotrun }, Start());
		Assert.Equal(new[] { Msg.Titles.Global + ": " + Msg.InstallerInvalidParam }, Start("/bogus"));
		Assert.Empty(Directory.GetFiles(Dir + "DBUpdate"));
	}

	[Fact]
	public void InstallFormShowsAComponentAndInstallsItWithFilesAndPrefs()
	{
		string dep = Path.GetTempPath() + "components/";
		File.WriteAllText(dep + "sample.gif", "gif");
		File.WriteAllText(dep + "helper.dll", "dll");
		// A 2.0 description with preferences and dependencies: the Images dependency goes to
		// Images, the Components one to Downloaded Components.
		string xml = Describe("2.0", "Sample News", "<HasPreferences>true</HasPreferences><HasDependencies>true</HasDependencies>" +
			"<Preferences root=\"SamplePrefs\"><Preference name=\"Display\"><SubPreference name=\"Rows\">6</SubPreference></Preference>" +
			"<BarePreference name=\"Section\">Main</BarePreference></Preferences><Dependencies>" +
			"<Dependency folder=\"Images\">" + dep + "sample.gif</Dependency><Dependency folder=\"Components\">" + dep + "helper.dll</Dependency></Dependencies>");

		ComponentInstallForm form = new ComponentInstallForm(xml);
		form.Show();
		Assert.Equal("Sample News|Example Vendor Inc.|About Sample News",
			form.Controls["label4"].Text + "|" + form.Controls["label5"].Text + "|" + form.Controls["label9"].Text);
		// button1 installs; a successful install shows no message box.
		Assert.Empty(Answering(() => ((Button)form.Controls["button1"]).PerformClick()));

		Assert.True(File.Exists(Dir + "Downloaded Components/Sample News.dll"));
		Assert.Equal("gif", File.ReadAllText(Dir + "Images/sample.gif"));
		Assert.Equal("dll", File.ReadAllText(Dir + "Downloaded Components/helper.dll"));
		string prefs = File.ReadAllText(PrefsTests.Dir + "ComponentPrefs/Sample News.xml");
		// Each Preference becomes an element holding its SubPreferences, and each BarePreference
		// becomes a direct child of the root; carriage returns are dropped so the check holds for
		// either line ending.
		Assert.Contains("<SamplePrefs>\n\t<Display>\n\t\t<Rows>6</Rows>\n\t</Display>\n\t<Section>Main</Section>\n</SamplePrefs>", prefs.Replace("\r", ""));
		Feature f = new Feature();
		FeatureSerializer.Deserialize(ref f, Dir + "Features/Sample News.xml");
		Assert.Equal("QuaviLor.Dashboard.TechCritic.TechCriticControl", f.strClassName);
		Assert.EndsWith("Sample News.xml", f.strPrefsLocation);
		Assert.Equal(new[] { "Sample News" }, Installed());
	}

	[Fact]
	public void OtherVersionsAndUnmetRequirementsInstallNothing()
	{
		DashboardInstaller di = new DashboardInstaller();
		Assert.Equal(new[] { Msg.Titles.Global + ": " + Msg.PIMS2Supported },
			Answering(() => Assert.False(di.InstallLocalComponent(Describe("1.0", "Old One", "")))));
		// Met because installer.exe sits in the program folder.
		string met = "<Requirement><File>" + Dir + "installer.exe</File><Name>Installer</Name></Requirement>";
		List<string> seen = Answering(() => Assert.False(di.InstallLocalComponent(Describe("2.1", "Needy One",
			"<HasRequirements>true</HasRequirements><Requirements><Requirement><File>%ProgramFiles%\\Runtime\\x.dll</File>" +
			"<Name>Runtime X</Name></Requirement>" + met + "</Requirements>"))));
		// Exactly one message appears and it names Runtime X; one failing requirement out of two
		// is enough to install nothing.
		Assert.StartsWith(Msg.Titles.Global + ": " + Msg.RequirementsNotMet, Assert.Single(seen));
		Assert.Contains("Runtime X", seen[0]);
		Assert.Empty(Installed());

		Assert.True(di.InstallLocalComponent(Describe("2.1", "Met One", "<HasRequirements>true</HasRequirements><Requirements>" + met + "</Requirements>")));
		Assert.Equal(new[] { "Met One" }, Installed());
		// Refused components leave no Features file behind.
		Assert.False(File.Exists(Dir + "Features/Old One.xml") || File.Exists(Dir + "Features/Needy One.xml"));
	}

	/// The installer's assembly loaded from a folder without libdownloader.so.
	[Theory]
	[InlineData("2.0")]
	[InlineData("2.1")]
	public void InstallsWithoutTheNativeDownloader(string version)
	{
		string dir = Directory.CreateDirectory(Path.GetTempPath() + "nodownloader/").FullName;
		File.Copy(Dir + "QuaviLor.Dashboard.Installer.dll", dir + "QuaviLor.Dashboard.Installer.dll", true);
		// The config maps user32.dll to the program folder's libuser32.so, so the copy resolves
		// only that native library from outside its folder.
		File.WriteAllText(dir + "QuaviLor.Dashboard.Installer.dll.config", "<configuration><dllmap dll=\"user32.dll\" target=\"" + Dir + "libuser32.so\"/></configuration>");
		// The type comes from a second load of the assembly, so it is created and called through
		// reflection rather than as DashboardInstaller.
		object di = Activator.CreateInstance(Assembly.LoadFile(dir + "QuaviLor.Dashboard.Installer.dll").GetType(typeof(DashboardInstaller).FullName));
		// Invoke returns the bool boxed, hence the comparison with an object true.
		Assert.Equal(true, di.GetType().GetMethod("InstallLocalComponent").Invoke(di, new object[] { Describe(version, "Offline One", "") }));
		Assert.Equal(new[] { "Offline One" }, Installed());
	}

	[Theory]
	[InlineData("2.0")]
	[InlineData("2.1")]
	public void PrefsKeepValuesWithMarkup(string version)
	{
		// Escaped markup in values must be saved as text: the file parses back to Q&A and <b>.
		Assert.True(new DashboardInstaller().InstallLocalComponent(Describe(version, "Marked One", "<HasPreferences>true</HasPreferences><Preferences root=\"P\">" +
			"<Preference name=\"D\"><SubPreference name=\"Title\">Q&amp;A</SubPreference></Preference><BarePreference name=\"Tag\">&lt;b&gt;</BarePreference></Preferences>")));
		XmlDocument doc = new XmlDocument();
		doc.Load(PrefsTests.Dir + "ComponentPrefs/Marked One.xml");
		Assert.Equal("Q&A|<b>", doc.SelectSingleNode("/P/D/Title").InnerText + "|" + doc.SelectSingleNode("/P/Tag").InnerText);
	}

	[Fact]
	public void UpdateCentreInstallDownloadsItsImages()
	{
		File.Delete(Dir + "Images/news.rss");
		UpdateCentreInstall u = new UpdateCentreInstall();
		// A file URI lets the image copy run without any server.
		u.AddInstallImage(new Uri(Data + "feeds.example/news.rss").AbsoluteUri, Dir + "Images/news.rss");
		u.InstallAllFiles();
		Assert.Equal(File.ReadAllText(Data + "feeds.example/news.rss"), File.ReadAllText(Dir + "Images/news.rss"));
	}

	[Fact]
	public void UpdateCentreListsSectionsAndMarksInstalledComponents()
	{
		Assert.True(new DashboardInstaller().InstallLocalComponent(Describe("2.0", "QuaviLor.Dashboard.TechCritic", "")));
		IWebProxy old = WebRequest.DefaultWebProxy;
		// Port 0 gets a free port, which is released at once; until the server takes it nothing
		// listens there, so every request through this proxy fails.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Process server = null;
		try
		{
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
			// With no proxy answering, the form reports the failed download and is already
			// disposed once its constructor returns.
			Assert.Equal(new[] { Msg.Titles.Global + ": " + Msg.CouldNotDownloadUpdateCentre },
				Answering(() => Assert.True(new UpdateCentreForm().IsDisposed)));
			// The HTTP server listens on that port as the proxy and answers requests from the Data
			// folder.
			server = Process.Start(new ProcessStartInfo("python3", "\"" + Dir + "../../stubs/httpserver.py\" " + port + " \"" + Data + "\"") { UseShellExecute = false });
			File.Delete(Path.GetTempPath() + "updatecentre.html");
			// Retries up to 50 times at 100 ms, about five seconds, until a form has written
			// updatecentre.html, since the server may not be listening yet.
			for (int i = 0; i < 50 && !File.Exists(Path.GetTempPath() + "updatecentre.html"); i++)
			{
				Thread.Sleep(100);
				Answering(() => new UpdateCentreForm().Dispose());
			}
		}
		finally
		{
			// The proxy is restored and the server stopped even when an assertion fails.
			WebRequest.DefaultWebProxy = old;
			if (server != null) server.Kill();
		}
		string html = File.ReadAllText(Path.GetTempPath() + "updatecentre.html");
		Assert.Contains("<h1>News</h1>", html);
		Assert.Contains("<h1>Business News</h1>", html);
		// Splitting on the phrase gives two parts only when it occurs once, i.e. just the
		// TechCritic component installed at the start is marked.
		Assert.Equal(2, html.Split(new[] { "This component is already installed" }, StringSplitOptions.None).Length);
		Assert.Contains(">Install Now</button>", html);
	}

	[Fact]
	public void ComponentManagerListsAndRemovesComponents()
	{
		DashboardInstaller di = new DashboardInstaller();
		Assert.True(di.InstallLocalComponent(Describe("2.0", "First One", "")));
		Assert.True(di.InstallLocalComponent(Describe("2.0", "Second One", "")));
		ComponentManagerForm form = new ComponentManagerForm();
		form.Show();
		ListView list = (ListView)form.Controls["listView1"];
		Assert.Equal("First One|First One.dll|Example Vendor Inc.", list.Items[0].SubItems[0].Text + "|" + list.Items[0].SubItems[1].Text + "|" + list.Items[0].SubItems[2].Text);
		Button remove = (Button)form.Controls["button1"];
		// With nothing selected, Remove shows a message with an empty caption.
		Assert.Equal(new[] { ": " + Msg.ComponentManagerNothingSelected }, Answering(() => remove.PerformClick()));
		list.Items[0].Selected = true;
		// Removing the selected first item drops it from prefs and from the list.
		remove.PerformClick();
		Assert.Equal(new[] { "Second One" }, Installed());
		Assert.Single(list.Items);
		form.Close();
	}

	[Fact]
	public void NewsGeneratorMakesAComponentThatShowsTheFeed()
	{
		// The generator builds and installs a library without any message; from "Test Feed!" it
		// makes the class TestFeedControl in the namespace TestFeed.
		Assert.Empty(Answering(() => FeedGenerator.CreateNewsFeedComponent("Test Feed!", new Uri(Data + "feeds.example/news.rss").AbsoluteUri, FeedType.RSS)));
		Assert.Equal(new[] { "Test Feed!" }, Installed());
		Feature f = new Feature();
		FeatureSerializer.Deserialize(ref f, Dir + "Features/Test Feed!.xml");
		Assert.Equal("QuaviLor.Dashboard.TestFeed.TestFeedControl", f.strClassName);

		QuaviLor.Dashboard.Components.ComponentControl c = (QuaviLor.Dashboard.Components.ComponentControl)
			Activator.CreateInstance(Assembly.LoadFrom(f.strAssemblyLocation.Replace('\\', '/')).GetType(f.strClassName));
		c.Closed = true;
		c.CreateControl();
		c.InitializeControl();
		// The first two child controls carry the titles of the feed's first two items.
		Assert.Equal("Harbour bridge opens|Library extends its hours", c.Controls[0].Text + "|" + c.Controls[1].Text);
		c.Dispose();
	}

	[Fact]
	public void NewsGeneratorReportsALibraryThatDidNotBuild()
	{
		// The name "!!!" yields a library that does not build; the error appears under the
		// ComponentInstall title and nothing is installed.
		Assert.Equal(new[] { Msg.Titles.ComponentInstall + ": " + Msg.ComponentInstallError },
			Answering(() => FeedGenerator.CreateNewsFeedComponent("!!!", new Uri(Data + "feeds.example/news.rss").AbsoluteUri, FeedType.RSS)));
		Assert.Empty(Installed());
	}
}
