/*
 * A three-tier achievement row in the achievements list. ArchivmentCreat builds a row from an
 * AchievementObj and places it in the grid. Start draws the row for the tier held in levelDone:
 * progress bar, or claim button once the score reaches that tier's threshold. Start runs again on
 * re-enable, after each claim (through Refesh) and from UpgradeStateItem. ClickBtnClaim moves to
 * the next tier, saves it under "LevelDone"+type, grants gems and logs them, and shows a floating
 * gem; isClaim blocks repeat clicks until the one-second refresh. Type11 and Type19 rows also poll
 * every three seconds for a daily score reset.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    /// <summary>
    /// Chooses which score store is read and which PlayerPrefs keys are used, since every key below
    /// is built from this value's name.
    /// </summary>
    public AchievementType archivnetType;
    public string name;
    /// <summary>
    /// Holds one description per tier, indexed by levelDone; index 2 is reused once all tiers are
    /// done.
    /// </summary>
    public string[] content;
    public int level1;
    public int level2;
    public int level3;
    public int goal1;
    public int goal2;
    public int goal3;
    public int reward1;
    public int reward2;
    public int reward3;

    public int scoreCurrent;
    public int scoreCurrent1;
    public int scoreCurrent2;
    public int scoreCurrent3;
    /// <summary>
    /// Number of tiers already claimed, 0 to 3; Start shows tier levelDone+1, or the finished state
    /// at 3.
    /// </summary>
    public int levelDone;

    public Text txtName;
    public Text txtContent;
    public Text txtReward;
    public Text txtRewardUI;

    public Image process;
    public Text txtProcess;
    public Text txtComplete;
    public GameObject barProcess;

    public GameObject[] star;

    public Button btnClaim;
    public bool isClaimActive;
    public bool isComplete;

    bool isStart;
    [SerializeField] private Text txtClaim;




    /// <summary>
    /// Threshold of the highest tier the current score reaches; it is part of the alert key, so
    /// each tier alerts once.
    /// </summary>
    public int levelComplete;
    [SerializeField] private GameObject gemIcon;
    /// <summary>
    /// Gem amount of the tier just claimed, handed to the floating gem icon.
    /// </summary>
    private int rewardClaim;

    /// <summary>
    /// Unity calls OnEnable before the first Start, so isStart skips it then; later re-enables
    /// redraw the row with fresh values.
    /// </summary>
    private void OnEnable()
    {
        if (isStart)
        {
            Start();
        }
    }

    void Start()
    {
        LocalizationText.GetLanguage();
        txtName.text = name;

        // Only these six types re-read their score here; other types keep the scoreCurrent copied
        // in when the row was created.
        if (archivnetType == AchievementType.Type20)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type20, 0);
        }
        if (archivnetType == AchievementType.Type37)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type37, 0);
        }
        if (archivnetType == AchievementType.Type11)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11, 0);
        }
        if (archivnetType == AchievementType.Type10)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type10, 0);
        }
        if (archivnetType == AchievementType.Type19)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19, 0);
        }
        if (archivnetType == AchievementType.Type14)
        {
            scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type14, 0);
        }

        txtName.text = name;

        txtRewardUI.text = LocalizationText.GetText("ui_160");


        // Each tier branch follows the same pattern. Example: scoreCurrent 3 and level1 10 give
        // "3/10" and fill 0.3. The float cast avoids integer division, which would give 0. Once
        // the score reaches the threshold, the claim button replaces the bar.
        if (levelDone == 0)
        {
            txtReward.text = "x" + reward1;
            txtProcess.text = scoreCurrent + "/" + level1;
            process.fillAmount = scoreCurrent / (float)level1;
            txtContent.text = content[0];
            if (scoreCurrent < level1)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);

            }
        }
        else if (levelDone == 1)
        {
            txtReward.text = "x" + reward2;
            txtProcess.text = scoreCurrent + "/" + level2;
            process.fillAmount = scoreCurrent / (float)level2;
            txtContent.text = content[1];
            star[0].SetActive(true);
            if (scoreCurrent < level2)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }
        }
        else if (levelDone == 2)
        {
            txtReward.text = "x" + reward3;
            txtProcess.text = scoreCurrent + "/" + level3;
            process.fillAmount = scoreCurrent / (float)level3;
            txtContent.text = content[2];
            star[0].SetActive(true);
            star[1].SetActive(true);
            if (scoreCurrent < level3)
            {
                btnClaim.gameObject.SetActive(false);
                barProcess.SetActive(true);
            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                barProcess.SetActive(false);
            }
        }
        else if (levelDone == 3)
        {
            btnClaim.gameObject.SetActive(false);
            LocalizationText.GetLanguage();
            txtProcess.text = LocalizationText.GetText("909");
            process.fillAmount = 1;
            txtContent.text = content[2];
            star[0].SetActive(true);
            star[1].SetActive(true);
            star[2].SetActive(true);
            isComplete = true;
            barProcess.SetActive(false);
            txtReward.transform.parent.gameObject.SetActive(false);
            txtComplete.gameObject.SetActive(true);

        }

        // The button is visible only when the current tier's threshold was reached, so this block
        // marks the row as claimable.
        if (btnClaim.gameObject.active)
        {
            isClaimActive = true;
            // Checked from the top tier down so the highest reached threshold wins. Example:
            // levels 5/10/20 and score 12 give levelComplete 10.
            if (scoreCurrent >= level3)
            {
                levelComplete = level3;
            }
            else if (scoreCurrent >= level2)
            {
                levelComplete = level2;
            }
            else if (scoreCurrent >= level1)
            {
                levelComplete = level1;
            }

            // The row joins the alert list only if no PlayerPrefs flag exists for this type and
            // threshold, so a given tier alerts once.
            if (!PlayerPrefs.HasKey("AchievementAlert" + archivnetType.ToString() + levelComplete))
            {
                LoadData.instance.listAchievementAlert.Add(this);
            }
        }
        else
        {
            isClaimActive = false;
        }
        isStart = true;
       
        // Every three seconds, starting at once, OnCheckAndResetAchievement checks whether a day
        // has passed.
        if(archivnetType == AchievementType.Type11 || archivnetType == AchievementType.Type19)
        {
            InvokeRepeating("OnCheckAndResetAchievement", 0, 3.0f);
        }
    }
    /// <summary>
    /// Instantiates the achievement prefab and copies every tier value from the data object. The
    /// source content array must hold at least three entries. The row is parented to the
    /// achievement grid. SetParent keeps the world transform, so the local scale is reset to one.
    /// </summary>
    public static AchievementItem ArchivmentCreat(AchievementObj archivmentObj)
    {
        GameObject go = GameObject.Instantiate(
          AchievementData.intance.prefabItemAchievement,
          Vector3.one,
          Quaternion.identity);
        AchievementItem archivment = go.GetComponent<AchievementItem>();

        archivment.archivnetType = archivmentObj.archivnetType;
        archivment.name = archivmentObj.name;
        archivment.content = new string[3] { archivmentObj.content[0], archivmentObj.content[1], archivmentObj.content[2] };
        archivment.level1 = archivmentObj.level1;
        archivment.level2 = archivmentObj.level2;
        archivment.level3 = archivmentObj.level3;
        archivment.reward1 = archivmentObj.reward1;
        archivment.reward2 = archivmentObj.reward2;
        archivment.reward3 = archivmentObj.reward3;
        archivment.goal1 = archivmentObj.goal1;
        archivment.goal2 = archivmentObj.goal2;
        archivment.goal3 = archivmentObj.goal3;
        archivment.scoreCurrent = archivmentObj.scoreCurrent;
        archivment.scoreCurrent1 = archivmentObj.scoreCurrent1;
        archivment.scoreCurrent2 = archivmentObj.scoreCurrent2;
        archivment.scoreCurrent3 = archivmentObj.scoreCurrent3;
        archivment.levelDone = archivmentObj.levelDone;

        go.transform.SetParent(AchievementControl.intance.gridView.transform);
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        return archivment;
    }

    /// <summary>
    /// The isClaim guard stops a second click from claiming another tier before Refesh clears it
    /// one second later.
    /// </summary>
    public void ClickBtnClaim()
    {
        if (isClaim)
            return;
        LocalizationText.GetLanguage();
        isClaim = true;
        if (levelDone == 0)
        {
            levelDone = 1;
            // The new tier is persisted first, then the gems are added and logged to the change
            // log, Firebase and Unity analytics.
            DataSyncUtils.SetInt("LevelDone" + archivnetType, 1);
            GameConstan.AddGem(reward1);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.ACHIEVEMENT,reward1, archivnetType.ToString(), string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.ACHIEVEMENT, archivnetType.ToString(), null, reward1);
           
            UnityAnalyticsManager.Whisk_earning_achievement(reward1);
            UnityAnalyticsManager.Whisk_earning(reward1);

            rewardClaim = reward1;
            // Passes the tier after the new levelDone (2 after the first claim, 3 after the
            // second).
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone + 1);
        }
        else if (levelDone == 1)
        {
            levelDone = 2;
            DataSyncUtils.SetInt("LevelDone" + archivnetType, 2);
            GameConstan.AddGem(reward2);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.ACHIEVEMENT, reward2, archivnetType.ToString(), string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.ACHIEVEMENT, archivnetType.ToString(), null, reward2);
           
            UnityAnalyticsManager.Whisk_earning_achievement(reward2);
            UnityAnalyticsManager.Whisk_earning(reward2);

            rewardClaim = reward2;
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone + 1);
        }
        else if (levelDone == 2)
        {
            levelDone = 3;
            DataSyncUtils.SetInt("LevelDone" + archivnetType, 3);
            GameConstan.AddGem(reward3);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.ACHIEVEMENT, reward3, archivnetType.ToString(), string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.ACHIEVEMENT, archivnetType.ToString(), null, reward3);
            UnityAnalyticsManager.Whisk_earning_achievement(reward3);
            UnityAnalyticsManager.Whisk_earning(reward3);

            rewardClaim = reward3;
            // After the final claim the new levelDone of 3 is passed, not 4.
            AchievementControl.OnCheckAndResetAchievementTier(this, levelDone);
        }

        SoundManager.instance.SoundButtonClick();



        // The gem icon is placed where the reward label sits and shows the claimed amount; the
        // label is hidden until Refesh.
        GameObject go = GameObject.Instantiate(
            gemIcon,
            Vector3.one,
            Quaternion.identity);
        go.GetComponent<RewardGemAchi>().numReward = rewardClaim;
        go.transform.SetParent(transform);
        go.transform.localPosition = txtReward.transform.localPosition;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        txtReward.gameObject.SetActive(false);
        // A Type11 claim made while the DEDICATION_ACHIEVEMENT flag exists sets its score to zero
        // and deletes the flag, so this happens once.
        if (PlayerPrefs.HasKey("DEDICATION_ACHIEVEMENT") && archivnetType == AchievementType.Type11)
        {
            AchievementControl.SetScoreAchiment(AchievementType.Type11, 0, 0, false);
            DataSyncUtils.DeleteKey("DEDICATION_ACHIEVEMENT");
        }
        // For Type10 and Type19, a stored reset level above zero says which stored score to read.
        // That score is written back through SetScoreAchiment, and the marker is deleted.
        if (archivnetType == AchievementType.Type10 || archivnetType == AchievementType.Type19)
        {
            int CurrentLevel = PlayerPrefs.GetInt("RESET_SCORE_ACHIEVEMENT" + archivnetType, 0);
            if (CurrentLevel > 0)
            {
                var curScore = AchievementControl.GetScoreAchiment(archivnetType, CurrentLevel);
                AchievementControl.SetScoreAchiment(archivnetType, curScore, 0, false);
                DataSyncUtils.DeleteKey("RESET_SCORE_ACHIEVEMENT" + archivnetType);
            }
        }
        // The one-second delay lets the gem icon play before the row redraws for the next tier.
        DOVirtual.DelayedCall(1, () =>
        {
            Refesh();
        });

        AchievementControl.intance.UpdateNumberClaim();
    }
    /// <summary>
    /// Shows the reward label again and reruns Start to draw the new tier. It then updates the
    /// claim count and allows clicks again.
    /// </summary>
    void Refesh()
    {
        txtReward.gameObject.SetActive(true);
        Start();
        AchievementControl.intance.UpdateNumberClaim();

        isClaim = false;

    }

    /// <summary>
    /// Calls scheduled by InvokeRepeating. CancelInvoke stops every pending invoke on this
    /// component once the achievement is complete.
    /// </summary>
    void OnCheckAndResetAchievement()
    {
        if (isComplete)
        {
            CancelInvoke();
            return;
        }
        // Type11 resets when the time from TimeUtils.OnGetTimeAchievement lies in a past day.
        if (archivnetType == AchievementType.Type11 && TimeUtils.IsPastDay(TimeUtils.OnGetTimeAchievement()))
        {
            OnResetAchievement();
        }
        else if (archivnetType == AchievementType.Type19)
        {
            if (PlayerPrefs.HasKey("time_complete_all_happiness_task"))
            {
                // DateTime.Parse throws a FormatException if the stored string is not a valid
                // date.
                DateTime lastSavedTime = DateTime.Parse(PlayerPrefs.GetString("time_complete_all_happiness_task"));
               
                if (TimeUtils.IsPastDay(lastSavedTime))
                {
                    OnResetAchievementHappiness();
                }
            }
        }
    }

    /// <summary>
    /// Sets the Type11 score to zero, except while the score has reached a tier whose reward is
    /// still unclaimed. The claimed tier count comes from PlayerPrefs. Example: level1 3, score 4,
    /// stored LevelDone 0 returns early, so the player can still claim. After a reset the row
    /// redraws and the TIME_ACHIEVEMENT key is deleted.
    /// </summary>
    public void OnResetAchievement()
    {
        scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type11, 0);
        if (scoreCurrent >= level3 && OnGetLevelDone() < 3)
        {
            return;
        }
        if (scoreCurrent >= level2 && OnGetLevelDone() < 2)
        {
            return;
        }
        if (scoreCurrent >= level1 && OnGetLevelDone() < 1)
        {
            return;
        }
        AchievementControl.SetScoreAchiment(AchievementType.Type11, 0, 0, false);
        UpgradeStateItem();
        DataSyncUtils.DeleteKey("TIME_ACHIEVEMENT");
    }
    /// <summary>
    /// When the Type19 score is positive, the reset goes to AchievementController unless the
    /// completed_all_happiness_tasks flag is set. If the flag is set, it is only deleted, so the
    /// reset runs on a later check.
    /// </summary>
    void OnResetAchievementHappiness()
    {
        scoreCurrent = AchievementControl.GetScoreAchiment(AchievementType.Type19, 0);
        if (scoreCurrent > 0)
        {
            if (!PlayerPrefs.HasKey("completed_all_happiness_tasks"))
            {
                AchievementController.Instance.OnCheckAndResetAchievement(AchievementType.Type19);
            }else
                DataSyncUtils.DeleteKey("completed_all_happiness_tasks");
        }
    }

    /// <summary>
    /// Reads the persisted tier count rather than the levelDone field.
    /// </summary>
    public int OnGetLevelDone()
    {
        return PlayerPrefs.GetInt("LevelDone" + archivnetType, 0);
    }
    public void UpgradeStateItem()
    {
        this.Start();
    }

    /// <summary>
    /// Relabels the claim button and, on a finished row, the progress text with the current
    /// language's strings.
    /// </summary>
    public void OnSetClaimButton()
    {
        txtClaim.text = LocalizationText.GetText("789");
        if (levelDone == 3)
        {
            txtProcess.text = LocalizationText.GetText("909");
        }
    }
    /// <summary>
    /// Set by ClickBtnClaim and cleared by Refesh.
    /// </summary>
    bool isClaim;
}
/// <summary>
/// Plain data for one achievement, passed to ArchivmentCreat. The constructor stores the given
/// content array itself and leaves scoreCurrent1 to scoreCurrent3 at zero.
/// </summary>
public class AchievementObj
{
    public AchievementType archivnetType;
    public string name;
    public string nameOriginal;
    public string[] content = new string[3];
    public int level1;
    public int level2;
    public int level3;
    public int reward1;
    public int reward2;
    public int reward3;
    public int goal1;
    public int goal2;
    public int goal3;
    public int scoreCurrent;
    public int scoreCurrent1;
    public int scoreCurrent2;
    public int scoreCurrent3;
    public int levelDone;
    public AchievementObj(AchievementType archivnetTypeObj,
          string nameObj,
          string[] contentObj,
          int level1Obj, int level2Obj, int level3Obj,
          int reward1Obj, int reward2Obj, int reward3Obj,
          int scoreCurrentObj, int levelDoneObj, int goal1, int goal2, int goal3,string nameOriginal
        )
    {
        this.archivnetType = archivnetTypeObj;
        this.name = nameObj;
        this.content = contentObj;
        this.level1 = level1Obj;
        this.level2 = level2Obj;
        this.level3 = level3Obj;
        this.reward1 = reward1Obj;
        this.reward2 = reward2Obj;
        this.reward3 = reward3Obj;
        this.scoreCurrent = scoreCurrentObj;
        this.levelDone = levelDoneObj;
        this.goal1 = goal1;
        this.goal2 = goal2;
        this.goal3 = goal3;
        this.nameOriginal = nameOriginal;

    }
    public AchievementObj()
    {

    }
}
