using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Gameplay jobs through the level classes: a burger level loaded from its database rows, customers
/// served for coins, a won level storing its stars and opening the next one, a lost level, a booster
/// bought with whisks and used, an endless stage reached; and the rules they rest on.
/// </summary>
public class GameplayTests : GameTest
{
    /// <summary>Installs the shipped game database (data/KBandroid1_1_7.sql) where the game reads it.</summary>
    void Database()
    {
        string path = Path.Combine(DataPath, GameConstan.dataName);
        var conn = new SqliteConnection("URI=file:" + path);
        conn.Open();
        new SqliteCommand(File.ReadAllText(Path.Combine(RepoData, "KBandroid1_1_7.sql")), conn).ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>Loads level 1 (class 1) the way the map does, through LoadData.</summary>
    static void LoadLevel()
    {
        GameSetting.Num_Levels = 1;
        GameSetting.Num_Class = 1;
        var loader = new GameObject("LoadData").AddComponent<LoadData>();
        loader.LoadInfoGameplay(1);
        Object.DestroyImmediate(loader.gameObject);
    }

    /// <summary>The burger scene: manager, top bar, orders, food art and three customer places.</summary>
    GameManage Scene(params string[] more)
    {
        // A level, not the same scene's decorate mode; no tutorial.
        GameSetting.isDecorate = false;
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("TutorialBacon", 1);
        GameSetting.PriceBurger = 6;
        GameSetting.PriceMeat = 4;
        var food = new GameObject("FoodManage");
        food.SetActive(false);
        var foodManage = food.AddComponent<FoodManage>();
        foodManage.List_Burger = new Sprite[5];
        SceneBuilder.FillReferences(foodManage, new List<Component>());
        food.SetActive(true);
        var scene = Engine.BuildScene(new[] { "GameManage", "TopBar", "UIGamePlay", "ShowOrderBurger" }.Concat(more).ToArray());
        var manage = (GameManage)scene[0];
        manage.ListOrders = Enumerable.Range(0, 3).Select(Place).ToArray();
        return manage;
    }

    static GameObject Place(int i)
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
        }
        order.menuOrder = menu;
        return place;
    }

    static PlayerController WaitCustomer(GameManage manage)
    {
        PlayerController customer = null;
        Engine.RunUntil(() => (customer = manage.GetComponentsInChildren<PlayerController>().FirstOrDefault(c => !c.isDone)) != null, 1200);
        Assert.NotNull(customer);
        return customer;
    }

    /// <summary>Hands the customer the dish they ordered, as the player taps a finished burger.</summary>
    static void Serve(PlayerController customer)
    {
        var dish = new GameObject("Dish").AddComponent<DragOderFood>();
        dish.idFood = customer.idFood[0];
        dish.OnPointerDown(null);
    }

    [Fact]
    public void BurgerLevelFromTheDatabaseIsWonByServingItsCustomers()
    {
        Database();
        DataSyncUtils.SetInt("Levels", 1);
        LoadLevel();
        // Level 1, class 1: five customers, 40 coins to earn, each orders one burger (type 1 or 2).
        Assert.Equal(5, GameSetting.CUS_NUM);
        Assert.Equal(40, GameSetting.STAR1);
        Assert.Equal(120, GameSetting.TIME_LEVEL);
        Assert.Equal(new List<int> { 1, 1, 1, 1, 1 }, IndexFood.listOrderFoodSave);

        GameManage manage = Scene();
        for (int i = 0; i < 5; i++)
        {
            PlayerController customer = WaitCustomer(manage);
            Assert.Contains(customer.idFood[0], new[] { 1, 2 });
            Serve(customer);
        }
        Assert.True(Engine.RunUntil(() => GameWin.intance != null, 600));

        Assert.Equal(5, GameSetting.Current_Cus);
        Assert.True(GameSetting.Current_Coins >= 5 * (6 + 4) + 5);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUp1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerStar"));
        Assert.Equal(GameSetting.Current_Coins, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(GameState.WIN, GameSupport.GameData.gameState);
    }

    static DragButton Button(DragButton.Function food, GameObject parent = null)
    {
        var button = new GameObject(food.ToString()).AddComponent<DragButton>();
        button.FoodID = food;
        if (parent != null)
        {
            button.transform.SetParent(parent.transform);
        }
        return button;
    }

    [Fact]
    public void BurgerCookedInTheKitchenIsServedToTheCustomer()
    {
        Database();
        LoadLevel();
        GameSetting.Round_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = 1;
        GameManage manage = Scene("SoundManager");
        var pan = Button(DragButton.Function.PanMeat);
        new GameObject("MeatSpine").transform.SetParent(pan.transform);
        var clockObject = new GameObject("Clock");
        clockObject.transform.SetParent(pan.transform);
        var clock = clockObject.AddComponent<TimeCooking>();
        SceneBuilder.FillReferences(clock, new List<Component>());
        clockObject.SetActive(false);
        var dish = new GameObject("Dish").AddComponent<DragOderFood>();
        manage.Round_Pan = new[] { pan.gameObject };
        manage.Clock_Round = new[] { clockObject };
        manage.Meat = new[] { new GameObject("Meat") };
        manage.ListDish_Bugger = new[] { dish.gameObject };
        FoodManage.instance.SpineBurger = new[] { new GameObject("Burger").AddComponent<Spine.Unity.SkeletonGraphic>() };
        FoodManage.instance.Meat = new[] { new GameObject("MeatCooking").AddComponent<Spine.Unity.SkeletonGraphic>() };
        DragButton bun = Button(DragButton.Function.Bun1), meat = Button(DragButton.Function.Meat), cheese = Button(DragButton.Function.Chesse);

        PlayerController customer = WaitCustomer(manage);
        bun.OnPointerDown(null);
        meat.OnPointerDown(null);
        Assert.True(clockObject.activeSelf);
        Assert.Equal(4f, clock._timeNum);
        Assert.True(Engine.RunUntil(() => pan.MeatCompletel, 600));
        pan.OnPointerDown(null);
        Assert.Equal(1, dish.idFood);
        if (customer.idFood[0] == 2)
        {
            cheese.OnPointerDown(null);
        }
        dish.OnPointerDown(null);

        Assert.True(customer.isDone);
        Assert.Equal(1, GameSetting.Current_Cus);
        Assert.Equal(0, manage.SetState_ListDish_Bugger["Bugger0"]);
        Assert.Equal(0, manage.SetState_Round_Pan["Meat0"]);
    }

    [Fact]
    public void LevelWhoseTimeRunsOutShortOfTheTargetIsLost()
    {
        Database();
        DataSyncUtils.SetInt("Levels", 1);
        LoadLevel();
        GameSetting.TIME_LEVEL = 5;
        GameManage manage = Scene();

        Assert.True(Engine.RunUntil(() => GameLost.isGameLost, 600));

        Assert.True(manage.isEnd);
        Assert.Equal(GameSetting.TypeError.NoEnoughGoal, GameSetting.typeError);
        Assert.Equal(GameState.FAIL, GameSupport.GameData.gameState);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUp1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void ServeFastBoosterBoughtWithWhisksServesTheWaitingCustomer()
    {
        Database();
        LoadLevel();
        DataSyncUtils.SetInt("PlayerGems1", 50);
        DataSyncUtils.SetInt("BoostFastFood", 0);
        GameSetting.PriceBoostServer = 12;
        GameManage manage = Scene("SoundManager", "BoostServeFast", "BuyBoostServeFast");
        var button = Object.FindObjectOfType<BoostServeFast>();
        var popup = Object.FindObjectOfType<BuyBoostServeFast>();
        Engine.Step();

        popup.ClickBuyBoost();
        Assert.Equal(38, GameConstan.GetGem());
        Assert.Equal(1, GameConstan.GetNumberBoostServeFast());
        Assert.Equal("1", button.numberText.text);

        PlayerController customer = WaitCustomer(manage);
        button.ClickUse();

        Assert.True(customer.isDone);
        Assert.Equal(1, GameSetting.Current_Cus);
        Assert.Equal(0, GameConstan.GetNumberBoostServeFast());
    }

    [Fact]
    public void EndlessStageIsReachedByServingItsGoalAndSaved()
    {
        Database();
        LoadLevel();
        GameSetting.isEndlessLv = true;
        GameSetting.TIME_LEVEL = 0;
        GameSetting.CUS_NUM = 1000000;
        SupportEndless.indexRestaurant = 0;
        try
        {
            GameManage manage = Scene("EndlessManager");
            Engine.Step();
            // The first stage of the burger buffet: ten customers.
            Assert.Equal(10, SupportEndless.GoalEndless);
            for (int i = 0; i < 10; i++)
            {
                Serve(WaitCustomer(manage));
            }

            Assert.Equal(1, SupportEndless.LevelEndless);
            Assert.Equal(1, PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS"));
            Assert.Equal(100, SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1]);
        }
        finally
        {
            GameSetting.isEndlessLv = false;
        }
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

    [Fact]
    public void ThreeQuickServesPayTheThreeCombo()
    {
        Database();
        LoadLevel();
        GameSetting.CUS_NUM = 10;
        GameSetting.timeCoutCombo = 60f;
        GameSetting.rewardCombo3 = 25;
        GameManage manage = Scene();
        var combo = new GameObject("Combo");
        combo.SetActive(false);
        SceneBuilder.FillReferences(combo.AddComponent<ComboController>(), new List<Component>());
        manage.comboPrefab = combo;
        manage.canvasParent = new GameObject("Canvas");

        for (int i = 0; i < 3; i++)
        {
            Serve(WaitCustomer(manage));
        }
        int beforeCombo = GameSetting.Current_Coins;
        Engine.RunUntil(() => GameSetting.numCombo > 0, 600);

        Assert.Equal(25, GameSetting.numCombo);
        Assert.Equal(beforeCombo + 25, GameSetting.Current_Coins);
    }

    [Fact]
    public void QuittingALevelFromPauseCostsAHeart()
    {
        DataSyncUtils.SetInt("PlayerHeart", 3);
        DataSyncUtils.SetInt("Levels", 3);
        var pause = (PauseGameControll)Engine.BuildScene("BackgroudMusic", "PauseGameControll")[1];
        pause.BackWorldMap();
        Assert.Equal(2, GameConstan.GetHeart());
        Assert.Equal(3, GameSetting.Num_Levels);
    }

    [Fact]
    public void LosingALevelCostsAHeart()
    {
        DataSyncUtils.SetInt("PlayerHeart", 3);
        GameLost.SaveLost();
        Assert.True(GameLost.isGameLost);
        Assert.Equal(2, GameConstan.GetHeart());
    }
}
