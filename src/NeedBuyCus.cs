using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Second-chance popup when a level ends short of its target: buy more time (isTime) or more
/// customers with whisks and play on, or give up and lose the level.
/// </summary>
public class NeedBuyCus : MonoBehaviour
{
    public static NeedBuyCus intance;

    public bool isTime;
    public float moreSeconds = 15f;
    public int moreCustomers = 3;
    public Text txtPrice, txtCoin, txtGem;

    /// <summary>The price rises with each purchase of the kind in the level (GameManage offers five at most).</summary>
    private int Price
    {
        get
        {
            int[] prices = isTime
                ? new[] { GameSetting.priceBuyNMT1, GameSetting.priceBuyNMT2, GameSetting.priceBuyNMT3, GameSetting.priceBuyNMT4, GameSetting.priceBuyNMT5 }
                : new[] { GameSetting.priceBuyNMC1, GameSetting.priceBuyNMC2, GameSetting.priceBuyNMC3, GameSetting.priceBuyNMC4, GameSetting.priceBuyNMC5 };
            return prices[isTime ? SupportTracking.need_more_time_count : SupportTracking.need_more_cus_count];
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
        if (isTime)
        {
            SupportTracking.need_more_time_count++;
        }
        else
        {
            SupportTracking.need_more_cus_count++;
        }
        gameObject.SetActive(false);
        GameManage.instance.AddMore(isTime ? moreSeconds : 0f, isTime ? 0 : moreCustomers);
    }

    public void ClickClose()
    {
        gameObject.SetActive(false);
        GameSetting.typeError = GameSetting.TypeError.NoEnoughGoal;
        GameManage.instance.LevelLost();
    }
}
