using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSupport;
using Mono.Data.Sqlite;
using UnityEngine;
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
        AchievementControl.listAchi = new AchievementObj[40];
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

    static GameObject[] Objects(int n)
    {
        return Enumerable.Range(0, n).Select(i => new GameObject("Object" + i)).ToArray();
    }

    /// <summary>The bonus popup's seven day tiles.</summary>
    static DailyBonus Tiles(DailyBonus bonus)
    {
        bonus.txtDay = Row<Text>(7);
        bonus.txtReward = Row<Text>(7);
        bonus.imgToday = Objects(7);
        bonus.checkDone = Objects(7);
        bonus.bgDailyDay = Row<Image>(7);
        foreach (Image tile in bonus.bgDailyDay) tile.gameObject.AddComponent<Button>();
        bonus.imgClaim = Row<Image>(7);
        bonus.numberReward = new int[7];
        return bonus;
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

    static void Run(float seconds)
    {
        Engine.RunUntil(() => false, (int)(seconds * 60));
    }

    [Fact]
    public void DailyBonusOfTheSecondDayPaysItsRowReward()
    {
        Database("UPDATE DailyBonus SET Day2 = 700;");
        PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("DailyBonus", 1);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        var scene = Engine.BuildScene("SoundManager", "LoadData", "-DailyBonus");
        var loader = scene.OfType<LoadData>().First();
        loader.enabled = false;
        DailyBonus bonus = Tiles(scene.OfType<DailyBonus>().First());

        loader.ShowDailyBonus();
        Engine.Step();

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

    /// <summary>The daily task panel with its row prefab, on a map with LoadData.</summary>
    DailyTaskControl DailyTasks()
    {
        var scene = Engine.BuildScene("SoundManager", "LoadData", "DailyTaskProgress", "DailyData", "-DailyRow:DailyItem", "ResourceMapHandle", "-DailyTaskControl");
        scene.OfType<LoadData>().First().enabled = false;
        scene.OfType<DailyData>().First().prefabItemDailyGoal = scene.OfType<DailyItem>().First().gameObject;
        var control = scene.OfType<DailyTaskControl>().First();
        control.btnActive = Objects(2);
        control.gameObject.SetActive(true);
        Engine.Step();
        Engine.Step();
        return control;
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

        DailyTaskControl control = DailyTasks();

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
    public void DailyTaskAtItsGoalIsClaimedOnceForItsReward()
    {
        PlayerPrefs.SetString("TimeDaily", DateTime.Now.ToString());
        PlayerPrefs.SetInt("DailyTask", 1);
        PlayerPrefs.SetInt("rEasy", 8);
        PlayerPrefs.SetInt("rNormal", 18);
        PlayerPrefs.SetInt("rHard", 23);
        PlayerPrefs.SetInt("DailyScore" + DailyType.Type8, 10);
        PlayerPrefs.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("PlayerGems1", 0);

        DailyItem videos = Rows(DailyTasks()).Single(r => r.dailyType == DailyType.Type8);
        Assert.True(videos.btnClaim.gameObject.activeSelf);

        videos.ClickBtnClaim();
        videos.ClickBtnClaim();
        Run(1.5f);

        Assert.Equal(500, GameConstan.GetCoin());
        Assert.Equal(1, GameConstan.GetGem());
        Assert.Equal(3, DailyTaskControl.GetLevelDoneDaily(DailyType.Type8));
        Assert.True(videos.isComplete);
        Assert.False(videos.btnClaim.gameObject.activeSelf);
    }

    [Fact]
    public void AchievementTierIsClaimedForItsGemsAndTheNextTierShows()
    {
        for (int i = 0; i < AchievementControl.listAchi.Length; i++)
        {
            AchievementControl.listAchi[i] = new AchievementObj((AchievementType)(i + 1), "Achievement " + (i + 1),
                new[] { "a", "b", "c" }, 10, 50, 200, 3, 5, 10, 0, 0, 5, 10, 20, "Achievement " + (i + 1));
        }
        AchievementControl.SetScoreAchiment(AchievementType.Type10, 12);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        var scene = Engine.BuildScene("SoundManager", "LoadData", "AchievementData", "-AchievementRow:AchievementItem", "-Gem:RewardGemAchi", "AchievementControl");
        scene.OfType<LoadData>().First().enabled = false;
        var rowPrefab = scene.OfType<AchievementItem>().First();
        rowPrefab.star = Objects(3);
        Set(rowPrefab, "gemIcon", scene.OfType<RewardGemAchi>().First().gameObject);
        scene.OfType<AchievementData>().First().prefabItemAchievement = rowPrefab.gameObject;
        var control = scene.OfType<AchievementControl>().First();
        Run(0.5f);

        AchievementItem row = control.gridView.GetComponentsInChildren<AchievementItem>().Single(r => r.archivnetType == AchievementType.Type10);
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
        var scene = Engine.BuildScene("SoundManager", "-MissionRow:MissionInfo", "-MisionManage");
        var missions = scene.OfType<MisionManage>().First();
        missions._misson = scene.OfType<MissionInfo>().First().gameObject;
        scene.OfType<MissionInfo>().First().btnClaim_On.gameObject.SetActive(false);

        missions.gameObject.SetActive(true);
        missions.gameObject.SetActive(false);
        Engine.Step();
        missions.gameObject.SetActive(true);
        Engine.Step();

        MissionInfo[] rows = missions._Grid.GetComponentsInChildren<MissionInfo>(true);
        Assert.Equal(new[] { "Mission1", "Mission2", "Mission3" }, rows.Select(r => r.txtMissionName.text));
        Assert.True(rows[0].btnClaim_On.gameObject.activeSelf);
        Assert.False(rows[1].btnClaim_On.gameObject.activeSelf);
        Assert.Equal(1, MisionManage._numberMisionDone);
    }

    [Fact]
    public void WeekendQuestGiftsAreClaimedOnceAndTheResetPaysTheOneLeft()
    {
        QuestWeekendManager.totalWinLevel = 12;
        PlayerPrefs.SetInt("PlayerCoins", 0);
        PlayerPrefs.SetInt("PlayerGems1", 0);
        GiftBox();
        var scene = Engine.BuildScene("SoundManager", "LevelScreen", "UIQuestWeekend");
        var quest = scene.OfType<UIQuestWeekend>().First();
        Engine.Step();
        Assert.True(quest.btnGift.enabled);
        Assert.True(quest.btnGift2.enabled);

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

    [Fact]
    public void MapShowsOnlyTheFirstDuePopupInPriorityOrder()
    {
        PlayerPrefs.SetInt("ShowDaily", 1);
        PlayerPrefs.SetInt("Levels", 11);
        PlayerPrefs.SetInt("LevelUp10", 1);
        PlayerPrefs.SetString("TIME_LEFT_NEXT_QUEST_WEEKEND", DateTime.Now.AddDays(1).ToString());
        var scene = Engine.BuildScene("SoundManager", "Canvas:", "LoadData", "-DailyBonus", "CanvasPopupMap", "TutorialMap", "MapController", "UIMapHandle");
        var loader = scene.OfType<LoadData>().First();
        loader.enabled = false;
        scene.OfType<MapController>().First().enabled = false;
        DailyBonus bonus = Tiles(scene.OfType<DailyBonus>().First());
        var fb = CanvasPopupMap.intance.popupFB;
        fb.SetActive(false);

        loader.CheckTutorial();
        Assert.True(bonus.gameObject.activeSelf);
        Assert.False(fb.activeSelf);

        bonus.gameObject.SetActive(false);
        loader.CheckTutorial();
        Assert.False(bonus.gameObject.activeSelf);
        Assert.True(fb.activeSelf);
        Assert.True(PlayerPrefs.HasKey("TutorialConnectFB"));
    }
}
