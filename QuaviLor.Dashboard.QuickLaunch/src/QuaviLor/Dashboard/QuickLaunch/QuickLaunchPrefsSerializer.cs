using System.IO;
using System.Xml.Serialization;
using QuaviLor.Dashboard;
using System;

namespace QuaviLor.Dashboard.QuickLaunch
{
	/// <summary>
	/// Reads and writes the one fixed prefs file under the user's roaming application data folder.
	/// </summary>
	public class QuickLaunchPrefsSerializer
	{
        /// <summary>
        /// Overwrites the whole file; the Dashboard\ComponentPrefs folder must already exist, as
        /// StreamWriter does not create it.
        /// </summary>
        public static void Serialize(ref QuickLaunchPrefs pcPrefs)
        {
			// sadly we have to have this here as we cant fucntion without teh Prefs being populated;
			string strPrefsPath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData );
			// Must match the path InitializeControl checks and seeds.
			strPrefsPath += @"\Dashboard\ComponentPrefs\QuicklaunchPrefs.xml";

            // Construct an instance of the XmlSerializer with the type
            // of object that is being serialized.
            XmlSerializer mySerializer = new XmlSerializer(typeof(QuickLaunchPrefs));

            // To write the file, create a StreamWriter.
            StreamWriter myFileStream = new StreamWriter(strPrefsPath);

            // Call the Serialize method and pass over the file stream and the object to
            // be serialized.
            mySerializer.Serialize(myFileStream, pcPrefs);

            // Cleanup by closing the stream.
            myFileStream.Close();
        }

        // Deserialize an object from a file and return a reference
        // to the deserialized object.
        public static void Deserialize(ref QuickLaunchPrefs pcPrefs)
        {
			// sadly we have to have this here as we cant fucntion without teh Prefs being populated;
			string strPrefsPath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData );
			// Same fixed path as Serialize.
			strPrefsPath += @"\Dashboard\ComponentPrefs\QuicklaunchPrefs.xml";

            // Read the file into a stream, then deserialize it back into an object and 
            // set the reference to the passed in object.

            // Construct an instance of the XmlSerializer with the type
            // of object that is being deserialized.
            XmlSerializer mySerializer = new XmlSerializer(typeof(QuickLaunchPrefs));

            // To read the file, create a StreamReader, closed by using even when Deserialize
            // throws, and call the Deserialize method and cast to the object type.
            using (StreamReader myFileStream = new StreamReader(strPrefsPath))
                pcPrefs = ((QuickLaunchPrefs)(mySerializer.Deserialize(myFileStream)));
        }
	}
}
