// Template of a news component for an RSS (0.9x/2.0) feed; its items sit inside the channel,
// where NewsFeedSerializer finds them as it does in RDF. FeedGenerator reads this file, fills in
// ***NAMESPACE***, ***CLASSNAME***, ***NEWSFEEDLOCATION*** and ***TEMPFILENAME*** and compiles it
// against the five DLLs beside it in Source.
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using QuaviLor.Dashboard.RDFComponent;
using QuaviLor.Dashboard.Components;

namespace ***NAMESPACE***
{
	/// <summary>
	/// Shows the six newest headlines of its feed.
	/// </summary>
	public class ***CLASSNAME*** : ComponentControl
	{
		/// <summary>
		/// Six rows, indexed 0 to 5 by SetNewsText, each paired with the tooltip at the same index.
		/// </summary>
		private LinkLabel[] NewsLabels = new LinkLabel[6];
		private ToolTip[] NewsTips = new ToolTip[6];
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		public ***CLASSNAME***()
		{
			InitializeComponent();
		}

		/// <summary>
		/// timer1 belongs to components, so disposing the container also disposes the timer and
		/// stops further refreshes.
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

		public override void InitializeControl()
		{
			for(int i=0; i<6; i++)
			{
				NewsLabels[i] = new LinkLabel();
				NewsLabels[i].Parent = this;
				NewsLabels[i].Left = 5;
				// With Left at 5, this leaves 5 px free on either side.
				NewsLabels[i].Width = this.Width - 10;
				// Rows step 14 px from 19: row 5 starts at 89 and ends at 103, within the height
				// of 108 set below.
				NewsLabels[i].Top = (i*14)+19;
				NewsLabels[i].Height = 14;
				NewsLabels[i].LinkColor = ComponentTextColor;
				NewsLabels[i].VisitedLinkColor = ComponentTextColor;
				NewsLabels[i].BackColor = Color.Transparent;
				NewsLabels[i].Click += new System.EventHandler(this.NewsLabelClick);
				NewsLabels[i].Show();

				NewsTips[i] = new ToolTip();
				NewsTips[i].ShowAlways = true;
			}
			// When closed, only LastHeight is set, the height restored when the component is
			// opened again.
			if(!this.Closed)
			{
				this.Height = 108;
				ComponentResize();
			}
			else
			{
				LastHeight = 108;
			}
			// The first fill happens on the calling thread; later fills come from timer1_Tick.
			RetrieveNews();
		}

		public override void CheckThemeElements()
		{
			// Resets both colours so that visited and unvisited rows follow the theme's text
			// colour.
			for(int i=0; i<6; i++)
			{
				NewsLabels[i].LinkColor = ComponentTextColor;
				NewsLabels[i].VisitedLinkColor = ComponentTextColor;
			}
		}

		public override void SuspendComponent()
		{
			// RetrieveNews is the only reader of this flag: ticks keep coming, but each one
			// returns at once.
			bSuspend = true;
		}

		public override void ResumeComponent()
		{
			bSuspend = false;
		}

		#region Component Designer generated code
		/// <summary>
		/// The timer is enabled as soon as it is built, so the interval counts from construction.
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
			// ***CLASSNAME***
			// 
			this.Name = "***CLASSNAME***";
			this.Size = new System.Drawing.Size(156, 150);
		}
		#endregion

		/// <summary>
		/// Used with Invoke so that row updates made from a timer thread run on the control's own
		/// thread.
		/// </summary>
		private delegate void SetNewsTextDelegate(string strText, string strLink, int nIndex);

		private void RetrieveNews()
		{
			if(bSuspend)
				return;

			WebClient Client = new WebClient();
			try
			{
				// The temp file name is fixed, so each refresh replaces the previous download.
				Client.DownloadFile("***NEWSFEEDLOCATION***",
					System.IO.Path.GetTempPath() + "***TEMPFILENAME***");
			}
			catch(System.Net.WebException)
			{
				// Shows the error in row 0 and clears rows 1 to 5 so no stale headlines remain.
				this.Invoke(new SetNewsTextDelegate(SetNewsText), new Object[]{"Download Error", "", 0});
				for(int i=1; i<6; i++)
				{ this.Invoke(new SetNewsTextDelegate(SetNewsText), new Object[]{"", "", i});}
				return;
			}
			RDFNewsFeed thisRSS = new RDFNewsFeed();
			try
			{
				// Every exception from reading the file is caught here and shown as Read Error.
				NewsFeedSerializer.Deserialize(ref thisRSS, System.IO.Path.GetTempPath() + "***TEMPFILENAME***");
			}
			catch(Exception)
			{
				this.Invoke(new SetNewsTextDelegate(SetNewsText), new Object[]{"Read Error", "", 0});
				for(int i=1; i<6; i++)
				{ this.Invoke(new SetNewsTextDelegate(SetNewsText), new Object[]{"", "", i});}
				return;
			}
			// Always writes six rows: with 7 items the last is dropped, with 3 items rows 3 to 5
			// are cleared, and with null Items all six are cleared.
			for(int i=0; i<6; i++)
			{
				if(thisRSS.Items == null || i >= thisRSS.Items.Length)
				{ this.Invoke(new SetNewsTextDelegate(SetNewsText), new Object[]{"", "", i}); continue; }
				this.Invoke(new SetNewsTextDelegate(SetNewsText),
					new Object[]{thisRSS.Items[i].Title, thisRSS.Items[i].URL, i});
			}
		}

		private void SetNewsText(string strText, string strLink, int nIndex)
		{
			NewsLabels[nIndex].Text = strText;
			// Tag carries the link to NewsLabelClick; cleared and error rows hold an empty string.
			NewsLabels[nIndex].Tag = strLink;
			NewsTips[nIndex].SetToolTip(NewsLabels[nIndex], strText);
		}

		private void NewsLabelClick(object sender, System.EventArgs e)
		{
			Uri storyUri;
			// TryCreate fails for an empty or relative Tag, so blank and error rows ignore clicks.
			if(!Uri.TryCreate(Convert.ToString(((LinkLabel)sender).Tag), UriKind.Absolute, out storyUri))
				return;
			// Starts the configured browser with the absolute URI quoted as one argument.
			System.Diagnostics.Process.Start(this.BrowserLocation,
				"\"" + storyUri.AbsoluteUri + "\"");
		}

		/// <summary>
		/// Refresh every 5 minutes, off the UI thread.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// A new thread per tick keeps the download off the UI thread where the Forms timer
			// ticks.
			Thread thrTimer = new Thread(new ThreadStart(RetrieveNews));
			thrTimer.Start();
		}
	}
}
