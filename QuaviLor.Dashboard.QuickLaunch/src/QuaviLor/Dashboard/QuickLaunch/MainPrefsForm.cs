/*
 * Shows the quick launch preferences held in FormPrefs: the button style and the shortcut list,
 * which can be reordered or trimmed. Every change is written straight into the same
 * QuickLaunchPrefs object. The list is rebuilt from that object after each change, so a list index
 * always equals a shortcut index. FormPrefs must be set before InitializeForm, which reads the
 * saved language, fills the controls and then calls the base form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.QuickLaunch
{
	/// <summary>
	/// Preferences of the quick launch component: buttons or icon grid, the order of the
	/// shortcuts and their removal. Works on FormPrefs itself; the control saves it afterwards.
	/// </summary>
	public class MainPrefsForm : QuaviLor.Dashboard.Components.ComponentForm
	{
		private System.Windows.Forms.Label lblSection1;
		private System.Windows.Forms.RadioButton rbFullButtons;
		private System.Windows.Forms.RadioButton rbIcons;
		private System.Windows.Forms.Label lblSection2;
		private System.Windows.Forms.ListBox lstShortcuts;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnRemove;
		private System.ComponentModel.Container components = null;

		private QuickLaunchPrefs pcPrefs;
		public QuickLaunchPrefs FormPrefs
		{
			get{ return pcPrefs; }
			set{ pcPrefs = value; }
		}

		public MainPrefsForm()
			:base()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		public override void InitializeForm()
		{
			PrefsClass	tempPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref tempPrefs);
			QuaviLor.Dashboard.Translation.LanguageClass currentLanguage = new QuaviLor.Dashboard.Translation.LanguageClass(tempPrefs.pnPrefs.Language);

			this.Title			= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchPrefs.Title;
			lblSection1.Text	= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchPrefs.Section1;
			rbFullButtons.Text	= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchPrefs.Radio4;
			rbIcons.Text		= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchPrefs.Radio3;
			lblSection2.Text	= currentLanguage.CurrentLanguage.ProgramItems.Components.QuicklaunchPrefs.Section2;

			// Setting one radio button unchecks the other, and the handler on rbFullButtons writes
			// the value back, so FullButtons comes out unchanged.
			rbFullButtons.Checked	= pcPrefs.FullButtons;
			rbIcons.Checked			= !pcPrefs.FullButtons;
			FillShortcuts();

			base.InitializeForm();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblSection1 = new System.Windows.Forms.Label();
			this.rbFullButtons = new System.Windows.Forms.RadioButton();
			this.rbIcons = new System.Windows.Forms.RadioButton();
			this.lblSection2 = new System.Windows.Forms.Label();
			this.lstShortcuts = new System.Windows.Forms.ListBox();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSection1
			// 
			this.lblSection1.BackColor = System.Drawing.Color.Transparent;
			this.lblSection1.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Bold);
			this.lblSection1.Location = new System.Drawing.Point(10, 42);
			this.lblSection1.Name = "lblSection1";
			this.lblSection1.Size = new System.Drawing.Size(284, 16);
			this.lblSection1.TabIndex = 0;
			// 
			// rbFullButtons
			// 
			this.rbFullButtons.Location = new System.Drawing.Point(18, 220);
			this.rbFullButtons.Name = "rbFullButtons";
			this.rbFullButtons.Size = new System.Drawing.Size(276, 18);
			this.rbFullButtons.TabIndex = 6;
			this.rbFullButtons.CheckedChanged += new System.EventHandler(this.rbFullButtons_CheckedChanged);
			// 
			// rbIcons
			// 
			this.rbIcons.Location = new System.Drawing.Point(18, 240);
			this.rbIcons.Name = "rbIcons";
			this.rbIcons.Size = new System.Drawing.Size(276, 18);
			this.rbIcons.TabIndex = 7;
			// 
			// lblSection2
			// 
			this.lblSection2.BackColor = System.Drawing.Color.Transparent;
			this.lblSection2.Font = new System.Drawing.Font("Verdana", 7.5F, System.Drawing.FontStyle.Bold);
			this.lblSection2.Location = new System.Drawing.Point(10, 202);
			this.lblSection2.Name = "lblSection2";
			this.lblSection2.Size = new System.Drawing.Size(284, 16);
			this.lblSection2.TabIndex = 5;
			// 
			// lstShortcuts
			// 
			this.lstShortcuts.Location = new System.Drawing.Point(18, 60);
			this.lstShortcuts.Name = "lstShortcuts";
			this.lstShortcuts.Size = new System.Drawing.Size(190, 134);
			this.lstShortcuts.TabIndex = 1;
			// 
			// btnUp
			// 
			this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUp.Location = new System.Drawing.Point(216, 60);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(78, 22);
			this.btnUp.TabIndex = 2;
			this.btnUp.Text = "Move Up";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDown.Location = new System.Drawing.Point(216, 86);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(78, 22);
			this.btnDown.TabIndex = 3;
			this.btnDown.Text = "Move Down";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemove.Location = new System.Drawing.Point(216, 112);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(78, 22);
			this.btnRemove.TabIndex = 4;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// MainPrefsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 300);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnRemove,
																		  this.btnDown,
																		  this.btnUp,
																		  this.lstShortcuts,
																		  this.lblSection2,
																		  this.rbIcons,
																		  this.rbFullButtons,
																		  this.lblSection1});
			this.Name = "MainPrefsForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The list shows the shortcuts in FormPrefs order, so its index is the shortcut's index.
		/// </summary>
		private void FillShortcuts()
		{
			// Cleared first so each rebuild matches the array exactly, with no leftover or
			// duplicate names.
			lstShortcuts.Items.Clear();
			try
			{
				foreach( ShortCutClass shortcut in pcPrefs.Shortcut )
					lstShortcuts.Items.Add(shortcut.Name);
			}
			catch( NullReferenceException ) { } // no shortcuts yet
		}

		private void rbFullButtons_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only this button has a handler. Checking rbIcons unchecks it, so both choices reach
			// FullButtons.
			pcPrefs.FullButtons = rbFullButtons.Checked;
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			int		nSelected = lstShortcuts.SelectedIndex;
			if( nSelected < 0 )
				return;

			// The list index gives the name because the list mirrors FormPrefs; the move itself is
			// done by name.
			pcPrefs.MoveShortcutUp(pcPrefs.Shortcut[nSelected].Name);
			FillShortcuts();
			// The selection follows the moved entry: from index 2 it goes to 1, and at the top it
			// stays at 0.
			lstShortcuts.SelectedIndex = Math.Max(nSelected - 1, 0);
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			int		nSelected = lstShortcuts.SelectedIndex;
			if( nSelected < 0 )
				return;

			pcPrefs.MoveShortcutDown(pcPrefs.Shortcut[nSelected].Name);
			FillShortcuts();
			// Capped at the last entry: with three shortcuts and index 2 selected, the selection
			// stays at 2.
			lstShortcuts.SelectedIndex = Math.Min(nSelected + 1, lstShortcuts.Items.Count - 1);
		}

		/// <summary>
		/// The name goes into Exceptions too, so the next start does not add a Quick Launch file
		/// of that name back.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			int		nSelected = lstShortcuts.SelectedIndex;
			if( nSelected < 0 )
				return;

			// The name is read before RemoveShortcut, because after removal that index holds the
			// next shortcut.
			pcPrefs.Exceptions.AddException(pcPrefs.Shortcut[nSelected].Name);
			pcPrefs.RemoveShortcut(nSelected);
			// Rebuilding clears the items, so nothing stays selected afterwards.
			FillShortcuts();
		}
	}
}
