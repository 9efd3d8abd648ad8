/*
 * Tests of the Quick Launch component, hosted in a ComponentHost and driven by reflection through
 * its private fields and protected event methods. The constructor resets the dashboard prefs,
 * empties the Quick Launch and work folders and deletes the saved component prefs, so each test
 * starts with no shortcuts. Save writes shortcuts straight into those prefs, and Saved and Names
 * read them back after the control has acted. Commands are executable shell scripts, so a launch
 * can be seen as a file the script touches. Modal dialogs are answered by a timer started before
 * the call that opens them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.QuickLaunch;
using QuaviLor.Dashboard.Translation;
using Xunit;

// The control hosted as MainForm hosts it, on a Quick Launch folder under the test's ApplicationData.
public class QuickLaunchTests : IDisposable
{
	static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
	/// <summary>
	/// The folder whose .lnk and .scf files the first-load test expects to become shortcuts; every
	/// test wipes and recreates it.
	/// </summary>
	static readonly string QL = Path.Combine(AppData, "Microsoft/Internet Explorer/Quick Launch");
	static readonly string Work = Path.Combine(AppData, "qltest");
	/// <summary>
	/// Expected message texts come from the English language data, so the asserts compare against
	/// the same strings the control shows.
	/// </summary>
	static readonly MessageBoxClass Msg = new LanguageClass("English").CurrentLanguage.ProgramItems.Program.MessageBoxes;
	readonly ComponentHost host = new ComponentHost();

	public QuickLaunchTests()
	{
		Directory.CreateDirectory(Path.Combine(AppData, "Dashboard/ComponentPrefs"));
		var prefs = new PrefsClass();
		PrefsSerializer.Serialize(ref prefs);
		foreach (var d in new[] { QL, Work })
		{
			if (Directory.Exists(d)) Directory.Delete(d, true);
			Directory.CreateDirectory(d);
		}
		// With the saved Quick Launch prefs gone, the next Load is a first load, which lists the
		// Quick Launch folder.
		File.Delete(Path.Combine(AppData, "Dashboard/ComponentPrefs/QuicklaunchPrefs.xml"));
	}

	public void Dispose() { host.Dispose(); }

	static string Make(string dir, string name, string script = "")
	{
		string f = Path.Combine(dir, name);
		// A shell script with a shebang line; chmod +x makes it runnable, and the wait makes sure
		// the mode is set before the file is used.
		File.WriteAllText(f, "#!/bin/sh\n" + script + "\n");
		System.Diagnostics.Process.Start("chmod", "+x \"" + f + "\"").WaitForExit();
		return f;
	}

	static ShortCutClass Shortcut(string name, params string[] commands)
	{
		// The icon is the first command, the same value the drop test expects for a dropped file.
		var s = new ShortCutClass { Name = name, Icon = commands[0] };
		foreach (string c in commands) s.AddCommand(c);
		return s;
	}

	static void Save(params ShortCutClass[] shortcuts)
	{
		var p = new QuickLaunchPrefs { FullButtons = true, Shortcut = shortcuts };
		// Called before Serialize so that Exceptions exists, just as PrefsRules calls it before
		// any exception method.
		p.InitializeExceptions();
		QuickLaunchPrefsSerializer.Serialize(ref p);
	}

	static QuickLaunchPrefs Saved()
	{
		var p = new QuickLaunchPrefs();
		QuickLaunchPrefsSerializer.Deserialize(ref p);
		return p;
	}

	/// <summary>
	/// A missing Shortcut array reads as no names.
	/// </summary>
	static string[] Names() { return (Saved().Shortcut ?? new ShortCutClass[0]).Select(s => s.Name).ToArray(); }

	QuickLaunchControl Load()
	{
		// The height set here is overwritten: the control sizes itself to 21 plus 19 per button in
		// full-button mode.
		var c = new QuickLaunchControl { Width = 156, Height = 150, Top = 17 };
		var b = new Bitmap(13, 13);
		// One 13×13 bitmap serves as all five theme images.
		c.V2BmpComponentBackground = c.V2BmpComponentTitleBar = c.V2BmpMaximizeButton = c.V2BmpMinimizeButton = c.V2BmpPrefsButtonLeft = b;
		c.CurrentLanguage = new LanguageClass("English");
		c.ComponentFont = new Font("Verdana", 7.5f, FontStyle.Bold);
		c.CreateComponentMenu();
		c.Parent = host;
		c.InitializeControl();
		host.Show();
		return c;
	}

	static Control Slot(QuickLaunchControl c, int i)
	{
		// launchButton is a private array of slot controls; index i is the i-th shortcut as laid
		// out.
		return ((Control[])typeof(QuickLaunchControl).GetField("launchButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c))[i];
	}

	static void Raise(Control c, string method, EventArgs e)
	{
		// Invokes a protected On… method so the event runs as if it came from the user, without
		// real input.
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
	}

	// Modal dialogs block this thread: a timer on it acts on the dialog once it is open.
	static void OnDialog(string type, Action<Form> act)
	{
		// A Windows Forms timer ticks on this UI thread, and the modal dialog's message loop keeps
		// pumping messages, so the tick can find the dialog and act on it.
		var t = new Timer { Interval = 100 };
		t.Tick += (s, e) =>
		{
			// Matched by type name and visibility, so a form of that type that is not yet shown,
			// or already hidden, is skipped.
			var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == type && x.Visible);
			if (f == null) return;
			// Stopped before acting so the action runs only once.
			t.Stop();
			act(f);
		};
		t.Start();
	}

	static void CloseMessage(Action<string> seen, DialogResult answer = DialogResult.OK)
	{
		OnDialog("MessageBoxForm", f =>
		{
			seen((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
			// Setting DialogResult closes the modal box and makes its ShowDialog return answer.
			f.DialogResult = answer;
		});
	}

	static void Click(Form f, string button) { ((Button)f.Controls[button]).PerformClick(); }

	[Fact]
	public void FirstLoadListsQuickLaunchFilesAndLaterLoadsAddNewOnesUnlessExcepted()
	{
		Make(QL, "A.lnk"); Make(QL, "B.scf"); Make(QL, "notes.txt");
		var c = Load();
		Assert.Equal(new[] { "A", "B" }, Names().OrderBy(n => n));
		// Two shortcuts: 21 + 2×19 = 59 pixels.
		Assert.Equal(21 + 2 * 19, c.Height);

		Make(QL, "C.lnk");
		// A second load keeps A and B and adds the new C.
		Load();
		Assert.Equal(new[] { "A", "B", "C" }, Names().OrderBy(n => n));

		var p = Saved();
		// With an exception recorded for D, the next load skips D.lnk.
		p.Exceptions.AddException("D");
		QuickLaunchPrefsSerializer.Serialize(ref p);
		Make(QL, "D.lnk");
		Load();
		Assert.Equal(new[] { "A", "B", "C" }, Names().OrderBy(n => n));
	}

	[Fact]
	public void LeftClickStartsEveryCommandAndAMissingOneGivesFileNotFound()
	{
		string gone = Path.Combine(Work, "gone.sh");
		// Three commands in one shortcut, the middle one missing; the other two must still run.
		Save(Shortcut("Batch", Make(Work, "1.sh", "touch " + Work + "/ran1"), gone, Make(Work, "2.sh", "touch " + Work + "/ran2")));
		var c = Load();
		string seen = null;
		CloseMessage(m => seen = m);
		Raise(Slot(c, 0), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		Assert.Equal(Msg.QuicklaunchFileNotFound1 + gone + Msg.QuicklaunchFileNotFound2, seen);
		// The scripts run as separate processes, so the test polls for both marker files for up to
		// 5 s (50 × 100 ms).
		for (int i = 0; i < 50 && !(File.Exists(Work + "/ran1") && File.Exists(Work + "/ran2")); i++)
			System.Threading.Thread.Sleep(100);
		Assert.True(File.Exists(Work + "/ran1") && File.Exists(Work + "/ran2"));
	}

	[Fact]
	public void DroppingOneFileAsksItsNameAndSeveralMakeOneShortcutEach()
	{
		var c = Load();
		string file = Make(Work, "tool.sh"), dir = Directory.CreateDirectory(Path.Combine(Work, "dir")).FullName;
		// A single dropped path opens NewNameForm, and the name typed there becomes the shortcut's
		// name.
		OnDialog("NewNameForm", f => { f.Controls["txtName"].Text = "Mine"; Click(f, "btnOK"); });
		Raise(c, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
		string seen = null;
		// Answered No; the test only checks that dropping two paths shows some message.
		CloseMessage(m => seen = m, DialogResult.No);
		Raise(c, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file, dir }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

		Assert.NotNull(seen);
		var s = Saved().Shortcut;
		// Several dropped paths take their full paths as names; a folder gets DefaultFolderIcon
		// and a file gets its own path.
		Assert.Equal(new[] { "Mine", file, dir }, s.Select(x => x.Name));
		Assert.Equal(new[] { file, file, "DefaultFolderIcon" }, s.Select(x => x.Icon));
		// Three shortcuts: 21 + 3×19 = 78.
		Assert.Equal(21 + 3 * 19, c.Height);
	}

	[Fact]
	public void MoreThanFiftyShortcutsFillTheFiftySlots()
	{
		// 51 shortcuts but 50 slots: the height is 21 + 50×19 = 971 and slot 49 holds S49, so the
		// 51st gets no slot.
		Save(Enumerable.Range(0, 51).Select(i => Shortcut("S" + i, "x")).ToArray());
		var c = Load();
		Assert.Equal(21 + 50 * 19, c.Height);
		// In full-button mode the slot text is the name after five leading spaces.
		Assert.Equal("     S49", Slot(c, 49).Text);
	}

	[Fact]
	public void ContextMenuEditsChangesIconOnlyOnOkAndDeletes()
	{
		string file = Make(Work, "a.sh"), ico = Make(Work, "b.ico"), dir = Directory.CreateDirectory(Path.Combine(Work, "dir")).FullName;
		Save(Shortcut("Solo", file), Shortcut("Batch", file, file));
		var c = Load();
		// Solo has one command and Batch has two; their menus are read from slots 0 and 1.
		Menu.MenuItemCollection solo = Slot(c, 0).ContextMenu.MenuItems, batch = Slot(c, 1).ContextMenu.MenuItems;

		OnDialog("EditShortcutForm", f => { f.Controls["txtName"].Text = "Renamed"; f.Controls["txtPath"].Text = dir; Click(f, "btnOK"); });
		solo[0].PerformClick();
		var s = Saved().Shortcut[0];
		// Pointing Solo at a folder also sets its icon to DefaultFolderIcon.
		Assert.Equal(new[] { "Renamed", dir, "DefaultFolderIcon" }, new[] { s.Name, s.Command[0], s.Icon });
		string seen = null;
		CloseMessage(m => seen = m);
		// Editing a shortcut with more than one command is refused with a message.
		batch[0].PerformClick();
		Assert.Equal(Msg.CannotEditBatchShortcuts, seen);

		// Cancel leaves the icon as it was; only OK saves the new one.
		OnDialog("ChangeIconForm", f => { f.Controls["txtIcon"].Text = ico; Click(f, "btnCancel"); });
		batch[1].PerformClick();
		Assert.Equal(file, Saved().Shortcut[1].Icon);
		OnDialog("ChangeIconForm", f => { f.Controls["txtIcon"].Text = ico; Click(f, "btnOK"); });
		batch[1].PerformClick();
		Assert.Equal(ico, Saved().Shortcut[1].Icon);

		// Item 2 deletes Solo, and the height drops to 21 + 19 for the one shortcut left.
		solo[2].PerformClick();
		Assert.Equal(new[] { "Batch" }, Names());
		Assert.Equal(21 + 19, c.Height);
	}

	[Fact]
	public void PrefsFormSwitchesToIconsReordersAndRemovesForGood()
	{
		string file = Make(Work, "a.sh");
		Save(Shortcut("A", file), Shortcut("B", file), Shortcut("C", file));
		var c = Load();
		// In the prefs form: switch to icons, move C up from index 2 to 1, then remove A at index
		// 0.
		OnDialog("MainPrefsForm", f =>
		{
			((RadioButton)f.Controls["rbIcons"]).Checked = true;
			var list = (ListBox)f.Controls["lstShortcuts"];
			list.SelectedIndex = 2; Click(f, "btnUp");
			list.SelectedIndex = 0; Click(f, "btnRemove");
			f.Close();
		});
		c.ShowPreferences();

		var p = Saved();
		Assert.False(p.FullButtons);
		Assert.Equal(new[] { "C", "B" }, Names());
		// Removing in the prefs form also records A as an exception, so a later scan of the Quick
		// Launch folder will not add it back.
		Assert.True(p.Exceptions.FindException("A"));
		// In icon mode these two shortcuts give a height of 39.
		Assert.Equal(19 + 20, c.Height);
	}

	[Fact]
	public void PrefsRules()
	{
		var p = new QuickLaunchPrefs();
		Assert.False(p.FindShortcut("A"));
		// A is added twice; after RemoveShortcut("A") neither copy is left.
		foreach (var n in new[] { "A", "B", "A", "C" }) p.AddShortcut(Shortcut(n, "x"));
		p.RemoveShortcut("A");
		Assert.Equal(new[] { "B", "C" }, p.Shortcut.Select(s => s.Name));
		// An index past the end changes nothing.
		p.RemoveShortcut(5);
		// Moving the first shortcut up or the last one down leaves the order unchanged.
		p.MoveShortcutUp("B");
		p.MoveShortcutDown("C");
		Assert.Equal(new[] { "B", "C" }, p.Shortcut.Select(s => s.Name));
		p.MoveShortcutDown("B");
		Assert.Equal(new[] { "C", "B" }, p.Shortcut.Select(s => s.Name));
		p.RemoveShortcut(0);
		Assert.Equal(new[] { "B" }, p.Shortcut.Select(s => s.Name));
		// FindShortcut is case-sensitive: "b" does not find B.
		Assert.False(p.FindShortcut("b"));

		p.InitializeExceptions();
		Assert.False(p.Exceptions.FindException("A"));
		// Two adds of A, then one RemoveException("A"), leave only B.
		p.Exceptions.AddException("A"); p.Exceptions.AddException("A"); p.Exceptions.AddException("B");
		p.Exceptions.RemoveException("A");
		Assert.Equal(new[] { "B" }, p.Exceptions.Exclusion);
	}
}
