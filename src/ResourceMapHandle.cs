using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's shared sprites (booster and gem icons for reward rows) and its localised button
/// labels, refreshed when the language changes.
/// </summary>
public class ResourceMapHandle : MonoBehaviour
{
    public static ResourceMapHandle Instance;

    public Sprite boostCake;
    public Sprite boostIce;
    public Sprite boostServer;
    public Sprite boostX2;
    public Sprite boostTime;
    public Sprite boostNoFire;
    public Sprite imgGem;

    /// <summary>
    /// Button labels and the text id each shows.
    /// </summary>
    public Text[] txtButtons = new Text[0];
    public string[] textIds = new string[0];

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        OnSetButton();
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Writes the button labels in the current language.
    /// </summary>
    public void OnSetButton()
    {
        for (int i = 0; i < txtButtons.Length && i < textIds.Length; i++)
        {
            txtButtons[i].text = LocalizationText.GetText(textIds[i]);
        }
    }
}
