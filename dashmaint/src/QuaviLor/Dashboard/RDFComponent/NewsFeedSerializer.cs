/*
 * Reads a feed file with a forward-only XmlTextReader and appends each item's title and link to
 * the given RDFNewsFeed, which is cleared first, so Items stays null when no item yields both.
 */
using System.Xml;

namespace QuaviLor.Dashboard.RDFComponent
{
	/// <summary>
	/// Deserializes newsfeed items.
	/// </summary>
	public class NewsFeedSerializer
	{
		public static    void Deserialize(ref RDFNewsFeed thisNews, 
			string TempFilePath)
		{
			string ItemTitle = "";
			string ItemLink  = "";

			thisNews.Clear();

			XmlTextReader rdr = new XmlTextReader(TempFilePath);
			rdr.XmlResolver = null;
			try
			{
				while(rdr.Read())
				{
					if(rdr.Name == "item" && rdr.NodeType != XmlNodeType.EndElement)
					{
						ItemTitle = "";
						ItemLink  = "";
						while(rdr.Read())
						{
							if(rdr.Name == "title" && rdr.NodeType != XmlNodeType.EndElement)
							{
								// Steps from the start tag onto its text node, whose Value is
								// read.
								rdr.Read();
								ItemTitle = rdr.Value;
							}
							if(rdr.Name == "link" && rdr.NodeType != XmlNodeType.EndElement)
							{
								rdr.Read();
								ItemLink  = rdr.Value;
							}
							// An item that ends without both is skipped, not paired with the next one.
							if(rdr.Name == "item" && rdr.NodeType == XmlNodeType.EndElement)
								break;
							// Once both are set the item is added and the inner loop ends, so any
							// later tags in that item are passed over by the outer loop.
							if(ItemLink != "" && ItemTitle != "")
							{
								thisNews.AddItem(ItemTitle, ItemLink);
								break;
							}
						}
					}
				}
			}
			finally
			{
				rdr.Close();
			}
		}
	}
}
