/*
 * Tests of the slide show component: the pictures it lists on start-up, its rotation, its previous
 * and next buttons, the caching of web images, its prefs form, its menu and its prefs serializer.
 * Each test starts from dashboard prefs set to the left side, with no slide-show prefs, no cache
 * folder, no My Pictures and an empty temp folder. It writes only the prefs file it needs, then
 * calls Load. Private state is read by reflection and handlers are called directly in place of
 * clicks and ticks. Every picture is a PNG told apart by its width, so Shown reports which image
 * is on screen, or 0 for none.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.SlideShow;
using Xunit;

// The slide show hosted in a plain form, set up and initialised as the dashboard's MainForm does.
public class SlideShowTests : IDisposable
{
	/// <summary>
	/// Holds both Slide Show.xml and the SlideShow cache folder.
	/// </summary>
	static readonly string Cfg = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Dashboard/ComponentPrefs/";
	static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/";
	static readonly string Pics = Home + "My Pictures/";
	static readonly string Dir = Path.Combine(Path.GetTempPath(), "slides") + "/";
	const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
	ComponentHost host = new ComponentHost();
	SlideShowControl show = new SlideShowControl();

	public SlideShowTests()
	{
		Directory.CreateDirectory(Cfg);
		PrefsClass prefs = new PrefsClass();
		prefs.pnPrefs.strSide = "Left";
		PrefsSerializer.Serialize(ref prefs);
		File.Delete(Cfg + "Slide Show.xml");
		// Removing the cache and My Pictures lets each test choose which of them exists.
		foreach (string d in new string[] { Cfg + "SlideShow", Pics, Dir })
			if (Directory.Exists(d)) Directory.Delete(d, true);
		Directory.CreateDirectory(Dir);
	}

	public void Dispose()
	{
		host.Dispose();
		if (Directory.Exists(Pics)) Directory.Delete(Pics, true);
		File.Delete(Home + "slide.bmp");
	}

	// An image told apart from the others by its width.
	static string Picture(string path, int width)
	{
		// Saved as PNG whatever the extension, so a.bmp below is PNG data too; the height of 8 is
		// fixed.
		using (Bitmap b = new Bitmap(width, 8)) b.Save(path, ImageFormat.Png);
		return path;
	}

	// The prefs file in the shape DashInstallPre.InstallSlide writes.
	static void Prefs(params string[] uris)
	{
		StreamWriter sw = new StreamWriter(Cfg + "Slide Show.xml");
		sw.WriteLine("<SlideShowPrefs>\n\t<Images>");
		// URIs are written as they are, not XML-escaped, so a & in one stays bare in the file.
		foreach (string u in uris) sw.WriteLine("\t\t<ImageURI>" + u + "</ImageURI>");
		sw.WriteLine("\t</Images>\n</SlideShowPrefs>");
		sw.Close();
	}

	// As MainForm.LoadComponents and GiveComponentTheme set a component up.
	void Load()
	{
		show.CreateComponentMenu();
		show.ComponentTitle = "Slide Show";
		show.ComponentFont = new Font("Verdana", 7.5f, FontStyle.Bold);
		foreach (PropertyInfo p in typeof(ComponentControl).GetProperties())
			if (p.Name.StartsWith("V2Bmp")) p.SetValue(show, new Bitmap(156, 17), null);
		show.Width = 156;
		show.Parent = host;
		host.Show();
		// Runs last, after the control is parented and the host shown; the first-load tests expect
		// it to read or build the prefs.
		show.InitializeControl();
	}

	object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
	/// <summary>
	/// Invokes a private event handler with a null sender and empty arguments.
	/// </summary>
	void Call(string name) { show.GetType().GetMethod(name, Any).Invoke(show, new object[] { null, EventArgs.Empty }); }
	int Shown() { Image i = ((PictureBox)Field(show, "pictureBox1")).Image; return i == null ? 0 : i.Width; }
	/// <summary>
	/// Null when the prefs hold no image list, as after a cancelled folder choice.
	/// </summary>
	string[] Listed() { return ((SlideShowPrefs)Field(show, "pcPrefs")).Images.ImageURI; }
	Timer Rotation { get { return (Timer)Field(show, "timer1"); } }
	ContextMenu Menu { get { return (ContextMenu)Field(show, "thisComponentMenu"); } }

	// Acts as the user on the modal window of that class once the code has opened it.
	static void User(string form, Action<Form> act)
	{
		// Ticks on the UI thread, which keeps running during the modal loop opened by Load or
		// ShowPreferences.
		Timer user = new Timer();
		user.Interval = 300;
		user.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
				if (f.GetType().Name == form) { user.Stop(); act(f); return; }
		};
		user.Start();
	}

	[Fact]
	public void FirstLoadListsMyPicturesAndShowsTheFirst()
	{
		Directory.CreateDirectory(Pics);
		Picture(Pics + "b.png", 20);
		Picture(Pics + "a.bmp", 10);
		// Only the two images are listed, and notes.txt is left out; the 10-wide a.bmp is expected
		// first although b.png was made first.
		File.WriteAllText(Pics + "notes.txt", "");
		Load();
		Assert.Equal(2, Listed().Length);
		Assert.True(File.Exists(Cfg + "Slide Show.xml"));
		Assert.Equal(10, Shown());
	}

	[Fact]
	public void FirstLoadWithoutMyPicturesAsksForAFolder()
	{
		// Without My Pictures a folder chooser opens; choosing Personal lists the slide.bmp kept
		// there.
		Picture(Home + "slide.bmp", 30);
		User("DialogForm", delegate (Form f)
		{
			// Selects the child of the first root node whose text is Personal, then clicks OK.
			foreach (Control c in f.Controls)
				if (c is TreeView)
					foreach (TreeNode n in ((TreeView)c).Nodes[0].Nodes)
						if (n.Text == "Personal") ((TreeView)c).SelectedNode = n;
			foreach (Control c in f.Controls)
				if (c.Text == "OK") { ((Button)c).PerformClick(); return; }
		});
		Load();
		Assert.Equal(30, Shown());
	}

	[Fact]
	public void FirstLoadWithTheFolderChooserCancelledListsNothingAndRuns()
	{
		User("DialogForm", delegate (Form f)
		{
			foreach (Control c in f.Controls)
				if (c.Text == "Cancel") { ((Button)c).PerformClick(); return; }
		});
		Load();
		// Cancelling leaves no image list, yet the rotation timer still starts.
		Assert.Null(Listed());
		Assert.True(Rotation.Enabled);
	}

	[Fact]
	public void ADeletedImageShowsNothingAndTheRotationMovesOn()
	{
		Prefs(Picture(Dir + "1.png", 10), Picture(Dir + "2.png", 20), Picture(Dir + "3.png", 30));
		Load();
		// Deleted after Load listed it: the next tick shows nothing and the tick after that moves
		// on to 3.png.
		File.Delete(Dir + "2.png");
		Call("timer1_Tick");
		Assert.Equal(0, Shown());
		Call("timer1_Tick");
		Assert.Equal(30, Shown());
	}

	[Fact]
	public void NextPreviousAndRotationWrapAtBothEnds()
	{
		Prefs(Picture(Dir + "1.png", 10), Picture(Dir + "2.png", 20), Picture(Dir + "3.png", 30));
		Load();
		Assert.Equal(10, Shown());
		// From the first image pictureBox3 steps back and wraps to the last (30); pictureBox2
		// steps forward and wraps from the last to the first (10).
		Call("pictureBox3_Click");
		Assert.Equal(30, Shown());
		Call("pictureBox2_Click");
		Assert.Equal(10, Shown());
		Call("pictureBox2_Click");
		Call("pictureBox2_Click");
		Assert.Equal(30, Shown());
		Assert.True(Rotation.Enabled);
		// The rotation ticks every 20000 ms, or 20 s.
		Assert.Equal(20000, Rotation.Interval);
		Call("timer1_Tick");
		Assert.Equal(10, Shown());
	}

	[Fact]
	public void RemoteImagesAreCachedFirstAndAFailedOneIsDropped()
	{
		string root = Path.Combine(Dir, "www");
		Directory.CreateDirectory(root + "/images.example");
		Picture(root + "/images.example/far.png", 40);
		// Port 0 makes the system pick a free port; the listener is stopped so the server can bind
		// that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Process server = Process.Start(new ProcessStartInfo("python3",
			"\"" + Application.StartupPath + "/../../stubs/httpserver.py\" " + port + " \"" + root + "\"") { UseShellExecute = false, RedirectStandardError = true });
		IWebProxy proxy = WebRequest.DefaultWebProxy;
		try
		{
			// Tries to connect every 100 ms, for up to about 5 s, until the server accepts.
			for (int i = 0; i < 50; i++)
			{
				try { new TcpClient("127.0.0.1", port).Close(); break; }
				catch (SocketException) { System.Threading.Thread.Sleep(100); }
			}
			// Routing every request through the local server as a proxy means the host names in
			// the URIs never have to resolve.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
			Prefs("http://images.example/gone.png", "http://images.example/far.png");
			Load();
		}
		finally
		{
			// The proxy is restored and the server killed even if Load throws; all asserts come
			// afterwards.
			WebRequest.DefaultWebProxy = proxy;
			server.Kill();
		}
		// gone.png cannot be fetched, so it is dropped from the list; far.png is copied into the
		// SlideShow cache and shown.
		Assert.Equal(new string[] { "http://images.example/far.png" }, Listed());
		Assert.True(File.Exists(Cfg + "SlideShow/far.png"));
		Assert.Equal(40, Shown());
	}

	// Mono 6.8 hands no document to its program (mono/mono#17204, mended in 6.12): Process.Start
	// answers Access denied (5) for an existing file where a wrong path gives not found (2).
	[Fact]
	public void DoubleClickOpensTheShownImage()
	{
		Prefs(Picture(Dir + "1.png", 10), Picture(Dir + "2.png", 20));
		Load();
		Call("pictureBox2_Click");
		PictureBox box = (PictureBox)Field(show, "pictureBox1");
		// Tag holds the index of the shown image: one step forward from 0 gives 1.
		Assert.Equal(1, Convert.ToInt32(box.Tag));
		Exception e = Record.Exception(() => Call("pictureBox1_DoubleClick"));
		if (e != null)
			Assert.Equal(5, ((Win32Exception)e.InnerException).NativeErrorCode);
	}

	[Fact]
	public void PrefsFormAddsAndRemovesSavesAndShowsFromTheFirst()
	{
		Prefs(Picture(Dir + "1.png", 10), Picture(Dir + "2.png", 20));
		string added = Picture(Dir + "3.png", 30);
		Load();
		// In the prefs form: add 3.png by its path, then select the first entry and remove it.
		User("MainPrefsForm", delegate (Form f)
		{
			((TextBox)Field(f, "textBox1")).Text = added;
			((Button)Field(f, "button1")).PerformClick();
			((ListBox)Field(f, "listBox1")).SelectedIndex = 0;
			((Button)Field(f, "button2")).PerformClick();
			f.Close();
		});
		show.ShowPreferences();
		SlideShowPrefs saved = new SlideShowPrefs();
		SlideShowSerializer.Deserialize(ref saved);
		Assert.Equal(new string[] { Dir + "2.png", added }, saved.Images.ImageURI);
		// After saving, the show restarts from the first image in the list, the 20-wide 2.png.
		Assert.Equal(20, Shown());
		Assert.True(Rotation.Enabled);
	}

	[Fact]
	public void ItsOwnMenuSuspendsTheRotationAndResumeStartsFromTheFirst()
	{
		Prefs(Picture(Dir + "1.png", 10), Picture(Dir + "2.png", 20));
		Load();
		Call("pictureBox2_Click");
		// Item 0 suspends the rotation and its text turns to the resume text; clicking it again
		// restarts from the first image (10), not the one shown before.
		Menu.MenuItems[0].PerformClick();
		Assert.False(Rotation.Enabled);
		Assert.Equal("Resume this Component", Menu.MenuItems[0].Text);
		Menu.MenuItems[0].PerformClick();
		Assert.True(Rotation.Enabled);
		Assert.Equal(10, Shown());
	}

	[Fact]
	public void ImagesClassAddsOnAnEmptyListAndRemovesOnlyWhatItFinds()
	{
		ImagesClass images = new ImagesClass();
		images.AddImage("a");
		images.AddImage("b");
		// a is added twice; RemoveImage removes only the first copy, leaving b,a.
		images.AddImage("a");
		images.RemoveImage("a");
		Assert.Equal(new string[] { "b", "a" }, images.ImageURI);
		// An out-of-range index and an unknown name change nothing.
		images.RemoveImage(5);
		images.RemoveImage("none");
		Assert.Equal(new string[] { "b", "a" }, images.ImageURI);
		// ClearImages(2) replaces the list with two null entries.
		images.ClearImages(2);
		Assert.Equal(new string[2], images.ImageURI);
	}

	[Fact]
	public void SerializerKeepsEscapedAmpersandsAndSkipsABareOneWithoutRewritingTheFile()
	{
		Directory.CreateDirectory(Cfg);
		SlideShowPrefs prefs = new SlideShowPrefs();
		prefs.Images.AddImage("/p/Tom & Jerry.png");
		prefs.Images.AddImage("/p/b.png");
		// Serialize escapes the &, so the name with it reads back intact.
		SlideShowSerializer.Serialize(ref prefs);
		SlideShowPrefs loaded = new SlideShowPrefs();
		SlideShowSerializer.Deserialize(ref loaded);
		Assert.Equal(new string[] { "/p/Tom & Jerry.png", "/p/b.png" }, loaded.Images.ImageURI);
		// A bare & in hand-written prefs: that entry is skipped, the rest are read, and the file
		// is not rewritten.
		Prefs("/p/a&b.png", "/p/b.png");
		SlideShowSerializer.Deserialize(ref loaded);
		Assert.Equal(new string[] { "/p/b.png" }, loaded.Images.ImageURI);
		Assert.Contains("a&b", File.ReadAllText(Cfg + "Slide Show.xml"));
	}
}
