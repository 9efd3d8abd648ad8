/*
 * Checks IComponentInterface, which wraps any object. When it wraps a ComponentControl, each value
 * set through the wrapper lands on the control. When it wraps a plain object, the wrapper reads
 * back fixed defaults whatever was set.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;
using Xunit;

public class ComponentInterfaceTests
{
	[Fact]
	public void DrivesAComponentControlThroughTheNewerInterface()
	{
		ComponentControl c = new ComponentControl();
		Form host = new Form();
		IComponentInterface cci = new IComponentInterface(c);
		cci.Tag = 3;
		cci.Top = 17;
		cci.Height = 120;
		cci.Closed = true;
		cci.ComponentTitle = "Clock";
		cci.ComponentTextColor = Color.Red;
		cci.ScreenSide = "Right";
		cci.Parent = host;
		cci.CreateComponentMenu();
		cci.SuspendComponent();
		cci.Hide();

		// Hide, called after the setters, shows up here as Visible false on the control. The
		// expected values follow the order in which they were set above.
		Assert.Equal(new object[] { 3, 17, 120, true, "Clock", Color.Red, "Right", host, false },
			new object[] { c.Tag, c.Top, c.Height, c.Closed, c.ComponentTitle, c.ComponentTextColor, c.ScreenSide, c.Parent, c.Visible });
		Assert.Equal(17, cci.Top);
		Assert.True(cci.ThemeChanging());
		host.Dispose();
	}

	[Fact]
	public void GivesDefaultsForAnObjectWithNeitherInterface()
	{
		IComponentInterface cci = new IComponentInterface(new object());
		cci.Tag = 3;
		cci.Show();
		// Tag reads -1 although 3 was set, and Show leaves Visible false: for an object with
		// neither interface nothing is stored and nothing reaches it.
		Assert.Equal(new object[] { -1, -1, -1, 0, 100, false, false, null, null, "", "", Color.White, false, null },
			new object[] { cci.Tag, cci.Top, cci.Width, cci.Height, cci.LastHeight, cci.Closed, cci.Visible,
				cci.ComponentTitle, cci.ClassName, cci.ScreenSide, cci.BrowserLocation, cci.ComponentTextColor,
				cci.ThemeChanging(), cci.Parent });
	}
}
