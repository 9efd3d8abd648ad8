/*
 * Theme install, switch and uninstall tests, and tests of drarivo's /install, /installnews and
 * /installtheme jobs, each run through Drive. Every test starts from prefs that name V1 as the
 * current theme and English as the language. Test themes are copies of the V1 folder under another
 * name, and Dispose removes the installed Blue and Red themes and the temp folder. In the switch
 * test a Bar form stands in for the dashboard window: its handle is written into the prefs so that
 * the messages sent to it can be counted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Translation;
using Xunit;
using ThemeWindow = QuaviLor.Dashboard.Themer.Installer.MainForm;
using QuaviLor.Dashboard.Themer.Installer;

// Theme windows of themer.dll and the jobs of drarivo.exe, driven in this process: a timer runs each
// step on the open form and answers every message box, whose text it records.
public class ThemeInstallerTests : IDisposable
{
	static readonly string Themes = Application.StartupPath + "/Themes/";
	static readonly MessageBoxClass Msg = new LanguageClass("English").CurrentLanguage.ProgramItems.Program.MessageBoxes;
	/// <summary>
	/// A random folder per test instance holds the theme sources; Dispose deletes it.
	/// </summary>
	readonly string tmp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public ThemeInstallerTests()
	{
		// As in InstallerTests: themer.dll from the program folder before FeedGenerator loads Source's.
		GC.KeepAlive(typeof(ThemeWindow));
		// Handle 0 here; only the switch test writes the handle of a live window.
		WritePrefs(0);
	}

	public void Dispose()
	{
		foreach (string name in new[] { "Blue", "Red" })
			if (Directory.Exists(Themes + name)) Directory.Delete(Themes + name, true);
		if (Directory.Exists(tmp)) Directory.Delete(tmp, true);
	}

	static PrefsClass WritePrefs(int handle)
	{
		Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Dashboard");
		PrefsClass p = new PrefsClass();
		p.nHandle = handle;
		p.pnPrefs.strCurrentTheme = "V1";
		p.pnPrefs.Language = "English";
		PrefsSerializer.Serialize(ref p);
		return p;
	}

	// A copy of the V1 theme named name, in dir; returns the path of its theme.xml.
	static string CopyTheme(string dir, string name)
	{
		Directory.CreateDirectory(dir);
		foreach (string f in Directory.GetFiles(Themes + "V1"))
			File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
		string xml = Path.Combine(dir, "theme.xml");
		// Only the Name attribute changes; a theme.xml without Name="V1" is copied unchanged.
		File.WriteAllText(xml, File.ReadAllText(xml).Replace("Name=\"V1\"", "Name=\"" + name + "\""));
		return xml;
	}

	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	static void Click(object o, string handler)
	{
		o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
	}

	// Runs show; every 200 ms answers an open message box with answer, else posts the next step
	// to the first other open form, and closes that form when the steps are done.
	static List<string> Drive(Action show, DialogResult answer, params Action<Form>[] steps)
	{
		List<string> shown = new List<string>();
		int next = 0;
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate {
			List<Form> open = new List<Form>();
			// A snapshot, so the loops below do not walk OpenForms while forms are closing.
			foreach (Form f in Application.OpenForms) open.Add(f);
			foreach (Form f in open)
				if (f.GetType().Name == "MessageBoxForm") {
					shown.Add(Field<string>(f, "msgbox_text"));
					f.DialogResult = answer;
					// One message box is answered per tick, and no step runs on that tick.
					return;
				}
			foreach (Form f in open)
				if (f.Visible && f.Modal) {
					// Once the steps run out, each further tick closes the modal form, which ends
					// show.
					Action<Form> step = next < steps.Length ? steps[next] : (Action<Form>)(x => x.Close());
					next++;
					// BeginInvoke runs the step after this tick returns, so a step that opens a
					// message box does not block the timer handler.
					f.BeginInvoke(step, f);
					return;
				}
		};
		timer.Start();
		// show blocks in its modal loop while the timer keeps ticking on this thread.
		show();
		timer.Stop();
		timer.Dispose();
		return shown;
	}

	// Stands in for the running bar: records the messages its window receives.
	class Bar : Form
	{
		public List<int> Messages = new List<int>();
		protected override void WndProc(ref Message m)
		{
			// Records only messages from 1024 up to 1099, the range that starts at WM_USER
			// (0x400).
			if (m.Msg >= 1024 && m.Msg < 1100) Messages.Add(m.Msg);
			base.WndProc(ref m);
		}
	}

	static List<string> Install(string path)
	{
		return Drive(() => new InstallForm(path).ShowDialog(), DialogResult.OK);
	}

	static string[] Installed()
	{
		PrefsClass p = new PrefsClass();
		PrefsSerializer.Deserialize(ref p);
		return Array.ConvertAll(p.igGroup.ifFeature, f => f.strName);
	}

	static List<string> Drarivo(string[] args, params Action<Form>[] steps)
	{
		// Main is private and static and is invoked with the argument array, as a command line
		// would pass it.
		MethodInfo main = typeof(drarivo.AppStart).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
		return Drive(() => main.Invoke(null, new object[] { args }), DialogResult.OK, steps);
	}

	[Fact]
	public void DrarivoInstallsAComponent()
	{
		Directory.CreateDirectory(Application.StartupPath + "/Features");
		Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Dashboard/ComponentPrefs");
		// No message box is expected; the one step clicks button1 on the window that /install
		// opens.
		Assert.Empty(Drarivo(new[] { "/install", InstallerTests.Describe("2.0", "Drarivo One", "") }, f => Click(f, "button1_Click")));
		Assert.Equal(new[] { "Drarivo One" }, Installed());
		Assert.True(File.Exists(Application.StartupPath + "/Features/Drarivo One.xml"));
	}

	[Fact]
	public void DrarivoMakesANewsComponent()
	{
		Directory.CreateDirectory(Application.StartupPath + "/Features");
		// A file URI to a local RSS file, so this test needs no server.
		string feed = new Uri(Application.StartupPath + "/../../tests/data/www/feeds.example/news.rss").AbsoluteUri;
		Assert.Empty(Drarivo(new[] { "/installnews" }, f => {
			Field<TextBox>(f, "textBox1").Text = "Drarivo News";
			Field<TextBox>(f, "textBox2").Text = feed;
			Field<RadioButton>(f, "radioButton2").Checked = true;
			Click(f, "button1_Click");
		}));
		Assert.Equal(new[] { "Drarivo News" }, Installed());
		Assert.True(File.Exists(Application.StartupPath + "/Downloaded Components/QuaviLor.Dashboard.DrarivoNews.dll"));
	}

	[Fact]
	public void DrarivoInstallsAThemeFromTheServerThatChangeThemeLists()
	{
		CopyTheme(tmp + "/themes.example/Blue", "Blue");
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		IWebProxy old = WebRequest.DefaultWebProxy;
		// Serves tmp, whose folder named after the host in the URI holds the Blue copy.
		Process server = Process.Start(new ProcessStartInfo("python3", Application.StartupPath + "/../../stubs/httpserver.py " + port + " " + tmp) { UseShellExecute = false });
		List<string> shown;
		try
		{
			for (int i = 0; i < 50; i++)
				try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { System.Threading.Thread.Sleep(100); }
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
			shown = Drarivo(new[] { "/installtheme", "http://themes.example/Blue/theme.xml" });
		}
		finally
		{
			WebRequest.DefaultWebProxy = old;
			server.Kill();
		}
		Assert.Equal(new[] { Msg.ThemeInstalled }, shown);
		Assert.Equal(9, Directory.GetFiles(Themes + "Blue").Length);
		bool listed = false;
		// The change-theme window opened afterwards must list Blue.
		Drive(() => new ThemeWindow().ShowDialog(), DialogResult.OK, f => listed = Field<ListBox>(f, "listBox1").Items.Contains("Blue"));
		Assert.True(listed);
		// Run with no arguments, or with /installtheme and no URI, drarivo shows no message box.
		Assert.Empty(Drarivo(new string[0]));
		Assert.Empty(Drarivo(new[] { "/installtheme" }));
	}

	[Fact]
	public void ChangeThemeSwitchesUninstallsAndNeedsASelection()
	{
		CopyTheme(Themes + "Blue", "Blue");
		Bar bar = new Bar();
		bar.Show();
		WritePrefs(bar.Handle.ToInt32());
		string publisher = null;
		Action<Form> select = f => {
			Field<ListBox>(f, "listBox1").SelectedItem = "Blue";
			publisher = Field<Label>(f, "label2").Text;
		};
		// Steps: click OK with nothing selected, which shows the message answered here; select
		// Blue and read its publisher label; then click OK again.
		List<string> shown = Drive(() => new ThemeWindow().ShowDialog(), DialogResult.Yes,
			f => Click(f, "button1_Click"), select, f => Click(f, "button1_Click"));
		Assert.Equal(new[] { Msg.ThemeSelectRequired }, shown);
		PrefsClass p = new PrefsClass();
		PrefsSerializer.Deserialize(ref p);
		Assert.Equal("Blue", p.pnPrefs.strCurrentTheme);
		Assert.False(string.IsNullOrEmpty(publisher));
		// DoEvents lets the posted messages reach the Bar before they are checked.
		Application.DoEvents();
		Assert.Equal(new[] { 1029, 1030 }, bar.Messages);
		bar.Close();

		// button2 uninstalls the selected theme after a confirmation, which is answered Yes.
		shown = Drive(() => new ThemeWindow().ShowDialog(), DialogResult.Yes, select, f => Click(f, "button2_Click"));
		Assert.Equal(new[] { Msg.UninstallThemeConfirm }, shown);
		Assert.False(Directory.Exists(Themes + "Blue"));
	}

	[Fact]
	public void InstallFormRules()
	{
		string blue = CopyTheme(tmp + "/Blue", "Blue");
		string red = CopyTheme(tmp + "/Red", "Red");
		// Red loses buttons.png, so installing it fails with a download error and leaves no Red
		// folder.
		File.Delete(tmp + "/Red/buttons.png");

		// An empty path and a missing file each give their own message; installing Blue twice
		// gives installed, then already installed.
		Assert.Equal(new[] { Msg.NoThemeSpecified }, Install(""));
		Assert.Equal(new[] { Msg.ThemeDownloadError }, Install(tmp + "/none/theme.xml"));
		Assert.Equal(new[] { Msg.ThemeDownloadError }, Install(red));
		Assert.False(Directory.Exists(Themes + "Red"));
		Assert.Equal(new[] { Msg.ThemeInstalled }, Install(blue));
		// Every file of the source folder is copied.
		Assert.Equal(Directory.GetFiles(tmp + "/Blue").Length, Directory.GetFiles(Themes + "Blue").Length);
		Assert.Equal(new[] { Msg.ThemeAlreadyInstalled }, Install(blue));
	}
}
