using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup offered (up to five times a level) when a mistake (burnt food, the bin, a customer who left) loses a level: pay
/// whisks to forgive it and play on, or close it and lose the level.
/// </summary>
public class BoostFixError : MonoBehaviour
{
    public static BoostFixError intance;

    public Text txtPrice, txtCoin, txtGem;

    /// <summary>The price rises with each second chance bought in the level.</summary>
    private static int Price
    {
        get
        {
            int[] prices = { GameSetting.priceBuyNSC1, GameSetting.priceBuyNSC2, GameSetting.priceBuyNSC3, GameSetting.priceBuyNSC4, GameSetting.priceBuyNSC5 };
            return prices[SupportTracking.need_more_second_chance];
        }
    }

    private void OnEnable()
    {
        intance = this;
        txtPrice.text = Price.ToString();
        updateTextCoinGem();
    }

    private void OnDisable()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    /// <summary>Shows the player's coins and whisks (after a purchase in the shop).</summary>
    public void updateTextCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }

    public void ClickBuy()
    {
        if (GameConstan.GetGem() < Price)
        {
            GameSetting.ShowConfirmIAP(true);
            return;
        }
        GameConstan.AddGem(-Price, true);
        SupportTracking.need_more_second_chance++;
        GameSetting.numTypeError = 0;
        GameSetting.hasBurn = false;
        GameLost.errorPlay = false;
        gameObject.SetActive(false);
        GameManage.instance.OnResumeGame();
    }

    public void ClickClose()
    {
        gameObject.SetActive(false);
        GameManage.instance.LevelLost();
    }
}
