using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using QuaviLor.Dashboard.RDFComponent;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.TechCritic
{
	/// <summary>
	/// Summary description for TechCriticControl.
	/// </summary>
	public class TechCriticControl : ComponentControl
	{
		private LinkLabel[] NewsLabels = new LinkLabel[6];
		private ToolTip[] NewsTips = new ToolTip[6];
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Ctors
		/// </summary>
		public TechCriticControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

				/// <summary>
		/// Initializes this control.
		/// </summary>
		public override void InitializeControl()
		{
			for(int i=0; i<6; i++)
			{
				NewsLabels[i] = new LinkLabel();
				NewsLabels[i].Parent = this;
				NewsLabels[i].Left = 5;
				NewsLabels[i].Width = this.Width - 10;
				// Rows are 14 pixels tall from 19 down; the sixth ends at 103, inside the 108
				// height set below.
				NewsLabels[i].Top = (i*14)+19;
				NewsLabels[i].Height = 14;
				NewsLabels[i].LinkColor = ComponentTextColor;
				// Both colours follow the theme, so visited links look unchanged.
				NewsLabels[i].VisitedLinkColor = ComponentTextColor;
				NewsLabels[i].BackColor = Color.Transparent;
				NewsLabels[i].Click += new System.EventHandler(this.NewsLabelClick);
				NewsLabels[i].Show();

				NewsTips[i] = new ToolTip();
				NewsTips[i].ShowAlways = true;
			}
			if(!this.Closed)
			{
				this.Height = 108;
				ComponentResize();
			}
			else
			{
				LastHeight = 108;
			}
			// The first fetch runs on the UI thread; later ones come from timer threads.
			RetrieveNews();
		}

		/// <summary>
		/// Checks the theme elements.
		/// </summary>
		public override void CheckThemeElements()
		{
			for(int i=0; i<6; i++)
			{
				NewsLabels[i].LinkColor = ComponentTextColor;
				NewsLabels[i].VisitedLinkColor = ComponentTextColor;
			}

		}

		/// <summary>
		/// Suspends the component</summary>
		public override void SuspendComponent()
		{
			bSuspend = true;
		}

		/// <summary>
		/// Resumes the component.
		/// </summary>
		public override void ResumeComponent()
		{
			// No fetch happens here; news refreshes on the next tick, up to five minutes away.
			bSuspend = false;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 300000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// TechCriticControl
			// 
			this.Name = "TechCriticControl";
			this.Size = new System.Drawing.Size(156, 150);

		}
		#endregion

		private delegate void SetNewsTextDelegate(string strText, string strLink,
			int nIndex);

		/// <summary>
		/// Retrieves the news.
		/// </summary>
		private void RetrieveNews()
		{
			// The timer keeps ticking while suspended, and each tick returns here until resumed.
			if(bSuspend)
				return;

			WebClient Client = new WebClient();
			try
			{
				// Every fetch overwrites the same temp file.
				Client.DownloadFile("http://www.tech-critic.com/modules.php?modname=backend&action=rdf&id=1",
					System.IO.Path.GetTempPath() + "tech-critic.xml");
			}
			catch(System.Net.WebException ew)
			{
				// Through Invoke as below, since this may run on a worker thread.
				this.Invoke(new SetNewsTextDelegate(SetNewsText), new object[]{"Download Error", "", 0});
				for(int i=1; i<6; i++)
				{ this.Invoke(new SetNewsTextDelegate(SetNewsText), new object[]{"", "", i});}
				return;
			}
			RDFNewsFeed thisRSS = new RDFNewsFeed();
			try
			{
				NewsFeedSerializer.Deserialize(ref thisRSS, System.IO.Path.GetTempPath() + "tech-critic.xml");
			}
			catch(Exception ex)
			{
				this.Invoke(new SetNewsTextDelegate(SetNewsText), new object[]{"Read Error", "", 0});
				for(int i=1; i<6; i++)
				{ this.Invoke(new SetNewsTextDelegate(SetNewsText), new object[]{"", "", i});}
				return;
			}
			for(int i=0; i<6; i++)
			{
				// With fewer than six items, the remaining labels are emptied of their earlier text
				// and links.
				if(thisRSS.Items == null || i >= thisRSS.Items.Length)
				{ this.Invoke(new SetNewsTextDelegate(SetNewsText), new object[]{"", "", i}); continue; }
				// Invoke runs SetNewsText on the UI thread and waits for it, since this may run on
				// a worker thread.
				this.Invoke(new SetNewsTextDelegate(SetNewsText),
					new Object[]{thisRSS.Items[i].Title, thisRSS.Items[i].URL, i});
			}
		}

		/// <summary>
		/// Sets the news text.
		/// </summary>
		/// <param name="strText">The news text.</param>
		/// <param name="strLink">The news link.</param>
		/// <param name="nIndex">The news label index.</param>
		private void SetNewsText(string strText, string strLink, int nIndex)
		{
			NewsLabels[nIndex].Text = strText;
			NewsLabels[nIndex].Tag = strLink;
			NewsTips[nIndex].ShowAlways = true;
			NewsTips[nIndex].SetToolTip(NewsLabels[nIndex], strText);

		}

		/// <summary>
		/// One of the news items has been clicked.
		/// </summary>
		private void NewsLabelClick(object sender, System.EventArgs e)
		{
			Uri storyUri;
			// Only absolute URIs are opened; any other Tag text, or none, is ignored.
			if(!Uri.TryCreate(Convert.ToString(((LinkLabel)sender).Tag), UriKind.Absolute, out storyUri))
				return;
			// Quoted so the URL reaches the browser as one argument.
			System.Diagnostics.Process.Start(this.BrowserLocation,
				"\"" + storyUri.AbsoluteUri + "\"");
		}

		/// <summary>
		/// Refresh the component every 5 minutes.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The Forms timer ticks on the UI thread; a new thread keeps the download from
			// freezing it.
			Thread thrTimer = new Thread(new ThreadStart(RetrieveNews));
			thrTimer.Start();        
		}
	}
}
