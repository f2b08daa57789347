/*
 * Builds and drives one row of the daily-goal list. DailyObject holds a task's data, either set
 * field by field or built from a table row whose reward tier becomes coin and whisk counts.
 * DailyCreat copies that data into a DailyItem cloned under the grid of DailyTaskControl. Start
 * then reads progress, shows the progress bar, the claim button or the completed state, and queues
 * a goal alert. ClickBtnClaim grants the reward, stores the done state in synced prefs, checks
 * whether all three of the day's tasks are done, and reruns Start one second later.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;


public class DailyObject
{
    public DailyType dailyType;
    public string name;
    public string content;
    public int level1;
    public int level2;
    public Image iconReward;
    public int reward1;
    public int reward2;
    public int reward3;
    public int scoreCurrent;
    public int levelDone;
    /// <summary>
    /// Set only by the table-row constructor. DailyCreat hands it to DailyItem.excludeId.
    /// </summary>
    public int[] excludeID;

    public int unlockAt;
    public int IsEndLess;
    public ModelReward reward = new ModelReward();

    /// <summary>
    /// Sets every field except iconReward and excludeID, so excludeID stays null for objects built
    /// here.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, string nameObj, string contentObj, int level1Obj, int reward1Obj, int reward2Obj, int reward3Obj, int scoreCurrentObj, int levelDoneObj, int level2, int unlockAt, int IsEndLess, ModelReward reward)
    {
        dailyType = dailyTypeObj;
        name = nameObj;
        content = contentObj;
        level1 = level1Obj;
        this.level2 = level2;
        reward1 = reward1Obj;
        reward2 = reward2Obj;
        reward3 = reward3Obj;
        scoreCurrent = scoreCurrentObj;
        levelDone = levelDoneObj;
        this.unlockAt = unlockAt;
        this.IsEndLess = IsEndLess;
        this.reward = reward;

    }
    /// <summary>
    /// Leaves reward as a fresh ModelReward and excludeID as null.
    /// </summary>
    public DailyObject()
    {

    }
    /// <summary>
    /// A task of the daily list: unlock level, reward tier, goal (shown as {0} and used as the target) and the
    /// task ids that may not be drawn beside it. The columns in between are kept by the list but read by nothing.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, int unlockAt, int maxLevel, DailyReward dailyReward, int order, int goal, int column6, int column7, params int[] excludeID)
    {
        dailyType = dailyTypeObj;
        this.unlockAt = unlockAt;
        // The goal goes into both level fields, and Start uses level2 as the target.
        level1 = goal;
        level2 = goal;
        reward = new ModelReward();
        // Maps the reward tier to coins: Coin500Diamond1 gives 500, Coin800Diamond1 gives 800, and
        // every other tier gives 1000. Whisk is 2 only for Coin1000Diamond2 and 1 otherwise. For
        // example, Coin800Diamond1 gives 800 coins and 1 whisk.
        reward.coin = dailyReward == DailyReward.Coin500Diamond1 ? 500 : dailyReward == DailyReward.Coin800Diamond1 ? 800 : 1000;
        reward.whisk = dailyReward == DailyReward.Coin1000Diamond2 ? 2 : 1;
        this.excludeID = excludeID;
    }
    /// <summary>
    /// Unpacks the tuple into the params overload, so objects built here always carry exactly three
    /// excluded ids.
    /// </summary>
    public DailyObject(DailyType dailyTypeObj, int unlockAt, int maxLevel, DailyReward dailyReward, int order, int goal, int column6, int column7, (int, int, int) excludeID)
        : this(dailyTypeObj, unlockAt, maxLevel, dailyReward, order, goal, column6, column7, excludeID.Item1, excludeID.Item2, excludeID.Item3)
    {
    }

}
public class DailyItem : MonoBehaviour {

    public DailyType dailyType;
    public string name;
    public string content;
    public int level1;
    public int level2;
    public int level3;
    public int reward1;
    public int checkType;
    public int gift1;
    public int gift2;
    public int gift3;
    public int scoreCurrent;
    public int levelDone;
    public int unlockAt;
    public int IsEndLess;
    public bool isClaimActive;
    public bool isComplete;
    /// <summary>
    /// Becomes true at the end of the first Start. Before that, OnEnable skips its rerun, so the
    /// first activation does not run Start twice.
    /// </summary>
    bool isStart;
    private int rewardClaim;
    public ModelReward reward;
    public GameObject[] star;
    public GameObject bgStar;
    public GameObject bgProgress;
    public Text txtName, txtReward, txtRewardUI, txtProcess, txtComlete;
    public Text watting;
    public Text txtClaim;
    public Image iconReward, process, imgBoost;
    public Sprite[] imgTypeReward;
    public Sprite bgOn, bgOff;
    public int[] excludeId;
    /// <summary>
    /// Blocks repeat clicks from the first claim until Refesh clears it about one second later.
    /// </summary>
    bool isClaim;
    public Button btnClaim;
    [SerializeField] RectTransform rewardWhisk, rewardCoin, rewardBoost, rewardTickets, rewardParent;
    [SerializeField] Text txtWhisk, txtCoin, txtBoost, txtTickets;
    [SerializeField] GameObject gemIcon;
    private void OnEnable()
    {
        if (isStart)
        {
            Start();
        }
    }
    void Start() {
		LocalizationText.GetLanguage();
		if (dailyType == DailyType.Type7)
		{
			// For Type7 and Type8, the score comes from DailyTaskControl instead of the value
			// copied in by DailyCreat.
			scoreCurrent = DailyTaskControl.GetScoreDaily(DailyType.Type7);
		}
		if (dailyType == DailyType.Type8)
		{
			scoreCurrent = DailyTaskControl.GetScoreDaily(DailyType.Type8);
		}
		OnInitData();
		txtName.text = name;
		txtRewardUI.text = LocalizationText.GetText("ui_160");
		// A levelDone of 0 means in progress and 3 means claimed. Any other value leaves this
		// block's UI as it was.
		if (levelDone == 0)
		{
			txtProcess.text = scoreCurrent + "/" + level2;
			// For example, a score of 3 with level2 = 5 shows "3/5" and fills the bar to 0.6.
			process.fillAmount = scoreCurrent / (float) level2;
			// The claim button appears only once the score reaches the goal, and the progress bar
			// is hidden at that point.
			if (scoreCurrent < level2)
			{
				btnClaim.gameObject.SetActive(false);
			}
			else
			{
				btnClaim.gameObject.SetActive(true);
				bgProgress.SetActive(false);
			}
		}
		else if (levelDone == 3)
		{
			btnClaim.gameObject.SetActive(false);
			process.fillAmount = 1;
			isComplete = true;
			txtComlete.text = LocalizationText.GetText("ui_165");
			txtComlete.gameObject.SetActive(true);
			bgProgress.SetActive(false);
			rewardParent.gameObject.SetActive(false);
			txtRewardUI.gameObject.SetActive(false);
		}

		// The button's visibility decides isClaimActive. The row joins the alert list only if no
		// "DailyGoalAlert" pref exists for its type. The Contains check keeps reruns of Start from
		// adding it twice.
		if (btnClaim.gameObject.active)
		{
			isClaimActive = true;
			if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyType) && !LoadData.instance.listDailyGoalAlert.Contains(this))   
			{
				LoadData.instance.listDailyGoalAlert.Add(this);
			}	
		}
		else
		{
			isClaimActive = false; 
		}
		
		isStart = true;
        DailyTaskControl.intance.FixScrollView();
    }

    /// <summary>
    /// Shows each reward kind only when its amount is positive. The boost icon comes from the
    /// random boost type stored for this task type, which defaults to 1.
    /// </summary>
    void OnInitData()
    {
        if (reward.coin > 0)
        {
            rewardCoin.gameObject.SetActive(true);
            txtCoin.text = reward.coin.ToString();
        }
        else
        {
            rewardCoin.gameObject.SetActive(false);
        }
        if (reward.whisk > 0)
        {
            txtWhisk.text = reward.whisk.ToString();
            rewardWhisk.gameObject.SetActive(true);
        }
        else
        {
            rewardWhisk.gameObject.SetActive(false);
        }
        if (reward.boostCake > 0)
        {
            txtBoost.text = reward.boostCake.ToString();
            rewardBoost.gameObject.SetActive(true);
            imgBoost.sprite = OnGetSpriteByType(PlayerPrefs.GetInt("RandomBoost" + dailyType, 1));
        }
        else
        {
            rewardBoost.gameObject.SetActive(false);
        }
        if (reward.tickets > 0)
        {
            txtTickets.text = reward.tickets.ToString();
            rewardTickets.gameObject.SetActive(true);
        }
        else
        {
            rewardTickets.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Spawns a row from the prefab and copies the task data into it. Start does not run until the
    /// object is active, so every field is set before SetActive.
    /// </summary>
    public static DailyItem DailyCreat(DailyObject dailyObj)
    {
        GameObject prefabClone = Instantiate(DailyData.intance.prefabItemDailyGoal, Vector3.one, Quaternion.identity) as GameObject;
        DailyItem daliyClone = prefabClone.GetComponent<DailyItem>();
        daliyClone.dailyType = dailyObj.dailyType;
        daliyClone.excludeId = dailyObj.excludeID;
        daliyClone.name = dailyObj.name;
        daliyClone.reward = dailyObj.reward;
        daliyClone.level1 = dailyObj.level1;
        daliyClone.level2 = dailyObj.level2;
        daliyClone.IsEndLess = dailyObj.IsEndLess;
		daliyClone.unlockAt = dailyObj.unlockAt;
		// The random boost kind is drawn only once per task type. Later rows of the same type
		// reuse the stored value, so the icon and the granted boost stay the same.
		if (daliyClone.reward.boostCake > 0 && !PlayerPrefs.HasKey("RandomBoost" + daliyClone.dailyType))
		{
			int rand = OnGetRandomReward();
			DataSyncUtils.SetInt("RandomBoost" + daliyClone.dailyType, rand);
		}
		daliyClone.scoreCurrent = dailyObj.scoreCurrent;
        daliyClone.levelDone = dailyObj.levelDone;

        // Setting transform.parent keeps the world scale, so the local scale is reset to one right
        // after.
        prefabClone.transform.parent = DailyTaskControl.intance.gridView.transform;
        prefabClone.transform.localScale = Vector3.one;
        prefabClone.SetActive(true);
        return daliyClone;
    }
    public void ClickBtnClaim()
    {
        if (isClaim) return;
        isClaim = true;
        // These prefs hold the DailyType numbers of the day's easy, normal and hard tasks, each
        // defaulting to 1. A reward is granted only when this row's type matches one of them. Only
        // the easy and normal branches call FixOpenDailyTask.
        int rEasy = PlayerPrefs.GetInt("rEasy", 1);
        int rNormal = PlayerPrefs.GetInt("rNormal", 1);
        int rHard = PlayerPrefs.GetInt("rHard", 1);
        if (rEasy == (int) dailyType)
        {
            levelDone = 3;
            DataSyncUtils.SetInt("DailyLevelDone" + dailyType, 3);
            SetGiftClaim();
            rewardClaim = reward1;
            DailyTaskControl.intance.FixOpenDailyTask();
        }
        else if (rNormal == (int) dailyType)
        {
            levelDone = 3;
            DataSyncUtils.SetInt("DailyLevelDone" + dailyType, 3);
            SetGiftClaim();
            rewardClaim = reward1;
            DailyTaskControl.intance.FixOpenDailyTask();
        }
        else if (rHard == (int) dailyType)
        {
            levelDone = 3;
            DataSyncUtils.SetInt("DailyLevelDone" + dailyType, 3);
            SetGiftClaim();
            rewardClaim = reward1;
        }
        DailyType typeEasy = (DailyType) rEasy;
        DailyType typeNormal = (DailyType) rNormal;
        DailyType typeHard = (DailyType) rHard;
        // Sums the stored levelDone of the three chosen tasks. Each one is 3 once claimed, so 9
        // means all three are done. For example, 3+3+0 gives 6, and nothing further happens.
        int sum = PlayerPrefs.GetInt("DailyLevelDone" + typeEasy) + PlayerPrefs.GetInt("DailyLevelDone" + typeNormal) + PlayerPrefs.GetInt("DailyLevelDone" + typeHard);

        if (sum == 9)
        {
            // Counts one more fully completed day. At 7 or more, the effect for the seven-day
            // reward is shown, the counter goes back to 0, and the bar is reset when the effect
            // finishes. That reset only happens while DailyTaskControl exists.
            GameSupport.GameData.totalDaysCompleteDailyGoal++;
            if(DailyTaskControl.intance)
            {
                DailyTaskControl.intance.dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
                if (GameSupport.GameData.totalDaysCompleteDailyGoal >= 7)
                {
                    
                    ModelReward model = DataManager.Instance.reward7DaysDailyGoal;
                    DailyTaskControl.intance.dailyTaskProgress.OnShowEffect(model, 9, null, () =>
                    {
                        DailyTaskControl.intance.dailyTaskProgress.OnSetData(0);
                    });
                    GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
                }
            }
            // Stores the value returned for the next calendar day as a string, and marks the hard
            // task as completed.
            var tomorrow = GameSupport.TimeUtils.OnGetTomorrowByDate(DateTime.Now.AddDays(1));
            DataSyncUtils.SetString("time_complete_daily_goal_in_day", tomorrow.ToString());
            DataSyncUtils.SetInt("completed_hard_task_daily_goal", 1);
        }
        SoundManager.instance.Daily_Complete();

        // Clones the reward display as a floating copy with its own Canvas at sorting order 10 so
        // it draws above the list. The copy rises 60 units over 1.2 seconds regardless of time
        // scale and is destroyed at the end.
        GameObject ClaimItem = Instantiate(rewardParent.gameObject, Vector3.one, Quaternion.identity) as GameObject;
        ClaimItem.transform.SetParent(this.transform);
        ClaimItem.AddComponent<Canvas>();
        ClaimItem.GetComponent<Canvas>().overrideSorting = true;
        ClaimItem.GetComponent<Canvas>().sortingOrder = 10;
        ClaimItem.transform.localPosition = rewardParent.gameObject.transform.localPosition;
        ClaimItem.transform.localScale = Vector3.one;
        ClaimItem.SetActive(true);
        ClaimItem.transform.DOLocalMove(new Vector2(ClaimItem.transform.localPosition.x, ClaimItem.transform.localPosition.y + 60), 1.2f).SetEase(Ease.OutQuad).SetUpdate(true).OnComplete(() =>
        {
            Destroy(ClaimItem);
        });
        // Once the float is mostly done, Refesh reruns Start to show the claimed state and clears
        // isClaim.
        DOVirtual.DelayedCall(1f, () =>
        {
            Refesh();
        });
        DailyTaskControl.intance.UpdateNumberClaim();
        DailyTaskControl.intance.FixScrollView();
    }
    void Refesh()
    {
        Start();
        DailyTaskControl.intance.UpdateNumberClaim();
        isClaim = false;
    }
    /// <summary>
    /// Lets other code refresh the row by rerunning Start.
    /// </summary>
    public void UpgradeStateItem()
    {
        Start();
    }
    /// <summary>
    /// Grants each reward kind whose amount is positive and logs it. The boost kind comes from the
    /// same stored random type the icon uses.
    /// </summary>
    public void SetGiftClaim()
    {
        if (reward.coin > 0)
        {
            GameConstan.AddCoin(reward.coin, true);
            UnityAnalyticsManager.Coin_earning(reward.coin);
            MyFirebaseTracking.CoinChange(EVENT_COIN.DAILY_TASK, null, null, reward.coin);
        }
        if (reward.whisk > 0)
        {
            GameConstan.AddGem(reward.whisk, true);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.DAILY_GOAL, reward.whisk, dailyType.ToString(), string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.DAILY_GOAL, dailyType.ToString(), null, reward.whisk);
            UnityAnalyticsManager.Whisk_earning(reward.whisk);
        }
        if (reward.tickets > 0)
        {
            SupportEndless.AddTicketEndless(reward.tickets);
            MyFirebaseTracking.TicketChange(EVENT_TICKET.DAILY_TASK, null, null, 1);
        }
        if (reward.boostCake > 0)
        {
            int type = PlayerPrefs.GetInt("RandomBoost" + dailyType, 1);
            OnRewardByModelReward(type);
        }
    }
    /// <summary>
    /// Ids 1 to 6 add that many of one boost, and id 7 adds gems instead. Any other id grants
    /// nothing. The amount granted is always reward.boostCake.
    /// </summary>
    void OnRewardByModelReward(int id)
    {
        int value = reward.boostCake;
        switch (id)
        {
            case 1:
                GameConstan.AddNumberCupcake(value);
                // The cupcake manager is refreshed only when an instance exists.
                if (CupcakeManage.intance)
                {
                    CupcakeManage.intance.UpdateCupcake();
                }
                break;
            case 2:
                GameConstan.AddNumberBoostStopTime(value);
                break;
            case 3:
                GameConstan.AddNumberBoostServeFast(value);
                break;
            case 4:
                GameConstan.AddNumberDoubleCoin(value);
                break;
            case 5:
                GameConstan.AddNumberFastCook(value);
                break;
            case 6:
                GameConstan.AddNumberNotFire(value);
                break;
            case 7:
                GameConstan.AddGem(value, true);
                ChangeLogHelper.AddChangeLog(EVENT_NAME.DAILY_GOAL, reward.whisk, dailyType.ToString(), string.Empty);
                MyFirebaseTracking.WhiskChange(EVENT_NAME.DAILY_GOAL, dailyType.ToString(), null, reward.whisk);
                UnityAnalyticsManager.Whisk_earning(value);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Uses the same id order as OnRewardByModelReward. Unknown ids fall back to the gem sprite.
    /// </summary>
    public Sprite OnGetSpriteByType(int type)
    {

        switch (type)
        {
            case 1:
                return ResourceMapHandle.Instance.boostCake;
            case 2:
                return ResourceMapHandle.Instance.boostIce;
            case 3:
                return ResourceMapHandle.Instance.boostServer;
            case 4:
                return ResourceMapHandle.Instance.boostX2;
            case 5:
                return ResourceMapHandle.Instance.boostTime;
            case 6:
                return ResourceMapHandle.Instance.boostNoFire;
            case 7:
                return ResourceMapHandle.Instance.imgGem;
            default:
                return ResourceMapHandle.Instance.imgGem;
        }
    }

    #region RAND ICON REWARD DAILIYGOAL
    /// <summary>
    /// Draws 0 to 99 and tests the percent fields in order as rising upper bounds, and the first
    /// one met wins. For example, with the cake field at 30 and the ice field at 50, a draw of 40
    /// gives 2. The result is always between 1 and 5, and a draw above every bound keeps 1.
    /// </summary>
    static int OnGetRandomReward()
    {
		int value = UnityEngine.Random.Range(0, 100);
		int result = 1;
		if (value <= DataManager.Instance.rewardHardTypeDailyGoal.boostCakePercent)
		{
			result = 1;
		}
		else if (value <= DataManager.Instance.rewardHardTypeDailyGoal.boostIcePercent)
		{
			result = 2;
		}
		else if (value <= DataManager.Instance.rewardHardTypeDailyGoal.boostServePercent)
		{
			result = 3;
		}
		else if (value <= DataManager.Instance.rewardHardTypeDailyGoal.boostX2Percent)
		{
			result = 4;
		}
		else if (value <= DataManager.Instance.rewardHardTypeDailyGoal.boostTimePercent)
		{
			result = 5;
		}
		else if (value <= DataManager.Instance.rewardHardTypeDailyGoal.boostPanPercent)
		{
			result = 1;
		}
		return result;
	}
    #endregion
    /// <summary>
    /// Sets the localized waiting and claim labels. Claimed rows also replace the progress text
    /// with the completed text.
    /// </summary>
    public void OnSetClaimButton()
    {
        watting.text = LocalizationText.GetText("943");
        txtClaim.text = LocalizationText.GetText("789");
        if (levelDone == 3)
        {
            txtProcess.text = LocalizationText.GetText("ui_165");
        }
    }
}
