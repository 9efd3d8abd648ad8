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
			//Read the file in and drop the lines that contain a bare & (one that starts no entity)

			string strTemp;
			strTemp = r.ReadLine();
			while ( strTemp != null)
			{
				// A bare ampersand makes the whole file unreadable, so only its line is dropped; an
				// escaped one such as "&amp;" is kept.
				if (System.Text.RegularExpressions.Regex.IsMatch(strTemp, "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)"))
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
			// s1 must be closed before its copy is read, or lines still buffered are missing.
			s1.Close();

			// now open up the filtered copy; the saved file is left as it is
			System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(SlideShowPrefs));
			using (StreamReader r1 = new StreamReader(Path.GetTempPath() + "slideshow.tmp"))
				pcPrefs = (SlideShowPrefs)x.Deserialize(r1);
		}
	}
}
