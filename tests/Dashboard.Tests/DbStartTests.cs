using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class DbStartTests
{
	[Fact]
	public void MovesUpdatesIntoTheProgramFolder()
	{
		// A copy of what dbstart needs, so its closing start of dashboard.exe finds nothing to run.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir + "/DBUpdate");
		Directory.CreateDirectory(dir + "/Language Files");
		foreach (string f in new[] { "dbstart.exe", "dashmaint.dll" })
			File.Copy(Application.StartupPath + "/" + f, dir + "/" + f);
		File.WriteAllText(dir + "/DBUpdate/Deutsch.xml.language", "lang");
		File.WriteAllText(dir + "/DBUpdate/new.dll", "dll");

		ProcessStartInfo psi = new ProcessStartInfo("mono", "dbstart.exe");
		psi.WorkingDirectory = dir;
		psi.UseShellExecute = false;
		psi.RedirectStandardError = true;
		Process p = Process.Start(psi);
		string err = p.StandardError.ReadToEnd();
		p.WaitForExit();

		Assert.Equal("lang", File.ReadAllText(dir + "/Language Files/Deutsch.xml"));
		Assert.Equal("dll", File.ReadAllText(dir + "/new.dll"));
		Assert.Empty(Directory.GetFiles(dir + "/DBUpdate"));
		Assert.Contains("Process.Start", err);
		Directory.Delete(dir, true);
	}
}
