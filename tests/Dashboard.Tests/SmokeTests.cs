using System.Windows.Forms;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void RunsInACopyOfTheProgramFolder()
	{
		Assert.True(System.IO.File.Exists(Application.StartupPath + "/dbstart.exe"));
	}
}
