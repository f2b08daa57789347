using UnityEngine;

/// <summary>
/// One flag of the language list. The value of language is the id saved under "IdCountry" and its
/// name the language code (the order of SettingControler.ChooseLanguage).
/// </summary>
public class ModelLanguage : MonoBehaviour
{
    public enum Language
    {
        EN,
        DE,
        CN,
        ES,
        FR,
        IT,
        JA,
        KO,
        PT,
        RU
    }

    public Language language;
}
