/*
 * A dashboard panel base control: it paints a themed body, a title bar, the title and two 13x13
 * title-bar buttons, and it turns clicks on those buttons into requests to the parent form. The
 * host must give it the bitmaps, colour and font through the setters before the first paint.
 * CreateComponentMenu must run before a right-click or SuspendComponent/ResumeComponent, or
 * thisComponentMenu is null. Each call to the parent casts Parent to IMainForm or IMainForm2 and
 * passes this control's Tag as its id, so the parent must implement those interfaces. The explicit
 * interface members forward to the UserControl members.
 */
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;
using System.Drawing;
using System.ComponentModel;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Translation;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.Components
{
    /// <summary>
    /// Summary description for ComponentControl.
    /// </summary>
    public class ComponentControl : System.Windows.Forms.UserControl, IComponentInterface_1_1_518_942
    {
		private LanguageClass currentLanguage;
        public LanguageClass CurrentLanguage
        {
            get { return currentLanguage; }
            set { currentLanguage = value; }
        }

        /// <summary>
        /// Stored and returned only; nothing in this class reads it.
        /// </summary>
        private int nThemeVersion = 1;
        public int ThemeVersion
        {
            get { return nThemeVersion;  }
            set { nThemeVersion = value; }
        }
		
        /// <summary>
        /// Reloaded by PrefsSerializer.Deserialize on start-up, on side switch, on every mouse down
        /// and on every paint, so this field reflects the last load rather than a cached snapshot.
        /// </summary>
        protected PrefsClass mainPrefs = new PrefsClass();

        /// <summary>
        /// Only painting reads this. The mouse handler calls ComponentPrefs for its button area
        /// whether or not the button is drawn.
        /// </summary>
        private bool bHasPrefs = false;
        public bool HasPrefs
        {
            get { return bHasPrefs; }
            set { bHasPrefs = value; }
        }
        
		/// <summary>
		/// Stored for the host through LastHeight and not read by this class.
		/// </summary>
		private int nLastHeight;

        /// <summary>
        /// Each bitmap is assigned through its write-only V2Bmp setter. Dispose releases none of
        /// them, so whoever supplies them keeps ownership.
        /// </summary>
        protected System.Drawing.Bitmap v2bmpMainBackground;
        protected System.Drawing.Bitmap v2bmpComponentBackground;
        protected System.Drawing.Bitmap v2bmpComponentTitleBar;
        protected System.Drawing.Bitmap v2bmpMinimizeButton;
        protected System.Drawing.Bitmap v2bmpMaximizeButton;
        protected System.Drawing.Bitmap v2bmpMinimizeButtonDown;
        protected System.Drawing.Bitmap v2bmpMaximizeButtonDown;
        protected System.Drawing.Bitmap v2bmpPrefsButtonLeft;
        protected System.Drawing.Bitmap v2bmpPrefsButtonRight;
        protected System.Drawing.Bitmap v2bmpPrefsButtonLeftDown;
        protected System.Drawing.Bitmap v2bmpPrefsButtonRightDown;
        protected System.Drawing.Bitmap v2bmpShutdownButton;
        protected System.Drawing.Bitmap v2bmpRestartButton;
        protected System.Drawing.Bitmap v2bmpLogoffButton;
        protected System.Drawing.Bitmap v2bmpHibernateButton;
        protected System.Drawing.Bitmap v2bmpFolderButtonLight;
        protected System.Drawing.Bitmap v2bmpFolderButtonDark;
		
		protected System.Drawing.Color v2colTextColor;
        public System.Drawing.Color ComponentTextColor
        {
            get { return v2colTextColor;}
            set { v2colTextColor     = value;}
        }
		
		protected System.Drawing.Font v2fonComponentFont;
        public System.Drawing.Font ComponentFont
        {
            get { return v2fonComponentFont; }
            set { v2fonComponentFont     = value; }
        }

		/// <summary>
		/// The setters only store the reference. Painting reads the component background, title
		/// bar, prefs and minimize/maximize bitmaps, so those must be non-null before the first
		/// paint. The others are held here for subclasses.
		/// </summary>
		public Bitmap V2BmpMainBackground { set{ v2bmpMainBackground = value;} }
		public Bitmap V2BmpComponentBackground { set{ v2bmpComponentBackground = value;} }
        public Bitmap V2BmpComponentTitleBar{ set{ v2bmpComponentTitleBar = value;} }
		public Bitmap V2BmpMinimizeButton{ set{ v2bmpMinimizeButton = value;} }
		public Bitmap V2BmpMinimizeButtonDown{ set{ v2bmpMinimizeButtonDown = value;} }
		public Bitmap V2BmpMaximizeButton{ set{ v2bmpMaximizeButton = value;} }
		public Bitmap V2BmpMaximizeButtonDown{ set{ v2bmpMaximizeButtonDown = value;} }
		public Bitmap V2BmpPrefsButtonLeft{ set{ v2bmpPrefsButtonLeft = value;} }
		public Bitmap V2BmpPrefsButtonLeftDown{ set{ v2bmpPrefsButtonLeftDown = value;} }
		public Bitmap V2BmpPrefsButtonRight{ set{ v2bmpPrefsButtonRight= value;} }
		public Bitmap V2BmpPrefsButtonRightDown{ set{ v2bmpPrefsButtonRightDown= value;} }
		public Bitmap V2BmpShutdownButton{ set{ v2bmpShutdownButton = value;} }
		public Bitmap V2BmpRestartButton{ set{ v2bmpRestartButton = value;} }
		public Bitmap V2BmpLogoffButton{ set{ v2bmpLogoffButton = value;} }
		public Bitmap V2BmpHibernateButton{ set{ v2bmpHibernateButton = value;} }
		public Bitmap V2BmpFolderButtonLight{ set{ v2bmpFolderButtonLight = value;} }
		public Bitmap V2BmpFolderButtonDark{ set{ v2bmpFolderButtonDark = value;} }
		
		

        /// <summary>
        /// Set by SuspendComponent and cleared by ResumeComponent; this class never reads it, so
        /// subclasses decide what being suspended means.
        /// </summary>
        protected bool bSuspend = false;
        protected string strClassName = "";
        public string ClassName
        {
            get { return strClassName; }
        }
        /// <summary>
        /// Compared with exactly "Right". Any other value, including null, gives the left-side
        /// layout in both painting and hit testing.
        /// </summary>
        private string strSide;
        public string ScreenSide
        {
            get { return strSide; }
            set { strSide = value; }
        }
        /// <summary>
        /// Toggled on each minimize click. When it is false painting shows the maximize bitmap, and
        /// when it is true it shows the minimize bitmap.
        /// </summary>
        private bool  bClosed;
        public bool Closed
        {
            get { return bClosed; }
            set { bClosed = value; }
        }
        /// <summary>
        /// An int Tag that hides Control.Tag, which is an object. Code that holds this control as a
        /// Control sees the other Tag. This value is the id sent with every parent call.
        /// </summary>
        private int   nTag;
        public int Tag
        {
            get { return nTag; }
            set { nTag = value; }
        }
        private string strTitle;
        public string ComponentTitle
        {
            get { return strTitle; }
            set { strTitle = value; }
        }
        private string strBrowserLocation = "";
        public string BrowserLocation
        {
            get { return strBrowserLocation; }
            set { strBrowserLocation = value; }
        }
		
		public int LastHeight
		{
			get {return nLastHeight;}
			set {nLastHeight = value;}
		}
        public Bitmap ComponentBackgroundImage
        {
            get { return v2bmpComponentBackground; }
        }
        /// <summary>
        /// Null until CreateComponentMenu runs.
        /// </summary>
        protected System.Windows.Forms.ContextMenu thisComponentMenu;
        private System.ComponentModel.Container components = null;
		
        public ComponentControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Only the designer container is released here; the supplied bitmaps and font are left to
        /// their owner.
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
        /// Any intialization that the component must do on start up.
        /// </summary>
        virtual public void InitializeControl()
        {
            // A missing prefs file is ignored, so mainPrefs keeps the freshly constructed
            // defaults. Any other exception reaches the caller.
            try
			{
				PrefsSerializer.Deserialize(ref mainPrefs);
			}
			catch (System.IO.FileNotFoundException)
			{
			}
		}

        virtual public void ClosingComponent()
        {
        }

        /// <summary>
        /// Called when ( un ) docking the form so that the component
        /// can perform fonts, styles, other graphical changes.
        /// </summary>
        virtual public void SwitchingSide()
        {
            // update style
            PrefsSerializer.Deserialize(ref mainPrefs);
        }

        /// <summary>
        /// The base refresh and theme hooks do nothing and report true.
        /// </summary>
        virtual public bool RefreshingComponent()
        {
            return true;
        }
        virtual public bool ThemeChanging()
        {
            return true;
        }

        /// <summary>
        /// Creates a custom context menu for the component.
        /// </summary>
        virtual public void CreateComponentMenu()
        {
            // Building a new menu replaces any earlier one, which loses any Resume text set on it.
            thisComponentMenu = new ContextMenu();
            thisComponentMenu.MenuItems.Add(new MenuItem("Remove this Component", new EventHandler(ComponentControl_RemoveThisComponent)));
            // Insertions at index 0 push earlier items down, so the final order is Suspend,
            // separator, Remove.
            thisComponentMenu.MenuItems.Add(0, new MenuItem("-"));
            thisComponentMenu.MenuItems.Add(0, new MenuItem("Suspend this Component",   new EventHandler(SuspendClick)));
        }

        virtual public void NavigateWebLocation()
        {
            // navigate/view/present an associated URL if there is one
        }

        virtual public void ShowPreferences()
        {
            // implemented to show a preferences for the component
        }

        virtual public void SuspendComponent()
        {
            // The menu item is found by its text, so a subclass that renames the item stops this
            // relabelling. With no menu created the loop throws NullReferenceException.
            bSuspend = true;
            for(int a = 0; a < thisComponentMenu.MenuItems.Count; a++)
                if(thisComponentMenu.MenuItems[a].Text == "Suspend this Component")
                    thisComponentMenu.MenuItems[a].Text = "Resume this Component";
        }

        virtual public void ResumeComponent()
        {
            bSuspend = false;
            for(int a = 0; a < thisComponentMenu.MenuItems.Count; a++)
                if(thisComponentMenu.MenuItems[a].Text == "Resume this Component")
                    thisComponentMenu.MenuItems[a].Text = "Suspend this Component";
        }

        /// <summary>
        /// Receives a message from a component.
        /// All message based processing should occur here.
        /// </summary>
        /// <param name="Message"> The message received. </param>
        virtual public void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason)
        {
            // The default is "not handled" with reason 0. Overrides that handle a message set
            // both.
            Handled = false;
            Reason  = 0;
        }

        virtual public void ReceiveMessage(string ComponentClass, string Message, ref bool Handled, ref int Reason)
        {
            Handled = false;
            Reason  = 0;
        }

        /// <summary>
        /// The relay is passed this.Tag as the sender and TargetTag as the receiver; the parent's
        /// result is returned unchanged.
        /// </summary>
        protected int SendMessage(int TargetTag, int Message)
        {
            return ((IMainForm2)Parent).RelayMessage(this.Tag, TargetTag, Message);
        }

        protected int SendMessage(int TargetTag, string Message)
        {
            return ((IMainForm2)Parent).RelayMessage(this.Tag, TargetTag, Message);
        }

        /// <summary>
        /// The lookup is by class name string and returns whatever int the parent gives.
        /// </summary>
        protected int FindComponent(string ComponentClass)
        {
            return ((IMainForm2)Parent).FindComponent(ComponentClass);
        }

        virtual public void CheckThemeElements()
        {
        }

        virtual public void ComponentMinimized()
        {
        }

        virtual public void ComponentMaximized()
        {
        }


        /// <summary>
        /// This native import shares the SendMessage name. Calls with two arguments bind to the
        /// relay overloads above, and calls with four ints bind here.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int _WindowHandler, int _WM_USER, int _data, int _id);

        #region Component Designer generated code
        private void InitializeComponent()
        {
            // 
            // ComponentControl
            // 
            this.Name = "ComponentControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ComponentControl_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ComponentControl_MouseDown);
       }
        #endregion

        /// <summary>
        /// Each helper below casts Parent on every call, so a parent without the interface throws
        /// InvalidCastException, and a null parent causes a NullReferenceException.
        /// </summary>
        protected bool CanResize
        {
            get { return ((IMainForm)this.Parent).CanResize; }
        }

        protected void ComponentResize()
        {
            ((IMainForm)this.Parent).ComponentResize(this.Tag);
        }

        protected void ComponentMinimize()
        {
            ((IMainForm)this.Parent).ComponentMinimize(this.Tag, this.Height);
        }
        protected void ComponentPrefs()
        {
            ((IMainForm)this.Parent).ComponentPrefs(this.Tag);
        }
        protected void HaltAutoHide()
        {
            ((IMainForm2)this.Parent).HaltAutoHide();
        }
        protected void ResumeAutoHide()
        {
            ((IMainForm2)this.Parent).ResumeAutoHide();
        }


        /// <summary>
        /// Dispatches one mouse press. A right-click opens the menu. A left-button press is
        /// hit-tested against the two title-bar buttons, whose positions swap with ScreenSide.
        /// </summary>
        virtual public void ComponentControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Prefs are reloaded before any hit test, on every press.
            PrefsSerializer.Deserialize(ref mainPrefs);
            // The menu opens at the click point relative to this control.
            if(e.Button == MouseButtons.Right)
            {
                thisComponentMenu.Show(this, new Point(e.X, e.Y));
            }
            else if(strSide == "Right")
            {
                // The button band is y 3 to 14. The strict comparisons leave out the edge rows 2
                // and 15 of the drawn 13-pixel images.
                if((e.Y > 2) & (e.Y < 15))
                {
                    // On the right side minimize is at the far right: with Width 200 the hit range
                    // is x 185 to 196. The prefs button is at x 5 to 16.
                    if((e.X > this.Width  - 16) & (e.X < this.Width - 3))
                    {
                        ((IMainForm)this.Parent).ComponentMinimize(this.Tag, this.Height);
                        // The flag is flipped after the parent is told, and Invalidate repaints so
                        // the other button bitmap appears.
                        if(bClosed == true)
                            bClosed = false;
                        else
                            bClosed = true;
                        Invalidate();
                    }
                    else if((e.X >  4) & (e.X < 17))
                        ((IMainForm)this.Parent).ComponentPrefs(this.Tag);
                }
            }
            else
                if((e.Y > 2) & (e.Y < 15))
            {
                // The left layout mirrors the right one: prefs is at the far right and minimize at
                // x 5 to 16, matching where PaintControlV2 draws them.
                if((e.X > this.Width  - 16) & (e.X < this.Width - 3))
                    ((IMainForm)this.Parent).ComponentPrefs(this.Tag);
                else if((e.X >  4) & (e.X < 17))
                {
                    ((IMainForm)this.Parent).ComponentMinimize(this.Tag, this.Height);
                    if(bClosed == true)
                        bClosed = false;
                    else
                        bClosed = true;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// nTag is the same value as Tag, so the parent removes this component by its id.
        /// </summary>
        private void ComponentControl_RemoveThisComponent(object sender, System.EventArgs e)
        {
            ((IMainForm2)this.Parent).RemoveComponent(nTag);
        }


        /// <summary>
        /// Draws the whole control on every paint. The body background is tiled in 3-pixel strips,
        /// the title bar and borders are drawn over it, and the prefs and minimize/maximize buttons
        /// are placed by ScreenSide and Closed.
        /// </summary>
        private void PaintControlV2(object sender, System.Windows.Forms.PaintEventArgs e)
		{    
            // g draws the background bitmap onto itself; everything visible is drawn through
            // e.Graphics.
            Graphics g = Graphics.FromImage(v2bmpComponentBackground);
            SolidBrush brushText = new SolidBrush(v2colTextColor);
            Pen pen                             = new Pen(v2colTextColor);
            g.DrawImage(v2bmpComponentBackground, 0, 0);

            PrefsSerializer.Deserialize(ref mainPrefs);

            // Strips of height 3 are stretched to full width. With Height 100 the loop runs 36
            // times (100/3 + 3) and the last strip starts at y 105, past the bottom edge, so no
            // row is left unfilled.
            for(int y = 0; y < this.Height / 3 + 3; y++)
                e.Graphics.DrawImage(v2bmpComponentBackground, 0, y*3, this.Width, 3);
            // The title bar is stretched to the control width at its own bitmap height, over the
            // tiled body.
            e.Graphics.DrawImage(v2bmpComponentTitleBar, 0, 0, this.Width, v2bmpComponentTitleBar.Height);

            // The top border line is drawn only when Tag is 0; the bottom border is drawn on every
            // paint.
            if(Tag == 0) e.Graphics.DrawLine(pen, 0,              0,               Width,  0);
            e.Graphics.DrawLine(pen, 0,              Height - 1, Width,  Height - 1);

            // The title starts at x 20, to the right of the left 4..17 button slot.
            e.Graphics.DrawString(strTitle, ComponentFont, brushText, 20.0F, 2.0F);

            // The prefs slot is the opposite end from the minimize/maximize button, the same
            // mirror the mouse handler uses.
            if(HasPrefs)
            {
                if(strSide == "Right")
                    e.Graphics.DrawImage(v2bmpPrefsButtonRight, 4, 2, 13, 13);
                else
                    e.Graphics.DrawImage(v2bmpPrefsButtonLeft, this.Width - 16, 2, 13, 13);
            }
            
            if(Closed == false)
            {
                if(strSide == "Right")
                    e.Graphics.DrawImage(v2bmpMaximizeButton, Width - 16, 2, 13, 13);
                else
                    e.Graphics.DrawImage(v2bmpMaximizeButton, 4, 2, 13, 13);
            }
            else
            {
                if(strSide == "Right")
                    e.Graphics.DrawImage(v2bmpMinimizeButton, Width - 16, 2, 13, 13);
                else
                    e.Graphics.DrawImage(v2bmpMinimizeButton, 4, 2, 13, 13);
            }
            // The brush, pen and g are created on each paint and released here.
            g.Dispose();
            brushText.Dispose();
            pen.Dispose();
		}

        virtual public void ComponentControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            PaintControlV2(sender, e);
        }

        private void SuspendClick(object sender, System.EventArgs e)
        {
            // The clicked item's own text decides the direction. Any other text leaves the state
            // unchanged. An override need not call base, so the item's text is set here too.
            if(((MenuItem)sender).Text == "Suspend this Component")
            {
                // SuspendComponent already renames the item in thisComponentMenu. Setting the
                // sender's text again covers a subclass override that does not call base.
                SuspendComponent();
                ((MenuItem)sender).Text = "Resume this Component";
            }
            else if(((MenuItem)sender).Text == "Resume this Component")
            {
                ResumeComponent();
                ((MenuItem)sender).Text = "Suspend this Component";
            }
        }

        /// <summary>
        /// Each explicit member forwards to the UserControl member, so callers that hold the
        /// interface reach the standard WinForms behaviour.
        /// </summary>
        void IComponentInterface_1_1_518_942.Show()
        {
            base.Show();  // base is System.Windows.Forms.UserControl for this class
        }

        void IComponentInterface_1_1_518_942.Hide()
        {
            base.Hide();  // base is System.Windows.Forms.UserControl for this class
        }

        void IComponentInterface_1_1_518_942.Invalidate()
        {
            base.Invalidate();  // base is System.Windows.Forms.UserControl for this class
        }

        Control IComponentInterface_1_1_518_942.Parent
        {
            get 
            { 
                return base.Parent;   // base is System.Windows.Forms.UserControl for this class
            }
            set 
            {
                base.Parent = value;   // base is System.Windows.Forms.UserControl for this class
            }
        }

        int IComponentInterface_1_1_518_942.Top
        {
            get 
            { 
                return base.Top;   // base is System.Windows.Forms.UserControl for this class
            }
            set 
            {
                base.Top = value;   // base is System.Windows.Forms.UserControl for this class
            }
        }

        int IComponentInterface_1_1_518_942.Left
        {
            get 
            { 
                return base.Left;   // base is System.Windows.Forms.UserControl for this class
            }
            set 
            {
                base.Left = value;   // base is System.Windows.Forms.UserControl for this class
            }
        }

        int IComponentInterface_1_1_518_942.Height
        {
            get 
            { 
                return base.Height; // base is System.Windows.Forms.UserControl for this class
            }
            set 
            {
                base.Height = value;   // base is System.Windows.Forms.UserControl for this class
            }
        }

        int IComponentInterface_1_1_518_942.Width
        {
            get 
            { 
                return base.Width;   // base is System.Windows.Forms.UserControl for this class
            }
            set 
            {
                base.Width = value;   // base is System.Windows.Forms.UserControl for this class
            }
        }

        bool IComponentInterface_1_1_518_942.Visible
        {
            get 
            { 
                return base.Visible;   // base is System.Windows.Forms.UserControl for this class
            }
            set 
            {
                base.Visible = value;   // base is System.Windows.Forms.UserControl for this class
            }
        }
    }
}
