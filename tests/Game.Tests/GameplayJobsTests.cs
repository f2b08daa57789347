using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The other gameplay jobs through the game's classes: the eight other restaurants, tip coins,
/// pause/resume/restart/quit, the lucky box, boosters chosen before a level, endless finish and
/// loss, and a tutorial step.
/// </summary>
public class GameplayJobsTests : LevelTest
{
    /// <summary>Installs the shipped game database (data/KBandroid1_1_7.sql) where the game reads it.</summary>
    void Database()
    {
        var conn = new SqliteConnection("URI=file:" + Path.Combine(DataPath, GameConstan.dataName));
        conn.Open();
        new SqliteCommand(File.ReadAllText(Path.Combine(RepoData, "KBandroid1_1_7.sql")), conn).ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>Loads a level (class 1) the way the map does, through LoadData.</summary>
    static void LoadLevel(int level)
    {
        GameSetting.Num_Levels = level;
        GameSetting.Num_Class = 1;
        var loader = new GameObject("LoadData").AddComponent<LoadData>();
        loader.LoadInfoGameplay(level);
        Object.DestroyImmediate(loader.gameObject);
    }

    /// <summary>A level scene: manager, top bar, gameplay art and the given objects (those marked "-" get the
    /// layout of their arrays before they wake); three customer places
    /// whose order slots carry slotType (a restaurant's order picture).</summary>
    static GameManage Scene(string slotType, params string[] more)
    {
        GameSetting.isDecorate = false;
        Time.timeScale = 1f;
        List<Component> scene = Engine.BuildScene(new[] { "GameManage", "TopBar", "UIGamePlay", "SoundManager" }.Concat(more).ToArray());
        var manage = (GameManage)scene[0];
        foreach (GameObject hidden in scene.Select(c => c.gameObject).Where(g => !g.activeSelf).Distinct().ToList())
        {
            Layout(hidden);
        }
        manage.ListOrders = Enumerable.Range(0, 3).Select(i => Place(i, slotType)).ToArray();
        return manage;
    }

    static GameObject Place(int i, string slotType)
    {
        var place = new GameObject("Order" + i);
        var order = place.AddComponent<ListOrder>();
        var menu = place.AddComponent<MenuOrder>();
        menu.listFood = new Image[3];
        for (int k = 0; k < 3; k++)
        {
            var bubble = new GameObject("Bubble" + k);
            bubble.transform.SetParent(place.transform);
            menu.listFood[k] = new GameObject("Food").AddComponent<Image>();
            menu.listFood[k].transform.SetParent(bubble.transform);
            if (slotType != null)
            {
                SceneBuilder.FillReferences(menu.listFood[k].gameObject.AddComponent(SceneBuilder.FindType(slotType)), new List<Component>());
            }
        }
        order.menuOrder = menu;
        return place;
    }

    /// <summary>The scene's layout of a hidden object (see Arrays); then it wakes.</summary>
    static void Layout(GameObject hidden)
    {
        foreach (Component c in hidden.GetComponents<Component>())
        {
            Arrays(c);
        }
        hidden.SetActive(true);
    }

    /// <summary>The layout of an object's arrays: each empty one gets six entries (new objects for components).</summary>
    static void Arrays(Component c)
    {
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            foreach (var f in c.GetType().GetFields(flags).Where(f => f.FieldType.IsArray && f.GetValue(c) is System.Array a && a.Length == 0))
            {
                System.Type type = f.FieldType.GetElementType();
                var items = System.Array.CreateInstance(type, 6);
                for (int i = 0; i < 6; i++)
                {
                    if (type == typeof(GameObject)) items.SetValue(new GameObject(f.Name + i), i);
                    else if (typeof(Component).IsAssignableFrom(type)) items.SetValue(new GameObject(f.Name + i).AddComponent(type), i);
                }
                f.SetValue(c, items);
            }
        }
    }

    /// <summary>The first waiting customer who ordered a dish.</summary>
    static PlayerController WaitCustomer(GameManage manage)
    {
        PlayerController customer = null;
        Engine.RunUntil(() => (customer = manage.GetComponentsInChildren<PlayerController>().FirstOrDefault(c => !c.isDone && c.idFood.Any(id => id > 0))) != null, 6000);
        Assert.NotNull(customer);
        return customer;
    }

    /// <summary>Level 1 of each other restaurant (its scene's order, art and dish classes): a customer is served.</summary>
    [Theory]
    [InlineData(16, "ShowOrderCake,FoodManager8", "CakeImage", "DragOrderFood8")]
    [InlineData(41, "ShowOrderMexican,FoodManage1", null, null)]
    [InlineData(71, "ShowOrderDonut,FoodManage2", null, "DragOderFood2")]
    [InlineData(101, "ShowOrderSubway,FoodManager7", "SubwayOrder", null)]
    [InlineData(131, "FoodManage4", null, null)]
    [InlineData(161, "ShowOrderPizza,FoodManager6", "PizzaOrder", null)]
    [InlineData(191, "ShowOrderSeafood,FoodManager5", null, "DragOrderFood5")]
    [InlineData(221, "FoodManager9", null, null)]
    public void EachOtherRestaurantPlaysItsLevelFromItsRows(int level, string kitchen, string slotType, string dish)
    {
        Database();
        LoadLevel(level);
        Assert.True(GameSetting.CUS_NUM > 0);
        PlayerPrefs.SetInt("TutorialLettuce", 1); // the seafood tutorial seen
        GameManage manage = Scene(slotType, "-Kitchen:" + kitchen);
        PlayerController customer = WaitCustomer(manage);
        int[] order = customer.idFood.Where(id => id > 0).ToArray();

        foreach (int id in order)
        {
            if (dish == null)
            {
                // No dish class of this restaurant is in src: served the way every dish class serves.
                Assert.True(manage.ServeFood(id));
                continue;
            }
            var plate = (UnityEngine.EventSystems.IPointerDownHandler)new GameObject("Dish").AddComponent(SceneBuilder.FindType(dish));
            plate.GetType().GetField("idFood").SetValue(plate, id);
            plate.OnPointerDown(null);
        }

        Assert.True(customer.isDone);
        Assert.Equal(1, GameSetting.Current_Cus);
        Assert.True(GameSetting.Current_Coins >= order.Length * manage.priceDefault);
    }

    /// <summary>A hidden object of the scene's layout (e.g. a prefab or a popup), its references filled.</summary>
    static T Hidden<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        SceneBuilder.FillReferences(c, new List<Component>());
        return c;
    }

    /// <summary>The burger restaurant's scene, its tutorials seen.</summary>
    static GameManage BurgerScene(params string[] more)
    {
        PlayerPrefs.SetInt("TutorialBacon", 1);
        GameSetting.PriceBurger = 6;
        GameSetting.PriceMeat = 4;
        return Scene(null, new[] { "BackgroudMusic", "-FoodManage" }.Concat(more).ToArray());
    }

    static void Serve(PlayerController customer)
    {
        var dish = new GameObject("Dish").AddComponent<DragOderFood>();
        dish.idFood = customer.idFood[0];
        dish.OnPointerDown(null);
    }

    /// <summary>Serves each waiting customer a finished burger (as the kitchen makes it) until the level is won.</summary>
    static void ServeUntilWon()
    {
        while (GameWin.intance == null)
        {
            PlayerController customer = Customer();
            GameObject.Find("Dish 1").GetComponent<DragOderFood>().idFood = customer.idFood[0];
            Tap("Dish 1");
            Engine.RunUntil(() => GameWin.intance != null, 120);
        }
    }

    [Fact]
    public void PauseFreezesResumeTurnsOnTheBoosterChosenInPauseRestartReopensTheRestaurantAndQuitCostsAHeart()
    {
        DataSyncUtils.SetInt("numberDoubleCoin", 1);
        DataSyncUtils.SetInt("PlayerHeart", 3);
        DataSyncUtils.SetInt("Levels", 192);
        GameManage manage = Play(192);
        PlayerController customer = Customer();
        manage.OnPauseGame(true);
        float patience = customer._timeLeft;
        float levelTime = manage.timeLeft;
        for (int i = 0; i < 60; i++) Engine.Step();
        Assert.Equal(patience, customer._timeLeft);
        Assert.Equal(levelTime, manage.timeLeft);
        Object.FindObjectOfType<BoostDoubleCoin>().ClickUsed();
        Object.FindObjectOfType<PauseGameControll>().ContinusGame();
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.True(GameConstan.doubleCoin);
        Assert.Equal(0, GameConstan.GetNumberDoubleCoin());
        Assert.Equal(1, DailyTaskControl.GetScoreDaily(DailyType.Type1));
        Engine.Step();
        Assert.True(customer._timeLeft < patience);

        // Restart: the seafood level opens the seafood scene again, the booster off.
        manage.OnPauseGame(true);
        Object.FindObjectOfType<PauseGameControll>().ResetGame();
        Engine.Step();
        Assert.Equal(17, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(manage, GameManage.instance);
        Assert.False(GameConstan.doubleCoin);

        // Quit: the prompt's yes spends a heart and goes back to the map.
        Engine.Step();
        GameManage.instance.OnPauseGame(true);
        Object.FindObjectOfType<PauseGameControll>().ClickBackMap();
        GameObject.Find("Canvas/Panel/LostHeart(Clone)").GetComponent<PauseGameControll>().BackWorldMap();
        Assert.Equal(2, GameConstan.GetHeart());
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
    }

    [Fact]
    public void InLevelBoostersAreBoughtAndServeTheCustomerOrStopTheirTime()
    {
        DataSyncUtils.SetInt("PlayerGems1", 50);
        DataSyncUtils.SetInt("BoostFastFood", 0);
        DataSyncUtils.SetInt("NumberCupcake", 1);
        DataSyncUtils.SetInt("BoostTimeCharacter", 1);
        GameSetting.PriceBoostServer = 12;
        Play(1);
        PlayerController customer = Customer();
        var groceries = Object.FindObjectOfType<BoostServeFast>();
        groceries.ClickUse();
        Engine.Step();
        Object.FindObjectOfType<BuyBoostServeFast>().ClickBuyBoost();
        Assert.Equal(38, GameConstan.GetGem());
        groceries.ClickUse();
        Assert.True(customer.isDone);
        Assert.Equal(0, GameConstan.GetNumberBoostServeFast());

        customer = Customer();
        Tap("Lollipop");
        Assert.True(customer.isDone);
        Assert.Equal(0, GameConstan.GetNumberCupcake());

        customer = Customer();
        Object.FindObjectOfType<BoostStopTime>().ClickUse();
        float patience = customer._timeLeft;
        for (int i = 0; i < 60; i++) Engine.Step();
        Assert.Equal(patience, customer._timeLeft);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { DailyType.Type24, DailyType.Type17, DailyType.Type16 }.Select(DailyTaskControl.GetScoreDaily));
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void LuckyBoxOpensOnAThreeStarWinGrantsItsDrawAndOpensOnATap()
    {
        int[] rewards = GameSetting.rewardLuckyBox, weights = GameSetting.percentRewardLuckyBox;
        try
        {
            // Every draw is the first reward, 5 whisks.
            GameSetting.rewardLuckyBox = new[] { 5, 10, 0, 100, 0, 1, 1, 1, 1 };
            GameSetting.percentRewardLuckyBox = new[] { 100, 0, 0, 0, 0, 0, 0, 0, 0 };
            DataSyncUtils.SetInt("PlayerGems1", 3);
            Play(1, 3);
            ServeUntilWon();
            var box = Object.FindObjectOfType<LuckyBox>();
            Assert.NotNull(box);
            Engine.Step();

            Assert.Equal(8, GameConstan.GetGem());
            Assert.True(GameObject.Find("LuckyBox/Tutorial").activeSelf);
            box.ShowReward();
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialLuckyBox"));
            Assert.True(Engine.RunUntil(() => GameObject.Find("LuckyBox/btnClaim") != null, 60));
            box.ClosePopup();
            Assert.True(Engine.RunUntil(() => !box.gameObject.activeSelf, 120));
            Assert.Equal(8, GameConstan.GetGem());
        }
        finally
        {
            GameSetting.rewardLuckyBox = rewards;
            GameSetting.percentRewardLuckyBox = weights;
        }
    }

    [Fact]
    public void BoostersChosenBeforeALevelAreSpentAtItsStartAndWorkInTheKitchen()
    {
        DataSyncUtils.SetInt("numberNotFire", 1);
        DataSyncUtils.SetInt("numberFastCook", 1);
        GameSetting.Num_Levels = 12;
        // The level screen's toggles.
        var screen = Engine.BuildScene("SoundManager", "NotFireBoost", "BoostFastCook");
        ((NotFireBoost)screen[1]).ClickUsed();
        ((BoostFastCook)screen[2]).ClickUsed();
        Assert.True(GameConstan.notFire && GameConstan.fastCooking);

        Play(12);
        Engine.Step();
        Assert.Equal(0, GameConstan.GetNumberNotFire());
        Assert.Equal(0, GameConstan.GetNumberFastCook());
        Tap("Meat");
        // Flash fry: half the pan's cooking time of the upgrade rows (4 s).
        Assert.Equal(2f, GameObject.Find("Kitchen/Pan 1/Clock").GetComponent<TimeCooking>()._timeNum);
        var pan = GameObject.Find("Pan 1").GetComponent<DragButton>();
        Assert.True(Engine.RunUntil(() => pan.MeatCompletel, 180));
        // Teflon: the meat waits in the pan without burning.
        for (int i = 0; i < 1200; i++) Engine.Step();
        Assert.False(pan.burn);
        Assert.False(GameSetting.hasBurn);
    }

    /// <summary>An endless run in the burger restaurant (its stages from the rows), first stage set.</summary>
    GameManage EndlessBurger(params string[] more)
    {
        Database();
        LoadLevel(1);
        GameSetting.isEndlessLv = true;
        GameSetting.TIME_LEVEL = 0;
        GameSetting.CUS_NUM = 1000000;
        SupportEndless.indexRestaurant = 0;
        GameManage manage = BurgerScene(new[] { "EndlessManager" }.Concat(more).ToArray());
        Engine.Step();
        return manage;
    }

    [Fact]
    public void EndlessRunFinishedAtItsLastStageGivesTheStageRewardAndKeepsTheBestScore()
    {
        try
        {
            GameManage manage = EndlessBurger("UIManager");
            var finish = Hidden<FinishEndless>("FinishEndless");
            Set(EndlessManager.instance, "popupFinish", finish.gameObject);
            var gift = Hidden<UIEffectHandle>("GiftBox");
            gift.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            ((Image)typeof(UIEffectHandle).GetField("iconLuckyBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(gift)).gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            UIManager.Instance.uiEffectHandle = gift.gameObject;
            DataSyncUtils.SetInt("PlayerCoins", 0);
            DataSyncUtils.SetInt("PlayerGems1", 0);
            // Six stages played: the seventh ends the run.
            SupportEndless.LevelEndless = 6;
            SupportEndless.GoalEndless = 1;
            Serve(WaitCustomer(manage));

            Assert.True(finish.gameObject.activeSelf);
            Assert.True(manage.isEnd);
            Assert.Equal(7, SupportEndless.LevelEndless);
            int run = GameSetting.Current_Coins;
            int total = run + run * GameSetting.PercentTotalCoin / 100;
            Assert.True(Engine.RunUntil(() => !PlayerPrefs.HasKey("KEY_INDEX_RESTAURANT"), 120));
            Assert.Equal(run, SupportEndless.GetHightScoreEndless());
            Assert.Equal(SupportEndless.List_Reward_Coin[6] + total * SupportEndless.List_Reward_Percent_Coin[6] / 100, GameConstan.GetCoin());
            Assert.Equal(SupportEndless.List_Reward_Gem[6], GameConstan.GetGem());
            Assert.Equal(SupportEndless.List_Reward_Ticket[6], SupportEndless.GetTicketEndless());
            Assert.True(GameConstan.GetCoin() > 0);
        }
        finally
        {
            GameSetting.isEndlessLv = false;
        }
    }

    [Fact]
    public void EndlessRunLostByALeavingCustomerIsContinuedForCoinsOrQuitWithTheRunsCoins()
    {
        try
        {
            GameManage manage = EndlessBurger("Canvas:Canvas");
            var loading = ((GameObject)Resources.Load("Prefab/loading")).AddComponent<LoadingAnimation>();
            SceneBuilder.FillReferences(loading, new List<Component>());
            Arrays(loading);
            var lost = Hidden<GameLostEndless>("GameLostEndless");
            TopBar.instance.gameLostEndless = lost.gameObject;
            DataSyncUtils.SetInt("PlayerCoins", 500);
            GameSetting.Coin1Endless = 100;
            GameSetting.numBuyEl = 0;
            GameSetting.TIME_CUS = 2;
            Serve(WaitCustomer(manage));
            int run = GameSetting.Current_Coins;

            // The next customer waits in vain: the run is lost, a continue is offered.
            Assert.True(Engine.RunUntil(() => lost.gameObject.activeSelf, 600));
            Assert.Equal(0f, Time.timeScale);
            lost.ButtonBuy();
            Assert.Equal(400, GameConstan.GetCoin());
            Assert.False(lost.gameObject.activeSelf);
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            int came = manage.CountCus;
            Assert.True(Engine.RunUntil(() => manage.CountCus > came, 600));

            // The continue offer of the scene, declined: the loss screen, then back to the map.
            var offer = Hidden<BuyEndless>("BuyEndless");
            Set(offer, "GameLost", lost.gameObject);
            offer.gameObject.SetActive(true);
            Assert.Equal(0f, Time.timeScale);
            offer.Quit();
            Assert.True(lost.gameObject.activeSelf);
            lost.BackMap();
            Assert.Equal(400 + run, GameConstan.GetCoin());
            Assert.Equal(1, PlayerPrefs.GetInt("LostEndlessLV"));
            Assert.Equal(1f, Time.timeScale);
            Assert.NotNull(Object.FindObjectOfType<LoadingAnimation>());
        }
        finally
        {
            GameSetting.isEndlessLv = false;
        }
    }

    [Fact]
    public void RestaurantTutorialHoldsTheCustomersUntilItIsDoneAndShowsOnce()
    {
        Database();
        LoadLevel(41);
        GameManage manage = Scene(null, "ShowOrderMexican", "FoodManage1", "TutorialRes2");
        var tutorial = Object.FindObjectOfType<TutorialRes2>();
        PlayerController customer = WaitCustomer(manage);
        float patience = customer._timeLeft;
        for (int i = 0; i < 60; i++) Engine.Step();

        Assert.True(TutorialRes2.isTutorial);
        Assert.True(tutorial.gameObject.activeSelf);
        Assert.Equal(patience, customer._timeLeft);
        tutorial.FinishTutorial();
        Engine.Step();
        Assert.True(customer._timeLeft < patience);
        Assert.False(tutorial.gameObject.activeSelf);

        Restart();
        Scene(null, "ShowOrderMexican", "FoodManage1", "TutorialRes2");
        Engine.Step();
        Assert.False(TutorialRes2.isTutorial);
    }
}
