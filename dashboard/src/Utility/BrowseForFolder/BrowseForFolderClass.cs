/*
 * Shows a folder picker titled with the caller's text and returns the chosen path ending in a
 * backslash. The dialog stays in a field so the finalizer can dispose it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Utility.BrowseForFolder
{
    public class BrowseForFolderClass : System.Windows.Forms.Design.FolderNameEditor
    {
        private System.Windows.Forms.FolderBrowserDialog myFolderBrowser;
        public string BrowseForFolder(string title)
        {
            myFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();

            myFolderBrowser.Description = title;
            // The dialog result is ignored, so a cancelled dialog returns whatever SelectedPath
            // then holds.
            myFolderBrowser.ShowDialog();
            
            string FolderName = myFolderBrowser.SelectedPath;

            // "C:\Temp" becomes "C:\Temp\", a path already ending in a backslash is left alone,
            // and an empty path comes back empty.
            if (FolderName.Length > 0 && FolderName.Substring(FolderName.Length - 1, 1) != @"\")
                FolderName += @"\";
            return FolderName;
        }

        ~BrowseForFolderClass()
        {
            if (myFolderBrowser != null)
                myFolderBrowser.Dispose();
        }
    }
}
