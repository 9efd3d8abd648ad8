/*
 * Drives the real bar end to end on this test thread's message loop. Each test writes prefs.xml
 * and feature files, then shows a MainForm or runs the program's Main. Script steps, run by a
 * Forms timer while modal loops spin, answer its dialogs. ServerFixture serves the feed and the
 * update lists from a temp folder, and the constructor routes every web request to it. Private
 * fields and methods of the bar are reached by reflection through Get and Call. A script step that
 * throws is kept in the static failure field and rethrown at the next Pump.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using Xunit;

/// A component for the host tests: counts prefs clicks, answers messages by their number and grows.
public class Probe : ComponentControl
{
	/// <summary>
	/// Counts ShowPreferences calls; the host test expects 1 after a left click at x = 10 on the
	/// probe's title bar.
	/// </summary>
	public int PrefsShown;
	public override void ShowPreferences() { PrefsShown++; }
	// 1 is handled; otherwise the reason is the number less 2 (2 gives 0, 3 gives 1).
	public override void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason)
	{ Handled = Message == 1; Reason = Message - 2; }
	/// <summary>
	/// Grows by 20 px and reports it to the host, which the resize test expects to push the
	/// component below down by the same 20.
	/// </summary>
	public void Grow() { Height += 20; ComponentResize(); }
}

/// The local stand-in server (stubs/httpserver.py) on a free port, serving a temp folder.
public class ServerFixture : IDisposable
{
	/// <summary>
	/// A new random folder under the temp path for each fixture; Serve stores every file at
	/// Root/host/path, the same relative path the tests use as its URL.
	/// </summary>
	public string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
	public int Port;
	Process server;

	public ServerFixture()
	{
		// Port 0 lets the system pick a free loopback port; the listener is stopped right away so
		// the server can bind that number.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start(); Port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
		// The server script is found relative to the test binaries' folder and gets the port and
		// Root as its arguments.
		server = Process.Start("python3", "\"" + Application.StartupPath + "/../../stubs/httpserver.py\" " + Port + " " + Root);
		// Gives the server time to start listening before the first request goes out.
		Thread.Sleep(700);
	}

	public void Serve(string hostPath, string text)
	{
		// Creates the nested host folders first, because WriteAllText does not create directories.
		Directory.CreateDirectory(Path.GetDirectoryName(Root + "/" + hostPath));
		File.WriteAllText(Root + "/" + hostPath, text);
	}

	public void Dispose() { server.Kill(); }
}

public class DashboardTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// Registry key under the current user whose FirstRun value the tests set and then check around
	/// first start, repair and first-run files.
	/// </summary>
	const string Key = @"Software\STOP Network Productions\Dashboard";
	/// <summary>
	/// Host and path of the feed the news feature downloads; the constructor serves it, and one
	/// test deletes it to force a download error.
	/// </summary>
	const string Feed = "www.tech-critic.com/modules.php";
	static readonly string Features = Application.StartupPath + "/Features/";
	/// <summary>
	/// Right edge of the primary working area: a bar docked on the right sits at Right - 156, 156
	/// being its width.
	/// </summary>
	static readonly int Right = Screen.PrimaryScreen.WorkingArea.Right;
	/// <summary>
	/// Every Script timer ever created, so the constructor can stop them all; timers are never
	/// taken off the list.
	/// </summary>
	static readonly List<System.Windows.Forms.Timer> scripts = new List<System.Windows.Forms.Timer>();
	/// <summary>
	/// First exception from any script step; it reaches the test only when Pump runs next.
	/// </summary>
	static Exception failure;
	ServerFixture srv;

	/// <summary>
	/// Win32 SendMessage is synchronous: it returns only after the target window has handled the
	/// message.
	/// </summary>
	[DllImport("user32.dll")] static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);
	/// The stand-in waits up to 2 s for a window that the message closes: sent from another thread.
	static void Post(int hWnd, int msg) { new Thread(() => SendMessage(hWnd, msg, 0, 0)).Start(); }

	/// <summary>
	/// xUnit builds a new instance per test, so this runs before every test: it clears failure and
	/// rewrites the feed and both update lists, undoing any deletes an earlier test made.
	/// </summary>
	public DashboardTests(ServerFixture s)
	{
		srv = s;
		failure = null;
		// A script left over from a failed test must not answer this test's windows.
		scripts.ForEach(t => t.Stop());
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + s.Port);
		// Seven items, Headline 1 to 7, each with a link; the news rows show only the first six,
		// which is what Six holds.
		s.Serve(Feed, "<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">" + string.Concat(Enumerable.Range(1, 7).Select(i =>
			"<item><title>Headline " + i + "</title><link>http://www.tech-critic.com/" + i + ".html</link></item>")) + "</rdf:RDF>");
		// The same list is served for both host names. In it, dbstart.exe is listed at major
		// version 99 and dashmaint.dll at 0, and the update test expects only the first to be
		// fetched.
		foreach (string host in new[] { "updates.example", "www.updates.example" })
			s.Serve(host + "/Components/Repository-1_1/currentversion.xml", "<DashboardUpdate ProgramVersion=\"1.1\"><Assemblies>" +
			"<Assembly file=\"Extra.dll\" name=\"Extra\" version=\"1.0\" publickeytoken=\"00\" /></Assemblies><ProgramFiles>" +
			"<File type=\"file\" filename=\"dbstart.exe\" majorversion=\"99\" minorversion=\"0\" buildversion=\"0\" />" +
			"<File type=\"file\" filename=\"dashmaint.dll\" majorversion=\"0\" minorversion=\"0\" buildversion=\"0\" /></ProgramFiles>" +
			"<Components><Section name=\"News\" divname=\"news\"><Component file=\"tc.xml\" pims=\"pims://updates.example/tc.xml\" description=\"News\">Tech-Critic</Component></Section></Components></DashboardUpdate>");
	}

	// ---- helpers ----

	/// prefs.xml with these features: "TC" is installed as the program installs it, any other name is a Probe.
	static PrefsClass Prefs(int handle, params string[] features)
	{
		Directory.CreateDirectory(Features);
		Directory.CreateDirectory(PrefsTests.Dir + "ComponentPrefs");
		PrefsClass p = new PrefsClass();
		// Any nonzero handle marks the last run as not closed; the last-run Theory passes one,
		// while every other test passes 0.
		p.nHandle = handle;
		p.pnPrefs.strSide = "Right";
		p.pnPrefs.strCurrentTheme = "V1";
		p.pnPrefs.Language = "English";
		p.pnPrefs.BrowserLocation = "true";
		p.pnPrefs.ShowSystemButtons = true;
		p.pnPrefs.CheckForUpdates = true;
		// The list starts empty, so only the named features exist, installed in argument order,
		// and their feature indexes follow that order.
		p.igGroup.ifFeature = new InstalledFeature[0];
		foreach (string f in features)
			if (f == "TC")
				QuaviLor.Dashboard.Installer.DashInstallPre.InstallTC(ref p);
			else
				AddProbe(p, f, "Probe", typeof(Probe).Assembly.Location);
		PrefsTests.WritePrefs(p);
		return p;
	}

	static void AddProbe(PrefsClass p, string name, string cls, string assembly)
	{
		Feature f = new Feature();
		f.strName = name;
		f.strClassName = cls;
		f.strAssemblyLocation = assembly;
		string file = Features + name + ".xml";
		// Writes the feature's own XML into Features; the prefs entry added next points at that
		// file.
		FeatureSerializer.Serialize(ref f, file);
		p.igGroup.AddFeature(60, file, name, name, false, true);
	}

	/// prefs.xml with the list a first run writes: Longhorn Clock and Email Checker (features 0 and 3) cannot load.
	static PrefsClass FirstRunList()
	{
		// Installs the five defaults in first-run order on an empty list; the two that cannot load
		// leave null in bar slots 0 and 3.
		PrefsClass p = Prefs(0);
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallClock(ref p);
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallQuicklaunch(ref p);
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallSlide(ref p);
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallEmailChecker(ref p);
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallTC(ref p);
		PrefsTests.WritePrefs(p);
		return p;
	}

	/// The bar on the first run's list, its errors window closed.
	static MainForm FirstRunBar()
	{
		MainForm bar = Bar();
		// With failing features the errors window always opens, so it is closed before the caller
		// goes on; if it never showed, Open returns null and this throws.
		Open<InitializeErrorForm>().Close();
		return bar;
	}

	/// <summary>
	/// Type names of the loaded components, with null for a slot whose feature failed, so tests can
	/// compare the layout as plain strings.
	/// </summary>
	static string[] Kinds(MainForm mf) { return Components(mf).Select(c => c == null ? null : c.GetType().Name).ToArray(); }

	/// <summary>
	/// Reads prefs.xml back from disk, so assertions see what the bar saved rather than an
	/// in-memory PrefsClass.
	/// </summary>
	static PrefsClass Saved() { PrefsClass p = new PrefsClass(); PrefsSerializer.Deserialize(ref p); return p; }
	static string[] Names(PrefsClass p) { return p.igGroup.ifFeature.Select(f => f.strName).ToArray(); }
	/// <summary>
	/// CreateSubKey opens the key, or creates it when absent, before the value is set.
	/// </summary>
	static void FirstRunKey(string v) { Registry.CurrentUser.CreateSubKey(Key).SetValue("FirstRun", v); }

	/// Shows the bar as AppStart does; steps run while it loads.
	static MainForm Bar(params Func<bool>[] steps)
	{
		// Steps are scheduled before the form exists, so they can answer dialogs raised while it
		// is constructed or shown.
		Script(steps);
		MainForm mf = Tidy(new MainForm(false));
		mf.Show();
		// Pumps half a second so loading, the first feed download and any first dialogs happen
		// before the caller looks.
		Pump(500);
		return mf;
	}

	/// The bar never disposes its tray icon; left to the finalizer it fails once the display is gone.
	static MainForm Tidy(MainForm mf)
	{
		// Disposes the private tray icon field through reflection as soon as the bar itself is
		// disposed.
		mf.Disposed += delegate { Get<IDisposable>(mf, "notifyIconEx1").Dispose(); };
		return mf;
	}

	static void Main(params string[] args)
	{
		// Calls the program's private entry point with these arguments on this thread, so timers
		// from Script can answer the windows it shows.
		typeof(MainForm).Assembly.GetType("QuaviLor.Dashboard.AppStart").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
		Pump(200);
	}

	/// Runs the steps one by one on this thread's message loop (also inside modal loops); a step
	/// returning false is tried again 200 ms later.
	static void Script(params Func<bool>[] steps)
	{
		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
		t.Interval = 200;
		scripts.Add(t);
		int i = 0, tries = 0;
		t.Tick += delegate
		{
			// The timer is stopped while a step runs, so a step that opens a modal dialog is not
			// re-entered by the next tick from inside that dialog's loop.
			t.Stop();
			try
			{
				// True moves to the next step and resets the count. The 151st false in a row
				// throws; at 200 ms a try, that is about 30 s per step.
				if (steps[i]()) { i++; tries = 0; }
				else if (++tries > 150) throw new TimeoutException("step " + i);
			}
			catch (Exception e) { failure = failure ?? e; i = steps.Length; }
			if (i < steps.Length) t.Start();
		};
		// An empty script never starts, so Bar() without steps only adds an idle timer to the
		// list.
		if (steps.Length > 0) t.Start();
	}

	/// <summary>
	/// Spins the message loop for up to ms milliseconds and stops early once until returns true.
	/// For example, Pump(3000, ...) returns as soon as a second component appears.
	/// </summary>
	static void Pump(int ms, Func<bool> until = null)
	{
		DateTime end = DateTime.Now.AddMilliseconds(ms);
		while (DateTime.Now < end && (until == null || !until())) { Application.DoEvents(); Thread.Sleep(10); }
		// Wraps and rethrows a script failure here, so the test fails at its next Pump.
		if (failure != null) throw new Exception("script failed", failure);
	}

	/// <summary>
	/// Only visible forms count, so a hidden or closing form of that type reads as not open.
	/// </summary>
	static T Open<T>() where T : Form { return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible); }
	/// <summary>
	/// Matches the short or the full type name; the themer's MainForm needs the full name so it is
	/// not confused with the bar's MainForm.
	/// </summary>
	static Form Open(string name) { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (f.GetType().Name == name || f.GetType().FullName == name)); }
	static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }

	/// Clicks the button, or ticks the box or radio button, with this text; false while the form is not open.
	static bool Click(Form f, string text)
	{
		// Ampersands are stripped so mnemonic text such as "&OK" matches "OK"; the first control
		// in depth-first order with that text is taken.
		Control c = f == null ? null : All(f).FirstOrDefault(x => x.Text.Replace("&", "") == text);
		// A check box is toggled, not set, so two calls undo each other. A match of any other type
		// is not clicked, but still returns true.
		if (c is Button) ((Button)c).PerformClick();
		else if (c is CheckBox) ((CheckBox)c).Checked = !((CheckBox)c).Checked;
		else if (c is RadioButton) ((RadioButton)c).Checked = true;
		return c != null;
	}

	/// <summary>
	/// Returns whether a form was there, so it works as a script step that waits for that form.
	/// </summary>
	static bool Close(Form f) { if (f != null) f.Close(); return f != null; }
	/// <summary>
	/// Records the message box's private text before clicking, so tests can assert the exact
	/// sequence of messages shown.
	/// </summary>
	static bool Answer(string button, List<string> said)
	{
		Form m = Open("MessageBoxForm");
		if (m == null) return false;
		said.Add(Get<string>(m, "msgbox_text"));
		return Click(m, button);
	}

	/// <summary>
	/// Walks up the base types, because GetField with NonPublic does not return private fields
	/// declared on a base class; throws once the chain runs out.
	/// </summary>
	static T Get<T>(object o, string field)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new MissingFieldException(field);
	}

	static object Call(object o, string method, params object[] args)
	{
		// Looks the method up by name only, so an overloaded name makes GetMethod throw
		// AmbiguousMatchException.
		return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
	}

	/// <summary>
	/// The bar's private tpObject array: one slot per feature in prefs order, with null where the
	/// feature could not be created.
	/// </summary>
	static object[] Components(MainForm mf) { return Get<object[]>(mf, "tpObject"); }
	/// <summary>
	/// Searches top-level items only; items inside submenus, such as a component under Remove
	/// Component, are searched by the caller.
	/// </summary>
	static MenuItem Menu(MainForm mf, string text) { return Get<ContextMenu>(mf, "contextMenu2").MenuItems.Cast<MenuItem>().First(m => m.Text == text); }
	/// <summary>
	/// Text of the direct LinkLabel children in Controls order; for the news rows that is top to
	/// bottom, because they are added in index order.
	/// </summary>
	static string[] Headlines(Control tc) { return tc.Controls.OfType<LinkLabel>().Select(l => l.Text).ToArray(); }
	static readonly string[] Six = Enumerable.Range(1, 6).Select(i => "Headline " + i).ToArray();

	/// A user's click on one of the four system buttons (0 shut down, 1 restart, 2 standby, 3 log off).
	static void SystemButton(MainForm mf, int n) { Call(mf.Controls.OfType<PictureBox>().First(p => (int)p.Tag == n), "OnClick", EventArgs.Empty); }

	// ---- one test per job ----

	[Fact]
	public void FirstStartSetsUpAndDocksTheBarWithTechCriticAndListsTheMissingComponents()
	{
		// With the key gone, Main takes the first-run path, which the test sees through FirstRun
		// becoming "false" afterwards.
		Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		// An old prefs.xml that cannot be read: a first run writes it anew.
		Directory.CreateDirectory(PrefsTests.Dir);
		File.WriteAllText(PrefsTests.Dir + "prefs.xml", "<Dashboard><Prefs>");
		bool splash = false;
		string[] errors = null, headlines = null;
		string title = null;
		int left = 0;
		// The first step waits for the errors window and notes whether a splash was visible on any
		// tick before it. The second step reads everything from the running bar and exits it,
		// which lets Main return.
		Script(() => { splash |= Open<SplashScreen>() != null; return Open<InitializeErrorForm>() != null; },
			() =>
			{
				MainForm bar = Tidy(Open<MainForm>());
				errors = Open<InitializeErrorForm>().ErrorList.Cast<ComponentCreateError>().Select(e => e.ComponentName).ToArray();
				// Found by type name, since the test assembly does not reference the news
				// control's type.
				Control tc = Components(bar).OfType<Control>().First(c => c.GetType().Name == "TechCriticControl");
				title = ((ComponentControl)tc).ComponentTitle;
				headlines = Headlines(tc);
				left = bar.Left;
				Open<InitializeErrorForm>().Close();
				bar.ApplicationExit();
				return true;
			});
		Main();

		Assert.True(splash);
		Assert.Equal("false", Registry.CurrentUser.OpenSubKey(Key).GetValue("FirstRun"));
		Assert.Equal(new[] { "Longhorn Clock", "Quicklaunch", "Slide Show", "Email Checker", "Tech-Critic News" }, Names(Saved()));
		Assert.True(File.Exists(Features + "Tech Critic.xml"));
		Assert.Contains("Longhorn Clock", errors);
		Assert.Contains("Email Checker", errors);
		Assert.DoesNotContain("Tech-Critic News", errors);
		Assert.Equal("Tech-Critic News", title);
		Assert.Equal(Six, headlines);
		Assert.Equal(Right - 156, left);
		// Exiting resets the saved handle to 0, the value the last-run check treats as a clean
		// close.
		Assert.Equal(0, Saved().nHandle);
	}

	[Fact]
	public void NormalStartShowsTheSplashAndLoadsTheComponentsInPrefsOrder()
	{
		PrefsClass p = Prefs(0, "Probe", "TC");
		p.pnPrefs.ShowSplash = true;
		// Written a second time, now with the splash switched on, over the defaults that Prefs
		// wrote.
		PrefsTests.WritePrefs(p);
		FirstRunKey("false");
		bool splash = false;
		object[] comps = null;
		int[] tops = null;
		int[] handles = null;
		Script(() => { splash |= Open<SplashScreen>() != null; return Open<MainForm>() != null; },
			() =>
			{
				MainForm bar = Tidy(Open<MainForm>());
				comps = Components(bar);
				tops = comps.Select(c => ((Control)c).Top).ToArray();
				handles = new[] { bar.Handle.ToInt32(), Saved().nHandle };
				bar.ApplicationExit();
				return true;
			});
		Main();

		Assert.True(splash);
		Assert.IsType<Probe>(comps[0]);
		Assert.Equal("TechCriticControl", comps[1].GetType().Name);
		// The first component starts at 17, and 77 - 17 = 60, the first number AddProbe passes to
		// AddFeature.
		Assert.Equal(new[] { 17, 77 }, tops);
		// While the bar runs, the saved handle equals its window handle.
		Assert.Equal(handles[0], handles[1]);
		Assert.Equal(0, Saved().nHandle);
	}

	[Fact]
	public void OptionsMenuOpensItsWindowsAppliesPrefsSwitchesSidesRemovesAndExits()
	{
		Prefs(0, "TC", "Probe");
		MainForm bar = Bar();
		bool update = false, theme = false, about = false;
		// Each Script is set up before the click that opens its modal window, because PerformClick
		// returns only after that window closes.
		Script(() => update = Close(Open("UpdateCentreForm")));
		Menu(bar, "Update Centre").PerformClick();
		Script(() => theme = Close(Open("QuaviLor.Dashboard.Themer.Installer.MainForm")));
		Menu(bar, "Change Theme").PerformClick();
		// Ticks auto hide, moves the first list entry down, then confirms; the move swaps the two
		// features both in prefs.xml and on the bar.
		Script(() => Click(Open<PrefsForm>(), "Hide automatically"),
			() => { All(Open<PrefsForm>()).OfType<ListBox>().First().SelectedIndex = 0; return Click(Open<PrefsForm>(), "Move Down"); },
			() => Click(Open<PrefsForm>(), "OK"));
		Menu(bar, "Program Preferences").PerformClick();
		Pump(300);
		Assert.True(update && theme);
		Assert.True(Saved().pnPrefs.AutoHide);
		Assert.Equal(new[] { "Probe", "Tech-Critic News" }, Names(Saved()));
		Assert.IsType<Probe>(Components(bar)[0]);
		Assert.True(((Control)Components(bar)[0]).Top < ((Control)Components(bar)[1]).Top);

		Menu(bar, "Switch Side").PerformClick();
		Pump(300);
		Assert.Equal("Left", Saved().pnPrefs.strSide);
		// After the switch the bar docks against the left edge at x = 0.
		Assert.Equal(0, bar.Left);
		Assert.Equal("Left", ((ComponentControl)Components(bar)[1]).ScreenSide);

		Menu(bar, "Suspend All Components").PerformClick();
		// menuItem1 is read directly, because Menu finds items by their old text and that text has
		// now changed.
		Assert.Equal("Resume All Components", Get<MenuItem>(bar, "menuItem1").Text);

		Control tc = (Control)Components(bar)[1];
		// Removal takes the feature out of the saved list and disposes its control, leaving a
		// single slot.
		Menu(bar, "Remove Component").MenuItems.Cast<MenuItem>().First(m => m.Text == "Tech-Critic News").PerformClick();
		Assert.Equal(new[] { "Probe" }, Names(Saved()));
		Assert.Single(Components(bar));
		Assert.True(tc.IsDisposed);

		Script(() => about = Click(Open<AboutForm>(), "OK"));
		Menu(bar, "About...").PerformClick();
		Assert.True(about);

		Menu(bar, "Exit").PerformClick();
		Assert.True(bar.IsDisposed);
		Assert.Equal(0, Saved().nHandle);
	}

	[Fact]
	public void HidingSlidesTheBarOffShowsTheStripAndTheStripBringsItBackTwice()
	{
		PrefsClass p = Prefs(0, "TC");
		p.pnPrefs.AutoHide = true;
		PrefsTests.WritePrefs(p);
		MainForm bar = Bar();
		// hoverWindow is the thin strip shown while the bar is hidden; the script hovers it by
		// calling OnMouseEnter directly.
		ReVisWnd strip = Get<ReVisWnd>(bar, "hoverWindow");
		// Runs twice, so a second hide after the bar came back is checked as well.
		for (int round = 0; round < 2; round++)
		{
			int[] hidden = null;
			Script(() => strip.Visible,
				() =>
				{
					hidden = new[] { bar.Left, strip.Left };
					Call(strip, "OnMouseEnter", EventArgs.Empty);
					return true;
				});
			// Calls the bar's timer1_Tick handler directly, which starts the hide without waiting
			// for the timer's interval.
			Call(bar, "timer1_Tick", null, EventArgs.Empty);
			// Waits up to 8 s for the whole round: the strip shows, the script records positions
			// and hovers it, then the bar returns and the strip goes.
			Pump(8000, () => hidden != null && !strip.Visible);

			Assert.True(hidden[0] >= Right);
			// When hidden, the bar is at or past the right edge and the strip sits 2 px inside it.
			Assert.Equal(Right - 2, hidden[1]);
			Assert.Equal(Right - 156, bar.Left);
			Assert.False(strip.Visible);
			// The strip's dialog left no owner disabled: the bar takes clicks again.
			Assert.True(bar.Enabled);
		}
		Menu(bar, "Exit").PerformClick();
		Assert.True(bar.IsDisposed);
	}

	[Fact]
	public void SystemButtonsAskFirstAndStandbySaysWhatThisMachineDoesNotAllow()
	{
		Prefs(0, "TC");
		MainForm bar = Bar();
		List<string> said = new List<string>();
		// Answering No to shut down and to restart must leave the bar running.
		Script(() => Answer("No", said));
		SystemButton(bar, 0);
		Script(() => Answer("No", said));
		SystemButton(bar, 1);
		Assert.False(bar.IsDisposed);

		// Standby opens a Suspend or Hibernate chooser; the test expects both choices to be
		// refused here with a message box.
		Script(() => Click(Open<SuspendOrHibernateForm>(), "Suspend"), () => Answer("OK", said));
		SystemButton(bar, 2);
		Script(() => Click(Open<SuspendOrHibernateForm>(), "Hibernate"), () => Answer("OK", said));
		SystemButton(bar, 2);
		// Yes to log off closes the bar and clears the saved handle.
		Script(() => Answer("Yes", said));
		SystemButton(bar, 3);

		Assert.Equal(new[] { "Are you sure you want to shut down the computer?", "Are you sure you want to restart the computer?",
			"Stand by is not allowed on this computer.", "Hibernate is not allowed on this computer.", "Are you sure you want to log off?" }, said);
		Assert.True(bar.IsDisposed);
		Assert.Equal(0, Saved().nHandle);
	}

	[Fact]
	public void ArgumentsRepairOpenTheRepositoryAndManagerAndClear()
	{
		Prefs(0, "TC");
		FirstRunKey("false");
		List<string> said = new List<string>();
		// Repair asks a Yes/No question and then confirms; afterwards FirstRun reads "true" again.
		Script(() => Answer("Yes", said), () => Answer("OK", said));
		Main("/repair");
		Assert.Equal("true", Registry.CurrentUser.OpenSubKey(Key).GetValue("FirstRun"));
		Assert.Equal(2, said.Count);

		bool repository = false, manager = false;
		Script(() => repository = Close(Open("UpdateCentreForm")));
		Main("/repository");
		Script(() => manager = Close(Open("ComponentManagerForm")));
		Main("/manager");
		Main("/clear");
		Assert.True(repository && manager);
	}

	[Fact]
	public void RestartAndMessagesFromOtherProcessesGoThroughDbstartAndBack()
	{
		Prefs(0, "TC");
		FirstRunKey("false");
		// Polls prefs.xml every 100 ms for up to 30 s and returns the first handle that ok
		// accepts; 0 means no bar holds the file.
		Func<Func<int, bool>, int> wait = ok =>
		{
			for (int i = 0; i < 300; i++, Thread.Sleep(100))
				// The text: a bar may be writing the file just then.
				try { int h = int.Parse(System.Text.RegularExpressions.Regex.Match(File.ReadAllText(PrefsTests.Dir + "prefs.xml"), "<Handle>(\\d+)").Groups[1].Value); if (ok(h)) return h; } catch (Exception) {}
			throw new TimeoutException();
		};
		Func<string, Process> start = args =>
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "dashboard.exe " + args);
			psi.WorkingDirectory = Application.StartupPath;
			psi.UseShellExecute = false;
			psi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + srv.Port;
			return Process.Start(psi);
		};
		Process first = start("");
		int h1 = wait(h => h != 0);
		try
		{
			// After message 1031 the first process must exit within 10 s, and another bar must
			// write a nonzero handle.
			SendMessage(h1, 1031, 0, 0);
			Assert.True(first.WaitForExit(10000));
			int h2 = wait(h => h != 0);
			// /restart must exit within 10 s; the handle then drops to 0, and a new bar writes a
			// fresh one.
			Assert.True(start("/restart").WaitForExit(10000));
			wait(h => h == 0);
			int h3 = wait(h => h != 0);
			// 1027 is the message that closes the bar in MessagesReachTheRunningBar; here the
			// handle must return to 0 after it.
			SendMessage(h3, 1027, 0, 0);
			wait(h => h == 0);
		}
		finally
		{
			// Whatever bar is left is closed as well, so an assertion that fails does not leave it
			// running.
			int h = wait(x => true);
			if (h != 0) SendMessage(h, 1027, 0, 0);
			// The last bar was started by dbstart: it must not write prefs.xml into the next test.
			Pump(10000, () => !Directory.GetDirectories("/proc").Any(d => { try { return File.ReadAllText(d + "/cmdline").Contains("dashboard.exe"); } catch (Exception) { return false; } }));
		}
	}

	[Fact]
	public void MessagesReachTheRunningBar()
	{
		Prefs(0, "TC");
		MainForm bar = Bar();
		int h = bar.Handle.ToInt32();
		object tc = Components(bar)[0];

		PrefsClass p = Saved();
		// A feature is added to the saved list while the bar runs; then 1026 makes the bar load it
		// into a new slot.
		AddProbe(p, "Probe", "Probe", typeof(Probe).Assembly.Location);
		PrefsTests.WritePrefs(p);
		Post(h, 1026);
		Pump(3000, () => Components(bar).Length == 2);
		Assert.IsType<Probe>(Components(bar)[1]);

		object theme = Get<object>(bar, "thisTheme");
		// Auto hide is switched off by hand, so the messages below can be seen turning it back on.
		bar.GetType().GetField("bAllowAutoHide", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bar, false);
		Post(h, 1029);
		Post(h, 1030);
		Post(h, 1024);
		// Waits until all three effects show: a new first component, auto hide allowed again and a
		// new theme object. The asserts then tell which one failed.
		Pump(3000, () => Components(bar)[0] != tc && Get<bool>(bar, "bAllowAutoHide") && Get<object>(bar, "thisTheme") != theme);
		Assert.NotSame(theme, Get<object>(bar, "thisTheme"));
		Assert.True(Get<bool>(bar, "bAllowAutoHide"));
		Assert.NotSame(tc, Components(bar)[0]);

		Post(h, 1027);
		Pump(3000, () => bar.IsDisposed);
		Assert.True(bar.IsDisposed);
		Assert.Equal(0, Saved().nHandle);
	}

	[Fact]
	public void ComponentsResizeMinimizeOpenPrefsSuspendAndRemoveThroughTheHost()
	{
		Prefs(0, "Probe", "TC");
		MainForm bar = Bar();
		Probe probe = (Probe)Components(bar)[0];
		ComponentControl tc = (ComponentControl)Components(bar)[1];
		Assert.Equal(Six, Headlines(tc));

		int top = tc.Top;
		probe.Grow();
		// Growing the first component by 20 moves the one below it by exactly 20.
		Assert.Equal(top + 20, tc.Top);

		// A left click 10 px from the right end of the title bar toggles closed: height 18 with
		// bClosed saved, then 108 again on the second click.
		tc.ComponentControl_MouseDown(tc, new MouseEventArgs(MouseButtons.Left, 1, tc.Width - 10, 8, 0));
		Assert.Equal(new object[] { true, 18 }, new object[] { Saved().igGroup.ifFeature[1].bClosed, tc.Height });
		tc.ComponentControl_MouseDown(tc, new MouseEventArgs(MouseButtons.Left, 1, tc.Width - 10, 8, 0));
		Assert.Equal(new object[] { false, 108 }, new object[] { Saved().igGroup.ifFeature[1].bClosed, tc.Height });
		// A click near the left end, at x = 10, opens the component's preferences instead.
		probe.ComponentControl_MouseDown(probe, new MouseEventArgs(MouseButtons.Left, 1, 10, 8, 0));
		Assert.Equal(1, probe.PrefsShown);

		// With the feed file gone the download fails, and RetrieveNews, called here on the UI
		// thread, puts Download Error in row 0.
		File.Delete(srv.Root + "/" + Feed);
		Call(tc, "RetrieveNews");
		Assert.Equal("Download Error", Headlines(tc)[0]);

		ContextMenu menu = Get<ContextMenu>(tc, "thisComponentMenu");
		menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Suspend this Component").PerformClick();
		Assert.Contains("Resume this Component", menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
		menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Remove this Component").PerformClick();
		Assert.Equal(new[] { "Probe" }, Names(Saved()));
		Assert.True(tc.IsDisposed);
		bar.ApplicationExit();
	}

	[Fact]
	public void UpdateCheckDownloadsNewerFilesIntoDBUpdateAndSaysSo()
	{
		// Served under the runtime version, the path the test expects the checker to fetch
		// dbstart.exe from.
		srv.Serve("updates.example/Dashboard1_1/" + Environment.Version + "/dbstart.exe", "new starter");
		Directory.CreateDirectory(Application.StartupPath + "/DBUpdate");
		File.Delete(Application.StartupPath + "/DBUpdate/dashmaint.dll");
		// Notes whether /assembly existed before, so cleanup removes it only if this test created
		// it.
		bool gac = Directory.Exists("/assembly");
		Prefs(0);
		MainForm bar = Bar();
		// Runs the update check handler directly instead of waiting for timer2.
		Call(bar, "timer2_Tick", null, EventArgs.Empty);
		Pump(500);

		Assert.Equal("new starter", File.ReadAllText(Application.StartupPath + "/DBUpdate/dbstart.exe"));
		Assert.False(File.Exists(Application.StartupPath + "/DBUpdate/dashmaint.dll"));
		Assert.False(Get<System.Windows.Forms.Timer>(bar, "timer2").Enabled);
		Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "BalloonWindow" && f.Text.StartsWith("An update for Codename: Dashboard"));
		File.Delete(Application.StartupPath + "/DBUpdate/dbstart.exe");
		if (!gac) Directory.Delete("/assembly", true);
		bar.ApplicationExit();
	}

	[Fact]
	public void UpdateCheckTriesAgainForAnAssemblyThatFailedToDownload()
	{
		string dir = "/assembly/GAC/Extra/1.0__00", dll = "updates.example/Dashboard1_1/1.0/Extra.dll";
		bool gac = Directory.Exists("/assembly");
		// An empty folder that an earlier run left would stop the first check too.
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		Prefs(0);
		// The first check runs with Extra.dll not served; the second, with the file served, must
		// still install it in the assembly folder.
		QuaviLor.Dashboard.Updater.UpdateChecker.CheckForUpdates();
		srv.Serve(dll, "extra");
		QuaviLor.Dashboard.Updater.UpdateChecker.CheckForUpdates();
		File.Delete(srv.Root + "/" + dll);
		File.Delete(Application.StartupPath + "/DBUpdate/dbstart.exe");
		bool got = File.Exists(dir + "/Extra.dll");
		// Removes only the version folder if /assembly was already there, otherwise the whole tree
		// this test made.
		Directory.Delete(gac ? dir : "/assembly", true);
		Assert.True(got);
	}

	[Fact]
	public void UpdateCentreWithoutAListSaysSoAndNothingElseHappens()
	{
		// Only the www host's list is deleted; both the menu item and /repository must then show
		// the same message and start no bar.
		File.Delete(srv.Root + "/www.updates.example/Components/Repository-1_1/currentversion.xml");
		Prefs(0, "TC");
		FirstRunKey("false");
		MainForm bar = Bar();
		List<string> said = new List<string>();
		Script(() => Answer("OK", said));
		Menu(bar, "Update Centre").PerformClick();
		Assert.False(bar.IsDisposed);
		Menu(bar, "Exit").PerformClick();

		MainForm started = null;
		// Were a bar started, this closes it.
		Script(() => Answer("OK", said), () => { started = Open<MainForm>(); if (started != null) started.ApplicationExit(); return started != null; });
		Main("/repository");
		// Stops the scripts here, because the second step never succeeds when no bar starts and
		// would otherwise keep ticking.
		scripts.ForEach(t => t.Stop());
		Assert.Null(started);
		Assert.Equal(2, said.Count(m => m == "The Update Centre could not be downloaded. Please check your Internet connection."));
	}

	// ---- the first run's list: features 0 and 3 fail, and slot, Tag and feature index stay one number ----

	[Fact]
	public void RemoveComponentFromTheMenuAndFromTheComponentTakesThatOne()
	{
		FirstRunList();
		MainForm bar = FirstRunBar();
		// Slot 4 is the news feature and slot 1 Quick Launch; slots 0 and 3 are null.
		Control tc = (Control)Components(bar)[4], ql = (Control)Components(bar)[1];
		Menu(bar, "Remove Component").MenuItems.Cast<MenuItem>().First(m => m.Text == "Tech-Critic News").PerformClick();
		Assert.True(tc.IsDisposed);
		Get<ContextMenu>(ql, "thisComponentMenu").MenuItems.Cast<MenuItem>().First(m => m.Text == "Remove this Component").PerformClick();
		Assert.True(ql.IsDisposed);
		Assert.Equal(new[] { "Longhorn Clock", "Slide Show", "Email Checker" }, Names(Saved()));
		// After two removals the failed features keep their null slots, and the slide show moves
		// to slot 1 with its Tag following it.
		Assert.Equal(new[] { null, "SlideShowControl", null }, Kinds(bar));
		Assert.Equal(1, ((ComponentControl)Components(bar)[1]).Tag);
		bar.ApplicationExit();
	}

	[Fact]
	public void HeightsAndClosedStateStayWithTheirComponentAcrossARestart()
	{
		FirstRunList();
		MainForm bar = FirstRunBar();
		ComponentControl slides = (ComponentControl)Components(bar)[2];
		// Closes the slide show in slot 2 through its title bar; only its bClosed entry becomes
		// true.
		slides.ComponentControl_MouseDown(slides, new MouseEventArgs(MouseButtons.Left, 1, slides.Width - 10, 8, 0));
		Assert.Equal(new[] { false, false, true, false, false }, Saved().igGroup.ifFeature.Select(f => f.bClosed));
		bar.ApplicationExit();

		bar = FirstRunBar();
		// Quick Launch sizes itself to its shortcuts; the features that fail keep theirs.
		Assert.Equal(Saved().igGroup.ifFeature[1].Height, ((Control)Components(bar)[1]).Height);
		// Skips feature 1, which sizes itself, and feature 2, which is closed.
		Assert.Equal(new[] { 120, 100, 108 }, Saved().igGroup.ifFeature.Where((f, i) => i != 1 && i != 2).Select(f => f.Height));
		Assert.True(((ComponentControl)Components(bar)[2]).Closed);
		bar.ApplicationExit();
	}

	[Fact]
	public void AComponentInstalledWhileTheBarRunsShowsItsHeadlinesAtOnce()
	{
		PrefsClass p = FirstRunList();
		// Removes the news feature, index 4, so it can be installed again while the bar runs.
		p.igGroup.RemoveFeature(4);
		PrefsTests.WritePrefs(p);
		MainForm bar = FirstRunBar();
		p = Saved();
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallTC(ref p);
		PrefsTests.WritePrefs(p);
		Post(bar.Handle.ToInt32(), 1026);
		Pump(3000, () => Components(bar).Length == 5);
		Assert.Equal(Six, Headlines((Control)Components(bar)[4]));
		// The new panel gets slot 4 and Tag 4, as it would if it had been loaded at start.
		Assert.Equal(4, ((ComponentControl)Components(bar)[4]).Tag);
		bar.ApplicationExit();
	}

	[Fact]
	public void AnEntryWhoseFeatureFileIsMissingIsListedAndAddsNoPanel()
	{
		PrefsClass p = FirstRunList();
		// An entry whose XML was never written: it is reported as number 5 with
		// FileNotFoundException, and its slot stays null.
		p.igGroup.AddFeature(80, Features + "Gone.xml", "Gone", "Gone", false, true);
		PrefsTests.WritePrefs(p);
		MainForm bar = Bar();
		ComponentCreateError[] errors = Open<InitializeErrorForm>().ErrorList.Cast<ComponentCreateError>().ToArray();
		Assert.Equal(new[] { 0, 3, 5 }, errors.Select(e => e.ComponentNumber));
		Assert.Equal("System.IO.FileNotFoundException", errors[2].ErrorMessage);
		Assert.Equal(new[] { null, "QuickLaunchControl", "SlideShowControl", null, "TechCriticControl", null }, Kinds(bar));
		Open<InitializeErrorForm>().Close();
		bar.ApplicationExit();
	}

	[Fact]
	public void SwitchSideTitlesAndReorderReachEveryLoadedComponent()
	{
		FirstRunList();
		MainForm bar = FirstRunBar();
		Menu(bar, "Switch Side").PerformClick();
		Assert.All(Components(bar).OfType<ComponentControl>(), c => Assert.Equal("Left", c.ScreenSide));
		Assert.Equal("Quick Launch", ((ComponentControl)Components(bar)[1]).ComponentTitle);

		// Moves index 1, Quick Launch, below the slide show.
		Script(() => { All(Open<PrefsForm>()).OfType<ListBox>().First().SelectedIndex = 1; return Click(Open<PrefsForm>(), "Move Down"); },
			() => Click(Open<PrefsForm>(), "OK"));
		Menu(bar, "Program Preferences").PerformClick();
		Pump(300);
		Assert.Equal(new[] { null, "SlideShowControl", "QuickLaunchControl", null, "TechCriticControl" }, Kinds(bar));
		// Tags follow the new slots, 1, 2 and 4; the null slots 0 and 3 hold no control to carry a
		// tag.
		Assert.Equal(new[] { 1, 2, 4 }, Components(bar).OfType<ComponentControl>().Select(c => c.Tag));
		bar.ApplicationExit();
	}

	[Fact]
	public void PreferencesFromAComponentReorderWithoutLeavingTheOldComponentsOnTheBar()
	{
		Prefs(0, "Probe", "Probe 2");
		MainForm bar = Bar();
		object[] old = Components(bar);
		Script(() => { All(Open<PrefsForm>()).OfType<ListBox>().First().SelectedIndex = 0; return Click(Open<PrefsForm>(), "Move Down"); },
			() => Click(Open<PrefsForm>(), "OK"));
		// Opened through the host call a component uses, not through the menu.
		bar.InvokePreferences();
		Assert.Equal(new[] { "Probe 2", "Probe" }, Names(Saved()));
		// Exactly two probes remain: the reorder rebuilt the components and disposed every old
		// one.
		Assert.Equal(2, bar.Controls.OfType<Probe>().Count());
		Assert.All(old, c => Assert.True(((Control)c).IsDisposed));
		bar.ApplicationExit();
	}

	[Fact]
	public void CancelledPreferencesAndTheUpdateCentreGiveAutoHideBack()
	{
		Prefs(0, "TC");
		MainForm bar = Bar();
		// Cancelling the preferences and closing the update centre must each leave auto hide
		// allowed.
		Script(() => Click(Open<PrefsForm>(), "Cancel"));
		Menu(bar, "Program Preferences").PerformClick();
		Assert.True(Get<bool>(bar, "bAllowAutoHide"));
		Script(() => Close(Open("UpdateCentreForm")));
		Menu(bar, "Update Centre").PerformClick();
		Assert.True(Get<bool>(bar, "bAllowAutoHide"));
		bar.ApplicationExit();
	}

	// ---- rules ----

	[Fact]
	public void FirstRunAsksForTheLanguageOnlyWhenThereIsMoreThanOne()
	{
		string copy = Application.StartupPath + "/Language Files/Deutsch.xml";
		Directory.CreateDirectory(PrefsTests.Dir);
		// A second language file makes the first run ask for a language; it is deleted afterwards,
		// so the later call finds only English and asks nothing.
		File.Copy(Application.StartupPath + "/Language Files/English.xml", copy, true);
		try
		{
			Script(() =>
			{
				Form f = Open<QuaviLor.Dashboard.Installer.FirstRunLanguageForm>();
				if (f != null) All(f).OfType<ComboBox>().First().SelectedItem = "Deutsch";
				return Click(f, "OK");
			});
			QuaviLor.Dashboard.Installer.FirstRun.CreatePrefsFileOnly();
			Assert.Equal("Deutsch", Saved().pnPrefs.Language);
		}
		finally { File.Delete(copy); }
		QuaviLor.Dashboard.Installer.FirstRun.CreatePrefsFileOnly();
		Assert.Equal("English", Saved().pnPrefs.Language);
	}

	[Fact]
	public void RepairAndFirstRunFilesCreateAMissingRegistryKey()
	{
		Prefs(0, "TC");
		// The key is deleted after prefs are written, so repair has to create it.
		Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		List<string> said = new List<string>();
		Script(() => Answer("Yes", said), () => Answer("OK", said));
		Main("/repair");
		Assert.Equal("true", Registry.CurrentUser.OpenSubKey(Key).GetValue("FirstRun"));

		Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		File.Delete(PrefsTests.Dir + "prefs.xml");
		Assert.True(QuaviLor.Dashboard.Installer.FirstRun.CreateFirstRunFiles());
		Assert.Equal("false", Registry.CurrentUser.OpenSubKey(Key).GetValue("FirstRun"));
	}

	[Theory]
	[InlineData("Start normally", "Headline 1")]
	[InlineData("Start with all components suspended", "")]
	[InlineData("Quit Dashboard", null)]
	public void AfterARunThatDidNotCloseTheChoiceDecidesHowTheBarStarts(string choice, string headline)
	{
		// A nonzero saved handle brings up ErrorLastRunForm before the bar loads. The chosen
		// option decides between a normal start, a start with every component suspended (first row
		// empty) and closing at once.
		Prefs(4711, "TC");
		MainForm bar = Bar(() => Click(Open<ErrorLastRunForm>(), choice), () => Click(Open<ErrorLastRunForm>(), "OK"));
		if (headline == null)
		{
			Assert.True(bar.IsDisposed);
			Assert.Equal(0, Saved().nHandle);
			return;
		}
		Assert.Equal(headline, Headlines((Control)Components(bar)[0])[0]);
		Assert.Equal(bar.Handle.ToInt32(), Saved().nHandle);
		bar.ApplicationExit();
	}

	/// <summary>
	/// Three ways creation fails: the class is missing from the assembly, the assembly is missing,
	/// or the file is not an assembly. Each case expects exactly one listed error, with the news
	/// feature still loading in slot 1.
	/// </summary>
	[Theory]
	[InlineData("NoSuchClass", "dashmaint.dll", "System.ArgumentNullException", "The component's class could not be found in its assembly.")]
	[InlineData("Probe", "Downloaded Components/None.dll", "System.IO.FileNotFoundException", "The component's assembly could not be found.")]
	[InlineData("Probe", "Language Files/English.xml", "System.BadImageFormatException", "The component's assembly is not a valid .NET assembly.")]
	public void AComponentThatCannotBeCreatedIsListedWithItsErrorAndTheOthersLoad(string cls, string assembly, string error, string cause)
	{
		PrefsClass p = Prefs(0);
		AddProbe(p, "Broken", cls, Application.StartupPath + "/" + assembly);
		QuaviLor.Dashboard.Installer.DashInstallPre.InstallTC(ref p);
		PrefsTests.WritePrefs(p);
		MainForm bar = Bar();
		ComponentCreateError e = (ComponentCreateError)Assert.Single(Open<InitializeErrorForm>().ErrorList);
		Assert.Equal(new[] { "Broken", cls, error, cause }, new[] { e.ComponentName, e.ComponentClass, e.ErrorMessage, e.ErrorCause });
		Assert.Equal("Tech-Critic News", ((ComponentControl)Components(bar)[1]).ComponentTitle);
		Open<InitializeErrorForm>().Close();
		bar.ApplicationExit();
	}

	/// <summary>
	/// Traced through Probe: message 1 is handled and gives 1, message 2 (Reason 0) gives 2, 3
	/// (Reason 1) gives -1, 7 (Reason 5) gives 0, and tag 5, which has no component, gives 0.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 1)]
	[InlineData(1, 2, 2)]
	[InlineData(1, 3, -1)]
	[InlineData(1, 7, 0)]
	[InlineData(5, 1, 0)]
	public void RelayMessageReportsWhatTheReceiverDid(int tag, int message, int result)
	{
		Prefs(0, "Probe", "Probe 2");
		MainForm bar = Bar();
		Assert.Equal(result, bar.RelayMessage(0, tag, message));
		// The string overload throws for the same missing tag, where the int overload returns 0.
		Assert.Throws<IndexOutOfRangeException>(() => bar.RelayMessage(0, 5, "x"));
		bar.ApplicationExit();
	}

	[Fact]
	public void FindComponentGivesTheFeatureIndexAndRemoveWithABadIndexChangesNothing()
	{
		Prefs(0, "TC", "Probe");
		MainForm bar = Bar();
		// FindComponent matches the class name and returns the feature index, or -1 when nothing
		// matches.
		Assert.Equal(new[] { 0, 1, -1 }, new[] { bar.FindComponent("QuaviLor.Dashboard.TechCritic.TechCriticControl"), bar.FindComponent("Probe"), bar.FindComponent("None") });

		List<string> said = new List<string>();
		Script(() => Answer("OK", said));
		// Index 2 is past the two features: the bar reports it and changes neither the saved list
		// nor its slots.
		bar.RemoveComponent(2);
		Assert.Equal(new[] { "The component could not be removed." }, said);
		Assert.Equal(new[] { "Tech-Critic News", "Probe" }, Names(Saved()));
		Assert.Equal(2, Components(bar).Length);
		bar.ApplicationExit();
	}
}
