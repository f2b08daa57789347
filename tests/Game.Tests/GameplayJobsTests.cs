using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The other gameplay jobs through the game's classes: tip coins, pause/resume/restart/quit, the
/// lucky box and boosters chosen before a level.
/// </summary>
public class GameplayJobsTests : GameTest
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

    /// <summary>A hidden object of the scene's layout (e.g. a prefab or a popup), its references filled.</summary>
    static T Hidden<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        SceneBuilder.FillReferences(c, new List<Component>());
        return c;
    }

    /// <summary>Burger level 1 from its rows.</summary>
    GameManage BurgerLevel(params string[] more)
    {
        Database();
        DataSyncUtils.SetInt("Levels", 1);
        LoadLevel(1);
        return BurgerScene(more);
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

    [Fact]
    public void TipCoinLeftByAServedCustomerIsPickedUpAndFreesThePlace()
    {
        GameManage manage = BurgerLevel();
        var coin = Hidden<CoinsEffect>("Coin");
        new GameObject("Sound").AddComponent<AudioSource>().transform.SetParent(coin.transform);
        var star = new GameObject("StarEffect");
        new GameObject("Star").AddComponent<StarEffect>().transform.SetParent(star.transform);
        star.SetActive(false);
        coin.StarEffect = star;
        UIGamePlay.instance.coin_bonus = Hidden<BonusController>("CoinBonus").gameObject;
        manage.ListOrders[0].GetComponent<ListOrder>().coin = coin;
        PlayerController customer = WaitCustomer(manage);
        Assert.Equal(0, customer.idSlot);
        Serve(customer);

        // The place stays held by the tip coin until it is picked up.
        Assert.True(coin.gameObject.activeSelf);
        Assert.True(coin.bonus >= 1);
        Assert.True(manage.ListOrders[0].GetComponent<ListOrder>().checkCus);
        int coins = GameSetting.Current_Coins;
        coin.OnPointerDown(null);

        Assert.False(coin.gameObject.activeSelf);
        Assert.False(manage.ListOrders[0].GetComponent<ListOrder>().checkCus);
        Assert.Equal(coins + coin.bonus, GameSetting.Current_Coins);
        Assert.Equal(coin.bonus, GameSetting.numTip);
        Assert.True(Engine.RunUntil(() => manage.CountCus == 2, 600));
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeTurnsOnTheBoosterChosenInPause()
    {
        DataSyncUtils.SetInt("numberDoubleCoin", 1);
        GameManage manage = BurgerLevel();
        var pause = Hidden<PauseGameControll>("Pause");
        var booster = Hidden<BoostDoubleCoin>("DoubleCoin");
        booster.transform.SetParent(pause.transform);
        booster.gameObject.SetActive(true);
        manage.pausePopup = pause.gameObject;
        PlayerController customer = WaitCustomer(manage);

        manage.OnPauseGame(true);
        float patience = customer._timeLeft;
        float levelTime = manage.timeLeft;
        for (int i = 0; i < 60; i++) Engine.Step();
        Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
        Assert.Equal(patience, customer._timeLeft);
        Assert.Equal(levelTime, manage.timeLeft);
        booster.ClickUsed();
        Assert.Equal(1, GameConstan.GetNumberDoubleCoin());
        pause.ContinusGame();

        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameConstan.doubleCoin);
        Assert.Equal(0, GameConstan.GetNumberDoubleCoin());
        Engine.Step();
        Assert.True(customer._timeLeft < patience);
        int bill = manage.PriceOf(customer.idFood[0]);
        Serve(customer);
        Assert.True(GameSetting.Current_Coins >= 2 * bill + 1);
        Assert.True(Engine.RunUntil(() => !pause.gameObject.activeSelf, 120));
    }

    [Fact]
    public void RestartFromPauseReloadsTheLevelAndQuitAsksAboutTheLostHeart()
    {
        var scenes = Engine.Scenes.ToList();
        try
        {
            GameManage manage = BurgerLevel("LoadData", "Canvas:Canvas");
            new GameObject("Panel").transform.SetParent(GameObject.Find("Canvas").transform);
            Engine.Prefabs["Prefab/gamePlay/LostHeart"] = new[] { "Image" };
            // Scene 3, the burger restaurant, as its scene file builds it.
            while (Engine.Scenes.Count < 4) Engine.Scenes.Add(("Level", () => { }));
            Engine.Scenes[3] = ("Burger", () => BurgerScene("LoadData"));
            var pause = Hidden<PauseGameControll>("Pause");
            manage.pausePopup = pause.gameObject;
            Serve(WaitCustomer(manage));
            GameSetting.TIME_LEVEL = 5;
            manage.OnPauseGame(true);
            GameConstan.fastCooking = true;

            pause.ResetGame();
            Engine.RunUntil(() => GameManage.instance != null && GameManage.instance != manage, 10);
            Engine.Step();

            Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.NotSame(manage, GameManage.instance);
            Assert.Equal(120, GameSetting.TIME_LEVEL);
            Assert.Equal(0, GameSetting.Current_Cus);
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            Assert.False(GameConstan.fastCooking);

            pause = Hidden<PauseGameControll>("Pause");
            GameManage.instance.pausePopup = pause.gameObject;
            new GameObject("Canvas").AddComponent<Canvas>();
            new GameObject("Panel").transform.SetParent(GameObject.Find("Canvas").transform);
            GameManage.instance.OnPauseGame(true);
            pause.ClickBackMap();
            Assert.False(pause.gameObject.activeSelf);
            Assert.NotNull(GameObject.Find("Canvas/Panel").GetComponentInChildren<Image>());
        }
        finally
        {
            Engine.Scenes.Clear();
            Engine.Scenes.AddRange(scenes);
            Engine.Prefabs.Remove("Prefab/gamePlay/LostHeart");
        }
    }

    [Fact]
    public void LuckyBoxGrantsItsDrawnRewardAndOpensOnATap()
    {
        int[] rewards = GameSetting.rewardLuckyBox, weights = GameSetting.percentRewardLuckyBox;
        try
        {
            // The shop's weights: every draw is the first reward, 5 whisks.
            GameSetting.rewardLuckyBox = new[] { 5, 10, 0, 100, 0, 1, 1, 1, 1 };
            GameSetting.percentRewardLuckyBox = new[] { 100, 0, 0, 0, 0, 0, 0, 0, 0 };
            DataSyncUtils.SetInt("PlayerGems1", 3);
            var box = (LuckyBox)Engine.BuildScene("SoundManager", "LuckyBox:LuckyBox,EventTrigger")[1];
            Image icon = (Image)typeof(LuckyBox).GetField("iconLuckyBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
            icon.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            Engine.Step();

            Assert.Equal(8, GameConstan.GetGem());
            var tutorial = (GameObject)typeof(LuckyBox).GetField("Tutorial", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
            Assert.True(tutorial.activeSelf);
            box.ShowReward();
            Assert.False(tutorial.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialLuckyBox"));
            var claim = (GameObject)typeof(LuckyBox).GetField("btnClaim", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
            Assert.True(Engine.RunUntil(() => claim.activeSelf, 60));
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
    public void BoostersBoughtAndChosenBeforeALevelAreSpentAtItsStartAndWorkInTheKitchen()
    {
        Database();
        DataSyncUtils.SetInt("Levels", 12);
        DataSyncUtils.SetInt("PlayerGems1", 50);
        DataSyncUtils.SetInt("numberNotFire", 0);
        DataSyncUtils.SetInt("numberFastCook", 1);
        LoadLevel(12);
        var screen = Engine.BuildScene("SoundManager", "NotFireBoost", "BoostFastCook", "-BuyBoostShop");
        var teflon = (NotFireBoost)screen[1];
        var fastCook = (BoostFastCook)screen[2];
        var shop = (BuyBoostShop)screen[3];
        shop.kindBoost = KindBoost.Boost1;
        shop.cost = 20;
        shop.itemBoost = Enumerable.Range(0, 5).Select(i => Hidden<ItemBoostShop>("Item" + i)).ToArray();
        teflon.popupBuy = shop.gameObject;
        Assert.True(teflon.btnBuyBoost.activeSelf);

        teflon.ClickBuy();
        shop.ButtonOk();
        Assert.Equal(30, GameConstan.GetGem());
        Assert.Equal(3, GameConstan.GetNumberNotFire());
        Assert.True(teflon.UsedBoost.activeSelf);
        teflon.ClickUsed();
        fastCook.ClickUsed();
        Assert.True(GameConstan.notFire && GameConstan.fastCooking);
        Assert.Equal(3, GameConstan.GetNumberNotFire());
        Object.Destroy(teflon.gameObject);
        Object.Destroy(fastCook.gameObject);

        GameSetting.Round_Pan_Num = 1;
        GameManage manage = BurgerScene();
        var pan = new GameObject("Pan").AddComponent<DragButton>();
        pan.FoodID = DragButton.Function.PanMeat;
        new GameObject("MeatSpine").transform.SetParent(pan.transform);
        var clock = Hidden<TimeCooking>("Clock");
        clock.transform.SetParent(pan.transform);
        manage.Round_Pan = new[] { pan.gameObject };
        manage.Clock_Round = new[] { clock.gameObject };
        manage.Meat = new[] { new GameObject("Meat") };
        FoodManage.instance.Meat = new[] { new GameObject("MeatCooking").AddComponent<Spine.Unity.SkeletonGraphic>() };
        Engine.Step();
        Assert.Equal(2, GameConstan.GetNumberNotFire());
        Assert.Equal(0, GameConstan.GetNumberFastCook());

        var meat = new GameObject("Meat").AddComponent<DragButton>();
        meat.FoodID = DragButton.Function.Meat;
        meat.OnPointerDown(null);
        // Flash fry: half the pan's cooking time of the upgrade rows (4 s).
        Assert.Equal(4f, GameSetting.TimeMeat);
        Assert.Equal(2f, clock._timeNum);
        Assert.True(Engine.RunUntil(() => pan.MeatCompletel, 600));
        // Teflon: the meat waits in the pan without burning.
        for (int i = 0; i < 1200; i++) Engine.Step();
        Assert.False(clock.gameObject.activeSelf);
        Assert.False(pan.burn);
        Assert.False(GameSetting.hasBurn);
    }
}
