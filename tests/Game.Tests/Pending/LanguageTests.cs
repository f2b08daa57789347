using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    /// <summary>The repository's data/Resources, found upward from this source file or the test run.</summary>
    static string ShippedResources([CallerFilePath] string here = "")
    {
        foreach (string start in new[] { Path.GetDirectoryName(here), AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
        {
            for (string dir = start; !string.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
            {
                string candidate = Path.Combine(dir, "data", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
        }
        throw new DirectoryNotFoundException("data/Resources");
    }

    [Fact]
    public void SwitchingLanguageChangesTextsAndIsKept()
    {
        string root = Path.Combine(Path.GetTempPath(), "c2-lang-" + Guid.NewGuid().ToString("N"));
        string strings = Path.Combine(root, "Resources", "Localization");
        Directory.CreateDirectory(strings);
        File.Copy(Path.Combine(ShippedResources(), "Localization", "EN.txt"), Path.Combine(strings, "EN.txt"));
        File.WriteAllText(Path.Combine(strings, "IT.txt"), "556=Impostazioni\n");
        string oldRoot = Engine.ResourcesRoot;
        try
        {
            Engine.ResourcesRoot = Path.Combine(root, "Resources");
            Engine.Reset(Path.Combine(root, "data"), Path.Combine(root, "persistent"));
            Text label = new GameObject("txtSetting").AddComponent<Text>();
            AutoTranslate translate = label.gameObject.AddComponent<AutoTranslate>();
            translate.key = "556";
            translate.SetText();
            Assert.Equal("EN", LocalizationText.GetLanguage());
            Assert.Equal("Settings", label.text);

            LocalizationText.SetLanguage("IT");
            translate.SetText();
            Assert.Equal("Impostazioni", label.text);
            Assert.Equal("Restore", LocalizationText.GetText("561"));
            Assert.Equal(5, SettingControler.OnGetLanguageID(LocalizationText.GetLanguage()));

            PlayerPrefs.Save();
            Engine.Reset(Path.Combine(root, "data"), Path.Combine(root, "persistent"));
            Assert.Equal("IT", LocalizationText.GetLanguage());
        }
        finally
        {
            Engine.ResourcesRoot = oldRoot;
            Directory.Delete(root, true);
        }
    }
}
