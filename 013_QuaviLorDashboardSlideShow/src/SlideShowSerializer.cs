using System;
using System.IO;

namespace QuaviLor.Dashboard.SlideShow
{
	/// <summary>
	/// Summary description for SlideShowSerializer.
	/// </summary>
	public class SlideShowSerializer
	{
		public static void Serialize(ref SlideShowPrefs pcPrefs)
		{
			string strPath;
			strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			strPath += "\\Dashboard\\ComponentPrefs\\Slide Show.xml";

			System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(SlideShowPrefs));
			TextWriter w = new StreamWriter(strPath);
			x.Serialize(w,pcPrefs);
			w.Close();
		}

		public static void Deserialize(ref SlideShowPrefs pcPrefs)
		{
			string strPath;
			strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			strPath += "\\Dashboard\\ComponentPrefs\\Slide Show.xml";
			TextReader r = new StreamReader(strPath);
			// The temp file sits at a fixed name in the temp folder and is overwritten on every
			// load.
			StreamWriter s1 = new StreamWriter(Path.GetTempPath() + "slideshow.tmp");
			//work around for unclear problem deserializing &. 
			//Read the file in and drop the lines that contain &

			string strTemp;
			strTemp = r.ReadLine();
			while ( strTemp != null)
			{
				// Any line holding an ampersand is dropped whole, so an entry with an escaped
				// ampersand disappears from the loaded prefs.
				if (strTemp.LastIndexOf('&') != -1)
				{
				}	//end if
				else
				{
					//just write out the temp string
					s1.WriteLine(strTemp);
				}
				strTemp = r.ReadLine();
			} //end while

			// close r & s1
			r.Close();
			// Both streams must be closed before the copy, or the file is still open and the
			// overwrite fails.
			s1.Close();
			//copy the temp file into strPath...force it!
			File.Copy(Path.GetTempPath() + "slideshow.tmp",strPath,true);

			// now open up the real file
			System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(SlideShowPrefs));
			// The filtered copy replaces the saved file, so dropped lines are lost from disk too.
			StreamReader r1 = new StreamReader(strPath);
			pcPrefs = (SlideShowPrefs)x.Deserialize(r1);
			r1.Close();
		}
	}
}
