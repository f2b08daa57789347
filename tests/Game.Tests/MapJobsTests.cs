/*
 * Drives the map's screens through their public methods: daily bonus, daily tasks and chest,
 * achievements, missions, weekend quest, inbox, restaurant unlock, booster purchase and endless
 * buttons. Each test first writes PlayerPrefs and, if needed, SQL edits to its own copy of the
 * game database. Map then loads the program the way the start does: tables, the boot scene for one
 * frame, then the map scene, stepped for a few seconds. Assertions read coins, gems and prefs
 * afterwards. The database is built once per process from the shipped SQL dump, and each test
 * copies it, so one test's edits never reach another.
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
/// Map-side jobs through their screens' public methods, on PlayerPrefs and database rows each test
/// sets up: daily bonus, daily tasks, achievements, missions, weekend quest and the map's popup chain.
/// </summary>
public class MapJobsTests : GameTest
{
    public override void Dispose()
    {
        // Map sets both URL variables, and they are cleared here so a later test in the same
        // process starts without them.
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, null);
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, null);
        base.Dispose();
    }

    /// <summary>
    /// Built on first use only. The random file name keeps separate test processes apart, and the
    /// file is removed when the process exits.
    /// </summary>
    static readonly Lazy<string> ShippedDatabase = new Lazy<string>(() =>
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-db-" + Guid.NewGuid().ToString("N"));
        Sql(path, File.ReadAllText(Path.Combine(RepoData, "KBandroid1_1_7.sql")));
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(path);
        return path;
    });

    /// <summary>
    /// Runs a whole script, which may hold many statements, in one command against the file
    /// database, opening and closing the connection on each call.
    /// </summary>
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
        // File.Copy throws if the file already exists, so Database can run at most once per test.
        // The changes run after the copy, so they touch only this test's database.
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
        // Marks the restaurant-reorder migration as done unless a test has set the key itself; the
        // migration test sets it to 0 to make it run.
        if (!PlayerPrefs.HasKey("rewardChangeRestaurant")) PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
        PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
        // As the program starts (statics earlier tests leave set).
        GameSetting.idRestaurant = 1;
        HeartAnimationControl.isHeartAnimation = false;
        // The game state, the restaurant id and the heart animation flag are static, so they are
        // reset here; otherwise earlier tests' values would leak into this load.
        GameSupport.GameData.gameState = default(GameState);
        // Set before any scene loads, so the objects created while loading find these addresses.
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, server);
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, "http://127.0.0.1:1");
        Program.Install(RepoData, dataPath);
        Program.LoadTables();
        // One frame of the boot scene creates its lasting objects before the map scene replaces
        // it.
        SceneManager.LoadScene(0);
        Engine.Step();
        SceneManager.LoadScene(2);
        Run(seconds);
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
        // The quest's times are set a day ahead, so the weekend-quest popup is not due and the
        // popup chain moves past it.
        PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
        PlayerPrefs.SetString("TIME_QUEST_WEEKEND", DateTime.Now.AddDays(1).ToString());
        PlayerPrefs.SetString("TIME_LEFT_NEXT_QUEST_WEEKEND", DateTime.Now.AddDays(1).ToString());
    }

    internal static void Run(float seconds)
    {
        // The condition is never true, so this steps exactly seconds × 60 frames, with the product
        // truncated: 1.5 s gives 90 frames and 0.5 s gives 30.
        Engine.RunUntil(() => false, (int)(seconds * 60));
    }

    [Fact]
    public void DailyBonusOfTheSecondDayPaysItsRowReward()
    {
        // Day 2's reward becomes 700, a value that only that row can show.
        Database("UPDATE DailyBonus SET Day2 = 700;");
        PlayerPrefs.SetInt("ShowDaily", 1);
        // With the last login a day ago and day 1 stored, the bonus screen moves to day 2.
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("DailyBonus", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);

        Map(DataPath);

        DailyBonus bonus = LoadData.instance._dailyBonus;
        Assert.True(bonus.gameObject.activeSelf);
        Assert.Equal(2, bonus.CurDay);
        // Day 1 is ticked as done, and only the second day is highlighted as today.
        Assert.True(bonus.checkDone[0].activeSelf && !bonus.checkDone[1].activeSelf);
        Assert.True(bonus.imgToday[1].activeSelf && !bonus.imgToday[0].activeSelf && !bonus.imgToday[2].activeSelf);
        Assert.Equal("700", bonus.txtReward[1].text);

        bonus.ClaimButton(2);
        // The coins arrive over frames, so the test waits up to 60 frames for them.
        Assert.True(Engine.RunUntil(() => GameConstan.GetCoin() == 700, 60));
        Assert.Equal(2, PlayerPrefs.GetInt("DailyBonus"));
        // A second claim on the same day must pay nothing, so the coins stay at 700.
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

        // No daily task is stored, so the map draws a new set on this visit.
        Map(DataPath);
        DailyTaskControl control = DailyTaskControl.intance;

        // Each tier's pick can be either of its two types, so only membership is checked. The rows
        // are compared as sorted lists, so their order in the grid does not matter.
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
        // Today's draw is stored in advance, so the map keeps these three types. Type5's score of
        // 36 already meets its goal of 36.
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
        // Two taps must pay once: the task's 500 coins and 1 whisk, which GetGem reads.
        task.ClickBtnClaim();
        task.ClickBtnClaim();
        Run(1.5f);
        Assert.Equal(500, GameConstan.GetCoin());
        Assert.Equal(1, GameConstan.GetGem());
        Assert.Equal(3, DailyTaskControl.GetLevelDoneDaily(DailyType.Type5));

        // After Restart, the claimed task loads as complete and shows no claim button.
        Restart();
        Map(DataPath);
        task = Rows(DailyTaskControl.intance).Single(r => r.dailyType == DailyType.Type5);
        Assert.True(task.isComplete);
        Assert.False(task.btnClaim.gameObject.activeSelf);
    }

    [Fact]
    public void SevenDayChestPaysOnceThenItsButtonIsOff()
    {
        // Seven days of completed daily goals fill the chest, so its gift button is on.
        PlayerPrefs.SetInt("TOTAL_DAYS_COMPLETE_DAILY_GOAL", 7);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        Map(DataPath);
        DailyTaskProgress chest = DailyTaskControl.intance.dailyTaskProgress;
        Assert.True(chest.btnGift.enabled);

        chest.btnGift.onClick.Invoke();
        UIEffectHandle box = chest.GetComponentInChildren<UIEffectHandle>();
        // The box's reward is shown directly, and its claim button is pressed half a second later.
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
        // Type10's first tier pays 3 gems. A score of 12 against a target of 10 makes it
        // claimable, and after the claim the next tier's target of 50 shows as 12/50.
        Database("UPDATE Achivement SET Reward1 = 3 WHERE TypeAchievement = 10;");
        AchievementControl.SetScoreAchiment(AchievementType.Type10, 12);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        Map(DataPath);

        // The list holds achievements in type order, so index 39 is Type40.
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
        // The map runs for only 0.1 s. Turning the mission screen off and on lets its enable-time
        // setup run again, on the edited table.
        Map(DataPath, 0.1f);
        MisionManage missions = UnityEngine.Object.FindObjectOfType<MisionManage>();
        missions.gameObject.SetActive(false);
        missions.gameObject.SetActive(true);
        Engine.Step();

        MissionInfo[] rows = missions._Grid.GetComponentsInChildren<MissionInfo>(true);
        Assert.Equal(new[] { "Mission1", "Mission2", "Mission3" }, rows.Select(r => r.txtMissionName.text));
        Assert.True(rows[0].btnClaim_On.gameObject.activeSelf);
        // Only Mission1 has its progress set, to 20, so exactly one mission counts as done.
        Assert.Equal(1, MisionManage._numberMisionDone);
    }

    [Fact]
    public void WeekendQuestGiftsAreClaimedOnceAndTheResetPaysTheOneLeft()
    {
        // Twelve wins open both gifts. The coins and gems are zeroed after Map, so only the
        // quest's payouts count.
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

        // The first gift pays 500 coins and saves its claim key; its button is then hidden.
        Assert.Equal(500, GameConstan.GetCoin());
        Assert.True(PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"));
        Assert.False(quest.btnGift.gameObject.activeSelf);

        Singleton<QuestWeekendManager>.Instance.onResetData();

        // The reset pays the gift still unclaimed (1000 more coins and 10 gems), then clears the
        // win count and the claim key.
        Assert.Equal(1500, GameConstan.GetCoin());
        Assert.Equal(10, GameConstan.GetGem());
        Assert.Equal(0, QuestWeekendManager.totalWinLevel);
        Assert.False(PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"));
    }

    /// <summary>The one-time progress migration after the restaurants' reorder, for a player past level 161: each block of
    /// 30 levels moves down one block, and what levels 41..70 held fills 131..160.</summary>
    [Fact]
    public void ProgressMigrationPastLevel161MovesEachBlockDownAndTheFirstBlockToTheEnd()
    {
        // Migration is pending for a player at level 200. The stored values then move: LevelUp71's
        // 1 goes to 41, LevelUp131's 2 goes to 101, and the old LevelUp41's 3 goes to 131.
        PlayerPrefs.SetInt("rewardChangeRestaurant", 0);
        PlayerPrefs.SetInt("Levels", 200);
        PlayerPrefs.SetInt("LevelUnlock", 200);
        PlayerPrefs.SetInt("LevelUp41", 3);
        PlayerPrefs.SetInt("LevelUp71", 1);
        PlayerPrefs.SetInt("LevelUp131", 2);

        Map(DataPath);

        Assert.Equal(1, PlayerPrefs.GetInt("rewardChangeRestaurant"));
        Assert.Equal(new[] { 1, 2, 3 }, new[] { PlayerPrefs.GetInt("LevelUp41"), PlayerPrefs.GetInt("LevelUp101"), PlayerPrefs.GetInt("LevelUp131") });
    }

    [Fact]
    public void MapShowsOnlyTheFirstDuePopupInPriorityOrder()
    {
        // Two popups are due: the daily bonus, and the connect popup for a player at level 11 who
        // has done level 10. Only the first in priority, the bonus, may show.
        PlayerPrefs.SetInt("ShowDaily", 1);
        PlayerPrefs.SetInt("Levels", 11);
        PlayerPrefs.SetInt("LevelUp10", 1);
        QuestSeen();
        Map(DataPath);
        DailyBonus bonus = LoadData.instance._dailyBonus;
        GameObject fb = CanvasPopupMap.intance.popupFB;

        Assert.True(bonus.gameObject.activeSelf);
        Assert.False(fb.activeSelf);

        // With the bonus hidden, running the chain again shows the connect popup and saves its
        // tutorial key.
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
        // One mail whose gift is 500 coins. The local server starts on port 0, which picks a free
        // port, and Map is given its address.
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

            // A single EmailController means the map's button opened the inbox only once.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<EmailController>());
            EmailItem row = Assert.Single(rows());
            row.OnClicked();
            row.GetComponentInParent<EmailController>().OnClaimClicked();
            while (GameConstan.GetCoin() == 0 && clock.Elapsed.TotalSeconds < 10) Engine.Step();
            Assert.Equal(500, GameConstan.GetCoin());
        }
        finally
        {
            // The server is stopped in finally, so a failed assertion does not leave it running.
            server.Stop();
        }
    }

    [Fact]
    public void UnlockPopupOpensTheNextRestaurantAndItsMap()
    {
        // A player at level 41 with 40 unlocked and 45 stars. Every other popup and tutorial is
        // marked as seen, so the unlock popup comes up; before the unlock the map is on restaurant
        // 3.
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

        // The unlock raises the unlocked level to 70, and the grid shows restaurant 3 starting at
        // level 41.
        Assert.Equal(70, GameConstan.GetLevelUnlock());
        Assert.Equal(3, GridMapControl.instance.idRes);
        Assert.Equal(41, GridMapControl.instance.dragLevel[0].idLevel);
    }

    [Fact]
    public void BoosterPackShortOfWhisksSwapsToThePromptThatOpensTheWhiskShop()
    {
        // With only 5 whisks, the booster pack's OK swaps the pack for a prompt and spends
        // nothing; the prompt then opens the whisk shop.
        PlayerPrefs.SetInt("PlayerGems1", 5);
        QuestSeen();
        Map(DataPath);
        GridMapControl.instance.dragLevel[0].ClickButton();
        Run(0.5f);
        UnityEngine.Object.FindObjectOfType<BoostDoubleCoin>().ClickBuy();
        BuyBoostShop pack = UnityEngine.Object.FindObjectsOfType<BuyBoostShop>().Single();

        pack.ButtonOk();
        ConfirmPopupIAP prompt = UnityEngine.Object.FindObjectsOfType<ConfirmPopupIAP>().Single();
        Assert.False(pack.gameObject.activeSelf);
        Assert.Equal(5, GameConstan.GetGem());
        prompt.ClickButton();
        Engine.Step();

        Assert.True(UIMapHandle.Instance.shopManager.popupBuyGem.activeInHierarchy);
    }

    /// <summary>The map shows the endless buttons of the restaurants whose endless mode is open, and a tap opens that
    /// restaurant's endless popup (the first tap reads its bundle).</summary>
    [Fact]
    public void OpenEndlessModesShowTheirButtonsThatOpenTheEndlessPopup()
    {
        // With 17 levels unlocked, only the first of the nine endless modes is open.
        PlayerPrefs.SetInt("LevelUnlock", 17);
        QuestSeen();
        Map(DataPath);
        Button[] buttons = EndlessMapControl.instance.listBtnEndless;
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false }, buttons.Select(b => b.gameObject.activeSelf));

        // The first tap reads the popup's bundle. After a second of frames, the second tap opens
        // the popup for restaurant index 0.
        buttons[0].onClick.Invoke();
        Run(1);
        buttons[0].onClick.Invoke();

        Assert.True(EndlessMapControl.instance.popupGoalEndless.gameObject.activeSelf);
        Assert.Equal(0, EndlessMapControl.instance.popupGoalEndless.indexRestaurant);
    }
}
