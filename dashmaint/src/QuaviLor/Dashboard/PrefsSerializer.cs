/*
 * Stores the dashboard's preferences and its list of installed features in prefs.xml under the
 * user's application data folder, using XmlSerializer. PrefsClass is the root, with general
 * settings in PrefsNode and the installed features in InstallGroup as repeated Feature elements.
 * InstallGroup edits its array by copying entries into a list and then rebuilding or rewriting the
 * array. PrefsSerializer saves or reloads the whole tree in one call.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard 
{ 
	[XmlRoot("Dashboard")]
	public sealed class PrefsClass
	{
		[XmlElement("Handle")]
		public int nHandle;

        [XmlElement("LanguageUpdate")]
        public DateTime dtLanguageUpdate;

        [XmlElement("Prefs")]
		public PrefsNode pnPrefs = new PrefsNode();

        [XmlElement("Installed")]
		public InstallGroup igGroup = new InstallGroup();
    }

	public sealed class PrefsNode : Object 
	{

        [XmlElement("Side")]
        public string strSide;

        [XmlElement("LastNews")]
        public DateTime dtLastNews;

		[XmlElement("CurrentTheme")]
		public string strCurrentTheme;

        [XmlElement("WorkingScreen")]
        public int nScreen;

        [XmlElement("StartWithWindows")]
        public bool bStartWithWindows;

        [XmlElement("StartSuspended")]
        public bool bStartSuspended;

        [XmlElement("AlwaysOnTop")]
        public bool bAlwaysOnTop;

        [XmlElement("BrowserLocation")]
        public string BrowserLocation;

        [XmlElement("ShowSplash")]
        public bool ShowSplash;

        [XmlElement("AutoHide")]
        public bool AutoHide;
 
        [XmlElement("DoFading")]
        public bool DoFading;

        [XmlElement("UpdateNextStart")]
        public bool UpdateNextStart;

        [XmlElement("CheckForUpdates")]
        public bool CheckForUpdates;

        [XmlElement("CurrentLanguage")]
        public string Language;

        [XmlElement("ShowSystemButtons")]
        public bool ShowSystemButtons;

    }

	public sealed class InstallGroup
	{
		/// <summary>
		/// Starts as 50 null slots; AddFeature shrinks it to exactly the used entries and
		/// RemoveFeature drops one, so later code must not assume length 50.
		/// </summary>
		[XmlElement("Feature")]
		public InstalledFeature[] ifFeature = new InstalledFeature[50];



		/// <summary>
		/// Keeps the non-null entries in order, drops the nulls, then appends the new entry last.
		/// For example, 3 filled slots out of 50 give a new array of length 4.
		/// </summary>
		public void AddFeature(int nHeight, string strXMLFile, string strTitle ,string strName, bool bClosed, bool bDocked)
		{
			InstalledFeature newFeature = new InstalledFeature();
			System.Collections.ArrayList ifArray = new System.Collections.ArrayList();
			// The null check lets AddFeature run even when ifFeature is null; the result is then
			// an array holding only the new entry.
			for (int index = 0; this.ifFeature != null && index < this.ifFeature.Length; index++)
			{
				try { if (this.ifFeature[index] != null) ifArray.Add(this.ifFeature[index]); }
				catch(NullReferenceException) {}
                catch(IndexOutOfRangeException) 
                {
                    break;
                }
            }

            newFeature.bClosed = bClosed;
            newFeature.bDocked = bDocked;
            newFeature.Height = nHeight;
            newFeature.strFile = strXMLFile;
			newFeature.strTitle = strTitle;
			newFeature.strName = strName;
			ifArray.Add(newFeature);
            this.ifFeature = new InstalledFeature[ifArray.Count];
			for (int index = 0; index < ifArray.Count; index++)
			{
				this.ifFeature[index] = (InstalledFeature)ifArray[index];
			}

               
		}

		/// <summary>
		/// Drops the entry at nIndex and keeps every other slot, null ones included, in order; for
		/// example, four entries with nIndex 1 leave entries 0, 2 and 3 in a new array of length 3.
		/// </summary>
		public void RemoveFeature(int nIndex)
		{
			System.Collections.ArrayList ifArray = new System.Collections.ArrayList();
            Feature RemovedFeature = new Feature();
            // Reads the removed feature's description file. A bad index throws here before the
            // list changes.
            FeatureSerializer.Deserialize(ref RemovedFeature, ifFeature[nIndex].strFile);
			for(int index = 0; index < ifFeature.Length; index++)
			{
				try	
				{				
					if (index != nIndex)
					{
						ifArray.Add(ifFeature[index]);
					}
				}
				catch(System.NullReferenceException) {}
			}

			ifFeature = new InstalledFeature[ifArray.Count]; 
            for(int index = 0; index < ifArray.Count; index++)
			{
				ifFeature[index] = (InstalledFeature)ifArray[index];
			}

		}

		/// <summary>
		/// Takes the entry at nFeature out and reinserts it at nNewIndex, writing into the existing
		/// array in place, so the length stays the same and both indices must lie inside it. For
		/// example, A B C D with nFeature 0 and nNewIndex 2 gives the list B C D, and the second
		/// loop writes B, C, then A at index 2, then D.
		/// </summary>
		public void MoveFeature(int nFeature, int nNewIndex)
		{
			int lower = 0;
			System.Collections.ArrayList ifArray = new System.Collections.ArrayList();
			InstalledFeature MovedFeature = new InstalledFeature();

			for (int index = 0; index < ifFeature.Length; index++)
			{
				try
				{
					if (index == nFeature)
					{
						MovedFeature = ifFeature[index];
					}
					else
					{
						ifArray.Add(ifFeature[index]);
					}
				}	
				catch(System.NullReferenceException) {}
			}
		
			// lower walks through the list of remaining entries; it advances on every slot except
			// nNewIndex, which takes the moved entry instead.
			for (int index = 0;index < ifArray.Count + 1; index++)
			{
				if (index == nNewIndex)
				{
					ifFeature[index] = MovedFeature;
					lower = index;
				}
				else
				{
					ifFeature[index] = (InstalledFeature)ifArray[lower];
				    lower++;
				}
			}
		
		}
	}

    /// <summary>
    /// One installed feature as a Feature element: height, file, title, closed and docked are
    /// attributes and strName is the element's text; strFile is the file that RemoveFeature passes
    /// to FeatureSerializer.Deserialize.
    /// </summary>
    public sealed class InstalledFeature 
    {
        [XmlAttribute("height")]
		public int Height;
        
		[XmlAttribute("file")]
        public string strFile;

		[XmlAttribute("title")]
		public string strTitle;
		
		[XmlText()]
		public string strName;

		[XmlAttribute("closed")]
        public bool bClosed; 

        [XmlAttribute("docked")]
        public bool bDocked;
    }

    public sealed class PrefsSerializer
	{
		/// <summary>
		/// Writes to a Dashboard folder under ApplicationData, replacing any existing prefs.xml;
		/// StreamWriter does not create that folder, so it must already exist.
		/// </summary>
		public static void Serialize(ref PrefsClass pcPrefs)
		{
			string strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			strPath += "\\Dashboard\\" + "prefs.xml";
			
			XmlSerializer serializerXml = new XmlSerializer(typeof(PrefsClass));
			StreamWriter stmWriter = new StreamWriter(strPath);
			serializerXml.Serialize(stmWriter, pcPrefs);
			stmWriter.Close();
		}

		/// <summary>
		/// Replaces the caller's object with one built from prefs.xml; elements missing from the
		/// file keep the field initializers, so pnPrefs and igGroup are not left null by absence,
		/// and a missing file throws before pcPrefs changes.
		/// </summary>
		public static void Deserialize(ref PrefsClass pcPrefs)
		{
			string strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			strPath += "\\Dashboard\\" + "prefs.xml";

			XmlSerializer serializerXml = new XmlSerializer(typeof(PrefsClass));
			using (StreamReader stmReader = new StreamReader(strPath))
				pcPrefs = (PrefsClass)serializerXml.Deserialize(stmReader);
		}

	}

}
