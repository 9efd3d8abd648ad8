using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using QuaviLor.Dashboard.Translation;
using QuaviLor.Dashboard.Installer;
using System.Diagnostics;

namespace QuaviLor.Dashboard
{
    /// <summary>
    /// Contains the launch code for the program.
    /// </summary>
    public class AppStart
    {
        /// <summary>
        /// P/invokes the SendMessage method and passes the arguments.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")] private static extern int SendMessage(int _WindowHandler, int _WM_USER, int _data, int _id);

        /// <summary>
        /// The main application method.
        /// </summary>
        /// <param name="args">An array of string-based arguments.</param>
        [STAThread]
        static void Main(string[] args)
        {
            //Used to see if the program is in First Run.
            try
            {
                //Check to see if the program is being repaired.
                if (args[0] == "/repair")
                {
                    //Loads the preferences into an object so that the language can be determined.
                    PrefsClass PrefClsObject = new PrefsClass();
                    // The object is filled through the ref argument, so the language below comes
                    // from the saved preferences.
                    PrefsSerializer.Deserialize(ref PrefClsObject);
                    //Translates the program to the selected language.
                    LanguageClass LangObj = new LanguageClass(PrefClsObject.pnPrefs.Language);
                    //Prompt the user to confirm repair of the program.
                    DialogResult RepairConfirm = MessageBox.Show(LangObj.CurrentLanguage.ProgramItems.Program.MessageBoxes.RepairConfirm, LangObj.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    // Answering No leaves the registry untouched and falls out of the if chain
                    // without opening any window.
                    if (RepairConfirm == DialogResult.Yes)
                    {
                        //Open the registry at our application's keyspace, creating it if absent.
                        RegistryKey RegCreate = Registry.CurrentUser.CreateSubKey(@"Software\STOP Network Productions\Dashboard");
                        //Sets the First Run value to true and closes the key.
                        RegCreate.SetValue("FirstRun", "true");
                        // FirstRun is stored as the string "true", which is what the normal start
                        // compares against on the next launch.
                        RegCreate.Close();
                        MessageBox.Show(LangObj.CurrentLanguage.ProgramItems.Program.MessageBoxes.RepairComplete, LangObj.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Exit();
                        return;
                    }

                }
                //or if a user is attempting to access the repository
                else if (args[0] == "/repository")
                {
                    // Each switch branch opens only its own window and returns without starting
                    // the main window.
                    UpdateCentreForm UCObj = new UpdateCentreForm();
                    // The form closes (and so disposes) itself in its constructor when the list
                    // could not be had.
                    if (!UCObj.IsDisposed) UCObj.ShowDialog();
                }
                //or if a user is attempting to access the Component Manager
                else if (args[0] == "/manager")
                {
                    ComponentManagerForm CMObj = new ComponentManagerForm();
                    CMObj.ShowDialog();
                }
                //This will clear the Application Bar if Dashboard freezes
                else if (args[0] == "/clear")
                {
                    PrefsClass PrefClsObject = new PrefsClass();
                    PrefsSerializer.Deserialize(ref PrefClsObject);
                    //Initilizes the application bar and passes the primary screen dimensions to it.
                    AppBars.AppBar ab = new AppBars.AppBar();
                    // The bar spans the full working-area height of the primary screen.
                    ab.Top = 0;
                    ab.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    if (PrefClsObject.pnPrefs.strSide == "Right")
                    {
                        // On the right side the bar starts 156 pixels in from the working-area
                        // width.
                        ab.Left = Screen.PrimaryScreen.WorkingArea.Width - 156;
                    }
                    else
                    {
                        ab.Left = 0;
                    }
                    // Registering and then unregistering at once releases the screen-edge space
                    // left reserved by a frozen copy.
                    ab.RegisterAppBar();
                    ab.UnregisterAppBar();
                }
                else if (args[0] == "/restart")
                {
                    PrefsClass PrefClsObject = new PrefsClass();
                    PrefsSerializer.Deserialize(ref PrefClsObject);
                    // A zero handle means no window handle was saved, so no message is sent and
                    // nothing is restarted.
                    if (PrefClsObject.nHandle != 0)
                    {
                        // The message goes to the handle stored in the preferences; 1027 is
                        // WM_USER plus 3.
                        SendMessage(PrefClsObject.nHandle, 1027, 0, 0);
                        // The starter is looked for in the same folder as this program.
                        Process.Start((Application.StartupPath + @"\dbstart.exe").Replace('\\', System.IO.Path.DirectorySeparatorChar), "/delayload");
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                // A normal start with no arguments reaches here because args[0] throws
                // IndexOutOfRangeException; a failure inside a switch branch is not caught here.
                bool FirstRunOpenKey = false;
                string FirstRunValue;
                try
                {
                    RegistryKey FirstRunCheck = Registry.CurrentUser.OpenSubKey(@"Software\STOP Network Productions\Dashboard");
                    FirstRunValue = (string)FirstRunCheck.GetValue("FirstRun");
                    FirstRunCheck.Close();
                }
                catch (NullReferenceException)
                {
                    // A missing key makes the read above throw, so the key is created and the run
                    // treated as a first run.
                    RegistryKey RegCreate = Registry.CurrentUser.CreateSubKey(@"Software\STOP Network Productions\Dashboard");
                    RegCreate.SetValue("FirstRun", "true");
                    RegCreate.Close();
                    FirstRunValue = "true";
                }

                if (FirstRunValue == "true")
                {
                    FirstRunOpenKey = true;
                }
                else
                {
                    FirstRunOpenKey = false;
                }

                if (FirstRunOpenKey == true)
                {
                    // First-run files are created before the splash and main window, which may
                    // read them.
                    FirstRun.CreateFirstRunFiles();
                    SplashScreen FirstRunSplash = new SplashScreen();
                    FirstRunSplash.ShowDialog();
                    FirstRunOpenKey = true;
                }
                else
                {
                    //Loads the preferences into an object so that the language can be determined.
                    PrefsClass PrefClsObject = new PrefsClass();
                    PrefsSerializer.Deserialize(ref PrefClsObject);
                    if (PrefClsObject.pnPrefs.ShowSplash == true)
                    {
                        SplashScreen SplashObj = new SplashScreen();
                        SplashObj.ShowDialog();
                    }
                }
                //Instanitates MainForm with FirstRun.
                Application.Run(new MainForm(FirstRunOpenKey));
            }
        }
    }
}
