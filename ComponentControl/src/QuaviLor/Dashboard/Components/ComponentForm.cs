/*
 * A borderless pop-up form with theme bands that fades in, and can slide in from the right, when
 * prefs enable fading. It fades out and closes when its drawn close button is clicked. The
 * constructor loads the current theme for the band bitmap and text colour. InitializeForm starts
 * the appearance, and StartFadeOut ends it. Both fade timers tick every 50 ms. To get a slide, set
 * ParentLeft before InitializeForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Themer;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.Components
{
    /// <summary>
    /// Summary description for ComponentForm.
    /// </summary>
    public class ComponentForm : System.Windows.Forms.Form
    {
        private System.Drawing.Bitmap bmpGradient;
        private System.Drawing.Bitmap bmpClose;
        private string strTitle;
        public string Title
        {
            get { return strTitle; }
            set { strTitle = value; }
        }
        private System.Drawing.Color ComponentTextColor;
        private System.Windows.Forms.Timer fadeInTimer;
        private System.Windows.Forms.Timer fadeOutTimer;
        /// <summary>
        /// The target X for the slide-in. -1 means "not set", and StartFadeIn then uses the current
        /// X with no slide.
        /// </summary>
        protected int nParentLeft = -1;
        /// <summary>
        /// When true, the fade-out moves the form right by 50 per tick, mirroring the slide-in.
        /// </summary>
        private bool bDoSlide   = false;
        public int ParentLeft
        {
            set { nParentLeft = value; }
        }
        private System.ComponentModel.IContainer components;

        public ComponentForm()
        {
            InitializeComponent();

            // If loading the theme or the close bitmap throws, the error is swallowed. bmpGradient
            // or bmpClose may stay null, and the paint handler's try block absorbs the failed
            // draw.
            double nVersion = 0.00;
            PrefsClass mainPrefs = new PrefsClass();
            PrefsSerializer.Deserialize(ref mainPrefs);
            string strCurrentTheme = mainPrefs.pnPrefs.strCurrentTheme;
            try
            {
                ThemeClass thisTheme = new ThemeClass(strCurrentTheme, ref nVersion);
                bmpGradient          = thisTheme.V2MainBackground;
                bmpClose             = new Bitmap((Application.StartupPath + "\\Images\\window_close.bmp").Replace('\\', System.IO.Path.DirectorySeparatorChar));
                ComponentTextColor   = thisTheme.V2FontColor;
            }
            catch (Exception)
            {
            }
            BackColor = Color.White;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
                // bmpClose is created here and released here; bmpGradient comes from the theme and
                // is not disposed by this form.
                if(bmpClose != null)
                    bmpClose.Dispose();
            }
            base.Dispose( disposing );
        }

        protected void StartFadeIn()
        {
            // No target set means no slide. The fade-in then only raises opacity while Left is
            // held at the current X.
            if(nParentLeft == -1)
            {
                nParentLeft = Location.X;
                bDoSlide = false;
            }
            else
                bDoSlide = true;
            fadeInTimer.Enabled = true;
        }

        protected void StartFadeOut()
        {
            // A fade-in still running would undo the fade-out's steps.
            fadeInTimer.Enabled = false;
            PrefsClass mainPrefs = new PrefsClass();
            PrefsSerializer.Deserialize(ref mainPrefs);
            // With fading off, the form closes at once, without the timer.
            if(mainPrefs.pnPrefs.DoFading == true)
                fadeOutTimer.Enabled = true;
            else
                Close();
        }

        public virtual void InitializeForm()
        {
            PrefsClass mainPrefs = new PrefsClass();
            PrefsSerializer.Deserialize(ref mainPrefs);
            if(mainPrefs.pnPrefs.DoFading == true)
            {
                // The form starts fully transparent so that the fade-in's +0.1 steps build up from
                // 0.
                this.Opacity = 0.0;
                StartFadeIn();
            }
            else
            {
                this.Opacity = 1.0;
                // Without fading the target is still recorded, so a later slide-out has a
                // reference X.
                if(nParentLeft == -1)
                    nParentLeft = this.Location.X;
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fadeInTimer  = new Timer(this.components);
            this.fadeOutTimer = new Timer(this.components);
            this.fadeInTimer.Interval  = 50;
            this.fadeInTimer.Tick     += new EventHandler(fadeInTimer_Tick);
            this.fadeOutTimer.Interval = 50;
            this.fadeOutTimer.Tick    += new EventHandler(fadeOutTimer_Tick);

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(304, 150);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle   = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ComponentForm";
            this.Opacity = 0;
            this.Text = "ComponentPrefsForm";
            this.TransparencyKey = System.Drawing.Color.Firebrick;
            this.MouseDown += new MouseEventHandler(ComponentForm_MouseDown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ComponentForm_Paint);
        }
        #endregion

        private void fadeInTimer_Tick(object sender, System.EventArgs e)
        {
            // Each tick adds 0.1 opacity and moves Left up to 50 pixels toward the target,
            // snapping onto it for the last step.
            this.Opacity += 0.1;

            // For example, Left 250 with target 100 gives 200, 150, then 100.
            if(this.Left <= (nParentLeft + 50))  this.Left  = nParentLeft;
            else                                 this.Left -= 50;

            // The timer stops only when the form has reached the target and Opacity reads exactly
            // 1.0.
            if((this.Left <= nParentLeft)   &&   (this.Opacity == 1.0))  fadeInTimer.Enabled = false;
        }

        private void fadeOutTimer_Tick(object sender, System.EventArgs e)
        {
            // Each tick moves right 50 pixels only if the fade-in slid; opacity falls 0.1 per
            // tick, about ten ticks or half a second.
            if(bDoSlide == true)    this.Left    += 50;
            
            this.Opacity -= 0.1;

            // The form closes only when Opacity reads exactly 0.0.
            if(this.Opacity == 0.0)
            {
                fadeOutTimer.Enabled = false;
                Close();
            }
        }

        private void ComponentForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Pen     penBlack            = new Pen(Color.Black, 1.0F);
            Font fonDashboardFont       = new Font("Verdana", 7.5F, FontStyle.Bold);
            SolidBrush brushTextColor   = new SolidBrush(ComponentTextColor);

            try
            {
                // Header and footer bands 34 pixels tall, and the close image at x Width-26, y 13.
                // A null bitmap from a failed theme load is swallowed here.
                e.Graphics.DrawImage(bmpGradient, 0,                   0, Width, 34);
                e.Graphics.DrawImage(bmpGradient, 0, Height - 34, Width, 34);
                e.Graphics.DrawImage(bmpClose, this.Width  - 26, 13,    13,    13);
            }
            catch (Exception)
            {
            }
            e.Graphics.DrawLine(penBlack, 0,                      0,                  Width,                 0);
            e.Graphics.DrawLine(penBlack, 0,                      0,                  0,                     Height);
            e.Graphics.DrawLine(penBlack, Width - 1,              0,                  Width - 1,             Height);
            e.Graphics.DrawLine(penBlack, 0,                      Height - 1,         Width,                 Height - 1);

            // Separator lines at y 34 and Height-35 mark off the two bands.
            e.Graphics.DrawLine(penBlack, 0,                      34,                 Width,                 34);
            e.Graphics.DrawLine(penBlack, 0,                      Height - 35,        Width,                 Height - 35);
            try
            {
                e.Graphics.DrawString(strTitle, fonDashboardFont, brushTextColor, new Point(10,  13));
            }
            catch (System.NullReferenceException)
            {
            }
            penBlack.Dispose();
            fonDashboardFont.Dispose();
            brushTextColor.Dispose();
        }

        private void ComponentForm_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit box is x Width-25 to Width-14 and y 14 to 25, inside the drawn 13x13 close
            // image.
            if((e.X > (this.Width  - 26)) & (e.X < (this.Width - 13)) &&
               (e.Y > 13)                 & (e.Y < 26))
                StartFadeOut();
        }
    }
}
