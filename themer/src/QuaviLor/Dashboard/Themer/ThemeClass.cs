/*
 * Loads a dashboard skin from a folder under the application's Themes directory. The constructor
 * reads the user's preferences only to pick the message language, scans the theme's theme.xml for
 * its first Theme element and goes on only when its version is "2.0". That file is then read again
 * in full into ThemePrefs_V2 by ThemeSerializer_V2. ReturnThemeV2 loads the named image files,
 * copies the font settings and cuts single buttons out of two sprite sheets, and the read-only
 * properties hand these out. If ReturnThemeV2 throws ArgumentException, the user is told and the
 * theme folder named "V1" is loaded in its place.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.Themer
{
	public class ThemeClass
	{
		/// <summary>
		/// Stays 0 unless a Theme element with version "2.0" is found, so callers can tell a loaded
		/// theme from an unsupported one.
		/// </summary>
		private double dThemeVersion;

		#region V2 images

		Bitmap bmpMainBackground;
		Bitmap bmpComponentBackground;
		Bitmap bmpComponentTitleBar;
		/// <summary>
		/// The two sprite sheets are only sources for the button fields below; no property exposes
		/// them.
		/// </summary>
		Bitmap bmpButtons;
		Bitmap	bmpSystemButtons;

		Bitmap bmpMinimizeButton;
		Bitmap bmpMaximizeButton;
		Bitmap bmpMinimizeButtonDown;
		Bitmap bmpMaximizeButtonDown;
		Bitmap bmpPrefsButtonLeft;
		Bitmap bmpPrefsButtonRight;
		Bitmap bmpPrefsButtonLeftDown;
		Bitmap bmpPrefsButtonRightDown;

		Bitmap bmpShutdownButton;
		Bitmap bmpRestartButton;
		Bitmap bmpLogoffButton;
		Bitmap bmpHibernateButton;
		Bitmap bmpBackgroundImage;

		string strFontColor,
			strFontName;
		float dFontSize;

		Color colFontColor;
		#endregion

		#region Properties

		public double ThemeVersion
		{
			get { return this.dThemeVersion; }
		}

		public Color V2FontColor
		{
			get { return this.colFontColor; }
		}
		public string V2FontName
		{
			get { return this.strFontName; }
		}
		public float V2FontSize
		{
			get { return this.dFontSize; }
		}
		
		public Bitmap V2MainBackground
		{
			get { return bmpMainBackground; }
		}
		public Bitmap V2ComponentBackground
		{
			get { return bmpComponentBackground; }
		}
		public Bitmap V2ComponentTitleBar
		{
			get { return bmpComponentTitleBar; }
		}

		public Bitmap V2ComponentMinimizeButton
		{
			get { return bmpMinimizeButton; }
		}
		public Bitmap V2ComponentMinimizeButtonDown
		{
			get { return bmpMinimizeButtonDown; }
		}
		public Bitmap V2ComponentMaximizeButton
		{
			get { return bmpMaximizeButton; }
		}
		public Bitmap V2ComponentMaximizeButtonDown
		{
			get { return bmpMaximizeButtonDown; }
		}
		public Bitmap V2ComponentOptionsButtonLeft
		{
			get { return bmpPrefsButtonLeft; }
		}
		public Bitmap V2ComponentOptionsButtonLeftDown
		{
			get { return bmpPrefsButtonLeftDown; }
		}
		public Bitmap V2ComponentOptionsButtonRight
		{
			get { return bmpPrefsButtonRight; }
		}
		public Bitmap V2ComponentOptionsButtonRightDown
		{
			get { return bmpPrefsButtonRightDown; }
		}

		public Bitmap V2SystemButtonShutdown
		{
			get { return bmpShutdownButton; }
		}
		public Bitmap V2SystemButtonRestart
		{
			get { return bmpRestartButton; }
		}
		public Bitmap V2SystemLogoff
		{
			get { return bmpLogoffButton; }
		}
		public Bitmap V2SystemHibernate
		{
			get { return bmpHibernateButton; }
		}

		public Bitmap V2BackgroundImage
		{
			get { return bmpBackgroundImage; }
		}

		#endregion
		
		#region Constructor

		/// <summary>
		/// Version is set together with the field so the caller learns the version even when it
		/// keeps only the ref value; for an unsupported or missing Theme element both stay
		/// unchanged and every image property stays null.
		/// </summary>
		public ThemeClass(string strCurrentTheme, ref double Version)
		{
			PrefsClass pPref = new PrefsClass();
			PrefsSerializer.Deserialize(ref pPref);

			LanguageClass languages = new LanguageClass(pPref.pnPrefs.Language);
			// Exceptions from opening or parsing this file are not caught here; the finally block
			// only closes the reader.
			XmlTextReader reader = new XmlTextReader(Application.StartupPath +
				"\\Themes\\" + strCurrentTheme + "\\theme.xml");
			// With no resolver, DTDs or external entities named in the theme file are not fetched.
			reader.XmlResolver = null;
			try
			{
				while (reader.Read())
				{
					// Name matches at any depth, and both branches break, so only the first Theme
					// element found is ever examined.
					if (reader.Name == "Theme")
					{
						// GetAttribute returns null when the attribute is absent, which falls to
						// the unsupported branch, as does any other spelling such as "2".
						if (reader.GetAttribute("version") == "2.0")
						{
							this.dThemeVersion = 2.0;
							Version = 2.0;

							ThemePrefs_V2 tpPref = new ThemePrefs_V2();
							ThemeSerializer_V2.Deserialize(ref tpPref,
									Application.StartupPath + "\\Themes\\" +
									strCurrentTheme + "\\theme.xml");

							// Only image loading is guarded; errors while deserializing theme.xml
							// propagate to the caller.
							try
							{
								ReturnThemeV2(strCurrentTheme, ref tpPref);
							}
							catch(System.ArgumentException)
							{
								MessageBox.Show(languages.CurrentLanguage.ProgramItems.Program.MessageBoxes.ErrorLoadingTheme,
									languages.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,
									MessageBoxButtons.OK,
									MessageBoxIcon.Information);
								this.dThemeVersion = 2.0;
								Version = 2.0;

								// The images the broken skin loaded before it failed are released first.
								foreach (Bitmap bmpLoaded in new Bitmap[] { bmpMainBackground, bmpComponentBackground, bmpComponentTitleBar, bmpButtons, bmpSystemButtons, bmpBackgroundImage })
									if (bmpLoaded != null) bmpLoaded.Dispose();

								// The fallback reads the V1 theme through the same path, and a
								// failure inside it is not caught.
								tpPref = new ThemePrefs_V2();
								ThemeSerializer_V2.Deserialize(ref tpPref, Application.StartupPath + "\\Themes\\V1\\theme.xml");

								ReturnThemeV2("V1", ref tpPref);
							}

							break;
						}
						else
						{
							MessageBox.Show(languages.CurrentLanguage.ProgramItems.Program.MessageBoxes.ThemerNotSupported,
											languages.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							reader.Close();
							break;
						}
					}
				}
			}
			finally
			{
				reader.Close();
			}
		}
		#endregion

		/// <summary>
		/// Each file path is Themes\&lt;theme&gt;\&lt;entry from theme.xml&gt; under the startup
		/// folder, with backslashes swapped for the platform separator. The two sheets must load
		/// before the Clone calls that slice them.
		/// </summary>
		private void ReturnThemeV2(string strTheme, ref ThemePrefs_V2 theTheme)
		{
			this.bmpMainBackground = new Bitmap((Application.StartupPath + "\\Themes\\" +
				strTheme + "\\" + theTheme.strBackground).Replace('\\', Path.DirectorySeparatorChar));
			this.bmpComponentBackground = new Bitmap((Application.StartupPath + "\\Themes\\" +
				strTheme + "\\" + theTheme.strComBg).Replace('\\', Path.DirectorySeparatorChar));
			this.bmpComponentTitleBar = new Bitmap((Application.StartupPath + "\\Themes\\" +
				strTheme + "\\" + theTheme.strComTitle).Replace('\\', Path.DirectorySeparatorChar));
			this.bmpButtons = new Bitmap((Application.StartupPath + "\\Themes\\" +
				strTheme + "\\" + theTheme.strButtons).Replace('\\', Path.DirectorySeparatorChar));
			this.bmpSystemButtons = new Bitmap((Application.StartupPath + 
				"\\Themes\\" + strTheme + "\\" + theTheme.strSysButtons).Replace('\\', Path.DirectorySeparatorChar));
			this.bmpBackgroundImage = new Bitmap((Application.StartupPath +
				"\\Themes\\" + strTheme + "\\" + theTheme.strBackgroundImage).Replace('\\', Path.DirectorySeparatorChar));

			strFontName = theTheme.tfFont.strFontName;
			dFontSize = theTheme.tfFont.dSize;

			// The three-argument FromArgb makes the colour fully opaque and throws
			// ArgumentException for a component outside 0 to 255, so bad colour values also lead
			// to the V1 fallback.
			colFontColor = Color.FromArgb(theTheme.tfFont.nColorRed,
				theTheme.tfFont.nColorGreen, theTheme.tfFont.nColorBlue);

			// The buttons sheet is a row of 13 by 13 tiles at multiples of 13 on x: 26
			// options-right, 39 its pressed form, 52 options-left, 65 pressed, 78 minimize, 91
			// pressed, 104 maximize, 117 pressed, so it must be at least 130 pixels wide and 13
			// high. Copying as 24bpp RGB drops any alpha channel.
			bmpMinimizeButton = bmpButtons.Clone(new Rectangle(78, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpMaximizeButton = bmpButtons.Clone(new Rectangle(104, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpPrefsButtonLeft = bmpButtons.Clone(new Rectangle(52, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpPrefsButtonRight = bmpButtons.Clone(new Rectangle(26, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			bmpMinimizeButtonDown = bmpButtons.Clone(new Rectangle(91, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpMaximizeButtonDown = bmpButtons.Clone(new Rectangle(117, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpPrefsButtonLeftDown = bmpButtons.Clone(new Rectangle(65, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpPrefsButtonRightDown = bmpButtons.Clone(new Rectangle(39, 0,
				13, 13), System.Drawing.Imaging.PixelFormat.Format24bppRgb);

			// System buttons are 16 by 16 tiles spaced 32 pixels apart: shutdown at 0, restart at
			// 32, hibernate at 64 and logoff at 96, so the sheet needs at least 112 by 16 pixels.
			bmpShutdownButton = bmpSystemButtons.Clone(new Rectangle(0, 0,
				16, 16), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpRestartButton = bmpSystemButtons.Clone(new Rectangle(32, 0,
				16, 16), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpHibernateButton = bmpSystemButtons.Clone(new Rectangle(64, 0,
				16, 16), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bmpLogoffButton = bmpSystemButtons.Clone(new Rectangle(96, 0,
				16, 16), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		}
	}

	/// <summary>
	/// XmlSerializer maps theme.xml onto these public fields; the image entries are file names
	/// relative to the theme's own folder.
	/// </summary>
	[XmlRootAttribute("Theme")]
	public class ThemePrefs_V2
	{
		[XmlAttributeAttribute("Name")]
		public string strThemeName;

		[XmlElementAttribute("Background")]
		public string strBackground;
		[XmlElementAttribute("ComponentBackground")]
		public string strComBg;
		[XmlElementAttribute("ComponentTitleBar")]
		public string strComTitle;
		[XmlElementAttribute("Buttons")]
		public string strButtons;
		[XmlElementAttribute("SysButtons")]
		public string strSysButtons;
		[XmlElementAttribute("SystemFolder")]
		public string strSystemFolder;
		[XmlElementAttribute("SystemFolderDark")]
		public string strSystemFolderDark;
		[XmlElementAttribute("BackgroundImage")]
		public string strBackgroundImage;

		/// <summary>
		/// A missing ThemeFont element leaves this null, and ReturnThemeV2 then fails with
		/// NullReferenceException, which the fallback does not catch.
		/// </summary>
		[XmlElementAttribute("ThemeFont")]
		public ThemeFont_V2 tfFont;

		[XmlElementAttribute("ThemeAbout")]
		public ThemeAbout_V2 taAbout;
	}

	public class ThemeAbout_V2
	{
		[XmlElementAttribute("Publisher")]
		public string strPublisher;
		[XmlElementAttribute("Designer")]
		public string strDesigner;
		[XmlElementAttribute("Website")]
		public string strWebsite;
		[XmlElementAttribute("Description")]
		public string strDescription;
	}

	/// <summary>
	/// Colour and size come from attributes and the font name from the element text, as in
	/// &lt;ThemeFont size="9" red="0" green="0" blue="0"&gt;Arial&lt;/ThemeFont&gt;.
	/// </summary>
	public class ThemeFont_V2
	{
		[XmlAttributeAttribute("size")]
		public float dSize;
		[XmlAttributeAttribute("red")]
		public int nColorRed;
		[XmlAttributeAttribute("green")]
		public int nColorGreen;
		[XmlAttributeAttribute("blue")]
		public int nColorBlue;
		[XmlTextAttribute]
		public string strFontName;
	}

	public class ThemeSerializer_V2
	{
		/// <summary>
		/// StreamWriter creates the file or overwrites an existing one.
		/// </summary>
		public static void Serialize(ref ThemePrefs_V2 tpPrefs, string strFile)
		{
			XmlSerializer sSerializer = new XmlSerializer(typeof(ThemePrefs_V2));
			StreamWriter sRWriter = new StreamWriter(strFile);

			sSerializer.Serialize(sRWriter, tpPrefs);
			sRWriter.Close();
		}

		/// <summary>
		/// The caller's reference is replaced by a new instance; if deserialization throws, the
		/// reference keeps its old value and the stream is still closed by the finally block.
		/// </summary>
		public static void Deserialize(ref ThemePrefs_V2 tpPrefs, string strFile)
		{
			XmlSerializer sSerializer = new XmlSerializer(typeof(ThemePrefs_V2));
			StreamReader sReader = new StreamReader(strFile);
			XmlTextReader xReader = new XmlTextReader(sReader);
			xReader.XmlResolver = null;

			try
			{
				tpPrefs = (ThemePrefs_V2)sSerializer.Deserialize(xReader);
			}
			finally
			{
				sReader.Close();
			}
		}
	}
	
}
