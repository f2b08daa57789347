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
/// Map-side jobs through their screens' public methods, on PlayerPrefs and database rows each test
/// sets up: daily bonus, daily tasks, achievements, missions, weekend quest, shop, free gift and sale,
/// free coins, promo codes, settings, rating, notifications, what's new and the map's popup chain.
/// </summary>
public class MapJobsTests : GameTest
{
    public override void Dispose()
    {
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, null);
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, null);
        GameConstan.isWhatNewShow = false;
        GameSetting.rewardCoinFollowPinter = 0;
        base.Dispose();
    }

    static readonly Lazy<string> ShippedDatabase = new Lazy<string>(() =>
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-db-" + Guid.NewGuid().ToString("N"));
        Sql(path, File.ReadAllText(Path.Combine(RepoData, "KBandroid1_1_7.sql")));
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(path);
        return path;
    });

    static void Sql(string database, string sql)
    {
        var conn = new SqliteConnection("URI=file:" + database);
        conn.Open();
        new SqliteCommand(sql, conn).ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>Installs the shipped game database (built once) where the game reads it, with the test's changes.</summary>
    void Database(string changes = "")
    {
        string path = Path.Combine(DataPath, GameConstan.dataName);
        File.Copy(ShippedDatabase.Value, path);
        if (changes != "") Sql(path, changes);
    }

    /// <summary>n objects holding a T each, as a screen's row of tiles.</summary>
    static T[] Row<T>(int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i => new GameObject(typeof(T).Name + i).AddComponent<T>()).ToArray();
    }

    /// <summary>The map as the start loads it (tables, data, the boot scene's lasting objects, scene 2) on a visit after the
    /// first, run past its 1.5 s intro zoom until the popup chain has had its turn. No server answers.</summary>
    internal static void Map(string dataPath, float seconds = 3, string server = "http://127.0.0.1:1")
    {
        if (!PlayerPrefs.HasKey("rewardChangeRestaurant")) PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
        // As the program starts (statics earlier tests leave set).
        GameSetting.idRestaurant = 1;
        HeartAnimationControl.isHeartAnimation = false;
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, server);
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, "http://127.0.0.1:1");
        Program.Install(RepoData, dataPath);
        Program.LoadTables();
        SceneManager.LoadScene(0);
        Engine.Step();
        SceneManager.LoadScene(2);
        Run(seconds);
    }

    /// <summary>The gift box the reward screens open (UIManager's prefab).</summary>
    static void GiftBox()
    {
        var box = Engine.BuildScene("-GiftBox:UIEffectHandle,EventTrigger")[0];
        SingletonPersistent<UIManager>.Instance.uiEffectHandle = box.gameObject;
    }

    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

    /// <summary>A serialized private field of a screen, as the scene wires it.</summary>
    static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, Private).GetValue(owner);
    }

    static void Set(object owner, string field, object value)
    {
        owner.GetType().GetField(field, Private).SetValue(owner, value);
    }

    /// <summary>This weekend's quest already shown (the chain's third popup).</summary>
    static void QuestSeen()
    {
        PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
        PlayerPrefs.SetString("TIME_QUEST_WEEKEND", DateTime.Now.AddDays(1).ToString());
        PlayerPrefs.SetString("TIME_LEFT_NEXT_QUEST_WEEKEND", DateTime.Now.AddDays(1).ToString());
    }

    internal static void Run(float seconds)
    {
        Engine.RunUntil(() => false, (int)(seconds * 60));
    }

    [Fact]
    public void DailyBonusOfTheSecondDayPaysItsRowReward()
    {
        Database("UPDATE DailyBonus SET Day2 = 700;");
        PlayerPrefs.SetInt("ShowDaily", 1);
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("DailyBonus", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);

        Map(DataPath);

        DailyBonus bonus = LoadData.instance._dailyBonus;
        Assert.True(bonus.gameObject.activeSelf);
        Assert.Equal(2, bonus.CurDay);
        Assert.True(bonus.checkDone[0].activeSelf && !bonus.checkDone[1].activeSelf);
        Assert.True(bonus.imgToday[1].activeSelf && !bonus.imgToday[0].activeSelf && !bonus.imgToday[2].activeSelf);
        Assert.Equal("700", bonus.txtReward[1].text);

        bonus.ClaimButton(2);
        Assert.True(Engine.RunUntil(() => GameConstan.GetCoin() == 700, 60));
        Assert.Equal(2, PlayerPrefs.GetInt("DailyBonus"));
        bonus.ClaimButton(2);
        Run(1);
        Assert.Equal(700, GameConstan.GetCoin());
    }

    static List<DailyItem> Rows(DailyTaskControl control)
    {
        return control.gridView.GetComponentsInChildren<DailyItem>().ToList();
    }

    [Fact]
    public void DailyTasksAreDrawnOnePerTierFromTheListWithTheirGoalAndReward()
    {
        PlayerPrefs.SetInt("Levels", 6);
        // Tasks open at level 6: easy 5 and 9, normal 18 and 39, hard 23 and 49.
        // Type: goal, coins, whisks.
        var tasks = new Dictionary<int, (int Goal, int Coin, int Whisk)>
        {
            { 5, (36, 500, 1) }, { 9, (10, 500, 1) }, { 18, (10, 800, 1) }, { 39, (100, 1000, 2) }, { 23, (12, 1000, 2) }, { 49, (100, 1000, 2) }
        };

        Map(DataPath);
        DailyTaskControl control = DailyTaskControl.intance;

        Assert.Contains(PlayerPrefs.GetInt("rEasy"), new[] { 5, 9 });
        Assert.Contains(PlayerPrefs.GetInt("rNormal"), new[] { 18, 39 });
        Assert.Contains(PlayerPrefs.GetInt("rHard"), new[] { 23, 49 });
        List<DailyItem> rows = Rows(control);
        Assert.Equal(new[] { PlayerPrefs.GetInt("rEasy"), PlayerPrefs.GetInt("rNormal"), PlayerPrefs.GetInt("rHard") }.OrderBy(i => i),
            rows.Select(r => (int)r.dailyType).OrderBy(i => i));
        foreach (DailyItem row in rows)
        {
            var task = tasks[(int)row.dailyType];
            Assert.Equal(task.Goal, row.level2);
            Assert.Equal("0/" + task.Goal, row.txtProcess.text);
            Assert.Equal(task.Coin, row.reward.coin);
            Assert.Equal(task.Whisk, row.reward.whisk);
            Assert.False(row.btnClaim.gameObject.activeSelf);
        }
    }

    [Fact]
    public void DailyTaskShowsItsStoredScoreAndStaysClaimedOnTheNextVisit()
    {
        PlayerPrefs.SetInt("Levels", 6);
        PlayerPrefs.SetString("TimeDaily", DateTime.Now.ToString());
        PlayerPrefs.SetInt("DailyTask", 1);
        PlayerPrefs.SetInt("rEasy", 5);
        PlayerPrefs.SetInt("rNormal", 18);
        PlayerPrefs.SetInt("rHard", 23);
        PlayerPrefs.SetInt("DailyScore" + DailyType.Type5, 36);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        Map(DataPath);

        DailyItem task = Rows(DailyTaskControl.intance).Single(r => r.dailyType == DailyType.Type5);
        Assert.Equal("36/36", task.txtProcess.text);
        Assert.True(task.btnClaim.gameObject.activeSelf);
        task.ClickBtnClaim();
        task.ClickBtnClaim();
        Run(1.5f);
        Assert.Equal(500, GameConstan.GetCoin());
        Assert.Equal(1, GameConstan.GetGem());
        Assert.Equal(3, DailyTaskControl.GetLevelDoneDaily(DailyType.Type5));

        Restart();
        Map(DataPath);
        task = Rows(DailyTaskControl.intance).Single(r => r.dailyType == DailyType.Type5);
        Assert.True(task.isComplete);
        Assert.False(task.btnClaim.gameObject.activeSelf);
    }

    [Fact]
    public void SevenDayChestPaysOnceThenItsButtonIsOff()
    {
        PlayerPrefs.SetInt("TOTAL_DAYS_COMPLETE_DAILY_GOAL", 7);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        Map(DataPath);
        DailyTaskProgress chest = DailyTaskControl.intance.dailyTaskProgress;
        Assert.True(chest.btnGift.enabled);

        chest.btnGift.onClick.Invoke();
        UIEffectHandle box = chest.GetComponentInChildren<UIEffectHandle>();
        box.ShowReward();
        Run(0.5f);
        box.btnClaim.onClick.Invoke();
        Run(1);

        Assert.Equal(DataManager.Instance.reward7DaysDailyGoal.coin, GameConstan.GetCoin());
        Assert.False(chest.btnGift.enabled);
    }

    [Fact]
    public void AchievementTierIsClaimedForItsGemsAndTheNextTierShows()
    {
        Database("UPDATE Achivement SET Reward1 = 3 WHERE TypeAchievement = 10;");
        AchievementControl.SetScoreAchiment(AchievementType.Type10, 12);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        Map(DataPath);

        Assert.Equal(AchievementType.Type40, AchievementControl.listAchi[39].archivnetType);
        AchievementItem row = AchievementControl.intance.gridView.GetComponentsInChildren<AchievementItem>().Single(r => r.archivnetType == AchievementType.Type10);
        Assert.True(row.btnClaim.gameObject.activeSelf);
        Assert.Equal("12/10", row.txtProcess.text);

        row.ClickBtnClaim();
        Run(1.5f);

        Assert.Equal(3, GameConstan.GetGem());
        Assert.Equal(1, AchievementControl.GetLevelDoneAchiment(AchievementType.Type10));
        Assert.Equal("12/50", row.txtProcess.text);
        Assert.False(row.btnClaim.gameObject.activeSelf);
    }

    [Fact]
    public void MissionsAtTheirTargetShowClaimAndCountOnce()
    {
        Database("UPDATE MISSION SET Progress = 20 WHERE Name = 'Mission1';");
        Map(DataPath, 0.1f);
        MisionManage missions = UnityEngine.Object.FindObjectOfType<MisionManage>();
        missions.gameObject.SetActive(false);
        missions.gameObject.SetActive(true);
        Engine.Step();

        MissionInfo[] rows = missions._Grid.GetComponentsInChildren<MissionInfo>(true);
        Assert.Equal(new[] { "Mission1", "Mission2", "Mission3" }, rows.Select(r => r.txtMissionName.text));
        Assert.True(rows[0].btnClaim_On.gameObject.activeSelf);
        Assert.Equal(1, MisionManage._numberMisionDone);
    }

    [Fact]
    public void WeekendQuestGiftsAreClaimedOnceAndTheResetPaysTheOneLeft()
    {
        QuestWeekendManager.totalWinLevel = 12;
        PlayerPrefs.SetInt("PlayerHeart", 3);
        QuestSeen();
        Map(DataPath);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        GridMapControl.instance.dragLevel[0].ClickButton();
        Run(0.5f);
        UIQuestWeekend quest = LevelScreen.instance.GetComponentInChildren<UIQuestWeekend>();
        Assert.True(quest.btnGift.enabled && quest.btnGift2.enabled);

        quest.btnGift.onClick.Invoke();

        Assert.Equal(500, GameConstan.GetCoin());
        Assert.True(PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"));
        Assert.False(quest.btnGift.gameObject.activeSelf);

        Singleton<QuestWeekendManager>.Instance.onResetData();

        Assert.Equal(1500, GameConstan.GetCoin());
        Assert.Equal(10, GameConstan.GetGem());
        Assert.Equal(0, QuestWeekendManager.totalWinLevel);
        Assert.False(PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"));
    }

    /// <summary>The map's shop, built by the map from its prefab and still closed.</summary>
    ShopManager Shop()
    {
        var scene = Engine.BuildScene("SoundManager", "Canvas:", "-Shop:ShopManager", "BoostShopControler", "IAPInfo", "UIMapHandle", "Confirm:ConfirmPopupIAP");
        Set(UIMapHandle.Instance, "prefabIAPScreen", scene.OfType<ShopManager>().First().gameObject);
        UIMapHandle.Instance.PopupConfirmIAP = scene.OfType<ConfirmPopupIAP>().First().gameObject;
        Engine.Step();
        Engine.Step();
        return UIMapHandle.Instance.shopManager;
    }

    static Button Field(ShopManager shop, string name)
    {
        return Get<Button>(shop, name);
    }

    [Fact]
    public void NotEnoughGemsPromptOpensTheShopOnGemsAndTabsSwitchPanels()
    {
        ShopManager shop = Shop();

        GameSetting.ShowConfirmIAP();
        ConfirmPopupIAP prompt = GameObject.Find("Canvas").GetComponentsInChildren<ConfirmPopupIAP>().Single();
        Assert.Equal(LocalizationText.GetText("ui_99"), prompt.txtContent.text);
        prompt.ClickButton();
        Engine.Step();

        Assert.True(shop.gameObject.activeSelf);
        Assert.True(shop.popupBuyGem.activeSelf);
        Assert.Empty(GameObject.Find("Canvas").GetComponentsInChildren<ConfirmPopupIAP>());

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
        GiftBox();
        DataManager.Instance.rewardDailyRewardIAP.coinPercent = 99;
        PlayerPrefs.SetString("TIME_DAILY_REWARD_IAP_BOX", (DateTimeOffset.Now.ToUnixTimeSeconds() - 60).ToString());
        PlayerPrefs.SetString("TIME_ROTATIONAL_SALE_IAP", DateTime.Now.AddMinutes(-1).ToString());
        PlayerPrefs.SetInt("TutorialLevel6", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        ShopManager.totalWinLevel = 2;
        ShopManager shop = Shop();
        UIMapHandle.Instance.OnShowShop(IAP_TAB.TAB_BUNDLES);
        Engine.Step();
        Assert.True(Field(shop, "btnDailyReward").enabled);
        Assert.True(Field(shop, "btnRotationSale").enabled);

        Field(shop, "btnDailyReward").onClick.Invoke();
        Field(shop, "btnRotationSale").onClick.Invoke();
        Run(1);

        Assert.Equal(DataManager.Instance.rewardDailyRewardIAP.coin, GameConstan.GetCoin());
        Assert.Equal(0, ShopManager.totalWinLevel);
        Assert.False(Field(shop, "btnDailyReward").enabled);
        Assert.Equal(KindBoost.Boost2.ToString(), PlayerPrefs.GetString("ITEM_SALE_BOOST"));
        Assert.InRange((TimeUtils.OnGetTimeRotationalSaleIAP() - DateTime.Now).TotalHours, 5.9, 6);
        Assert.False(Field(shop, "btnRotationSale").enabled);
    }

    [Fact]
    public void FollowingForCoinsPaysOnceWhenTheRewardIsCollected()
    {
        GameSetting.rewardCoinFollowPinter = 150;
        PlayerPrefs.SetInt("PlayerCoins", 0);
        var scene = Engine.BuildScene("SoundManager", "Canvas:", "ShopManager", "-Reward:RewardPopUp", "FreeCoinGem");
        scene.OfType<ShopManager>().First().RewardGem = scene.OfType<RewardPopUp>().First().gameObject;
        ShopManager.intance = scene.OfType<ShopManager>().First();
        var free = scene.OfType<FreeCoinGem>().First();
        Engine.Step();

        free.ChooseFreeCoin();
        free.PinterestButton();
        Run(1.2f);

        RewardPopUp popup = GameObject.Find("Canvas").GetComponentsInChildren<RewardPopUp>().Single();
        Assert.Equal("x 150", popup.textNumber.text);
        Assert.True(PlayerPrefs.HasKey("Pinterest"));
        popup.ClosedPopup();
        Assert.Equal(150, GameConstan.GetCoin());
        Assert.False(free.watchVideoCoinButton.enabled);
    }

    [Fact]
    public void PromoForThisDeviceIsOfferedOnceAndPaid()
    {
        string promo = Path.Combine(Root, "promo.db");
        var conn = new SqliteConnection("URI=file:" + promo);
        conn.Open();
        var cmd = new SqliteCommand(File.ReadAllText(Path.Combine(RepoData, "PromoteKBAndroid.sql")) +
            "INSERT INTO AddGemsAndCoins VALUES (@device, 300, 4, 'promo-7', 0, 0, 0, 0, 0, 0, 0, 0);", conn);
        cmd.Parameters.AddWithValue("@device", SystemInfo.deviceUniqueIdentifier);
        cmd.ExecuteNonQuery();
        conn.Close();
        Database();
        PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", promo);
        PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        GameSetting.idRestaurant = 1;
        GameSetting.hasPromo = false;
        Engine.Prefabs["Prefab/Map/PopPromote"] = new[] { "RewardPromote" };
        GiftBox();
        var loader = Engine.BuildScene("Canvas:", "SoundManager", "LoadData").OfType<LoadData>().First();
        Engine.Step();

        Assert.True(loader.havePromote);
        RewardPromote popup = GameObject.Find("Canvas").GetComponentsInChildren<RewardPromote>().Single();
        Assert.Equal("promo-7", popup.keySave);
        popup.OnRewardPromoteCode();
        Assert.Equal(300, GameConstan.GetCoin());
        Assert.Equal("promo-7", PlayerPrefs.GetString("PRC_UQID"));

        loader.havePromote = false;
        loader.Start();
        Assert.False(loader.havePromote);
    }

    [Fact]
    public void SoundAndMusicTogglesAreStoredAndRestored()
    {
        SettingSoundMusic Slider(string parent)
        {
            var holder = new GameObject(parent);
            var go = Engine.BuildScene("SettingSoundMusic")[0];
            go.transform.SetParent(holder.transform);
            var setting = (SettingSoundMusic)go;
            setting._icon = Row<Button>(2);
            return setting;
        }
        Engine.BuildScene("SoundManager");
        SettingSoundMusic sound = Slider("SliderSound");
        SettingSoundMusic music = Slider("SliderMusic");
        Engine.Step();

        sound.On_Off_Sound(1);
        music.On_Off_Music(1);

        Assert.Equal(0f, PlayerPrefs.GetFloat(GameConstan.valeSound, 1));
        Assert.Equal(0f, PlayerPrefs.GetFloat(GameConstan.valeMusic, 1));
        Assert.True(sound._icon[1].gameObject.activeSelf);

        Restart();
        Engine.BuildScene("SoundManager");
        SettingSoundMusic again = Slider("SliderSound");
        Engine.Step();
        Assert.Equal(0f, again.sliderSound.value);
        Assert.True(again._icon[1].gameObject.activeSelf);
        again.On_Off_Sound(0);
        Assert.Equal(1f, PlayerPrefs.GetFloat(GameConstan.valeSound));
    }

    [Fact]
    public void RatingPromptPaysItsFiveGemsOnlyTheFirstTime()
    {
        Engine.BuildScene("SoundManager");
        GameConstan.SetGem(10);

        Engine.BuildScene("RatingPopup");
        Engine.Step();
        Assert.Equal(15, GameConstan.GetGem());

        Restart();
        Engine.BuildScene("RatingPopup");
        Engine.Step();
        Assert.Equal(15, GameConstan.GetGem());
        Assert.True(RatingPopup.fromRate);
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
        Assert.Contains(lines, l => l.StartsWith("Notification #5 ") && l.EndsWith(Application.productName + " - Your hearts are full"));
    }

    [Fact]
    public void WhatsNewShowsUntilSeenForTheStoredVersion()
    {
        GameConstan.isWhatNewShow = true;
        PlayerPrefs.SetString("Version", "2.1");
        PlayerPrefs.SetString("WhatNewText", "New restaurant");
        var scene = Engine.BuildScene("SoundManager", "MapController", "-WhatNew:UIWhatNews");
        var map = scene.OfType<MapController>().First();
        map.enabled = false;
        var button = Get<GameObject>(map, "btnWhatNew");

        map.CheckWhatNew();
        Assert.True(button.activeSelf);

        var popup = scene.OfType<UIWhatNews>().First();
        popup.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal("New restaurant", popup.txtContent.text);
        popup.btnClose.onClick.Invoke();

        Assert.False(button.activeSelf);
        PlayerPrefs.SetString("Version", "2.2");
        map.CheckWhatNew();
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void MapShowsOnlyTheFirstDuePopupInPriorityOrder()
    {
        PlayerPrefs.SetInt("ShowDaily", 1);
        PlayerPrefs.SetInt("Levels", 11);
        PlayerPrefs.SetInt("LevelUp10", 1);
        QuestSeen();
        Map(DataPath);
        DailyBonus bonus = LoadData.instance._dailyBonus;
        GameObject fb = CanvasPopupMap.intance.popupFB;

        Assert.True(bonus.gameObject.activeSelf);
        Assert.False(fb.activeSelf);

        bonus.gameObject.SetActive(false);
        LoadData.instance.CheckTutorial();
        Assert.False(bonus.gameObject.activeSelf);
        Assert.True(fb.activeSelf);
        Assert.True(PlayerPrefs.HasKey("TutorialConnectFB"));
    }

    [Fact]
    public void InboxOpensOnceFromTheMapAndAMailGiftIsClaimed()
    {
        string mail = Path.Combine(Root, "mail.json");
        File.WriteAllText(mail, "[{\"id\": 7, \"title\": \"Gift\", \"email_type\": 1, \"gift\": {\"coin\": 500}}]");
        var server = new GameServerStandIn.GameServer(mail);
        server.Start(0);
        try
        {
            Map(DataPath, 3, server.Url);
            PlayerPrefs.SetInt("PlayerCoins", 0);
            Func<EmailItem[]> rows = () => UnityEngine.Object.FindObjectsOfType<EmailItem>();
            UIMapHandle.Instance.btnEmailBox.onClick.Invoke();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (rows().Length == 0 && clock.Elapsed.TotalSeconds < 10) Engine.Step();

            Assert.Single(UnityEngine.Object.FindObjectsOfType<EmailController>());
            EmailItem row = Assert.Single(rows());
            row.OnClicked();
            row.GetComponentInParent<EmailController>().OnClaimClicked();
            while (GameConstan.GetCoin() == 0 && clock.Elapsed.TotalSeconds < 10) Engine.Step();
            Assert.Equal(500, GameConstan.GetCoin());
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void UnlockPopupOpensTheNextRestaurantAndItsMap()
    {
        PlayerPrefs.SetInt("Levels", 41);
        PlayerPrefs.SetInt("LevelUnlock", 40);
        PlayerPrefs.SetInt("PlayerStar", 45);
        PlayerPrefs.SetInt("OPEN_STARTERPACK", 1);
        PlayerPrefs.SetInt("KEY_OPEN_ENDLESS", 1);
        foreach (string seen in new[] { "TutorialLevel8", "TutorialLevel13", "TutorialOpenRestaurant", "TutorialMap1", "TutorialMap2" }) PlayerPrefs.SetInt(seen, 1);
        QuestSeen();
        Map(DataPath);
        Assert.Equal(3, GameSetting.idRestaurant);

        CanvasPopupMap.intance.ClickUnlockRes();
        Run(3);

        Assert.Equal(70, GameConstan.GetLevelUnlock());
        Assert.Equal(3, GridMapControl.instance.idRes);
        Assert.Equal(41, GridMapControl.instance.dragLevel[0].idLevel);
    }
}
