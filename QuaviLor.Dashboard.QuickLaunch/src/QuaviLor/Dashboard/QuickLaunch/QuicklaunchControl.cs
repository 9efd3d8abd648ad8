/*
 * Shows the user's quick-launch shortcuts as a panel of launch buttons, backed by an XML prefs
 * file under application data. InitializeControl loads the language, writes a seed prefs file from
 * the .lnk and .scf files in the Quick Launch folder when none exists, merges in any new file that
 * is neither listed nor excepted, saves, and then builds 50 hidden slots of button, icon, tooltip
 * and menu. InitializeLabelsMain rereads the file and shows either full-width text buttons or a
 * five-column icon grid, then resizes the control. Clicks, drops and menu commands find their
 * shortcut by slot index, change pcPrefs, save it, and lay the panel out again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace QuaviLor.Dashboard.QuickLaunch
{
	public class QuickLaunchControl : QuaviLor.Dashboard.Components.ComponentControl
	{
		[DllImport("quicklaunchicon.dll")]
		public static extern IntPtr GetIconHandle(string strPath);

		private QuaviLor.Dashboard.Translation.LanguageClass currentLanguage;

		/// <summary>
		/// Loaded when the control is constructed, with each backslash swapped for the platform
		/// separator; shown for any shortcut whose Icon is the literal "DefaultFolderIcon".
		/// </summary>
		System.Drawing.Bitmap bmpDefaultFolder = new System.Drawing.Bitmap((Application.StartupPath + @"\Images\defaultfolder.gif").Replace('\\', System.IO.Path.DirectorySeparatorChar));
		
		/// <summary>
		/// Replaced by Deserialize in InitializeControl and again on every InitializeLabelsMain, so
		/// the file on disk wins: each change must be serialized before the relayout, or it is
		/// lost.
		/// </summary>
		private QuickLaunchPrefs pcPrefs		= new QuickLaunchPrefs();

		/// <summary>
		/// All four arrays are filled in pairs by index in InitializeControl; index i here always
		/// refers to pcPrefs.Shortcut[i], so the layout stops at the arrays' 50 slots.
		/// </summary>
		private SNPButton[] launchButton		= new SNPButton[50];
		private PictureBox[] launchImage		= new PictureBox[50];
		private ToolTip[] launchTip				= new ToolTip[50];
		private ContextMenu[] launchMenu		= new ContextMenu[50];

		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Only the panel's size and drop handlers are set here; the slot arrays stay empty until
		/// InitializeControl, which must run before CheckThemeElements or any layout method indexes
		/// them.
		/// </summary>
		public QuickLaunchControl()
			:base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		public override void InitializeControl()
		{
			base.InitializeControl();

			// first we need to load our prefs so we know where our folder is;
			PrefsClass	tempPrefs = new PrefsClass();
			// The global prefs are read first because the language used for menu text and message
			// boxes comes from them.
			PrefsSerializer.Deserialize(ref tempPrefs);

			// load the laguage class so we can use it throughout the component;
			currentLanguage = new QuaviLor.Dashboard.Translation.LanguageClass(tempPrefs.pnPrefs.Language);

			// we ahve to check hte prefs here so we can populate it with the quicklaunch toolbar items if it doesnt exist;
			string strPrefsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			strPrefsPath += @"\Dashboard\ComponentPrefs\QuicklaunchPrefs.xml";

			// get the files and (after rechecking path) check if the prefs has populated items in it;
			string	strShortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			strShortcutPath += @"\Microsoft\Internet Explorer\Quick Launch";
			// Both lists are read up front because they feed both the seed file and the merge
			// further down.
			string[]	strFilesLNK = System.IO.Directory.GetFiles(strShortcutPath, "*.lnk");
			string[]	strFilesSCF = System.IO.Directory.GetFiles(strShortcutPath, "*.scf");
			
			// The seed is written by hand with the same element names as QuickLaunchPrefs' XML
			// attributes, so the Deserialize below can read it. For example, "Notes.lnk" becomes
			// Name "Notes", with the full path as both IconPath and Command.
			// SecurityElement.Escape keeps characters such as & or < from breaking the XML.
			if( !System.IO.File.Exists(strPrefsPath) )
			{
				System.IO.StreamWriter		writer = new System.IO.StreamWriter(strPrefsPath);
				writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
				writer.WriteLine("<QuicklaunchPrefs>");
				writer.WriteLine("\t<FullButtons>true</FullButtons>");
				try
				{					
					foreach( string strFile in strFilesLNK )
					{
						writer.WriteLine("\t<ShortCut>");
						writer.WriteLine("\t\t<Name>" + System.Security.SecurityElement.Escape(System.IO.Path.GetFileNameWithoutExtension(strFile)) + "</Name>");
						writer.WriteLine("\t\t<IconPath>" + System.Security.SecurityElement.Escape(strFile) + "</IconPath>");
						writer.WriteLine("\t\t<Command>" + System.Security.SecurityElement.Escape(strFile) + "</Command>");
						writer.WriteLine("\t</ShortCut>");
					}
				}
				catch( NullReferenceException ) { }
				try
				{					
					foreach( string strFile in strFilesSCF )
					{
						writer.WriteLine("\t<ShortCut>");
						writer.WriteLine("\t\t<Name>" + System.Security.SecurityElement.Escape(System.IO.Path.GetFileNameWithoutExtension(strFile)) + "</Name>");
						writer.WriteLine("\t\t<IconPath>" + System.Security.SecurityElement.Escape(strFile) + "</IconPath>");
						writer.WriteLine("\t\t<Command>" + System.Security.SecurityElement.Escape(strFile) + "</Command>");
						writer.WriteLine("\t</ShortCut>");
					}
				}
				catch( NullReferenceException ) { }
				writer.WriteLine("</QuicklaunchPrefs>");
				writer.Close();
			}

			// we deserialize the prefs here so they are correct after checking if there is a folder
			//   like we said we would above
			QuickLaunchPrefsSerializer.Deserialize(ref pcPrefs);
			// Exceptions is null when the file has no Exceptions element, as in the seed file. An
			// empty ExceptionClass is created so the FindException calls below have an object to
			// run on.
			if( pcPrefs.Exceptions == null )
				pcPrefs.InitializeExceptions();

			// if there is a folder with shortcuts in it there we need to make sure that 
			//   anythign in this folder that isnt in our prefs gets INTo our prefs;
			try
			{
				// A file is added only if its name without extension matches neither an existing
				// shortcut nor an exception. Both checks are exact, case-sensitive string matches.
				foreach( string strFile in strFilesLNK )
				{

					if( !pcPrefs.FindShortcut( System.IO.Path.GetFileNameWithoutExtension(strFile) )
						&& !pcPrefs.Exceptions.FindException( System.IO.Path.GetFileNameWithoutExtension(strFile) ) )
					{
						ShortCutClass		newShort = new ShortCutClass();

						newShort.Name = System.IO.Path.GetFileNameWithoutExtension(strFile);
						newShort.Icon = strFile;
						newShort.AddCommand(strFile);

						pcPrefs.AddShortcut(newShort);
					}
				}
			}
			catch( NullReferenceException ) { }
			try
			{
				foreach( string strFile in strFilesSCF )
				{

					if( !pcPrefs.FindShortcut( System.IO.Path.GetFileNameWithoutExtension(strFile) ) 
						&& !pcPrefs.Exceptions.FindException( System.IO.Path.GetFileNameWithoutExtension(strFile) ) )
					{
						ShortCutClass		newShort = new ShortCutClass();

						newShort.Name = System.IO.Path.GetFileNameWithoutExtension(strFile);
						newShort.Icon = strFile;
						newShort.AddCommand(strFile);

						pcPrefs.AddShortcut(newShort);
					}
				}
			}
			catch( NullReferenceException ) { }

			// Saved before the layout because InitializeLabelsMain reloads the prefs from the
			// file.
			QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
			

			// Every slot is built once and left hidden. The layout methods later show and position
			// only the first N, where N is the shortcut count capped at 50.
			for( int i=0; i<50; i++ )
			{
				// init the buttons
				launchButton[i]							= new SNPButton();
				launchButton[i].Left					= 2;
				launchButton[i].Width					= this.Width - 4;
				launchButton[i].Height					= 19;
				// Each button sits under a 19-pixel header in a 19-pixel row, so slot 2 is at Top
				// 57.
				launchButton[i].Top						= 19 + (i * 19);
				launchButton[i].ImageAlign				= System.Drawing.ContentAlignment.MiddleLeft;
				launchButton[i].TextAlign				= System.Drawing.ContentAlignment.MiddleLeft;
				launchButton[i].FlatStyle				= FlatStyle.Flat;
				launchButton[i].Parent					= this;
				launchButton[i].Background				= v2bmpComponentBackground;
				launchButton[i].BackColor				= Color.Transparent;
				launchButton[i].ForeColor				= this.ComponentTextColor;
				// The slot index is stored in Tag so ButtonClick can map the control back to
				// pcPrefs.Shortcut[i].
				launchButton[i].Tag						= i;
				launchButton[i].Cursor					= System.Windows.Forms.Cursors.Hand;
				launchButton[i].MouseDown				+= new MouseEventHandler(this.ButtonClick);
				launchButton[i].DragEnter				+= new DragEventHandler(ShortcutDragEnter);
				launchButton[i].DragDrop				+= new DragEventHandler(ShortcutDragDrop);
				launchButton[i].AllowDrop				= true;
				launchButton[i].Hide();


				// the little pictures!;
				launchImage[i]							= new PictureBox();
				launchImage[i].Parent					= this;
				launchImage[i].Width					= 16;
				launchImage[i].Height					= 16;
				launchImage[i].BackColor				= Color.Transparent;
				launchImage[i].Cursor					= System.Windows.Forms.Cursors.Hand;
				launchImage[i].Tag						= i;
				launchImage[i].MouseDown				+= new MouseEventHandler(this.ButtonClick);
				launchImage[i].DragEnter				+= new DragEventHandler(ShortcutDragEnter);
				launchImage[i].DragDrop					+= new DragEventHandler(ShortcutDragDrop);
				launchImage[i].AllowDrop				= true;
				launchImage[i].Hide();

				launchMenu[i]							= new ContextMenu();
				// Each Add inserts at position 0, so the menu shows Edit, Change icon, Delete: the
				// reverse of the call order. Each item carries slot index i for its handler.
				launchMenu[i].MenuItems.Add(0, new STMenuItem(currentLanguage.CurrentLanguage.ProgramItems.Program.QuickLaunch.Menus.DeleteShortcut, new EventHandler(this.Shortcut_Delete), i));
				launchMenu[i].MenuItems.Add(0, new STMenuItem(currentLanguage.CurrentLanguage.ProgramItems.Program.QuickLaunch.Menus.ChangeIcon, new EventHandler(this.Shortcut_IconChange), i));
				launchMenu[i].MenuItems.Add(0, new STMenuItem(currentLanguage.CurrentLanguage.ProgramItems.Program.QuickLaunch.Menus.EditShortcut, new EventHandler(this.Shortcut_Edit), i));

				launchTip[i]							= new ToolTip();
				launchTip[i].ShowAlways					= true;
			}
			// initalize our labels for the first time;
			this.InitializeLabelsMain();
		}

		/// <summary>
		/// Auto-hide is halted for the whole modal dialog and resumed only after the edited prefs
		/// are saved and the panel is laid out again.
		/// </summary>
		public override void ShowPreferences()
		{
			base.HaltAutoHide();
		
			MainPrefsForm		newMainForm = new MainPrefsForm();
			newMainForm.Top		= this.Top;
			// When the panel is on the right, the dialog opens just left of the parent; otherwise
			// at x 156, the same as the control's initial width.
			if( mainPrefs.pnPrefs.strSide == "Right" )
			{
				newMainForm.Left	= this.Parent.Location.X - newMainForm.Width;
			}
			else
			{
				newMainForm.Left	= 156;
			}
			// If the dialog starts above the parent, it moves down by its own height less the
			// control's height. The block below moves it up by the same amount when it would pass
			// the parent's bottom.
			if( newMainForm.Top < Parent.Top )
			{
				newMainForm.Top += newMainForm.Height;
				newMainForm.Top -= this.Height;
			}
			if( newMainForm.Bottom > Parent.Bottom )
			{
				newMainForm.Top -= newMainForm.Height;
				newMainForm.Top += this.Height;
			}
			newMainForm.FormPrefs = pcPrefs;
			newMainForm.InitializeForm();
			newMainForm.ShowDialog(this);
			
			// FormPrefs after the dialog closes replaces pcPrefs and is saved, because the
			// relayout reloads from disk.
			pcPrefs = newMainForm.FormPrefs;

			QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);

			// re-init labels
			this.InitializeLabelsMain();

			base.ResumeAutoHide();
		}

		/// <summary>
		/// Only the button text colour follows the theme, and it is set on all 50 slots whether
		/// they are visible or not.
		/// </summary>
		public override void CheckThemeElements()
		{
			for( int i = 0; i < 50; i++ )
			{
				launchButton[i].ForeColor = this.ComponentTextColor;
			}
		}

		#region Init Function
		private void InitializeComponent()
		{
			this.AllowDrop = true;
			this.Name = "QuickLaunchControl";
			this.Size = new System.Drawing.Size(156, 150);
			this.DragEnter += new DragEventHandler(QuickLaunchControl_DragEnter);
			this.DragDrop += new DragEventHandler(QuickLaunchControl_DragDrop);
		}

		/// <summary>
		/// Reloads prefs from the file, so any unsaved change in pcPrefs is dropped here. It hides
		/// the other mode's controls first, lays out the current mode, and then attaches the slot
		/// menus to the kind of control now shown.
		/// </summary>
		private void InitializeLabelsMain()
		{
			QuickLaunchPrefsSerializer.Deserialize(ref pcPrefs);
			if( pcPrefs.FullButtons )
			{
				for( int i=0; i<50; i++ )
				{
					launchImage[i].Hide();
				}

				InitializeLabels();
				for( int i=0; i<50; i++ )
				{
					 launchButton[i].ContextMenu = launchMenu[i];
				}
			}
			else
			{
				for( int i=0; i<50; i++ )
				{
					launchButton[i].Hide();
				}
				
				InitializeSmallButtons();
				for( int i=0; i<50; i++ )
				{
					launchImage[i].ContextMenu = launchMenu[i];
				}
			}
			this.Invalidate();
		}

		/// <summary>
		/// The count is capped at 50 to fit the slot arrays. If Shortcut is null, the caught
		/// NullReferenceException leaves the count at 0, so every icon is hidden and the height
		/// becomes 19.
		/// </summary>
		private void InitializeSmallButtons()
		{
			int numShortcuts = 0;

			try
			{
				numShortcuts = Math.Min(pcPrefs.Shortcut.Length, 50);

				for( int i=0; i<numShortcuts; i++ )
				{
					// for the time being we will use the gif provided when they have a default folder;
			
					if( pcPrefs.Shortcut[i].Icon == @"DefaultFolderIcon" )
						this.launchImage[i].Image = this.bmpDefaultFolder;
					else
						this.launchImage[i].Image = QuaviLor.Classes.Shell32.ExtractIcon(pcPrefs.Shortcut[i].Icon).ToBitmap();
			
					launchTip[i].SetToolTip(launchImage[i],pcPrefs.Shortcut[i].Name);
					launchImage[i].Show();
				}
			}
			catch( NullReferenceException ) { }

			// Whoa, patterns!
			//    1,2,3,4,5
			//    6,7,8,9,10
			//    11,12,13,14,15
			//    16,17,18,19,20
			//    21,22,23,24,25
			int numHiddenIcons;
			for( numHiddenIcons = numShortcuts; numHiddenIcons < 50; numHiddenIcons++ )
			{
				launchImage[numHiddenIcons].Hide();
			}

			// antoher simple little formula for calculating 
			int		nLines;
			// Rounds up to whole rows of five: 12 shortcuts give 3 rows, and 10 give 2.
			if( numShortcuts % 5 == 0 )
				nLines = numShortcuts / 5;
			else
				nLines = numShortcuts / 5 + 1;

			int nIcon = 0;
			for(int i = 0;i < nLines;i++)
			{
				if( nIcon >= numShortcuts )
					break;
				for(int j = 0;j < 5;j++)
				{
					if( nIcon >= numShortcuts )
						break;
					// Column j is at x 8 + 26j and row i at y 19 + 20i, so index 6 (row 1, column
					// 1) is placed at (34, 39).
					launchImage[nIcon].Left = 8 + 26 * j;
					launchImage[nIcon].Top  = 19 + 20 * i;
					nIcon ++;
				}
			}

			// use this procedure so we can see what he hell the size is when we move it into the conrtol;
			if(!this.Closed)
			{
				// 19 pixels of header plus 20 per row, so 3 rows give 79.
				this.Height = 19 + 20 * nLines;
				this.ComponentResize();
			}
			else
				this.LastHeight = 19 + 20 * nLines;
		}

		private void InitializeLabels()
		{
			int numShortcuts = 0;
			try
			{
				numShortcuts = Math.Min(pcPrefs.Shortcut.Length, 50);

				for( int i=0; i<numShortcuts; i++ )
				{
					// for the time being we will use the gif provided when they have a default folder;
			
					if( pcPrefs.Shortcut[i].Icon == @"DefaultFolderIcon" )
						this.launchButton[i].Image = this.bmpDefaultFolder;
					else
						this.launchButton[i].Image = QuaviLor.Classes.Shell32.ExtractIcon(pcPrefs.Shortcut[i].Icon).ToBitmap();
			
					// Image and text are both aligned middle-left, so the five leading spaces push
					// the name past the icon. The tooltip shows the same padded text.
					this.launchButton[i].Text = @"     " + pcPrefs.Shortcut[i].Name;
					this.launchButton[i].Show();
					launchTip[i].SetToolTip(launchButton[i],this.launchButton[i].Text);
				}
			}
			catch( NullReferenceException ) { }
			// hide ALL the unwanted labels so we dont get old data presented;
			for( int i=numShortcuts; i<50; i++ )
			{
				launchButton[i].Hide();
			}
			// let the parent know we have added objects now (initialfay only really)
			
			if(!this.Closed)
			{
				// 21 pixels plus 19 per button, so 4 shortcuts give 97.
				this.Height = 21 + numShortcuts*19;
				this.ComponentResize();
			}
			else
				this.LastHeight = 21 + numShortcuts*19; 
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Only a left click launches. The sender is cast by the current FullButtons mode, which
		/// matches because only that mode's controls are visible. The commands start in array
		/// order. A Win32Exception on one command shows a message and the loop goes on with the
		/// rest; a null Shortcut or Command array is caught as NullReferenceException.
		/// </summary>
		private void ButtonClick(object sender, MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left )
			{
				int		nButtonClicked=-1;
				if( pcPrefs.FullButtons )
				{
					SNPButton	buttonClicked = (SNPButton)sender;

					nButtonClicked = Convert.ToInt32( buttonClicked.Tag );
				}
				else
				{
					PictureBox	buttonClicked = (PictureBox)sender;

					nButtonClicked = Convert.ToInt32( buttonClicked.Tag );
				}
				try
				{
					for( int i = 0; i < pcPrefs.Shortcut[nButtonClicked].Command.Length; i++ )
					{
						try
						{
							System.Diagnostics.Process.Start( pcPrefs.Shortcut[nButtonClicked].Command[i] );
						}
						catch( Win32Exception )
						{
							MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.QuicklaunchFileNotFound1 + 
								pcPrefs.Shortcut[nButtonClicked].Command[i]
								+ currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.QuicklaunchFileNotFound2, 
								currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
				catch( NullReferenceException ) { }
			}
		}
		
		private void ShortcutDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.All;
		}

		/// <summary>
		/// A drop on a button or an icon is handled exactly like a drop on the panel.
		/// </summary>
		private void ShortcutDragDrop(object sender, DragEventArgs e)
		{
			QuickLaunchControl_DragDrop(sender, e);
		}

		private void QuickLaunchControl_DragEnter( object sender, DragEventArgs e )
		{
			e.Effect = DragDropEffects.All;
		}

		/// <summary>
		/// With several items, Yes builds one batch shortcut, which is added only if an icon is
		/// picked: cancelling discards it. No adds one shortcut per path, named by its full path. A
		/// single item is named through NewNameForm. Folders get the default folder icon. The panel
		/// is laid out again in every case.
		/// </summary>
		private void QuickLaunchControl_DragDrop( object sender, DragEventArgs e )
		{
			// FileDrop lists every file and folder of the drag; "FileNameW" holds only the first.
			if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
			{
				string[] strFilesDropped = (string[])e.Data.GetData( DataFormats.FileDrop );

				try
				{
					if( strFilesDropped.Length > 1 )
					{
						DialogResult	dlgSingleOrBatch = MessageBox.Show("Would you like to create a batch shortcut?",
							"Codename: Dashboard", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						// they want to make a batch;
						if( dlgSingleOrBatch == DialogResult.Yes )
						{
							NewNameForm		formNewName = new NewNameForm();

							formNewName.BringToFront();
							formNewName.ShowDialog(this);

							OpenFileDialog dlgNewIconForBatch = new OpenFileDialog();
							dlgNewIconForBatch.Title = "Choose an icon for the batch...";
							dlgNewIconForBatch.Multiselect = false;
							dlgNewIconForBatch.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
							dlgNewIconForBatch.Filter = "Icon Files|*.ico|All Files|*.*";

							if( dlgNewIconForBatch.ShowDialog() == DialogResult.OK )
							{
								ShortCutClass	newBatch = new ShortCutClass();
								newBatch.Name = formNewName.ShortcutName;
								foreach( string strFile in strFilesDropped )
								{
									// Each dropped path becomes one command, launched in drop
									// order by ButtonClick.
									newBatch.AddCommand(strFile);
								}
								newBatch.Icon = dlgNewIconForBatch.FileName;

								this.pcPrefs.AddShortcut(newBatch);
								QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
							}
						}
						else
						{
							foreach( string strFile in strFilesDropped )
							{
								ShortCutClass	newShortcut = new ShortCutClass();

								newShortcut.Name = strFile;
								newShortcut.AddCommand(strFile);
								if( System.IO.Directory.Exists(strFile) )
									newShortcut.Icon = "DefaultFolderIcon";
								else
									newShortcut.Icon = strFile;

								this.pcPrefs.AddShortcut(newShortcut);
							}

							QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
						}
					}
					else
					{
						NewNameForm		formNewName = new NewNameForm();
						formNewName.BringToFront();
						formNewName.ShowDialog(this);

						ShortCutClass	newShortcut = new ShortCutClass();

						newShortcut.Name = formNewName.ShortcutName;
						newShortcut.AddCommand(strFilesDropped[0]);
						if( System.IO.Directory.Exists(strFilesDropped[0]) )
							newShortcut.Icon = "DefaultFolderIcon";
						else
							newShortcut.Icon = strFilesDropped[0];

						this.pcPrefs.AddShortcut(newShortcut);
						QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
					}
				}
				catch( NullReferenceException ) { }

				this.InitializeLabelsMain();
			}
		}

		/// <summary>
		/// The menu tag is the slot index, which equals the array index. Removing index 2 of 5
		/// moves the old 3 and 4 down to 2 and 3, and the relayout binds them to those slots.
		/// </summary>
		private void Shortcut_Delete(object sender, EventArgs e)
		{
			STMenuItem	smiClicked = (STMenuItem)sender;
			int		intTag = smiClicked.Tag;

			pcPrefs.RemoveShortcut(intTag);
			QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
			this.InitializeLabelsMain();
		}

		private void Shortcut_Edit(object sender, EventArgs e)
		{
			STMenuItem	smiClicked= (STMenuItem)sender;
			int intTag = smiClicked.Tag;

			// Only shortcuts with at most one command can be edited; batch shortcuts get a message
			// instead.
			if( pcPrefs.Shortcut[intTag].Command.Length <= 1 )
			{
				EditShortcutForm	formSCEdit = new EditShortcutForm();
				formSCEdit.ShortcutName = pcPrefs.Shortcut[intTag].Name;
				formSCEdit.ShortcutPath = pcPrefs.Shortcut[intTag].Command[0];
				formSCEdit.BringToFront();
				formSCEdit.ShowDialog(this);

				this.pcPrefs.Shortcut[intTag].Name = formSCEdit.ShortcutName;
				this.pcPrefs.Shortcut[intTag].Command[0] = formSCEdit.ShortcutPath;
				// Saving a path also resets the icon to that path, or to the folder icon, so a
				// custom icon chosen earlier is replaced.
				if( System.IO.Directory.Exists(formSCEdit.ShortcutPath) )
					this.pcPrefs.Shortcut[intTag].Icon = "DefaultFolderIcon";
				else
					this.pcPrefs.Shortcut[intTag].Icon = formSCEdit.ShortcutPath;

				QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
				this.InitializeLabelsMain();
			}
			else
			{
				MessageBox.Show(currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.CannotEditBatchShortcuts, 
					currentLanguage.CurrentLanguage.ProgramItems.Program.MessageBoxes.Titles.Global, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void Shortcut_IconChange(object sender, EventArgs e)
		{
			STMenuItem	smiClicked= (STMenuItem)sender;
			int	intTag = smiClicked.Tag;

			ChangeIconForm	frmIconEdit = new ChangeIconForm();

			frmIconEdit.ShortcutIcon = pcPrefs.Shortcut[intTag].Icon;
			frmIconEdit.ShortcutPath = pcPrefs.Shortcut[intTag].Command[0];
			frmIconEdit.ShortcutName = pcPrefs.Shortcut[intTag].Name;
			frmIconEdit.ShowDialog();

			// The icon is saved only when the form reports OK; any other result leaves the prefs
			// unchanged.
			if( frmIconEdit.Result == DialogResult.OK )
			{
				this.pcPrefs.Shortcut[intTag].Icon = frmIconEdit.ShortcutIcon;
				QuickLaunchPrefsSerializer.Serialize(ref pcPrefs);
				this.InitializeLabelsMain();
			}
		}
		#endregion
	}

	/// <summary>
	/// After normal painting, one-pixel strips of the background bitmap are stretched over all four
	/// edges; the top and bottom strips run from -2 to Width + 2. Background has only a setter, and
	/// it must be set before the first paint.
	/// </summary>
	public class SNPButton : Button
	{
		private	Bitmap	bmpBackground;

		public Bitmap Background
		{
			set{ this.bmpBackground = value; }
		}

		public SNPButton()
			:base()
		{
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawImage(this.bmpBackground, -2, 0, this.Width+4, 1);
			e.Graphics.DrawImage(this.bmpBackground, -2, this.Height-1, this.Width+4, 1);
			e.Graphics.DrawImage(this.bmpBackground, 0, 0, 1, this.Height);
			e.Graphics.DrawImage(this.bmpBackground, this.Width-1, 0, 1, this.Height);

		}
	}

	public class STMenuItem : MenuItem
	{
		private int		nTag = -1;
		/// <summary>
		/// An int tag, -1 until set, that carries the slot index from the menu item to its Click
		/// handler.
		/// </summary>
		public int Tag
		{
			get{ return this.nTag; }
			set{ this.nTag = value; }
		}

		public STMenuItem(string Text, EventHandler handler, int ItemTag)
			:base()
		{
			nTag = ItemTag;
			this.Click += new EventHandler(handler);
			this.Text = Text;
		}
	}
}
