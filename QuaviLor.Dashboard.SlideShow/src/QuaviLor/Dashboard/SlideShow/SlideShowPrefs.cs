using System;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.SlideShow
{
	/// <summary>
	/// Root of "Slide Show.xml": SlideShowPrefs/Images/ImageURI, as DashInstallPre.InstallSlide
	/// and SlideShowControl.FirstRunCode write it by hand.
	/// </summary>
	[XmlRoot("SlideShowPrefs")]
	public class SlideShowPrefs
	{
		[XmlElement("Images")]
		public ImagesClass Images = new ImagesClass();

		public SlideShowPrefs()
		{
		}
	}
}
