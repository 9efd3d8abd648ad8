/*
 * Launches dashboard.exe from the startup folder after moving pending update files out of its
 * DBUpdate subfolder. Main reads the first argument: "/delayload" first waits on a self-closing
 * StartForm dialog, and anything else starts at once. Language files go to the Language Files
 * folder and every other file goes to the startup folder, overwriting what is there.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using QuaviLor.Core;

namespace QuaviLor.Dashboard
{
	public class AppStart
	{
		static Timer newTimer = new Timer();
		
		[STAThread] 
		public static void Main(string[] args)
		{ 
			DashboardStart dashboardStart = new DashboardStart();
			try 
			{
				// With no arguments, args[0] throws IndexOutOfRangeException, and the catch turns
				// that into an immediate load.
				if(args[0]=="/delayload")
				{
					dashboardStart.LoadDelayed();
				}
				else
				{
					dashboardStart.LoadNow();
				}
			}
			catch(Exception e) 
			{
				dashboardStart.LoadNow();
			}
		}
	}
	public class DashboardStart
	{
		private System.Windows.Forms.Timer newTimer = new System.Windows.Forms.Timer();
		
		public void LoadNow()
		{
			StartDashboard(null, null);
		}
		
		public void LoadDelayed()
		{
			StartForm s = new StartForm();
			// Blocks until the form's timer closes it, about three seconds later.
			s.ShowDialog();
			StartDashboard(null, null);
		}
		
		void StartDashboard(object sender, EventArgs e) 
		{
			if(Directory.Exists(Application.StartupPath + "\\DBUpdate"))
			{
				string [] fileList = Directory.GetFiles(Application.StartupPath + "\\DBUpdate", "*.language");
				try
				{
					// Language files are moved first, without their extension; one that could not
					// be moved stays in DBUpdate for the next start.
					foreach(string file in fileList)
					{
						// DBUpdate\English.language becomes Language Files\English.
						File.Copy(file, Application.StartupPath + "\\Language Files\\" + Path.GetFileNameWithoutExtension(file), true);
						File.Delete(file);
					}
				}
				catch(NullReferenceException f) {}
				catch(IOException f) {}
				
				string [] fileList2 = Directory.GetFiles(Application.StartupPath + "\\DBUpdate");
				try
				{
					foreach(string file in fileList2)
					{
						// Skips language files that the first pass left behind, so they are not
						// copied into the startup folder.
						if(file.EndsWith(".language")) continue;
						File.Copy(file, Application.StartupPath + "\\" + URI.GetFileName(file), true);
						File.Delete(file);
					}
				}
				catch(NullReferenceException f) {}
				catch(IOException f) {}
			}
			else
			{
				// On a first run only the folder is created, and nothing is moved.
				Directory.CreateDirectory(Application.StartupPath + "\\DBUpdate");
			}
			
			// Runs after the pending update files that could be moved are in place.
			Process.Start((Application.StartupPath + "\\dashboard.exe").Replace('\\', Path.DirectorySeparatorChar));
		}
	}
}
