/*
 * Holds the quick-launch settings as an XML-serializable model: a display-mode flag, the shortcuts
 * (each with a name, an icon path and commands) and a list of excepted names. Every add or remove
 * copies the items into an ArrayList and builds a new array, so each change replaces the array
 * instance. A null array is treated as empty by catching NullReferenceException. Names are
 * compared with exact, case-sensitive string equality.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.QuickLaunch
{
    /// <summary>
    /// This root name must match the root element that QuickLaunchControl writes in its seed file.
    /// </summary>
    [XmlRoot("QuicklaunchPrefs")]
    public class QuickLaunchPrefs
    {
        [XmlElement("FullButtons")]
        public bool FullButtons;

        /// <summary>
        /// Serialized as repeated ShortCut elements directly under the root with no wrapper, the
        /// same shape the seed file writes.
        /// </summary>
        [XmlElement("ShortCut")]
        public ShortCutClass[] Shortcut;

        [XmlElement("Exceptions")]
        public ExceptionClass Exceptions;

        public QuickLaunchPrefs()
        { }

		public void InitializeExceptions()
		{
			this.Exceptions = new ExceptionClass();
		}

		/// <summary>
		/// Appends at the end without checking names, so duplicates are possible; the merge in
		/// QuickLaunchControl calls FindShortcut first. A null array becomes a one-element array.
		/// </summary>
		public void AddShortcut(ShortCutClass newShortcut)
		{
			ArrayList		arrayShortcuts = new ArrayList();

			try
			{
				foreach( ShortCutClass shortcut in Shortcut )
				{
					arrayShortcuts.Add(shortcut);
				}
			}
			catch( NullReferenceException ) { } // thrown when the preference list is null.

			arrayShortcuts.Add(newShortcut);

			Shortcut = new ShortCutClass[ arrayShortcuts.Count ];

			for( int i=0; i<arrayShortcuts.Count; i++ )
			{
				Shortcut[i] = ((ShortCutClass)arrayShortcuts[i]);
			}
		}
		/// <summary>
		/// Removes every shortcut with the given name, not only the first; an unknown name leaves
		/// an equal copy.
		/// </summary>
		public void RemoveShortcut(string Name)
		{
			ArrayList		arrayShortcuts = new ArrayList();

			try
			{
				foreach( ShortCutClass shortcut in Shortcut )
				{
					if( shortcut.Name != Name )
						arrayShortcuts.Add(shortcut);
				}
			}
			catch( NullReferenceException ) { } // thrown when the preference list is null.

			Shortcut = new ShortCutClass[ arrayShortcuts.Count ];

			for( int i=0; i<arrayShortcuts.Count; i++ )
			{
				Shortcut[i] = ((ShortCutClass)arrayShortcuts[i]);
			}
		}

		/// <summary>
		/// Drops only the item at Index. An out-of-range index removes nothing, but the array is
		/// still rebuilt.
		/// </summary>
		public void RemoveShortcut(int Index)
		{
			ArrayList		arrayShortcuts = new ArrayList();

			try
			{
				for(int i = 0;i < Shortcut.Length;i++)
				{
					if( i != Index )
						arrayShortcuts.Add(Shortcut[i]);
				}
			}
			catch( NullReferenceException ) { } // thrown when the preference list is null.

			Shortcut = new ShortCutClass[ arrayShortcuts.Count ];

			for( int i=0; i<arrayShortcuts.Count; i++ )
			{
				Shortcut[i] = ((ShortCutClass)arrayShortcuts[i]);
			}
		}

		/// <summary>
		/// Swaps only the first shortcut with this name with the one before it; a first item or an
		/// unknown name leaves the order unchanged.
		/// </summary>
		public void MoveShortcutUp(string Name)
		{
			try
			{
				for(int nShort = 0; nShort < Shortcut.Length;nShort++)
				{
					if( Shortcut[nShort].Name == Name )
					{
						if( nShort == 0 )
							// if folder selected is already the first,
							//   there is no need for the rest of the frankenstein code
							return; 

						ShortCutClass	tempShort;

						tempShort						= Shortcut[nShort];
						Shortcut[nShort]				= new ShortCutClass();
						Shortcut[nShort]				= Shortcut[nShort-1];

						Shortcut[nShort-1]				= new ShortCutClass();
						Shortcut[nShort-1]				= tempShort;

						break;
					}
				}
			}
			catch( NullReferenceException ) { } // thrown when the preference list is null.
		}

		/// <summary>
		/// The mirror of MoveShortcutUp: the first match swaps with the next item, and the last
		/// item stays where it is.
		/// </summary>
		public void MoveShortcutDown(string Name)
		{
			try
			{
				for(int nShort = 0;nShort < Shortcut.Length;nShort++)
				{
					if( Shortcut[nShort].Name == Name )
					{
						if( nShort == Shortcut.Length-1 )
							// if folder selected is already the last, dont do anything;
							return;

						ShortCutClass	tempShort	= new ShortCutClass();

						tempShort						= Shortcut[nShort];
						
						Shortcut[nShort]				= new ShortCutClass();
						Shortcut[nShort]				= Shortcut[nShort+1];
						
						Shortcut[nShort+1]				= new ShortCutClass();
						Shortcut[nShort+1]				= tempShort;

						break;
					}
				}
			}
			catch( NullReferenceException ) { } // thrown when the preference list is null.
		}

        public bool FindShortcut(string strName)
        {
            try
            {
                for (int i = 0; i < Shortcut.Length; i++)
                {
                    if (Shortcut[i].Name == strName)
                        return true;
                }
            }
            catch (NullReferenceException)
            { }	// thrown when preferencfes list is null

            return false;
        }
    }

    public class ShortCutClass
    {
        [XmlAttribute("type")]
        public string Type;

        [XmlElement("IconPath")]
        public string Icon;

        [XmlElement("Name")]
        public string Name;

        [XmlElement("Command")]
        public string[] Command;

        /// <summary>
        /// Appends, so the command order matches the order of the calls; ButtonClick launches in
        /// that order.
        /// </summary>
        public void AddCommand(string strCommand)
        {
            System.Collections.ArrayList arrayCommandList = new ArrayList();

            try
            {
                foreach (string strComm in Command)
                {
                    arrayCommandList.Add(strComm);
                }
            }
            catch (NullReferenceException) { } // thrown when the preference list is null.

            arrayCommandList.Add(strCommand);

            Command = new string[arrayCommandList.Count];

            for (int i = 0; i < arrayCommandList.Count; i++)
            {
                Command[i] = arrayCommandList[i].ToString();
            }
        }
    }

    public class ExceptionClass
    {
        [XmlElement("Exception")]
        public string[] Exclusion;

        /// <summary>
        /// Appends without a duplicate check; a null list becomes one element.
        /// </summary>
        public void AddException(string strName)
        {
            ArrayList arrayExceptions = new ArrayList();

            try
            {
                for (int i = 0; i < Exclusion.Length; i++)
                {
                    arrayExceptions.Add(Exclusion[i]);
                }
            }
            catch (NullReferenceException) { } // thrown when the preference list is null.

            arrayExceptions.Add(strName);
            Exclusion = new string[arrayExceptions.Count];

            for (int i = 0; i < arrayExceptions.Count; i++)
            {
                Exclusion[i] = arrayExceptions[i].ToString();
            }
        }
        /// <summary>
        /// Removes every entry equal to the name.
        /// </summary>
        public void RemoveException(string strName)
        {
            ArrayList arrayExceptions = new ArrayList();

            try
            {
                for (int i = 0; i < Exclusion.Length; i++)
                {
                    if (Exclusion[i] != strName)
                        arrayExceptions.Add(Exclusion[i]);
                }
            }
            catch (NullReferenceException) { } // thrown when the preference list is null.

            Exclusion = new string[arrayExceptions.Count];

            for (int i = 0; i < arrayExceptions.Count; i++)
            {
                Exclusion[i] = arrayExceptions[i].ToString();
            }
        }
        public bool FindException(string strException)
        {
            try
            {
                for (int i = 0; i < Exclusion.Length; i++)
                {
                    if (Exclusion[i] == strException)
                        return true;
                }
            }
            catch (NullReferenceException) { }

            return false;
        }
    }
}
