using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI strings by id in the chosen language. The language code (EN, DE, CN, ES, FR, IT, JA, KO,
/// PT, RU) is saved under GameConstan.PLAYERPREF_LANGUAGE; each language's strings are the text asset
/// Localization/CODE, one "id=text" a line. An id missing in a language falls back to English, and
/// an id missing there too gives the id itself.
/// </summary>
public static class LocalizationText
{
    const string defaultLanguage = GameConstan.LANG_EN;

    static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

    public static string GetLanguage()
    {
        return PlayerPrefs.GetString(GameConstan.PLAYERPREF_LANGUAGE, defaultLanguage);
    }

    public static void SetLanguage(string language)
    {
        PlayerPrefs.SetString(GameConstan.PLAYERPREF_LANGUAGE, language);
    }

    public static string GetText(string id)
    {
        string text;
        if (id != null)
        {
            if (GetTable(GetLanguage()).TryGetValue(id, out text) || GetTable(defaultLanguage).TryGetValue(id, out text))
            {
                return text;
            }
        }
        return id;
    }

    /// <summary>
    /// Loads a language's strings once. A language with no asset keeps an empty table, except
    /// English, which is asked for again until its asset is found.
    /// </summary>
    static Dictionary<string, string> GetTable(string language)
    {
        Dictionary<string, string> table;
        if (tables.TryGetValue(language, out table))
        {
            return table;
        }
        table = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Localization/" + language);
        if (asset != null)
        {
            foreach (string line in asset.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    table[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }
        if (asset != null || language != defaultLanguage)
        {
            tables[language] = table;
        }
        return table;
    }
}
