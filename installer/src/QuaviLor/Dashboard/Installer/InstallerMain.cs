namespace QuaviLor.Dashboard.Installer
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Net;
	using System.Windows.Forms;
	using System.Xml;
	using QuaviLor.Core;
	using QuaviLor.Dashboard;
	using QuaviLor.Dashboard.NewsGenerator;
	using QuaviLor.Dashboard.Translation;

	/// <summary>
	/// Main class for deciding what code to run.
	/// </summary>
	public class AppStart
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Preferences are read here so that the message boxes below appear in the user's
			// chosen language.
			PrefsClass		pcPrefs = new PrefsClass();
			LanguageClass	lcLang;

			PrefsSerializer.Deserialize(ref pcPrefs);
			lcLang = new LanguageClass(pcPrefs.pnPrefs.Language);

			// DBUpdate is created if it is absent and then emptied on every start.
			// AddInstallComponent downloads component files into this folder, so this removes
			// files left from an earlier run. A failed delete is swallowed, so a locked file does
			// not stop startup.
			if (!Directory.Exists(Application.StartupPath + "\\DBUpdate")) {
				Directory.CreateDirectory(Application.StartupPath + "\\DBUpdate");
			}
			try {
				string[] fileStrings = Directory.GetFiles(Application.StartupPath + "\\DBUpdate");
				foreach (string file in fileStrings) {
					File.Delete(file);
				}
			} catch (Exception) {
			}
			// args is indexed without a length check. Running with no arguments, or "/install"
			// with no location, throws IndexOutOfRangeException, which the handler below turns
			// into the Installernotrun message.
			try {
				// Matching is exact and case-sensitive, so "/Install" falls through to the
				// invalid-parameter branch.
				if (args[0] == "/install") {
					Application.Run(new ComponentInstallForm(args[1]));
				} else if (args[0] == "/repository" | args[0] == "/dbupdate") {
					// Both /repository and /dbupdate open the update centre, but only once the
					// Features folder exists, which is taken as a sign that the main program has
					// run at least once.
					if (!Directory.Exists(Application.StartupPath + "\\Features")) {
						MessageBox.Show(lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.MustRunOnce, 
							lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, 
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						Application.Exit();
						return;
					}
					UpdateCentreForm ucfForm = new UpdateCentreForm();
					// The form closes (and so disposes) itself in its constructor when the list could not be had.
					if (!ucfForm.IsDisposed) Application.Run(ucfForm);
				} else if (args[0] == "/manage") {
					Application.Run(new ComponentManagerForm());
				} else if (args[0] == "/installnews") {
					// The feed selector runs as a modal dialog rather than through
					// Application.Run, and Main returns as soon as it is closed.
					new SelectFeedForm().ShowDialog();
				} else {
					MessageBox.Show(lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.InstallerInvalidParam,
						lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					Application.Exit();
				}
			} catch (NullReferenceException) {
				// A NullReferenceException that reaches this point ends the program without any
				// message.
				Application.Exit();
			} catch (IndexOutOfRangeException) {
				MessageBox.Show(lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.Installernotrun, 
					lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.AppError, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				Application.Exit();
			}
		}
	}

	/// <summary>
	/// Installation form for installing new components for Dashboard.
	/// </summary>
	public partial class ComponentInstallForm : Form
	{
		private string strPIMSLoc;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label10;
		private DashboardInstaller			newInstaller = new DashboardInstaller();
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(int _WindowHandler,
			int _WM_USER, int _data, int _id);
		private System.ComponentModel.Container components = null;

		public ComponentInstallForm(string strPIMSRemote)
		{
			strPIMSLoc = strPIMSRemote.Replace("pims://", "http://");
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Returns the text after the last '/' by clearing the accumulator at each slash. For
		/// example, "a/b/c.dll" gives "c.dll", a string with no slash is returned whole, and a
		/// trailing slash gives "". Backslashes are not treated as separators.
		/// </summary>
		private string GetFileName(string strAssemblyLocation)
		{
			string strReturn = "";
			for (int i = 0; i < strAssemblyLocation.Length; i++) {
				if (strAssemblyLocation[i] == '/') {
					strReturn = "";
				} else {
					strReturn += strAssemblyLocation[i];
				}
			}
			return strReturn;
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			PrefsClass		pcPrefs = new PrefsClass();
			LanguageClass	lcLang;

			PrefsSerializer.Deserialize(ref pcPrefs);
			lcLang = new LanguageClass(pcPrefs.pnPrefs.Language);

			if (strPIMSLoc.IndexOf("http://") != -1) {
				// A remote descriptor is always saved to the fixed temp name tempcomponent.xml,
				// replacing any earlier copy. If the download fails, the form closes before it
				// reads anything.
				WebClient wcClient = new WebClient();
				try {
					wcClient.DownloadFile(strPIMSLoc,
						Path.GetTempPath() + "tempcomponent.xml");
				} catch (Exception) {
					MessageBox.Show(lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.RetrievePublisherError,
						lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.DownloadError, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.Close();
					return;
				}
			}

			XmlTextReader xtrReader;
			if (strPIMSLoc.IndexOf("http://") != -1) {
				xtrReader = new XmlTextReader(Path.GetTempPath() + "tempcomponent.xml");
			} else {
				xtrReader = new XmlTextReader(strPIMSLoc);
			}
			// With no resolver, the reader does not fetch external DTDs or entities named in the
			// descriptor.
			xtrReader.XmlResolver = null;

			// On a ComponentName, Publisher or Description element, the reader steps one node
			// forward and copies that node's value, so the text must be the element's first child.
			// If an element appears more than once, the last one sets the label.
			while (xtrReader.Read()) {
				if (xtrReader.Name == "ComponentName" & xtrReader.NodeType != XmlNodeType.EndElement) {
					xtrReader.Read();
					label4.Text = xtrReader.Value;
				} else if (xtrReader.Name == "Publisher" & xtrReader.NodeType != XmlNodeType.EndElement) {
					xtrReader.Read();
					label5.Text = xtrReader.Value;
				} else if (xtrReader.Name == "Description" & xtrReader.NodeType != XmlNodeType.EndElement) {
					xtrReader.Read();
					label9.Text = xtrReader.Value;
				}
			}

			xtrReader.Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			bool bInstalled = false;
			// The install is routed by the same substring test used in MainForm_Load, and the form
			// closes whether or not the install succeeded.
			if(strPIMSLoc.IndexOf("http://") != -1) {
				bInstalled=newInstaller.InstallRemoteComponent(strPIMSLoc);
			} else {
				bInstalled=newInstaller.InstallLocalComponent(strPIMSLoc);
			}
			if(bInstalled)	{
				PrefsClass	pcPrefs = new PrefsClass();
				QuaviLor.Dashboard.PrefsSerializer.Deserialize(ref pcPrefs);
			}
			this.Close();
		}
	}

	/// <summary>
	/// Form for managing installed components.
	/// </summary>
	public class ComponentManagerForm : Form
	{
		private LanguageClass		currentLanguage;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader Component;
		private System.Windows.Forms.ColumnHeader Assembly;
		private System.Windows.Forms.ColumnHeader Publisher;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Set when preferences hold a nonzero window handle. Closing the form then relaunches
		/// dbstart.exe.
		/// </summary>
		private bool				bDashboardIsRunning=false;
		/// <summary>
		/// Shared by Load, EnumerateComponents and button1_Click. It holds the copy that a removal
		/// edits before writing it back.
		/// </summary>
		private PrefsClass			pcPrefs = new PrefsClass();
		private System.Windows.Forms.Label label1;
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(int _WindowHandler,
			int _WM_USER, int WParam, int LParam);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ComponentManagerForm()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.listView1 = new System.Windows.Forms.ListView();
			this.Component = new System.Windows.Forms.ColumnHeader();
			this.Assembly = new System.Windows.Forms.ColumnHeader();
			this.Publisher = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.Component,
																						this.Assembly,
																						this.Publisher});
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new System.Drawing.Point(8, 64);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(584, 192);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// Component
			// 
			this.Component.Text = "Component";
			this.Component.Width = 115;
			// 
			// Assembly
			// 
			this.Assembly.Text = "Assembly";
			this.Assembly.Width = 245;
			// 
			// Publisher
			// 
			this.Publisher.Text = "Publisher";
			this.Publisher.Width = 200;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(512, 264);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "Remove";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(584, 48);
			this.label1.TabIndex = 2;
			this.label1.Text = "If you are having problems with any components currently on your Dashboard, you " +
				"can uninstall them here. Select the component that you want to remove from the " +
				"list below, and click the Remove button.";
			// 
			// ComponentManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 298);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label1,
																		  this.listView1,
																		  this.button1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ComponentManagerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard Component Manager";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ComponentManagerForm_Closing);
			this.Load += new System.EventHandler(this.ComponentManagerForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ComponentManagerForm_Load(object sender, System.EventArgs e)
		{
			PrefsSerializer.Deserialize(ref pcPrefs);
			currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);

			this.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.ComponentManager.Title;
			label1.Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.ComponentManager.Information1;
			listView1.Columns[0].Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.ComponentManager.ListHeading1;
			listView1.Columns[1].Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.ComponentManager.ListHeading2;
			listView1.Columns[2].Text = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.ComponentManager.ListHeading3;

			// A nonzero nHandle is treated as the main program running, and a window message is
			// posted to that handle before the list is built.
			if (pcPrefs.nHandle != 0 ) {
				bDashboardIsRunning = true;
				ComponentManagerForm.SendMessage(pcPrefs.nHandle, 1027, 0, 4);
			}
			EnumerateComponents();
		}

		/// <summary>
		/// Reloads preferences on every call so that the list always reflects the file on disk.
		/// Each row holds the feature's name, its assembly file name and its publisher, and Tag
		/// keeps the feature's index in ifFeature.
		/// </summary>
		private void EnumerateComponents()
		{
			Feature FeatureFile = new Feature();

			PrefsSerializer.Deserialize(ref pcPrefs);

			listView1.Items.Clear();

			// When no features are installed, igGroup or ifFeature is null and the resulting
			// exception leaves the list empty. An error partway through leaves the rows added so
			// far.
			try {
				for (int i = 0; i < pcPrefs.igGroup.ifFeature.Length; i++) {
					QuaviLor.Dashboard.FeatureSerializer.Deserialize(ref FeatureFile, pcPrefs.igGroup.ifFeature[i].strFile);
					ListViewItem ComponentItem = new ListViewItem();

					ComponentItem.Text = pcPrefs.igGroup.ifFeature[i].strName;
					ComponentItem.SubItems.Add(Path.GetFileName(FeatureFile.strAssemblyLocation));
					ComponentItem.SubItems.Add(FeatureFile.strPublisher);

					ComponentItem.Tag = i;

					listView1.Items.Add(ComponentItem);
				}
			} catch (NullReferenceException) {
				// User does not have any features installed.
			}
		}

		/// <summary>
		/// The selected row's Index equals its position in ifFeature because the list is rebuilt in
		/// array order after every change. With nothing selected, SelectedItems[0] throws
		/// ArgumentOutOfRangeException, which is caught here.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			int nIndex;
			try {
				nIndex = listView1.SelectedItems[0].Index;
			} catch (NullReferenceException) {
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentManagerNothingSelected);
				return;
			} catch (ArgumentOutOfRangeException) {
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentManagerNothingSelected);
				return;
			}
			pcPrefs.igGroup.RemoveFeature(nIndex);
			// The change is saved before the refresh. EnumerateComponents deserializes again, so
			// refreshing first would bring the removed feature back.
			PrefsSerializer.Serialize(ref pcPrefs);
			EnumerateComponents();
		}

		private void ComponentManagerForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (bDashboardIsRunning) {
				// Backslashes are converted to the platform separator, which changes nothing on
				// Windows.
				System.Diagnostics.Process.Start((Application.StartupPath + "\\dbstart.exe").Replace('\\', Path.DirectorySeparatorChar));
			}
		}
	}

	/// <summary>
	/// UpdateCentreForm - offers to update any installed and out of date components.
	/// </summary>
	public class UpdateCentreForm : Form
	{
		private LanguageClass						currentLanguage;
		private AxSHDocVw.AxWebBrowser webBrowser1;
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(int _WindowHandler,
			int _WM_USER, int WParam, int LParam);
		/// <summary>
		/// Parsed version list. It stays null if parsing throws IOException in the constructor.
		/// </summary>
		private Updater.UpdateFile					allUpdates;
		private ArrayList							alComponents = new ArrayList();
		private	PrefsClass							pcPrefs = new PrefsClass();
		/// <summary>
		/// Collects the download sets built by AddInstallComponent.
		/// </summary>
		private	UpdateCentreInstall					theInstaller = new UpdateCentreInstall();
		private System.ComponentModel.Container components = null;

		public UpdateCentreForm()
		{
			// The browser control's optional Navigate arguments must be passed by reference, so
			// one null object fills all four.
			Object obj = null;
			InitializeComponent();

			PrefsSerializer.Deserialize(ref pcPrefs);
			currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);

			// Download the current version list and build the UpdateCentre page from it.
			WebClient Client = new WebClient();
			// Only a WebException is handled here. Other exceptions from the download propagate
			// out of the constructor and into Main.
			try {
				Client.DownloadFile("http://www.updates.example/Components/Repository-1_1/currentversion.xml", Path.GetTempPath() + "currentversion.xml");
			} catch (WebException) {
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.CouldNotDownloadUpdateCentre, 
					currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
				return;
			}

			// If reading the downloaded list throws IOException, the page is rebuilt from the copy
			// under Source instead. Either way, the browser then opens updatecentre.html from the
			// temp folder.
			try {
				allUpdates = new Updater.UpdateFile(Path.GetTempPath() + "currentversion.xml");
				UpdateCentreWebsite.CreateWebsite(Path.GetTempPath() + "currentversion.xml");
			} catch (IOException) {
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.CouldNotCreateUpdateCentre, 
					currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				UpdateCentreWebsite.CreateWebsite(Application.StartupPath + "\\Source\\currentversion.xml");
			}

			webBrowser1.Navigate(Path.GetTempPath() + "updatecentre.html", ref obj, ref obj, ref obj, ref obj);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateCentreForm));
			this.webBrowser1 = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.webBrowser1)).BeginInit();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Enabled = true;
			this.webBrowser1.Location = new System.Drawing.Point(8, 8);
			this.webBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("webBrowser1.OcxState")));
			this.webBrowser1.Size = new System.Drawing.Size(760, 472);
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.webBrowser1_DocumentComplete);
			// 
			// UpdateCentreForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(776, 482);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.webBrowser1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateCentreForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard Update Centre";
			((System.ComponentModel.ISupportInitialize)(this.webBrowser1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Downloads a component descriptor and sorts its dependencies by folder. It then builds
		/// parallel arrays of source locations and local destinations and queues them on
		/// theInstaller. It returns the number of files queued. Download errors are not caught
		/// here.
		/// </summary>
		private int AddInstallComponent(string Name, string Pims) {
			ArrayList alDownloadComponents = new ArrayList();
			ArrayList alDownloadImages = new ArrayList();

			WebClient wcClient = new WebClient();
			string strPimsLocation = Pims.Replace("pims://", "http://");
			wcClient.DownloadFile(strPimsLocation, Path.GetTempPath() + "newcomponent.xml");

			InstallComponent_v2 contents = new InstallComponent_v2();
			InstallComponentSerializerV2.Deserialize(ref contents, Path.GetTempPath() + "newcomponent.xml");

			// A descriptor with no Dependencies throws NullReferenceException, which is swallowed.
			// Both lists then stay empty and only the component file itself is queued.
			try {
				for (int i = 0; i < contents.Dependencies.Dependency.Length; i++) {
					if (contents.Dependencies.Dependency[i].strFolder == "Images") {
						alDownloadImages.Add(contents.Dependencies.Dependency[i].strAssemblyLocation);
					} else {
						alDownloadComponents.Add(contents.Dependencies.Dependency[i].strAssemblyLocation);
					}
				}
			} catch (NullReferenceException) {
			}

			// +1 for the component file
			String[] strLocations = new String[alDownloadComponents.Count + alDownloadImages.Count + 1];
			// With 2 component dependencies and 1 image, both arrays have 4 slots. Slots 0 and 1
			// go to Downloaded Components, slot 2 goes to Images, slot 3 goes to DBUpdate, and the
			// method returns 4.
			String[] strFiles = new String[alDownloadComponents.Count + alDownloadImages.Count + 1];
			int ixCounter = 0;
			foreach (object componentLocation in alDownloadComponents) {
				strLocations[ixCounter] = componentLocation.ToString();
				strFiles[ixCounter] = Application.StartupPath 
					+ "\\Downloaded Components\\" + URI.GetRemoteFileName(componentLocation.ToString());
				ixCounter ++;
			}
			foreach (object imageLocation in alDownloadImages) {
				strLocations[ixCounter] = imageLocation.ToString();
				strFiles[ixCounter] = Application.StartupPath
					+ "\\Images\\" + URI.GetRemoteFileName(imageLocation.ToString());
				ixCounter ++;
			}

			// The component file always takes the final slot, after every dependency.
			strLocations[strLocations.Length - 1] = contents.strAssemblyLocation;
			strFiles[strFiles.Length - 1] = Application.StartupPath
				+ "\\DBUpdate\\" + URI.GetRemoteFileName(contents.strAssemblyLocation);

			theInstaller.AddInstallComponent(Name, strLocations, strFiles, strPimsLocation);
			return (alDownloadComponents.Count + alDownloadImages.Count + 1);
		}

		private void webBrowser1_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
		}
	}
}
