/*
 * Shows the components that failed to load, one row per ComponentCreateError taken from ErrorList.
 * On load, captions and column headings come from the InitializeErrorForm strings of the saved
 * language, and each row stores its error object in Tag. Selecting a row copies the component
 * name, cause and inner exception text into the detail labels and the read-only text box. Rows are
 * built once, in the Load handler, so ErrorList must be set before the form is shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Lists the components that could not be created; ErrorList holds ComponentCreateError
	/// objects. Selecting one shows its cause and the exception text.
	/// </summary>
	public class InitializeErrorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts as an empty list, so a form shown without errors lists nothing. Setting it to
		/// null would make the Load loop throw.
		/// </summary>
		private ArrayList alErrorList = new ArrayList(0);
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.ComponentModel.Container components = null;

		public ArrayList ErrorList
		{
			get { return alErrorList; }
			set { alErrorList = value; }
		}

		public InitializeErrorForm()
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
			this.label1 = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(464, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Some components could not be loaded.";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3});
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(8, 32);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(464, 112);
			this.listView1.TabIndex = 1;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Component";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Class";
			this.columnHeader2.Width = 180;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Error";
			this.columnHeader3.Width = 160;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 152);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(464, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Select a component to see the details.";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 176);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Component:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(96, 176);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(376, 16);
			this.label6.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 5;
			this.label5.Text = "Cause:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(96, 200);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(376, 32);
			this.label7.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 240);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Error:";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(96, 240);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(376, 88);
			this.textBox1.TabIndex = 8;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(397, 336);
			this.button1.Name = "button1";
			this.button1.TabIndex = 9;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// InitializeErrorForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 368);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.textBox1,
																		  this.label4,
																		  this.label7,
																		  this.label5,
																		  this.label6,
																		  this.label3,
																		  this.label2,
																		  this.listView1,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InitializeErrorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Codename: Dashboard";
			this.Load += new System.EventHandler(this.InitializeErrorForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void InitializeErrorForm_Load(object sender, System.EventArgs e)
		{
			PrefsClass pcPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcPrefs);
			LanguageClass currentLanguage = new LanguageClass(pcPrefs.pnPrefs.Language);
			InitializeErrorFormClass strings = currentLanguage.CurrentLanguage.ProgramItems.ProgramScreens.InitializeErrorForm;
			Text = strings.Title;
			label1.Text = strings.Label1;
			label2.Text = strings.Label2;
			label3.Text = strings.Label3;
			label4.Text = strings.Label4;
			label5.Text = strings.Label5;
			listView1.Columns[0].Text = strings.Heading1;
			listView1.Columns[1].Text = strings.Heading2;
			listView1.Columns[2].Text = strings.Heading3;
			button1.Text = currentLanguage.CurrentLanguage.ProgramItems.Program.General.OK;

			// foreach casts each element, so any element that is not a ComponentCreateError throws
			// InvalidCastException here.
			foreach (ComponentCreateError cce in alErrorList)
			{
				ListViewItem errorItem = new ListViewItem(cce.ComponentName);
				errorItem.SubItems.Add(cce.ComponentClass);
				errorItem.SubItems.Add(cce.ErrorMessage);
				// Storing the whole error object lets the selection handler show ErrorCause and
				// InnerException, which have no column.
				errorItem.Tag = cce;
				listView1.Items.Add(errorItem);
			}
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The event also fires when the selection is cleared, including between deselecting
			// one row and selecting the next. Returning early keeps the previous details visible.
			if (listView1.SelectedItems.Count == 0)
				return;
			// MultiSelect is off, so index 0 is the only selected row.
			ComponentCreateError cce = (ComponentCreateError)listView1.SelectedItems[0].Tag;
			label6.Text = cce.ComponentName;
			label7.Text = cce.ErrorCause;
			textBox1.Text = cce.InnerException;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
