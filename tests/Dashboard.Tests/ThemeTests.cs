/*
 * Writes default prefs, loads the "V1" theme, then checks the version it reports, the sizes of
 * several images, the font color and the font name.
 */
using System.Drawing;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Themer;
using Xunit;

public class ThemeTests
{
	[Fact]
	public void LoadsV1AndCutsItsButtons()
	{
		PrefsTests.WritePrefs(new PrefsClass());
		// Starts at 0 and is set through ref by the constructor; the test expects 2.0.
		double version = 0;
		ThemeClass t = new ThemeClass("V1", ref version);

		Assert.Equal(2.0, version);
		Assert.Equal(new Size(156, 3), t.V2MainBackground.Size);
		Assert.Equal(new Size(13, 13), t.V2ComponentMaximizeButtonDown.Size);
		Assert.Equal(new Size(16, 16), t.V2SystemLogoff.Size);
		Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), t.V2FontColor.ToArgb());
		Assert.Equal("Verdana", t.V2FontName);
	}
}
