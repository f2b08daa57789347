/*
 * Runs the level-map screen. On enable and start it resets shared flags in GameSetting, shows or
 * hides map buttons based on PlayerPrefs keys and the saved level, starts the map music after one
 * frame, and reports the heart count and unlocked restaurant tier to push and analytics services.
 * Each restaurant's button handler sets GameSetting.Num_Levels, and usually LoadData.levelScroll,
 * then passes a scene index to loadingDay; if that restaurant's asset bundle is still null, it
 * goes through DownloadAsset first. A Facebook path fetches the friend list and matches it against
 * invite ids stored as FBInvites0..n-1, with the count in FacebookInvitesSent. It awards one gem
 * per match and rewrites the stored list. State lives largely in static fields of other classes
 * and in PlayerPrefs, not in this object.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using SimpleJSON;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapController : MonoBehaviour
{
	public GameObject levelScreen;

	/// <summary>
	/// Set to this object in OnEnable; it stays null until a map controller has been enabled.
	/// </summary>
	public static MapController instance;

	/// <summary>
	/// Paired with congtruongRes by index. CheckShowIconRes reads indices 0 to 7 of both, so each
	/// array needs at least eight entries.
	/// </summary>
	public GameObject[] iconRestaurant;

	/// <summary>
	/// After CheckShowIconRes, exactly one of this entry and the iconRestaurant entry at the same
	/// index is active.
	/// </summary>
	public GameObject[] congtruongRes;

	public SkeletonGraphic[] skeletonCongtruong;

	public UnlockLevel[] starUnlock;

	public bool isShowingHandAnimation;

	public bool isCountTime;

	/// <summary>
	/// Start sets it to zero and sets isCountTime; ResetTimeAnimationHanh sets it to zero again.
	/// </summary>
	public float timecount;

	public GameObject New;

	public GameObject Coming;

	public GameObject whatNew;

	public GameObject avatar;

	[SerializeField]
	private GameObject btnWhatNew;

	[SerializeField]
	private GameObject Snow;

	public Button wheelButton;

	public GameObject btnRate;

	/// <summary>
	/// Static, so it outlives this object. Every UpgradeSceneRest handler sets it true, and nothing
	/// in this class sets it back to false.
	/// </summary>
	public static bool isClickIconUpgrade;

	public int processDownloadAsset;

	public GameObject popupNotJob;

	public GameObject CupcakeMachine;

	public GameObject btnCupcake;

	public GameObject iconDecorateBurger;

	public AudioSource audioMap;

	public AudioClip map_music;

	[SerializeField]
	private GameObject btnMembership;

	/// <summary>
	/// End of the wheel cooldown window, computed in OpenWheel from WheelTime or from the current
	/// time.
	/// </summary>
	private DateTime lastSavedTime;

	/// <summary>
	/// Start of the wheel cooldown window, read in OpenWheel from WheelDate or taken as the current
	/// time.
	/// </summary>
	private DateTime lastSavedDate;

	/// <summary>
	/// Seconds left in the wheel window when OpenWheel last ran with a saved WheelDate; it goes
	/// negative once the window has passed.
	/// </summary>
	private double totalSeconds;

	private bool _isShowsp;

	/// <summary>
	/// Filled by APICallBack from the friends response. HandleRequest searches it as well, so
	/// APICallBack has to run first.
	/// </summary>
	private List<string> friendsIds;

	private bool isRateClick;

	private static FacebookDelegate<IGraphResult> dfe;

	private void OnEnable()
	{
		// Turns multi-touch off, so the map reacts to a single touch only.
		Input.multiTouchEnabled = false;
		// Only a value of exactly 1 turns the snow effect on; this method never turns it off.
		if (GameSetting.TurnOnSnow == 1)
		{
			Snow.SetActive(value: true);
		}
		// These flags are reset on every enable, so the shared game state reads as out of gameplay
		// and not decorating whenever the map becomes active.
		GameSetting.inGamePlay = false;
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		instance = this;
		GameSetting.isDecorate = false;
		// The membership button is only hidden here; nothing in this class shows it again.
		if (!GameSetting.isShowSubcription)
		{
			btnMembership.SetActive(value: false);
		}
	}

	public void CheckWhatNew()
	{
		// Copies the coming-soon click counter from MenuController into GameConstan before the
		// button state is decided.
		GameConstan.num_click_comingSoon = MenuController.ComingSoon_Click;
		if (GameConstan.isWhatNewShow)
		{
			// The key includes the stored Version string, so a click recorded under one version
			// does not hide the button after Version changes. For example, with Version "2" the
			// key checked is "click_what_new2".
			if (PlayerPrefs.HasKey("click_what_new" + PlayerPrefs.GetString("Version")))
			{
				btnWhatNew.SetActive(value: false);
			}
			else
			{
				btnWhatNew.SetActive(value: true);
			}
		}
		else
		{
			btnWhatNew.SetActive(value: false);
		}
	}

	private void dailySpine()
	{
		// The bookkeeping runs only when HasTutorial returns false for both map tutorials.
		if (!TutorialController.HasTutorial("TutorialMap1") && !TutorialController.HasTutorial("TutorialMap2"))
		{
			// DateTime.Now.Day is the day of the month (1 to 31), so the same day number in
			// another month also counts as a match.
			int day = DateTime.Now.Day;
			// Two different keys are compared here: day_wacth_ads selects the first branch, and
			// dayWatchAdsOnMapInDay selects the daily reset.
			if (day == PlayerPrefs.GetInt("day_wacth_ads"))
			{
				// When the stored count has reached NumberWatchAds, it is written back as one
				// below that limit. For example, a limit of 5 with 5 stored gives 4.
				if (GameSetting.NumberWatchAds == PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"))
				{
					PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", GameSetting.NumberWatchAds - 1);
				}
				else
				{
					PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));
				}
			}
			else if (day != PlayerPrefs.GetInt("dayWatchAdsOnMapInDay"))
			{
				// On a new day number the count key is deleted, so later GetInt reads fall back to
				// 0. The day is then recorded, so the reset happens once per day.
				PlayerPrefs.DeleteKey("numberWatchAdsOnMapInDay");
				PlayerPrefs.SetInt("dayWatchAdsOnMapInDay", day);
			}
		}
	}

	public void OpenWheel()
	{
		// Plays the wheel button's tween on every call, whatever the cooldown state.
		wheelButton.transform.GetComponent<DOTweenAnimation>().DOPlay();
		// Records the day of the month only while SpineWhell_Open is absent; that key is removed
		// further down once the window has passed.
		if (!PlayerPrefs.HasKey("SpineWhell_Open"))
		{
			int day = DateTime.Now.Day;
			DataSyncUtils.SetInt("day_spine_open", day);
			PlayerPrefs.Save();
		}
		// With no saved WheelDate, the window is only computed in memory. Nothing is saved,
		// WheelCount is not increased and totalSeconds is left unchanged.
		if (!PlayerPrefs.HasKey("WheelDate"))
		{
			// FromOADate(ToOADate()) goes through an OLE Automation double, which rounds the time
			// to the millisecond.
			lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
			// With the ads debug flag set or in a debug build, the window is one minute instead of
			// 24 hours.
			if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
			{
				lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1.0).ToOADate());
			}
			else
			{
				lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24.0).ToOADate());
			}
		}
		else
		{
			if (PlayerPrefs.HasKey("WheelDate"))
			{
				// WheelDate and WheelTime are stored as OA date strings and read back through
				// WheelScene.ParseOADate.
				lastSavedDate = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelDate")));
			}
			else
			{
				lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
			}
			if (PlayerPrefs.HasKey("WheelTime"))
			{
				lastSavedTime = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelTime")));
			}
			else
			{
				lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24.0).ToOADate());
			}
			// WheelCount goes up each time OpenWheel runs with a saved WheelDate.
			int num = PlayerPrefs.GetInt("WheelCount");
			num++;
			DataSyncUtils.SetInt("WheelCount", num);
			DateTime now = DateTime.Now;
			// The remaining time is (end − start) − (now − start), which equals end − now. For
			// example, with start 10:00, end 10:00 the next day and now 16:00, this gives 24h − 6h
			// = 18h, or 64800 seconds.
			TimeSpan timeSpan = now.Subtract(lastSavedDate);
			TimeSpan timeSpan2 = lastSavedTime.Subtract(lastSavedDate);
			totalSeconds = (timeSpan2 - timeSpan).TotalSeconds;
			// Once the window has passed, SpineWhell_Open is removed, so the next call records the
			// day again.
			if (totalSeconds < 0.0 && PlayerPrefs.HasKey("SpineWhell_Open"))
			{
				DataSyncUtils.DeleteKey("SpineWhell_Open");
			}
		}
	}

	private void Start()
	{
		// PlayerPrefsX Levels defaults to 1. Below level 8 the cupcake machine and its button are
		// hidden; nothing here shows them at level 8 or above.
		if (PlayerPrefsX.GetInt("Levels", 1) < 8)
		{
			CupcakeMachine.SetActive(value: false);
			btnCupcake.SetActive(value: false);
		}
		// The rate button is shown only after the TutorialLevel13 key exists and before
		// isAlreadyRateGame is set.
		if (PlayerPrefs.HasKey("TutorialLevel13") && !PlayerPrefs.HasKey("isAlreadyRateGame"))
		{
			btnRate.SetActive(value: true);
		}
		else
		{
			btnRate.SetActive(value: false);
		}
		timecount = 0f;
		isCountTime = true;
		CheckWhatNew();
		PlayerGameData.UpDataToCloud();
		// dailySpine runs only while showSpinedaily is set. The flag is cleared right after,
		// whatever the tutorial keys say, so this happens at most once per time the flag is
		// raised.
		if (PlayerPrefs.HasKey("TutorialMap1") && PlayerPrefs.HasKey("TutorialMap2") && GameSetting.showSpinedaily)
		{
			dailySpine();
		}
		GameSetting.showSpinedaily = false;
		// Reads Levels through PlayerPrefs with a default of 0. The decorate icon shows from level
		// 7, the same limit LoadDecorateBurger checks.
		if (PlayerPrefs.GetInt("Levels") >= 7)
		{
			iconDecorateBurger.SetActive(value: true);
		}
		else
		{
			iconDecorateBurger.SetActive(value: false);
		}
		// DownloadAsset.isInMap is static, so the download check runs only on the first Start
		// until something else clears the flag.
		if (!DownloadAsset.isInMap)
		{
			DownloadAsset.isInMap = true;
			DownloadAsset.instance.CheckDownloadAsset();
		}
		StartCoroutine(InitData());
		TimerHeart.intance.LoadTimeBurn();
		SendTagOneSignal();
		LogIdRestaurantUnock();
	}

	private System.Collections.IEnumerator InitData()
	{
		// Waits for the end of the first frame before assigning the clip and starting playback.
		yield return new WaitForEndOfFrame();
		audioMap.clip = map_music;
		// The music volume is read from the saved setting, defaults to 1, and is also stored in
		// SettingSoundMusic.volumMusic.
		SettingSoundMusic.volumMusic = PlayerPrefsX.GetFloat(GameConstan.valeMusic, 1f);
		audioMap.volume = SettingSoundMusic.volumMusic;
		audioMap.Play();
	}

	public void PauseMusic()
	{
		audioMap.Pause();
	}

	public void CheckShowIconRes()
	{
		// Eight thresholds (16, 41, 71, 101, 131, 161, 191, 221) apply to indices 0 to 7. Below a
		// threshold, that index shows congtruongRes; at or above it, iconRestaurant. For example,
		// an unlock level of 45 shows icons 0 and 1 and congtruongRes 2 to 7.
		if (GameConstan.GetLevelUnlock() < 16)
		{
			congtruongRes[0].SetActive(value: true);
			iconRestaurant[0].SetActive(value: false);
		}
		else
		{
			congtruongRes[0].SetActive(value: false);
			iconRestaurant[0].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 41)
		{
			congtruongRes[1].SetActive(value: true);
			iconRestaurant[1].SetActive(value: false);
		}
		else
		{
			congtruongRes[1].SetActive(value: false);
			iconRestaurant[1].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 71)
		{
			congtruongRes[2].SetActive(value: true);
			iconRestaurant[2].SetActive(value: false);
		}
		else
		{
			congtruongRes[2].SetActive(value: false);
			iconRestaurant[2].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 101)
		{
			congtruongRes[3].SetActive(value: true);
			iconRestaurant[3].SetActive(value: false);
		}
		else
		{
			congtruongRes[3].SetActive(value: false);
			iconRestaurant[3].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 131)
		{
			congtruongRes[4].SetActive(value: true);
			iconRestaurant[4].SetActive(value: false);
		}
		else
		{
			congtruongRes[4].SetActive(value: false);
			iconRestaurant[4].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 161)
		{
			congtruongRes[5].SetActive(value: true);
			iconRestaurant[5].SetActive(value: false);
		}
		else
		{
			congtruongRes[5].SetActive(value: false);
			iconRestaurant[5].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 191)
		{
			congtruongRes[6].SetActive(value: true);
			iconRestaurant[6].SetActive(value: false);
		}
		else
		{
			congtruongRes[6].SetActive(value: false);
			iconRestaurant[6].SetActive(value: true);
		}
		if (GameConstan.GetLevelUnlock() < 221)
		{
			congtruongRes[7].SetActive(value: true);
			iconRestaurant[7].SetActive(value: false);
		}
		else
		{
			congtruongRes[7].SetActive(value: false);
			iconRestaurant[7].SetActive(value: true);
		}
	}

	private void CheckRewardOneSignal()
	{
	}

	public void avatarPosition()
	{
		int num = PlayerPrefsX.GetInt("Levels", 1);
		// The level is capped at 250 before it is turned into an index.
		if (num > 250)
		{
			num = 250;
		}
		// dragLevel holds level nodes starting at GridMapControl.levelStart, so the index is the
		// level minus that start. For example, levelStart 41 and level 45 give index 4. An index
		// outside the array hides the avatar and stops here.
		if (num - GridMapControl.levelStart >= GridMapControl.instance.dragLevel.Length || num - GridMapControl.levelStart < 0)
		{
			avatar.SetActive(value: false);
			return;
		}
		GameObject gameObject = GridMapControl.instance.dragLevel[num - GridMapControl.levelStart].gameObject;
		// Setting transform.parent keeps the world pose. The local position is then overwritten to
		// sit 70 units above the node.
		avatar.transform.parent = gameObject.transform;
		avatar.transform.localPosition = new Vector3(0f, 70f, 0f);
		avatar.SetActive(value: true);
	}

	public void GemsIAPScreen()
	{
		// gemChoose is set before ShopShow, which tells the shop which currency tab to open.
		GameConstan.gemChoose = true;
		GameSetting.ShopShow();
	}

	public void CoinsIAPShow()
	{
		GameConstan.gemChoose = false;
		GameSetting.ShopShow();
	}

	private System.Collections.IEnumerator LoadDataDB()
	{
		// Waits one second, then loads the scene named Wheel by name.
		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene("Wheel");
	}

	public void GetPublishPermission()
	{
		List<string> list = new List<string> { "publish_actions" };
		// Only a login with no error that was not cancelled continues to CheckAppRequests.
		FB.LogInWithPublishPermissions(list, delegate(ILoginResult loginResult)
		{
			if (string.IsNullOrEmpty(loginResult.Error) && !loginResult.Cancelled)
			{
				CheckAppRequests();
			}
		});
	}

	public void showTryOutNewGame()
	{
		Debug.LogError("showTryOutNewGame");
	}

	public void callComingSoon()
	{
		SoundManager.instance.SoundButtonClick();
		// Loads the prefab from Resources on every call and parents it under the object named
		// Canvas. Parenting keeps the world transform, so scale and position are reset to one and
		// zero afterwards.
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/CommingSoon")) as GameObject;
		gameObject.transform.parent = GameObject.Find("Canvas").transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.SetActive(value: true);
	}

	public void UpgradeSceneRest1()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 1;
		LevelScreen.SetDataBurger();
		// If Num_Levels is already 15 or more it becomes 15; otherwise the saved level is used,
		// capped at 15. For example, Num_Levels 3 with saved level 20 gives 15.
		if (GameSetting.Num_Levels >= 15)
		{
			GameSetting.Num_Levels = 15;
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
			if (GameSetting.Num_Levels >= 15)
			{
				GameSetting.Num_Levels = 15;
			}
		}
		// Scene 4 loads only once the TutorialUpgrade key exists. Otherwise the flags are set but
		// no scene change happens.
		if (PlayerPrefs.HasKey("TutorialUpgrade"))
		{
			loadingDay(base.transform.root, 0, 4);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest2()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		// Copies pan and dish counts from CakeShopData into GameSetting; the square pan count is
		// always 1. This handler leaves LoadData.levelScroll unchanged.
		GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
		GameSetting.Square_Pan_Num = 1;
		GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
		GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
		// Both branches assign the saved level. It is then capped at 40, and scene 6 loads only
		// when the result is above 16.
		if (GameSetting.Num_Levels > 15)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (GameSetting.Num_Levels >= 40)
		{
			GameSetting.Num_Levels = 40;
		}
		if (GameSetting.Num_Levels > 16)
		{
			loadingDay(base.transform.root, 0, 6);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest3()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 41;
		LevelScreen.SetDataMexican();
		// Num_Levels becomes the saved level, capped at 70. Scene 8 loads only once the
		// TutorialDay1Res3 key exists.
		if (GameSetting.Num_Levels > 40)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (GameSetting.Num_Levels >= 70)
		{
			GameSetting.Num_Levels = 70;
		}
		if (PlayerPrefs.HasKey("TutorialDay1Res3"))
		{
			loadingDay(base.transform.root, 0, 8);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest4()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 71;
		LevelScreen.SetDataDonut();
		// Num_Levels becomes the saved level, capped at 100. Scene 10 loads only once the
		// TutorialDay1Res4 key exists.
		if (GameSetting.Num_Levels > 70)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (GameSetting.Num_Levels >= 100)
		{
			GameSetting.Num_Levels = 100;
		}
		if (PlayerPrefs.HasKey("TutorialDay1Res4"))
		{
			loadingDay(base.transform.root, 0, 10);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest5()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 101;
		LevelScreen.SetDataDeli();
		// Num_Levels becomes the saved level, capped at 130. Scene 12 loads only once the
		// TutorialSeafoodDay1 key exists.
		if (GameSetting.Num_Levels > 100)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (GameSetting.Num_Levels >= 130)
		{
			GameSetting.Num_Levels = 130;
		}
		if (PlayerPrefs.HasKey("TutorialSeafoodDay1"))
		{
			loadingDay(base.transform.root, 0, 12);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest6()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 131;
		LevelScreen.SetDataSushi();
		// Num_Levels becomes the saved level with no cap. Scene 14 loads only when the PlayerPrefs
		// Levels value is above 221.
		if (GameSetting.Num_Levels > 130)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (PlayerPrefs.GetInt("Levels") > 221)
		{
			loadingDay(base.transform.root, 0, 14);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest7()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 161;
		LevelScreen.SetDataPizza();
		// Num_Levels becomes the saved level with no cap. Scene 16 loads only when the PlayerPrefs
		// Levels value is above 281.
		if (GameSetting.Num_Levels > 160)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (PlayerPrefs.GetInt("Levels") > 281)
		{
			loadingDay(base.transform.root, 0, 16);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRestMexican()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 16;
		LevelScreen.SetDataCakeShop();
		// Num_Levels becomes the saved level, capped at 40. Scene 6 loads only once the
		// TutorialRes2Day1 key exists.
		if (GameSetting.Num_Levels > 15)
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (GameSetting.Num_Levels >= 40)
		{
			GameSetting.Num_Levels = 40;
		}
		if (PlayerPrefs.HasKey("TutorialRes2Day1"))
		{
			loadingDay(base.transform.root, 0, 6);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateBurger()
	{
		// Below level 7 the click does nothing, not even the button sound.
		if (PlayerPrefs.GetInt("Levels") < 7)
		{
			return;
		}
		GameSetting.Num_Levels = 1;
		// While the burger bundle is null, the click type is recorded, the loading overlay is
		// shown, all bundles are unloaded and the burger bundle is read. The method then returns
		// without loading a scene, so the user has to click again after the read.
		if (GameSetting.bundleBurger == null)
		{
			DownloadAsset.typeClick = Type_Click.ClickDecorate;
			LoadingAssetBundle.intance.gameObject.SetActive(value: true);
			DownloadAsset.instance.UnloadAllBundle();
			DownloadAsset.instance.ReadBundeBurger();
			return;
		}
		// SetData runs before isDecorate is set; then scene 3 loads.
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 3);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateCake()
	{
		GameSetting.Num_Levels = 16;
		// The cake shop needs keyDownloadAsset of at least 1. The same pattern uses 2 for Mexican,
		// 3 for Donut, 4 for Subway, 5 for Seafood and 6 for Cream.
		int downloadIndex = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
		if (GameSetting.bundleCakeShop == null)
		{
			if (downloadIndex >= 1)
			{
				// If isReadCakeShop is set while the bundle is still null, the Unity cache is
				// cleared and the flag dropped. keyDownloadAsset is then set to 0, one below this
				// restaurant's requirement, and the download check runs again.
				if (DownloadAsset.isReadCakeShop)
				{
					Caching.ClearCache();
					DownloadAsset.isReadCakeShop = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 0);
					DownloadAsset.instance.CheckDownloadAsset();
				}
				else
				{
					DownloadAsset.typeClick = Type_Click.ClickDecorate;
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.UnloadAllBundle();
					DownloadAsset.instance.ReadBundeCakeShop();
				}
			}
			else if (!SkeletonIRVExample.isNetVerified())
			{
				DragSelectLevel.ShowPopupNeedIE();
			}
			else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
			{
				DownloadAsset.instance.CheckDownloadAsset();
			}
			return;
		}
		// With the bundle loaded, SetData runs, the shared flags are set and scene 5 loads.
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 5);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateSushi()
	{
		GameSetting.Num_Levels = 131;
		// Same path as the burger: a null bundle starts a read and returns. Otherwise scene 13
		// loads.
		if (GameSetting.bundleSushi == null)
		{
			DownloadAsset.typeClick = Type_Click.ClickDecorate;
			LoadingAssetBundle.intance.gameObject.SetActive(value: true);
			DownloadAsset.instance.UnloadAllBundle();
			DownloadAsset.instance.ReadBundeSushi();
			return;
		}
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 13);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateMexican()
	{
		GameSetting.Num_Levels = 41;
		int downloadIndex = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
		if (GameSetting.bundleMexican == null)
		{
			if (downloadIndex >= 2)
			{
				// Same path as the cake shop with a requirement of 2. The reset writes 1 to
				// keyDownloadAsset, and scene 7 loads once the bundle is present.
				if (DownloadAsset.isReadMexican)
				{
					Caching.ClearCache();
					DownloadAsset.isReadMexican = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 1);
					DownloadAsset.instance.CheckDownloadAsset();
				}
				else
				{
					DownloadAsset.typeClick = Type_Click.ClickDecorate;
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.UnloadAllBundle();
					DownloadAsset.instance.ReadBundeMexican();
				}
			}
			else if (!SkeletonIRVExample.isNetVerified())
			{
				DragSelectLevel.ShowPopupNeedIE();
			}
			else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
			{
				DownloadAsset.instance.CheckDownloadAsset();
			}
			return;
		}
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 7);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateDonut()
	{
		GameSetting.Num_Levels = 71;
		int downloadIndex = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
		if (GameSetting.bundleDonut == null)
		{
			if (downloadIndex >= 3)
			{
				// Same path with a requirement of 3. The reset writes 2 to keyDownloadAsset, and
				// scene 9 loads once the bundle is present.
				if (DownloadAsset.isReadDonut)
				{
					Caching.ClearCache();
					DownloadAsset.isReadDonut = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 2);
					DownloadAsset.instance.CheckDownloadAsset();
				}
				else
				{
					DownloadAsset.typeClick = Type_Click.ClickDecorate;
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.UnloadAllBundle();
					DownloadAsset.instance.ReadBundeDonut();
				}
			}
			else if (!SkeletonIRVExample.isNetVerified())
			{
				DragSelectLevel.ShowPopupNeedIE();
			}
			else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
			{
				DownloadAsset.instance.CheckDownloadAsset();
			}
			return;
		}
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 9);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateSubway()
	{
		GameSetting.Num_Levels = 101;
		int downloadIndex = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
		if (GameSetting.bundleSubway == null)
		{
			if (downloadIndex >= 4)
			{
				// Same path with a requirement of 4. The reset writes 3 to keyDownloadAsset, and
				// scene 11 loads once the bundle is present.
				if (DownloadAsset.isReadSubway)
				{
					Caching.ClearCache();
					DownloadAsset.isReadSubway = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 3);
					DownloadAsset.instance.CheckDownloadAsset();
				}
				else
				{
					DownloadAsset.typeClick = Type_Click.ClickDecorate;
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.UnloadAllBundle();
					DownloadAsset.instance.ReadBundeSubway();
				}
			}
			else if (!SkeletonIRVExample.isNetVerified())
			{
				DragSelectLevel.ShowPopupNeedIE();
			}
			else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
			{
				DownloadAsset.instance.CheckDownloadAsset();
			}
			return;
		}
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 11);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecoratePizza()
	{
		GameSetting.Num_Levels = 161;
		if (GameSetting.bundlePizza == null)
		{
			DownloadAsset.typeClick = Type_Click.ClickDecorate;
			LoadingAssetBundle.intance.gameObject.SetActive(value: true);
			DownloadAsset.instance.UnloadAllBundle();
			DownloadAsset.instance.ReadBundePizza();
			return;
		}
		// Unlike the other decorate handlers, endScaleGift is set before SetData. Scene 15 loads.
		GameSetting.endScaleGift = true;
		LevelScreen.SetData();
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 15);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateSeafood()
	{
		GameSetting.Num_Levels = 191;
		int downloadIndex = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
		if (GameSetting.bundleSeafood == null)
		{
			if (downloadIndex >= 5)
			{
				// Same path with a requirement of 5. The reset writes 4 to keyDownloadAsset, and
				// scene 17 loads once the bundle is present.
				if (DownloadAsset.isReadSeafood)
				{
					Caching.ClearCache();
					DownloadAsset.isReadSeafood = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 4);
					DownloadAsset.instance.CheckDownloadAsset();
				}
				else
				{
					DownloadAsset.typeClick = Type_Click.ClickDecorate;
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.UnloadAllBundle();
					DownloadAsset.instance.ReadBundeSeafood();
				}
			}
			else if (!SkeletonIRVExample.isNetVerified())
			{
				DragSelectLevel.ShowPopupNeedIE();
			}
			else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
			{
				DownloadAsset.instance.CheckDownloadAsset();
			}
			return;
		}
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 17);
		SoundManager.instance.SoundButtonClick();
	}

	public void LoadDecorateCream()
	{
		GameSetting.Num_Levels = 221;
		int downloadIndex = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
		if (GameSetting.bundleCream == null)
		{
			if (downloadIndex >= 6)
			{
				// Same path with a requirement of 6. The reset writes 5 to keyDownloadAsset, and
				// scene 19 loads once the bundle is present.
				if (DownloadAsset.isReadCream)
				{
					Caching.ClearCache();
					DownloadAsset.isReadCream = false;
					PlayerPrefs.SetInt("keyDownloadAsset", 5);
					DownloadAsset.instance.CheckDownloadAsset();
				}
				else
				{
					DownloadAsset.typeClick = Type_Click.ClickDecorate;
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.UnloadAllBundle();
					DownloadAsset.instance.ReadBundeCream();
				}
			}
			else if (!SkeletonIRVExample.isNetVerified())
			{
				DragSelectLevel.ShowPopupNeedIE();
			}
			else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
			{
				DownloadAsset.instance.CheckDownloadAsset();
			}
			return;
		}
		LevelScreen.SetData();
		GameSetting.endScaleGift = true;
		GameSetting.isDecorate = true;
		loadingDay(base.transform.root, 0, 19);
		SoundManager.instance.SoundButtonClick();
	}

	private System.Collections.IEnumerator LoadNewScene(int time, int idScene)
	{
		// Creates the loading prefab under Canvas and waits time seconds. It then starts the
		// asynchronous load, hands the operation to the LoadingAnimation among the prefab's
		// children, and yields every frame until the load is done.
		GameObject loading = UnityEngine.Object.Instantiate(Resources.Load("Prefab/loading")) as GameObject;
		loading.transform.parent = GameObject.Find("Canvas").transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(time);
		AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
		loading.GetComponentInChildren<LoadingAnimation>().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		// Only nextScene is used; transform and timeAnimation are ignored, and the scene change is
		// handed to GameSupport.GameSupportUI.
		GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
	}

	private void AvatarFB()
	{
	}

	public void ResetTimeAnimationHanh()
	{
		timecount = 0f;
	}

	public void CheckAppRequests()
	{
		MonoBehaviour.print("Fetching friends list");
		// Makes two separate Graph calls: the first stores the player's id in GameSetting.userID,
		// the second passes the friend list to APICallBack. Nothing here orders their callbacks.
		FB.API("me?fields=id", HttpMethod.GET, delegate(IGraphResult apiResult)
		{
			if (string.IsNullOrEmpty(apiResult.Error))
			{
				GameSetting.userID = apiResult.ResultDictionary["id"].ToString();
				Debug.Log("GameSetting.userID " + GameSetting.userID);
			}
		});
		FB.API("/me/friends?fields=id", HttpMethod.GET, APICallBack);
	}

	private void APICallBack(IGraphResult response)
	{
		// Parses the raw response with SimpleJSON and collects the id of every entry in the data
		// array.
		JSONNode jSONNode = JSON.Parse(response.RawResult.ToString());
		int count = jSONNode["data"].Count;
		friendsIds = new List<string>();
		for (int i = 0; i < count; i++)
		{
			string item = (string)jSONNode["data"][i]["id"];
			friendsIds.Add(item);
		}
		int num = 0;
		string text;
		List<string> list = new List<string>();
		foreach (string listFromPref in GetListFromPrefs())
		{
			text = string.Empty;
			// A stored invite id counts only if it exactly matches a friend id. Duplicate stored
			// ids are counted once each.
			text = friendsIds.Find((string x) => x.Equals(listFromPref));
			MonoBehaviour.print("tid " + text);
			if (!string.IsNullOrEmpty(text))
			{
				list.Add(text);
				num++;
			}
		}
		// Awards one gem per matched invite. For example, stored invites A, B and C with friends B
		// and C give 2 gems and leave only A stored.
		if (num > 0)
		{
			ClearRequests(list);
			GameConstan.AddGem(num, true);
			UnityAnalyticsManager.Whisk_earning(num);
		}
		// isLoginFB is written whether or not any invite matched.
		DataSyncUtils.SetInt("isLoginFB", 1);
	}

	private void HandleRequest(IGraphResult result)
	{
		// Only the first request in data is used, and it is processed only when its application id
		// equals FB.AppId.
		List<object> requests = (List<object>)result.ResultDictionary["data"];
		Dictionary<string, object> request = (Dictionary<string, object>)requests[0];
		Dictionary<string, object> application = (Dictionary<string, object>)request["application"];
		List<string> matchedIds = new List<string>();
		if (!application["id"].Equals(FB.AppId))
		{
			return;
		}
		if (result.Error != null)
		{
			Debug.Log(result.Error);
		}
		else
		{
			if (result.Error != null || string.IsNullOrEmpty(result.RawResult))
			{
				return;
			}
			int matched = 0;
			foreach (string listFromPref in GetListFromPrefs())
			{
				// Uses the same matching as APICallBack, but each match also sends a Graph DELETE
				// for the first request's id.
				string friendId = friendsIds.Find((string x) => x.Equals(listFromPref));
				if (string.IsNullOrEmpty(friendId))
				{
					continue;
				}
				string requestId = request["id"].ToString();
				FB.API(requestId, HttpMethod.DELETE);
				matchedIds.Add(friendId);
				Dictionary<string, object> fromUser = request["from"] as Dictionary<string, object>;
				string fromId = fromUser["id"].ToString();
				matched++;
			}
			if (matched > 0)
			{
				ClearRequests(matchedIds);
				GameConstan.AddGem(matched, true);
				UnityAnalyticsManager.Whisk_earning(matched);
			}
		}
	}

	/// <summary>
	/// This removes the matched ids from the stored invites, rewrites the rest as FBInvites0..n-1,
	/// and then stores n as the new invite count.
	/// </summary>
	private void ClearRequests(List<string> idsList)
	{
		List<string> listFromPrefs = GetListFromPrefs();
		// Old keys are deleted using the original count before filtering, so no key beyond the new
		// count is left behind. For example, 3 stored with 1 removed deletes keys 0 to 2, rewrites
		// 0 and 1, and stores a count of 2.
		for (int i = 0; i < listFromPrefs.Count; i++)
		{
			PlayerPrefs.DeleteKey("FBInvites" + i);
		}
		listFromPrefs.RemoveAll((string x) => idsList.Contains(x));
		for (int j = 0; j < listFromPrefs.Count; j++)
		{
			PlayerPrefs.SetString("FBInvites" + j, listFromPrefs[j]);
		}
		PlayerPrefs.SetInt("FacebookInvitesSent", listFromPrefs.Count);
	}

	private List<string> GetListFromPrefs()
	{
		// The count defaults to 0, which returns an empty list.
		int inviteCount = PlayerPrefs.GetInt("FacebookInvitesSent");
		List<string> list = new List<string>();
		for (int i = 0; i < inviteCount; i++)
		{
			list.Add(PlayerPrefs.GetString("FBInvites" + i));
			MonoBehaviour.print(list[i]);
		}
		return list;
	}

	public void SendRate()
	{
		// Without network, the popup is shown and the method stops before the click sound and the
		// rating flags.
		if (!SkeletonIRVExample.isNetVerified())
		{
			GameSetting.showNoInternetPopup();
			return;
		}
		SoundManager.instance.SoundButtonClick();
		isRateClick = true;
		// fromRate is cleared before RatingShow, so the rating popup sees the map button as the
		// source.
		RatingPopup.fromRate = false;
		GameSetting.RatingShow();
	}

	public void ShowShopPopup()
	{
		// Registers the new ShopManager with UIMapHandle and parents the shop under its canvas.
		// The shop starts at zero scale, and this method does not grow it.
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen") as GameObject);
		UIMapHandle.Instance.shopManager = gameObject.GetComponent<ShopManager>();
		gameObject.transform.parent = UIMapHandle.Instance.canvasParent.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	public void OnShowSpinWheel()
	{
		WheelScene.instance.OpenWheel();
		// Stores today's short date with 23:59:59, so OnCheckTimeOpen reports open again only
		// after local midnight.
		DataSyncUtils.SetString("TIME_SPIN_WHEEL", DateTime.Now.ToShortDateString() + " 23:59:59");
		UnityAnalyticsManager.Jackpot_wheel_displayed();
	}

	public bool OnCheckTimeOpen()
	{
		// With no stored value the time defaults to now, which gives zero or fewer seconds, so the
		// wheel counts as open. Parse uses the current culture, the same one ToShortDateString
		// used to write it. For example, a stored 23:59:59 checked at 20:00 gives 14399 seconds
		// and returns false.
		DateTime dateTime = DateTime.Parse(PlayerPrefs.GetString("TIME_SPIN_WHEEL", DateTime.Now.ToString()));
		TimeSpan timeSpan = dateTime - DateTime.Now;
		long num = Convert.ToInt64(timeSpan.TotalSeconds);
		if (num <= 0)
		{
			return true;
		}
		return false;
	}

	private void SendTagOneSignal()
	{
		// Sends the current heart count to OneSignal under the HEART tag.
		string text = GameConstan.GetHeart().ToString();
		if (!string.IsNullOrEmpty(text))
		{
			OneSignal.SendTag("HEART", text);
		}
	}

	private void LogIdRestaurantUnock()
	{
		// Maps the unlocked level to a tier from 1 to 9 using the same thresholds as
		// CheckShowIconRes. For example, 100 gives 4 and 221 gives 9.
		int levelUnlock = GameConstan.GetLevelUnlock();
		int num = 1;
		if (levelUnlock < 16)
		{
			num = 1;
		}
		else if (levelUnlock < 41)
		{
			num = 2;
		}
		else if (levelUnlock < 71)
		{
			num = 3;
		}
		else if (levelUnlock < 101)
		{
			num = 4;
		}
		else if (levelUnlock < 131)
		{
			num = 5;
		}
		else if (levelUnlock < 161)
		{
			num = 6;
		}
		else if (levelUnlock < 191)
		{
			num = 7;
		}
		else if (levelUnlock < 221)
		{
			num = 8;
		}
		else
		{
			num = 9;
		}
		string text = GameConstan.GetLevelOpen().ToString();
		// Sends the tier to Firebase as the REST_UNLOCKED user property.
		MyFirebase.getInstance().SetUserProperty("REST_UNLOCKED", num.ToString());
	}
}
