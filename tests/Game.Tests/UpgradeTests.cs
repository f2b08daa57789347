using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Kitchen upgrades and decorations: buying an upgrade tier (or being offered the gem conversion),
/// buying a decoration, its build timer, the gem speed-up and the coin bonus of finished items.
/// </summary>
public class UpgradeTests : GameTest
{
    const string DecorTable = "DecorateBurgerItems";

    /// <summary>The game database with the rows these screens read.</summary>
    void MakeDatabase()
    {
        string path = Path.Combine(DataPath, GameConstan.dataName);
        using (var conn = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            conn.Open();
            Run(conn, "CREATE TABLE UpgradeSushi (Id INTEGER, IdProduct INTEGER, Value INTEGER, LevelUnlock INTEGER, Name TEXT, PriceCoin INTEGER, PriceGem INTEGER, Recoment INTEGER, Rank INTEGER)");
            // Tea machine (id 14): refill time 9, 7, 5 s; the next tier costs 200, then 400 coins.
            Run(conn, "INSERT INTO UpgradeSushi VALUES (1, 14, 9, 1, 'Tea machine', 0, 0, 0, 1), (2, 14, 7, 1, 'Tea machine', 200, 0, 0, 2), (3, 14, 5, 1, 'Tea machine', 400, 0, 0, 3)");
            Run(conn, "CREATE TABLE " + DecorTable + " (Id INTEGER, IdItem INTEGER, Rank INTEGER, PriceCoin INTEGER, PriceGem INTEGER, PriceTime INTEGER, PercentWisk INTEGER, PercentCoinAll INTEGER, TimeWait INTEGER, PercentCoinItem INTEGER)");
            // Counter items (IdItem 1): 100/200/300 coins, 5 gems to skip the 1-hour build, +5% coins once finished.
            Run(conn, "INSERT INTO " + DecorTable + " VALUES (1, 1, 1, 100, 0, 5, 2, 10, 1, 5), (2, 1, 2, 200, 0, 5, 2, 10, 1, 5), (3, 1, 3, 300, 0, 5, 2, 10, 1, 5), (4, 3, 1, 100, 0, 5, 1, 8, 1, 3)");
        }
    }

    static void Run(SqliteConnection conn, string sql)
    {
        using (var cmd = conn.CreateCommand())
        {
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>The shipped game database installed, the player's tables loaded, coins and gems saved, every restaurant open,
    /// the saved upgrades loaded and the sounds kept as scene 0 leaves them.</summary>
    void Install(int coins, int gems)
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        PlayerPrefs.SetInt("Levels", 230);
        PlayerPrefs.SetInt("TutorialUpgrade", 1);
        SetData.InitValue();
        Engine.BuildScene("SoundManager");
    }

    /// <summary>A restaurant's upgrade scene, loaded through the player's tables.</summary>
    static void LoadUpgradeScene(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    static T Tile<T>(int id) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Single(t => (int)t.GetType().GetField("idProduct").GetValue(t) == id);
    }

    /// <summary>A restaurant's upgrade screen from the map, another restaurant's pan at level 3: the screen's own pan keeps
    /// its level 1, and the screen goes back to the map.</summary>
    [Theory]
    [InlineData("LoadData.ScreenUpgrade", 45, "Pan1", 8, "MexicanPanBurrito")]
    [InlineData("MapController.UpgradeSceneRest7", 290, "DonutPan7", 16, "OvenPizza")]
    public void UpgradeScreenOpensFromTheMapWithItsRestaurantsOwnLevelsAndGoesBack(string button, int level, string otherPan, int scene, string ownPan)
    {
        Install(0, 0);
        PlayerPrefs.SetInt("Levels", level);
        PlayerPrefs.SetInt(otherPan, 3);
        SetData.InitValue();
        GameSetting.Num_Levels = level;
        SceneManager.LoadScene(2);
        Engine.Step();

        string[] call = button.Split('.');
        var map = (Component)UnityEngine.Object.FindObjectOfType(SceneBuilder.FindType(call[0]));
        map.GetType().GetMethod(call[1]).Invoke(map, null);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == scene && UpgradeManage.intance != null, 600));
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt(ownPan));

        UIUpgradeHandle.Instance.OnLoadSceneAsync(2);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
    }

    [Fact]
    public void UpgradeBoughtWithEnoughCoinsRaisesTheLevelAndTheTimeItSets()
    {
        Install(500, 0);
        LoadUpgradeScene(14);
        var tile = Tile<DragProductUpgrade4>(9);

        tile.ClickButton();
        Assert.True(SetInfoProduct4.instance.gameObject.activeSelf);
        SetInfoProduct4.instance.Upgrade();

        // The tea machine's rank 2: 230 coins, a 3 s refill.
        Assert.Equal(2, PlayerPrefs.GetInt("TeaMachineUp"));
        Assert.Equal(3, PlayerPrefs.GetInt("TimeTea"));
        Assert.Equal(270, GameConstan.GetCoin());
        Assert.Equal("480", tile.txtPrice.text);
        Assert.False(tile.uiPopupNotEnough.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(50, 0, false)]
    [InlineData(80, 10, true)]
    public void UpgradeWithTooFewCoinsOpensTheConvertOfferWhichPaysTheShortfallInGems(int coins, int gems, bool accept)
    {
        Install(coins, gems);
        LoadUpgradeScene(14);
        var tile = Tile<DragProductUpgrade4>(9);

        tile.ClickButton();
        SetInfoProduct4.instance.Upgrade();
        Assert.True(tile.uiPopupNotEnough.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TeaMachineUp"));
        if (!accept) return;
        tile.uiPopupNotEnough.transform.Find("btnUpgrade").GetComponent<Button>().onClick.Invoke();

        // 150 coins short at 25 coins a gem: all 80 coins and 6 gems go.
        Assert.Equal(2, PlayerPrefs.GetInt("TeaMachineUp"));
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.Equal(4, GameConstan.GetGem());
        Assert.False(tile.isBuyConvert);
    }

    /// <summary>A generic tile (the cake shop's strawberry, 180 coins for rank 2) bought through the convert offer at 25 coins
    /// a gem: the gems asked cover the whole shortfall, the kitchen's level is loaded again, and without the gems the offer
    /// leads to the gem shop.</summary>
    [Theory]
    [InlineData(100, 4, 4, 2, 0)]
    [InlineData(105, 0, 3, 1, 0)]
    public void GenericTileConvertOfferAsksTheGemsThatCoverTheShortfall(int coins, int gems, int asked, int level, int gemsLeft)
    {
        Install(coins, gems);
        LoadUpgradeScene(6);
        var popup = UIUpgradeHandle.Instance.upgradeControl;
        Tile<DragUpgradeControl>(4).ClickButtonPrice();
        popup.ClickButtonUpgrade();
        UIPopupNotEnough offer = UIUpgradeHandle.Instance.uiPopupNotEnough;
        Assert.True(offer.gameObject.activeSelf);
        Assert.Equal(asked.ToString(), offer.transform.Find("txtGem").GetComponent<Text>().text);
        Engine.RunUntil(() => !popup.gameObject.activeSelf, 60);

        offer.transform.Find("btnUpgrade").GetComponent<Button>().onClick.Invoke();

        Assert.Equal(level, CakeShopData.StrawBerryUp);
        Assert.Equal(gemsLeft, GameConstan.GetGem());
        Assert.Equal(level == 1, UIUpgradeHandle.Instance.shopManager.gameObject.activeSelf);
    }

    /// <summary>An object of the scene not yet awake, its references filled as a loaded scene fills them.</summary>
    static Component Part(Type type, Transform parent, string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        Component c = go.AddComponent(type);
        SceneBuilder.FillReferences(c, new List<Component>());
        return c;
    }

    static T Child<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// The burger restaurant in decorate mode: its car spot (tap control and build timer under the
    /// car image), the shop popup, the convert offer and the buy-time popup.
    /// </summary>
    (ClickDecorateControl spot, GameObject car, DecorateManager shop, ConvertDecorate convert) OpenDecorateScreen(int coins, int gems)
    {
        MakeDatabase();
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        GameSetting.isDecorate = true;
        ListKeyDecorate.PriceCoin = new int[3];
        ListKeyDecorate.PriceGem = new int[3];
        ListKeyDecorate.PriceTime = new int[3];
        ListKeyDecorate.TimeWait = new int[3];
        Engine.BuildScene("SoundManager");

        var convert = (ConvertDecorate)Part(typeof(ConvertDecorate), null, "PopupConvert");
        var shop = (DecorateManager)Part(typeof(DecorateManager), null, "PopupDecorate");
        shop.ListImageItem = new Image[3];
        shop.txtPriceCoin = new Text[3];
        shop.txtPriceGem = new Text[3];
        shop.groupCoin = new GameObject[3];
        shop.groupGem = new GameObject[3];
        shop.check = Enumerable.Range(0, 4).Select(i => new GameObject("check" + i)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            Transform area = Child<Transform>(shop.transform, "item" + i);
            shop.ListImageItem[i] = Child<Image>(area, "image");
            shop.txtPriceCoin[i] = Child<Text>(Child<Transform>(area, "coin"), "price");
            shop.txtPriceGem[i] = Child<Text>(Child<Transform>(area, "gem"), "price");
            shop.groupCoin[i] = shop.txtPriceCoin[i].transform.parent.gameObject;
            shop.groupGem[i] = shop.txtPriceGem[i].transform.parent.gameObject;
        }
        Part(typeof(ListKeyDecorate).GetField("popupBuyTime").FieldType, null, "PopupBuyTime");

        var keys = (ListKeyDecorate)Part(typeof(ListKeyDecorate), null, "ListKeyDecorate");
        keys.keyLeft = "car";
        keys.keyRight = "char";
        keys.keyTable = "table";
        keys.keyFlower = "flower";
        keys.keyMachine = "machine";
        keys.nameImgLeft = "car";
        keys.Key_Buy_Decorate = "DecorateBurger";
        keys.Key_Use_Decorate = "DecorateBurgerUse";
        keys.Key_Level_Decorate = "DecorateBurgerLevel";
        keys.KEY_TIME_WAIT = "Dem1";
        keys.MAX_LEVEL_DECORATE = 15;
        keys.TableData = DecorTable;
        keys.gameObject.SetActive(true);

        GameObject car = new GameObject("car");
        car.SetActive(false);
        car.AddComponent<Image>();
        var spot = (ClickDecorateControl)Part(typeof(ClickDecorateControl), car.transform, "spot");
        spot.gameObject.AddComponent<Image>();
        spot._type = Decorate_Type.LeftCounter;
        Component timer = Part(typeof(CountTimeDecorateControl), car.transform, "timer");
        ((Button)timer.GetType().GetField("imgBox").GetValue(timer)).gameObject.SetActive(false);
        spot.gameObject.SetActive(true);
        car.SetActive(true);
        Engine.Step();
        return (spot, car, shop, convert);
    }

    [Fact]
    public void DecorationBoughtStartsItsBuildTimer()
    {
        var (spot, car, shop, convert) = OpenDecorateScreen(1000, 0);

        spot.OnPointerClick(null);
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal("100", shop.txtPriceCoin[0].text);
        shop.CheckPriceItem(1, "car", car, "car");

        Assert.Equal(900, GameConstan.GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.Equal(1, DecorateBurgerData.GetLevelDecorate());
        DateTime done = DateTime.Parse(PlayerPrefs.GetString("Dem1car1"));
        Assert.InRange((done - DateTime.Now).TotalMinutes, 59, 61);
        Assert.True(car.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void DecorationWithTooFewCoinsOpensTheConvertOfferAndBuysNothing()
    {
        var (spot, car, shop, convert) = OpenDecorateScreen(40, 10);

        spot.OnPointerClick(null);
        shop.CheckPriceItem(1, "car", car, "car");

        Assert.True(convert.gameObject.activeSelf);
        Assert.Equal("40", convert.txtCoin.text);
        Assert.Equal("2", convert.txtGem.text);
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgercar1"));
        Assert.Equal(40, GameConstan.GetCoin());
    }

    [Fact]
    public void GemSpeedUpEndsTheBuildAndTheFinishedItemRaisesTheCoinBonus()
    {
        var (spot, car, shop, convert) = OpenDecorateScreen(1000, 10);
        spot.OnPointerClick(null);
        shop.CheckPriceItem(1, "car", car, "car");
        spot.CheckPercentCoinGemAll();
        Assert.Equal(0, GameSetting.PercentTotalCoin);

        spot.OnPointerClick(null);
        var buyTime = ListKeyDecorate.instance.popupBuyTime;
        Assert.True(buyTime.gameObject.activeSelf);
        Assert.Equal("Dem1car1", buyTime.keyCountTime);
        buyTime.ClickButtonBuy();

        Assert.Equal(5, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        Assert.Equal(5, GameSetting.PercentTotalCoin);
    }

    [Fact]
    public void BuildTimerRunningOutRaisesTheCoinBonus()
    {
        var (spot, car, shop, convert) = OpenDecorateScreen(1000, 0);
        spot.OnPointerClick(null);
        shop.CheckPriceItem(1, "car", car, "car");
        GameObject timer = car.transform.GetChild(1).gameObject;

        // The hour passes.
        PlayerPrefs.SetString("Dem1car1", DateTime.Now.AddSeconds(-1).ToString());
        Assert.True(Engine.RunUntil(() => !timer.activeSelf, 180));

        Assert.False(PlayerPrefs.HasKey("Dem1car1"));
        Assert.Equal(5, GameSetting.PercentTotalCoin);
    }
}
