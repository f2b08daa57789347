/*
 * Drives shop and map popup jobs through real scenes loaded from the player's installed tables,
 * then checks coins, gems, hearts and stored preferences after each click. Map installs the data,
 * loads tables, steps scene 0 once, then loads scene 2 and waits for the map handle and its shop.
 * FromStart instead waits for the store in scene 0 to finish initialising before loading a level
 * or upgrade scene. Preferences are set before the scenes load, so start-up code reads them.
 * Dispose resets static flags and the time scale, which outlive a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSupport;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The map's shop-side jobs on the map that the player's tables build, as the start reaches it: shop tabs and
/// the not-enough prompt, free gift and sale, free coins and the page like, promo codes, settings, rating, notifications and what's new; the
/// VIP icon, the need-internet popup, and the shops and prompts of the upgrade and level scenes.
/// </summary>
public class ShopJobsTests : GameTest
{
    public override void Dispose()
    {
        // These are static and are set by the what's-new and decoration tests, so they are reset
        // for the next test.
        GameConstan.isWhatNewShow = false;
        GameSetting.isDecorate = false;
        Time.timeScale = 1f;
        base.Dispose();
    }

    /// <summary>The start's map: scene 0 (its persistent objects), then the map scene, from the player's tables.</summary>
    void Map()
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        SceneManager.LoadScene(0);
        // One step lets scene 0's objects start before the map scene is loaded.
        Engine.Step();
        SceneManager.LoadScene(2);
        // The map is ready once its handle and shop manager exist; it gets up to 10 as the run
        // limit.
        Assert.True(Engine.RunUntil(() => UIMapHandle.Instance != null && UIMapHandle.Instance.shopManager != null, 10));
    }

    static T Shown<T>() where T : Component
    {
        // Single throws unless exactly one such object exists, so it doubles as a check that one
        // is shown.
        return UnityEngine.Object.FindObjectsOfType<T>().Single();
    }

    static Button Field(Component owner, string name)
    {
        // Looks up a child by name. A renamed child makes Find return null, and GetComponent then
        // throws.
        return owner.transform.Find(name).GetComponent<Button>();
    }

    static void Run(float seconds)
    {
        // Seconds become frames at 60 per second: Run(1.2f) runs 72 frames and Run(0.6f) runs 36.
        Engine.RunUntil(() => false, (int)(seconds * 60));
    }

    [Fact]
    public void NotEnoughGemsPromptOpensTheShopOnGemsAndTabsSwitchPanels()
    {
        Map();
        ShopManager shop = UIMapHandle.Instance.shopManager;

        // The not-enough prompt's click should open the shop on its gem panel and close the
        // prompt.
        GameSetting.ShowConfirmIAP();
        ConfirmPopupIAP prompt = Shown<ConfirmPopupIAP>();
        Assert.Equal(LocalizationText.GetText("ui_99"), prompt.txtContent.text);
        prompt.ClickButton();
        Engine.Step();

        Assert.True(shop.gameObject.activeSelf);
        Assert.True(shop.popupBuyGem.activeSelf);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ConfirmPopupIAP>());

        // Each tab shows its own panel and hides the one shown before.
        Field(shop, "btnTabBudles").onClick.Invoke();
        Assert.True(shop.popuBundles.activeSelf);
        Assert.False(shop.popupBuyGem.activeSelf);
        Field(shop, "btnTabFree").onClick.Invoke();
        Assert.True(shop.popupFree.activeSelf);
        Assert.False(shop.popuBundles.activeSelf);
    }

    [Fact]
    public void FreeGiftAfterTwoWinsAndTheSaleAreTakenThenWaitTheirTime()
    {
        DataManager.Instance.rewardDailyRewardIAP.coinPercent = 99;
        // A unix time one minute past makes the free gift ready now. The sale key instead holds a
        // DateTime string, also a minute past.
        PlayerPrefs.SetString("TIME_DAILY_REWARD_IAP_BOX", (DateTimeOffset.Now.ToUnixTimeSeconds() - 60).ToString());
        PlayerPrefs.SetString("TIME_ROTATIONAL_SALE_IAP", DateTime.Now.AddMinutes(-1).ToString());
        PlayerPrefs.SetInt("TutorialLevel6", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        // Two wins are set, and the gift is expected to reset this count to 0 once taken.
        ShopManager.totalWinLevel = 2;
        Map();
        ShopManager shop = UIMapHandle.Instance.shopManager;
        UIMapHandle.Instance.OnShowShop(IAP_TAB.TAB_BUNDLES);
        Engine.Step();
        Assert.True(Field(shop, "btnDailyReward").enabled);
        Assert.True(Field(shop, "btnRotationSale").enabled);

        Field(shop, "btnDailyReward").onClick.Invoke();
        Field(shop, "btnRotationSale").onClick.Invoke();
        Run(1);

        // Coins started at 0, so the balance must equal the gift's coin amount.
        Assert.Equal(DataManager.Instance.rewardDailyRewardIAP.coin, GameConstan.GetCoin());
        Assert.Equal(0, ShopManager.totalWinLevel);
        Assert.False(Field(shop, "btnDailyReward").enabled);
        // The sale is expected to store Boost2 by name and mark that boost's shop item with its
        // sale tag.
        Assert.Equal(KindBoost.Boost2.ToString(), PlayerPrefs.GetString("ITEM_SALE_BOOST"));
        Assert.True(shop.boostShopController.items.Single(i => i.kindBoost == KindBoost.Boost2).saleTag.activeSelf);
        // The next sale is about six hours ahead. The 5.9 lower bound allows for time passing
        // during the run.
        Assert.InRange((TimeUtils.OnGetTimeRotationalSaleIAP() - DateTime.Now).TotalHours, 5.9, 6);
        Assert.False(Field(shop, "btnRotationSale").enabled);
    }

    [Fact]
    public void FullPantryOpensForBuyingAndAnUnpaidPurchasePaysNothing()
    {
        PlayerPrefs.SetInt("Levels", 17);
        PlayerPrefs.SetInt("LevelUnlock", 16);
        PlayerPrefs.SetInt("first_time_unlock_pantry", 1);
        // The pantry is full at the level-1 total, with zero coins on hand.
        PlayerPrefs.SetInt("TOTAL_COIN_PANTRY", GameSetting.totalCoinPantryLevel1);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        Map();

        UIMapHandle.Instance.OnShowCoinIAP();
        Run(0.6f);
        UICoinIAP pantry = Shown<UICoinIAP>();
        Assert.True(Field(pantry, "btnBuy").enabled);
        Field(pantry, "btnBuy").onClick.Invoke();
        Run(0.2f);

        // Nothing is paid out for the purchase, so coins stay 0, the pantry keeps its total and
        // its popup stays open.
        Assert.Equal(0, GameConstan.GetCoin());
        Assert.Equal(GameSetting.totalCoinPantryLevel1, GameSupport.GameData.totalCoinPantry);
        Assert.True(pantry.gameObject.activeSelf);
    }

    [Fact]
    public void FollowingForCoinsPaysOnceWhenTheRewardIsCollected()
    {
        PlayerPrefs.SetInt("PlayerCoins", 0);
        Map();
        UIMapHandle.Instance.OnShowShop(IAP_TAB.TAB_FREE);
        Engine.Step();
        FreeCoinGem free = UIMapHandle.Instance.shopManager.popupFree.GetComponent<FreeCoinGem>();

        free.ChooseFreeCoin();
        // The reward popup appears after a delay, which Run(1.2f) covers with 72 frames.
        free.PinterestButton();
        Run(1.2f);

        RewardPopUp popup = Shown<RewardPopUp>();
        Assert.Equal("x 150", popup.textNumber.text);
        Assert.True(PlayerPrefs.HasKey("Pinterest"));
        // The 150 coins are paid only when the popup is closed, and the video-coin button is
        // disabled afterwards.
        popup.ClosedPopup();
        Assert.Equal(150, GameConstan.GetCoin());
        Assert.False(free.watchVideoCoinButton.enabled);
    }

    /// <summary>The map shop's free-coins panel, opened from the map's coins button and its free tab.</summary>
    static FreeCoinGem FreePanel()
    {
        // Opened through the map's coins button and the free tab, as a player would.
        MapController.instance.CoinsIAPShow();
        Engine.Step();
        GameObject.Find("btnTabFree").GetComponent<Button>().onClick.Invoke();
        return UnityEngine.Object.FindObjectOfType<FreeCoinGem>();
    }

    /// <summary>The map shop's free-coins panel: a like of the game's page pays once the game is back from the page.</summary>
    [Fact]
    public void PageLikedFromTheFreeCoinsPanelPaysWhenTheGameComesBack()
    {
        Map();
        FreeCoinGem free = FreePanel();
        // The like needs a Facebook login, which the finally block undoes.
        Facebook.Unity.FB.LogInWithReadPermissions();
        try
        {
            free.ChooseFreeCoin();
            free.FBLike();
            Assert.False(PlayerPrefs.HasKey("LikeFB")); // not before the game is back
            // One step stands for the game coming back, which shows the reward and stores the key.
            Engine.Step();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<RewardPopUp>());
            Assert.True(PlayerPrefs.HasKey("LikeFB"));
        }
        finally
        {
            Facebook.Unity.FB.LogOut();
        }
    }

    /// <summary>Friends invited from the free-coins panel, twice, pay a whisk each once they play (the map's friends check);
    /// an earlier invite that is not yet a friend stays stored.</summary>
    [Fact]
    public void InvitedFriendsPayAWhiskEachOnce()
    {
        PlayerPrefs.SetInt("PlayerGems1", 0);
        // One invite was sent earlier, to id 999. The setting below supplies the ids 1001 and 1002
        // for the new invites.
        PlayerPrefs.SetInt("FacebookInvitesSent", 1);
        PlayerPrefs.SetString("FBInvites0", "999");
        Environment.SetEnvironmentVariable(Facebook.Unity.FB.InviteIdsSetting, "1001,1002");
        Map();
        FreeCoinGem free = FreePanel();
        Facebook.Unity.FB.LogInWithReadPermissions();
        try
        {
            free.FBInvite();
            Engine.Step();
            free.FBInvite();
            Engine.Step();
            // Two invites on top of the earlier one take the count from 1 to 3.
            Assert.Equal(3, PlayerPrefs.GetInt("FacebookInvitesSent"));
            MapController.instance.GetPublishPermission();
            Run(0.1f);
            // The friends check pays one gem per invited id that plays, 2 in all. A second check
            // pays nothing more, and the earlier invite 999 stays stored.
            Assert.Equal(2, GameConstan.GetGem());
            MapController.instance.GetPublishPermission();
            Run(0.1f);
            Assert.Equal(2, GameConstan.GetGem());
            Assert.Equal("999", PlayerPrefs.GetString("FBInvites0"));
        }
        finally
        {
            Facebook.Unity.FB.LogOut();
            Environment.SetEnvironmentVariable(Facebook.Unity.FB.InviteIdsSetting, null);
        }
    }

    /// <summary>A start from a deferred link grants the promo of the plist that the link names.</summary>
    [Fact]
    public void DeferredLinkGrantsThePlistsPromoAtStart()
    {
        // The plist content is stored first, and the deferred link names its promo code.
        PlayerPrefs.SetString(GameConstan.KEY_CONTENT_PLIST, File.ReadAllText(Path.Combine(RepoData, "CookIT.plist")));
        PlayerPrefs.SetInt("PlayerGems1", 0);
        Environment.SetEnvironmentVariable(Facebook.Unity.FB.DeferredLinkSetting, "https://fb.me/cookgame?promo_code%3Dpromo_gems_1");
        try
        {
            Program.Install(RepoData, DataPath);
            Program.LoadTables();
            SceneManager.LoadScene(0);
            // The promo is expected to pay 5 gems within 30 of start-up.
            Assert.True(Engine.RunUntil(() => GameConstan.GetGem() == 5, 30));
        }
        finally
        {
            Environment.SetEnvironmentVariable(Facebook.Unity.FB.DeferredLinkSetting, null);
        }
    }

    [Fact]
    public void PromoForThisDeviceIsOfferedOnceAndPaid()
    {
        Program.Install(RepoData, DataPath);
        string promo = Path.Combine(DataPath, "PromoteKBAndroid.db");
        var conn = new SqliteConnection("URI=file:" + promo);
        conn.Open();
        // Adds a promo row for this device: 300 coins, 4 gems and the key promo-7. The device id
        // goes in as a parameter.
        var cmd = new SqliteCommand("INSERT INTO AddGemsAndCoins VALUES (@device, 300, 4, 'promo-7', 0, 0, 0, 0, 0, 0, 0, 0);", conn);
        cmd.Parameters.AddWithValue("@device", SystemInfo.deviceUniqueIdentifier);
        cmd.ExecuteNonQuery();
        conn.Close();
        // Points the game at the edited promo database.
        PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", promo);
        PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        Map();

        Assert.True(LoadData.instance.havePromote);
        RewardPromote popup = Shown<RewardPromote>();
        Assert.Equal("promo-7", popup.keySave);
        popup.OnRewardPromoteCode();
        Assert.Equal(300, GameConstan.GetCoin());
        Assert.Equal(4, GameConstan.GetGem());
        // The claimed key is stored, so the second start must find no promo to offer.
        Assert.Equal("promo-7", PlayerPrefs.GetString("PRC_UQID"));

        Restart();
        Map();
        Assert.False(LoadData.instance.havePromote);
    }

    [Fact]
    public void SoundAndMusicTogglesAreStoredAndTheMapMusicStartsFromThem()
    {
        Map();
        GameObject.Find("btnSetting").GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        SettingControler setting = SettingControler.intance;
        SettingSoundMusic sound = setting.transform.Find("SliderSound").GetComponentInChildren<SettingSoundMusic>();
        SettingSoundMusic music = setting.transform.Find("SliderMusic").GetComponentInChildren<SettingSoundMusic>();

        // Index 1 turns each option off: both stored volumes become 0, the off icon shows and the
        // map music goes silent.
        sound.On_Off_Sound(1);
        music.On_Off_Music(1);

        Assert.Equal(0f, PlayerPrefs.GetFloat(GameConstan.valeSound, 1));
        Assert.Equal(0f, PlayerPrefs.GetFloat(GameConstan.valeMusic, 1));
        Assert.True(sound._icon[1].gameObject.activeSelf);
        Assert.Equal(0f, MapController.instance.audioMap.volume);

        Restart();
        // The static volume is set to 1 so that the expected 0.4 can only come from the stored
        // preference.
        PlayerPrefs.SetFloat(GameConstan.valeMusic, 0.4f);
        SettingSoundMusic.volumMusic = 1;
        Map();
        Engine.Step();
        Assert.Equal(0.4f, MapController.instance.audioMap.volume);
    }

    [Fact]
    public void RatingPromptPaysItsFiveGemsOnlyTheFirstTime()
    {
        PlayerPrefs.SetInt("PlayerGems1", 10);
        Map();

        CanvasPopupMap.intance.ShowPopupRating();
        Engine.Step();
        // The first showing pays 5 gems, taking the balance from 10 to 15.
        Assert.Equal(15, GameConstan.GetGem());
        Assert.True(RatingPopup.fromRate);
        Shown<RatingPopup>().closeRate();
        Engine.Step();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<RatingPopup>());

        Restart();
        Map();
        // After a restart, the prompt shows again but the balance stays at 15.
        CanvasPopupMap.intance.ShowPopupRating();
        Engine.Step();
        Assert.Equal(15, GameConstan.GetGem());
    }

    [Fact]
    public void NotificationIsScheduledWithItsIdAndMessage()
    {
        var lines = new List<string>();
        Action<LogType, string> log = (type, line) => lines.Add(line);
        Engine.Logged += log;
        try
        {
            GameSetting.showLocalNotificationID("Your hearts are full", 30, 5);
        }
        finally
        {
            Engine.Logged -= log;
        }
        // The scheduled notification's log line carries its id and ends with the product name,
        // then the message.
        Assert.Contains(lines, l => l.StartsWith("Notification #5 ") && l.EndsWith(Application.productName + " - Your hearts are full"));
    }

    [Fact]
    public void WhatsNewShowsUntilSeenForTheStoredVersion()
    {
        GameConstan.isWhatNewShow = true;
        // The what's-new button shows for the stored version until its popup is closed. Storing a
        // new version shows it again.
        PlayerPrefs.SetString("Version", "2.1");
        PlayerPrefs.SetString("WhatNewText", "New restaurant");
        Map();
        GameObject button = MapController.instance.transform.Find("btnWhatNew").gameObject;
        Assert.True(button.activeSelf);

        CanvasPopupMap.intance.ShowPopupWhatNew();
        Engine.Step();
        UIWhatNews popup = Shown<UIWhatNews>();
        Assert.Equal("New restaurant", popup.txtContent.text);
        popup.btnClose.onClick.Invoke();

        Assert.False(button.activeSelf);
        PlayerPrefs.SetString("Version", "2.2");
        MapController.instance.CheckWhatNew();
        Assert.True(button.activeSelf);
    }

    /// <summary>The game installed, scene 0 (the store is set up there), then another scene of the player's tables, as the
    /// start reaches it.</summary>
    void FromStart(int scene)
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        SceneManager.LoadScene(0);
        // Waits up to 60 for the store to finish initialising, because purchases in the next scene
        // use it.
        Assert.True(Engine.RunUntil(() => IAPControler.instance != null && IAPControler.isInitDone, 60));
        SceneManager.LoadScene(scene);
        // Two steps let the new scene's objects start.
        Engine.Step();
        Engine.Step();
    }

    [Fact]
    public void GemPackBoughtFromAnUpgradeScenesShopIsNotPaid()
    {
        PlayerPrefs.SetInt("TutorialUpgrade", 1);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        FromStart(4);
        var lines = new List<string>();
        Action<LogType, string> log = (type, line) => lines.Add(line);
        Engine.Logged += log;
        try
        {
            GameSetting.ShopShow();
            UIUpgradeHandle.Instance.shopManager.popupBuyGem.GetComponentsInChildren<IAPItem>().First().ClickBuy();
            Engine.Step();
        }
        finally
        {
            Engine.Logged -= log;
        }
        // The gem pack purchase fails, as its log line shows, so no gems are added.
        Assert.Contains(lines, l => l.StartsWith("IAP: purchase of ") && l.EndsWith(" failed"));
        Assert.Equal(0, GameConstan.GetGem());
    }

    [Fact]
    public void DecorationShortOfCoinsInALevelOffersTheConvertThenAsksForWhisksAndOpensTheLevelsShop()
    {
        // 40 coins, no gems, decoration mode and a single level.
        PlayerPrefs.SetInt("PlayerCoins", 40);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        PlayerPrefs.SetInt("TutorialDecorate", 1);
        GameSetting.Num_Levels = 1;
        GameSetting.isDecorate = true;
        FromStart(3);
        GameObject.Find("LeftCounter").GetComponent<ClickDecorateControl>().OnPointerClick(null);
        DecorateManager decorations = ListKeyDecorate.instance.popupDecorate;

        // With only 40 coins, the buy opens the convert popup. Converting with no gems then brings
        // up the not-enough prompt.
        decorations.ClickBuyItem(1);
        Assert.True(decorations.PopupConvert.gameObject.activeSelf);
        decorations.btnBuyConvert.onClick.Invoke();
        ConfirmPopupIAP prompt = Shown<ConfirmPopupIAP>();
        Assert.Equal(LocalizationText.GetText("ui_99"), prompt.txtContent.text);
        prompt.ClickButton();
        Engine.Step();

        Assert.True(UIGamePlayHandle.Instance.shopManager.popupBuyGem.activeSelf);
        // The shop opens on its gem panel, and the decoration stays unbought.
        Assert.Equal(0, PlayerPrefs.GetInt("DecorateBurgercar1"));
    }

    [Fact]
    public void EndlessContinueShortOfCoinsOpensTheLevelsShop()
    {
        PlayerPrefs.SetInt("PlayerCoins", 0);
        GameSetting.numBuyEl = 0;
        FromStart(3);
        // Searched including inactive objects because the panel starts hidden; it is shown before
        // the buy.
        var lost = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<GameLostEndless>(true)).Single();
        lost.gameObject.SetActive(true);

        lost.ButtonBuy();
        Engine.Step();

        Assert.True(UIGamePlayHandle.Instance.shopManager.gameObject.activeSelf);
        // The lost panel stays shown behind the opened shop, and coins stay at 0.
        Assert.True(lost.gameObject.activeSelf);
        Assert.Equal(0, GameConstan.GetCoin());
    }

    [Fact]
    public void ReplayWithNoHeartLeftOffersHeartsThatAreBoughtInTheLevel()
    {
        FromStart(3);
        // Hearts are cleared after the scene loads, so the replay finds none left.
        PlayerPrefs.SetInt("PlayerHeart", 0);

        SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<GameLost>(true)).Single().ClickReplay();
        Engine.Step();

        Assert.Equal("Refill 50", Shown<BuyHeart>().txtPrice.text);
        // The heart offer opens inside the level, which stays on scene 3.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // Bought there with whisks: the heart is paid in the level.
        PlayerPrefs.SetInt("PlayerGems1", 60);
        Shown<BuyHeart>().Buy1Heart();
        // Buying one heart takes gems from 60 to 10, matching the price of 50 shown.
        Assert.Equal(new[] { 1, 10 }, new[] { GameConstan.GetHeart(), GameConstan.GetGem() });
    }

    [Fact]
    public void VipIconOpensTheVipOffer()
    {
        IAPVip.hasVip1 = IAPVip.hasVip2 = IAPVip.hasVip3 = false; // as the program starts (earlier tests leave a tier)
        Map();
        // The VIP icon is used only after the store has initialised.
        Assert.True(Engine.RunUntil(() => IAPControler.isInitDone, 60));

        Shown<IAPVipController>().btnButton.onClick.Invoke();

        Assert.True(Shown<IAPVip>().gameObject.activeSelf);
    }

    [Fact]
    public void RestaurantNotDownloadedWithoutInternetAsksForIt()
    {
        PlayerPrefs.SetInt("Levels", 20);
        Map();
        Engine.Reachability = NetworkReachability.NotReachable;

        // The restaurant needs a download. With no network, the game asks for internet and leaves
        // the bundle unloaded.
        MapController.instance.LoadDecorateCake();

        Assert.Equal(LocalizationText.GetText("ui_111") + " " + LocalizationText.GetText("ui_112"), Shown<PopupNotIE>().txtContent.text);
        Assert.Null(GameSetting.bundleCakeShop);
    }
}
