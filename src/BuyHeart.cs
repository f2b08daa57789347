/*
 * Offers two ways to get hearts. Buy1Heart trades 50 gems for one heart. watchAndPlay polls for a
 * rewarded video, and RewardCallBack grants two hearts and stores a cooldown end time. When
 * GameConstan.whenNoheart is set, buying or closing opens GameConstan.LevelUnlockWhenNoHeart
 * through showLevel and clears the flag. The static GetDouble/SetDouble helpers keep doubles in
 * PlayerPrefs as round-trip strings, which is how the cooldown timestamps are saved.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuyHeart : MonoBehaviour {
    public static BuyHeart intance;
    public GameObject gemPopup;
    public GameObject timePopup;
    public GameObject RewardHeartPopUp;
    public Text TimeWatchAdsForHeart;
    public Text content;
    private DateTime timeToWatchNextAd;
    private float _timeWatchAdsForHeart = 30;
    public Button watchVideoForHeart;
    double timeLeft;
    public GameObject _levelScreenOpen;

    public GameObject loadAdBlue;
    public Text txtPrice;
    int coutNumberLoadAds;
    private void OnEnable()
    {
        intance = this;
        LocalizationText.GetLanguage();
        TimeWatchAdsForHeart.gameObject.SetActive(false);
        timePopup.SetActive(false);
        // Starts at zero scale so the 0.4 s tween grows it in; estimated time makes the tween
        // independent of Time.timeScale.
        transform.localScale = Vector3.zero;
        watchVideoForHeart.gameObject.SetActive(true);
        LeanTween.scale(this.gameObject, Vector3.one, 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack); ;
        SoundManager.instance.SoundButtonClick();
        // maxHeart is 5 when the BoostShopHeart key exists or the heart boost setting is off, and
        // 3 only when the boost is on but not bought.
        if (PlayerPrefs.HasKey("BoostShopHeart") || !GameSetting.isBoostHeart)
        {
            GameConstan.maxHeart = 5;
        }
        else
            GameConstan.maxHeart = 3;
        txtPrice.text = LocalizationText.GetText("ui_119") + " 50";
    }


    void Start()
    {
    }

    void Update()
    {

    }

    public void Buy1Heart()
    {
        string namePlay = string.Empty;
        if (GameManage.instance != null)
        {
            namePlay = "GamePlay";
        }
        else namePlay = "Map";
        SoundManager.instance.SoundButtonClick();
        // Exactly 50 gems is enough and leaves 0; this literal 50 matches the price text set in
        // OnEnable.
        if (GameConstan.GetGem() >= 50)
        {
            GameConstan.AddHeart(1);
            GameConstan.AddGem(-50);
            TopBarMap.instance.updateHeart();
            TopBarMap.instance.txtGems.text = GameConstan.GetGem().ToString();
            Debug.Log("devlog whisk_spending_restore_heart" + " 50");
            UnityAnalyticsManager.Whisk_spending_restore_heart(50);
            UnityAnalyticsManager.Whisk_spending(50);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_HEART, -50);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_HEART, null, null, -50);
            // Hearts are at least 1 here, so showLevel gets past its zero-heart check and opens
            // the level.
            if (GameConstan.whenNoheart)
            {
                showLevel(GameConstan.LevelUnlockWhenNoHeart);
                GameConstan.whenNoheart = false;
            }   
        }
        else
        {
            transform.localScale = Vector3.zero;
            GameSetting.ShowConfirmIAP(true);
            this.gameObject.SetActive(false);
        }

        LeanTween.scale(gameObject, Vector3.zero, 0.2f)
                .setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                {
                    gameObject.SetActive(false);
                   
                });
    }
    public void ClosedPopup()
    {

        LeanTween.scale(gameObject, Vector3.zero, 0.3f)
                .setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
        SoundManager.instance.SoundButtonClosed();
        // With zero hearts, showLevel only reopens the top bar's heart popup; the flag is cleared
        // either way.
        if (GameConstan.whenNoheart)
        {
            showLevel(GameConstan.LevelUnlockWhenNoHeart);
            GameConstan.whenNoheart = false;
        }
    }
    public void watchAndPlay()
    {
		if (!SkeletonIRVExample.HasInternet()) {
			GameSetting.showNoInternetPopup ();
			return;
		}

        if (gameObject)
        { 
            // The counter is reset so each tap gets the full set of tries; loadAdBlue stays
            // visible until a video shows or polling gives up.
            coutNumberLoadAds = 0;
            loadAdBlue.SetActive(true);
            LoadAndShowAds();
            GameSetting.LogEvent("Watch_video_get_1_heart", 1f);
        }


    }

    private void LoadAndShowAds()
    {
        // Polls every 0.2 s up to 25 tries, about 5 s; after that the counter resets and
        // loadAdBlue is hidden.
        coutNumberLoadAds++;
        if (ShowRewardedVideoScript.instance.HasRewardedVideoReady())
        {
            ShowRewardedVideoScript.instance.ShowRewardedVideo(GameSupport.AdsRewardType.Heart);
            loadAdBlue.SetActive(false);
        }
        else
        {
            if (coutNumberLoadAds < 25)
            {
                // Invoke finds the method by its name string, so renaming LoadAndShowAds would
                // stop the retries.
                Invoke("LoadAndShowAds", 0.2f);
            }
            else
            {
                coutNumberLoadAds = 0;
                loadAdBlue.SetActive(false);
            }
        }
    }

	private void RewardHeartForVideo(){
		this.gameObject.SetActive (false);

		watchVideoForEarn.isHeart = true;
		RewardHeartPopUp.SetActive (true);
	}



    public void RewardCallBack()
    {
        // Nothing is granted unless GameSetting.isNotCloseAds is set.
        if (GameSetting.isNotCloseAds)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type14, 1);
            DailyTaskControl.OnAddScore(DailyType.Type8, 1);
            GameConstan.isGemReward = false;
            GameConstan.isHeartReward = true;
            watchVideoForEarn.isHeart = true;
            PlayerPrefs.SetInt("show ads VideoForHeart", 1);
            GameConstan.AddHeart(2);
            TopBarMap.instance.updateHeart();
            RewardHeartPopUp.SetActive(true);
            DisableButton(watchVideoForHeart);
            PlayerPrefs.DeleteKey("watch_full_ads");
            // The cooldown is 30 minutes, or 15 once BoostShopHeart exists. Both times are stored
            // as OLE Automation dates (days as a double), so 30 minutes adds about 0.0208 to the
            // start value.
            if (!PlayerPrefs.HasKey("BoostShopHeart"))
                timeToWatchNextAd = DateTime.Now.AddMinutes(30.0);
            else timeToWatchNextAd = DateTime.Now.AddMinutes(15.0);
            SetDouble("startVideoForHeart", DateTime.Now.ToOADate());
            SetDouble("reactivatestartVideoForHeartTime", timeToWatchNextAd.ToOADate());
            this.gameObject.SetActive(false);

        }
	}

	private void DisableButton(Button button)
	{
        // GetComponent<Image> returns the Image on the button's own GameObject, so this hides the
        // button itself; the button must carry an Image or this throws.
        button.GetComponent<Image>().gameObject.SetActive(false);
		button.enabled = false;
	}

	private void EnableButton(Button button)
	{
        button.GetComponent<Image>().gameObject.SetActive(true);
		button.enabled = true;
	}

	public static double StringToDouble (string target)
	{
		// Null or empty gives 0, which is also GetDouble's default for a missing key; any other
		// text must parse or double.Parse throws.
		if (string.IsNullOrEmpty (target))
			return 0;
		
		return double.Parse (target);
	}

	//Lấy giá trị double ra dạng String
	private static string DoubleToString (double target)
	{
		// The "R" format round-trips, so parsing the string gives back the same double and stored
		// timestamps stay exact.
		return target.ToString ("R");
	}

	public static double GetDouble (string key)
	{
		return GetDouble (key, 0);
	}

	public static double GetDouble (string key, double defaultValue)
	{
		return StringToDouble (PlayerPrefs.GetString (key, DoubleToString (defaultValue)));
	}

	public static void SetDouble (string key, double value)
	{
		PlayerPrefs.SetString (key, DoubleToString (value));
	}

	public static void DeleTeFileSave(string key)
	{
		PlayerPrefs.DeleteKey (key); 
	}

	public void showLevel(int levelID)
	{
		if (GameConstan.GetHeart() == 0)
		{
			TopBarMap.instance.buyHeart.SetActive(true);
			return;
		}
		GameSetting.Num_Levels = levelID;
		LoadData.instance.LoadInfoGameplay(levelID);
		// The map button index is levelID minus GridMapControl.levelStart. With levelStart 11 and
		// level 15 it is 4, and that button is clicked only if dragLevel has more than 4 entries.
		if (GameSetting.Num_Levels - GridMapControl.levelStart >= 0 && GameSetting.Num_Levels - GridMapControl.levelStart < GridMapControl.instance.dragLevel.Length)
			GridMapControl.instance.dragLevel[GameSetting.Num_Levels - GridMapControl.levelStart].ClickButton();
		// Cook times are computed once and kept; a stored 0 counts as missing and is recomputed.
		if (!PlayerPrefs.HasKey("TimeHotdog") || PlayerPrefs.GetInt("TimeHotdog") == 0)
		{
			GameSetting.TimeHotdog = LoadData.instance.TimerCook(2, 1);
            DataSyncUtils.SetInt("TimeHotdog", GameSetting.TimeHotdog);

		}
		if (!PlayerPrefs.HasKey("TimeBurger") || PlayerPrefs.GetInt("TimeBurger") == 0)
		{
			GameSetting.TimeBurger = LoadData.instance.TimerCook(1, 1);
            DataSyncUtils.SetInt("TimeBurger", GameSetting.TimeBurger);
		}

            // Levels 12, 6 and 19 set the start flags for boosts 1, 2 and 3; any other level
            // stores nothing.
            if (GameSetting.Num_Levels == 12)
                DataSyncUtils.SetInt("startBoost1", 1);
            else
            if (GameSetting.Num_Levels == 6)
                DataSyncUtils.SetInt("startBoost2", 1);
            else
                if (GameSetting.Num_Levels == 19)
                DataSyncUtils.SetInt("startBoost3", 1);

    }
}
