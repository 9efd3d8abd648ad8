/*
 * Edits a PrefsClass handed in through DashPrefs, which must be set before showing because Load
 * reads it without a null check. Load fills the controls from pnPrefs, lists the language files
 * and screens, and clones the component array from igGroup into igOrder, so the move buttons
 * reorder only igOrder. OK writes every control back into pnPrefs, puts igOrder's array into
 * igGroup, and reports through Result, RestartRequired and ComponentsChanged. Cancel or the close
 * box leaves the prefs untouched and Result at Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Program Preferences: the options of PrefsNode, the language and screen (both need a
	/// restart), the browser, and the order of the components. DashPrefs is changed only on OK.
	/// </summary>
	public class PrefsForm : System.Windows.Forms.Form
	{
		private PrefsClass pcPrefs;
		private InstallGroup igOrder = new InstallGroup();
		private JCMLib.NotifyIconEx programIcon;
		private LanguageClass currentLanguage;
		/// <summary>
		/// Stays Cancel unless OK is clicked, because the OK button has no DialogResult of its own
		/// and its handler sets this instead.
		/// </summary>
		private DialogResult drResult = DialogResult.Cancel;
		private bool bRestartRequired = false;
		private bool bComponentsChanged = false;
		/// <summary>
		/// Set by any move that succeeds and copied to ComponentsChanged on OK, so moving an item
		/// down and back up still counts as a change.
		/// </summary>
		private bool bMoved = false;
		/// <summary>
		/// The language the list opened with; OK compares the new choice with it to decide whether
		/// a restart is needed.
		/// </summary>
		private string strLanguage = "English";
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.Container components = null;

		public PrefsClass DashPrefs
		{
			get { return pcPrefs; }
			set { pcPrefs = value; }
		}

		/// <summary>
		/// Optional; without it the Check Now button shows no balloon.
		/// </summary>
		public JCMLib.NotifyIconEx ProgramIcon
		{
			set { programIcon = value; }
		}

		public LanguageClass CurrentLanguage
		{
			set { currentLanguage = value; }
		}

		public DialogResult Result
		{
			get { return drResult; }
		}

		public bool RestartRequired
		{
			get { return bRestartRequired; }
		}

		public bool ComponentsChanged
		{
			get { return bComponentsChanged; }
		}

		public PrefsForm()
		{
			InitializeComponent();
		}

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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.comboBox2,
																					this.label2,
																					this.comboBox1,
																					this.label1,
																								this.checkBox1,
																								this.checkBox2,
																								this.checkBox3,
																								this.checkBox4,
																								this.checkBox5,
																								this.checkBox6,
																								this.checkBox7,
																								this.checkBox8});
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 240);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "General";
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(8, 20);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(368, 20);
			this.checkBox1.TabIndex = 0;
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(8, 40);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(368, 20);
			this.checkBox2.TabIndex = 1;
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(8, 60);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(368, 20);
			this.checkBox3.TabIndex = 2;
			// 
			// checkBox4
			// 
			this.checkBox4.Location = new System.Drawing.Point(8, 80);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(368, 20);
			this.checkBox4.TabIndex = 3;
			// 
			// checkBox5
			// 
			this.checkBox5.Location = new System.Drawing.Point(8, 100);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(368, 20);
			this.checkBox5.TabIndex = 4;
			// 
			// checkBox6
			// 
			this.checkBox6.Location = new System.Drawing.Point(8, 120);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(368, 20);
			this.checkBox6.TabIndex = 5;
			// 
			// checkBox7
			// 
			this.checkBox7.Location = new System.Drawing.Point(8, 140);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(368, 20);
			this.checkBox7.TabIndex = 6;
			// 
			// checkBox8
			// 
			this.checkBox8.Location = new System.Drawing.Point(8, 160);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(368, 20);
			this.checkBox8.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 187);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 8;
			this.label1.Text = "Language:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new System.Drawing.Point(96, 184);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 21);
			this.comboBox1.Sorted = true;
			this.comboBox1.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 211);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 10;
			this.label2.Text = "Screen:";
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Location = new System.Drawing.Point(96, 208);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(160, 21);
			this.comboBox2.TabIndex = 11;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.button2,
																					this.button1,
																					this.listBox1});
			this.groupBox2.Location = new System.Drawing.Point(8, 256);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(384, 120);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Components";
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(8, 20);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(272, 95);
			this.listBox1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(288, 20);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Move Up";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(288, 48);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "Move Down";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.button4,
																					this.button3,
																					this.textBox1});
			this.groupBox3.Location = new System.Drawing.Point(8, 384);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(384, 80);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Internet";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 20);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(272, 20);
			this.textBox1.TabIndex = 0;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(288, 18);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(88, 23);
			this.button3.TabIndex = 1;
			this.button3.Text = "Browse...";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(8, 48);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(88, 23);
			this.button4.TabIndex = 2;
			this.button4.Text = "Check Now";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(232, 472);
			this.button5.Name = "button5";
			this.button5.TabIndex = 3;
			this.button5.Text = "OK";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button6.Location = new System.Drawing.Point(317, 472);
			this.button6.Name = "button6";
			this.button6.TabIndex = 4;
			this.button6.Text = "Cancel";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Programs|*.exe|All Files|*.*";
			// 
			// PrefsForm
			// 
			this.AcceptButton = this.button5;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button6;
			this.ClientSize = new System.Drawing.Size(400, 504);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button6,
																		  this.button5,
																		  this.groupBox3,
																		  this.groupBox2,
																		  this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrefsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Program Preferences";
			this.Load += new System.EventHandler(this.PrefsForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void PrefsForm_Load(object sender, System.EventArgs e)
		{
			// Components open the window through InvokePreferences with the prefs only.
			if (currentLanguage == null)
				currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);
			PrefsScreenClass prefsScreen = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.PrefsScreen;
			Text = prefsScreen.Title;
			groupBox1.Text = prefsScreen.Section1;
			groupBox2.Text = prefsScreen.Section2;
			groupBox3.Text = prefsScreen.Section3;
			checkBox1.Text = prefsScreen.Options.Option1;
			checkBox2.Text = prefsScreen.Options.Option2;
			checkBox3.Text = prefsScreen.Options.Option3;
			checkBox4.Text = prefsScreen.Options.Option4;
			checkBox5.Text = prefsScreen.Options.Option5;
			checkBox6.Text = prefsScreen.Options.Option6;
			checkBox7.Text = prefsScreen.Options.Option7;
			checkBox8.Text = prefsScreen.Options.Option8;
			button1.Text = prefsScreen.MoveUp;
			button2.Text = prefsScreen.MoveDown;
			button3.Text = prefsScreen.Browse;
			button4.Text = prefsScreen.CheckNow;
			openFileDialog1.Title = prefsScreen.BrowserFindDialog;
			button5.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.OK;
			button6.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.Cancel;

			checkBox1.Checked = pcPrefs.pnPrefs.bStartWithWindows;
			checkBox2.Checked = pcPrefs.pnPrefs.bStartSuspended;
			checkBox3.Checked = pcPrefs.pnPrefs.bAlwaysOnTop;
			checkBox4.Checked = pcPrefs.pnPrefs.ShowSplash;
			checkBox5.Checked = pcPrefs.pnPrefs.AutoHide;
			checkBox6.Checked = pcPrefs.pnPrefs.DoFading;
			checkBox7.Checked = pcPrefs.pnPrefs.CheckForUpdates;
			checkBox8.Checked = pcPrefs.pnPrefs.ShowSystemButtons;
			textBox1.Text = pcPrefs.pnPrefs.BrowserLocation;
			string[] languageDir = Directory.GetFiles(Application.StartupPath + "\\Language Files", "*.xml");
			for (int i = 0; i < languageDir.Length; i++)
				comboBox1.Items.Add(Path.GetFileNameWithoutExtension(languageDir[i]));
			// A null or empty saved language keeps English. If the saved name has no matching
			// file, nothing is selected, and OK then leaves the language unchanged.
			if (pcPrefs.pnPrefs.Language != null && pcPrefs.pnPrefs.Language != "")
				strLanguage = pcPrefs.pnPrefs.Language;
			comboBox1.SelectedItem = strLanguage;
			// Screens are listed by their index in Screen.AllScreens, starting at 0.
			for (int i = 0; i < Screen.AllScreens.Length; i++)
				comboBox2.Items.Add(i.ToString());
			// A saved index the current screens don't reach, e.g. nScreen 2 with two screens,
			// leaves nothing selected, and OK then keeps the saved value.
			if (pcPrefs.pnPrefs.nScreen < comboBox2.Items.Count)
				comboBox2.SelectedIndex = pcPrefs.pnPrefs.nScreen;

			// The order is changed on a copy, which OK hands back.
			igOrder.ifFeature = (InstalledFeature[])pcPrefs.igGroup.ifFeature.Clone();
			FillComponentList(-1);
		}

		/// <summary>
		/// Rebuilds the whole list from igOrder and then selects nSelected, which is how the
		/// selection follows an item after a move.
		/// </summary>
		private void FillComponentList(int nSelected)
		{
			listBox1.Items.Clear();
			for (int i = 0; i < igOrder.ifFeature.Length; i++)
			{
				// A null entry raises NullReferenceException here and is left out of the list.
				try { listBox1.Items.Add(igOrder.ifFeature[i].strName); }
				catch (NullReferenceException) {}
			}
			listBox1.SelectedIndex = nSelected;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			int nIndex = listBox1.SelectedIndex;
			// Index 0 cannot move up and -1 means nothing is selected, so both are ignored.
			if (nIndex > 0)
			{
				igOrder.MoveFeature(nIndex, nIndex - 1);
				bMoved = true;
				// The selection follows the moved item: moving index 3 up reselects 2.
				FillComponentList(nIndex - 1);
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			int nIndex = listBox1.SelectedIndex;
			// The last row and an empty selection are ignored; with 5 items only indices 0 to 3
			// can move down.
			if (nIndex >= 0 && nIndex < listBox1.Items.Count - 1)
			{
				igOrder.MoveFeature(nIndex, nIndex + 1);
				bMoved = true;
				FillComponentList(nIndex + 1);
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			// Only a confirmed choice replaces the path; the dialog's filter offers programs first
			// and all files second.
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				textBox1.Text = openFileDialog1.FileName;
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			// The balloon appears only when the check returns true and an icon was set; its text
			// is fixed English, not taken from currentLanguage.
			if (Updater.UpdateChecker.CheckForUpdates() && programIcon != null)
				programIcon.ShowBalloon("Update Downloaded", "An update for Codename: Dashboard has been downloaded from the server. The update will be applied the next time you start Codename: Dashboard.", JCMLib.NotifyIconEx.NotifyInfoFlags.Info, 10000);
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			pcPrefs.pnPrefs.bStartWithWindows = checkBox1.Checked;
			pcPrefs.pnPrefs.bStartSuspended = checkBox2.Checked;
			pcPrefs.pnPrefs.bAlwaysOnTop = checkBox3.Checked;
			pcPrefs.pnPrefs.ShowSplash = checkBox4.Checked;
			pcPrefs.pnPrefs.AutoHide = checkBox5.Checked;
			pcPrefs.pnPrefs.DoFading = checkBox6.Checked;
			pcPrefs.pnPrefs.CheckForUpdates = checkBox7.Checked;
			pcPrefs.pnPrefs.ShowSystemButtons = checkBox8.Checked;
			pcPrefs.pnPrefs.BrowserLocation = textBox1.Text;
			// Only a real change marks a restart; picking the current language again, or having
			// none selected, changes nothing.
			if (comboBox1.SelectedItem != null && comboBox1.SelectedItem.ToString() != strLanguage)
			{
				pcPrefs.pnPrefs.Language = comboBox1.SelectedItem.ToString();
				bRestartRequired = true;
			}
			// An empty screen selection keeps the saved index, and so does picking the same index
			// again.
			if (comboBox2.SelectedIndex >= 0 && comboBox2.SelectedIndex != pcPrefs.pnPrefs.nScreen)
			{
				pcPrefs.pnPrefs.nScreen = comboBox2.SelectedIndex;
				bRestartRequired = true;
			}
			// The copy replaces the original even when nothing moved; it then holds the same items
			// in the same order.
			pcPrefs.igGroup.ifFeature = igOrder.ifFeature;
			bComponentsChanged = bMoved;
			drResult = DialogResult.OK;
			// Closing a modal window this way makes ShowDialog return Cancel, so callers must read
			// Result to see OK.
			Close();
		}
	}
}
