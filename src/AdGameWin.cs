/*
 * Controls the level-win offer to watch a rewarded video that doubles the level's coins, and
 * limits how often the offer appears. SetDataWatchAds loads a daily ad cap and a level interval
 * from remote config into static fields. CheckEnableButtonWatchAds uses those limits and two
 * PlayerPrefs counters to decide whether to show the button, and AddLevelShowWatchAds and
 * AddNumWatchAds advance the counters. Both counters and a day stamp are cleared whenever the
 * stored date differs from today. ClickWatchAds shows the ad or retries loading it, and
 * RewardForVideo grants the coins afterwards.
 */
using System;
using GameSupport;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class AdGameWin : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs key for the date-time string that marks the counting day; CheckTimeWatchAds
    /// compares its calendar date with today.
    /// </summary>
    public const string timeWatchAdGameWin = "timeWatchAdGameWin";
    /// <summary>
    /// Counts ads watched today, compared against RemoteWatchAdsX2PerDay.
    /// </summary>
    public const string keyNumWatchAdGameWin = "keyNumWatchAdGameWin";
    /// <summary>
    /// Counts wins in a cycle from 0 to RemoteWatchAdsX2Level - 1.
    /// </summary>
    public const string keyNumLevelShowWatchAds = "keyNumLevelShowWatchAds";

    /// <summary>
    /// Holds the timestamp read on resume to recompute timeLeft against GameSetting.timeDelayAdWin.
    /// </summary>
    public const string keyTimeWatchAdinGameWin = "keyTimeWatchAdinGameWin";
    /// <summary>
    /// This key and the next are written together whenever the app pauses or quits, or this object
    /// is disabled, while isCoutingTime is set.
    /// </summary>
    public const string keyTimeLeftCouting = "keyTimeLeftCouting";
    public const string keyTimeQuitGame = "keyTimeQuitGame";

    [SerializeField] private GameObject popupReward;
    [SerializeField] private GameObject textDoubleCoin;

    /// <summary>
    /// Static, so the countdown value and its flag are shared by every instance and outlive this
    /// object.
    /// </summary>
    public static float timeLeft;
    public static bool isCoutingTime;

    [SerializeField] private Text txtTimerAd, txtCoinReward;
    [SerializeField] private Button btnCurrent;

    [SerializeField] private Sprite spriteActive, spriteDisActive;

    [SerializeField] private AnimationButton animateButton;

    public GameObject loadAdBlue;

    void Start() {
        // Seeded only when missing, so the stamp keeps the first day seen until CheckTimeWatchAds
        // deletes it on a later date; the next Start then writes the current date.
        if (!PlayerPrefs.HasKey(timeWatchAdGameWin)) {
            DataSyncUtils.SetString(timeWatchAdGameWin, DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// These are the defaults until SetDataWatchAds succeeds: no level interval and one ad per day.
    /// A per-day value of -1 lifts every limit, and 0 hides the button.
    /// </summary>
    public static int RemoteWatchAdsX2Level = 0;
    public static int RemoteWatchAdsX2PerDay = 1;

    /// <summary>
    /// Counts load attempts since the last success or give-up; both cases reset it to 0.
    /// </summary>
    private int coutNumberLoadAds;

    /// <summary>
    /// Outside debug builds, when no ad is ready it shows the loading indicator, requests a load
    /// and calls itself again 0.2 s later. The counter reaches 25 on the 25th check without a ready
    /// ad, so it gives up after 24 retries, about 4.8 s.
    /// </summary>
    public void ClickWatchAds() {
        coutNumberLoadAds++;
        if (!Debug.isDebugBuild) {
            if (SkeletonIRVExample.HasInternet()) {
                if (ShowRewardedVideoScript.instance.HasRewardedVideoReady()) {
                    // The flag is cleared before showing, so RewardForVideo pays out only if
                    // something sets it back to true afterwards.
                    GameSetting.isNotCloseAds = false;
                    ShowRewardedVideoScript.instance.ShowRewardedVideo(AdsRewardType.X2);
                    loadAdBlue.SetActive(false);
                    coutNumberLoadAds = 0;
                } 
                else if (coutNumberLoadAds < 25) {
                    loadAdBlue.SetActive(true);
                    ShowRewardedVideoScript.instance.LoadRewardedVideo();
                    Invoke("ClickWatchAds", 0.2f);
                }
                else {
                    coutNumberLoadAds = 0;
                    loadAdBlue.SetActive(false);
                }
            }
            else {
                GameSetting.showNoInternetPopup();
            }
        }
        else {
            // Debug builds skip the internet check and the retry loop and only show an ad that is
            // already loaded.
            if (ShowRewardedVideoScript.instance.HasRewardedVideoReady()) {
                ShowRewardedVideoScript.instance.ShowRewardedVideo(AdsRewardType.X2);
                UnityAnalyticsManager.Watch_ads_level_complete();
            }
        }
    }

    /// <summary>
    /// Grants GameSetting.Current_Coins once more and animates the win-screen total from 0 to twice
    /// that amount; with 50 coins it adds 50 and counts 0 to 100 over 0.5 s. Nothing happens while
    /// isNotCloseAds is false.
    /// </summary>
    void RewardForVideo() {
        Debug.LogError(" GameSetting.isNotCloseAds win =" + GameSetting.isNotCloseAds);
        if (GameSetting.isNotCloseAds) {
            // Counts toward the daily cap checked in CheckEnableButtonWatchAds.
            AddNumWatchAds();
            DailyTaskControl.OnAddScore(DailyType.Type8, 1, false);
            AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, false);
            gameObject.SetActive(false);
            GameConstan.AddCoin(GameSetting.Current_Coins, true);
            UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);

            GameWin.intance.txt2x.gameObject.SetActive(true);

            GameWin.OnPlayCountEffect(0, GameSetting.Current_Coins * 2, 0.5f, GameWin.intance.txtTotalCoin);
            MyFirebaseTracking.LevelWinX2CoinByAds();
        }
    }

    void UpdateState() {
    }

    /// <summary>
    /// Takes the plain reward without an ad: adds the coins once, shrinks the popup to half size
    /// over 0.2 s, then hides the popup and this panel.
    /// </summary>
    public void ClickReward() {
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);

        LeanTween.scale(popupReward, new Vector3(0.5f, 0.5f, 0.5f), 0.2f).setOnComplete(() => {
            gameObject.SetActive(false);
            popupReward.SetActive(false);
        });
    }

    void OnDisable() {
        if (isCoutingTime) {
            PlayerPrefs.SetFloat(keyTimeLeftCouting, timeLeft);
            PlayerPrefs.SetString(keyTimeQuitGame, DateTime.Now.ToString());
        }
    }

    void OnApplicationPause(bool isPause) {
        if (!isPause) {
            if (isCoutingTime) {
                // Remaining time is the configured delay minus the wall-clock seconds since the
                // stored timestamp; a 300 s delay with 120 s elapsed leaves 180, and the value
                // goes negative once the delay has passed.
                var timeSecond = (float) (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(keyTimeWatchAdinGameWin))).TotalSeconds;
                timeLeft = GameSetting.timeDelayAdWin - timeSecond;
            }
        }
        else {
            if (isCoutingTime) {
                PlayerPrefs.SetFloat(keyTimeLeftCouting, timeLeft);
                PlayerPrefs.SetString(keyTimeQuitGame, DateTime.Now.ToString());
            }
        }
    }

    void OnApplicationQuit() {
        if (isCoutingTime) {
            PlayerPrefs.SetFloat(keyTimeLeftCouting, timeLeft);
            PlayerPrefs.SetString(keyTimeQuitGame, DateTime.Now.ToString());
        }
    }

    /// <summary>
    /// The -1 check comes before the daily reset; otherwise the reset runs first, so counts left
    /// from an earlier day read as 0.
    /// </summary>
    public static bool CheckEnableButtonWatchAds() {
        if (RemoteWatchAdsX2PerDay == -1) {
            return true;
        }


        CheckTimeWatchAds();
        int numWatch = PlayerPrefs.GetInt(keyNumWatchAdGameWin);
        int numLevelShow = PlayerPrefs.GetInt(keyNumLevelShowWatchAds);
        if (RemoteWatchAdsX2PerDay == 0) {
            return false;
        }
        // With a cap of 2, the button disappears once 2 ads have been watched today.
        if (numWatch >= RemoteWatchAdsX2PerDay) {
            return false;
        }
        // With a level interval set, the button is offered only on every interval-th win: the
        // counter, read before this win adds to it, is then one below the interval.
        if (RemoteWatchAdsX2Level > 0) {
            if (numLevelShow != RemoteWatchAdsX2Level - 1) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Starts from 0 when the key is absent, as it is right after a daily reset.
    /// </summary>
    public static void AddNumWatchAds() {
        int num = PlayerPrefs.GetInt(keyNumWatchAdGameWin, 0);
        num++;
        DataSyncUtils.SetInt(keyNumWatchAdGameWin, num);
    }

    /// <summary>
    /// With an interval of 3 the counter goes 0, 1, 2, 0; since CheckEnableButtonWatchAds expects
    /// 2, the button appears on every third win. An interval of 0 leaves the counter untouched.
    /// </summary>
    public static void AddLevelShowWatchAds() {
        if (RemoteWatchAdsX2Level == 0) {
            return;
        }

        int num = PlayerPrefs.GetInt(keyNumLevelShowWatchAds, 0);
        num++;
        if (num == RemoteWatchAdsX2Level) {
            num = 0;
        }

        DataSyncUtils.SetInt(keyNumLevelShowWatchAds, num);
    }

    public static void SetDataWatchAds() {
        // Any exception inside the try, including a null deserialized object, leaves both limits
        // at their previous values, since both are assigned from the same object.
        var remoteConfigText = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("WATCH_ADS_X2").StringValue;
        AdsGameWinConfigure adsGameWin = new AdsGameWinConfigure();
        try {
            adsGameWin = JsonConvert.DeserializeObject<AdsGameWinConfigure>(remoteConfigText);
            RemoteWatchAdsX2Level = adsGameWin.NumLevel;
            RemoteWatchAdsX2PerDay = adsGameWin.NumAds;
        }
        catch (Exception e) {}

        CheckTimeWatchAds();
    }

    /// <summary>
    /// Compares year, month and day in local time; a stamp from 23:50 yesterday checked at 00:05
    /// today triggers the reset. Deleting the keys makes the next counter reads return 0.
    /// </summary>
    private static void CheckTimeWatchAds() {
        if (!PlayerPrefs.HasKey(timeWatchAdGameWin)) {
            return;
        }

        DateTime timeAds = DateTime.Parse(PlayerPrefs.GetString(timeWatchAdGameWin));
        if (timeAds.Day != DateTime.Now.Day || timeAds.Month != DateTime.Now.Month || timeAds.Year != DateTime.Now.Year) {
            DataSyncUtils.DeleteKey(timeWatchAdGameWin);
            DataSyncUtils.DeleteKey(keyNumWatchAdGameWin);
            DataSyncUtils.DeleteKey(keyNumLevelShowWatchAds);

            Debug.LogError("Delete key ads");
        }
    }
}

/// <summary>
/// Describes the shape of the WATCH_ADS_X2 JSON. A missing field deserializes to 0, and a NumAds of
/// 0 hides the button.
/// </summary>
[Serializable]
public class AdsGameWinConfigure {
    [JsonProperty(PropertyName = "num_watch_ads")]
    public int NumAds;

    [JsonProperty(PropertyName = "num_show_level")]
    public int NumLevel;
}
