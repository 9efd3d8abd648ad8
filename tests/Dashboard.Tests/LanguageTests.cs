/*
 * Checks that LanguageClass reads a named file from the Language Files folder, falls back to
 * English for an unknown name, and that English leaves no text field null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QuaviLor.Dashboard.Translation;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void ChosenLanguageLoadsFromLanguageFiles()
	{
		string file = Application.StartupPath + "/Language Files/Testish.xml";
		File.WriteAllText(file, "<Dashboard><Language><Program><MenuButton>Optionen</MenuButton></Program></Language></Dashboard>");
		// The file is deleted even when the assertion fails, so it cannot linger for later runs.
		try { Assert.Equal("Optionen", new LanguageClass("Testish").CurrentLanguage.ProgramItems.Program.MenuButton); }
		finally { File.Delete(file); }
	}

	[Fact]
	public void UnknownLanguageFallsBackToEnglish()
	{
		Assert.Equal("Dashboard Options", new LanguageClass("Klingon").CurrentLanguage.ProgramItems.Program.MenuButton);
	}

	[Fact]
	public void EnglishHoldsEveryText()
	{
		AssertFilled(new LanguageClass("English").CurrentLanguage.ProgramItems, "Language");
	}

	/// <summary>
	/// Recurses through public fields and stops at strings; a null is reported by its path, such as
	/// Language/Program/MenuButton.
	/// </summary>
	static void AssertFilled(object o, string path)
	{
		Assert.True(o != null, path + " is missing");
		if (o is string) return;
		foreach (FieldInfo f in o.GetType().GetFields())
			AssertFilled(f.GetValue(o), path + "/" + f.Name);
	}
}
