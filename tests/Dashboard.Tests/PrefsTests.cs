/*
 * Round-trip tests for the prefs file, for feature files and for the feature list that
 * InstallGroup keeps. The prefs tests write prefs.xml into the Dashboard folder under
 * ApplicationData and read it back into a fresh PrefsClass. The feature tests write into a temp
 * Features folder and check two things: the values read back, and that reading leaves the file
 * exactly as it was. The order tests work on a group built by Group, which goes through a save and
 * a load as the program does.
 */
using System;
using System.IO;
using QuaviLor.Dashboard;
using Xunit;

public class PrefsTests
{
	public static string Dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Dashboard/";
	// Feature files live in a folder of their own: Deserialize copies them through the temp folder.
	static string Features = Directory.CreateDirectory(Path.GetTempPath() + "Features").FullName + "/";

	/// Writes prefs.xml the way the program does; the Dashboard folder is made as FirstRun makes it.
	public static void WritePrefs(PrefsClass p)
	{
		// Made first because Serialize takes no path and writes into this folder, which a fresh
		// ApplicationData lacks; CreateDirectory does nothing when the folder already exists.
		Directory.CreateDirectory(Dir);
		PrefsSerializer.Serialize(ref p);
	}

	[Fact]
	public void PrefsRoundTrip()
	{
		PrefsClass p = new PrefsClass();
		p.nHandle = 42;
		p.pnPrefs.strSide = "Right";
		p.pnPrefs.Language = "English";
		p.pnPrefs.DoFading = true;
		// An empty array, so the one AddFeature below gives exactly one entry for Assert.Single to
		// find after the read.
		p.igGroup.ifFeature = new InstalledFeature[0];
		p.igGroup.AddFeature(120, "c:\\f\\Clock.xml", "Clock", "Longhorn Clock", true, false);
		WritePrefs(p);

		PrefsClass q = new PrefsClass();
		PrefsSerializer.Deserialize(ref q);
		Assert.Equal(42, q.nHandle);
		Assert.Equal("Right", q.pnPrefs.strSide);
		Assert.Equal("English", q.pnPrefs.Language);
		Assert.True(q.pnPrefs.DoFading);
		InstalledFeature f = Assert.Single(q.igGroup.ifFeature);
		// Compared as one array so a failure shows every field: height, file, title, name, then
		// the closed and docked flags.
		Assert.Equal(new object[] { 120, "c:\\f\\Clock.xml", "Clock", "Longhorn Clock", true, false },
			new object[] { f.Height, f.strFile, f.strTitle, f.strName, f.bClosed, f.bDocked });
	}

	[Fact]
	public void FeatureRoundTripKeepsAmpersandsEntitiesAndTheFile()
	{
		string file = Features + "RoundTrip Feature.xml";
		Feature f = new Feature();
		f.strName = "R&D";
		f.strDescription = "<b>News</b>";
		f.strPublisher = "Smith & Sons";
		f.strClassName = "A.B";
		f.strAssemblyLocation = "c:\\x&y\\a.dll";
		f.ctType.strContentType = "Assembly";
		FeatureSerializer.Serialize(ref f, file);
		// The text as written is kept to prove, after the read, that Deserialize does not rewrite
		// the file.
		string text = File.ReadAllText(file);

		// Passed as null: Deserialize must create the Feature through the ref, since its fields
		// are read below.
		Feature g = null;
		FeatureSerializer.Deserialize(ref g, file);
		Assert.Equal(new[] { "R&D", "<b>News</b>" }, new[] { g.strName, g.strDescription });
		Assert.Equal(text, File.ReadAllText(file));
		Assert.Equal("Smith & Sons", g.strPublisher);
		Assert.Equal("c:\\x&y\\a.dll", g.strAssemblyLocation);
		Assert.Equal("A.B", g.strClassName);
		Assert.Equal("Assembly", g.ctType.strContentType);
	}

	[Fact]
	public void FeatureWithBareAmpersandsReadsBackAndStaysAsWritten()
	{
		// Written by hand as DashInstallPre writes them: a bare & is not XML.
		string file = Features + "Bare Feature.xml";
		// Both the attribute and the element hold a bare &, which a strict XML parser rejects; the
		// values must still come back and the file must stay byte for byte the same.
		string text = "<DashboardFeature name=\"R&D\"><Description>News & more</Description></DashboardFeature>";
		File.WriteAllText(file, text);
		Feature g = null;
		FeatureSerializer.Deserialize(ref g, file);
		Assert.Equal("News & more", g.strDescription);
		Assert.Equal("R&D", g.strName);
		Assert.Equal(text, File.ReadAllText(file));
	}

	static InstallGroup Group(params string[] names)
	{
		// As the program has it: deserialized from prefs.xml, so the array holds only the entries.
		PrefsClass p = new PrefsClass();
		p.igGroup.ifFeature = new InstalledFeature[0];
		foreach (string n in names)
		{
			string file = Features + n + ".xml";
			File.WriteAllText(file, "<DashboardFeature name=\"" + n + "\" />");
			p.igGroup.AddFeature(100, file, n, n, false, true);
		}
		WritePrefs(p);
		// Read back into the same PrefsClass; the group returned is the one that was read, not the
		// one AddFeature filled.
		PrefsSerializer.Deserialize(ref p);
		return p.igGroup;
	}

	static string Names(InstallGroup g)
	{
		// Names in array order, joined by commas, so a single string assert checks both content
		// and order.
		return string.Join(",", Array.ConvertAll(g.ifFeature, f => f.strName));
	}

	[Fact]
	public void AddFeatureKeepsEveryEntryAndNoEmptySlot()
	{
		// A new group starts with 50 empty slots.
		InstallGroup g = new InstallGroup();
		string names = "";
		// 52 adds go past the 50 slots a new group starts with, so the group must grow and keep
		// every earlier entry.
		for (int i = 0; i < 52; i++)
		{
			g.AddFeature(100, i + ".xml", "F" + i, "F" + i, false, true);
			names += ",F" + i;
		}
		// Substring(1) drops the comma the loop puts before F0.
		Assert.Equal(names.Substring(1), Names(g));
	}

	[Fact]
	public void InstallGroupAddsMovesAndRemoves()
	{
		InstallGroup g = Group("A", "B");
		g.AddFeature(100, "c.xml", "C", "C", false, true);
		Assert.Equal("A,B,C", Names(g));
		// MoveFeature(from, to) takes an entry out and inserts it at to: 0→2 turns A,B,C into
		// B,C,A, and 2→0 brings it back.
		g.MoveFeature(0, 2);
		Assert.Equal("B,C,A", Names(g));
		g.MoveFeature(2, 0);
		Assert.Equal("A,B,C", Names(g));
		g.MoveFeature(0, 1);
		Assert.Equal("B,A,C", Names(g));
		// Removing index 1 (A) closes the gap and leaves B,C.
		g.RemoveFeature(1);
		Assert.Equal("B,C", Names(g));
	}
}
