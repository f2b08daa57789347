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
/// Kitchen upgrades: buying an upgrade tier (or being offered the gem conversion).
/// </summary>
public class UpgradeTests : GameTest
{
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

    /// <summary>The sushi dish bought twice is at its top rank, 3: the tile shows it as the best and takes no more taps, and
    /// the pan, capped by its own rank, still rises.</summary>
    [Fact]
    public void DishBoughtUpToItsTopRankStopsThereAndThePanStillRises()
    {
        Install(3000, 0);
        PlayerPrefs.SetInt("DishSushiUp", 1);
        LoadUpgradeScene(14);
        var tile = Tile<DragProductUpgrade4>(2);

        for (int i = 0; i < 2; i++)
        {
            tile.ClickButton();
            SetInfoProduct4.instance.Upgrade();
            Assert.True(Engine.RunUntil(() => !UpgradeManage.isEffectUpgrade, 600));
        }

        Assert.Equal(3, PlayerPrefs.GetInt("DishSushiUp"));
        Assert.True(tile.iconBest.activeSelf);
        Tile<DragProductUpgrade4>(1).ClickButton();
        SetInfoProduct4.instance.Upgrade();
        Assert.Equal(2, PlayerPrefs.GetInt("PanSushiUp"));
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
}
