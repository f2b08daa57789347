using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The kitchens of the eight other restaurants, the endless runs, the restaurants' tutorials, and what a level's end
/// leaves (the pantry's coins, the analytics): each level's scene is loaded through the player's tables, as the start
/// loads it.
/// </summary>
public class KitchenJobsTests : LevelTest
{
    /// <summary>The keys of the restaurants' first-level tutorials, seen.</summary>
    static readonly string[] Tutorials = { "CakeShopChocolateIcing", "TutorialRes2", "TutorialRes3", "TutorialSubwayDay1", "TutorialRes4", "TutorialPizzaDay1", "TutorialLettuce", "TutorialRes9" };

    /// <summary>A scene from the player's tables, as the start loads it.</summary>
    GameManage Scene(int index)
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        SceneManager.LoadScene(index);
        Engine.Step();
        return GameManage.instance;
    }

    /// <summary>The open scene's component of that type, shown or hidden.</summary>
    static T InScene<T>() where T : Component
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<T>(true)).Single();
    }

    /// <summary>The first waiting customer who ordered a dish.</summary>
    static PlayerController WaitCustomer(GameManage manage)
    {
        PlayerController customer = null;
        Engine.RunUntil(() => (customer = manage.GetComponentsInChildren<PlayerController>().FirstOrDefault(c => !c.isDone && c.idFood.Any(id => id > 0))) != null, 6000);
        Assert.NotNull(customer);
        return customer;
    }

    /// <summary>Level 1 of each other restaurant, its tutorial seen: a customer is served, the drink from the dish its
    /// machine fills (which then fills again), the rest as every dish class serves.</summary>
    [Theory]
    [InlineData(16, "Cream", 14)]
    [InlineData(41, null, 0)]
    [InlineData(71, "Coffee", 12)]
    [InlineData(101, null, 0)]
    [InlineData(131, null, 0)]
    [InlineData(161, null, 0)]
    [InlineData(191, "Soda", 9)]
    [InlineData(221, null, 0)]
    public void EachOtherRestaurantPlaysItsLevelFromItsRows(int level, string dish, int drink)
    {
        foreach (string key in Tutorials) PlayerPrefs.SetInt(key, 1);
        GameManage manage = Play(level);
        Assert.True(GameSetting.CUS_NUM > 0);
        PlayerController customer = WaitCustomer(manage);
        int[] order = customer.idFood.Where(id => id > 0).ToArray();
        var machine = dish == null ? null : (MonoBehaviour)GameObject.Find(dish).GetComponent<IPointerDownHandler>();
        if (machine != null) Assert.Equal(drink, machine.GetType().GetField("idFood").GetValue(machine));

        foreach (int id in order)
        {
            if (machine != null && id == drink)
            {
                ((IPointerDownHandler)machine).OnPointerDown(null);
                Assert.True(machine.transform.GetChild(0).gameObject.activeSelf);
            }
            else Assert.True(manage.ServeFood(id));
        }

        Assert.True(customer.isDone);
        Assert.Equal(1, GameSetting.Current_Cus);
        Assert.True(GameSetting.Current_Coins >= order.Length * manage.priceDefault);
    }

    /// <summary>Each restaurant's tutorial shows on its first level (today's order) until it is done, and once.</summary>
    [Theory]
    [InlineData(16, "TutorialRes8", "FinishTutorialDay1")]
    [InlineData(41, "TutorialRes2", "FinishTutorial")]
    [InlineData(71, "TutorialRes3", "FinishTutorial")]
    [InlineData(101, "TutorialRes7", "FinishTutorial")]
    [InlineData(131, "TutorialRes4", "FinishTutorial")]
    [InlineData(161, "TutorialRes6", "FinishTutorial")]
    [InlineData(191, "TutorialRestaurant1", "FinishTutorial")]
    [InlineData(221, "TutorialRes9", "FinishTutorial")]
    public void RestaurantTutorialShowsOnItsFirstLevelUntilItIsDoneAndOnce(int level, string type, string finish)
    {
        Play(level);
        Assert.True(Engine.RunUntil(GameSetting.isTutorial, 10));
        var tutorial = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).Single(t => t.GetType().Name == type);
        tutorial.GetType().GetMethod(finish).Invoke(tutorial, new object[0]);
        Engine.Step();
        Assert.False(GameSetting.isTutorial());
        Assert.NotNull(WaitCustomer(GameManage.instance));

        Restart();
        Play(level);
        Engine.Step();
        Assert.False(GameSetting.isTutorial());
    }

    /// <summary>An endless run's settings as EndlessMapControl sets them: the restaurant, its menu and the story level
    /// left at the burger's 1.</summary>
    static void Endless(int restaurant, int foods, int food1, int food2, int food3)
    {
        GameSetting.Num_Levels = 1;
        GameSetting.isDecorate = false;
        GameSetting.isEndlessLv = true;
        SupportEndless.indexRestaurant = restaurant;
        GameSetting.TIME_LEVEL = 0;
        GameSetting.CUS_NUM = 1000000;
        GameSetting.TIME_CUS = 30;
        GameSetting.NUM_FOOD = foods;
        GameSetting.FoodID1 = food1;
        GameSetting.FoodID2 = food2;
        GameSetting.FoodID3 = food3;
        GameSupport.GameData.UnCallDBExactly();
    }

    /// <summary>An endless run in the cake shop as the map starts it; its first customer orders the cake shop's dishes.</summary>
    GameManage EndlessCake()
    {
        Endless(1, 16, 5, 1, 0);
        IndexFood8.ArrayMaxCake = new int[13]; // a fresh launch: no cake level's menu read yet
        // The cake shop's levels played before its endless run opens: their tutorials seen.
        PlayerPrefs.SetInt("CakeShopBlueBurry", 1);
        GameManage manage = Scene(5);
        PlayerController customer = WaitCustomer(manage);
        Assert.Contains(customer.menuOrder.listFood, f => f.GetComponent<CakeImage>().numCake > 0 || f.sprite == FoodManager8.intance.cream1 || f.sprite == FoodManager8.intance.canolli);
        // An order of one cake holds one of the run's cakes: the run orders from its whole menu.
        var cake = new int[3];
        ShowOrderCake.instance.CreateOrderCake(customer.menuOrder.gameObject, 1, customer.menuOrder.transform, cake);
        Assert.True(cake[0] > 0);
        return manage;
    }

    [Fact]
    public void EndlessRunFinishedAtItsLastStageGivesTheStageRewardAndKeepsTheBestScore()
    {
        try
        {
            // The boot scene leaves its persistent UIManager, which opens the results' gift box (no server here).
            System.Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, "http://127.0.0.1:9");
            System.Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, "http://127.0.0.1:9");
            Scene(0);
            GameManage manage = EndlessCake();
            var finish = InScene<FinishEndless>();
            DataSyncUtils.SetInt("PlayerCoins", 0);
            DataSyncUtils.SetInt("PlayerGems1", 0);
            // Six stages played: the seventh ends the run.
            SupportEndless.LevelEndless = 6;
            SupportEndless.GoalEndless = 1;
            GameSetting.PercentTotalCoin = 50;
            WaitCustomer(manage).cupcakeEat();

            Assert.True(finish.gameObject.activeSelf);
            Assert.True(manage.isEnd);
            Assert.Equal(7, SupportEndless.LevelEndless);
            int run = GameSetting.Current_Coins;
            int total = run + run * GameSetting.PercentTotalCoin / 100;
            Assert.True(Engine.RunUntil(() => !PlayerPrefs.HasKey("KEY_INDEX_RESTAURANT"), 120));
            Assert.True(total > run);
            Assert.Equal(total, SupportEndless.GetHightScoreEndless());
            Assert.Equal(SupportEndless.List_Reward_Coin[6] + total * SupportEndless.List_Reward_Percent_Coin[6] / 100, GameConstan.GetCoin());
            Assert.Equal(SupportEndless.List_Reward_Gem[6], GameConstan.GetGem());
            Assert.Equal(SupportEndless.List_Reward_Ticket[6], SupportEndless.GetTicketEndless());
            Assert.True(GameConstan.GetCoin() > 0);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, null);
            System.Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, null);
            GameSetting.isEndlessLv = false;
        }
    }

    [Fact]
    public void EndlessRunLostByALeavingCustomerIsContinuedForCoinsOrQuitWithTheRunsCoins()
    {
        try
        {
            GameSetting.numBuyEl = 2; // an earlier run's continues: a new run counts afresh
            GameManage manage = EndlessCake();
            var lost = InScene<GameLostEndless>();
            DataSyncUtils.SetInt("PlayerCoins", 500);
            WaitCustomer(manage).cupcakeEat();
            GameSetting.TIME_CUS = 2;
            Assert.True(Engine.RunUntil(() => manage.CountCus == 2, 900));
            GameSetting.TIME_CUS = 30;

            // The next customer waits in vain: the run is lost, a continue is offered at its first price.
            Assert.True(Engine.RunUntil(() => lost.gameObject.activeSelf, 900));
            Assert.Equal(0f, Time.timeScale);
            lost.ButtonBuy();
            Assert.Equal(480, GameConstan.GetCoin());
            Assert.False(lost.gameObject.activeSelf);
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            int came = manage.CountCus;
            Assert.True(Engine.RunUntil(() => manage.CountCus > came, 900));

            // Lost again: the second continue costs double the first.
            Assert.True(Engine.RunUntil(() => lost.gameObject.activeSelf, 3000));
            lost.ButtonBuy();
            Assert.Equal(440, GameConstan.GetCoin());

            // The continue offer of the scene, declined: the loss screen, then back to the map.
            var offer = InScene<BuyEndless>();
            offer.gameObject.SetActive(true);
            Assert.Equal(0f, Time.timeScale);
            offer.Quit();
            Assert.True(lost.gameObject.activeSelf);
            int run = GameSetting.Current_Coins;
            Assert.True(run > 0);
            lost.BackMap();
            Assert.Equal(440 + run, GameConstan.GetCoin());
            Assert.Equal(1, PlayerPrefs.GetInt("LostEndlessLV"));
            Assert.Equal(1f, Time.timeScale);
            Assert.NotNull(Object.FindObjectOfType<LoadingAnimation>());
        }
        finally
        {
            GameSetting.isEndlessLv = false;
        }
    }

    /// <summary>Level 1 from the tables, its first day's tutorial seen, started (its first frame run).</summary>
    GameManage Started()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1);
        GameManage manage = Play(1);
        Engine.Step();
        return manage;
    }

    /// <summary>A won level's coins, the gain the map shows (its coins and the win bonus), go into the pantry, up to the
    /// pack's price that the pantry popup reads.</summary>
    [Fact]
    public void AWonLevelsCoinsGoIntoThePantryUpToThePacksPrice()
    {
        PlayerPrefs.SetInt("TOTAL_COIN_PANTRY", 100);
        GameManage manage = Started();
        GameSetting.Current_Coins = GameSetting.STAR1 + 7;
        manage.EndLevel();
        Assert.NotNull(GameWin.intance);
        Assert.Equal(100 + GameSetting.Current_Coins + AnimationWin.totalCoinBonus, GameSupport.GameData.totalCoinPantry);

        PlayerPrefs.SetInt("first_time_unlock_pantry", 1);
        PlayerPrefs.SetInt("TOTAL_COIN_PANTRY", GameSetting.totalCoinPantryLevel1 - 5);
        manage = Started();
        GameSetting.Current_Coins = GameSetting.STAR1;
        manage.EndLevel();
        Assert.Equal(GameSetting.totalCoinPantryLevel1, GameSupport.GameData.totalCoinPantry);
    }

    /// <summary>A level's start, win, loss and quit each log their analytics events, once.</summary>
    [Fact]
    public void ALevelsStartWinLossAndQuitLogTheirEventsOnce()
    {
        string[] levelEvents = { "Level_Start", "GamePlayStartPlay", "LevelWinA", "LevelWinB", "LevelLoseA", "LevelLoseB", "LevelEndStateCustomer", "GamePlayClickQuit", "LevelQuitA", "LevelQuitB" };
        var seen = new List<string>();
        System.Action<LogType, string> log = (type, line) =>
        {
            string[] words = line.Split(' ');
            if (words[0] == "FirebaseAnalytics" && words[1] == "event" && levelEvents.Contains(words[2])) seen.Add(words[2]);
        };
        Assert.True(System.Threading.SpinWait.SpinUntil(MyFirebase.getInstance().IsFirebaseReady, 2000));
        Engine.Logged += log;
        try
        {
            GameManage manage = Started();
            GameSetting.Current_Coins = GameSetting.STAR1;
            manage.EndLevel();
            Started().LevelLost();
            Started().OnPauseGame(true);
            Object.FindObjectOfType<PauseGameControll>().ClickBackMap();
            GameObject.Find("Canvas/Panel/LostHeart(Clone)").GetComponent<PauseGameControll>().BackWorldMap();
        }
        finally
        {
            Engine.Logged -= log;
        }
        Assert.Equal(new[] { "Level_Start", "GamePlayStartPlay", "LevelWinA", "LevelWinB", "LevelEndStateCustomer",
            "Level_Start", "GamePlayStartPlay", "LevelLoseA", "LevelLoseB", "LevelEndStateCustomer",
            "Level_Start", "GamePlayStartPlay", "GamePlayClickQuit", "LevelQuitA", "LevelQuitB" }, seen);
    }

    /// <summary>Cheese put on a burger counts a topping: the Topping Master achievement and the add-toppings daily goals.</summary>
    [Fact]
    public void CheeseOnABurgerCountsForToppingMasterAndTheToppingGoals()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1);
        Play(2);
        Tap("Bun");
        Tap("Meat");
        Assert.True(Engine.RunUntil(() => GameObject.Find("Pan 1").GetComponent<DragButton>().MeatCompletel, 600));
        Tap("Pan 1");
        Tap("Cheese");

        Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type7));
        foreach (DailyType goal in new[] { DailyType.Type2, DailyType.Type11, DailyType.Type20 }) Assert.Equal(1, DailyTaskControl.GetScoreDaily(goal));
    }

    /// <summary>A serve in the ice-cream restaurant counts for Float Chef, as for Sundae Chef.</summary>
    [Fact]
    public void AnIceCreamServeCountsForFloatChef()
    {
        PlayerPrefs.SetInt("TutorialRes9", 1);
        WaitCustomer(Play(221)).cupcakeEat();
        Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type40));
        Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type39));
    }

    /// <summary>A serve in a seafood endless run counts for the serve-shrimps daily goals.</summary>
    [Fact]
    public void ASeafoodEndlessServeCountsForTheShrimpsGoals()
    {
        try
        {
            PlayerPrefs.SetInt("TutorialLettuce", 1);
            Endless(7, 18, 2, 3, 1);
            LevelScreen.SetDataSeafood();
            WaitCustomer(Scene(17)).cupcakeEat();
            foreach (DailyType goal in new[] { DailyType.Type36, DailyType.Type47, DailyType.Type58 }) Assert.Equal(1, DailyTaskControl.GetScoreDaily(goal));
        }
        finally
        {
            GameSetting.isEndlessLv = false;
        }
    }

    /// <summary>A lost level resets the complete-levels-without-failing goals short of their target (their DailyTask
    /// row's Level2); one at its target keeps its score.</summary>
    [Fact]
    public void ALostLevelResetsTheWithoutFailingGoalsShortOfTheirTarget()
    {
        DailyTaskControl.SetScoreDaily(DailyType.Type27, 3);
        DailyTaskControl.SetScoreDaily(DailyType.Type38, 3);
        DailyTaskControl.SetScoreDaily(DailyType.Type49, 5);
        Started().LevelLost();
        Assert.Equal(0, DailyTaskControl.GetScoreDaily(DailyType.Type27));
        Assert.Equal(0, DailyTaskControl.GetScoreDaily(DailyType.Type38));
        Assert.Equal(5, DailyTaskControl.GetScoreDaily(DailyType.Type49));
    }

    /// <summary>Level 8 shows the lollipop's tutorial until it is finished; it is saved under the key that the daily
    /// goals' pick reads before it offers the use-a-lollipop goal.</summary>
    [Fact]
    public void LevelEightsLollipopTutorialIsSavedUnderTheKeyTheDailyPickReads()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1);
        Play(8);
        Engine.Step();
        Assert.True(TutorialBoostGamePlay.isTutorial);
        InScene<TutorialBoostGamePlay>().FinishTutorial();
        Assert.True(PlayerPrefs.HasKey("TutorialUseCake"));
    }
}
