using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuaviLor.Dashboard.Components
{
    /// <summary>
    /// Interface mit der Komponenten angesprochen oder verbunden werden.
    /// </summary>
    public class IComponentInterface
    {
        /// <summary>
        /// This is the only state the wrapper keeps. Every member casts it again on each call and
        /// caches nothing. Whichever object is stored here decides, call by call, which interface
        /// version is used.
        /// </summary>
        private Object oCast;

        /// <summary>
        /// Erhält das gecastete Objekt
        /// </summary>
        public Object CastedObject
        {
            get { return oCast; }
            // A new object takes effect on the next member call, because no cast result is kept.
            // If the stored value is null, the cast itself succeeds, but the first member access
            // then throws NullReferenceException. That exception is not caught anywhere in this
            // class.
            set { oCast = value; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="Casted"></param>
        public IComponentInterface(Object Casted)
        {
            // No check is made here. A null argument or an object that implements neither
            // interface is accepted. An object that implements neither turns getters into their
            // fixed defaults and setters and void calls into silent no-ops.
            oCast = Casted;
        }

        /// <summary>
        /// Setzt die Sprache
        /// </summary>
        public QuaviLor.Dashboard.Translation.LanguageClass CurrentLanguage
        {
            set
            {
                // The language can only reach the newer interface. An object that implements just
                // the older one never sees the value, and no error is raised.
                try { ((IComponentInterface_1_1_518_942)oCast).CurrentLanguage = value; return; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Typ des Parents
        /// </summary>
        public Control Parent
        {
            get
            {
                // Every member follows this pattern. It casts to the newer interface first and
                // falls through only on InvalidCastException. The catch also covers an
                // InvalidCastException thrown inside the component's own getter or setter, so such
                // a failure silently falls back to the older interface or the default.
                try { return ((IComponentInterface_1_1_518_942)oCast).Parent; }
                catch (InvalidCastException ep) { }

                // This is reached only when the newer cast failed. An object implementing both
                // interfaces is therefore always served by the newer one.
                try { return ((IComponentInterface_1_0_439_728)oCast).Parent; }
                catch (InvalidCastException ep) { }

                // With neither interface present, the host gets no parent rather than an
                // exception, so callers must expect null.
                return null;
            }
            set
            {
                // The return after a successful newer set is what keeps an object implementing
                // both interfaces from being written twice. Without it, the older implementation
                // would receive the same value a second time.
                try { ((IComponentInterface_1_1_518_942)oCast).Parent = value; return; }
                catch (InvalidCastException ep) { }

                // This setter has no return and nothing follows it. If this cast also fails, the
                // value is dropped without notice.
                try { ((IComponentInterface_1_0_439_728)oCast).Parent = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Letzte Höhe einer Komponente
        /// </summary>
        public int LastHeight
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).LastHeight; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).LastHeight; }
                catch (InvalidCastException ep) { }

                // 100 is the height reported when neither interface matches. It differs from the
                // other size defaults, so a caller cannot tell a real height of 100 from a missing
                // component.
                return 100;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).LastHeight = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).LastHeight = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Top Eigenschaft
        /// </summary>
        public int Top
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Top; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Top; }
                catch (InvalidCastException ep) { }

                // -1 marks "no component" for Top. A real position of -1 reads the same.
                return -1;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Top = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Top = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Left Eigenschaft
        /// </summary>
        public int Left
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Left; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Left; }
                catch (InvalidCastException ep) { }

                // Left uses the same -1 default as Top.
                return -1;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Left = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Left = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Height Eigenschaft
        /// </summary>
        public int Height
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Height; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Height; }
                catch (InvalidCastException ep) { }

                // Height falls back to 0, not -1 like Width, Top and Left. A caller testing for -1
                // will not detect the missing case here.
                return 0;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Height = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Height = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Width Eigenschaft
        /// </summary>
        public int Width
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Width; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Width; }
                catch (InvalidCastException ep) { }

                // -1 is the width default when no interface matches.
                return -1;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Width = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Width = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Tag Eigenschaft
        /// </summary>
        public int Tag
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Tag; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Tag; }
                catch (InvalidCastException ep) { }

                // -1 is the Tag default when no interface matches. A stored Tag of -1 cannot be
                // told apart from it.
                return -1;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Tag = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Tag = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Closed Eigenschaft
        /// </summary>
        public bool Closed
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Closed; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Closed; }
                catch (InvalidCastException ep) { }

                // An object without either interface reads as not closed.
                return false;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Closed = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Closed = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Sichtbarkeit Eigenschaft
        /// </summary>
        public bool Visible
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).Visible; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).Visible; }
                catch (InvalidCastException ep) { }

                // An object without either interface reads as not visible.
                return false;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).Visible = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).Visible = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Zeigt ob die Komponente Prefs hat
        /// </summary>
        public bool HasPrefs
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).HasPrefs; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).HasPrefs; }
                catch (InvalidCastException ep) { }

                // Without an interface the component reads as having no preferences.
                return false;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).HasPrefs = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).HasPrefs = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Farbe des Textes in den Komponenten
        /// </summary>
        public Color ComponentTextColor
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).ComponentTextColor; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).ComponentTextColor; }
                catch (InvalidCastException ep) { }

                // White is returned for objects with neither interface.
                return Color.White;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).ComponentTextColor = value; return; }
                catch (InvalidCastException ep) { }

                // For the older interface the colour is written to two members, V2ColFontColor
                // first and then ComponentTextColor. Both sit in one try, so if the first write
                // throws InvalidCastException, the second is skipped.
                try
                {
                    ((IComponentInterface_1_0_439_728)oCast).V2ColFontColor = value;
                    ((IComponentInterface_1_0_439_728)oCast).ComponentTextColor = value;
                }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Titel der Komponente
        /// </summary>
        public string ComponentTitle
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).ComponentTitle; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).ComponentTitle; }
                catch (InvalidCastException ep) { }

                // A null title means neither interface matched. Callers must handle null before
                // using the string.
                return null;
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).ComponentTitle = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).ComponentTitle = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Erhält den Classname
        /// </summary>
        public string ClassName
        {
            // This member is read-only on both interfaces, so the wrapper offers no setter either.
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).ClassName; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).ClassName; }
                catch (InvalidCastException ep) { }

                // A null class name means neither interface matched. Code that compares class
                // names should expect null.
                return null;
            }
        }

        /// <summary>
        /// Setzt das Hauptmenühintergrund
        /// </summary>
        public Bitmap v2BmpMainBackground
        {
            set
            {
                // Theme bitmaps are passed on as the same references, without conversion. Every
                // image setter below follows this newer-then-older order, and each is write-only,
                // as on the interfaces.
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpMainBackground = value; return; }
                catch (InvalidCastException ep) { }

                // The older interface also declares Bmp* members such as BmpTitleBack. No wrapper
                // member writes them, so they are set only by code that talks to the older
                // interface directly.
                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpMainBackground = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den Komponentenhintergrund
        /// </summary>
        public Bitmap v2BmpComponentBackground
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpComponentBackground = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpComponentBackground = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den Titelbalken
        /// </summary>
        public Bitmap v2BmpComponentTitleBar
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpComponentTitleBar = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpComponentTitleBar = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den Minimieren-Button
        /// </summary>
        public Bitmap v2BmpMinimizeButton
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpMinimizeButton = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpMinimizeButton = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den Minimieren-Button (Down)
        /// </summary>
        public Bitmap v2BmpMinimizeButtonDown
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpMinimizeButtonDown = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpMinimizeButtonDown = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den Maximieren-Button
        /// </summary>
        public Bitmap v2BmpMaximizeButton
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpMaximizeButton = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpMaximizeButton = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den Maximieren-Button (Down)
        /// </summary>
        public Bitmap v2BmpMaximizeButtonDown
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpMaximizeButtonDown = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpMaximizeButtonDown = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den PrefsButton links
        /// </summary>
        public Bitmap v2BmpPrefsButtonLeft
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpPrefsButtonLeft = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpPrefsButtonLeft = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den PrefsButton links (Down)
        /// </summary>
        public Bitmap v2BmpPrefsButtonLeftDown
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpPrefsButtonLeftDown = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpPrefsButtonLeftDown = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt des PrefsButtons rechts
        /// </summary>
        public Bitmap v2BmpPrefsButtonRight
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpPrefsButtonRight = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpPrefsButtonRight = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den PrefsButton rechts (Down)
        /// </summary>
        public Bitmap v2BmpPrefsButtonRightDown
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpPrefsButtonRightDown = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpPrefsButtonRightDown = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den ShutdownButton
        /// </summary>
        public Bitmap v2BmpShutdownButton
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpShutdownButton = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpShutdownButton = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den RestartButton
        /// </summary>
        public Bitmap v2BmpRestartButton
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpRestartButton = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpRestartButton = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den LogoffButton
        /// </summary>
        public Bitmap v2BmpLogoffButton
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpLogoffButton = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpLogoffButton = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den HibernateButton
        /// </summary>
        public Bitmap v2BmpHibernateButton
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpHibernateButton = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpHibernateButton = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den FolderButtonLight
        /// </summary>
        public Bitmap v2BmpFolderButtonLight
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpFolderButtonLight = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpFolderButtonLight = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Setzt den FolderButtonDark
        /// </summary>
        public Bitmap v2BmpFolderButtonDark
        {
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).V2BmpFolderButtonDark = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).V2BmpFolderButtonDark = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Version des Themas
        /// </summary>
        public int ThemeVersion
        {
            set
            {
                // The theme version is write-only. The host cannot read back what a component
                // holds.
                try { ((IComponentInterface_1_1_518_942)oCast).ThemeVersion = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).ThemeVersion = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Seite an der das Programm angedockt ist
        /// </summary>
        public string ScreenSide
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).ScreenSide; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).ScreenSide; }
                catch (InvalidCastException ep) { }

                // An empty string, not null, is the default for the docked side. This differs from
                // ComponentTitle and ClassName.
                return "";
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).ScreenSide = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).ScreenSide = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Pfad wo die Browser.exe liegt
        /// </summary>
        public string BrowserLocation
        {
            get
            {
                try { return ((IComponentInterface_1_1_518_942)oCast).BrowserLocation; }
                catch (InvalidCastException ep) { }

                try { return ((IComponentInterface_1_0_439_728)oCast).BrowserLocation; }
                catch (InvalidCastException ep) { }

                // An empty string is the browser path default when no interface matches.
                return "";
            }
            set
            {
                try { ((IComponentInterface_1_1_518_942)oCast).BrowserLocation = value; return; }
                catch (InvalidCastException ep) { }

                try { ((IComponentInterface_1_0_439_728)oCast).BrowserLocation = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Erhält die Schriftart
        /// </summary>
        public Font ComponentFont
        {
            get
            {
                // Unlike ComponentTextColor, the font is read only from the newer interface.
                // Older-only objects always report null.
                try { return ((IComponentInterface_1_1_518_942)oCast).ComponentFont; }
                catch (InvalidCastException ep) { }

                return null;
            }
            set{
                try { ((IComponentInterface_1_1_518_942)oCast).ComponentFont = value; return; }
                catch (InvalidCastException ep) { }

                // The older interface takes the font under the name V2FonTextFont, not
                // ComponentFont.
                try { ((IComponentInterface_1_0_439_728)oCast).V2FonTextFont = value; }
                catch (InvalidCastException ep) { }
            }
        }

        /// <summary>
        /// Lässt das Programm ein Menü erstellen (Versionsabhängig)
        /// </summary>
        public void CreateComponentMenu()
        {
            // Void calls use the same order as setters. The return prevents a second call on an
            // object that implements both versions.
            try { ((IComponentInterface_1_1_518_942)oCast).CreateComponentMenu(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).CreateComponentMenu(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Lässt das Programm bei Closed = true selbstständig löschen	
        /// </summary>

        public void ClosingComponent()
        {
            // ClosingComponent is dispatched like the other void calls. If neither interface
            // matches, nothing happens.
            try { ((IComponentInterface_1_1_518_942)oCast).ClosingComponent(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).ClosingComponent(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Zum Initialisieren von Controls
        /// </summary>	
        public void InitializeControl()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).InitializeControl(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).InitializeControl(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Lässt das Programm das Einstellungsmenü öffnen
        /// </summary>
        public void ShowPreferences()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).ShowPreferences(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).ShowPreferences(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Blendet die Komponente ein. (Elemente sind weiterhin verfügbar)
        /// </summary>
        public void Show()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).Show(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).Show(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Blendet die Komponente aus. (Elemente sind nicht mehr verfügbar)
        /// </summary>
        public void Hide()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).Hide(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).Hide(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Löscht die Komponente.
        /// </summary>
        public void Dispose()
        {
            // This forwards to the component's Dispose. The wrapper itself holds no resources, and
            // calling it on an object with neither interface does nothing.
            try { ((IComponentInterface_1_1_518_942)oCast).Dispose(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).Dispose(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Invalidiert die Komponente.
        /// </summary>
        public void Invalidate()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).Invalidate(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).Invalidate(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Wird von der Hauptanwendung aufgerufen, bevor die Komponente neu gezeichnet wird. Gibt diese false zurück, wird der Frame in der Hauptanwendung nicht gezeichnet.
        /// </summary>
        public bool RefreshingComponent()
        {
            // No return statement follows, because returning the component's result already ends
            // the method.
            try { return ((IComponentInterface_1_1_518_942)oCast).RefreshingComponent(); }
            catch (InvalidCastException ep) { }

            try { return ((IComponentInterface_1_0_439_728)oCast).RefreshingComponent(); }
            catch (InvalidCastException ep) { }

            // False is also the answer when neither interface matches. According to the documented
            // contract, that suppresses drawing of the frame in the host.
            return false;
        }

        /// <summary>
        /// Wird von der Hauptanwendung aufgerufen, wenn sich das Theme ändert. Falls es sich ändern darf, wird "wahr" zurückgegeben.
        /// </summary>
        /// <returns></returns>
        public bool ThemeChanging()
        {
            try { return ((IComponentInterface_1_1_518_942)oCast).ThemeChanging(); }
            catch (InvalidCastException ep) { }

            try { return ((IComponentInterface_1_0_439_728)oCast).ThemeChanging(); }
            catch (InvalidCastException ep) { }

            // Returning false when neither interface matches means the theme change is treated as
            // not allowed for such an object.
            return false;
        }

        /// <summary>
        /// Wenn sich die Seite ändert an die das Programm angedockt ist.
        /// </summary>
        public void SwitchingSide()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).SwitchingSide(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).SwitchingSide(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Wenn eine Nachricht an alle Komponenten gesendet wird. Falls die Nachricht gelesen wurde sie mit Handled = true bestätigen.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason)
        {
            // Handled and Reason pass straight through by reference. When neither interface
            // matches, both keep the values the caller passed in. The caller should therefore
            // initialise Handled to false before broadcasting.
            try { ((IComponentInterface_1_1_518_942)oCast).ReceiveMessage(ComponentClass, Message, ref Handled, ref Reason); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).ReceiveMessage(ComponentClass, Message, ref Handled, ref Reason); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Wenn eine Nachricht an alle Komponenten gesendet wird. Falls die Nachricht gelesen wurde sie mit Handled = true bestätigen.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public void ReceiveMessage(string ComponentClass, string Message, ref bool Handled, ref int Reason)
        {
            // This overload differs only in carrying the message as a string. It uses the same
            // dispatch order and leaves the ref values unchanged on a miss.
            try { ((IComponentInterface_1_1_518_942)oCast).ReceiveMessage(ComponentClass, Message, ref Handled, ref Reason); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).ReceiveMessage(ComponentClass, Message, ref Handled, ref Reason); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Pausiert die Komponente
        /// </summary>
        public void SuspendComponent()
        {
            // Suspend and resume are forwarded separately. The wrapper does not track whether a
            // component is currently suspended, so unpaired calls reach the component as they are.
            try { ((IComponentInterface_1_1_518_942)oCast).SuspendComponent(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).SuspendComponent(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Startet die Komponente neu, falls sie pausiert wurde. (Z.B. nach ShowForm()-Methode)
        /// </summary>
        public void ResumeComponent()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).ResumeComponent(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).ResumeComponent(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Aktiviert bzw. deakivert Elemente, die vom Theme abhängig sind.
        /// </summary>
        public void CheckThemeElements()
        {
            try { ((IComponentInterface_1_1_518_942)oCast).CheckThemeElements(); return; }
            catch (InvalidCastException ep) { }

            try { ((IComponentInterface_1_0_439_728)oCast).CheckThemeElements(); }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Komponente wurde minimiert und sichtbar
        /// </summary>
        public void ComponentMinimized()
        {
            // This notification exists only on the newer interface. Older-only components are
            // never told about minimising.
            try { ((IComponentInterface_1_1_518_942)oCast).ComponentMinimized(); return; }
            catch (InvalidCastException ep) { }
        }

        /// <summary>
        /// Komponente wurde maximiert und kann gesehen werden
        /// </summary>
        public void ComponentMaximized()
        {
            // This notification is likewise newer-only. The return is not needed because nothing
            // follows it.
            try { ((IComponentInterface_1_1_518_942)oCast).ComponentMaximized(); return; }
            catch (InvalidCastException ep) { }
        }
    }

    /// <summary>
    /// Supportinterface für StopControlCenter Komponenten
    /// </summary>
    public interface IComponentInterface_1_0_439_728
    {
        /// <summary>
        /// Typ des Parents
        /// </summary>
        System.Windows.Forms.Control Parent { get; set; }

        /// <summary>
        /// Top Eigenschaft
        /// </summary>
        int Top { get; set; }

        /// <summary>
        /// Left Eigenschaft
        /// </summary>
        int Left { get; set; }

        /// <summary>
        /// Height Eigenschaft
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Width Eigenschaft
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Tag Eigenschaft
        /// </summary>
        int Tag { get; set; }

        /// <summary>
        /// Version des Themas
        /// </summary>
        int ThemeVersion { set; }

        /// <summary>
        /// Letzte Höhe einer Komponente
        /// </summary>
        int LastHeight { get; set; }

        /// <summary>
        /// Closed Eigenschaft
        /// </summary>
        bool Closed { get; set; }

        /// <summary>
        /// Sichtbarkeit Eigenschaft
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Zeigt ob die Komponente Prefs hat
        /// </summary>
        bool HasPrefs { get; set; }

        /// <summary>
        /// BackColor Eigenschaft
        /// </summary>
        System.Drawing.Color BackColor { get; set; }

        /// <summary>
        /// Farbe des Textes in den Komponenten
        /// </summary>
        System.Drawing.Color ComponentTextColor { get; set; }

        /// <summary>
        /// Websafecolor für Webkomponentenbrowser. Format: '#123456' oder gültige Farbe ('red','green')
        /// </summary>
        string ComponentWebColor { get; set; }

        /// <summary>
        /// Titel der Komponente
        /// </summary>
        string ComponentTitle { get; set; }

        /// <summary>
        /// Adresse auf der der Browser die Home-Seite öffnet.
        /// </summary>
        string WebLocation { get; set; }

        /// <summary>
        /// Erhält den Classname
        /// </summary>
        string ClassName { get; }

        /// <summary>
        /// Pfad wo die Browser.exe liegt
        /// </summary>
        string BrowserLocation { get; set; }

        /// <summary>
        /// Seite an der das Programm angedockt ist
        /// </summary>
        string ScreenSide { get; set; }

        /// <summary>
        /// Lässt das Programm ein Menü erstellen (Versionsabhängig)
        /// </summary>
        void CreateComponentMenu();

        /// <summary>
        /// Lässt das Programm bei Closed = true selbstständig löschen	
        /// </summary>
        void ClosingComponent();

        /// <summary>
        /// Zum Initialisieren von Controls
        /// </summary>	
        void InitializeControl();

        /// <summary>
        /// Lässt das Programm das Einstellungsmenü öffnen
        /// </summary>
        void ShowPreferences();

        /// <summary>
        /// Wenn sich die Seite ändert an die das Programm angedockt ist.
        /// </summary>
        void SwitchingSide();

        /// <summary>
        /// Wird von der Hauptanwendung aufgerufen, bevor die Komponente neu gezeichnet wird. Gibt diese false zurück, wird der Frame in der Hauptanwendung nicht gezeichnet.
        /// </summary>
        bool RefreshingComponent();

        /// <summary>
        /// Wird von der Hauptanwendung aufgerufen, wenn sich das Theme ändert. Falls es sich ändern darf, wird "wahr" zurückgegeben.
        /// </summary>
        /// <returns></returns>
        bool ThemeChanging();

        /// <summary>
        /// Wenn eine Nachricht an alle Komponenten gesendet wird. Falls die Nachricht gelesen wurde sie mit Handled = true bestätigen.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason);

        /// <summary>
        /// Wenn eine Nachricht an alle Komponenten gesendet wird. Falls die Nachricht gelesen wurde sie mit Handled = true bestätigen.
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        void ReceiveMessage(string ComponentClass, string Message, ref bool Handled, ref int Reason);

        /// <summary>
        /// Pausiert die Komponente
        /// </summary>
        void SuspendComponent();

        /// <summary>
        /// Startet die Komponente neu, falls sie pausiert wurde. (Z.B. nach ShowForm()-Methode)
        /// </summary>
        void ResumeComponent();

        /// <summary>
        /// Aktiviert bzw. deakivert Elemente, die vom Theme abhängig sind.
        /// </summary>
        void CheckThemeElements();

        /// <summary>
        /// Blendet die Komponente ein. (Elemente sind weiterhin verfügbar)
        /// </summary>
        void Show();

        /// <summary>
        /// Blendet die Komponente aus. (Elemente sind nicht mehr verfügbar)
        /// </summary>
        void Hide();

        /// <summary>
        /// Löscht die Komponente.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Invalidiert die Komponente.
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Setzt den BmpTitleBack
        /// </summary>
        System.Drawing.Bitmap BmpTitleBack { set; }

        /// <summary>
        /// Setzt den BmpTitleLeft
        /// </summary>
        System.Drawing.Bitmap BmpTitleLeft { set; }

        /// <summary>
        /// Setzt den BmpTitleRight
        /// </summary>
        System.Drawing.Bitmap BmpTitleRight { set; }

        /// <summary>
        /// Setzt den BmpTitleLeft1
        /// </summary>
        System.Drawing.Bitmap BmpTitleLeft1 { set; }

        /// <summary>
        /// Setzt den BmpTitleRight1
        /// </summary>
        System.Drawing.Bitmap BmpTitleRight1 { set; }

        /// <summary>
        /// Setzt den BmpTitleLeft3
        /// </summary>
        System.Drawing.Bitmap BmpTitleLeft3 { set; }

        /// <summary>
        /// Setzt den BmpTitleRight3
        /// </summary>
        System.Drawing.Bitmap BmpTitleRight3 { set; }

        /// <summary>
        /// Setzt den BmpMinButton
        /// </summary>
        System.Drawing.Bitmap BmpMinButton { set; }

        /// <summary>
        /// Setzt das BmpOutButton
        /// </summary>
        System.Drawing.Bitmap BmpOutButton { set; }

        /// <summary>
        /// Setze den BmpOpenButton
        /// </summary>
        System.Drawing.Bitmap BmpOpenButton { set; }

        /// <summary>
        /// Setze das BmpLeft
        /// </summary>
        System.Drawing.Bitmap BmpLeft { set; }

        /// <summary>
        /// Setze das BmpRight
        /// </summary>
        System.Drawing.Bitmap BmpRight { set; }

        /// <summary>
        /// Setze das BmpFolderLight
        /// </summary>
        System.Drawing.Bitmap BmpFolderLight { set; }

        /// <summary>
        /// Setze das BmpFolderDark
        /// </summary>
        System.Drawing.Bitmap BmpFolderDark { set; }

        /// <summary>
        /// Setzt das Hauptmenühintergrund
        /// </summary>
        System.Drawing.Bitmap V2BmpMainBackground { set; }

        /// <summary>
        /// Setzt den Komponentenhintergrund
        /// </summary>
        System.Drawing.Bitmap V2BmpComponentBackground { set; }

        /// <summary>
        /// Setzt den Titelbalken
        /// </summary>
        System.Drawing.Bitmap V2BmpComponentTitleBar { set; }

        /// <summary>
        /// Setzt den Minimieren-Button
        /// </summary>
        System.Drawing.Bitmap V2BmpMinimizeButton { set; }

        /// <summary>
        /// Setzt den Maximieren-Button
        /// </summary>
        System.Drawing.Bitmap V2BmpMaximizeButton { set; }

        /// <summary>
        /// Setzt den Minimieren-Button (Down)
        /// </summary>
        System.Drawing.Bitmap V2BmpMinimizeButtonDown { set; }

        /// <summary>
        /// Setzt den Maximieren-Button (Down)
        /// </summary>
        System.Drawing.Bitmap V2BmpMaximizeButtonDown { set; }

        /// <summary>
        /// Setzt den PrefsButton links
        /// </summary>
        System.Drawing.Bitmap V2BmpPrefsButtonLeft { set; }

        /// <summary>
        /// Setzt des PrefsButtons rechts
        /// </summary>
        System.Drawing.Bitmap V2BmpPrefsButtonRight { set; }

        /// <summary>
        /// Setzt den PrefsButton links (Down)
        /// </summary>
        System.Drawing.Bitmap V2BmpPrefsButtonLeftDown { set; }

        /// <summary>
        /// Setzt den PrefsButton rechts (Down)
        /// </summary>
        System.Drawing.Bitmap V2BmpPrefsButtonRightDown { set; }

        /// <summary>
        /// Setzt den ShutdownButton
        /// </summary>
        System.Drawing.Bitmap V2BmpShutdownButton { set; }

        /// <summary>
        /// Setzt den RestartButton
        /// </summary>
        System.Drawing.Bitmap V2BmpRestartButton { set; }

        /// <summary>
        /// Setzt den LogoffButton
        /// </summary>
        System.Drawing.Bitmap V2BmpLogoffButton { set; }

        /// <summary>
        /// Setzt den HibernateButton
        /// </summary>
        System.Drawing.Bitmap V2BmpHibernateButton { set; }

        /// <summary>
        /// Setzt den FolderButtonLight
        /// </summary>
        System.Drawing.Bitmap V2BmpFolderButtonLight { set; }

        /// <summary>
        /// Setzt den FolderButtonDark
        /// </summary>
        System.Drawing.Bitmap V2BmpFolderButtonDark { set; }

        /// <summary>
        /// Setzt die Standardschriftfarbe
        /// </summary>
        System.Drawing.Color V2ColFontColor { set; }

        /// <summary>
        /// Setzt die Schriftart
        /// </summary>
        System.Drawing.Font V2FonTextFont { set; }
    }
}
