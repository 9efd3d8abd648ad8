/*
 * Reads RDF and RSS 2.0 files through NewsFeedSerializer into an RDFNewsFeed and checks each
 * item's title and link. It then runs a TechCriticControl inside a ComponentHost with the proxy on
 * a port where nothing answers, checking a click while suspended and the download error raised
 * from a worker thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.RDFComponent;
using QuaviLor.Dashboard.TechCritic;
using Xunit;

public class NewsFeedTests
{
	/// <summary>
	/// The stale item must be gone afterwards, so Deserialize replaces the items instead of adding;
	/// the items are joined as "title url" with '|'.
	/// </summary>
	static string Read(string xml)
	{
		string file = Path.GetTempPath() + "feed-test.xml";
		File.WriteAllText(file, xml);
		RDFNewsFeed feed = new RDFNewsFeed();
		feed.AddItem("stale", "http://stale/");
		NewsFeedSerializer.Deserialize(ref feed, file);
		return string.Join("|", Array.ConvertAll(feed.Items, i => i.Title + " " + i.URL));
	}

	[Fact]
	public void ReadsItemsOfAnRdfFile()
	{
		// The read must succeed although the DOCTYPE names a DTD on a port nothing answers; the
		// second item lists its link before its title and has an escaped ampersand.
		Assert.Equal("One http://a/1|Two & more http://a/2", Read(
			"<?xml version=\"1.0\"?><!DOCTYPE rdf:RDF SYSTEM \"http://127.0.0.1:1/x.dtd\">" +
			"<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\" xmlns=\"http://purl.org/rss/1.0/\">" +
			"<channel rdf:about=\"http://a/\"><title>Site</title><link>http://a/</link>" +
			"<items><rdf:Seq><rdf:li rdf:resource=\"http://a/1\"/></rdf:Seq></items></channel>" +
			"<item rdf:about=\"http://a/1\"><title>One</title><link>http://a/1</link></item>" +
			"<item rdf:about=\"http://a/2\"><link>http://a/2</link><title>Two &amp; more</title></item></rdf:RDF>"));
	}

	[Fact]
	public void ReadsItemsOfAnRss2File()
	{
		// A CDATA title reads as plain text, and the description does not show in the result.
		Assert.Equal("One http://b/1|Two http://b/2", Read(
			"<rss version=\"2.0\"><channel><title>Site</title><link>http://b/</link>" +
			"<item><title><![CDATA[One]]></title><link>http://b/1</link><description>d</description></item>" +
			"<item><title>Two</title><link>http://b/2</link></item></channel></rss>"));
	}

	// No server answers. A start suspended leaves the labels without links, and a click on one
	// opens nothing; a timer's fetch (worker thread) shows the error through the UI thread.
	[Fact]
	public void TechCriticIgnoresALabelWithoutLinkAndShowsADownloadErrorFromItsTimerThread()
	{
		IWebProxy proxy = WebRequest.DefaultWebProxy;
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
		// Cross-thread checks make any control touched from the worker throw; the finally block
		// turns them off again.
		Control.CheckForIllegalCrossThreadCalls = true;
		using (ComponentHost host = new ComponentHost())
		try
		{
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Dashboard");
			PrefsClass prefs = new PrefsClass();
			PrefsSerializer.Serialize(ref prefs);
			TechCriticControl tc = new TechCriticControl { Width = 156, Parent = host };
			tc.CreateComponentMenu();
			tc.ComponentFont = new Font("Verdana", 7.5f, FontStyle.Bold);
			// Every ComponentControl property whose name starts with V2Bmp gets a blank bitmap as
			// wide as the control.
			foreach (PropertyInfo p in typeof(ComponentControl).GetProperties())
				if (p.Name.StartsWith("V2Bmp")) p.SetValue(tc, new Bitmap(156, 17), null);
			host.Show();
			tc.SuspendComponent();
			tc.InitializeControl();
			LinkLabel[] labels = (LinkLabel[])typeof(TechCriticControl).GetField("NewsLabels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tc);
			// OnClick is protected, hence the reflection call.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(labels[0], new object[] { EventArgs.Empty });

			tc.ResumeComponent();
			Exception e = null;
			Thread worker = new Thread(() =>
			{
				// Invoke wraps any exception, such as a cross-thread one, and it is kept in e for
				// the assertion on the UI thread.
				try { typeof(TechCriticControl).GetMethod("RetrieveNews", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tc, null); }
				catch (Exception x) { e = x; }
			});
			worker.Start();
			while (worker.IsAlive) Application.DoEvents();
			Assert.Null(e);
			Assert.Equal("Download Error", labels[0].Text);
		}
		finally
		{
			WebRequest.DefaultWebProxy = proxy;
			Control.CheckForIllegalCrossThreadCalls = false;
		}
	}
}
