using UnityEngine.UI;

/// <summary>
/// Fills a Text with a localised string by id.
/// </summary>
public static class Translate
{
    public static void SetTextItem(Text text, string id)
    {
        if (text != null)
        {
            text.text = LocalizationText.GetText(id);
        }
    }
}
