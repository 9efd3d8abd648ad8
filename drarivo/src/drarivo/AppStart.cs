/*
 * Dispatches on the first command-line switch to one of three modal installer dialogs, passing the
 * second argument where the dialog needs it.
 */
using System;
using System.Windows.Forms;

using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.NewsGenerator;
using QuaviLor.Dashboard.Themer.Installer;

namespace drarivo
{
    public class AppStart
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Every exception is swallowed, so missing arguments or a failing dialog end the
            // program silently.
            try
            {
                // Matching is exact and case-sensitive; any other switch shows nothing.
                if (args[0] == "/install")
                {
                    new ComponentInstallForm(args[1]).ShowDialog();
                }

                else if (args[0] == "/installnews")
                {
                    new SelectFeedForm().ShowDialog();
                }

                else if (args[0] == "/installtheme")
                {
                    new InstallForm(args[1]).ShowDialog();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
