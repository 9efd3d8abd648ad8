using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.Themer.Installer
{
	/// <summary>
	/// Installs a theme from the path or http address of its theme.xml (drarivo.exe /installtheme).
	/// The images that theme.xml names are fetched from beside it into Themes\&lt;Name&gt;.
	/// </summary>
	public class InstallForm : System.Windows.Forms.Form
	{
		private string strThemeLoc;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		public InstallForm(string strThemeRemote)
		{
			strThemeLoc = strThemeRemote;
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
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "Installing theme...";
			// 
			// InstallForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 56);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InstallForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard Theme Installer";
			this.Load += new System.EventHandler(this.InstallForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void InstallForm_Load(object sender, System.EventArgs e)
		{
			PrefsClass		pcPrefs = new PrefsClass();
			LanguageClass	lcLang;

			PrefsSerializer.Deserialize(ref pcPrefs);
			lcLang = new LanguageClass(pcPrefs.pnPrefs.Language);

			label1.Text = strThemeLoc;
			MessageBox.Show(InstallTheme(lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes),
				lcLang.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global,
				MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.Close();
		}

		/// <summary>
		/// Fetches theme.xml and its images and returns the message to show. A theme that could not
		/// be fetched completely leaves no folder behind.
		/// </summary>
		private string InstallTheme(MessageBoxClass mbMessages)
		{
			if (strThemeLoc == null || strThemeLoc.Trim() == "")
				return mbMessages.NoThemeSpecified;

			// Local paths and http addresses both go through WebClient; the images lie beside theme.xml.
			WebClient wcClient = new WebClient();
			string strBase = strThemeLoc.Substring(0, Math.Max(strThemeLoc.LastIndexOf('/'),
				strThemeLoc.LastIndexOf('\\')) + 1);
			ThemePrefs_V2 tpTheme = new ThemePrefs_V2();
			try
			{
				wcClient.DownloadFile(strThemeLoc, Path.GetTempPath() + "temptheme.xml");
				ThemeSerializer_V2.Deserialize(ref tpTheme, Path.GetTempPath() + "temptheme.xml");
			}
			catch (Exception)
			{
				return mbMessages.ThemeDownloadError;
			}

			string strThemeDir = Application.StartupPath + "\\Themes\\" + tpTheme.strThemeName;
			if (Directory.Exists(strThemeDir))
				return mbMessages.ThemeAlreadyInstalled;

			Directory.CreateDirectory(strThemeDir);
			try
			{
				File.Copy(Path.GetTempPath() + "temptheme.xml", strThemeDir + "\\theme.xml");
				foreach (string strImage in new string[] {tpTheme.strBackground, tpTheme.strComBg,
					tpTheme.strComTitle, tpTheme.strButtons, tpTheme.strSysButtons, tpTheme.strSystemFolder,
					tpTheme.strSystemFolderDark, tpTheme.strBackgroundImage})
				{
					if (strImage != null)
						wcClient.DownloadFile(strBase + strImage, strThemeDir + "\\" + strImage);
				}
			}
			catch (Exception)
			{
				Directory.Delete(strThemeDir, true);
				return mbMessages.ThemeDownloadError;
			}
			return mbMessages.ThemeInstalled;
		}
	}
}
