using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Decorate mode in the level scenes, loaded through the player's tables: buying an item, its build
/// timer, the gem speed-up, the full-decoration gift and the bonus of finished items.
/// </summary>
public class DecorateTests : GameTest
{
    public override void Dispose()
    {
        GameSetting.isDecorate = false;
        TutorialDecorate.isTutorial = false;
        base.Dispose();
    }

    /// <summary>The burger restaurant's scene in decorate mode, as MapController.LoadDecorateBurger opens it.</summary>
    GameObject OpenBurger(int coins, int gems)
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        PlayerPrefs.SetInt("TutorialDecorate", 1);
        GameSetting.Num_Levels = 1;
        GameSetting.isDecorate = true;
        SceneManager.LoadScene(3);
        Engine.Step();
        Engine.Step();
        return GameObject.Find("LeftCounter");
    }

    static void Tap(GameObject spot)
    {
        spot.GetComponent<ClickDecorateControl>().OnPointerClick(null);
    }

    [Fact]
    public void DecorationBoughtStartsItsBuildTimer()
    {
        GameObject spot = OpenBurger(1000, 0);

        Tap(spot);
        var shop = ListKeyDecorate.instance.popupDecorate;
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal("300", shop.txtPriceCoin[0].text);
        shop.ClickBuyItem(1);

        Assert.Equal(700, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.Equal(1, DecorateBurgerData.GetLevelDecorate());
        DateTime done = DateTime.Parse(PlayerPrefs.GetString("Dem1car1"));
        Assert.InRange((done - DateTime.Now).TotalMinutes, 59, 61);
        Assert.True(GameObject.Find("TimerLeftCounter").activeSelf);
    }

    [Fact]
    public void DecorationWithTooFewCoinsOpensTheConvertOfferAndBuysNothing()
    {
        GameObject spot = OpenBurger(40, 20);

        Tap(spot);
        var shop = ListKeyDecorate.instance.popupDecorate;
        shop.ClickBuyItem(1);

        Assert.True(shop.PopupConvert.gameObject.activeSelf);
        Assert.Equal("40", shop.PopupConvert.txtCoin.text);
        Assert.Equal("10", shop.PopupConvert.txtGem.text);
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.Equal(40, GameConstan.GetCoin());
    }

    [Fact]
    public void GemSpeedUpEndsTheBuildAndTheFinishedItemRaisesTheCoinBonus()
    {
        GameObject spot = OpenBurger(1000, 10);
        Tap(spot);
        ListKeyDecorate.instance.popupDecorate.ClickBuyItem(1);
        Assert.Equal(0, GameSetting.PercentTotalCoin);

        Tap(spot);
        var buyTime = ListKeyDecorate.instance.popupBuyTime;
        Assert.True(buyTime.gameObject.activeSelf);
        Assert.Equal("Dem1car1", buyTime.keyCountTime);
        buyTime.ClickButtonBuy();

        Assert.Equal(9, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        Assert.Equal(3, GameSetting.PercentTotalCoin);
        Assert.Equal("+3%", UIDecorateControl.instace.txtPercentCoin.text);
    }

    [Fact]
    public void BuildTimerRunningOutRaisesTheCoinBonus()
    {
        GameObject spot = OpenBurger(1000, 0);
        Tap(spot);
        ListKeyDecorate.instance.popupDecorate.ClickBuyItem(1);
        GameObject timer = GameObject.Find("TimerLeftCounter");

        // The hour passes.
        PlayerPrefs.SetString("Dem1car1", DateTime.Now.AddSeconds(-1).ToString());
        Assert.True(Engine.RunUntil(() => !timer.activeSelf, 180));

        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        Assert.Equal(3, GameSetting.PercentTotalCoin);
    }
}
