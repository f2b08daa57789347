using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A level opened as the map opens it: the data installed, the level's rows loaded, its restaurant's scene
/// built from the player's tables; taps as the player taps.</summary>
public abstract class LevelTest : GameTest
{
    protected GameManage Play(int level, int levelClass = 1)
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        SetData.InitValue();
        // Left by earlier scenes of the same process; the level screen's play clears the modes.
        Time.timeScale = 1f;
        GameSetting.isDecorate = GameSetting.isEndlessLv = false;
        GameSetting.Current_Cus = 0; // the level's Start clears it on the next frame; a served-count loop reads it first
        GameSetting.Num_Levels = level;
        GameSetting.Num_Class = levelClass;
        GameSetting.isDecorate = false; // as the level screen's Play leaves it
        var loader = new GameObject("LoadData").AddComponent<LoadData>();
        loader.LoadInfoGameplay(level);
        Object.DestroyImmediate(loader.gameObject);
        SceneManager.LoadScene(LevelScreen.GetSceneGameplay(level));
        Engine.Step();
        return GameManage.instance;
    }

    /// <summary>A tap on the named active object.</summary>
    protected static void Tap(string name)
    {
        foreach (IPointerDownHandler handler in GameObject.Find(name).GetComponents<IPointerDownHandler>()) handler.OnPointerDown(null);
    }

    /// <summary>The first waiting customer who ordered a dish.</summary>
    protected static PlayerController Customer()
    {
        PlayerController customer = null;
        Engine.RunUntil(() => (customer = GameManage.instance.GetComponentsInChildren<PlayerController>().FirstOrDefault(c => !c.isDone && c.idFood[0] > 0)) != null, 1200);
        Assert.NotNull(customer);
        return customer;
    }

    /// <summary>A burger made by taps for the customer (bun, meat, the cooked meat onto the dish, cheese for burger 2) and handed over.</summary>
    protected static void CookAndServe(PlayerController customer)
    {
        Tap("Bun");
        Tap("Meat");
        Assert.True(Engine.RunUntil(() => GameObject.Find("Pan 1").GetComponent<DragButton>().MeatCompletel, 600));
        Tap("Pan 1");
        if (customer.idFood[0] == 2)
        {
            Tap("Cheese");
        }
        Tap("Dish 1");
    }
}

/// <summary>
/// The burger restaurant's level jobs: cooking and serving by taps, combos and tips, a won level paying
/// its coins (x2 for a video) and storing its stars, a lost level; and the rules they rest on.
/// </summary>
public class GameplayTests : LevelTest
{
    [Fact]
    public void BurgerIsCookedByTapsAndServedToTheCustomer()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        Play(1);
        PlayerController customer = Customer();
        Assert.True(GameObject.Find("Cheese").activeSelf);
        Tap("Bun");
        Tap("Meat");
        Assert.True(GameObject.Find("Kitchen/Pan 1/Clock").activeSelf);
        Assert.True(Engine.RunUntil(() => GameObject.Find("Pan 1").GetComponent<DragButton>().MeatCompletel, 600));
        Tap("Pan 1");
        Assert.Equal(1, GameObject.Find("Dish 1").GetComponent<DragOderFood>().idFood);
        if (customer.idFood[0] == 2)
        {
            Tap("Cheese");
        }
        Tap("Dish 1");

        Assert.True(customer.isDone);
        Assert.Equal(1, GameSetting.Current_Cus);
        // Bun 6 and meat 4 of the upgrade rows, cheese 2.
        Assert.True(GameSetting.Current_Coins >= (customer.idFood[0] == 2 ? 12 : 10));
        Assert.Equal(1, DailyTaskControl.GetScoreDaily(DailyType.Type4));
        Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type22));
    }

    [Fact]
    public void BurgerLevelWonByServingItsCustomersPaysItsCoinsOnceOrTwiceForAVideoAndSavesItsStars()
    {
        DataSyncUtils.SetInt("Levels", 1);
        DataSyncUtils.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        Play(1);
        while (GameSetting.Current_Cus < 5)
        {
            CookAndServe(Customer());
        }
        Assert.True(Engine.RunUntil(() => GameWin.intance != null, 600));

        int earned = GameSetting.Current_Coins;
        Assert.True(earned >= GameSetting.STAR1);
        Assert.Equal(earned, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerStar"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { QuestWeekendManager.totalWinLevel, ShopManager.totalWinLevel, GameSupport.GameData.countTotalWinLevel });
        Assert.Equal(1, DailyTaskControl.GetScoreDaily(DailyType.Type27));
        var x2 = Object.FindObjectOfType<AdGameWin>();
        x2.ClickWatchAds();
        Assert.True(Engine.RunUntil(() => GameConstan.GetCoin() == 2 * earned, 60));
        Assert.Equal(1, PlayerPrefs.GetInt(AdGameWin.keyNumWatchAdGameWin));
        Assert.False(AdGameWin.CheckEnableButtonWatchAds());

        GameWin.intance.ClickContinue();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
    }

    /// <summary>With the remote config's level interval of 3, the x2 offer comes on every third win (GameWin asks before
    /// it counts the win).</summary>
    [Fact]
    public void X2OfferWithALevelIntervalComesOnEveryThirdWin()
    {
        AdGameWin.RemoteWatchAdsX2Level = 3;
        try
        {
            var offered = new bool[6];
            for (int win = 0; win < 6; win++)
            {
                offered[win] = AdGameWin.CheckEnableButtonWatchAds();
                AdGameWin.AddLevelShowWatchAds();
            }
            Assert.Equal(new[] { false, false, true, false, false, true }, offered);
        }
        finally
        {
            AdGameWin.RemoteWatchAdsX2Level = 0;
        }
    }

    /// <summary>A won level's reports give its customers, its dishes ordered and served, and the booster it used, which
    /// ends with the level.</summary>
    [Fact]
    public void WonLevelsReportsGiveItsCustomersDishesAndTheBoosterItUsed()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        var events = new List<string>();
        System.Action<LogType, string> log = (type, line) => { if (line.StartsWith("FirebaseAnalytics event ")) events.Add(line.Substring(24)); };
        Assert.True(System.Threading.SpinWait.SpinUntil(MyFirebase.getInstance().IsFirebaseReady, 2000));
        ((BoostDoubleCoin)Engine.BuildScene("SoundManager", "BoostDoubleCoin")[1]).ClickUsed(); // the level screen's toggle
        Engine.Logged += log;
        try
        {
            Play(1);
            for (int i = 0; i < 5; i++)
            {
                CookAndServe(Customer());
            }
            Assert.True(Engine.RunUntil(() => GameWin.intance != null, 600));
        }
        finally
        {
            Engine.Logged -= log;
        }

        // Level 1 orders five single burgers, plain (food1) or with cheese (food2).
        int plain = SupportTracking.id_food_serve["food1"], cheese = SupportTracking.id_food_serve["food2"];
        Assert.Equal(5, plain + cheese);
        Assert.Contains(events, e => e.StartsWith("LevelEndStateCustomer") && e.Contains("total_cus=5, cus_serve=5, cus_hungry=0"));
        Assert.Contains(events, e => e.StartsWith("LevelEndDishesOrderA") && e.Contains($"food1={plain}, food2={cheese}, food3=0"));
        Assert.Contains(events, e => e.StartsWith("LevelWinB") && e.Contains($"1stDishRank={plain}, 2stDishRank={cheese}, 3stDishRank=0"));
        Assert.Contains(events, e => e.StartsWith("LevelWinA") && e.Contains("Booster1Used=1") && e.Contains("OrderCompletedCount=5, DishServedCount=5"));
        GameWin.intance.ClickContinue();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
        Assert.False(GameConstan.doubleCoin);
    }

    /// <summary>A customer left waiting turns impatient at half their patience, angry at a quarter, then leaves hungry for
    /// the dish they ordered.</summary>
    [Fact]
    public void CustomerLeftWaitingTurnsImpatientThenAngryAndLeavesHungry()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        Play(1);
        PlayerController customer = Customer();
        Assert.True(Engine.RunUntil(() => customer._timeLeft <= customer._timeMax / 2f, 1800));
        Assert.Equal(new[] { 1, 0 }, new[] { SupportTracking.cus_Sad, SupportTracking.cus_Angry });
        Assert.True(Engine.RunUntil(() => customer._timeLeft <= customer._timeMax / 4f, 1800));
        Assert.Equal(1, SupportTracking.cus_Angry);
        Assert.True(Engine.RunUntil(() => customer.isDone, 1800));
        Assert.Equal(1, SupportTracking.cus_out_hungry);
        Assert.Equal(1, SupportTracking.id_food_hungry["food" + customer.idFood[0]]);
    }

    /// <summary>Time up short of the target offers more time (not customers): bought, the level plays on; closed, it is
    /// lost for a heart.</summary>
    [Fact]
    public void LevelWhoseTimeRunsOutShortOfTheTargetSellsMoreTimeOrIsLostForAHeart()
    {
        DataSyncUtils.SetInt("Levels", 1);
        DataSyncUtils.SetInt("PlayerHeart", 3);
        DataSyncUtils.SetInt("PlayerGems1", 20);
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        GameManage manage = Play(1);
        GameSetting.TIME_LEVEL = 5;
        NeedBuyCus moreTime = manage._CusBuyTime.GetComponent<NeedBuyCus>();

        Assert.True(Engine.RunUntil(() => moreTime.isActiveAndEnabled, 600));
        Assert.False(manage._CusBuy.activeSelf);
        moreTime.ClickBuy();
        Assert.Equal(0, GameConstan.GetGem());
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.Equal(15f, manage.timeLeft);
        Assert.True(Engine.RunUntil(() => moreTime.isActiveAndEnabled, 1200));
        Assert.Equal("50", moreTime.txtPrice.text);
        moreTime.ClickClose();

        Assert.NotNull(GameLost.intance);
        Assert.True(manage.isEnd);
        Assert.Equal(GameSetting.TypeError.NoEnoughGoal, GameSetting.typeError);
        Assert.Equal(2, GameConstan.GetHeart());
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUp1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
    }

    /// <summary>All of a level's customers come and gone short of its target: the offer of more customers (the popup the
    /// coins look for by its path), dearer each time; bought, they come; with too few whisks the whisk prompt opens over it.</summary>
    [Fact]
    public void LevelOutOfCustomersShortOfTheTargetSellsMoreCustomersAtRisingPrices()
    {
        DataSyncUtils.SetInt("PlayerGems1", 60);
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        GameManage manage = Play(1);
        GameSetting.CUS_NUM = 1;
        GameSetting.TIME_CUS = 2;
        NeedBuyCus more = manage._CusBuy.GetComponent<NeedBuyCus>();

        Assert.True(Engine.RunUntil(() => more.isActiveAndEnabled, 1200));
        Assert.Same(manage._CusBuy, GameObject.Find("Canvas/NeedBuyCus1"));
        Assert.Equal("20", more.txtPrice.text);
        more.ClickBuy();
        Assert.Equal(40, GameConstan.GetGem());
        Assert.True(Engine.RunUntil(() => more.isActiveAndEnabled, 3000));
        Assert.Equal(4, manage.CountCus);
        Assert.Equal("50", more.txtPrice.text);
        more.ClickBuy();

        Assert.Single(Object.FindObjectsOfType<ConfirmPopupIAP>());
        Assert.True(more.isActiveAndEnabled);
        Assert.Equal(40, GameConstan.GetGem());
        Assert.Equal(1, SupportTracking.need_more_cus_count);
    }

    /// <summary>A mistake that loses the level (a burnt patty where nothing may burn, a customer who left where none may)
    /// is forgiven for whisks: the level plays on, and after a customer left the next one comes.</summary>
    [Fact]
    public void MistakeThatLosesTheLevelIsForgivenForWhisksAndTheLevelPlaysOn()
    {
        DataSyncUtils.SetInt("PlayerGems1", 20);
        PlayerPrefs.SetInt("TutorialBurn", 1);
        GameManage manage = Play(13);
        Tap("Bun");
        Tap("Meat");
        Assert.True(Engine.RunUntil(() => manage._fixError.activeSelf, 1800));
        Assert.Equal("20", manage._fixError.GetComponent<BoostFixError>().txtPrice.text);
        manage._fixError.GetComponent<BoostFixError>().ClickBuy();
        Assert.Equal(0, GameConstan.GetGem());
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.False(GameSetting.hasBurn);
        Assert.Equal(1, SupportTracking.need_more_second_chance);

        DataSyncUtils.SetInt("PlayerGems1", 200);
        manage = Play(11);
        GameSetting.TIME_CUS = 2;
        GameSetting.ListTimeCusRandom = new[] { 0.1f, 0.2f };
        // The three places fill before the first customer leaves; each loss is forgiven until a fourth customer comes.
        while (manage.CountCus < 4 && Engine.RunUntil(() => manage._fixError.activeSelf || manage.CountCus == 4, 600))
            if (manage._fixError.activeSelf) manage._fixError.GetComponent<BoostFixError>().ClickBuy();
        Assert.Equal(4, manage.CountCus);
    }

    [Fact]
    public void ThreeQuickServesPayTheComboOfTheRowsAndATipCoinIsPickedUpByATap()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        GameManage manage = Play(1);
        Assert.True(Engine.RunUntil(() => manage.GetComponentsInChildren<PlayerController>().Length == 3, 1800));
        for (int i = 0; i < 3; i++)
        {
            // A finished burger on the dish, as the kitchen makes it.
            GameObject.Find("Dish 1").GetComponent<DragOderFood>().idFood = manage.GetComponentsInChildren<PlayerController>().First(c => !c.isDone).idFood[0];
            Tap("Dish 1");
        }
        // The last customer's tip coin, picked up before it goes by itself.
        CoinsEffect coin = manage.ListOrders.Select(o => o.GetComponent<ListOrder>().coin).First(c => c.gameObject.activeSelf);
        int tip = coin.bonus;
        Tap(coin.transform.parent.name + "/Coin");
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => GameSetting.numCombo > 0, 600));

        // SingleParams: three serves within 3 s pay 10 coins.
        Assert.Equal(3f, GameSetting.timeCoutCombo);
        Assert.Equal(10, GameSetting.numCombo);
        Assert.True(GameSetting.numTip >= tip);
    }

    /// <summary>A tutorial (here the first level's) holds the level clock and all but its first customer.</summary>
    [Fact]
    public void LevelClockAndLaterCustomersWaitWhileATutorialShows()
    {
        GameManage manage = Play(1);
        TutorialController.isTutorial = true;
        try
        {
            for (int i = 0; i < 600; i++) Engine.Step();
            Assert.Equal((float)GameSetting.TIME_LEVEL, manage.timeLeft);
            Assert.Equal(1, manage.CountCus);
        }
        finally
        {
            TutorialController.isTutorial = false;
        }
        Assert.True(Engine.RunUntil(() => manage.CountCus == 2, 600));
        Assert.True(manage.timeLeft < GameSetting.TIME_LEVEL);
    }

    [Fact]
    public void TargetIsCoinsOnCoinLevelsAndCustomersOtherwise()
    {
        GameSetting.STAR1 = 50;
        GameSetting.Current_Coins = 60;
        GameSetting.Current_Cus = 3;
        GameSetting.isFinish = 1;
        Assert.True(GameManage.IsTargetReached());
        GameSetting.isFinish = 9;
        Assert.False(GameManage.IsTargetReached());
        GameSetting.Current_Cus = 50;
        Assert.True(GameManage.IsTargetReached());
    }

    [Fact]
    public void StarsAreTheHighestClassWonAndOnlyTheNewestLevelOpensTheNext()
    {
        DataSyncUtils.SetInt("Levels", 5);
        GameSetting.Num_Levels = 5;
        GameSetting.Num_Class = 2;
        GameWin.SaveWin();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUp5"));
        Assert.Equal(2, GameConstan.GetStar());
        Assert.Equal(6, GameConstan.GetLevelOpen());

        GameSetting.Num_Class = 1;
        GameWin.SaveWin();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUp5"));
        Assert.Equal(2, GameConstan.GetStar());
        Assert.Equal(6, GameConstan.GetLevelOpen());
    }

    [Fact]
    public void TipGrowsWithTheTimeLeftUpToHalfTheBill()
    {
        Assert.Equal(10, GameManage.Tip(20, 30f, 30f));
        Assert.Equal(5, GameManage.Tip(20, 15f, 30f));
        Assert.Equal(1, GameManage.Tip(20, 0f, 30f));
    }
}
