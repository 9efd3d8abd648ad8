/*
 * Implements both host interfaces with members that do nothing, so a component can be parented and
 * driven without a running dashboard: resizing is always allowed, both RelayMessage overloads
 * return 0 and FindComponent never finds anything (-1).
 */
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;

// A plain form in the dashboard's place, for components hosted as MainForm hosts them.
class ComponentHost : Form, IMainForm, IMainForm2
{
	public bool CanResize { get { return true; } }
	public void ComponentResize(int n) {}
	public void ComponentMinimize(int n, int h) {}
	public void ComponentPrefs(int n) {}
	public void AddComponent() {}
	public void RemoveComponent(int n) {}
	public void InvokePreferences() {}
	public void InvokeProgramAbout() {}
	public void ApplicationExit() {}
	public void ChangeTheme() {}
	public void SwitchSide() {}
	public int RelayMessage(int s, int t, int m) { return 0; }
	public int RelayMessage(int s, int t, string m) { return 0; }
	public int FindComponent(string c) { return -1; }
	public void HaltAutoHide() {}
	public void ResumeAutoHide() {}
}
