/*
 * Runs the shop panel: switching between gem, boost, free and bundle tabs, a daily free gift and a
 * rotating boost sale. OnEnable keeps the panel at scale zero, fills localized labels and starts a
 * half-second poll that recomputes both cooldowns. That poll also enables or disables the gift and
 * sale buttons and their red dots. Start registers the static instance, wires button listeners and
 * rebuilds the static list of unlocked boosts that the sale picker draws from. ActiveShop scales
 * the panel in, and ClosedPopup scales it out and may then show an interstitial. Cooldowns and
 * picks persist through PlayerPrefs and DataSyncUtils keys.
 */
using UnityEngine;
using GameSupport;
using DG.Tweening;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class ShopManager : MonoBehaviour
{
	[SerializeField]
	private Button btnTabGem;

	[SerializeField]
	private Button btnTabFree;

	[SerializeField]
	private Button btnTabBoost;

	[SerializeField]
	private Button btnTabBudles;

	[SerializeField]
	private Text txtSale;

	[SerializeField]
	private Text txtSale2;

	[SerializeField]
	private Text txtSale3;

	[SerializeField]
	private Text txtSales4;

	[SerializeField]
	private Text txtAllBoost1;

	[SerializeField]
	private Text txtAllBoost2;

	[SerializeField]
	private Text txtOrganic;

	[SerializeField]
	private Text txtTelfonCoating;

	[SerializeField]
	private Text txtHappyHour;

	[SerializeField]
	private Text txtLollipop;

	[SerializeField]
	private Text txtWarpSpeed;

	[SerializeField]
	private Text txtGroceries;

	[SerializeField]
	private Button btnDailyReward;

	[SerializeField]
	private Button btnRotationSale;

	[SerializeField]
	private Text txtDailyRewardTimer;

	[SerializeField]
	private Text txtRotationalSaleTimer;

	[SerializeField]
	private Image imgRibbonDailyReward;

	[SerializeField]
	private Image imgRedDotBundle;

	[SerializeField]
	private Image imgRedDotBoost;

	[SerializeField]
	private Image imgGiftDailyReward;

	public BoostShopControler boostShopController;


	[SerializeField]
	private GameObject tapGem;

	[SerializeField]
	private GameObject tapBoosts;

	[SerializeField]
	private GameObject tapFree;

	[SerializeField]
	private GameObject tapBundles;

	public GameObject layoutBoosts;

	public ScrollRect scrollBoost;

	[SerializeField]
	public GameObject popupBuyGem;

	[SerializeField]
	public GameObject popupBoostShop;

	[SerializeField]
	public GameObject popupFree;

	[SerializeField]
	public GameObject popuBundles;

	public Image imgBlack;

	public GameObject panelObject;


	public Sprite spriteDailyRewardEnable;

	public Sprite spriteDailyRewardDisable;

	public Sprite spriteGiftEnable;

	public Sprite spriteGiftDisable;

	public Sprite spriteSaleEnable;

	public Sprite spriteSaleDisable;


	/// <summary>
	/// Rewritten on every poll tick by OnEnableDailyReward or OnDisableDailyReward.
	/// </summary>
	public static bool dailyRewardAvailable;

	public static ShopManager intance;

	public IAPInfo iapInfo;

	/// <summary>
	/// Reset to NONE on each enable; ClosedPopup refreshes the map's heart popup only when it holds
	/// another value.
	/// </summary>
	public static IAP_BUY_TYPE iapBuyType;

	/// <summary>
	/// Time left until the saved timestamp; a negative value means the cooldown has passed.
	/// </summary>
	private TimeSpan deltaTimeDailyReward;

	private TimeSpan deltaTimeRotationalSale;

	/// <summary>
	/// Static and cleared at the start of OnInitBoost, so it reflects the unlocks known at the
	/// latest Start.
	/// </summary>
	public static List<KindBoost> listKindBoost = new List<KindBoost>();

    private KindBoost randomBoost;

	private IAP_TAB iapTab;

    public GameObject RewardLogin;
    public GameObject RewardGem;

    /// <summary>
    /// Counts interstitial attempts; reset on enable and after an ad is shown.
    /// </summary>
    private int coutNumberLoadAds;

    /// <summary>
    /// Read through PlayerPrefs but written through DataSyncUtils under the same key. The gift
    /// needs at least 2 wins, and claiming it sets the count back to 0.
    /// </summary>
    public static int totalWinLevel
    {
        get
        {
            return PlayerPrefs.GetInt("total_win_level_daily_rewad", 0);
        }
        set
        {
            DataSyncUtils.SetInt("total_win_level_daily_rewad", value);
        }
    }

    private void OnEnable()
	{
		iapBuyType = IAP_BUY_TYPE.NONE;
		// The panel stays invisible until ActiveShop sets the scale to one.
		transform.localScale = Vector3.zero;
		txtSale.text = LocalizationText.GetText("ui_18") + " 20%";
		txtSale2.text = LocalizationText.GetText("ui_18") + " 30%";
		txtSale3.text = LocalizationText.GetText("ui_18") + " 40%";
		txtSales4.text = LocalizationText.GetText("ui_18") + " 20%";
		OnSetText();
		// Unity stops this coroutine chain when ClosedPopup deactivates the object, so each enable
		// starts a fresh one.
		StartCoroutine(OnCountTime());
        coutNumberLoadAds = 0;
     
    }

	void Start ()
	{
        GameSetting._isIap = true;
        if (intance == null)
		{
			intance = this;
		}
		else
		{
			Destroy(intance.gameObject);
		}
		OnSettingButtons();
		OnInitBoost();
	}

	private void OnSetText()
	{
		txtOrganic.text = LocalizationText.GetText("ui_29") + " x3";
		txtTelfonCoating.text = LocalizationText.GetText("ui_31") + " x3";
		txtHappyHour.text = LocalizationText.GetText("ui_33") + " x3";
		txtLollipop.text = LocalizationText.GetText("ui_37") + " x3";
		txtWarpSpeed.text = LocalizationText.GetText("ui_35") + " x3";
		txtGroceries.text = LocalizationText.GetText("ui_39") + " x3";

		// Element 4 of each bundle reward array is the count shown after the X.
		txtAllBoost1.text = LocalizationText.GetText("ui_232") + " X" + GameSetting.rewardIAPBundles3[4];
		txtAllBoost2.text = LocalizationText.GetText("ui_232") + " X" + GameSetting.rewardIAPBundles4[4];
	}

	private void OnSettingButtons()
	{
		btnTabGem.onClick.AddListener(OnClickBtnTabGem);
		btnTabFree.onClick.AddListener(OnClickBtnTabFree);
		btnTabBoost.onClick.AddListener(OnClickBtnTabBoost);
		btnTabBudles.onClick.AddListener(OnClickBtnTabBundles);
		btnDailyReward.onClick.AddListener(OnClickDailyRewardBtn);
		btnRotationSale.onClick.AddListener(OnClickRotationScaleBtn);
	}

	private void OnClickBtnTabGem()
	{
		SetActiveLayout(IAP_TAB.TAB_GEM);
	}

	private void OnClickBtnTabFree()
	{
		SetActiveLayout(IAP_TAB.TAB_FREE);
	}

	private void OnClickBtnTabBoost()
	{
		SetActiveLayout(IAP_TAB.TAB_BOOST);
		if (Singleton<DailyRewardManager>.Instance.HasRotationalSale())
		{
			OnClickRotationScaleBtn();
		}
	}

	private void OnClickBtnTabBundles()
	{
		SetActiveLayout(IAP_TAB.TAB_BUNDLES);
	}

	private void OnClickDailyRewardBtn()
	{
		ModelReward reward = OnChooseReward();
		SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, reward, 7, null);
		
		// The next claim becomes possible at tomorrow's timestamp. Disabling right away keeps the
		// button from being used again before the next poll tick.
		DataSyncUtils.SetString ("TIME_DAILY_REWARD_IAP_BOX", TimeUtils.OnGetTomorrowTimestamp().ToString());
        totalWinLevel = 0;
        OnDisableDailyReward();

        // Only the reward kinds with a nonzero amount are logged, and at most one kind is set by
        // OnChooseReward.
        if (reward.whisk > 0)
		{
			ChangeLogHelper.AddChangeLog(EVENT_NAME.DAILY_FREE_GIFT, reward.whisk);
			MyFirebaseTracking.WhiskChange(EVENT_NAME.DAILY_FREE_GIFT, null, null, reward.whisk);
		}

		if (reward.coin > 0)
		{
			MyFirebaseTracking.CoinChange(EVENT_COIN.DAILY_FREE_GIFT, null, null, reward.coin);
		}
		UnityAnalyticsManager.IAP_store_free_gift_claimed();
	}

	private void OnClickRotationScaleBtn()
	{
		KindBoost kindBoost = OnGetRandomItem();
		if (kindBoost != KindBoost.None)
		{
			// The chosen boost is saved so the next pick can avoid repeating it.
			PlayerPrefs.SetString("ITEM_SALE_BOOST", kindBoost.ToString());
			boostShopController.OnShowSales(kindBoost);
		}
		UnityAnalyticsManager.IAP_store_rotational_sale_clicked();
		// Restarts the sale cooldown six hours from the click, whether or not a boost was found.
		DataSyncUtils.SetString("TIME_ROTATIONAL_SALE_IAP", DateTime.Now.AddHours(6.0).ToString());
	}

	/// <summary>
	/// Picks a sale boost at random from the unlocked list. With no saved pick, any entry can win,
	/// and a single entry is returned even if it matches the saved one. Otherwise up to 20 draws
	/// look for a boost other than the saved one. With the list {Boost1, Boost2, BoostIce} and
	/// Boost2 saved, the first non-Boost2 draw is returned; None comes back only if all 20 draws
	/// hit Boost2. Enum.Parse throws if the saved string is not a KindBoost name.
	/// </summary>
	public KindBoost OnGetRandomItem()
	{
		if (listKindBoost.Count == 0)
		{
			return KindBoost.None;
		}

		if (!PlayerPrefs.HasKey("ITEM_SALE_BOOST"))
		{
			return listKindBoost[UnityEngine.Random.Range(0, listKindBoost.Count)];
		}
		else
		{
			if (listKindBoost.Count == 1)
			{
				return listKindBoost[0];
			}
			else
			{
				int i = 0;
				string boost = PlayerPrefs.GetString("ITEM_SALE_BOOST");
				KindBoost currentBoost = (KindBoost) System.Enum.Parse(typeof(KindBoost), boost);
				for (; i < 20; i++)
				{
					randomBoost = listKindBoost[UnityEngine.Random.Range(0, listKindBoost.Count)];
					if (randomBoost != currentBoost)
					{
						return randomBoost;
					}
				}
				return KindBoost.None;
			}
		}
	}

	/// <summary>
	/// A boost is unlocked by the mere presence of its tutorial key, and list order follows these
	/// checks. After Clear, each Contains test is false, so every boost appears at most once.
	/// </summary>
	private void OnInitBoost()
	{
		listKindBoost.Clear();
		if (PlayerPrefs.HasKey("TutorialLevel12") && !listKindBoost.Contains(KindBoost.Boost1))
		{
			listKindBoost.Add(KindBoost.Boost1);
		}
		if (PlayerPrefs.HasKey("TutorialLevel6") && !listKindBoost.Contains(KindBoost.Boost2))
		{
			listKindBoost.Add(KindBoost.Boost2);
		}
		if (PlayerPrefs.HasKey("TutorialLevel19") && !listKindBoost.Contains(KindBoost.Boost3))
		{
			listKindBoost.Add(KindBoost.Boost3);
		}
		if (PlayerPrefs.HasKey("TutorialBoostHappyHour") && !listKindBoost.Contains(KindBoost.BoostIce))
		{
			listKindBoost.Add(KindBoost.BoostIce);
		}
		if (PlayerPrefs.HasKey("TutorialLevel8") && !listKindBoost.Contains(KindBoost.BoostCake))
		{
			listKindBoost.Add(KindBoost.BoostCake);
		}
		if (PlayerPrefs.HasKey("TutorialBoostGroceries") && !listKindBoost.Contains(KindBoost.BoostServeFast))
		{
			listKindBoost.Add(KindBoost.BoostServeFast);
		}
	}

	private IEnumerator OnCountTime()
	{
		// Reschedules itself every 0.5 s of real time, so the timers keep updating while the
		// game's time scale is zero.
		OnCountDownTimer();
		yield return new WaitForSecondsRealtime(0.5f);
		StartCoroutine(OnCountTime());
	}

	private void OnCountDownTimer()
	{
		DateTime time_reward = TimeUtils.OnGetTimeDailyRewardIAP();
		DateTime time_rotational = TimeUtils.OnGetTimeRotationalSaleIAP();
		deltaTimeDailyReward = time_reward - DateTime.Now;
		this.deltaTimeRotationalSale = time_rotational - DateTime.Now;
		// For example, if the reward time was 10:00 and it is now 10:05, the delta is minus five
		// minutes. The gift then enables with totalWinLevel 2 but stays disabled with 1.
		if (deltaTimeDailyReward.TotalSeconds < 0 && totalWinLevel >= 2)
		{
            OnEnableDailyReward();
        }
        else
		{
            OnDisableDailyReward();
        }

		// Expired with the TutorialLevel6 key present enables the sale. Expired without it
		// disables the sale with a refresh. Not yet expired disables it and shows the countdown.
		if (deltaTimeRotationalSale.TotalSeconds < 0)
		{
			if (PlayerPrefs.HasKey("TutorialLevel6"))
			{
				// Runs on every tick while the sale is available, so the saved sale item is
				// cleared each half second until a click sets a new cooldown.
				OnEnableRotationalSale();
			}
			else
			{
				OnDisableRotationalSale();
			}
		}
		else
		{
			OnDisableRotationalSale(false);
		}
	}

	private void OnEnableDailyReward()
	{
		dailyRewardAvailable = true;
		btnDailyReward.enabled = true;
		imgRibbonDailyReward.sprite = spriteDailyRewardEnable;
		imgGiftDailyReward.sprite = spriteGiftEnable;
		OnShowRedDotBundleTab();
	}

	private void OnDisableDailyReward()
	{
		dailyRewardAvailable = false;
		btnDailyReward.enabled = false;
		imgRibbonDailyReward.sprite = spriteDailyRewardDisable;
		imgGiftDailyReward.sprite = spriteGiftDisable;
		OnHideRedDotBundleTab();
	}

	private void OnShowRedDotBundleTab()
	{
		imgRedDotBundle.gameObject.SetActive(true);
	}

	private void OnHideRedDotBundleTab()
	{
		imgRedDotBundle.gameObject.SetActive(false);
	}

	private void OnShowRedDotBoostTab()
	{
		imgRedDotBoost.gameObject.SetActive(true);
	}

	private void OnHideRedDotBoostTab()
	{
		imgRedDotBoost.gameObject.SetActive(false);
	}

	private void OnEnableRotationalSale()
	{
		txtRotationalSaleTimer.text = LocalizationText.GetText("ui_25");
		btnRotationSale.enabled = true;
		btnRotationSale.image.sprite = spriteSaleEnable;
		boostShopController.OnInitDataItem();
		PlayerPrefs.DeleteKey("ITEM_SALE_BOOST");
		OnShowRedDotBoostTab();
	}

	private void OnDisableRotationalSale(bool refresh = true)
	{
		// Builds hh:mm:ss from the separate components; 5 h 3 min 7 s shows as 05:03:07.
		string s = (deltaTimeRotationalSale.Hours.ToString().PadLeft(2, '0') + ":" + deltaTimeRotationalSale.Minutes.ToString().PadLeft(2, '0') + ":" + deltaTimeRotationalSale.Seconds.ToString().PadLeft(2, '0'));
		btnRotationSale.enabled = false;
		btnRotationSale.image.sprite = spriteSaleDisable;
		if (refresh)
		{
			PlayerPrefs.DeleteKey("ITEM_SALE_BOOST");
			txtRotationalSaleTimer.text = LocalizationText.GetText("ui_25");
		}
		else
		{
			txtRotationalSaleTimer.text = s;
		}
		boostShopController.OnInitDataItem();
		OnHideRedDotBoostTab();
	}

	/// <summary>
	/// Rolls 0 to 99 and compares it against the percent fields in order, treating them as rising
	/// cumulative bounds. Because of &lt;=, coinPercent 30 covers rolls 0 to 30. With whiskPercent
	/// 50, a roll of 31 gives whisk. Each boost branch falls back to coin when the player's level
	/// is below that boost's unlock. A roll above boostTimePercent returns a reward with nothing
	/// set.
	/// </summary>
	private ModelReward OnChooseReward()
	{
		int randomPercent = UnityEngine.Random.Range(0, 100);
		ModelReward reward = new ModelReward();
		ModelReward p = DataManager.Instance.rewardDailyRewardIAP;
		if (randomPercent <= p.coinPercent)
		{
			reward.coin = p.coin;
		}
		else if (randomPercent <= p.whiskPercent)
		{
			reward.whisk = p.whisk;
		}
		else if (randomPercent <= p.boostIcePercent)
		{
			if (GameData.OnGetLevel() >= 10)
			{
				reward.boostIce = p.boostIce;
			}
			else
			{
				reward.coin = p.coin;
			}
		}
		else if (randomPercent <= p.boostCakePercent)
		{
			if (GameData.OnGetLevel() >= 8)
			{
				reward.boostCake = p.boostCake;
			}
			else
			{
				reward.coin = p.coin;
			}
		}
		else if (randomPercent <= p.boostServePercent)
		{
			if (GameData.OnGetLevel() >= 15)
			{
				reward.boostServe = p.boostServe;
			}
			else
			{
				reward.coin = p.coin;
			}
		}
		else if (randomPercent <= p.boostPanPercent)
		{
			if (GameData.OnGetLevel() >= 12)
			{
				reward.boostPan = p.boostPan;
			}
			else
			{
				reward.coin = p.coin;
			}
		}
		else if (randomPercent <= p.boostX2Percent)
		{
			if (GameData.OnGetLevel() >= 6)
			{
				reward.boostX2 = p.boostX2;
			}
			else
			{
				reward.coin = p.coin;
			}
		}
		else if (randomPercent <= p.boostTimePercent)
		{
            if (GameData.OnGetLevel() >= 19)
			{
				reward.boostTime = p.boostTime;
			}
			else
			{
				reward.coin = p.coin;
			}
		}
		return reward;
	}

	public void ActiveShop()
	{
		Debug.Log ("brivivik: ActiveShop");

		// Logs one analytics event for the recorded entry point, then clears it so a reopen
		// without a new source logs nothing.
		if (IAPControler.IAP_eventState == IAP_State.IAP_store_opened_during_gameplay) {
			UnityAnalyticsManager.IAP_store_opened_during_gameplay ();
		} else if (IAPControler.IAP_eventState == IAP_State.IAP_store_opened_upgrade_screen) {
			UnityAnalyticsManager.IAP_store_opened_upgrade_screen ();
		} else if (IAPControler.IAP_eventState == IAP_State.IAP_store_clicked_on_map_UI) {
			UnityAnalyticsManager.IAP_store_clicked_on_map_UI ();
		} else if (IAPControler.IAP_eventState == IAP_State.IAP_store_opened_customization_screen) {
			UnityAnalyticsManager.IAP_store_opened_customization_screen ();
		}
		IAPControler.IAP_eventState = IAP_State.None;

		transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.gameObject.SetActive(true);
		// The panel overshoots to 0.92 with an OutBack ease and then settles at 0.9.
		// SetUpdate(true) runs both tweens on unscaled time, so they also play while the game is
		// paused.
		panelObject.transform.DOScale(new Vector3(0.92f, 0.92f, 1f), GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
		{
			panelObject.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), GameSupportUI.timeStart2).SetUpdate(true);
		});
	}

	public void SetActiveLayout(IAP_TAB iapTab)
	{
		this.iapTab = iapTab;
		// Each tab shows exactly one popup and its own tab highlight, and only the free tab also
		// shows layoutBoosts.
		switch (iapTab)
		{
		case IAP_TAB.TAB_GEM:
			layoutBoosts.SetActive(false);
			popupBuyGem.SetActive(true);
			popupBoostShop.SetActive(false);
			popupFree.SetActive(false);
			popuBundles.SetActive(false);
			tapGem.SetActive(true);
			tapBoosts.SetActive(false);
			tapFree.SetActive(false);
			tapBundles.SetActive(false);
			UnityAnalyticsManager.IAP_store_opened();
			break;
		case IAP_TAB.TAB_BOOST:
			layoutBoosts.SetActive(false);
			popupBuyGem.SetActive(false);
			popupBoostShop.SetActive(true);
			popupFree.SetActive(false);
			popuBundles.SetActive(false);
			tapGem.SetActive(false);
			tapBoosts.SetActive(true);
			tapFree.SetActive(false);
			tapBundles.SetActive(false);
			if (Singleton<DailyRewardManager>.Instance.HasRotationalSale())
			{
				OnClickRotationScaleBtn();
			}
			UnityAnalyticsManager.Boost_store_opened();
			break;
		case IAP_TAB.TAB_FREE:
			layoutBoosts.SetActive(true);
			popupBuyGem.SetActive(false);
			popupBoostShop.SetActive(false);
			popupFree.SetActive(true);
			popuBundles.SetActive(false);
			tapGem.SetActive(false);
			tapBoosts.SetActive(false);
			tapFree.SetActive(true);
			tapBundles.SetActive(false);
			break;
		case IAP_TAB.TAB_BUNDLES:
			layoutBoosts.SetActive(false);
			popupBuyGem.SetActive(false);
			popupBoostShop.SetActive(false);
			popupFree.SetActive(false);
			popuBundles.SetActive(true);
			tapGem.SetActive(false);
			tapBoosts.SetActive(false);
			tapFree.SetActive(false);
			tapBundles.SetActive(true);
			break;
		}
	}

	IEnumerator OnResetScroll()
	{
		yield return new WaitForEndOfFrame();
		scrollBoost.verticalNormalizedPosition = 1f;
	}

	public void ClosedPopup()
	{
		// The backdrop, camera resize and close sound take effect at once. Deactivation, the heart
		// refresh and the ad check wait until the 0.25 s shrink completes.
		imgBlack.gameObject.SetActive(false);
		transform.DOScale(Vector3.zero, 0.25f).SetUpdate(true).OnComplete(delegate
		{
			transform.localScale = Vector3.zero;
			gameObject.SetActive(false);
			
			if (ShopManager.iapBuyType != IAP_BUY_TYPE.NONE)
			{
				if ((bool)UIMapHandle.Instance)
				{
					UIMapHandle.Instance.OnInitPopupHeartInfinite();
				}
			}
			
			if ((bool)MapController.instance)
			{
				if (GameSetting.ShowAdIntertitial(LocationAds.AfterShop))
				{
					LoadAndShowInterstitialScript();
				}
			}
		});

		if ((bool)UICameraHandle.Instance)
		{
			UICameraHandle.Instance.OnSetSizeCamera(false);
		}
		SoundManager.instance.SoundButtonClosed();
	}

    public void Tap_btn_click(int i)
    {
        SoundManager.instance.SoundButtonClick();
        GameConstan.gemChoose = false;
        GameConstan.boostChose = false;
        GameConstan.freeChose = false;
        GameConstan.bundlesChose = false;
        // All four flags are cleared first, so a value outside 1 to 4 leaves none chosen.
        if (i == 1)
        {
            GameConstan.gemChoose = true;
        }
        else if (i == 2)
        {
            GameConstan.boostChose = true;
        }
        else if (i == 3)
        {
            GameConstan.freeChose = true;
        }
        else if (i == 4)
        {
            GameConstan.bundlesChose = true;
        }
    }

    void LoadAndShowInterstitialScript()
    {
        // The counter rises on entry, and a retry is scheduled only while it is below 10. Starting
        // from 0, that means at most ten checks, nine load requests and one every 0.2 s, before it
        // gives up. Nothing is tried in debug builds or without internet.
        coutNumberLoadAds++;
        if (!Debug.isDebugBuild && SkeletonIRVExample.HasInternet())
        {
            if (ShowInterstitialScript.instance.hasInterstitialReady())
            {
                ShowInterstitialScript.instance.showInterstitial();
                coutNumberLoadAds = 0;  
			}
			else if (coutNumberLoadAds < 10)
            {
                ShowInterstitialScript.instance.loadInterstitial();
                Invoke("LoadAndShowInterstitialScript", 0.2f);
            }
        }
    }
}
