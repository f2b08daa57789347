/*
 * Polls for a server time once IAP is ready, then rebuilds subscription state and switches between
 * three header icons and a countdown. Start runs UpdateData every 5 seconds after 2 seconds and
 * ShowTimer every second. InitData parses the fetched time, clears the IAPVip statics, lets
 * IAPControler.CheckSubcription refill them, then picks an icon and, once per claim cycle, the
 * shortest wait among the tiers. ShowTimer counts that wait down and, at zero, RewardVipWait marks
 * the waiting tier rewarded. ClickButton pays every pending reward in one gift box.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Networking;


// Store IAPVipController
public class IAPVipController : MonoBehaviour {

    #region Private Parameter
    private string txtdateTimeUtc;
    #endregion

    #region Singleton
    public GameObject canvas;

    public GameObject iconVip;

    public GameObject iconVipReward;

    public GameObject iconVipRewardWhite;

    public Button btnButton;

    public static IAPVipController intance;

    public Text txtTimer;

    /// <summary>
    /// Latch that lets InitData compute the countdown only once per claim cycle. ClickButton clears
    /// it after a payout.
    /// </summary>
    private bool isGetTimer;

    /// <summary>
    /// Set after the first InitData; until then RewardVipWait does nothing.
    /// </summary>
    private bool isInitDone;

    /// <summary>
    /// A value of -1 means no countdown. ShowTimer then shows "00: 00: 00" and keeps decrementing.
    /// </summary>
    private int numbersecondWait;

    private int numbersecondWait1;

    private int numbersecondWait2;

    private int numbersecondWait3;

    /// <summary>
    /// Tier (1, 2 or 3) whose wait is currently the shortest; RewardVipWait grants that tier.
    /// </summary>
    private int typeIAPwait;

    public static bool isBuyDone;

    /// <summary>
    /// Tier name used for logging in CreateBoxReward. When several tiers pay out at once, the later
    /// if blocks overwrite it, so the highest tier's name wins.
    /// </summary>
    private string subcriptionPackName;

    private int totalReward;

    private GameObject box;

    #endregion

    // Use this for initialization
    void Start() {

        intance = this;
        // InvokeRepeating finds methods by name string, so renaming UpdateData or ShowTimer
        // silently stops these calls.
        InvokeRepeating("UpdateData", 2f, 5f);
        InvokeRepeating("ShowTimer", 0f, 1f);
        isGetTimer = false;
        numbersecondWait = -1;
    }

    #region Update Function

    // Funciton Check Internet then StartCourotine GetDateTimeServer()
    void UpdateData() {
        // Skips the poll until IAP has initialized and a connection exists.
        if (!IAPControler.isInitDone || !SkeletonIRVExample.HasInternet()) {
            return;
        }
        StartCoroutine(GetDateTimeServer());
    }

    // Funciton get DataTime UTC to Check IAP
    IEnumerator GetDateTimeServer() {
        using (UnityWebRequest www = UnityWebRequest.Get("https://time-service.example/date?format=MM/DD/YYYY%20HH:mm:ss")) {
            // Gives up after 4 seconds so a stalled request does not hold the coroutine.
            www.timeout = 4;
            yield return www.SendWebRequest(); 
            try {
                // On failure InitData still runs, using the last successful text. Before any
                // success that text is null, TryParse fails, and the device UTC clock is used.
                if (www.isNetworkError || www.isHttpError
                    || www.error != null) {
                    InitData();
                } else {
                    txtdateTimeUtc = www.downloadHandler.text;
                    InitData();
                }
                www.Dispose();
            } catch (System.Exception e) {
                Debug.LogError("IAPVipController GetDateTimeServer : " + e);
            }
        }
    }

    // Function reset all parameter hasVip1, isFreeTrialVip1... then check subcription some IAP
    private void InitData() {
        // TryParse follows the current culture's date rules.
        bool isParsed = DateTime.TryParse(txtdateTimeUtc , out IAPVip.dateTimeNowUtc);
        if (!isParsed) {
            IAPVip.dateTimeNowUtc = DateTime.UtcNow;
        }

        // Clearing every flag before CheckSubcription means any tier it does not confirm stays
        // false.
        IAPVip.hasVip1 = false;
        IAPVip.hasVip2 = false;
        IAPVip.hasVip3 = false;

        IAPVip.isFreeTrialVip1 = false;
        IAPVip.isFreeTrialVip2 = false;
        IAPVip.isFreeTrialVip3 = false;

        IAPVip.hasRewardVip1 = false;
        IAPVip.hasRewardVip2 = false;
        IAPVip.hasRewardVip3 = false;

        IAPVip.isBuyedByDeviceOtherVip1 = false;
        IAPVip.isBuyedByDeviceOtherVip2 = false;
        IAPVip.isBuyedByDeviceOtherVip3 = false;


        IAPVip.totalSecond1 = 0;
        IAPVip.totalSecond2 = 0;
        IAPVip.totalSecond3 = 0;

        IAPControler.instance.CheckSubcription();

        isInitDone = true; 
        if (IAPVip.hasVip1 || IAPVip.hasVip2 || IAPVip.hasVip3) {
            // Stores that a purchase exists whenever any tier is active.
            DataSyncUtils.SetInt("keyBuyedIAP", 1);

            iconVip.SetActive(false);

            if (IAPVip.hasRewardVip1 || IAPVip.hasRewardVip2 || IAPVip.hasRewardVip3) {
                iconVipReward.SetActive(false);
                iconVipRewardWhite.SetActive(true);
            } else {
                iconVipReward.SetActive(true);
                iconVipRewardWhite.SetActive(false);

                if (!isGetTimer) {
                    isGetTimer = true;
                    // Time left in the current 24-hour cycle. For example, totalSecond1 = 90000
                    // gives 90000 % 86400 = 3600, so the wait is 82800 seconds. A total of 0 gives
                    // the full 86400.
                    numbersecondWait1 = 86400 - IAPVip.totalSecond1 % 86400;
                    numbersecondWait2 = 86400 - IAPVip.totalSecond2 % 86400;
                    numbersecondWait3 = 86400 - IAPVip.totalSecond3 % 86400;
                    // test
                    if (GameSetting.isTester) {
                        // Testers get a 60-second cycle instead: a total of 130 gives 60 − 10 = 50
                        // seconds.
                        numbersecondWait1 = 60 - IAPVip.totalSecond1 % 60;
                        numbersecondWait2 = 60 - IAPVip.totalSecond2 % 60;
                        numbersecondWait3 = 60 - IAPVip.totalSecond3 % 60;
                    }

                    // Starts with tier 3, and a lower tier replaces it only when its wait is
                    // strictly smaller, so ties go to the higher tier.
                    numbersecondWait = numbersecondWait3;
                    typeIAPwait = 3;

                    if (numbersecondWait2 < numbersecondWait) {
                        numbersecondWait = numbersecondWait2;
                        typeIAPwait = 2;
                    }

                    if (numbersecondWait1 < numbersecondWait) {
                        numbersecondWait = numbersecondWait1;
                        typeIAPwait = 1;
                    }

                    txtTimer.text = txtTimerConvert(numbersecondWait);
                }
            }

        } else {
            iconVip.SetActive(true);
            iconVipReward.SetActive(false);
            iconVipRewardWhite.SetActive(false);
        }
    }

    // Function Show Timer every 1s
    private void ShowTimer() {
        // Fires the reward at exactly zero. The decrement then takes the counter to -1, so the
        // reward is granted once per countdown.
        if (numbersecondWait == 0) {
            RewardVipWait();
        } else if (numbersecondWait > 0) {
            txtTimer.text = txtTimerConvert(numbersecondWait);
        } else {
            txtTimer.text = "00: 00: 00";
        }
        numbersecondWait--;
    }

    #endregion

    #region Event System

    // Function OnClick Show IAPVip for play game. If user has Cook it Pass and taked gift then show time wall down to taked next gift
    public void ClickButton() {
        if (!SkeletonIRVExample.HasInternet()) {
            GameSetting.showNoInternetPopup();
            return;
        }

        if (!IAPControler.isInitDone) {
            return;
        }

        if (IAPVip.hasVip1 || IAPVip.hasVip2 || IAPVip.hasVip3) {
            // ClickButton pays only when at least one tier has a pending reward; otherwise an
            // active subscriber's click does nothing.
            totalReward = IAPVip.totalReward1 + IAPVip.totalReward2 + IAPVip.totalReward3;
            if (totalReward > 0) {

                // Each tier's per-reward amount is multiplied by its pending count. For example,
                // rewardIAPVip1[0] = 10 with totalReward1 = 1 and the other counts at 0 gives
                // totalGem = 10.
                int totalGem = GameSetting.rewardIAPVip1[0] * IAPVip.totalReward1 + GameSetting.rewardIAPVip2[0] * IAPVip.totalReward2 + GameSetting.rewardIAPVip3[0] * IAPVip.totalReward3;
                int totalTicket = GameSetting.rewardIAPVip1[7] * IAPVip.totalReward1 + GameSetting.rewardIAPVip2[7] * IAPVip.totalReward2 + GameSetting.rewardIAPVip3[7] * IAPVip.totalReward3;

                if (IAPVip.totalReward1 > 0) {
                    // Adds the claimed count to a stored per-tier counter. A missing key reads as
                    // -1, so a first claim of 1 stores 0.
                    DataSyncUtils.SetInt("com.fenroza.cookit.vip1new", PlayerPrefsX.GetInt("com.fenroza.cookit.vip1new", -1) + IAPVip.totalReward1);
                    subcriptionPackName = "com.fenroza.cookit.vip1new";
                }

                if (IAPVip.totalReward2 > 0) {
                    DataSyncUtils.SetInt("com.fenroza.cookit.vip2", PlayerPrefsX.GetInt("com.fenroza.cookit.vip2", -1) + IAPVip.totalReward2);
                    subcriptionPackName = "com.fenroza.cookit.vip2";
                    Debug.LogError("IAPVip.totalReward2= " + IAPVip.totalReward2 + " totalGem=" + totalGem + " totalTicket=" + totalTicket);
                }
                if (IAPVip.totalReward3 > 0) {
                    DataSyncUtils.SetInt("com.fenroza.cookit.vip3new", PlayerPrefsX.GetInt("com.fenroza.cookit.vip3new", -1) + IAPVip.totalReward3);
                    subcriptionPackName = "com.fenroza.cookit.vip3new";
                }

                CreateBoxReward(totalGem, totalTicket);

                // Pending counts are zeroed after the box is created, so a second click without a
                // new reward pays nothing.
                IAPVip.hasRewardVip1 = false;
                IAPVip.totalReward1 = 0;
                IAPVip.hasRewardVip2 = false;
                IAPVip.totalReward2 = 0;
                IAPVip.hasRewardVip3 = false;
                IAPVip.totalReward3 = 0;

                iconVip.SetActive(false);
                iconVipReward.SetActive(true);
                iconVipRewardWhite.SetActive(false);

                // Lets the next InitData compute a fresh countdown.
                isGetTimer = false;
            }
        } else {
            // A player with no active tier gets the subscription offer instead.
            CanvasPopupMap.intance.ShowVip();
        }
    }
    #endregion

    #region Public Function

     /// <summary>
     /// Cancels both repeating calls and restarts them with no delay, so state refreshes at once
     /// instead of waiting for the next 5-second tick.
     /// </summary>
     public void RewardVip() {
        CancelInvoke();
        InvokeRepeating("UpdateData", 0f, 5f);
        InvokeRepeating("ShowTimer", 0f, 1f);

    }

    // Function Vip Reward Wait
    public void RewardVipWait() {
        if (!isInitDone) {
            return;
        }

        iconVip.SetActive(false);
        iconVipReward.SetActive(false);
        iconVipRewardWhite.SetActive(true);

        // The else branch covers tier 3 and any other value of typeIAPwait.
        if (typeIAPwait == 1) {
            IAPVip.hasVip1 = true;
            IAPVip.hasRewardVip1 = true;
            IAPVip.totalReward1 = 1;
        } else if (typeIAPwait == 2) {
            IAPVip.hasVip2 = true;
            IAPVip.hasRewardVip2 = true;
            IAPVip.totalReward2 = 1;
        } else  {
            IAPVip.hasVip3 = true;
            IAPVip.hasRewardVip3 = true;
            IAPVip.totalReward3 = 1;
        }
    }

        #endregion

        #region Private Function

    // Function Reward IAPVip
    private void CreateBoxReward(int numGem , int numTicket) {
        ModelReward modelReward = new ModelReward();
        modelReward.whisk = numGem;
        modelReward.tickets = numTicket;
        // Shows the reward box under the canvas. Logging and tracking follow only for amounts
        // above zero.
        UIManager.Instance.CreateGiftBoxAutoDestroy(canvas.transform, modelReward, 10, null);

        if (modelReward.whisk > 0) {
            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_SUBSCRIPTION_PACKS, modelReward.whisk, subcriptionPackName
                                                      , string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_SUBSCRIPTION_PACKS, subcriptionPackName, null, modelReward.whisk);
        }

        if (modelReward.tickets > 0) {
            MyFirebaseTracking.TicketChange(EVENT_TICKET.BUY_SUBSCRIPTION_PACKS, null, null, modelReward.tickets);
        }
    }

    // Function destroy BoxReward destroyed
    private void DestroyBoxReward() {
        Destroy(box);
    }

    // Function Convert Timer
    private string txtTimerConvert(int numberSeconds) {
        // Splits seconds into two-digit fields. For example, 3725 gives 1 hour with 125 left over,
        // which is 2 minutes and 5 seconds, so the text is "01: 02: 05". Hours are not wrapped at
        // 24.
        int hours = numberSeconds / 3600;
        int minutes, seconds;
        int curSeconds = numberSeconds % 3600;
        minutes = curSeconds / 60;
        seconds = curSeconds % 60;

        string strHours;
        if(hours< 10) {
            strHours = "0" + hours.ToString();
        }else {
            strHours = hours.ToString();
        }

        string strMinutes;
        if (minutes < 10) {
            strMinutes = "0" + minutes.ToString();
        } else {
            strMinutes = minutes.ToString();
        }


        string strSeconds;
        if (seconds < 10) {
            strSeconds = "0" + seconds.ToString();
        } else {
            strSeconds = seconds.ToString();
        }


        string txtTimerConvert = strHours + ": " + strMinutes + ": " + strSeconds;
        return txtTimerConvert;


    }
    #endregion
}
