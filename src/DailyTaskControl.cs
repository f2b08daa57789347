/*
 * Picks three daily goals, one each from an easy, a normal and a hard ID pool, builds their list
 * items, and keeps a counter for each goal under a key made from its DailyType name. Start filters
 * the pools by unlock level, endless access and tutorial or progress flags, then draws the goals
 * while applying exclusion rules. It saves the chosen IDs, so a later Start on the same day
 * rebuilds the same items. Update and app resume compare the saved roll time with now; on a new
 * day, ResetNewDay deletes the old keys, the items are destroyed and Start draws again. Static
 * DailyGoal and OnAddScore methods let gameplay code raise counters whether or not the panel
 * exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class DailyTaskControl : MonoBehaviour
{
    public GameObject gridView;
    /// <summary>
    /// Set in OnEnable to the most recently enabled instance; OnAddScore and DailyTaskProgress
    /// reach the panel through it.
    /// </summary>
    public static DailyTaskControl intance;
    public static bool isLosing_Cus = false;
    public static bool isBurn = false;
    public Text Title;
    public GameObject achivement;
    public GameObject dailyTask;
    public GameObject iconNote;
    public GameObject tapAchivement;
    public GameObject tapDailyTask;
    public GameObject[] btnActive;
    public DailyTaskProgress dailyTaskProgress;
    public ScrollRect scrollDailyGoal;

    /// <summary>
    /// Holds the items Start builds for the three drawn goals; they are destroyed and the list
    /// cleared on a day change, before Start fills it again.
    /// </summary>
    List<DailyItem> listDailyItem = new List<DailyItem>();
    Vector2 rectScroll = new Vector2(0, -116);
    /// <summary>
    /// These pools are rebuilt at the top of each Start. After a roll they also decide each item's
    /// sibling position and, in OnSetChildOrder, which end of the list to scroll to.
    /// </summary>
    List<int> listTaskEasy = new List<int>();
    List<int> listTaskNormal = new List<int>();
    List<int> listTaskHard = new List<int>();
    /// <summary>
    /// The drawn goal IDs. The code treats an ID N both as the (int) DailyType value and as the
    /// index N - 1 into listDaily.
    /// </summary>
    int rEasy, rNormal, rHard;

    System.DateTime _timeDaily;
    AutoTranslate _autoTranslate;

    private void OnEnable()
    {
        intance = this;

        if (PlayerPrefs.HasKey("TimeDaily"))
        {
            _timeDaily = System.DateTime.Parse(PlayerPrefs.GetString("TimeDaily"));
            // If the day or month of the saved roll time differs from now, ResetNewDay clears the
            // keys so the upcoming Start draws fresh goals; no items are rebuilt here.
            if (_timeDaily.Day != System.DateTime.Now.Day || _timeDaily.Month != System.DateTime.Now.Month)
            {
                ResetNewDay();
            }
        }
    }

    public void ResetScroll(bool top)
    {
        StartCoroutine(OnResetScroll(top));
    }

    IEnumerator OnResetScroll(bool top)
    {
        // Waiting until the end of the frame lets the scroll view lay out its content before the
        // scrollbar moves. With the default bottom-to-top direction, 1 is the top and 0 the
        // bottom.
        yield return new WaitForEndOfFrame();
        if (top)
        {
            scrollDailyGoal.verticalScrollbar.value = 1;
        }
        else
        {
            scrollDailyGoal.verticalScrollbar.value = 0;
        }
    }

    private void OnApplicationPause(bool isPause)
    {
        // Runs the day-change check when the app comes back from the background (isPause is
        // false), which covers a day change that happened while it was paused.
        if (!isPause)
        {
            CheckResetNewDay();
        }
    }
    /// <summary>
    /// Besides calling ResetNewDay, this tears down the current items and reruns Start. Because
    /// ResetNewDay deleted the DailyTask key, Start draws new goals instead of rebuilding the old
    /// ones.
    /// </summary>
    public void CheckResetNewDay()
    {
        if (PlayerPrefs.HasKey("TimeDaily"))
        {
            _timeDaily = System.DateTime.Parse(PlayerPrefs.GetString("TimeDaily"));
            if (_timeDaily.Day != System.DateTime.Now.Day || _timeDaily.Month != System.DateTime.Now.Month)
            {
                ResetNewDay(); //ngay moi

                // The items are destroyed and the list is cleared before Start runs, otherwise old
                // and new goals would both be listed.
                for (int i = 0; i < listDailyItem.Count; i++)
                {
                    Destroy(listDailyItem[i].gameObject);
                }
                listDailyItem.Clear(); // clear danh sách 

                AchievementControl.intance.ClosedPopup();
                Start();
            }
        }
    }

    void OnResetData()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Every Start restores the pools in full: easy holds 19 IDs (1–9, 28–37), normal 20
        // (10–18, 38–48) and hard 19 (19–26, 49–59). The filtering below happens only when a new
        // roll is needed.
        listTaskEasy = new List<int>()      { 1,  2,  3,  4,  5,  6,  7,  8,  9, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37};
        listTaskNormal = new List<int>()    { 10, 11, 12, 13, 14, 15, 16, 17, 18, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48};
        listTaskHard = new List<int>()      { 19, 20, 21, 22, 23, 24, 25, 26, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59};

        // Start always opens on the daily-goal tab.
        btnActive[0].SetActive(true);
        btnActive[1].SetActive(false);
        dailyTask.SetActive(true);

        // The DailyTask key marks that today's goals were already drawn; when it is present, the
        // whole roll is skipped and the saved IDs are reused.
        if (!PlayerPrefs.HasKey("DailyTask"))
        {
            int countTierStar = AchievementControl.OnCountLevelTier(1, 3);
            int levelTut = PlayerPrefs.GetInt("Levels", 1);
            // A goal whose unlockAt exceeds the saved level (default 1) is removed from all three
            // pools, as is an endless goal (IsEndLess == 1) while
            // SupportEndless.GetLevelRestaurant(0) is false. List.Remove on a pool without the ID
            // just returns false.
            for (int i = 0; i < listDaily.Length; i++)
            {
                if (listDaily[i].unlockAt > levelTut)
                {
                    listTaskNormal.Remove((int)listDaily[i].dailyType);
                    listTaskEasy.Remove((int)listDaily[i].dailyType);
                    listTaskHard.Remove((int)listDaily[i].dailyType);
                }
                else if (listDaily[i].IsEndLess == 1 && !SupportEndless.GetLevelRestaurant(0))
                {
                    listTaskNormal.Remove((int)listDaily[i].dailyType);
                    listTaskEasy.Remove((int)listDaily[i].dailyType);
                    listTaskHard.Remove((int)listDaily[i].dailyType);
                }
            }

            // OnEnable, CheckResetNewDay and Update compare against the roll time stored here.
            DataSyncUtils.SetString("TimeDaily", System.DateTime.Now.ToString());

            // Each block below drops goal IDs when a tutorial key is missing or a progress
            // threshold is met (8 decorations done, 660 stars); an ID removed here can't be drawn
            // today.
            if (GameSetting.DailyUpgrade || !PlayerPrefs.HasKey("TutorialUpgrade"))
            {
                listTaskEasy.Remove(3);
                listTaskNormal.Remove(12);
            }

            if (UIDecorateControl.OnGetTotalDecorateDone() >= 8 || !PlayerPrefs.HasKey("TutorialDecorate"))
            {
                listTaskHard.Remove(21);
            }

            int stars = AchievementControl.TotalStar(1) + AchievementControl.TotalStar(1) + AchievementControl.TotalStar(2) + AchievementControl.TotalStar(3) +
                        AchievementControl.TotalStar(4) + AchievementControl.TotalStar(5) + AchievementControl.TotalStar(6) + AchievementControl.TotalStar(7) + AchievementControl.TotalStar(8);

            if (stars >= 660)
            {
                listTaskEasy.Remove(5);
                listTaskNormal.Remove(14);
                listTaskHard.Remove(23);
            }

            if (!PlayerPrefs.HasKey("TUTORIAL_DAILY_HAPPINESS"))
            {
                listTaskEasy.Remove(7);
            }

            if (!PlayerPrefs.HasKey("TutorialBoostHappyHour"))
            {
                listTaskNormal.Remove(16);
            }

            if (!PlayerPrefs.HasKey("TutorialUseCake"))
            {
                listTaskNormal.Remove(17);
            }

            if (!PlayerPrefs.HasKey("TutorialBoostGroceries"))
            {
                listTaskHard.Remove(24);
            }

            if (!PlayerPrefs.HasKey("TutorialLevel19"))
            {
                listTaskHard.Remove(25);
            }

            if (!PlayerPrefs.HasKey("TutorialLevel6"))
            {
                listTaskEasy.Remove(1);
                listTaskNormal.Remove(10);
                listTaskHard.Remove(19);
            }

            // Each pool must keep at least one ID after filtering: Random.Range(0, 0) returns 0,
            // and indexing an empty list throws. The int overload excludes the upper bound, so
            // every valid index can be drawn.
            int indexEasy = Random.Range(0, listTaskEasy.Count);
            DailyObject easy = listDaily[listTaskEasy[indexEasy] - 1];
            // Removes from the normal pool each ID listed in the easy goal's excludeID, so the
            // normal draw can't pick one of them. The Count > i check guards the read after a
            // RemoveAt shortens the list inside the inner loop. Example: if easy.excludeID holds
            // 14 and the normal pool holds 14, then 14 is gone before indexNormal is drawn.
            for (int i = 0; i < listTaskNormal.Count; i++)
            {
                for (int j = 0; j < easy.excludeID.Length; j++)
                {
                    if (listTaskNormal.Count > i && listTaskNormal[i] == easy.excludeID[j])
                    {
                        listTaskNormal.RemoveAt(i);
                    }
                }
            }
            int indexNormal = Random.Range(0, listTaskNormal.Count);
            DailyObject normal = listDaily[listTaskNormal[indexNormal] - 1];
            // The hard pool is filtered against the exclusions of both earlier picks before its
            // own draw.
            for (int i = 0; i < listTaskHard.Count; i++)
            {
                for (int j = 0; j < normal.excludeID.Length; j++)
                {
                    if (listTaskHard.Count > i && listTaskHard[i] == normal.excludeID[j])
                    {
                        listTaskHard.RemoveAt(i);
                    }
                }

                for (int j = 0; j < easy.excludeID.Length; j++)
                {
                    if (listTaskHard.Count > i && listTaskHard[i] == easy.excludeID[j])
                    {
                        listTaskHard.RemoveAt(i);
                    }
                }
            }
            int indexHard = Random.Range(0, listTaskHard.Count);
            // The easy and normal pools are not changed after their own draws, so indexEasy and
            // indexNormal still point at the drawn IDs.
            rEasy = listTaskEasy[indexEasy];
            rNormal = listTaskNormal[indexNormal];
            rHard = listTaskHard[indexHard];
            DataSyncUtils.SetInt("rEasy", rEasy);
            DataSyncUtils.SetInt("rNormal", rNormal);
            DataSyncUtils.SetInt("rHard", rHard);
            // Setting DailyTask last marks today's roll as complete.
            DataSyncUtils.SetInt("DailyTask", 1);
        }

        // Builds items for the three stored IDs. Example: with rEasy 5, rNormal 14 and rHard 23,
        // items come from listDaily[4], [13] and [22], each given its saved score and level-done
        // count first.
        for (int i = 0; i <= listDaily.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("rEasy") || i == PlayerPrefs.GetInt("rNormal") || i == PlayerPrefs.GetInt("rHard"))
            {
                listDaily[i - 1].scoreCurrent = GetScoreDaily(listDaily[i - 1].dailyType);
                listDaily[i - 1].levelDone = GetLevelDoneDaily(listDaily[i - 1].dailyType);
                var g = DailyItem.DailyCreat(listDaily[i - 1]);
                listDailyItem.Add(g);

                // The sibling order follows the pool, not the order in which the ascending loop
                // creates items. An easy ID such as 30 is created after a normal 12 yet still
                // moves to the front; hard goes last and normal to index 1.
                if (listTaskEasy.Contains((int)g.dailyType))
                {
                    g.transform.SetAsFirstSibling();
                }
                else if (listTaskNormal.Contains((int)g.dailyType))
                {
                    g.transform.SetSiblingIndex(1);
                }
                else
                {
                    g.transform.SetAsLastSibling();
                }
            }
        }

        dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
        // After showing the streak, checks every 4 seconds, starting at once, whether the streak
        // has lapsed.
        InvokeRepeating("OnCheckAndResetDailyGoalProgress", 0, 4f);
    }

    void Update()
    {
        // Checks for a day change every frame, so a day change while the panel stays open rebuilds
        // it.
        CheckResetNewDay();
    }

    private void OnCheckAndResetDailyGoalProgress()
    {
        // Acts only when a streak exists and a completion time is stored. Once that time lies on a
        // past day, a missing completed_hard_task_daily_goal flag zeroes the streak and its
        // display. A present flag is deleted instead, so a later check that still finds the past
        // time and no flag zeroes the streak.
        if (GameSupport.GameData.totalDaysCompleteDailyGoal > 0 && PlayerPrefs.HasKey("time_complete_daily_goal_in_day"))
        {
            var timeCompleteDailyGoal = GameSupport.TimeUtils.OnGetDateTimeByKey(PlayerPrefs.GetString("time_complete_daily_goal_in_day"));
            if (GameSupport.TimeUtils.IsPastDay(timeCompleteDailyGoal))
            {
                if (!PlayerPrefs.HasKey("completed_hard_task_daily_goal"))
                {
                    GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
                    dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
                }
                else
                {
                    DataSyncUtils.DeleteKey("completed_hard_task_daily_goal");
                }
            }
        }
    }

    public void ClickButtonTab(int number)
    {
        // Tab 1 shows daily goals and tab 2 achievements. The chosen panel's Canvas gets
        // sortingOrder 9 against the other's 8, so it draws on top; any other number does nothing.
        if (number == 1)
        {
            btnActive[0].SetActive(true);
            btnActive[1].SetActive(false);
            achivement.GetComponent<Canvas>().sortingOrder = 8;
            dailyTask.GetComponent<Canvas>().sortingOrder = 9;
            tapDailyTask.SetActive(true);
            tapAchivement.SetActive(false);
            Debug.Log("Daily_challenge_screen_opened");
            UnityAnalyticsManager.Daily_challenge_screen_opened();
            SoundManager.instance.SoundButtonClick();
            // The streak bar belongs to the daily tab, so it is shown here and hidden for the
            // achievement tab.
            OnActiveDailyGoalProgress();
        }
        else if (number == 2)
        {
            btnActive[0].SetActive(false);
            btnActive[1].SetActive(true);
            achivement.GetComponent<Canvas>().sortingOrder = 9;
            dailyTask.GetComponent<Canvas>().sortingOrder = 8;
            tapDailyTask.SetActive(false);
            tapAchivement.SetActive(true);
            Debug.Log("Achievement_screen_opened");
            UnityAnalyticsManager.Achievement_screen_opened();
            AchievementControl.intance.ResetScroll();
            SoundManager.instance.SoundButtonClick();
            OnDeactiveDailyGoalProgress();
        }
    }

    public void OnDeactiveDailyGoalProgress()
    {
        dailyTaskProgress.gameObject.SetActive(false);
    }

    public void OnActiveDailyGoalProgress()
    {
        dailyTaskProgress.gameObject.SetActive(true);
    }

    public void UpdateNumberClaim()
    {
        int number = 0;
        // Stores under numberClaimDaily how many items currently have a claim available.
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].isClaimActive == true)
            {
                number += 1;
            }
        }

        DataSyncUtils.SetInt("numberClaimDaily", number);
    }

    public void FixScrollView()
    {
        int number = 0;

        // Resets numberClaimDaily to 0 whatever the items' state, then translates every item's
        // text again.
        DataSyncUtils.SetInt("numberClaimDaily", number);

        TranslateAllName();
    }

    public static void AddScoreDaily(DailyType typeDaily, int number)
    {
        // Counters live under "DailyScore" plus the enum name, so DailyType.Type4 becomes
        // DailyScoreType4. Reads go through PlayerPrefsX and writes through DataSyncUtils.
        // Example: a stored 3 plus number 2 saves 5.
        int count = GetScoreDaily(typeDaily) + number;
        DataSyncUtils.SetInt("DailyScore" + typeDaily, count);
    }

    public static int GetScoreDaily(DailyType typeDaily)
    {
        return PlayerPrefsX.GetInt("DailyScore" + typeDaily, 0);
    }

    public static void SetScoreDaily(DailyType typeDaily, int numScore)
    {
        DataSyncUtils.SetInt("DailyScore" + typeDaily, numScore);
    }

    public static int GetLevelDoneDaily(DailyType typeDaily)
    {
        // Level-done counts follow the same pattern under the DailyLevelDone prefix and default to
        // 0.
        return PlayerPrefsX.GetInt("DailyLevelDone" + typeDaily, 0);
    }

    public static void SetLevelDoneDaily(DailyType typeDaily, int levelDone)
    {
        DataSyncUtils.SetInt("DailyLevelDone" + typeDaily, levelDone);
    }

    public static void CheckAndAddScore(DailyType type, int score)
    {
        // Does the same read, add and write as AddScoreDaily.
        int count = DailyTaskControl.GetScoreDaily(type) + score;
        DataSyncUtils.SetInt("DailyScore" + type, count);
    }

    public void OnRefreshItem(DailyType dailyType)
    {
        // Only the first item with this type is updated; a goal not drawn today has no item, so
        // nothing happens.
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].dailyType == dailyType)
            {
                listDailyItem[i].UpgradeStateItem();
                break;
            }
        }
    }

    void ResetNewDay()
    {
        // This must run before a new roll, because the keys below are built from the previous
        // rEasy, rNormal and rHard. "DailyScoreType" plus an ID such as 4 gives DailyScoreType4,
        // the same key AddScoreDaily writes for DailyType.Type4.
        if (DailyData.intance)
        {
            DailyData.intance.ResetScore();
        }

        DataSyncUtils.DeleteKey("FirstClickAchi");
        DataSyncUtils.DeleteKey("numberClaimDaily");
        // Deleting DailyTask is what makes the next Start draw new goals.
        DataSyncUtils.DeleteKey("DailyTask");
        DataSyncUtils.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rEasy"));
        DataSyncUtils.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rNormal"));
        DataSyncUtils.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rHard"));
        DataSyncUtils.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rEasy"));
        DataSyncUtils.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rNormal"));
        DataSyncUtils.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rHard"));
        if (PlayerPrefs.HasKey("RandomBoost"))
        {
            DataSyncUtils.DeleteKey("RandomBoost");
        }
        DataSyncUtils.DeleteKey("TaskEasyType" + PlayerPrefs.GetInt("rEasy"));
        DataSyncUtils.DeleteKey("TaskNormalType" + PlayerPrefs.GetInt("rNormal"));
        DataSyncUtils.DeleteKey("TaskHardType" + PlayerPrefs.GetInt("rHard"));
    }

    public void FixOpenDailyTask()
    {
    }

    public static void OnAddScore(DailyType type, int delta, bool refresh = false)
    {
        // The counter always rises; the matching item redraws only when refresh is true and a
        // panel instance exists. Every caller in this class leaves refresh false.
        AddScoreDaily(type, delta);
        if (refresh && intance)
        {
            intance.OnRefreshItem(type);
        }
    }

    public static void DailyGoalPurchaseUpgrade()
    {
        // Raises both upgrade goals, easy 3 and normal 12, so whichever one was drawn makes
        // progress.
        OnAddScore(DailyType.Type3, 1);
        OnAddScore(DailyType.Type12, 1);
    }

    public static void DailyGoalUseHappyHour()
    {
        // This and the next two methods count only outside endless levels.
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type16, 1);
        }
    }

    public static void DailyGoalUseLollipop()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type17, 1);
        }
    }

    public static void DailyGoalUseGroceries()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type24, 1);
        }
    }

    public static void DailyGoalServeBurgers()
    {
        // Each serve method raises one counter from each pool (here easy 29, normal 40, hard 51),
        // so whichever tier was drawn for that food makes progress. These count only in endless
        // levels and never refresh items.
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type29, 1);
            AddScoreDaily(DailyType.Type40, 1);
            AddScoreDaily(DailyType.Type51, 1);
        }
    }

    public static void DailyGoalServeCakes()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type30, 1);
            AddScoreDaily(DailyType.Type41, 1);
            AddScoreDaily(DailyType.Type52, 1);
        }
    }

    public static void DailyGoalServeRolls()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type31, 1);
            AddScoreDaily(DailyType.Type42, 1);
            AddScoreDaily(DailyType.Type53, 1);
        }
    }

    public static void DailyGoalServeQuesadillas()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type32, 1);
            AddScoreDaily(DailyType.Type43, 1);
            AddScoreDaily(DailyType.Type54, 1);
        }
    }

    public static void DailyGoalServeDonuts()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type33, 1);
            AddScoreDaily(DailyType.Type44, 1);
            AddScoreDaily(DailyType.Type55, 1);
        }
    }

    public static void DailyGoalServeSandWiches()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type34, 1);
            AddScoreDaily(DailyType.Type45, 1);
            AddScoreDaily(DailyType.Type56, 1);
        }
    }

    public static void DailyGoalServePizza()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type35, 1);
            AddScoreDaily(DailyType.Type46, 1);
            AddScoreDaily(DailyType.Type57, 1);
        }
    }

    public static void DailyGoalServeShrimps()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type36, 1);
            AddScoreDaily(DailyType.Type47, 1);
            AddScoreDaily(DailyType.Type58, 1);
        }
    }

    public static void DailyGoalServeSundaes()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type37, 1);
            AddScoreDaily(DailyType.Type48, 1);
            AddScoreDaily(DailyType.Type59, 1);
        }
    }

    public static void DailyGoalCompleteLevelWithoutFailing()
    {
        // Raises 27, 38 and 49 in every mode. OnCheckAndResetCompleteLevelWithoutFailing zeroes
        // the same three unless each has reached its target with fewer than 3 levels done.
        AddScoreDaily(DailyType.Type27, 1);
        AddScoreDaily(DailyType.Type38, 1);
        AddScoreDaily(DailyType.Type49, 1);
    }

    public static void OnCheckAndResetCompleteLevelWithoutFailing()
    {
        Singleton<DailyTaskController>.Instance.OnCheckAndResetDailyGoal(DailyType.Type27);
        Singleton<DailyTaskController>.Instance.OnCheckAndResetDailyGoal(DailyType.Type38);
        Singleton<DailyTaskController>.Instance.OnCheckAndResetDailyGoal(DailyType.Type49);
    }

    public static void DailyGoalCompleteEndlessLevelFromStage(int endlessStage)
    {
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type28);
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type39);
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type50);
    }

    public static void DailyGoalCompleteEndlessLevelFromStage(int stage, DailyType dailyType)
    {
        // Finds the entry by type and returns without change when none matches. The stage must
        // equal its level1 exactly, so a higher stage adds nothing.
        var goalInfo = GameSupport.Utils.ArrayFind(listDaily, item => item.dailyType == dailyType);
        if (goalInfo == null) return;

        if (stage == goalInfo.level1)
        {
            AddScoreDaily(dailyType, 1);
        }
    }

    public static void OnAddScoreServeCustomer()
    {
        // The customer, boost and topping counters mirror the serve ones but count only outside
        // endless levels, and they go through OnAddScore.
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type4, 1);
            OnAddScore(DailyType.Type13, 1);
            OnAddScore(DailyType.Type22, 1);
        }
    }

    public static void OnAddScoreUseXBoost()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type1, 1);
            OnAddScore(DailyType.Type10, 1);
            OnAddScore(DailyType.Type19, 1);
        }
    }

    public static void OnAddScoreAddTopping()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type2, 1);
            OnAddScore(DailyType.Type11, 1);
            OnAddScore(DailyType.Type20, 1);
        }
    }

    public void OnUpdateDailyTask(DailyType type)
    {
        // Works like OnRefreshItem, then resets the claim count and translates the text again
        // through FixScrollView.
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].dailyType == type)
            {
                listDailyItem[i].UpgradeStateItem();
                break;
            }
        }

        FixScrollView();
    }

    public void OnSetChildOrder(DailyType dailyType)
    {
        // Hard goals sit last in the list, so a hard type scrolls to the bottom and any other type
        // to the top.
        var index = (int) dailyType;
        if (listTaskHard.Contains(index))
        {
            ResetScroll(false);
        }
        else
        {
            ResetScroll(true);
        }

    }

    public void TranslateAllName()
    {
        LocalizationText.GetLanguage();
        Title.text = LocalizationText.GetText("ui_164");
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            var item = listDailyItem[i];
            // Each goal's localized text is a format string whose {0} receives the item's level1.
            item.name = string.Format(LocalizationText.GetText("DailyGoal" + item.dailyType), item.level1);
            item.txtName.text = item.name;
            item.txtRewardUI.text = LocalizationText.GetText("ui_160");
            item.txtComlete.text = LocalizationText.GetText("ui_165");
            item.OnSetClaimButton();
        }
        // This uses the static instance's progress bar, which may not be this object's.
        intance.dailyTaskProgress.OnRefreshText();
    }

    /// <summary>
    /// Entry N - 1 holds DailyType.TypeN for N from 1 to 59; the ID - 1 lookups in Start rely on
    /// this order.
    /// </summary>
    public static DailyObject[] listDaily = new DailyObject[59]
    {
        new DailyObject(DailyType.Type1,  6,  59, DailyReward.Coin500Diamond1, 0, 10,  4, -1, (4)),
        new DailyObject(DailyType.Type2, 11,  59, DailyReward.Coin500Diamond1, 1, 15,  7, -1, (7)),
        new DailyObject(DailyType.Type3, 18,  59, DailyReward.Coin500Diamond1, 2, 20, 10, -1, (10)),
        new DailyObject(DailyType.Type4, 18,  59, DailyReward.Coin500Diamond1, 3, 20,  1, -1, (1)),
        new DailyObject(DailyType.Type5,  6,  59, DailyReward.Coin500Diamond1, 4, 36,  16, -1, (16)),

        new DailyObject(DailyType.Type6, 10,  59, DailyReward.Coin500Diamond1, 5, 20,  5, -1, (5)),
        new DailyObject(DailyType.Type7,  6,  59, DailyReward.Coin500Diamond1, 6, 10,  1, -1, (1)),
        new DailyObject(DailyType.Type8, 24,  59, DailyReward.Coin500Diamond1, 7, 10,  1, -1, (1)),
        new DailyObject(DailyType.Type9,  6,  59, DailyReward.Coin500Diamond1, 8, 10,  1, -1, (1)),
        new DailyObject(DailyType.Type10, 41, 59, DailyReward.Coin800Diamond1, 9, 10,  9, -1, (9)),

        new DailyObject(DailyType.Type11, 45, 59, DailyReward.Coin800Diamond1, 10, 30, 18, -1, (18)),
        new DailyObject(DailyType.Type12, 50, 59, DailyReward.Coin800Diamond1, 11, 15, 12, -1, (12)),
        new DailyObject(DailyType.Type13, 50, 59, DailyReward.Coin800Diamond1, 12, 20,  10, -1, (10)),
        new DailyObject(DailyType.Type14, 41, 59, DailyReward.Coin800Diamond1, 13, 36,  2, -1, (2)),
        new DailyObject(DailyType.Type15, 29, 59, DailyReward.Coin800Diamond1, 14, 20,  8, -1, (8)),

        new DailyObject(DailyType.Type16, 38, 59, DailyReward.Coin800Diamond1, 15, 10,  16, -1, (16)),
        new DailyObject(DailyType.Type17, 36, 59, DailyReward.Coin800Diamond1, 16, 10,  17, -1, (17)),
        new DailyObject(DailyType.Type18,  0,  59, DailyReward.Coin800Diamond1, 17, 10,  16, -1, (16)),
        new DailyObject(DailyType.Type19,  36, 59, DailyReward.Coin1000Diamond2, 18, 5,  10, -1, (10)),
        new DailyObject(DailyType.Type20,  41, 59, DailyReward.Coin1000Diamond2, 19, 10,  10, -1, (10)),

        new DailyObject(DailyType.Type21, 29, 59, DailyReward.Coin1000Diamond2, 20, 24,  4, -1, (4)),
        new DailyObject(DailyType.Type22, 59, 59, DailyReward.Coin1000Diamond2, 21, 20,  7, -1, (7)),
        new DailyObject(DailyType.Type23,  0,  59, DailyReward.Coin1000Diamond2, 22, 12,  8, -1, (8)),
        new DailyObject(DailyType.Type24, 56, 59, DailyReward.Coin1000Diamond2, 23, 5,  14, -1, (14)),
        new DailyObject(DailyType.Type25, 51, 59, DailyReward.Coin1000Diamond2, 24, 10,  15, -1, (15)),

        new DailyObject(DailyType.Type26, 59, 59, DailyReward.Coin1000Diamond2, 25, 24,  15, -1, (15)),
        new DailyObject(DailyType.Type27, 10, 59, DailyReward.Coin1000Diamond2, 26, 1,  18, -1, (18)),
        new DailyObject(DailyType.Type28, 28, 59, DailyReward.Coin1000Diamond2, 27, 1,  18, -1, (18)),

        new DailyObject(DailyType.Type29, 17, 59, DailyReward.Coin1000Diamond2, 0, 100, 0, 11, (11, 20, 24)),
        new DailyObject(DailyType.Type30, 18, 59, DailyReward.Coin1000Diamond2, 1, 100, 0, 8, (8, 14, 22)),
        new DailyObject(DailyType.Type31, 26, 59, DailyReward.Coin1000Diamond2, 2, 100, 0, 9, (9, 12, 24)),
        new DailyObject(DailyType.Type32, 29, 59, DailyReward.Coin1000Diamond2, 3, 100, 0, 10, (10, 13, 25)),
        new DailyObject(DailyType.Type33, 23, 59, DailyReward.Coin1000Diamond2, 4, 100, 0, 8, (8, 12, 22)),

        new DailyObject(DailyType.Type34, 29, 59, DailyReward.Coin1000Diamond2, 5, 100, 0, 8, (8, 12, 21)),
        new DailyObject(DailyType.Type35, 21, 59, DailyReward.Coin1000Diamond2, 6, 100, 0, 8, (8, 12, 21)),
        new DailyObject(DailyType.Type36, 23, 59, DailyReward.Coin1000Diamond2, 7, 100, 0, 8, (8, 12, 21)),
        new DailyObject(DailyType.Type37, 24, 59, DailyReward.Coin1000Diamond2, 8, 100, 0, 6, (6, 12, 25)),
        new DailyObject(DailyType.Type38, 10, 59, DailyReward.Coin1000Diamond2, 9, 100, 0, 9, (9, 14, 23)),

        new DailyObject(DailyType.Type39, 2, 59, DailyReward.Coin1000Diamond2, 10, 100, 0,  11, (11, 14, 24)),
        new DailyObject(DailyType.Type40, 24, 59, DailyReward.Coin1000Diamond2, 11, 100, 0, 1, (1, 14, 21)),
        new DailyObject(DailyType.Type41, 31, 59, DailyReward.Coin1000Diamond2, 12, 100, 0, 1, (1, 12, 21)),
        new DailyObject(DailyType.Type42, 33, 59, DailyReward.Coin1000Diamond2, 13, 100, 0, 2, (2, 8, 25)),
        new DailyObject(DailyType.Type43, 29, 59, DailyReward.Coin1000Diamond2, 14, 100, 0, 2, (2, 12, 21)),

        new DailyObject(DailyType.Type44, 27, 59, DailyReward.Coin1000Diamond2, 15, 100, 0, 2, (2, 12, 21)),
        new DailyObject(DailyType.Type45, 26, 59, DailyReward.Coin1000Diamond2, 16, 100, 0, 17, (17, 15, 24)),
        new DailyObject(DailyType.Type46, 25, 59, DailyReward.Coin1000Diamond2, 17, 100, 0, 13, (13, 16, 25)),
        new DailyObject(DailyType.Type47, 31, 59, DailyReward.Coin1000Diamond2, 18, 100, 0, 11, (11, 16, 20)),
        new DailyObject(DailyType.Type48, 25, 59, DailyReward.Coin1000Diamond2, 19, 100, 0, 10, (10, 16, 23)),

        new DailyObject(DailyType.Type49, 4, 59, DailyReward.Coin1000Diamond2, 20, 100, 0,  10, (10, 16, 23)),
        new DailyObject(DailyType.Type50, 24, 59, DailyReward.Coin1000Diamond2, 21, 100, 0, 8, (8, 16, 24)),
        new DailyObject(DailyType.Type51, 17, 59, DailyReward.Coin1000Diamond2, 22, 100, 0,  14, (14, 24, 29)),
        new DailyObject(DailyType.Type52, 19, 59, DailyReward.Coin1000Diamond2, 23, 100, 0, 12, (12, 24, 30)),
        new DailyObject(DailyType.Type53, 25, 59, DailyReward.Coin1000Diamond2, 24, 100, 0,  13, (13, 24, 31)),

        new DailyObject(DailyType.Type54, 28, 59, DailyReward.Coin1000Diamond2, 25, 100, 0, 13, (13, 24, 31)),
        new DailyObject(DailyType.Type55, 24, 59, DailyReward.Coin1000Diamond2, 26, 100, 0,  19, (19, 24, 34)),
        new DailyObject(DailyType.Type56, 30, 59, DailyReward.Coin1000Diamond2, 27, 100, 0,  19, (19, 24, 34)),
        new DailyObject(DailyType.Type57, 21, 59, DailyReward.Coin1000Diamond2, 28, 100, 0,  10, (10, 24, 32)),
        new DailyObject(DailyType.Type58, 22, 59, DailyReward.Coin1000Diamond2, 29, 100, 0,  15, (15, 24, 33)),

        new DailyObject(DailyType.Type59, 12, 59, DailyReward.Coin1000Diamond2, 30, 100, 0,  2, (2, 15, 24)),
    };
}
