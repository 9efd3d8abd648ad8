/*
 * Defines the contract a dashboard component presents to its host. Through it the host places the
 * component in a parent Control, sets its text styling, language and theme images, and reads or
 * sets its state flags. It also drives the component's lifecycle and theme changes and passes it
 * messages. Any implementing class must supply every member listed here.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.Components
{
    public interface IComponentInterface_1_1_x_x
    {
        #region Properties
        #region Placement
        Control Parent { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        #endregion Placement

        #region Component Items
        Color ComponentTextColor { get; set; }
        Font ComponentFont { get; set; }
        string ComponentTitle { get; set; }
        #endregion Component Items

        #region Other Language Elements
        LanguageClass CurrentLanguage { get; set; }
        #endregion Other Language Elements

        #region Other System Elements
        int Tag { get; set; }
        /// <summary>
        /// ThemeVersion has only a setter, so a caller holding this interface can assign the value
        /// but cannot read it back.
        /// </summary>
        int ThemeVersion { set; }
        int LastHeight { get; set; }
        bool Closed { get; set; }
        bool Visible { get; set; }
        bool HasPrefs { get; set; }
        /// <summary>
        /// ClassName has only a getter, so through this interface the implementation alone decides
        /// its value.
        /// </summary>
        string ClassName { get; }
        string BrowserLocation { get; set; }
        string ScreenSide { get; set; }
        #endregion Other System Elements

        #region V2 Component Images
        /// <summary>
        /// Every V2 image property has only a setter, so the host can push theme bitmaps but cannot
        /// read them back through this interface.
        /// </summary>
        Bitmap V2BmpMainBackground { set; }
        Bitmap V2BmpComponentBackground { set; }
        Bitmap V2BmpComponentTitleBar { set; }
        Bitmap V2BmpMinimizeButton { set; }
        Bitmap V2BmpMaximizeButton { set; }
        Bitmap V2BmpMinimizeButtonDown { set; }
        Bitmap V2BmpMaximizeButtonDown { set; }
        Bitmap V2BmpPrefsButtonLeft { set; }
        Bitmap V2BmpPrefsButtonRight { set; }
        Bitmap V2BmpPrefsButtonLeftDown { set; }
        Bitmap V2BmpPrefsButtonRightDown { set; }
        Bitmap V2BmpShutdownButton { set; }
        Bitmap V2BmpRestartButton { set; }
        Bitmap V2BmpLogoffButton { set; }
        Bitmap V2BmpHibernateButton { set; }
        Bitmap V2BmpFolderButtonLight { set; }
        Bitmap V2BmpFolderButtonDark { set; }
        #endregion V2 Component Images
        #endregion Properties

        #region Methods
        #region System Methods
        void CreateComponentMenu();
        void ClosingComponent();
        void InitializeControl();
        void ShowPreferences();
        void SwitchingSide();
        /// <summary>
        /// RefreshingComponent and ThemeChanging return a bool, so the caller gets a yes-or-no
        /// result from each.
        /// </summary>
        bool RefreshingComponent();
        bool ThemeChanging();
        #endregion System Methods

        #region Communication
        /// <summary>
        /// Handled and Reason are passed by ref, so the receiver can write its outcome into the
        /// caller's variables.
        /// </summary>
        void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason);
        /// <summary>
        /// Same contract as the int overload, but the message arrives as a string.
        /// </summary>
        void ReceiveMessage(string ComponentClass, string Message, ref bool Handled, ref int Reason);
        #endregion Communication

        #region Standard Methods
        #region Static Methods
        void SuspendComponent();
        void ResumeComponent();
        #endregion Static Methods

        #region Control Methods
        void CheckThemeElements();
        void ComponentMinimized();
        void ComponentMaximized();
        void Show();
        void Hide();
        /// <summary>
        /// The interface does not inherit IDisposable, so a using statement on this type will not
        /// compile and callers must call Dispose themselves.
        /// </summary>
        void Dispose();
        void Invalidate();
        #endregion Control Methods
        #endregion Standard Methods
        #endregion Methods
    }
}
