using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Decorate mode in the level scenes, loaded through the player's tables: buying an item, its build
/// timer, the gem speed-up, the full-decoration gift and the bonus of finished items.
/// </summary>
public class DecorateTests : LevelTest
{
    /// <summary>
    /// Reads the serialized private fields the screen keeps.
    /// </summary>
    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

    public override void Dispose()
    {
        // Both flags are statics that outlive the test, so they are cleared to keep later tests
        // from starting in decorate mode or mid-tutorial.
        GameSetting.isDecorate = false;
        TutorialDecorate.isTutorial = false;
        base.Dispose();
    }

    /// <summary>The burger restaurant's scene in decorate mode, as MapController.LoadDecorateBurger opens it (the
    /// decorate tutorial done unless asked for).</summary>
    GameObject OpenBurger(int coins, int gems, bool tutorial = false)
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        // Left unset, the decorate tutorial runs when the scene opens.
        if (!tutorial) PlayerPrefs.SetInt("TutorialDecorate", 1);
        GameSetting.Num_Levels = 1;
        GameSetting.isDecorate = true;
        SceneManager.LoadScene(3);
        // The scene needs frames to come up before its counter can be found.
        Engine.Step();
        Engine.Step();
        return GameObject.Find("LeftCounter");
    }

    /// <summary>Every burger item of every rank bought and built: 5 slots x (3% + 2% for all three ranks) coins, 5 x 1% whisks.</summary>
    static void DecorateAll()
    {
        foreach (string item in new[] { "car", "char", "table", "flower", "machine" })
            for (int rank = 1; rank <= 3; rank++) PlayerPrefs.SetInt("DecorateBurger" + item + rank, 1);
        // Fifteen for the five slots times three ranks.
        PlayerPrefs.SetInt("DecorateBurgerLevel", 15);
    }

    [Fact]
    public void DecorateModeOpensFromTheMapAndGoesBack()
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        PlayerPrefs.SetInt("Levels", 7);
        PlayerPrefs.SetInt("TutorialDecorate", 1);
        SceneManager.LoadScene(2);
        Assert.True(Engine.RunUntil(() => MapController.instance != null, 60));
        Engine.Step();

        MapController.instance.LoadDecorateBurger();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3 && UIDecorateControl.instace != null, 600));
        Engine.Step();
        Assert.True(GameSetting.isDecorate);
        Assert.True(UIDecorateControl.instace.btnMap.activeSelf);
        Assert.True(UIDecorateControl.instace.BarCoinGem.activeSelf);
        Assert.False(UIDecorateControl.instace.topBar.activeSelf);

        UIDecorateControl.instace.ClickBackMap();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
    }

    [Fact]
    public void FullDecorationOpensTheGiftBoxAndMarksTheDaysRecommendation()
    {
        DecorateAll();
        OpenBurger(0, 0);
        var screen = UIDecorateControl.instace;

        // 100% when every rank of every slot is built.
        Assert.Equal("100%", ((UnityEngine.UI.Text)typeof(UIDecorateControl).GetField("txtPercent", Private).GetValue(screen)).text);
        var box = (GameObject)typeof(UIDecorateControl).GetField("boxTopBar", Private).GetValue(screen);
        Assert.True(box.activeSelf);
        Assert.True(box.GetComponent<UnityEngine.UI.Image>().raycastTarget);
        Assert.True(PlayerPrefs.HasKey("key_new_day_decorate"));
    }

    [Fact]
    public void FinishedDecorationsRaiseEachServeAndPayWhisksAtTheWin()
    {
        DecorateAll();
        PlayerPrefs.SetInt("PlayerGems1", 0);
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        GameManage manage = Play(1);
        Engine.Step();
        // 5 slots x (3% + 2%) gives 25% coins; 5 x 1% gives 5 whisks.
        Assert.Equal(25, GameSetting.PercentTotalCoin);
        Assert.Equal(5, GameSetting.PercentTotalWisk);

        while (GameSetting.Current_Cus < 2) CookAndServe(Customer());

        Assert.True(SupportTracking.coin_by_decorate > 0);
        // Each served customer's coins are the food price, the decoration bonus and the tip, with
        // nothing else added.
        Assert.Equal(GameSetting.numCoinFood + SupportTracking.coin_by_decorate + GameSetting.numTip, GameSetting.Current_Coins);
        manage.LevelWin();
        // The whisks are 5% of the level's coins, rounded down by integer division: 250 coins give
        // 12.
        Assert.Equal(GameSetting.Current_Coins * 5 / 100, GameSetting.WiskEarnDecorate);
        Assert.True(GameSetting.WiskEarnDecorate > 0);
        Assert.Equal(GameSetting.WiskEarnDecorate, GameConstan.GetGem());
    }

    [Fact]
    public void DecorateTutorialBuysAndSpeedsUpTheCarThenFreesTheButtons()
    {
        GameObject spot = OpenBurger(1000, 0, tutorial: true);
        Assert.True(TutorialDecorate.isTutorial);
        Assert.True(TutorialDecorate.instance.gameObject.activeSelf);

        TutorialDecorate.instance.ClickCarTutorial();
        ListKeyDecorate.instance.popupDecorate.ClickBuyItem(1);
        Tap(spot);
        TutorialDecorate.instance.ClickBuyTime();
        // The tutorial's speed-up costs no gems, yet its build timer is gone.
        Assert.Equal(2, TutorialDecorate.CurrentStep);
        Assert.Equal(0, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        UIDecorateControl.instace.ClickBackMap();
        Engine.Step();
        // During the tutorial the map button does not leave the scene.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        TutorialDecorate.instance.FinishTutorialDecorate();
        // Finishing marks the tutorial done, and only then does the map button leave.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDecorate"));
        UIDecorateControl.instace.ClickBackMap();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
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
        // The car's first rank costs 300 coins: 1000 - 300 leaves 700.
        Assert.Equal("300", shop.txtPriceCoin[0].text);
        shop.ClickBuyItem(1);

        Assert.Equal(700, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.Equal(1, DecorateBurgerData.GetLevelDecorate());
        DateTime done = DateTime.Parse(PlayerPrefs.GetString("Dem1car1"));
        // The build takes one hour; the window allows for the time the test itself takes.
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
        // 40 coins fall short of the 300 price, so the offer opens and nothing is bought or spent.
        Assert.Equal("11", shop.PopupConvert.txtGem.text);
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.Equal(40, GameConstan.GetCoin());
    }

    [Fact]
    public void GemSpeedUpEndsTheBuildAndTheFinishedItemRaisesTheCoinBonus()
    {
        GameObject spot = OpenBurger(1000, 10);
        Tap(spot);
        ListKeyDecorate.instance.popupDecorate.ClickBuyItem(1);
        // A bought item adds no bonus while it is still being built.
        Assert.Equal(0, GameSetting.PercentTotalCoin);

        Tap(spot);
        var buyTime = ListKeyDecorate.instance.popupBuyTime;
        Assert.True(buyTime.gameObject.activeSelf);
        Assert.Equal("Dem1car1", buyTime.keyCountTime);
        buyTime.ClickButtonBuy();

        // Here the speed-up costs 1 gem: 10 - 1 = 9.
        Assert.Equal(9, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        // Finishing the car's first rank adds its 3%.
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
        // Up to 180 frames for the timer to notice its deadline has passed.
        Assert.True(Engine.RunUntil(() => !timer.activeSelf, 180));

        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        Assert.Equal(3, GameSetting.PercentTotalCoin);
        Assert.True(Engine.RunUntil(() => GameObject.Find("BoxLeftCounter") != null, 60));
    }
}
