/*
 * Runs a side bar window that docks to a screen edge and hosts plug-in components. Each component
 * is created by reflection from the assembly and class named in a feature file listed in the saved
 * preferences. The shared pcPrefs object is read from and written to disk often, and most methods
 * treat slot i of tpObject as feature i in pcPrefs.igGroup.ifFeature, so one index serves as slot,
 * Tag and feature number. Load reads the theme, creates and stacks the components, then builds the
 * menus and system buttons. Numbered window messages, the tray icon, menus and timers then drive
 * reloading, adding, removing, theming, hiding and exiting.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Translation;
using QuaviLor.Dashboard.Themer;
namespace QuaviLor.Dashboard
{
	public class MainForm : AppBars.AppBar, IMainForm, IMainForm2
	{
		#region Variables

		#region Constants

		/// <summary>
		/// Token and shutdown values used by DoExitWin. The EWX values are bit flags for
		/// ExitWindowsEx, and EWX_LOGOFF is zero, so logging off sets no bit at all.
		/// </summary>
		internal const int SE_PRIVILEGE_ENABLED = 0x00000002;
		internal const int TOKEN_QUERY = 0x00000008;
		internal const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
		internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
		internal const int EWX_LOGOFF = 0x00000000;
		internal const int EWX_SHUTDOWN = 0x00000001;
		internal const int EWX_REBOOT = 0x00000002;
		internal const int EWX_FORCE = 0x00000004;
		internal const int EWX_POWEROFF = 0x00000008;
		internal const int EWX_FORCEIFHUNG = 0x00000010;

		#endregion

		/// <summary>
		/// Theme bitmaps cached by ReadTheme for MainForm_Paint: the first is tiled down the whole
		/// form and the second is drawn once near the bottom.
		/// </summary>
		Bitmap v2bmpMainBackground;
		Bitmap v2bmpBackgroundImage;
		LanguageClass currentLanguage;
		/// <summary>
		/// A two-pixel-wide strip that timer3 places along the screen edge once the bar has slid
		/// off, shown modally until timer4 closes it.
		/// </summary>
		private ReVisWnd hoverWindow = new ReVisWnd();
		/// <summary>
		/// These are the shutdown, restart, suspend-or-hibernate and log-off buttons, with toolTips
		/// holding the matching tips. Each box's Tag is its index, which SystemButtonClick switches
		/// on.
		/// </summary>
		PictureBox [] SystemImages = new PictureBox[4];
		ToolTip[] toolTips = new ToolTip[4];
		ThemeClass thisTheme;

		/// <summary>
		/// Counts ComponentPrefs calls; after five, a garbage collection runs and the count resets.
		/// </summary>
		private int nComponentActions = 0;
		private int nNextComponent = 0;
		/// <summary>
		/// Gate checked by timer1_Tick before auto-hiding. It is set false while modal dialogs are
		/// open, and most of them set it back when they close. ResumeAutoHide and window message
		/// 1030 also set it true.
		/// </summary>
		private bool bAllowAutoHide = true;
		private bool bDoFirstRun = false;
		/// <summary>
		/// Stays false until MainForm_Load has placed and docked the form, so MainForm_Resize
		/// leaves the components alone before they exist.
		/// </summary>
		private bool bCanResize = false;
		/// <summary>
		/// True only from the end of the slide-out in timer3 until the end of the slide-in in
		/// timer4. The tray click reads it to choose between hiding and showing.
		/// </summary>
		private bool bHidden = false;
		private PrefsClass pcPrefs = new PrefsClass();

		/// <summary>
		/// Component instances, one slot per feature in the prefs. A slot is null when its
		/// component failed to load, and the loops over it skip those slots or catch the resulting
		/// exceptions.
		/// </summary>
		private object[] tpObject;

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItem1;
		private JCMLib.NotifyIconEx notifyIconEx1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.Timer timer3;
		private System.Windows.Forms.Timer timer4;
		private System.Windows.Forms.Timer timer5;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.ComponentModel.IContainer components;

		[DllImportAttribute("user32.dll", EntryPoint="SendMessage")] 
		private static extern int SendMessage(int _WindowHandler, int _WM_USER, int _data, int _id);

		[DllImport("dbmanage.dll")]
		private static extern void DoManage(IntPtr Handle);

		/// <summary>
		/// Returns a pseudo-handle for this process, which DoExitWin passes to OpenProcessToken.
		/// </summary>
		[DllImport("kernel32.dll", ExactSpelling = true)]
		internal static extern IntPtr GetCurrentProcess();
		/// <summary>
		/// Open an access token associated with a process.
		/// </summary>
		/// <param name="h">Handle to a process.</param>
		/// <param name="acc">Desired access</param>
		/// <param name="phtok">Pointer to the access token.</param>
		/// <returns>true if operation is successful, false if the operation failes.</returns>
		/// <remarks>
		/// DLL:Advapi32.dll<br/>
		/// Unmanged API: OpenProcessToken<br/>
		/// </remarks>
		[DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool OpenProcessToken (IntPtr h, int acc, ref IntPtr phtok);

		/// <summary>
		/// This function retrieves the locally unique identifier (LUID) used on a specified system to locally represent the specified privilege name.
		/// </summary>
		/// <param name="host">A pointer to a null-terminated string that specifies the name of the system on which the privilege name is retrieved. 
		/// If NULL, the system name is the local computer.</param>
		/// <param name="name">A pointer to a null-terminated string that specifies the name of the privilege, as defined in the Winnt.h header file. 
		/// For example, this parameter could specify the constant, SE_SECURITY_NAME, or its corresponding string, "SeSecurityPrivilege".</param>
		/// <param name="pluid">A pointer to a variable that receives the LUID by which the privilege is known on the system specified by the lpSystemName parameter.</param>
		/// <returns>
		/// If the function succeeds, the function returns true. <br />
		/// If the function fails, it returns false. To get extended error information, call GetLastError.
		/// </returns>
		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern bool LookupPrivilegeValue (string host, string name, ref long pluid);

		/// <summary>
		/// This function enables or disables privileges in a specified access token. Enabling or disabling privileges in an access token requires TOKEN_ADJUST_PRIVILEGES access.
		/// </summary>
		/// <param name="htok">Handle to the access token that contains the privileges to be modified</param>
		/// <param name="disall">Specifies whether the function disables all of the token's privileges. If this value is TRUE, the function disables all privileges 
		/// and ignores the NewState parameter. If it is FALSE, the function modifies privileges based on the information pointed to by the NewState parameter.</param>
		/// <param name="newst">Pointer to a TOKEN_PRIVILEGES structure that specifies an array of privileges and their attributes. </param>
		/// <param name="len">Specifies the size, in bytes, of the buffer pointed to by the PreviousState parameter. This parameter can be zero if PreviousState is NULL. </param>
		/// <param name="prev">Pointer to a buffer that the function fills with a TOKEN_PRIVILEGES structure that contains the previous state of any privileges that the function modifies. </param>
		/// <param name="relen">Pointer to a variable that receives the required size, in bytes, of the buffer pointed to by PreviousState. This parameter can be NULL if PreviousState is NULL. </param>
		/// <returns>
		/// If the function succeeds, it returns true or false. 
		/// Use the Marhsal.GetLastWin32Error method to retrieve any errors pertaining to this function. 
		/// To determine whether the function adjusted all of the specified privileges, 
		/// check this return value This function can succeed even if privileges are not adjusted. 
		/// At least one privilege must be enabled (SE_PRIVILEGE_ENABLED) for the function to return true.  
		/// </returns>
		[DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool AdjustTokenPrivileges (IntPtr htok, bool disall,
			ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);
		
		/// <summary>
		/// The second argument is the shutdown reason; DoExitWin passes zero.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool ExitWindowsEx (int flg, int rea);

		/// <summary>
		/// Hibernate true hibernates and false suspends. SystemButtonClick calls it only after the
		/// matching IsPwr check returns true.
		/// </summary>
		[DllImportAttribute("powrprof.dll", EntryPoint = "SetSuspendState")]
		public static extern bool SetSuspendState(bool Hibernate, bool ForceCritical, bool DisableWakeEvent);
		
		[DllImportAttribute("powrprof.dll", EntryPoint = "IsPwrHibernateAllowed")]
		public static extern bool IsPwrHibernateAllowed();

		[DllImportAttribute("powrprof.dll", EntryPoint = "IsPwrSuspendAllowed")]
		public static extern bool IsPwrSuspendAllowed();

		/// <summary>
		/// Enables the shutdown privilege in this process's token, then asks Windows to end the
		/// session with flg. SystemButtonClick passes EWX_SHUTDOWN, EWX_REBOOT or EWX_LOGOFF.
		/// ExitWindowsEx needs that privilege for shutdown and reboot, so the token adjustment has
		/// to come first.
		/// </summary>
		private void DoExitWin (int flg)
		{
			TokPriv1Luid tp;
			IntPtr hproc = GetCurrentProcess();
			IntPtr htok = IntPtr.Zero;
			OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
			// A single privilege entry marked enabled. Its LUID starts at zero and
			// LookupPrivilegeValue fills it for SeShutdownPrivilege on the local machine, since
			// the host is null.
			tp.Count = 1;
			tp.Luid = 0;
			tp.Attr = SE_PRIVILEGE_ENABLED;
			LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
			// False means adjust rather than disable all privileges. The zero length and null
			// pointers ask for no record of the previous state.
			AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
			ExitWindowsEx(flg, 0);
		}

		/// <summary>
		/// Mirrors TOKEN_PRIVILEGES with one entry: a 4-byte count, an 8-byte LUID and 4-byte
		/// attributes at offsets 0, 4 and 12, 16 bytes in all. Pack = 1 keeps the LUID right after
		/// the count with no padding.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct TokPriv1Luid
		{
			public int Count;
			public long Luid;
			public int Attr;
		}

		#endregion

		/// <summary>
		/// Tells callers whether the form has finished its first layout; MainForm_Load sets it true
		/// just before the first resize.
		/// </summary>
		public bool CanResize { get { return bCanResize; } }

		#region Window Messages
		/// <summary>
		/// Dispatches numbered messages sent to this window. 1024 reloads all components, 1026 adds
		/// the last listed feature and 1027 exits. 1028 calls ChangeTheme and 1029 calls
		/// SwitchTheme. 1030 re-enables auto-hide and 1031 exits and restarts. Every message,
		/// handled or not, still goes to the base AppBar procedure afterwards.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if(m.Msg == 1024)
				InitializeComponents(false);
			else if(m.Msg == 1026)
				AddNewAndRetag();
			else if(m.Msg == 1027)
				ApplicationExit();
			else if(m.Msg == 1028)
				ChangeTheme();
			else if(m.Msg == 1029)
				SwitchTheme();
			else if(m.Msg == 1030)
				bAllowAutoHide = true;
			else if(m.Msg == 1031)
				ExitAndRestart();
			base.WndProc (ref m);
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Reads the prefs before the designer setup so that, when a screen other than zero is
		/// chosen, the base DoDock flag is already false. FirstRun is kept for MainForm_Load.
		/// </summary>
		public MainForm(bool FirstRun)
		{
			PrefsSerializer.Deserialize(ref pcPrefs);
			if (pcPrefs.pnPrefs.nScreen != 0)
				base.DoDock = false;
			bDoFirstRun = FirstRun;
			InitializeComponent();
		}

		#endregion

		#region Initializations

		/// <summary>
		/// Sets the bar up in a fixed order: prefs and language, theme, default components on first
		/// run, the unclean-exit check, component creation, placement and docking, then menus and
		/// system buttons. The theme has to be read before components are created, because
		/// InitializeComponents gives each one thisTheme's font colour.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			PrefsSerializer.Deserialize(ref pcPrefs);
			TopMost = pcPrefs.pnPrefs.bAlwaysOnTop;
			// An empty language name falls back to English.
			if (pcPrefs.pnPrefs.Language == "")
				currentLanguage = new LanguageClass("English");
			else
				currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);
			if (pcPrefs.pnPrefs.bStartSuspended)
				menuItem1.Text = "Resume All Components";
			// Has to run before InitializeComponents, which reads thisTheme for every component it
			// creates.
			ReadTheme();
			// On first run the five default components are written into pcPrefs before component
			// creation, so they load during this same start-up.
			if(bDoFirstRun)
			{
				Installer.DashInstallPre.InstallClock(ref pcPrefs);
				Installer.DashInstallPre.InstallQuicklaunch(ref pcPrefs);
				Installer.DashInstallPre.InstallSlide(ref pcPrefs);
				Installer.DashInstallPre.InstallEmailChecker(ref pcPrefs);
				Installer.DashInstallPre.InstallTC(ref pcPrefs);
			}
			bool bLoadSuspended = false;
			// A nonzero saved handle means an earlier start set it and MainForm_Closing, which
			// resets it to zero, has not run since. The dialog then offers a normal start (0), a
			// suspended start (1) or quitting (2). The first two record this window's handle so
			// the next start checks again.
			if (pcPrefs.nHandle!=0)
			{
				ErrorLastRunForm elf = new ErrorLastRunForm();
				elf.ShowDialog(this);
				switch (elf.StartupType)
				{
					case 0:
						pcPrefs.nHandle = this.Handle.ToInt32();
						PrefsSerializer.Serialize(ref pcPrefs);
						InitializeComponents(false);
						break;
					case 1:
						pcPrefs.nHandle = this.Handle.ToInt32();
						PrefsSerializer.Serialize(ref pcPrefs);
						InitializeComponents(true);
						menuItem1.Text="Resume All Components";
						bLoadSuspended = true;
						break;
					case 2:
						Application.Exit();
						return;
				}
			}
			else
			{
				pcPrefs.nHandle = this.Handle.ToInt32();
				PrefsSerializer.Serialize(ref pcPrefs);
				InitializeComponents(false);
			}
			// The bar starts just left of the working area, 156 px wide and as tall as the working
			// area, before DockForm moves it. With nScreen nonzero it is docked and then undocked
			// at once, so it is registered and then unregistered as an app bar.
			Top = 0; 
			Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left - 156;
			Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top;
			Width = 156;
			if (pcPrefs.pnPrefs.nScreen == 0)
				DockForm();
			else
			{
				DockForm();
				UnDockForm();
			}
			// Only from here on may MainForm_Resize touch the components; the direct call sizes
			// them to the docked width.
			bCanResize = true;
			MainForm_Resize(null, null);
			if(bDoFirstRun)	
			{
				notifyIconEx1.ShowBalloon("Click here to hide", "Click the icon in the system tray to undock and hide Codename: Dashboard. Click it again to re-show. All components will be suspended while the Dashboard is hidden.",JCMLib.NotifyIconEx.NotifyInfoFlags.Info,5000);
				SendToBack();
			}
			// Builds the Remove Component submenu from the feature list as InitializeComponents
			// left it in pcPrefs.
			InitializeSubMenus();
			menuItem11.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.AddComponent;
			menuItem12.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.RemoveComponent;
			menuItem14.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.ChangeTheme;
			menuItem16.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.SwitchSide;
			menuItem17.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.Preferences;
			menuItem18.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.About;
			menuItem20.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.Exit;
			// The menu text doubles as the suspend state: menuItem1_Click compares it with the
			// localized Suspend text to decide which way to toggle.
			if (pcPrefs.pnPrefs.bStartSuspended || bLoadSuspended)
				menuItem1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.ResumeComponent;
			else
				menuItem1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.SuspendComponent;

			int j;
			// Each button is 16 px square and sits 23 px above the form bottom. Its Tag is its
			// index, which SystemButtonClick uses to pick the action.
			for(j = 0; j < 4; j++)
			{
				SystemImages[j] = new PictureBox();
				SystemImages[j].Top = this.Height - 23;
				SystemImages[j].Height = 16;
				SystemImages[j].Width = 16;
				SystemImages[j].Tag = j;
				SystemImages[j].Parent = this;
				SystemImages[j].Cursor = System.Windows.Forms.Cursors.Hand;
				SystemImages[j].Click += new EventHandler(SystemButtonClick);
				toolTips[j] = new ToolTip();
				toolTips[j].ShowAlways = true;
				if(pcPrefs.pnPrefs.ShowSystemButtons) { SystemImages[j].Show(); }
				else { SystemImages[j].Hide(); }
			}
			// Fixed x positions in px. The order matches the Tag cases in SystemButtonClick: 0
			// shutdown, 1 restart, 2 standby, 3 log off.
			SystemImages[0].Left = 8;
			SystemImages[1].Left = 57;
			SystemImages[2].Left = 85;
			SystemImages[3].Left = 110;
			
			SystemImages[0].Image = thisTheme.V2SystemButtonShutdown;
			SystemImages[1].Image = thisTheme.V2SystemButtonRestart;
			SystemImages[2].Image = thisTheme.V2SystemHibernate;
			SystemImages[3].Image = thisTheme.V2SystemLogoff;
			toolTips[0].SetToolTip(SystemImages[0], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Shutdown);
			toolTips[1].SetToolTip(SystemImages[1], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Restart);
			toolTips[2].SetToolTip(SystemImages[2], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Standby);
			toolTips[3].SetToolTip(SystemImages[3], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Logoff);
			GC.Collect();
			this.button1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.MenuButton;
			}

		/// <summary>
		/// The item's Tag is the feature index set in InitializeSubMenus, and so also the
		/// component's slot.
		/// </summary>
		private void ComponentMenuItemClick(object sender, System.EventArgs e)
		{
			RemoveComponent(((STMenuItem)sender).Tag);
		}

		/// <summary>
		/// Stores the theme name carried in the item's Tag and saves the prefs, so the new instance
		/// reads that theme. It then asks this instance to exit and starts dashboard.exe from the
		/// start-up folder.
		/// </summary>
		private void ThemeMenuItemClick(object sender, System.EventArgs e)
		{
			pcPrefs.pnPrefs.strCurrentTheme = ((STMenuItem)(sender)).Tag.ToString();
			PrefsSerializer.Serialize(ref pcPrefs);
			Application.Exit();
			Process.Start((Application.StartupPath+"\\dashboard.exe").Replace('\\', Path.DirectorySeparatorChar));
		}

		private void ShowAllThemesClick(object sender, System.EventArgs e)
		{
			this.ChangeTheme();
		}

		private void InstallThemesClick(object sender, System.EventArgs e)
		{
		}

		#endregion
		
		#region Helper Methods

		/// <summary>
		/// Sets up one freshly created component, the one AddNewAndRetag appends, after
		/// ReTagComponents has given it a Tag and top. An open component takes its saved height and
		/// records it as LastHeight. A closed one is drawn 17 px tall and keeps the saved height as
		/// LastHeight, so opening it later restores that height. Exceptions from InitializeControl
		/// are swallowed so the component still shows. The prefs are then saved and the slots below
		/// restacked.
		/// </summary>
		private void InitializeSingleComponent(object objComponent, Feature currentFeature, int nIndex)
		{
			IComponentInterface cci = new IComponentInterface(objComponent);
			if (currentFeature.strPrefsLocation != null)
				cci.HasPrefs = true;
			cci.Closed = pcPrefs.igGroup.ifFeature[nIndex].bClosed;
			cci.Left = 0;
			cci.ComponentTitle = pcPrefs.igGroup.ifFeature[nIndex].strTitle;
			cci.CreateComponentMenu();
			cci.ComponentFont = new Font("Verdana", 7.5F, FontStyle.Bold);
			cci.BrowserLocation = pcPrefs.pnPrefs.BrowserLocation;
			cci.ScreenSide = pcPrefs.pnPrefs.strSide;
			cci.CurrentLanguage = currentLanguage;
			cci.Parent = this;
			GiveComponentTheme(nIndex);
			try
			{
				if (pcPrefs.igGroup.ifFeature[nIndex].bClosed == false)
				{
					cci.Height = pcPrefs.igGroup.ifFeature[nIndex].Height;
					cci.InitializeControl();
					cci.LastHeight = cci.Height;
					pcPrefs.igGroup.ifFeature[nIndex].Height = cci.Height;
				}
				else
				{
					cci.Height = 17;
					cci.InitializeControl();
					cci.LastHeight = pcPrefs.igGroup.ifFeature[nIndex].Height;
				}
			} 
			catch (Exception) {}
			cci.Show();
			PrefsSerializer.Serialize(ref pcPrefs);
			ComponentResize(nIndex);
		}

		/// <summary>
		/// Loads every feature listed in the prefs by reflection and stacks them downward from y =
		/// 17, below the 16 px options button. A feature that fails to load leaves its slot in
		/// tpObject empty, so a component's slot, Tag and feature index stay one number.
		/// </summary>
		private void InitializeComponents(bool bSuspendOnInit)
		{
			// Load failures are collected here and shown together after the loop, rather than
			// stopping it.
			ArrayList alErrorList = new ArrayList(0);
			// One wrapper is reused for every component by changing its CastedObject.
			IComponentInterface cci = new IComponentInterface(null);
			// A constant true, compared against the two suspend settings further down.
			bool bStartSuspended = true;
			// The first component's top, just under the 16 px options button.
			int nTop = 17;
			int i =0;
			// If the prefs file is missing, CreatePrefsFileOnly is called and loading goes on with
			// pcPrefs as it already was.
			try { PrefsSerializer.Deserialize(ref pcPrefs); }
			catch (FileNotFoundException) 
			{
				Installer.FirstRun.CreatePrefsFileOnly();
			}
			// A later run (after Preferences or message 1024) makes every component anew, so the
			// old ones leave the form first.
			if (tpObject != null)
				for (i = 0; i < tpObject.Length; i++)
					if (tpObject[i] != null) new IComponentInterface(tpObject[i]).Dispose();

			// A null group or feature list leaves tpObject empty and creates no components.
			try { tpObject = new object[pcPrefs.igGroup.ifFeature.Length]; }
			catch (NullReferenceException) 
			{
				tpObject = new object[0];
				return; 
			}

			Feature currentFeature = new Feature();
			for(int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
			{
				// The feature file supplies the assembly path, class name and prefs location. If
				// the file is missing, the error names the component Unknown and the slot stays
				// null.
				try { FeatureSerializer.Deserialize(ref currentFeature, pcPrefs.igGroup.ifFeature[j].strFile);	}
				catch(FileNotFoundException fnfe)
				{
					ComponentCreateError cce = new ComponentCreateError();
					cce.ComponentName = "Unknown";
					cce.ComponentClass = "Unknown";
					cce.ErrorMessage = "System.IO.FileNotFoundException";
					cce.InnerException = fnfe.ToString();
					cce.ComponentNumber = j;
					cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.FileNotFound;
					alErrorList.Add(cce);
					continue;
				}
				// An unknown class name makes GetType return null, and
				// Activator.CreateInstance(null) then throws the ArgumentNullException caught
				// below. Only these four exception types are caught here; any other leaves this
				// method.
				try
				{
					Assembly assComponentDLL = Assembly.LoadFrom(currentFeature.strAssemblyLocation);
					Type typeComponent = assComponentDLL.GetType(currentFeature.strClassName);
					tpObject[j] = Activator.CreateInstance(typeComponent);
				}
				catch(ArgumentNullException ane)
				{
					ComponentCreateError cce = new ComponentCreateError();
					cce.ComponentName = currentFeature.strName;
					cce.ComponentClass = currentFeature.strClassName;
					cce.ErrorMessage = "System.ArgumentNullException";
					cce.InnerException = ane.ToString();
					cce.ComponentNumber = j;
					cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.ArgumentNullException;
					alErrorList.Add(cce);
					continue;
				}
				catch(FileLoadException flxe)
				{
					ComponentCreateError cce = new ComponentCreateError();
					cce.ComponentName = currentFeature.strName;
					cce.ComponentClass = currentFeature.strClassName;
					cce.ErrorMessage = "System.IO.FileLoadException";
					cce.InnerException = flxe.ToString();
					cce.ComponentNumber = j;
					cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.FileLoadException;
					alErrorList.Add(cce);
					continue;
				}
				catch(FileNotFoundException fnfe)
				{
					ComponentCreateError cce = new ComponentCreateError();
					cce.ComponentName = currentFeature.strName;
					cce.ComponentClass = currentFeature.strClassName;
					cce.ErrorMessage = "System.IO.FileNotFoundException";
					cce.InnerException = fnfe.ToString();
					cce.ComponentNumber = j;
					cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.FileNotFoundException;
					alErrorList.Add(cce);
					continue;
				}
				catch(BadImageFormatException bife)
				{
					ComponentCreateError cce = new ComponentCreateError();
					cce.ComponentName = currentFeature.strName;
					cce.ComponentClass = currentFeature.strClassName;
					cce.ErrorMessage = "System.BadImageFormatException";
					cce.InnerException = bife.ToString();
					cce.ComponentNumber = j;
					cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.BadImageFormatException;
					alErrorList.Add(cce);
					continue;
				}
				// Each component that loaded gets its slot index as Tag and is placed at the
				// running top, nTop.
				cci.CastedObject = tpObject[j];
				cci.Tag = j;
				if (currentFeature.strPrefsLocation != null)
					cci.HasPrefs = true;
				cci.Top = nTop;
				cci.Closed = pcPrefs.igGroup.ifFeature[j].bClosed;
				cci.Left = 0;
				cci.Width = 156;
				cci.ComponentTitle = pcPrefs.igGroup.ifFeature[j].strTitle;
				cci.CreateComponentMenu();
				cci.ComponentFont = new Font("Verdana", 7.5F, FontStyle.Bold);
				cci.ComponentTextColor = thisTheme.V2FontColor;
				cci.BrowserLocation = pcPrefs.pnPrefs.BrowserLocation;
				cci.ScreenSide = pcPrefs.pnPrefs.strSide;
				cci.CurrentLanguage = currentLanguage;
				cci.Parent = this;
				GiveComponentTheme(j);
				// Suspends the component when the prefs ask to start suspended or the caller
				// passed bSuspendOnInit. For example, choosing a suspended start in the last-run
				// dialog passes true and suspends every component even when the pref is false.
				if (pcPrefs.pnPrefs.bStartSuspended == bStartSuspended ||
					bSuspendOnInit == bStartSuspended)
				{
					menuItem1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.ResumeComponent;
					cci.SuspendComponent();
				}
				// A closed component starts 17 px tall and an open one takes its saved height.
				// Errors from InitializeControl are swallowed so that one failing component does
				// not stop the rest.
				try
				{
					if (pcPrefs.igGroup.ifFeature[j].bClosed == false)
					{
						cci.Height = pcPrefs.igGroup.ifFeature[j].Height;
						cci.InitializeControl();
					}
					else
					{
						cci.Height = 17;
						cci.InitializeControl();
					}
				} 
				catch (Exception) {}
				// Features that failed never reach this line, so they take no vertical space.
				// Example: heights 120 and 17 put the third component at 17 + 120 + 17 = 154.
				nTop += cci.Height;
				cci.Show();
				cci.Invalidate();
				this.nNextComponent++;
			}
			// Restacks from each slot downward and records each height in the prefs. A
			// NullReferenceException for one index is passed over, and an index past the prefs'
			// feature list ends the loop.
			for (i = 0; i < this.tpObject.Length; i++) {
				try { this.ComponentResize(i); }
				catch (NullReferenceException) { }
				catch (IndexOutOfRangeException) { break; }
			}
			// Swaps saved titles for localized ones, then saves the prefs, including the heights
			// recorded above.
			InternationalizeComponents();
			PrefsSerializer.Serialize(ref pcPrefs);
			// The error list is shown without blocking, after every component that loaded is
			// already up.
			if (alErrorList.Count > 0)
			{
				QuaviLor.Dashboard.InitializeErrorForm newElf = new InitializeErrorForm();
				newElf.ErrorList = alErrorList;
				newElf.Show();
			}
		}

		/// <summary>
		/// Matches each live component's full type name against the listed types and, on a match,
		/// sets its title from the current language. A NullReferenceException anywhere, such as one
		/// from a null tpObject, silently ends the whole pass.
		/// </summary>
		private void InternationalizeComponents()
		{
			try
			{
				IComponentInterface cci = new IComponentInterface(null);
				for (int j = 0; j < this.tpObject.Length; j++)
				{
					if (this.tpObject[j] == null) continue;
					cci.CastedObject = this.tpObject[j];
					// Titles are matched by the exact full type name. Types not listed keep the
					// title from the prefs.
					switch (this.tpObject[j].GetType().FullName)
					{
						case "QuaviLor.Dashboard.WeatherNetwork.WeatherControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.WeatherNetwork;
							break;
						case "QuaviLor.Dashboard.EmailChecker.EmailCheckerControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.stemlchk; 
							break;
						case "QuaviLor.Dashboard.OutlookMail.OutlookMailControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.OutlookMail;          
							break;
						case "QuaviLor.Dashboard.OutlookTasks.OutlookTaskControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.OutlookTasks;   
							break;
						case "QuaviLor.Dashboard.FolderWatcher.FolderWatcherControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.FolderWatcher;    
							break;
						case "QuaviLor.Dashboard.TaskManager.TaskControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.TaskManager;         
							break;
						case "QuaviLor.Dashboard.Notepad.NotepadControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Notepad;          
							break;
						case "QuaviLor.Dashboard.Slideshow.SlideshowControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Slideshow;    
							break;
						case "QuaviLor.Dashboard.Clipboard.ClipboardControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Clipboard;       
							break;
						case "QuaviLor.Dashboard.QuickLaunch.QuickLaunchControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Quicklaunch;        
							break;
						case "QuaviLor.Dashboard.MSIELinks.MSIELinksControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.MSIELinks;            
							break;
						case "QuaviLor.Dashboard.Netmeeting.NetmeetingControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Netmeeting;          
							break;
						case "QuaviLor.Dashboard.TVTuner.TVTunerControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.TVTuner;               
							break;
						case "QuaviLor.Dashobard.OSSwitcher.OSSwitcherControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.OSSwitcher;          
							break;
						case "QuaviLor.Dashboard.Calculator.CalculatorControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Calculator;           
							break;
						case "QuaviLor.Dashboard.NewsAggregator.NewsAggregatorControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.NewsAggregator;     
							break;
						case "QuaviLor.Dashboard.NoteManager.NoteManagerControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.NoteManager;             
							break;
						case "QuaviLor.Dashboard.Taskbar.TaskbarControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Taskbar;             
							break;
						case "QuaviLor.Dashboard.CommandLine.CommandLineControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.CommandLine;             
							break;
						case "QuaviLor.Dashboard.DriveWatcher.DriveWatcherControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.DriveWatcher;             
							break;
						case "QuaviLor.Dashboard.Collector.CollectorControl":
							cci.ComponentTitle = currentLanguage.CurrentLanguage.ProgramItems.Program.ComponentNames.Collector;             
							break;
						default:
						break;
					}
					
				}
			} 
			catch (NullReferenceException) {} 
		}

		/// <summary>
		/// Rebuilds the Remove Component submenu on each call. The item at index 1 is removed: the
		/// designer's placeholder the first time, the previous rebuild after that. A new item with
		/// one entry per feature is inserted in its place.
		/// </summary>
		private void InitializeSubMenus()
		{
			contextMenu2.MenuItems.RemoveAt(1);
			MenuItem mniRemoveComponent = new MenuItem();
			mniRemoveComponent.Text                       = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.RemoveComponent;
			// here we'll inject the rest of the components into the Remove Component option list
			try
			{
				// Walking backward and inserting each entry at position 0 leaves the entries in
				// feature order. Features A, B, C go in as C, then B before it, then A, giving A,
				// B, C. Each entry's Tag is its feature index, which ComponentMenuItemClick passes
				// to RemoveComponent.
				for (int x = pcPrefs.igGroup.ifFeature.Length - 1; x >= 0; x--)
				{
					try
					{
						STMenuItem mniRemoveItem = new STMenuItem();
						mniRemoveItem.Text = pcPrefs.igGroup.ifFeature[x].strName;
						mniRemoveItem.Tag = x;
						mniRemoveItem.Click += new System.EventHandler(ComponentMenuItemClick);
						mniRemoveComponent.MenuItems.Add(0, mniRemoveItem);
					}
					catch (NullReferenceException) {}
					catch (IndexOutOfRangeException) { break; }
				}
			}
			catch (NullReferenceException) {}

			contextMenu2.MenuItems.Add(1, mniRemoveComponent);
		}

		/// <summary>
		/// Reorders tpObject to follow the feature order in the prefs, matching by class name. Two
		/// features with the same class add that object twice, and a feature that matches no
		/// object keeps an empty slot.
		/// </summary>
		private void ShuffleComponents()
		{
			// The list rebuilt in the new prefs order, copied back into tpObject slot by slot.
			ArrayList alTemp = new ArrayList();
			Feature curFeature = new Feature();
			// Re-reads the prefs so the order just saved by the Preferences form is the one
			// followed.
			PrefsSerializer.Deserialize(ref pcPrefs);
			for (int i = 0; i < pcPrefs.igGroup.ifFeature.Length; i++)
			{
				// A missing feature file still takes a null slot, so the components after it keep
				// their indexes.
				try { FeatureSerializer.Deserialize(ref curFeature, pcPrefs.igGroup.ifFeature[i].strFile); }
				catch (IndexOutOfRangeException) { continue; }
				catch (FileNotFoundException) { alTemp.Add(null); continue; }
				// The count before the scan shows whether any object matched. If the count did not
				// grow, a null is added for this feature.
				int nFound = alTemp.Count;
				for (int j=0;j < tpObject.Length; j++)
				{
					try
					{
						if (tpObject[j].GetType().FullName == curFeature.strClassName)
							alTemp.Add(tpObject[j]);
					}
					catch (NullReferenceException) {}
					catch (IndexOutOfRangeException) {}
				}
				if (alTemp.Count == nFound)
					alTemp.Add(null);
			}
			
			// Written over tpObject from index 0. ReTagComponents then gives each live object the
			// Tag and top of its new slot.
			for (int i = 0; i < alTemp.Count; i++)
				tpObject[i] = alTemp[i];
			ReTagComponents();

		}

	
		/// <summary>
		/// Restacks the live components from y = 17 in array order and gives each the Tag of its
		/// slot, skipping null slots.
		/// </summary>
		private void ReTagComponents()
		{
			// The prefs are saved first, then each live component is stacked from y = 17 and
			// tagged with its slot. Example: heights 100 and 60 in slots 0 and 2, with slot 1
			// null, give tops 17 and 117 and Tags 0 and 2. The submenu is rebuilt so its entries
			// match.
			int nNextTop = 17;
			PrefsSerializer.Serialize(ref pcPrefs);
			IComponentInterface cci = new IComponentInterface(null);
			
			for (int i = 0; i < tpObject.Length; i++)
			{
				if (tpObject[i] != null)
				{
					cci.CastedObject = tpObject[i];
					cci.Tag = i;
					cci.Top = nNextTop;
					nNextTop += cci.Height;
				}
			}
			InitializeSubMenus();
			GC.Collect();
			MainForm_Paint(null, null);
		}

		#endregion

		#region Form "Overridden" Methods
		
		/// <summary>
		/// Auto-hide is held off while the Update Centre dialog is open.
		/// </summary>
		public void AddComponent()
		{
			bAllowAutoHide = false;
			Installer.UpdateCentreForm ucfForm = new Installer.UpdateCentreForm();
			// The form closes (and so disposes) itself in its constructor when the list could
			// not be had.
			if (!ucfForm.IsDisposed) ucfForm.ShowDialog();
			bAllowAutoHide = true;
		}

		/// <summary>
		/// Loads the last feature in the prefs as a new component, appends it to tpObject,
		/// restacks, and then initializes only that component; the existing components are not
		/// recreated. A load error leaves a null slot at the end and is shown in a modal dialog,
		/// after which the method returns before any restacking.
		/// </summary>
		public void AddNewAndRetag()
		{
			PrefsSerializer.Deserialize(ref pcPrefs);
			object tmpObject = null;
			Assembly assComponentDLL;
			Type typeComponent;
			Feature currentFeature = new Feature();
			ArrayList alNew = new ArrayList();
			ArrayList alErrors = new ArrayList();
			for (int i = 0; i < tpObject.Length; i++)
				alNew.Add(tpObject[i]);
			// The newest feature is taken to be the last entry in the re-read prefs.
			FeatureSerializer.Deserialize(ref currentFeature, pcPrefs.igGroup.ifFeature[pcPrefs.igGroup.ifFeature.Length - 1].strFile);
			
			try
			{
				assComponentDLL = Assembly.LoadFrom(currentFeature.strAssemblyLocation);
				typeComponent = assComponentDLL.GetType(currentFeature.strClassName);
				tmpObject = Activator.CreateInstance(typeComponent);
			}
			catch(ArgumentNullException ane)
			{
				ComponentCreateError cce = new ComponentCreateError();
				cce.ComponentClass = currentFeature.strClassName;
				cce.ComponentName = currentFeature.strName;
				// The error number is the index the new slot will take, which is the old length.
				cce.ComponentNumber = this.tpObject.Length;
				cce.ErrorMessage = "System.ArgumentNullException";
				cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.ArgumentNullException;
				cce.InnerException = ane.ToString();
				alErrors.Add(cce);
			}
			catch(FileLoadException flxe)
			{
				ComponentCreateError cce = new ComponentCreateError();
				cce.ComponentClass = currentFeature.strClassName;
				cce.ComponentName = currentFeature.strName;
				cce.ComponentNumber = this.tpObject.Length;
				cce.ErrorMessage = "System.IO.FileLoadException";
				cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.FileLoadException;
				cce.InnerException = flxe.ToString();
				alErrors.Add(cce);
			}
			catch(FileNotFoundException fnfe)
			{
				ComponentCreateError cce = new ComponentCreateError();
				cce.ComponentClass = currentFeature.strClassName;
				cce.ComponentName = currentFeature.strName;
				cce.ComponentNumber = this.tpObject.Length;
				cce.ErrorMessage = "System.IO.FileNotFoundException";
				cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.FileNotFoundException;
				cce.InnerException = fnfe.ToString();
				alErrors.Add(cce);
			}
			catch(BadImageFormatException bife)
			{
				ComponentCreateError cce = new ComponentCreateError();
				cce.ComponentName = currentFeature.strName;
				cce.ComponentClass = currentFeature.strClassName;
				cce.ErrorMessage = "System.BadImageFormatException";
				cce.InnerException = bife.ToString();
				cce.ComponentNumber = this.tpObject.Length;
				cce.ErrorCause = currentLanguage.CurrentLanguage.ProgramItems.Program.InitializationErrors.BadImageFormatException;
				alErrors.Add(cce);
			}
			// The new object is appended, so its index equals the last feature index and the
			// tpObject and ifFeature arrays stay parallel; one that failed leaves its slot empty.
			alNew.Add(tmpObject);
			this.tpObject = new object[alNew.Count];
			for (int i = 0; i < alNew.Count; i++)
				tpObject[i] = alNew[i];
			if(alErrors.Count > 0)
			{
				QuaviLor.Dashboard.InitializeErrorForm newElf = new InitializeErrorForm();
				newElf.ErrorList = alErrors;
				newElf.ShowDialog();
				return;
			}
			// ReTagComponents has to run first so the new slot already has its Tag and top when
			// InitializeSingleComponent sizes it.
			ReTagComponents();
			InitializeSingleComponent(this.tpObject[this.tpObject.Length-1], currentFeature, this.tpObject.Length-1);
			assComponentDLL = null;
			typeComponent = null;
			tmpObject = null;
			GC.Collect();
		}

		/// <summary>
		/// Removes feature nIndex from the prefs first; an out-of-range index shows a message and
		/// changes nothing else. After saving, the component is hidden and disposed and its slot
		/// dropped from tpObject. The rest are then restacked and retagged, so a later slot i
		/// becomes i - 1, in step with the prefs.
		/// </summary>
		public void RemoveComponent(int nIndex)
		{
			Feature currentFeature = new Feature();
			try
			{
				 pcPrefs.igGroup.RemoveFeature(nIndex);
			}
			catch(IndexOutOfRangeException)
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ComponentUninstallError, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.AppError, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			PrefsSerializer.Serialize(ref pcPrefs);
			IComponentInterface cci;
			try
			{
				cci = new IComponentInterface(this.tpObject[nIndex]);
				cci.Hide();
				cci.Dispose();
			}
			catch (IndexOutOfRangeException) {}
			catch (NullReferenceException) {}
			// Only the removed slot is taken out, so the slots stay with their features, and
			// the Tags then follow the slots.
			ArrayList alNew = new ArrayList();
			for (int i = 0; i < tpObject.Length; i++)
				if (i != nIndex)
					alNew.Add(tpObject[i]);
			this.tpObject = new object[alNew.Count];
			for (int i = 0; i < alNew.Count; i++)
				tpObject[i] = alNew[i];
			ReTagComponents();
			GC.Collect();
		}

		/// <summary>
		/// Opens each closed component to its saved height. ComponentMinimize toggles, so it is
		/// called only for components marked Closed.
		/// </summary>
		private void MaximizeAllComponents()
		{
			IComponentInterface cci = new IComponentInterface(null);
			for (int i = 0; i < tpObject.Length; i++)
			{
				if (tpObject[i] == null) continue;
				cci.CastedObject = tpObject[i];
				if (cci.Closed == true)
					ComponentMinimize(i, pcPrefs.igGroup.ifFeature[i].Height);
			}
		}

		#endregion
		
		#region Click event handlers

		/// <summary>
		/// Toggles between hidden and shown. When shown, each component is suspended and timer3
		/// slides the bar off screen. When hidden, each is resumed and timer4 slides it back.
		/// bHidden changes only when a slide finishes, so a second click during a slide takes the
		/// same branch again.
		/// </summary>
		private void notifyIconEx1_Click(object sender, System.EventArgs e)
		{
			IComponentInterface cci = new IComponentInterface(null);
			if (bHidden == false)
			{
				try
				{
					// The loop is bounded by the feature count: a slot past the end of tpObject
					// ends it and a null slot is skipped.
					for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
					{
						try
						{
							cci.CastedObject = this.tpObject[j];
							cci.SuspendComponent();
						}
						catch (NullReferenceException) {}
						catch (IndexOutOfRangeException) { break; }
					}
				}
				catch(NullReferenceException) {}
				timer3.Start();
			}
			else
			{
				try
				{
					for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
					{
						try
						{
							cci.CastedObject = tpObject[j];
							cci.ResumeComponent();
						}
						catch (NullReferenceException) {}
						catch (IndexOutOfRangeException) { break; }
					}
				}
				catch (NullReferenceException) {}
				timer4.Start();
			}
			cci = null;
		}

		#endregion

		#region Control Events

		/// <summary>
		/// Drops down the same menu the tray icon uses, just under the options button.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			contextMenu2.Show(this, new Point(0, button1.Height));
		}
		#endregion

		#region Menu options
		private void menuItem20_Click(object sender, System.EventArgs e)
		{
			ApplicationExit();
		}

		/// <summary>
		/// Auto-hide is blocked while the About dialog is open.
		/// </summary>
		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			bAllowAutoHide = false;
			AboutForm abaf = new AboutForm();
			abaf.CurrentLanguage = currentLanguage;
			abaf.ShowDialog(this);
			bAllowAutoHide = true;
		}

		/// <summary>
		/// Hands pcPrefs to the Preferences dialog. On OK its prefs are adopted and saved. If a
		/// restart is needed, the bar is undocked and relaunched. Otherwise the components are
		/// reordered to the new list, the system buttons shown or hidden, and the browser path
		/// passed to each component. On cancel the prefs are re-read from disk, so pcPrefs again
		/// matches the saved file.
		/// </summary>
		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			bAllowAutoHide = false;
			PrefsForm pf = new PrefsForm();
			pf.DashPrefs = pcPrefs;
			pf.ProgramIcon = this.notifyIconEx1;
			pf.CurrentLanguage = this.currentLanguage;
			pf.ShowDialog(this);
			if (pf.Result == DialogResult.OK)
			{
				pcPrefs = pf.DashPrefs;
				TopMost = pcPrefs.pnPrefs.bAlwaysOnTop;
				bAllowAutoHide = true;

				PrefsSerializer.Serialize(ref pcPrefs);
				if (pf.RestartRequired)
				{
					MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.RestartRequired, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
					UnDockForm();
					ExitAndRestart();
				}
				else
				{
					ShuffleComponents();
					if(pcPrefs.pnPrefs.ShowSystemButtons) 
					{
						SystemImages[0].Show();
						SystemImages[1].Show();
						SystemImages[2].Show();
						SystemImages[3].Show();
					}
					else
					{
						SystemImages[0].Hide();
						SystemImages[1].Hide();
						SystemImages[2].Hide();
						SystemImages[3].Hide();
					}
					// The loop follows the feature count; slots that are null or past the end of
					// tpObject are skipped by the catches.
					IComponentInterface cci = new IComponentInterface(null);
					for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
					{
						try
						{
							cci.CastedObject = tpObject[j];
							cci.BrowserLocation = pcPrefs.pnPrefs.BrowserLocation;
						}
						catch (NullReferenceException) {}
						catch (IndexOutOfRangeException) {}
					}
					GC.ReRegisterForFinalize(cci);
					cci = null;
					GC.Collect();
				}
			}
			else { bAllowAutoHide = true; PrefsSerializer.Deserialize(ref pcPrefs); }
			pf.Dispose();
		}

		private void menuItem16_Click(object sender, System.EventArgs e)
		{
			SwitchSide();
		}

		/// <summary>
		/// A plainer preferences path: the prefs are saved and every component rebuilt by
		/// InitializeComponents only when the dialog reports changed components.
		/// </summary>
		public void InvokePreferences()
		{
			PrefsForm pf = new PrefsForm();
			pf.DashPrefs = pcPrefs;
			pf.ShowDialog(this);
			if(pf.ComponentsChanged)
			{
				PrefsSerializer.Serialize(ref pcPrefs);
				InitializeComponents(false);
			}
			pf.Dispose();
			GC.Collect();
		}

		public void InvokeProgramAbout()
		{
			AboutForm abf = new AboutForm();
			abf.ShowDialog(this);
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			AddComponent();
		}

		/// <summary>
		/// Uses the sender's current text as the state. If it equals the localized Suspend text,
		/// all components are suspended and the text flips to Resume; otherwise they are resumed
		/// and the text flips back. Null slots are skipped, and a slot past the end of tpObject
		/// stops the loop.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			IComponentInterface cci = new IComponentInterface(null);
			if(((MenuItem)sender).Text == currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.SuspendComponent)
			{
				((MenuItem)sender).Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.ResumeComponent;
				for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
				{
					try
					{
						cci.CastedObject = tpObject[j];
						cci.SuspendComponent();
					}
					catch (NullReferenceException) {}
					catch (IndexOutOfRangeException) { return; }
				}
			}
			else
			{
				((MenuItem)sender).Text = currentLanguage.CurrentLanguage.ProgramItems.Program.Menu.SuspendComponent;
				for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
				{
					try
					{
						cci.CastedObject = tpObject[j];
						cci.ResumeComponent();
					}
					catch (NullReferenceException) {}
					catch (IndexOutOfRangeException) { break; }
				}
			}
		}

		/// <summary>
		/// Runs the closing steps, which clear the saved handle and tell each component it is
		/// closing, then closes the form.
		/// </summary>
		public void ApplicationExit()
		{
			MainForm_Closing(null, null);
			Close();
		}
		
		/// <summary>
		/// dbstart.exe is started with /delayload before this instance closes.
		/// </summary>
		public void ExitAndRestart()
		{
			Process.Start((Application.StartupPath+"\\dbstart.exe").Replace('\\', Path.DirectorySeparatorChar),"/delayload");
			MainForm_Closing(null, null);
			Close();
		}

		#endregion


		#region Component event handlers

		/// <summary>
		/// Every fifth call also runs a garbage collection: the count goes from 1 to 5, and at 5 it
		/// exceeds 4, so a collection runs and the count resets to 0.
		/// </summary>
		public void ComponentPrefs(int nComponent)
		{
			nComponentActions++;
			IComponentInterface cci = new IComponentInterface(tpObject[nComponent]);
			cci.ShowPreferences();
			cci = null;
			if (nComponentActions > 4)
			{
				GC.Collect();
				nComponentActions = 0;
			}
		}

		/// <summary>
		/// Records the component's height in its feature entry, then moves each later slot to sit
		/// right under the one before. Example: a component at top 50 with height 100 puts the next
		/// at 150, and if that one is 40 tall, the one after goes to 190. A NullReferenceException
		/// for a slot is passed over.
		/// </summary>
		public void ComponentResize(int nComponent)
		{
			IComponentInterface cci = new IComponentInterface(tpObject[nComponent]);
			IComponentInterface cciTemp = new IComponentInterface(null);
			int nNextTop = cci.Top + cci.Height;
			pcPrefs.igGroup.ifFeature[nComponent].Height = cci.Height;
			for (int i = nComponent + 1; i < tpObject.Length; i++)
			{
				try
				{
					cciTemp.CastedObject = tpObject[i];
					cciTemp.Top = nNextTop;
					nNextTop += cciTemp.Height;
					cciTemp.Invalidate();
				}
				catch (NullReferenceException) {}
			}
			cciTemp = null;
			cci = null;
			GC.Collect();
		}

		/// <summary>
		/// Toggles one component between open and collapsed. Opening restores LastHeight;
		/// collapsing saves the current height in LastHeight and shrinks the component to 18 px.
		/// Either way the closed flag in the prefs is updated, the later slots are restacked from
		/// the new bottom and the prefs are saved. Example: at top 17 and height 120, collapsing
		/// puts the next component at 35, and opening it again moves that one back to 137.
		/// </summary>
		public void ComponentMinimize(int nComponent, int nHeight)
		{
			IComponentInterface cci = new IComponentInterface(this.tpObject[nComponent]);
			IComponentInterface cciTemp = new IComponentInterface(null);
			int nNextTop;
			if (cci.Closed)
			{
				nNextTop = cci.Top + cci.LastHeight;
				cci.Height = cci.LastHeight;
				pcPrefs.igGroup.ifFeature[nComponent].bClosed = false;
				cci.ComponentMaximized();
			}
			else
			{
				nNextTop = cci.Top + 18;
				cci.LastHeight = cci.Height;
				cci.Height = 18;
				pcPrefs.igGroup.ifFeature[nComponent].bClosed = true;
				cci.ComponentMinimized();
			}
			for (int i = nComponent + 1; i < tpObject.Length; i++)
			{
				try
				{
					cciTemp.CastedObject = tpObject[i];
					cciTemp.Top = nNextTop;
					nNextTop += cciTemp.Height;
				}
				catch (NullReferenceException) {}
			}
			cciTemp = null;
			cci = null;
			PrefsSerializer.Serialize(ref pcPrefs);
			GC.Collect();
		}

		/// <summary>
		/// Passes an integer message from slot Sender to slot Tag, naming the sender by its full
		/// type name. It returns 1 when the receiver sets bResult, -1 when it fails with error code
		/// 1 and 2 when it fails with code 0. It returns 0 for a bad index, for a
		/// NullReferenceException such as one from an empty sender slot, and for any other code.
		/// </summary>
		public int RelayMessage(int Sender, int Tag, int Message)
		{
			bool bResult = false;
			int nErrorCode = 0;
			IComponentInterface cci;
			try
			{
				cci = new IComponentInterface(this.tpObject[Tag]);
				cci.ReceiveMessage(this.tpObject[Sender].GetType().FullName, Message, ref bResult, ref nErrorCode);
			}
			catch (IndexOutOfRangeException)
			{
				return 0;
			} 
			catch (NullReferenceException)
			{
				return 0;
			}
			if (bResult == false)
			{
				switch (nErrorCode)
				{
					case 1:
						return -1;
					case 0:
						return 2;
				}
			}
			else
				return 1;
			cci = null;
			return 0;
		}

		/// <summary>
		/// Same result codes as the integer overload, for a string message. Here the receiver's
		/// wrapper is built before the try, so only the call itself is guarded.
		/// </summary>
		public int RelayMessage(int Sender, int Tag, string Message)
		{
			bool bResult = false;
			int nErrorCode = 0;
			IComponentInterface cci = new IComponentInterface(this.tpObject[Tag]);
			try { cci.ReceiveMessage(this.tpObject[Sender].GetType().FullName, Message, ref bResult, ref nErrorCode); }
			catch (IndexOutOfRangeException) { return 0; }
			catch (NullReferenceException) { return 0; }
			if (bResult == false)
			{
				switch (nErrorCode)
				{
					case 1:
						return -1;
					case 0:
						return 2;
				}
			}
			else
				return 1;
			cci = null;
			return 0;
		}

		/// <summary>
		/// Saves the prefs, then reads each feature file in order and returns the index of the
		/// first whose class name matches, or -1 when none does. That index is also the component's
		/// slot and Tag.
		/// </summary>
		public int FindComponent(string ComponentClass)
		{
			PrefsSerializer.Serialize(ref pcPrefs);
			Feature cur = new Feature();
			for (int i = 0; i < pcPrefs.igGroup.ifFeature.Length; i++)
			{
				try
				{
					FeatureSerializer.Deserialize(ref cur, pcPrefs.igGroup.ifFeature[i].strFile);
					if (cur.strClassName == ComponentClass)
						return i;
				}
				catch (NullReferenceException) {}
				catch (IndexOutOfRangeException) { break; }
			}
			return -1;
		}

		/// <summary>
		/// Acts only when auto-hide is on in the prefs: it stops the hide timer and blocks hiding
		/// until ResumeAutoHide turns both back on.
		/// </summary>
		public void HaltAutoHide()
		{
			if (pcPrefs.pnPrefs.AutoHide)
			{
				timer1.Stop();
				bAllowAutoHide = false;
			}
		}

		public void ResumeAutoHide()
		{
			if (pcPrefs.pnPrefs.AutoHide)
			{
				timer1.Start();
				bAllowAutoHide = true;
			}
		}

		public void ChangeTheme()
		{
			PrefsSerializer.Serialize(ref pcPrefs);
			MessageBox.Show("Unreachable code");
		}

		/// <summary>
		/// Re-reads the prefs. If the chosen theme's folder exists under Themes in the start-up
		/// folder, it reloads the theme and the system button images. A version 1 theme stops with
		/// a message after the images are swapped. Otherwise each component whose ThemeChanging
		/// returns true gets the new bitmaps and checks them.
		/// </summary>
		public void SwitchTheme()
		{
			PrefsSerializer.Deserialize(ref pcPrefs);
			if (Directory.Exists(Application.StartupPath + "\\Themes\\" + pcPrefs.pnPrefs.strCurrentTheme))
			{
				IComponentInterface cci = new IComponentInterface(null);
				this.ReadTheme();
				SystemImages[0].Image = thisTheme.V2SystemButtonShutdown;
				SystemImages[1].Image = thisTheme.V2SystemButtonRestart;
				SystemImages[2].Image = thisTheme.V2SystemHibernate;
				SystemImages[3].Image = thisTheme.V2SystemLogoff;
				if (thisTheme.ThemeVersion == 1)
				{
					MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.OldThemeNotSupported, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				else
				{
					for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
					{
						try
						{
							cci.CastedObject = this.tpObject[j];
							if (cci.ThemeChanging())
							{
								GiveComponentTheme(j);
								cci.CheckThemeElements();
							}
						}
						catch (NullReferenceException) {}
						catch (IndexOutOfRangeException) {}
					}
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Builds the theme named in the prefs and caches the two backgrounds that MainForm_Paint
		/// draws. The options button takes the theme's font colour.
		/// </summary>
		private void ReadTheme()
		{
			double nThemeVersion= 0;
			thisTheme = new ThemeClass(pcPrefs.pnPrefs.strCurrentTheme, ref nThemeVersion);
			v2bmpMainBackground = thisTheme.V2MainBackground;
			v2bmpBackgroundImage = thisTheme.V2BackgroundImage;
			button1.ForeColor = thisTheme.V2FontColor;
		}

		/// <summary>
		/// Copies the theme's bitmaps and font colour to one component only when the theme is
		/// version 2; for any other version the component is left unchanged.
		/// </summary>
		private void GiveComponentTheme(int nComponent)
		{
			IComponentInterface cci = new IComponentInterface(tpObject[nComponent]);
					if (thisTheme.ThemeVersion == 2)
					{
						cci.v2BmpMainBackground = thisTheme.V2MainBackground;
						cci.v2BmpComponentBackground = thisTheme.V2ComponentBackground;
						cci.v2BmpComponentTitleBar = thisTheme.V2ComponentTitleBar;
						cci.v2BmpHibernateButton = thisTheme.V2SystemHibernate;
						cci.v2BmpLogoffButton = thisTheme.V2SystemHibernate;
						cci.v2BmpLogoffButton = thisTheme.V2SystemLogoff;
						cci.v2BmpMaximizeButton = thisTheme.V2ComponentMaximizeButton;
						cci.v2BmpMinimizeButton = thisTheme.V2ComponentMinimizeButton;
						cci.v2BmpMinimizeButtonDown = thisTheme.V2ComponentMinimizeButtonDown;
						cci.v2BmpMaximizeButtonDown = thisTheme.V2ComponentMaximizeButtonDown;
						cci.v2BmpPrefsButtonLeft = thisTheme.V2ComponentOptionsButtonLeft;
						cci.v2BmpPrefsButtonRight = thisTheme.V2ComponentOptionsButtonRight;
						cci.v2BmpPrefsButtonLeftDown = thisTheme.V2ComponentOptionsButtonLeftDown;
						cci.v2BmpPrefsButtonRightDown = thisTheme.V2ComponentOptionsButtonRightDown;
						cci.v2BmpRestartButton = thisTheme.V2SystemButtonRestart;
						cci.v2BmpShutdownButton = thisTheme.V2SystemButtonShutdown;
						cci.ComponentTextColor = thisTheme.V2FontColor;
						cci.ThemeVersion = 2;
						cci.Invalidate();
					}
			cci = null;
		}

		#endregion

		/// <summary>
		/// Disposing the designer container also disposes the five timers created on it.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
				if (components!=null)
				{components.Dispose();}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer setup. The menu's second item is a placeholder that InitializeSubMenus
		/// replaces. timer1 (10 s) is the auto-hide delay and timer2 (5 min, on at start) the
		/// one-time update check. timer3 (50 ms) drives the slide-out and timer4 (10 ms) the
		/// slide-in. timer5 (10 s, on at start) makes the periodic DoManage call.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.button1 = new System.Windows.Forms.Button();
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.notifyIconEx1 = new JCMLib.NotifyIconEx();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.timer4 = new System.Windows.Forms.Timer(this.components);
			this.timer5 = new System.Windows.Forms.Timer(this.components);
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Transparent;
			this.button1.Dock = System.Windows.Forms.DockStyle.Top;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(156, 16);
			this.button1.TabIndex = 0;
			this.button1.Text = "Dashboard Options";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// contextMenu2
			// 
			this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem11,
				this.menuItem12,
				this.menuItem1,
				this.menuItem13,
				this.menuItem14,
				this.menuItem16,
				this.menuItem15,
				this.menuItem17,
				this.menuItem19,
				this.menuItem18,
				this.menuItem2,
				this.menuItem20});
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 0;
			this.menuItem11.Text = "Update Centre";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 1;
			this.menuItem12.Text = "Remove Component";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "Suspend All Components";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 3;
			this.menuItem13.Text = "-";
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 4;
			this.menuItem14.Text = "Change Theme";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 5;
			this.menuItem16.Text = "Switch Side";
			this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 6;
			this.menuItem15.Text = "-";
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 7;
			this.menuItem17.Text = "Program Preferences";
			this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 8;
			this.menuItem19.Text = "-";
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 9;
			this.menuItem18.Text = "About...";
			this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 11;
			this.menuItem20.Text = "Exit";
			this.menuItem20.Click += new System.EventHandler(this.menuItem20_Click);
			// 
			// notifyIconEx1
			// 
			this.notifyIconEx1.ContextMenu = this.contextMenu2;
			this.notifyIconEx1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconEx1.Icon")));
			this.notifyIconEx1.Text = "Codename: Dashboard";
			this.notifyIconEx1.Visible = true;
			this.notifyIconEx1.Click += new System.EventHandler(this.notifyIconEx1_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 10000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Enabled = true;
			this.timer2.Interval = 300000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// timer3
			// 
			this.timer3.Interval = 50;
			this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
			// 
			// timer4
			// 
			this.timer4.Interval = 10;
			this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
			// 
			// timer5
			// 
			this.timer5.Enabled = true;
			this.timer5.Interval = 10000;
			this.timer5.Tick += new System.EventHandler(this.timer5_Tick);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 10;
			this.menuItem2.Text = "Restart";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(156, 344);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.button1});
			this.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Codename: Dashboard";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
			this.ResumeLayout(false);
		}

		#endregion

		#region AppBar Methods

		/// <summary>
		/// Registers the form as an app bar 156 px wide and full height, then docks it on the side
		/// named in the prefs. Any value other than "Left" means the right side.
		/// </summary>
		private void DockForm()
		{
			IdealSize = new Size(156, this.Height);
			RegisterAppBar();
	
			if (pcPrefs.pnPrefs.strSide == "Left")
				AppBarDock = AppBars.AppBarDockStyle.Left;
			else
				AppBarDock = AppBars.AppBarDockStyle.Right;
		}

		private void UnDockForm()
		{
			UnregisterAppBar();
		}


		#endregion

		#region Form event handlers

		/// <summary>
		/// Clears the saved window handle, so the next MainForm_Load takes the normal start path,
		/// then lets each component close. The app bar is unregistered only when it was docked,
		/// that is when nScreen is 0.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			pcPrefs.nHandle = 0;
			PrefsSerializer.Serialize(ref pcPrefs);
			try
			{
				for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
				{
					try
					{
						IComponentInterface cci = new IComponentInterface(tpObject[j]);
						cci.ClosingComponent();
						cci = null;
					}
					catch (NullReferenceException) {}
					catch (IndexOutOfRangeException) { break; }
				}
			}
			catch (NullReferenceException) {}
			//Unregisters appbar when the form is closed.
			if (pcPrefs.pnPrefs.nScreen == 0)
				UnDockForm();
		}

		/// <summary>
		/// Keeps the form as tall as the primary working area. After load, each component is
		/// stretched to the client width at x = 0; before bCanResize is set, only the form's height
		/// changes.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
			if(this.bCanResize)
			{
				try
				{
					for (int j = 0; j < pcPrefs.igGroup.ifFeature.Length; j++)
					{
						try
						{
							IComponentInterface cci = new IComponentInterface(tpObject[j]);
							cci.Width = DisplayRectangle.Width;
							cci.Left = 0;
							cci.Invalidate();
							cci = null;
						}
						catch (NullReferenceException) {}
					}
				}
				catch (NullReferenceException) {}
			}
			this.Invalidate();
		}

		/// <summary>
		/// timer1 runs only while the bar is inactive: activating stops it and deactivating starts
		/// the 10 s countdown to auto-hide.
		/// </summary>
		private void MainForm_Activated(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
		}

		private void MainForm_Deactivate(object sender, System.EventArgs e)
		{
			timer1.Enabled = true;
		}
		#endregion

		#region Theme Definition

		/// <summary>
		/// Tiles the main background every 3 px down the form, drawing height / 3 + 3 copies. A 600
		/// px client area gives 203 copies, at y = 0 up to 606, so the bottom is covered. The
		/// second image is drawn once, with its bottom edge 20 px above the form's bottom. A
		/// missing bitmap only skips its drawing.
		/// </summary>
		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int nRepeats = ClientRectangle.Height / 3 + 3;
			for (int i = 0; i < nRepeats; i++)
			{
				try { e.Graphics.DrawImage(v2bmpMainBackground, 0, i * 3, v2bmpMainBackground.Width, v2bmpMainBackground.Height); }
				catch (NullReferenceException) {}
			}
			try { e.Graphics.DrawImage(v2bmpBackgroundImage, 0, this.Height - v2bmpBackgroundImage.Height - 20, v2bmpBackgroundImage.Width, v2bmpBackgroundImage.Height); }
			catch (NullReferenceException) {}
		}
		#endregion
		
		/// <summary>
		/// Returns the text after the last backslash: "a\b\c.dll" gives "c.dll", and a path ending
		/// in a backslash gives an empty string.
		/// </summary>
		private string FindDirectory(string strFullPath)
		{
			string strStartup = "";
			for (int i = 0; i < strFullPath.Length; i++)
			{
				if (strFullPath[i] == '\\')
					strStartup = "";
				else
					strStartup += strFullPath[i];
			}
			return strStartup;
		}

		#region Partial Hiding stuff
		/// <summary>
		/// Slides the bar 5 px toward its edge on each 50 ms tick. Once it is fully off screen, it
		/// is undocked, marked hidden and the 2 px hover strip is shown modally along that edge. On
		/// the left the slide ends when Right reaches 0; starting from Left 0, that takes 32 ticks
		/// and stops at Left -160.
		/// </summary>
		private void timer3_Tick(object sender, System.EventArgs e)
		{
			if (pcPrefs.pnPrefs.strSide == "Right")
			{
				Left += 5;
				if (Left >= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right)
				{
					timer3.Stop();
					UnDockForm();
					this.bHidden = true;
					hoverWindow.Top = 0;
					hoverWindow.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - 2;
					hoverWindow.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
					hoverWindow.Width = 2;
					if (this.hoverWindow.Visible == false)
						this.hoverWindow.ShowDialog(this);
				}
			}
			else
			{
				Left -= 5;
				if (Right <= 0)
				{
					timer3.Stop();
					UnDockForm();
					this.bHidden = true;
					hoverWindow.Top = 0;
					hoverWindow.Left = 0;
					hoverWindow.Width = 2;
					hoverWindow.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
					if (this.hoverWindow.Visible == false)
						this.hoverWindow.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Slides the bar back 156 px per tick. Once it reaches its docked position it snaps there,
		/// docks, clears bHidden and closes the hover strip. Example on the left: from Left -160
		/// the first tick gives -4, not yet past 0, and the second gives 152, which snaps to 0.
		/// </summary>
		private void timer4_Tick(object sender, System.EventArgs e)
		{
			if (pcPrefs.pnPrefs.strSide == "Right")
			{
				Left -= 156;
				// Example on the right: docked at 1124 on a 1280 px working area, the slide-out
				// stops at 1284. The first tick here gives 1128 and the second 972, which snaps
				// back to 1124.
				if (Left <= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - 156)
				{
					timer4.Stop();
					Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - 156;
					DockForm();
					bHidden = false;
					hoverWindow.Close();
				}
			}
			else
			{
				Left += 156;
				if (Left > 0)
				{
					timer4.Stop();
					Left = 0;
					DockForm();
					bHidden = false;
					hoverWindow.Close();
				}
			}
		}

		/// <summary>
		/// Undocks if docked, flips the side in the prefs and saves it, then tells each live
		/// component about the switch and its new side. It then docks again and repaints the
		/// components. DockForm has to come after the flip because it reads the side from the
		/// prefs.
		/// </summary>
		public void SwitchSide()
		{
			int i;
			IComponentInterface cci = new IComponentInterface(null);
			if (pcPrefs.pnPrefs.nScreen == 0)
				this.UnDockForm();
			if (pcPrefs.pnPrefs.strSide == "Left")
				pcPrefs.pnPrefs.strSide = "Right";
			else
				pcPrefs.pnPrefs.strSide = "Left";
			PrefsSerializer.Serialize(ref pcPrefs);
			try
			{
				for (i = 0; i < tpObject.Length; i++)
				{
					if (tpObject[i] == null) continue;
					cci.CastedObject = tpObject[i];
					cci.SwitchingSide();
					cci.ScreenSide = this.pcPrefs.pnPrefs.strSide;
				}
			} 
			catch (NullReferenceException) {}
			if (pcPrefs.pnPrefs.nScreen == 0)
				this.DockForm();
			try { for (i = 0; i < tpObject.Length; i++) if (tpObject[i] != null) { cci.CastedObject = tpObject[i]; cci.Invalidate(); } } 
			catch (NullReferenceException) {}
			GC.ReRegisterForFinalize(cci);
			cci = null;
			GC.Collect();
		}

		#region OS Message calls

		/// <summary>
		/// Runs once, five minutes after start: the timer turns itself off, checks for updates if
		/// the prefs allow, and shows a balloon when an update was downloaded.
		/// </summary>
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			timer2.Enabled = false;
			if(pcPrefs.pnPrefs.CheckForUpdates)
			{
				if(Updater.UpdateChecker.CheckForUpdates())
				{
					this.notifyIconEx1.ShowBalloon("Update Downloaded", "An update for Codename: Dashboard has been downloaded from the server. The update will be applied the next time you start Codename: Dashboard.", JCMLib.NotifyIconEx.NotifyInfoFlags.Info, 10000); 
				}
			}
		}

		/// <summary>
		/// Runs the same toggle as clicking the tray icon, so it hides the bar when shown and shows
		/// it when hidden.
		/// </summary>
		public void RestoreWindow()
		{
			notifyIconEx1_Click(null, null);
		}

		#endregion
		#endregion

		#region Timer events

		/// <summary>
		/// One-shot timer: it fires 10 s after the bar loses focus and runs the tray toggle only
		/// when auto-hide is on and not blocked. It then stays off until the next deactivation.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (pcPrefs.pnPrefs.AutoHide && bAllowAutoHide)
				notifyIconEx1_Click(null, null);
			timer1.Enabled = false;
		}

		#endregion

		/// <summary>
		/// Every 10 s, and only on Windows versions with major number 5, passes this process's
		/// handle to DoManage. The Process object is disposed after each call.
		/// </summary>
		private void timer5_Tick(object sender, System.EventArgs e)
		{
			if (Environment.OSVersion.Version.Major == 5)
			{
				try { using (Process pCurrent = Process.GetCurrentProcess()) DoManage(pCurrent.Handle); }
				catch (NullReferenceException) {}
			}
		}

		#region SystemImageClickEvent
		/// <summary>
		/// The clicked box's Tag picks the action. For 0 shutdown, 1 restart and 3 log off it asks
		/// first and, on yes, calls DoExitWin then ApplicationExit. For 2 it asks whether to
		/// suspend or hibernate. The tooltips are set again after every click.
		/// </summary>
		private void SystemButtonClick(object sender, EventArgs e)
		{
			int nTag = Convert.ToInt32(((PictureBox)(sender)).Tag);
			switch (nTag)
			{
				case 0:
					if (MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.ShutdownConfirm, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DoExitWin(EWX_SHUTDOWN);
						ApplicationExit();
					}
					break;
				case 1:
					if (MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.RestartConfirm, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DoExitWin(EWX_REBOOT);
						ApplicationExit();
					}
					break;
				case 2:
					SuspendOrHibernateForm sohf = new SuspendOrHibernateForm();
					sohf.ShowDialog(this);
					// Suspend and hibernate are each checked against the power policy before
					// SetSuspendState is called.
					if (sohf.Result == SuspendResult.Suspend)
					{
						if (IsPwrSuspendAllowed()) { SetSuspendState(false, false, false); }
						else { MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.SuspendNotAllowed, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information); }
					}
					else if (sohf.Result == SuspendResult.Hibernate)
					{
						if (IsPwrHibernateAllowed()) {SetSuspendState(true, false, false);}
						else {MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.HibernateNotAllowed, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);}
					}
					break;
				case 3:
					if (MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.LogoffConfirm, currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DoExitWin(EWX_LOGOFF);
						ApplicationExit();
					}
					break;
			}
			toolTips[0].SetToolTip(SystemImages[0], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Shutdown); 
			toolTips[1].SetToolTip(SystemImages[1], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Restart); 
			toolTips[2].SetToolTip(SystemImages[2], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Standby); 
			toolTips[3].SetToolTip(SystemImages[3], currentLanguage.CurrentLanguage.ProgramItems.Program.Tooltips.Logoff); 
		}

		/// <summary>
		/// Opens the theme installer with auto-hide blocked. Hiding stays blocked after the dialog
		/// until ResumeAutoHide or window message 1030 sets it back.
		/// </summary>
		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			this.bAllowAutoHide = false;
			PrefsSerializer.Serialize(ref pcPrefs);
			new Themer.Installer.MainForm().ShowDialog();
		}
		
		#endregion

		#region Code Dumpster


		/// <summary>
		/// Starts a new dashboard.exe with /restart while this instance keeps running.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start((Application.StartupPath+"\\dashboard.exe").Replace('\\', Path.DirectorySeparatorChar),"/restart");
		}
		#endregion
	}
}
