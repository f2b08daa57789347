using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the Text on its object to the string of key in the current language each time it is
/// enabled, and again on SetText after a language change. Disabling it keeps a text set by code.
/// </summary>
public class AutoTranslate : MonoBehaviour
{
    public string key;

    private void OnEnable()
    {
        SetText();
    }

    public void SetText()
    {
        Text text = GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(key))
        {
            text.text = LocalizationText.GetText(key);
        }
    }
}
