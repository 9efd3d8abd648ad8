using System;
using System.IO;
using QuaviLor.Dashboard.RDFComponent;
using Xunit;

public class NewsFeedTests
{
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
		Assert.Equal("One http://b/1|Two http://b/2", Read(
			"<rss version=\"2.0\"><channel><title>Site</title><link>http://b/</link>" +
			"<item><title><![CDATA[One]]></title><link>http://b/1</link><description>d</description></item>" +
			"<item><title>Two</title><link>http://b/2</link></item></channel></rss>"));
	}
}
