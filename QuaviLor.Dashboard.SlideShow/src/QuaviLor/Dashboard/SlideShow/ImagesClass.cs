/*
 * Keeps a list of image URI strings, which XML serialization writes as repeated ImageURI elements.
 * Every add or remove copies the entries into a temporary list and then builds a new array from
 * that list.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.SlideShow
{
	/// <summary>
	/// Summary description for ImagesClass.
	/// Basically a struct of the strings I need, the URIs to the images.
	/// </summary>
	public class ImagesClass
	{
		public ImagesClass()
		{
		}

		[XmlElement("ImageURI")]
		public string[] ImageURI;

		public void AddImage(string strURI)
		{
			ArrayList alTemp = new ArrayList();
			// When ImageURI is still null, the copy is skipped and the new array holds only
			// strURI.
			try 
			{
				for (int i = 0; i < ImageURI.Length; i++)
				{
					alTemp.Add(ImageURI[i]);
				}
			}
			catch (System.NullReferenceException)
			{}
			alTemp.Add(strURI);

			ImageURI = new String[alTemp.Count];
			for (int i = 0; i < alTemp.Count; i++)
			{
				ImageURI[i] = alTemp[i].ToString();
			}

		}

		public void RemoveImage(int nIndex)
		{
			ArrayList alTemp = new ArrayList();
			for (int i = 0; i < ImageURI.Length; i++)
			{
				// An index outside the array drops nothing.
				if (i != nIndex)
				{
					alTemp.Add(ImageURI[i] );
				}
			}

			ImageURI = new String[alTemp.Count];
			for (int i = 0; i < alTemp.Count; i++)
			{
				ImageURI[i] = alTemp[i].ToString();
			}

		}

		public void RemoveImage(string strImage)
		{
			for (int i = 0; i < ImageURI.Length; i++)
			{
				// Only the first matching entry goes, compared by string value.
				if (ImageURI[i] == strImage)
				{
					//found it!
					RemoveImage(i);
					return;
				}
			}

		}

		public void ClearImages(int nNewSize)
		{
			// Its nNewSize entries all start as null.
			ImageURI = new string[nNewSize];
		}

		public void ClearImages()
		{
			ImageURI = new string[0];
		}
	}
}
