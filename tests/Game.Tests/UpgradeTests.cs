using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Kitchen upgrades: buying an upgrade tier (or being offered the gem conversion).
/// </summary>
public class UpgradeTests : GameTest
{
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

    static T Find<T>(List<Component> made) where T : Component
    {
        return made.OfType<T>().Single();
    }

    /// <summary>The sushi upgrade screen with the tea-machine tile at level 1.</summary>
    (DragProductUpgrade4 tile, SetInfoProduct4 popup, UIPopupNotEnough offer) OpenUpgradeScreen(int coins, int gems)
    {
        MakeDatabase();
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerGems1", gems);
        PlayerPrefs.SetInt("TeaMachineUp", 1);
        List<Component> made = Engine.BuildScene("SoundManager", "UIUpgrade", "TopBarMap", "UpgradeManage", "UIUpgradeHandle",
            "Offer:UIPopupNotEnough", "Popup:SetInfoProduct4", "Tile:DragProductUpgrade4,Image");
        var tile = Find<DragProductUpgrade4>(made);
        var popup = Find<SetInfoProduct4>(made);
        var offer = Find<UIPopupNotEnough>(made);
        tile._type = Product_Type4.TeaMachine;
        tile.idProduct = 14;
        tile.popupInfo = popup.gameObject;
        popup.gameObject.SetActive(false);
        offer.gameObject.SetActive(false);
        Engine.Step();
        return (tile, popup, offer);
    }

    [Fact]
    public void UpgradeBoughtWithEnoughCoinsRaisesTheLevelAndTheTimeItSets()
    {
        var (tile, popup, offer) = OpenUpgradeScreen(500, 0);

        tile.ClickButton();
        Assert.True(popup.gameObject.activeSelf);
        popup.Upgrade();

        Assert.Equal(2, PlayerPrefs.GetInt("TeaMachineUp"));
        Assert.Equal(7, PlayerPrefs.GetInt("TimeTea"));
        Assert.Equal(300, GameConstan.GetCoin());
        Assert.Equal("400", tile.txtPrice.text);
        Assert.False(offer.gameObject.activeSelf);
    }

    [Fact]
    public void UpgradeWithTooFewCoinsOpensTheConvertOfferAndBuysNothing()
    {
        var (tile, popup, offer) = OpenUpgradeScreen(50, 0);

        tile.ClickButton();
        popup.Upgrade();

        Assert.True(offer.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TeaMachineUp"));
        Assert.Equal(50, GameConstan.GetCoin());
    }

    [Fact]
    public void AcceptedConvertOfferPaysTheShortfallInGemsAndBuysOnce()
    {
        var (tile, popup, offer) = OpenUpgradeScreen(50, 10);

        tile.ClickButton();
        popup.Upgrade();
        offer.transform.Find("btnUpgrade").GetComponent<Button>().onClick.Invoke();

        // 150 coins short at 25 coins a gem: all 50 coins and 6 gems go.
        Assert.Equal(2, PlayerPrefs.GetInt("TeaMachineUp"));
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.Equal(4, GameConstan.GetGem());
        Assert.False(tile.isBuyConvert);
    }
}
