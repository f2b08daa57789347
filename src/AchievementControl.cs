/*
 * Runs the achievements popup and keeps per-achievement progress in PlayerPrefs. Awake publishes
 * the instance in the static field intance and has AchievementController fill the static listAchi
 * from the database. Start then builds one AchievementItem per slot and FixScrollView sorts and
 * relabels them. Scores live under keys built from the enum name: "Score"+type for the total,
 * "ScoreLevel"+tier+type for tier counters and "LevelDone"+type for finished tiers. Static helpers
 * called from gameplay add to these keys whether or not the popup exists, and refresh it only when
 * asked and when intance is set. Other helpers sum or count the "LevelUp"+stage values over each
 * restaurant's stage-id range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;
using System;

public class AchievementControl : MonoBehaviour
{
    /// <summary>
    /// Built in Start in the same order as listAchi, so index i in both refers to the same
    /// achievement. TranslateAllName depends on that pairing. Reordering only moves transforms,
    /// never list entries.
    /// </summary>
    [SerializeField]
    List<AchievementItem> listAchievementItem = new List<AchievementItem>();
    /// <summary>
    /// Forty fixed slots, filled by AchievementController.OnLoadListAchievement during Awake so
    /// they are ready when Start builds the items. Slots beyond the table's row count stay null.
    /// </summary>
    public static AchievementObj[] listAchi = new AchievementObj[40];

    public GameObject gridView;
    public ScrollRect scrollAchievement;
    /// <summary>
    /// Set in Awake. The static score helpers test it for null, so scores can change while no popup
    /// exists and only the stored values are updated.
    /// </summary>
    public static AchievementControl intance;

    public static bool isLosing_Cus;
    public static bool isBurn;
    Vector2 topRect = new Vector2(-8f, -13.2f);
    public Text txtAchievement;
    public GameObject iconNote;
    public Image imgAlert;
    AutoTranslate _autoTranslate;
    AutoTranslate _autoTranslateClaim;

    public GameObject imgBlack;
    public GameObject panelObject;

    /// <summary>
    /// Loading listAchi here, before Start runs, is what lets Start build its items from filled
    /// slots.
    /// </summary>
    void Awake()
    {
        intance = this;
        AchievementController.Instance.OnLoadListAchievement();
    }
    IEnumerator Start()
    {
        // Item creation waits until the end of the first frame; every slot is passed to
        // ArchivmentCreat, including any left null.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < listAchi.Length; i++)
        {
            AchievementItem itemAchi = AchievementItem.ArchivmentCreat(listAchi[i]);
            listAchievementItem.Add(itemAchi);
        }
        // The timestamp is seeded only once, when the key is absent, so later launches keep the
        // stored value.
        if (!PlayerPrefs.HasKey("TIME_ACHIEVEMENT"))
        {
            DataSyncUtils.SetString("TIME_ACHIEVEMENT", TimeUtils.OnGetTomorrowTimestamp().ToString());
        }
        // Invoke looks up the method by name, so renaming UpdateNumberClaim silently stops this
        // delayed 0.2 s call.
        Invoke("UpdateNumberClaim", 0.2f);
        FixScrollView();
    }

    private void OnEnable()
    {
        FixScrollView();
        _autoTranslate = txtAchievement.gameObject.GetComponent<AutoTranslate>();
    }
    /// <summary>
    /// Sorts the item transforms in two passes and updates the claim badge. Pass one sends every
    /// non-claimable item to the end, which leaves claimable items on top. Pass two sends completed
    /// items to the end. Example with A claimable, B complete, C in progress, D claimable: pass one
    /// gives A, D, B, C and pass two gives A, D, C, B. It finishes by rewriting all texts.
    /// </summary>
    public void FixScrollView()
    {
        int numberClaim = 0;

        scrollAchievement.verticalNormalizedPosition = 1;
        // The coroutine sets the scroll to the top again after this frame, once the sibling moves
        // below have been applied.
        StartCoroutine(OnResetScroll());

        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isClaimActive == false)
            {
                listAchievementItem[i].gameObject.transform.SetAsLastSibling();
            }
            else
            {
                numberClaim++;
            }
        }
        if (numberClaim > 0)
        {
            imgAlert.gameObject.SetActive(true);
        }
        else
        {
            imgAlert.gameObject.SetActive(false);
        }
        // UpdateNumberClaim writes the same count to the same key, but without reordering.
        PlayerPrefs.SetInt("numberClaimAchi", numberClaim);
        // Runs after the count so that completed items land below the in-progress ones regardless
        // of their claim state.
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isComplete == true)
            {
                listAchievementItem[i].gameObject.transform.SetAsLastSibling();
            }
        }
        TranslateAllName();
    }
    IEnumerator OnResetScroll()
    {
        yield return new WaitForEndOfFrame();
        scrollAchievement.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Reads the stored time, defaulting to today at 23:59:59, and parses it with the current
    /// culture. When TimeUtils.OnCompareDeltaTime is true, it zeroes the Type11 total, deletes the
    /// key so the next call starts again from today's default, and refreshes that item.
    /// </summary>
    private void OnCheckAndResetAchievement()
    {
        DateTime date = DateTime.Parse(PlayerPrefs.GetString("TIME_OBTAIN_1_STAR", DateTime.Now.ToShortDateString() + " 23:59:59"));
        if (TimeUtils.OnCompareDeltaTime(date) == true)
        {
            AchievementControl.SetScoreAchiment(AchievementType.Type11, 0);
            PlayerPrefs.DeleteKey("TIME_OBTAIN_1_STAR");
            OnUpdateAchievement(AchievementType.Type11);
        }
    }

    public void ResetScroll()
    {
        StartCoroutine(OnResetScroll());
    }

    public void UpdateNumberClaim()
    {
        int numberClaim = 0;

        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isClaimActive == true)
            {
                numberClaim++;
            }
        }
        if (numberClaim > 0)
        {
            imgAlert.gameObject.SetActive(true);
        }
        else
        {
            imgAlert.gameObject.SetActive(false);
        }
        PlayerPrefs.SetInt("numberClaimAchi", numberClaim);
    }
    /// <summary>
    /// ClosedPopup shrinks this root object to zero, so its scale must be restored before the panel
    /// grows from zero. setUseEstimatedTime lets the tween run even while Time.timeScale is 0.
    /// </summary>
    public void ActivePopup()
    {
        this.transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        LeanTween.scale(panelObject, new Vector3(1, 1, 1), 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);

    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);

        // Scales the root object, not panelObject, over 0.3 s. The level screen is opened only
        // after the tween ends, and only when LoadData.fromUgrade is set.
        LeanTween.scale(gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(
           () =>
           {
               if (LoadData.fromUgrade == true)
               {
                   LoadData.instance.CallLevelScreen();
               }
           });
    }
    /// <summary>
    /// Read-modify-write of the total score with no clamp, so a negative number subtracts. The
    /// value is read through PlayerPrefsX and written through DataSyncUtils.
    /// </summary>
    public static void AddScoreAchiment(AchievementType typeAchi, int number, bool refresh = false)
    {
        int score = GetScoreAchiment(typeAchi) + number;
        DataSyncUtils.SetInt("Score" + typeAchi, score);
        if (refresh == true && intance != null)
        {
            intance.OnUpdateAchievement(typeAchi);
        }
    }

    /// <summary>
    /// Adds to the first tier counter that is still below its threshold from the database row.
    /// Example: level1 = 10, level2 = 50, ScoreLevel1 = 10 and ScoreLevel2 = 3 add to tier 2. Once
    /// tiers 1 and 2 are full, tier 3 takes every addition without limit. Each call queries the
    /// database.
    /// </summary>
    public static void AddScoreAchievement(AchievementType typeAchi, int number, bool refresh = false)
    {
        AchievementItem item = AchievementController.Instance.OnGetDataItemAchievement(typeAchi);
        int scoreLevelOne = GetScoreAchiment(typeAchi, 1);
        int scoreLevelTwo = GetScoreAchiment(typeAchi, 2);
        int scoreLevelThree = GetScoreAchiment(typeAchi, 3);
        if (scoreLevelOne < item.level1)
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 1);
        }
        else if (scoreLevelTwo < item.level2)
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 2);
        }
        else
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 3);
        }
        if (refresh == true && intance != null)
        {
            intance.OnUpdateAchievement(typeAchi);
        }
    }
    /// <summary>
    /// Uses the same tier choice as AddScoreAchievement. It overwrites that tier's counter with
    /// number and records the tier under "RESET_SCORE_ACHIEVEMENT"+type.
    /// </summary>
    public static void OnResetScoreAchievement(AchievementType typeAchi, int number, bool refresh = false)
    {
        AchievementItem item = AchievementController.Instance.OnGetDataItemAchievement(typeAchi);
        int scoreLevelOne = GetScoreAchiment(typeAchi, 1);
        int scoreLevelTwo = GetScoreAchiment(typeAchi, 2);
        int scoreLevelThree = GetScoreAchiment(typeAchi, 3);
        if (scoreLevelOne < item.level1)
        {
            SetScoreAchiment(typeAchi, number, 1);
            DataSyncUtils.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 1);
        }
        else if (scoreLevelTwo < item.level2)
        {
            SetScoreAchiment(typeAchi, number, 2);
            DataSyncUtils.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 2);
        }
        else
        {
            SetScoreAchiment(typeAchi, number, 3);
            DataSyncUtils.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 3);
        }
        if (refresh == true && intance != null)
        {
            intance.OnUpdateAchievement(typeAchi);
        }
    }
    /// <summary>
    /// Tier counters go straight to PlayerPrefs, unlike the total, which goes through
    /// DataSyncUtils.
    /// </summary>
    public static void OnAddScoreAchievementByLevel(AchievementType typeAchi, int number, int level)
    {
        int score = GetScoreAchiment(typeAchi, level) + number;
        PlayerPrefs.SetInt("ScoreLevel" + level + typeAchi, score);
    }
    /// <summary>
    /// Level 0 reads the total key and levels 1 to 3 read the tier keys. Example: Type11 at level 2
    /// reads "ScoreLevel2Type11". A missing key gives 0.
    /// </summary>
    public static int GetScoreAchiment(AchievementType typeAchi, int level = 0)
    {
        if (level == 0)
        {
            return PlayerPrefsX.GetInt("Score" + typeAchi, 0);
        }
        return PlayerPrefsX.GetInt("ScoreLevel" + level + typeAchi, 0);
    }
    /// <summary>
    /// Mirrors GetScoreAchiment's keys: level 0 writes the total through DataSyncUtils, and any
    /// other level writes a tier counter through PlayerPrefs.
    /// </summary>
    public static void SetScoreAchiment(AchievementType typeAchi, int numScore, int level = 0, bool refresh = false)
    {
        if (level == 0)
        {
            DataSyncUtils.SetInt("Score" + typeAchi, numScore);
        }
        else
        {
            PlayerPrefs.SetInt("ScoreLevel" + level + typeAchi, numScore);
        }
        if (refresh == true && intance != null)
        {
            intance.OnUpdateAchievement(typeAchi);
        }
    }

    /// <summary>
    /// Reads the same "LevelDone" key that OnCheckLevelDoneAchievement and
    /// AchievementController.OnGetLevelDone read through PlayerPrefs.
    /// </summary>
    public static int GetLevelDoneAchiment(AchievementType typeAchi, int level = 0)
    {
        return PlayerPrefsX.GetInt("LevelDone" + typeAchi, 0);
    }

    public static void SetLevelDoneAchiment(AchievementType typeAchi, int levelDone)
    {
        DataSyncUtils.SetInt("LevelDone" + typeAchi, levelDone);
    }

    public static int OnCheckLevelDoneAchievement(AchievementType type)
    {
        return PlayerPrefs.GetInt("LevelDone" + type, 0);
    }

    /// <summary>
    /// Rebuilds every item's texts from the localization tables and pairs listAchievementItem[i]
    /// with listAchi[i] by index. The type's content template is formatted once per tier, with {0}
    /// as that tier's goal and {1} as its threshold.
    /// </summary>
    public void TranslateAllName()
    {
        LocalizationText.GetLanguage();
        txtAchievement.text = LocalizationText.GetText("737");
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            AchievementItem item = listAchievementItem[i];
            string content = LocalizationText.GetText("AchiContent" + item.archivnetType);
            item.content[0] = string.Format(content, listAchi[i].goal1, listAchi[i].level1);
            item.content[1] = string.Format(content, listAchi[i].goal2, listAchi[i].level2);
            item.content[2] = string.Format(content, listAchi[i].goal3, listAchi[i].level3);
            // levelDone 0 to 2 shows the matching tier's text, and 3 keeps the third tier's text.
            // Any other value leaves the previous text in place.
            if (item.levelDone == 0)
            {
                item.txtContent.text = item.content[0];
            }

            if (item.levelDone == 1)
            {
                item.txtContent.text = item.content[1];
            }

            if (item.levelDone == 2)
            {
                item.txtContent.text = item.content[2];
            }

            if (item.levelDone == 3)
            {
                item.txtContent.text = item.content[2];
            }

            item.name = LocalizationText.GetText("AchiName" + item.archivnetType);
            item.txtName.text = item.name;

            item.txtRewardUI.text = LocalizationText.GetText("ui_160");
            item.txtComplete.text = LocalizationText.GetText("ui_161");

            item.OnSetClaimButton();
        }
    }

    /// <summary>
    /// Adds up LevelUp values over a fixed range of stage ids for each restaurant. Each case ends
    /// where the next begins, and the ranges are not the ones CountAllStarsRestaurant
    /// uses. Any other id returns 0.
    /// </summary>
    public static int TotalStar(int idRestaurant)
    {
        // Example: id 2 adds LevelUp16 through LevelUp40, which is 25 stages. Values are read
        // through PlayerPrefsX.
        int totalStar = 0;
        switch (idRestaurant)
        {
            case 1:
                for (int i = 1; i < 16; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 2:
                for (int i = 16; i < 41; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 3:
                for (int i = 41; i < 71; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 4:
                for (int i = 71; i < 101; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 5:
                for (int i = 101; i < 131; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 6:
                for (int i = 131; i < 161; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 7:
                for (int i = 161; i < 191; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            case 8:
                for (int i = 191; i < 221; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
            // Covers LevelUp221 to LevelUp249, so LevelUp250 is left out here.
            case 9:
                for (int i = 221; i < 250; i += 1)
                {
                    totalStar += (PlayerPrefsX.GetInt("LevelUp" + i, 0));
                }
                break;
        }
        return totalStar;
    }
    /// <summary>
    /// Returns 1 only when every key listed for the restaurant holds at least 3. It returns 0 at
    /// the first key below 3. Ids other than 1 to 4, and empty key lists, return 1.
    /// </summary>
    public int UpgradeComplete(int idRestaurant)
    {
        switch (idRestaurant)
        {
            case 1:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop1.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop1[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop2.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop2[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop3.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop3[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop4.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop4[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
        }
        return 1;
    }

    public static void AchievementReachXStageTimes(int stage)
    {
        AchievementReachXStageBuffet(stage, AchievementType.Type51);
    }
    /// <summary>
    /// Looks up the type's slot in listAchi and does nothing if no slot has that type. Otherwise it
    /// adds 1 to the total when the stage equals any of the three goals. Example: with goals 5, 10
    /// and 20, stage 10 adds 1 and stage 11 adds nothing. The log line always prints the Type51
    /// total.
    /// </summary>
    public static void AchievementReachXStageBuffet(int stage, AchievementType achievementType)
    {
        var achiExact = Utils.ArrayFind<AchievementObj>(AchievementControl.listAchi, delegate (AchievementObj item)
        {
            return item.archivnetType == achievementType;
        });
        if (achiExact == null)
            return;
        if (stage == achiExact.goal1 || stage == achiExact.goal2 || stage == achiExact.goal3)
        {
            AddScoreAchiment(achievementType, 1);
            Debug.LogError("add score reach stage 4 : " + GetScoreAchiment(AchievementType.Type51));
        }
    }
    /// <summary>
    /// The serve helpers count toward normal-mode types, or toward endless-mode types plus a daily
    /// goal. None of them pass refresh, so an open popup's items are not updated by these calls.
    /// </summary>
    public static void AchievementServeBurgers()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type22, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type53, 1);
            DailyTaskControl.DailyGoalServeBurgers();
        }
    }
    public static void AchievementServeCakes()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type24, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type54, 1);
            DailyTaskControl.DailyGoalServeCakes();
        }
    }
    /// <summary>
    /// Quesadillas count only in endless mode, and Lobster below likewise. Taco, Fish and Floats
    /// count only in normal mode.
    /// </summary>
    public static void AchievementServeQuesadillas()
    {
        if (GameSetting.isEndlessLv == true)
        {
            AddScoreAchiment(AchievementType.Type56, 1);
            DailyTaskControl.DailyGoalServeQuesadillas();
        }
    }
    public static void AchievementServeRolls()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type26, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type55, 1);
            DailyTaskControl.DailyGoalServeRolls();
        }
    }
    public static void AchievementServeTaco()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type28, 1);
        }
    }
    public static void AchievementServeDonut()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type30, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type57, 1);
            DailyTaskControl.DailyGoalServeDonuts();
        }
    }
    public static void AchievementServeSandwich()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type32, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type58, 1);
            DailyTaskControl.DailyGoalServeSandWiches();
        }
    }
    public static void AchievementServeFish()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type36, 1);
        }
    }
    public static void AchievementServeLobster()
    {
        if (GameSetting.isEndlessLv == true)
        {
            AddScoreAchiment(AchievementType.Type60, 1);
        }
    }
    public static void AchievementServePizza()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type34, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type59, 1);
            DailyTaskControl.DailyGoalServePizza();
        }
    }
    public static void AchievementServeSudaes()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type39, 1);
        }
        else
        {
            AddScoreAchiment(AchievementType.Type61, 1);
            DailyTaskControl.DailyGoalServeSundaes();
        }
    }
    public static void AchievementServeFloats()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type40, 1);
        }
    }
    /// <summary>
    /// Counts in both modes and also adds to the DailyType.Type21 task.
    /// </summary>
    public static void AchievementDecorate()
    {
        AddScoreAchiment(AchievementType.Type17, 1);
        DailyTaskControl.OnAddScore(DailyType.Type21, 1, false);
    }
    // add topping
    public static void AchievementAddTopping()
    {
        if (GameSetting.isEndlessLv == false)
        {
            AddScoreAchiment(AchievementType.Type7, 1);
        }
    }
    public static void AchievementAndDailyGoalTopping()
    {
        AchievementAddTopping();
        DailyTaskControl.OnAddScoreAddTopping();
    }
    /// <summary>
    /// Type41 to Type49 map to restaurants 1 to 9. The total score becomes the number of that
    /// restaurant's stages whose LevelUp is at least levelDone, and it is copied into scoreCurrent.
    /// Nothing is refreshed, and other types are left unchanged.
    /// </summary>
    public static void OnCheckAndResetAchievementTier(AchievementItem achievementItem, int levelDone)
    {
        int number = 0;
        switch (achievementItem.archivnetType)
        {
            case AchievementType.Type41:
                number = OnCountLevelTier(1, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type42:
                number = OnCountLevelTier(2, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type43:
                number = OnCountLevelTier(3, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type44:
                number = OnCountLevelTier(4, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type45:
                number = OnCountLevelTier(5, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type46:
                number = OnCountLevelTier(6, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type47:
                number = OnCountLevelTier(7, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type48:
                number = OnCountLevelTier(8, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
            case AchievementType.Type49:
                number = OnCountLevelTier(9, levelDone);
                SetScoreAchiment(achievementItem.archivnetType, number, 0, false);
                achievementItem.scoreCurrent = number;
                break;
        }
    }

    /// <summary>
    /// Reads through PlayerPrefs directly. Its id-to-range mapping matches OnCountLevelTier, so the
    /// two must change together. Example: id 3 sums LevelUp131 to LevelUp160, and id 4 sums
    /// LevelUp41 to LevelUp70.
    /// </summary>
    public static int CountAllStarsRestaurant(int restaurantId)
    {
        int count = 0;
        switch (restaurantId)
        {
            case 1:
                for (int i = 1; i < 16; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 2:
                for (int i = 16; i < 41; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 3:
                for (int i = 131; i < 161; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 4:
                for (int i = 41; i < 71; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 5:
                for (int i = 71; i < 101; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 6:
                for (int i = 101; i < 131; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 7:
                for (int i = 161; i < 191; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
            case 8:
                for (int i = 191; i < 221; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;

            // The upper bound is inclusive, so this case adds 30 stages, from 221 to 250.
            case 9:
                for (int i = 221; i <= 250; i += 1)
                {
                    int tier = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    count = count + tier;
                }
                break;
        }
        return count;
    }

    /// <summary>
    /// Counts the restaurant's stages whose LevelUp value is at least tier. Example: values 3, 1
    /// and 0 with tier 1 give 2. Tier 0 counts every stage in the range, including unset ones,
    /// because missing keys read as 0.
    /// </summary>
    public static int OnCountLevelTier(int idRestaurant, int tier)
    {
        int count = 0;
        switch (idRestaurant)
        {
            case 1:
                for (int i = 1; i < 16; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 2:
                for (int i = 16; i < 41; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 3:
                for (int i = 131; i < 161; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 4:
                for (int i = 41; i < 71; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 5:
                for (int i = 71; i < 101; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 6:
                for (int i = 101; i < 131; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 7:
                for (int i = 161; i < 191; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
            case 8:
                for (int i = 191; i < 221; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;

            case 9:
                for (int i = 221; i <= 250; i += 1)
                {
                    int level = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (level >= tier)
                        count++;
                }
                break;
        }
        return count;
    }
    /// <summary>
    /// Only the first item with the type is upgraded. FixScrollView then re-sorts and retranslates
    /// every item.
    /// </summary>
    public void OnUpdateAchievement(AchievementType type)
    {
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].archivnetType == type)
            {
                listAchievementItem[i].UpgradeStateItem();
                break;
            }
        }
        FixScrollView();
    }
    /// <summary>
    /// The next FixScrollView keeps this item on top only if it is claimable; otherwise pass one
    /// sends it to the end.
    /// </summary>
    public void OnSetChildOrder(AchievementType achievementType)
    {
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].archivnetType == achievementType)
            {
                listAchievementItem[i].gameObject.transform.SetAsFirstSibling();
                break;
            }
        }
    }
}
