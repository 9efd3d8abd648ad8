/*
 * Declares the contract a dashboard component implements, covering layout and state properties,
 * event-style callbacks, display methods and set-only theme bitmaps. Three separate main-form
 * interfaces each group a different set of members, so an implementer can take on any subset of
 * them.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;

namespace QuaviLor.Dashboard.Components {
	//////////
	// 1.1.518.942

	public interface IComponentInterface_1_1_518_942 {
		// Properties
		LanguageClass CurrentLanguage { get; set; }
		Control Parent { get; set; }
		int Top { get; set; }
		int Left { get; set; }
		int Height { get; set; }
		int Width { get; set; }
		/// <summary>
		/// Tag is an int here, while Control.Tag is object, so a Control subclass implementing this
		/// needs a new or explicit Tag member.
		/// </summary>
		int Tag { get; set; }
		/// <summary>
		/// ThemeVersion is set-only: a caller can assign it, but nothing can read it back through
		/// this interface.
		/// </summary>
		int ThemeVersion { set; }
		int LastHeight { get; set; }
		bool Closed { get; set; }
		bool Visible { get; set; }
		bool HasPrefs { get; set; }
		Color ComponentTextColor { get; set; }
		Font ComponentFont { get; set; }
		string ComponentTitle { get; set; }
		string ClassName { get; }
		string BrowserLocation { get; set; }
		string ScreenSide { get; set; }

		// Events
		void CreateComponentMenu();
		void ClosingComponent();
		void InitializeControl();
		void ShowPreferences();
		void SwitchingSide();
		/// <summary>
		/// Only these two callbacks return bool; the others return nothing.
		/// </summary>
		bool RefreshingComponent();
		bool ThemeChanging();
		/// <summary>
		/// Both overloads differ only in the type of Message; Handled and Reason are passed by ref
		/// so the implementer can write results into the caller's variables.
		/// </summary>
		void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason);
		void ReceiveMessage(string ComponentClass, string Message, ref bool Handled, ref int Reason);
		void SuspendComponent();
		void ResumeComponent();
		void CheckThemeElements();
		void ComponentMinimized();
		void ComponentMaximized();

		// Methods
		void Show();
		void Hide();
		void Dispose();
		void Invalidate();

		// Theme elements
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
	}

	public interface IMainForm {
		bool CanResize { get; }
		void ComponentResize(int nComponent);
		void ComponentMinimize(int nComponent, int nHeight);
		void ComponentPrefs(int nComponent);
	}

	public interface IMainForm2 {
		Color BackColor { get; set; }
		void AddComponent();
		void RemoveComponent(int nIndex);
		void InvokePreferences();
		void InvokeProgramAbout();
		void ApplicationExit();
		void ChangeTheme();
		void SwitchSide();
		/// <summary>
		/// These overloads match ReceiveMessage's int and string message forms, but they return an
		/// int instead of using ref parameters.
		/// </summary>
		int RelayMessage(int nSender, int nTag, int nMessage);
		int RelayMessage(int nSender, int nTag, string strMessage);
		int FindComponent(string ComponentClass);
		void HaltAutoHide();
		void ResumeAutoHide();
	}

	public interface IMainForm3 {
		/// <summary>
		/// The overloads take one to three string parameters after Message.
		/// </summary>
		void ContainerMessage(string Message, string Param1, string Param2, string Param3);
		void ContainerMessage(string Message, string Param1, string Param2);
		void ContainerMessage(string Message, string Param1);
		void ContainerMessage(string Message);
	}
}
