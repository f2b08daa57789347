using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The double-coin (money maker) booster toggle, before a level and in the pause menu, in the form
/// of NotFireBoost: GameConstan.doubleCoin holds the choice; one is spent when the level starts,
/// or, when chosen in pause (isUsedFromPause), when play resumes.
/// </summary>
public class BoostDoubleCoin : MonoBehaviour
{
    public static BoostDoubleCoin instance;
    public static bool isUsed;
    public static bool isUsedFromPause;

    public Text numberText;
    public GameObject btnBuyBoost;
    public GameObject UsedBoost;
    public GameObject Check;
    public GameObject popupBuy;
    private int numberBoost;

    private void OnEnable()
    {
        instance = this;
        isUsedFromPause = false;
        // In a level with the booster already on, it stays on.
        isUsed = GameManage.instance && GameConstan.doubleCoin;
        if (!isUsed)
        {
            GameConstan.doubleCoin = false;
        }
        Check.SetActive(isUsed);
        Refresh();
    }

    /// <summary>Re-reads the stock (e.g. after a purchase): the buy button shows when none is left.</summary>
    public void Refresh()
    {
        numberBoost = GameConstan.GetNumberDoubleCoin();
        btnBuyBoost.SetActive(numberBoost == 0);
        UsedBoost.SetActive(numberBoost != 0);
        numberText.text = numberBoost.ToString();
    }

    /// <summary>Turns the booster on or off; nothing is spent here.</summary>
    public void ClickUsed()
    {
        SoundManager.instance.SoundBoostClick();
        if (numberBoost == 0 || (GameManage.instance && GameConstan.doubleCoin && !isUsedFromPause))
        {
            return;
        }
        isUsed = !isUsed;
        GameConstan.doubleCoin = isUsed;
        GameSetting.useBoost2 = isUsed;
        isUsedFromPause = isUsed && GameManage.instance;
        Check.SetActive(isUsed);
        numberText.text = (isUsed ? numberBoost - 1 : numberBoost).ToString();
    }

    public void ClickBuy()
    {
        SoundManager.instance.SoundButtonClick();
        GameSetting.chooseBoost = 2;
        popupBuy.SetActive(true);
    }
}
