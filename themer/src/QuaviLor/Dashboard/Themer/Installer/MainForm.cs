/*
 * Lists the folders under the program's Themes directory, shows details from the selected folder's
 * theme.xml, and switches to or removes that theme. Load reads prefs and the language strings
 * before it builds the list. Switch re-reads prefs, stores the chosen folder name and messages the
 * dashboard window whose handle prefs hold. Uninstall deletes the folder after confirming and then
 * rebuilds the list. The form and all its handlers share one pcPrefs instance, so Closing uses the
 * handle from the last read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.Themer.Installer
{
	/// <summary>
	/// Change Theme window: lists the themes under Themes, shows the selected one's ThemeAbout,
	/// switches the running dashboard to it (1029) or uninstalls it. Closing it gives the dashboard
	/// its auto-hide back (1030).
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set in MainForm_Load; both button handlers read their message texts from it.
		/// </summary>
		private LanguageClass		currentLanguage;
		private PrefsClass			pcPrefs = new PrefsClass();
		/// <summary>
		/// Website of the last selected theme that has a taAbout, read only when the link is
		/// clicked.
		/// </summary>
		private string				strWebsite;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Takes the window handle and message as plain ints; the return value is ignored
		/// everywhere.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SendMessage(int _WindowHandler,
			int _WM_USER, int _data, int _id);
		private System.ComponentModel.Container components = null;

		public MainForm()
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
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(8, 8);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(160, 238);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(176, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Publisher:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(184, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(208, 16);
			this.label2.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(176, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(216, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Designer:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(184, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(208, 16);
			this.label4.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(176, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(216, 16);
			this.label5.TabIndex = 5;
			this.label5.Text = "Description:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(184, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(208, 96);
			this.label6.TabIndex = 6;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(176, 208);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(216, 16);
			this.linkLabel1.TabIndex = 7;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Website";
			this.linkLabel1.Visible = false;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(236, 256);
			this.button1.Name = "button1";
			this.button1.TabIndex = 8;
			this.button1.Text = "Switch";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(316, 256);
			this.button2.Name = "button2";
			this.button2.TabIndex = 9;
			this.button2.Text = "Uninstall";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 288);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.listBox1,
																		  this.label1,
																		  this.label2,
																		  this.label3,
																		  this.label4,
																		  this.label5,
																		  this.label6,
																		  this.linkLabel1,
																		  this.button1,
																		  this.button2});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Change Theme";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Fills the shared pcPrefs; its nHandle is what MainForm_Closing uses if Switch is
			// never clicked.
			PrefsSerializer.Deserialize(ref pcPrefs);
			currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);

			ChangeThemeClass ctStrings = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.ChangeThemeScreen;
			this.Text = ctStrings.Title;
			label1.Text = ctStrings.Publisher;
			label3.Text = ctStrings.Designer;
			label5.Text = ctStrings.Description;
			linkLabel1.Text = ctStrings.Link;
			button1.Text = ctStrings.Switch;
			button2.Text = ctStrings.Uninstall;

			EnumerateThemes();
		}

		private void EnumerateThemes()
		{
			listBox1.Items.Clear();
			// The Themes folder must exist, since GetDirectories throws otherwise. Only folder
			// names are listed, and the other handlers rebuild full paths by appending them to
			// Themes.
			foreach (string strDir in Directory.GetDirectories(Application.StartupPath + "\\Themes"))
			{
				listBox1.Items.Add(Path.GetFileName(strDir));
			}
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cleared first so that a deselection, or a theme without taAbout, shows no details
			// left over from the previous theme.
			label2.Text = "";
			label4.Text = "";
			label6.Text = "";
			linkLabel1.Visible = false;
			if (listBox1.SelectedItem == null)
				return;

			ThemePrefs_V2 tpTheme = new ThemePrefs_V2();
			ThemeSerializer_V2.Deserialize(ref tpTheme, Application.StartupPath + "\\Themes\\" +
				listBox1.SelectedItem.ToString() + "\\theme.xml");
			if (tpTheme.taAbout != null)
			{
				label2.Text = tpTheme.taAbout.strPublisher;
				label4.Text = tpTheme.taAbout.strDesigner;
				label6.Text = tpTheme.taAbout.strDescription;
				strWebsite = tpTheme.taAbout.strWebsite;
				linkLabel1.Visible = (strWebsite != null);
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(strWebsite);
		}

		/// <summary>
		/// Switch: saves the theme in prefs.xml and tells the running dashboard to apply it.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedItem == null)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ThemeSelectRequired,
					currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.NothingSelected,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Reads prefs again so the save keeps the current contents of prefs.xml, changes only
			// strCurrentTheme, and picks up the current nHandle.
			PrefsSerializer.Deserialize(ref pcPrefs);
			pcPrefs.pnPrefs.strCurrentTheme = listBox1.SelectedItem.ToString();
			PrefsSerializer.Serialize(ref pcPrefs);
			// A zero handle means no dashboard window is recorded, so the choice is only saved.
			if (pcPrefs.nHandle != 0)
				SendMessage(pcPrefs.nHandle, 1029, 0, 0);
		}

		/// <summary>
		/// Uninstall: deletes the selected theme's folder after asking.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedItem == null)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ThemeSelectRequired,
					currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.NothingSelected,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.UninstallThemeConfirm,
				currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The recursive delete removes theme.xml and every image with the folder; the list
				// is then rebuilt so the name disappears.
				Directory.Delete(Application.StartupPath + "\\Themes\\" + listBox1.SelectedItem.ToString(), true);
				EnumerateThemes();
			}
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Sent whenever a handle is known, whether or not a theme was switched.
			if (pcPrefs.nHandle != 0)
				SendMessage(pcPrefs.nHandle, 1030, 0, 0);
		}
	}
}
