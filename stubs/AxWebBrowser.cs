// Stand-in for AxSHDocVw (the Internet Explorer web browser control wrapper), which these machines
// do not have. Only the members that installer.exe calls. It renders nothing: Navigate keeps the
// address and raises DocumentComplete.
namespace AxSHDocVw
{
	using System.ComponentModel;
	using System.Windows.Forms;

	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object URL;

		public DWebBrowserEvents2_DocumentCompleteEvent(object URL)
		{
			this.URL = URL;
		}
	}

	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	public class AxWebBrowser : Control, ISupportInitialize
	{
		private AxHost.State	ocxState;
		private string			strLocationURL = "";

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		/// <summary>
		/// The address last navigated to.
		/// </summary>
		public string LocationURL
		{
			get { return strLocationURL; }
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			strLocationURL = URL;
			if (DocumentComplete != null)
				DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(URL));
		}

		void ISupportInitialize.BeginInit() {}

		void ISupportInitialize.EndInit() {}
	}
}
