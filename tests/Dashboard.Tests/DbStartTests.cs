/*
 * Runs dbstart.exe under mono in a fresh temp folder whose DBUpdate folder holds a language file
 * and a DLL, then checks where each file ended up and what the process wrote to standard error.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class DbStartTests
{
	[Theory]
	[InlineData("", true)]
	[InlineData("/now", true)]
	[InlineData("", false)]
	public void MovesUpdatesIntoTheProgramFolder(string args, bool languageFolder)
	{
		// A copy of what dbstart needs, so its closing start of dashboard.exe finds nothing to run.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir + "/DBUpdate");
		if (languageFolder)
			Directory.CreateDirectory(dir + "/Language Files");
		foreach (string f in new[] { "dbstart.exe", "dashmaint.dll" })
			File.Copy(Application.StartupPath + "/" + f, dir + "/" + f);
		File.WriteAllText(dir + "/DBUpdate/Deutsch.xml.language", "lang");
		File.WriteAllText(dir + "/DBUpdate/new.dll", "dll");

		ProcessStartInfo psi = new ProcessStartInfo("mono", "dbstart.exe " + args);
		psi.WorkingDirectory = dir;
		psi.UseShellExecute = false;
		psi.RedirectStandardError = true;
		Process p = Process.Start(psi);
		// Standard error is read to the end before WaitForExit, so a full pipe cannot leave the
		// child blocked while the test waits for it.
		string err = p.StandardError.ReadToEnd();
		p.WaitForExit();

		if (languageFolder)
			Assert.Equal("lang", File.ReadAllText(dir + "/Language Files/Deutsch.xml"));
		Assert.Equal("dll", File.ReadAllText(dir + "/new.dll"));
		// Without a Language Files folder the .language file is expected to stay in DBUpdate, so
		// one file remains there instead of none.
		Assert.Equal(languageFolder ? 0 : 1, Directory.GetFiles(dir + "/DBUpdate").Length);
		Assert.Contains("Process.Start", err);
		Directory.Delete(dir, true);
	}
}
