/*
 * Checks that texts follow the chosen language and that the choice outlives a restart. The test
 * builds its own Localization folder with the shipped English table and a one-key Italian table.
 * It then redraws one AutoTranslate label before and after switching to Italian, and reads the
 * language back after Restart.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The language job: the chosen language decides the texts and is kept.</summary>
public class LanguageTests : GameTest
{
    [Fact]
    public void SwitchingLanguageChangesTextsAndIsKeptAfterRestart()
    {
        // The shipped English strings plus a one-line Italian table, in this test's own folder.
        string strings = Path.Combine(Root, "Resources", "Localization");
        Directory.CreateDirectory(strings);
        File.Copy(Path.Combine(RepoData, "Resources", "Localization", "EN.txt"), Path.Combine(strings, "EN.txt"));
        File.WriteAllText(Path.Combine(strings, "IT.txt"), "556=Impostazioni\n");
        // Points resource lookups at the test's folder, so LocalizationText reads these two
        // tables.
        Engine.ResourcesRoot = Path.Combine(Root, "Resources");

        Text label = new GameObject("txtSetting").AddComponent<Text>();
        AutoTranslate translate = label.gameObject.AddComponent<AutoTranslate>();
        translate.key = "556";
        translate.SetText();
        Assert.Equal("EN", LocalizationText.GetLanguage());
        Assert.Equal("Settings", label.text);

        LocalizationText.SetLanguage("IT");
        translate.SetText();
        Assert.Equal("Impostazioni", label.text);
        // Key 561 has no Italian line, and its English text comes back.
        Assert.Equal("Restore", LocalizationText.GetText("561"));
        Assert.Equal(5, SettingControler.OnGetLanguageID(LocalizationText.GetLanguage()));

        Restart();
        // Italian after Restart means the choice is stored, not only held in memory.
        Assert.Equal("IT", LocalizationText.GetLanguage());
    }
}
