/*
 * Runs a reward-wheel popup whose cooldown window is kept in PlayerPrefs as two OLE Automation
 * date strings: "WheelDate" marks the start and "WheelTime" marks the end. OpenWheel compares that
 * window with the current time. If the window is over, it shows the free spin button; otherwise it
 * shows the "spin more" button. The "SpinTime" preference tracks the extra-spin step. At step 1
 * the button loads a rewarded video. Steps 2 to 6 each charge gems, priced by OnGetPriceForSpin,
 * and OnSettingButton rebuilds the button's single click handler for each step. Once a spin
 * elsewhere sets the static spinResult, Claim calls OnReward to pay out the prize and then sets
 * the button up for the next step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WheelScene : MonoBehaviour
{
	/// <summary>
	/// Only the first WheelScene to wake is stored; later instances leave the static instance
	/// unchanged.
	/// </summary>
	private void Awake()
	{
		if (WheelScene.instance == null)
		{
			WheelScene.instance = this;
		}
	}

	private void OnApplicationPause(bool isPause)
	{
		// Re-enables and unlocks the spin-more button on pause, but only while the wheel is
		// showing and the step is still 1, the video step.
		if (isPause && this.wheel.activeSelf && PlayerPrefs.GetInt("SpinTime") == 1)
		{
			this.spineMore.enabled = true;
			this.spineMore.interactable = true;
		}
	}

	private void Start()
	{
		this.OnInitData();
		if (PlayerPrefs.HasKey("WheelDate"))
		{
			// The dates are stored as OLE Automation doubles written with ToString, so parsing
			// accepts either a dot or a comma as the decimal separator.
			this.lastSavedDate = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelDate")));
			this.lastSavedTime = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelTime")));
			DateTime dateTime = DateTime.Now;
			TimeSpan timeSpan = dateTime.Subtract(this.lastSavedDate);
			TimeSpan timeSpan2 = this.lastSavedTime.Subtract(this.lastSavedDate);
			// Simplifies to end minus now, so a negative result means the window has passed. For
			// example, start 10:00, end 10:00 the next day, now 11:00 the next day: 24h − 25h =
			// −3600 seconds.
			this.totalSeconds = (timeSpan2 - timeSpan).TotalSeconds;
			if (this.totalSeconds < 0.0)
			{
				this.wheelTexture.color = Color.white;
			}
		}
		else
		{
			this.wheelTexture.color = Color.white;
		}
		this.onSetTextSpin();
	}

	private void OnEnable()
	{
		LocalizationText.GetLanguage();
	}

	/// <summary>
	/// Hides the wheel on every frame in which the tutorial-bonus or what's-new popup is active.
	/// </summary>
	private void Update()
	{
		if (TutorialBonus.intance != null && TutorialBonus.intance.gameObject.active)
		{
			this.wheel.SetActive(false);
		}
		if (UIWhatNews.intance != null && UIWhatNews.intance.gameObject.active)
		{
			this.wheel.SetActive(false);
		}
	}

	public string ToReadableString(TimeSpan span)
	{
		// Tests each part with Duration() and prints any zero part as "00", so 1h 2m 3s gives
		// "01:02:03" and 45s gives "00:00:45".
		string text = string.Format("{0}{1}{2}", (span.Duration().Hours > 0) ? string.Format("{0:00}:", span.Hours) : "00:", (span.Duration().Minutes > 0) ? string.Format("{0:00}:", span.Minutes) : "00:", (span.Duration().Seconds > 0) ? string.Format("{0:00}", span.Seconds) : "00");
		if (text.EndsWith(", "))
		{
			text = text.Substring(0, text.Length - 2);
		}
		if (string.IsNullOrEmpty(text))
		{
			text = "0";
		}
		return text;
	}

	/// <summary>
	/// Resumes the map music if it is not playing, then slides the wheel up to y=800 over 0.4s
	/// without regard to time scale. Only when that tween completes is the wheel hidden and, if
	/// requested, the level screen opened.
	/// </summary>
	public void CloseWheel()
	{
		bool flag = !MapController.instance.audioMap.isPlaying;
		if (flag)
		{
			MapController.instance.audioMap.UnPause();
		}
		LeanTween.moveLocalY(this.wheel, 800f, 0.4f).setUseEstimatedTime(true).setOnComplete(delegate()
		{
			this.wheel.SetActive(false);
			bool fromUgrade = LoadData.fromUgrade;
			if (fromUgrade)
			{
				LoadData.instance.CallLevelScreen();
			}
		});
		// OpenWheel checks this key; it is deleted again when a new window starts.
		DataSyncUtils.SetInt("SpineWhell_Open", 1);
		PlayerPrefs.Save();
		SoundManager.instance.SoundButtonClosed();
	}

	/// <summary>
	/// Hides the congratulations popup, clears the gem-purchase flag and pays the reward. It then
	/// switches to the spin-more button, whose handler is rebuilt from the current SpinTime.
	/// </summary>
	public void Claim()
	{
		this.congratsPopUp.SetActive(false);
		SpinWheel.spineBuyGem = false;
		int spinTime = PlayerPrefs.GetInt("SpinTime");
		this.closeButton.interactable = true;
		this.OnReward();
		this.onActiveSpinButton(false);
	}

	private void OnInitData()
	{
		this.onSetLoadingAds(false);
		// Depends on the spin-more button's layout: child 0 must hold the label Text and child 1
		// the gem Image.
		this.txtSpin = this.spineMore.transform.GetChild(0).GetComponent<Text>();
		this.rectSpin = this.txtSpin.transform.gameObject.GetComponent<RectTransform>();
		this.imgGem = this.spineMore.transform.GetChild(1).GetComponent<Image>();
		this.comeBackText.gameObject.SetActive(false);
	}

	private void OnUnlockButtons()
	{
		this.spineMore.enabled = true;
	}

	private void OnLockButtons()
	{
		this.spineMore.enabled = false;
	}

	/// <summary>
	/// Prize names are matched by substring in a fixed order, and the first match wins. A result
	/// containing both "spin" and "gems" therefore pays the "Get1Gem" amount. When no name matches,
	/// nothing is paid, but the button is still re-enabled.
	/// </summary>
	private void OnReward()
	{
		this.spineMore.enabled = true;
		if (WheelScene.spinResult.Contains("spin"))
		{
			this.onPlayEffect(false);
			int num = LoadData.instance.OnGetRewardItem("Get1Gem");
			GameConstan.AddGem(num, true);
			ChangeLogHelper.AddChangeLog(EVENT_NAME.SPINWHEEL_REWARD, num, string.Empty, string.Empty);
			MyFirebaseTracking.WhiskChange(EVENT_NAME.SPINWHEEL_REWARD, null, null, num);
			UnityAnalyticsManager.Whisk_earning_jackpot_wheel(num);
			UnityAnalyticsManager.Whisk_earning(num);
		}
		else
		{
			if (WheelScene.spinResult.Contains("coin1"))
			{
				int num2 = LoadData.instance.OnGetRewardItem("Coins");
				// The amount from the "Coins" entry is credited as endless tickets, not coins.
				SupportEndless.AddTicketEndless(num2);
				MyFirebaseTracking.TicketChange(EVENT_TICKET.SPINE_WHEEL, null, null, num2);
			}
			else
			{
				if (WheelScene.spinResult.Contains("gems"))
				{
					this.onPlayEffect(false);
					int num3 = LoadData.instance.OnGetRewardItem("Gems");
					GameConstan.AddGem(num3, true);
					ChangeLogHelper.AddChangeLog(EVENT_NAME.SPINWHEEL_REWARD, num3, string.Empty, string.Empty);
					MyFirebaseTracking.WhiskChange(EVENT_NAME.SPINWHEEL_REWARD, null, null, num3);
					UnityAnalyticsManager.Whisk_earning_jackpot_wheel(num3);
					UnityAnalyticsManager.Whisk_earning(num3);
				}
				else
				{
					bool flag4 = WheelScene.spinResult.Contains("jackpot");
					if (flag4)
					{
						// A "jackpot" result pays the "Heart" amount, credited as endless tickets.
						int num4 = LoadData.instance.OnGetRewardItem("Heart");
						SupportEndless.AddTicketEndless(num4);
						MyFirebaseTracking.TicketChange(EVENT_TICKET.SPINE_WHEEL, null, null, num4);
					}
					else
					{
						if (WheelScene.spinResult.Contains("instant"))
						{
							GameConstan.AddNumberFastCook(LoadData.instance.OnGetRewardItem("InstantCook"));
						}
						else
						{
							if (WheelScene.spinResult.Contains("organic"))
							{
								GameConstan.AddNumberDoubleCoin(LoadData.instance.OnGetRewardItem("EcoBooster"));
							}
							else
							{
								if (WheelScene.spinResult.Contains("teflon"))
								{
									GameConstan.AddNumberNotFire(LoadData.instance.OnGetRewardItem("Teflon"));
								}
								else
								{
									bool flag8 = WheelScene.spinResult.Contains("coin2");
									if (flag8)
									{
										// "coin2" pays the "TryAgain" amount as coins with the
										// coin effect; the amount is looked up again for each log
										// call.
										this.onPlayEffect(true);
										GameConstan.AddCoin(LoadData.instance.OnGetRewardItem("TryAgain"), true);
										UnityAnalyticsManager.Coin_earning(LoadData.instance.OnGetRewardItem("TryAgain"));
										UnityAnalyticsManager.Coin_earning_jackpot_wheel(LoadData.instance.OnGetRewardItem("TryAgain"));
										int num5 = LoadData.instance.OnGetRewardItem("TryAgain");
										MyFirebaseTracking.CoinChange(EVENT_COIN.SPIN_WHEEL, null, null, num5);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns a coin or gem effect under effectParent and locks the spin-more button. A 1-second
	/// DOTween delayed call that ignores time scale unlocks it again.
	/// </summary>
	private void onPlayEffect(bool isCoinEffect = true)
	{
		this.OnLockButtons();
		GameObject gameObject = null;
		if (isCoinEffect)
		{
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabCoinEffect, this.effectParent);
		}
		else
		{
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabGemEffect, this.effectParent);
		}
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.position = Vector3.zero;
		DOVirtual.DelayedCall(1f, delegate()
		{
			this.OnUnlockButtons();
		}, true);
	}

	/// <summary>
	/// num is the SpinTime step. Cases 2 to 6 charge the price of step num−1 and, on success,
	/// advance SpinTime to num+1. For example, step 2 charges OnGetPriceForSpin(1) and then stores
	/// 3. Any other value, such as 0 or the 8 that InitButton passes, matches no case and leaves
	/// the listener and text as they were.
	/// </summary>
	private void OnSettingButton(int num)
	{
		switch (num)
		{
		case 1:
			if (SkeletonIRVExample.HasInternet())
			{
				this.onRefreshText(LocalizationText.GetText("ui_11"), false);
				this.onSetButton(delegate
				{
					// Internet is checked again at click time, because the connection may have
					// dropped since the button was set up.
					if (SkeletonIRVExample.HasInternet())
					{
						// Resets the retry counter so every click gets the full number of load
						// attempts.
						this.coutNumberLoadAds = 0;
						this.OnLoadAndShowAd();
					}
					else
					{
						GameSetting.showNoInternetPopup();
					}
				});
			}
			else
			{
				// Without internet the video step is skipped: the step is raised to 2 and the
				// method recurses, so the button shows the first gem price instead.
				DataSyncUtils.SetInt("SpinTime", 2);
				this.OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
			}
			break;
		case 2:
			this.onSetButton(delegate()
			{
				SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(1), delegate()
				{
					DataSyncUtils.SetInt("SpinTime", 3);
				});
			});
			this.onRefreshText(this.OnGetPriceForSpin(1).ToString(), true);
			break;
		case 3:
			this.onSetButton(delegate()
			{
				SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(2), delegate()
				{
					DataSyncUtils.SetInt("SpinTime", 4);
				});
			});
			this.onRefreshText(this.OnGetPriceForSpin(2).ToString(), true);
			break;
		case 4:
			this.onSetButton(delegate()
			{
				SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(3), delegate()
				{
					DataSyncUtils.SetInt("SpinTime", 5);
				});
			});
			this.onRefreshText(this.OnGetPriceForSpin(3).ToString(), true);
			break;
		case 5:
			this.onSetButton(delegate()
			{
				SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(4), delegate()
				{
					DataSyncUtils.SetInt("SpinTime", 6);
				});
			});
			this.onRefreshText(this.OnGetPriceForSpin(4).ToString(), true);
			break;
		case 6:
			this.onSetButton(delegate()
			{
				SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(5), delegate()
				{
					DataSyncUtils.SetInt("SpinTime", 7);
				});
			});
			this.onRefreshText(this.OnGetPriceForSpin(5).ToString(), true);
			break;
		}
	}

	private void OnHideWatch()
	{
		this.txtGetFree.gameObject.SetActive(false);
		this.imgWatch.gameObject.SetActive(false);
		this.txtSpin.gameObject.SetActive(true);
		this.imgGem.gameObject.SetActive(true);
	}

	private void OnShowWatch()
	{
		this.txtGetFree.gameObject.SetActive(true);
		this.imgWatch.gameObject.SetActive(true);
		this.txtSpin.gameObject.SetActive(false);
		this.imgGem.gameObject.SetActive(false);
	}

	/// <summary>
	/// Uses the configured price when it is positive; otherwise the step number itself is the
	/// price. For example, if step 3 has a configured price of 0, the spin costs 3 gems.
	/// </summary>
	private int OnGetPriceForSpin(int _spinTime)
	{
		int num = LoadData.instance.OnGetPriceSpin(_spinTime);
		bool flag = num > 0;
		int result;
		if (flag)
		{
			result = num;
		}
		else
		{
			result = _spinTime;
		}
		return result;
	}

	/// <summary>
	/// Shows the loading overlay and polls for a ready rewarded video every 0.2s through Invoke by
	/// name. The counter is increased before each check, so there are at most 25 checks (about 5
	/// seconds). After that the counter resets and the overlay hides with no ad shown.
	/// </summary>
	private void OnLoadAndShowAd()
	{
		this.coutNumberLoadAds++;
		// This flag is set before the ad is shown, marking the spin wheel as the ad's requester.
		GameConstan.isSpinWheel = true;
		this.onSetLoadingAds(true);
		if (ShowRewardedVideoScript.instance.HasRewardedVideoReady())
		{
			this.onSetLoadingAds(false);
			ShowRewardedVideoScript.instance.ShowRewardedVideo(GameSupport.AdsRewardType.Spin);
			UnityAnalyticsManager.Watch_ads_jackpot_wheel();
		}
		else
		{
			if (this.coutNumberLoadAds < 25)
			{
				ShowRewardedVideoScript.instance.LoadRewardedVideo();
				base.Invoke("OnLoadAndShowAd", 0.2f);
			}
			else
			{
				this.coutNumberLoadAds = 0;
				this.onSetLoadingAds(false);
			}
		}
	}

	/// <summary>
	/// Clearing every listener first keeps exactly one handler on the button; passing null leaves
	/// the button with none.
	/// </summary>
	private void onSetButton(Action actionButton = null)
	{
		this.spineMore.onClick.RemoveAllListeners();
		if (actionButton != null)
		{
			this.spineMore.onClick.AddListener(delegate()
			{
				Action action = actionButton;
				if (action != null)
				{
					action.Invoke();
				}
			});
		}
	}

	public void RewardGemForVideo()
	{
		// At the video step a rewarded view buys a free spin. At any other step this only
		// refreshes the button for the current step.
		if (PlayerPrefs.GetInt("SpinTime") == 1)
		{
			this.onRefreshText(LocalizationText.GetText("732"), false);
			this.OnStartSpinWheel();
		}
		else
		{
			this.OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
		}
		// Restores audio that is fully muted (volume 0) to full volume.
		if (AudioListener.volume == 0f)
		{
			AudioListener.volume = 1f;
		}
	}

	/// <summary>
	/// Counts the spin for an achievement and a daily task, and moves SpinTime to 2 before spinning
	/// so the next extra spin costs gems.
	/// </summary>
	private void OnStartSpinWheel()
	{
		AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, true);
		DailyTaskControl.OnAddScore(DailyType.Type8, 1, true);
		DataSyncUtils.SetInt("SpinTime", 2);
		this.spinWheel.FreeSpinAds();
	}

	/// <summary>
	/// Passing false shows the free/watch visuals and hides the price text and gem; passing true
	/// does the opposite. The text is assigned in both cases.
	/// </summary>
	private void onRefreshText(string text, bool imgGemActive = false)
	{
		this.txtSpin.text = text;
		if (!imgGemActive)
		{
			this.OnShowWatch();
		}
		else
		{
			this.OnHideWatch();
		}
		this.imgGem.gameObject.SetActive(imgGemActive);
	}

	/// <summary>
	/// Records the opening day the first time a wheel is opened after a close. The rest of the
	/// method chooses between the spin button and the spin-more button based on the stored window,
	/// then resets the wheel angle.
	/// </summary>
	public void OpenWheel()
	{
		if (!PlayerPrefs.HasKey("SpineWhell_Open"))
		{
			int day = DateTime.Now.Day;
			DataSyncUtils.SetInt("day_spine_open", day);
			PlayerPrefs.Save();
		}
		if (!PlayerPrefs.HasKey("WheelDate"))
		{
			// The first-ever window is only kept in fields here, not saved. It lasts 1 minute in
			// debug builds or when the ads debug flag is set, and 24 hours otherwise.
			this.lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
			if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
			{
				this.lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1.0).ToOADate());
			}
			else
			{
				this.lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24.0).ToOADate());
			}
			if (!Debug.isDebugBuild)
			{
				GameSetting.LogEvent("WheelPlayed", 1f);
			}
			this.wheelTexture.color = Color.white;
			this.wheel.SetActive(true);
			// Starts the wheel above view at y=800 and slides it down to y=−50 in 0.4s.
			this.wheel.transform.localPosition = new Vector3(40f, 800f, 0f);
			LeanTween.moveLocalY(this.wheel, -50f, 0.4f).setUseEstimatedTime(true);
			this.wheelObjects.SetActive(true);
			this.spinButton.interactable = true;
			this.spineMore.interactable = false;
			this.spineMore.gameObject.SetActive(false);
		}
		else
		{
			if (PlayerPrefs.HasKey("WheelDate"))
			{
				this.lastSavedDate = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelDate")));
			}
			else
			{
				this.lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
			}
			if (PlayerPrefs.HasKey("WheelTime"))
			{
				this.lastSavedTime = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelTime")));
			}
			else
			{
				this.lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24.0).ToOADate());
			}
			// WheelCount goes up each time the wheel is opened with a stored window.
			int num = PlayerPrefs.GetInt("WheelCount");
			num++;
			DataSyncUtils.SetInt("WheelCount", num);
			DateTime dateTime = DateTime.Now;
			TimeSpan timeSpan = dateTime.Subtract(this.lastSavedDate);
			TimeSpan timeSpan2 = this.lastSavedTime.Subtract(this.lastSavedDate);
			this.totalSeconds = (timeSpan2 - timeSpan).TotalSeconds;
			// Once the window has passed, the free spin button is offered and both the open marker
			// and SpinTime are deleted, so a new step count begins.
			if (this.totalSeconds < 0.0)
			{
				if (!Debug.isDebugBuild)
				{
					GameSetting.LogEvent("WheelPlayed", 1f);
				}
				this.comeBackText.gameObject.SetActive(false);
				this.wheelTexture.color = Color.white;
				this.wheel.SetActive(true);
				this.wheel.transform.localPosition = new Vector3(40f, 800f, 0f);
				LeanTween.moveLocalY(this.wheel, -50f, 0.4f).setUseEstimatedTime(true);
				this.wheelObjects.SetActive(true);
				this.onActiveSpinButton(true);
				if (PlayerPrefs.HasKey("SpineWhell_Open"))
				{
					DataSyncUtils.DeleteKey("SpineWhell_Open");
				}
				bool flag11 = PlayerPrefs.HasKey("SpinTime");
				if (flag11)
				{
					DataSyncUtils.DeleteKey("SpinTime");
				}
			}
			else
			{
				this.comeBackText.gameObject.SetActive(false);
				this.wheelTexture.color = Color.white;
				this.wheel.SetActive(true);
				this.wheel.transform.localPosition = new Vector3(40f, 800f, 0f);
				LeanTween.moveLocalY(this.wheel, -50f, 0.4f).setUseEstimatedTime(true);
				this.wheelObjects.SetActive(true);
				this.onActiveSpinButton(false);
			}
		}
		this.spinWheel.SetAngle();
		this.closeButton.interactable = true;
	}

	/// <summary>
	/// Commas become dots and the result is parsed with the invariant culture, so "45123,5" and
	/// "45123.5" both give 45123.5. Empty or malformed text throws.
	/// </summary>
	public static double ParseOADate(string value)
	{
		return double.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Returns the seconds left until the stored end (negative once it has passed). Both keys must
	/// be stored, or the parse throws.
	/// </summary>
	public double onGetTimeLeft()
	{
		this.lastSavedDate = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelDate")));
		this.lastSavedTime = DateTime.FromOADate(WheelScene.ParseOADate(PlayerPrefs.GetString("WheelTime")));
		DateTime dateTime = DateTime.Now;
		TimeSpan timeSpan = dateTime.Subtract(this.lastSavedDate);
		TimeSpan timeSpan2 = this.lastSavedTime.Subtract(this.lastSavedDate);
		return (timeSpan2 - timeSpan).TotalSeconds;
	}

	/// <summary>
	/// Starts a new window at the current time: 60 seconds in debug builds or with the ads debug
	/// flag, 86400 otherwise. totalSeconds is left at about that value.
	/// </summary>
	public void onSaveTimeLeft()
	{
		this.lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
		if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
		{
			this.lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1.0).ToOADate());
		}
		else
		{
			this.lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24.0).ToOADate());
		}
		// ToString uses the current culture, which may write a comma as the decimal separator;
		// this is why ParseOADate accepts both.
		DataSyncUtils.SetString("WheelDate", this.lastSavedDate.ToOADate().ToString());
		DataSyncUtils.SetString("WheelTime", this.lastSavedTime.ToOADate().ToString());
		DateTime dateTime = DateTime.Now;
		TimeSpan timeSpan = dateTime.Subtract(this.lastSavedDate);
		TimeSpan timeSpan2 = this.lastSavedTime.Subtract(this.lastSavedDate);
		this.totalSeconds = (timeSpan2 - timeSpan).TotalSeconds;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Exactly one of the spin and spin-more buttons is shown and interactive. Showing spin-more
	/// also rebuilds its handler.
	/// </summary>
	private void onActiveSpinButton(bool activeSpinButton)
	{
		this.spinButton.gameObject.SetActive(activeSpinButton);
		this.spinButton.interactable = activeSpinButton;
		this.spineMore.gameObject.SetActive(!activeSpinButton);
		this.spineMore.interactable = !activeSpinButton;
		if (!activeSpinButton)
		{
			this.InitButton();
		}
	}

	private void InitButton()
	{
		// Steps 7 and above map to 8, which OnSettingButton does not handle, so the button keeps
		// its last handler and text.
		if (PlayerPrefs.GetInt("SpinTime") >= 7)
		{
			this.OnSettingButton(8);
		}
		else
		{
			this.OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
		}
	}

	/// <summary>
	/// Needs at least 4 slot labels and 9 reward labels. The raw numbers first written to reward
	/// labels 0 and 1 are overwritten below with an "x" prefix, while slot labels 0 and 1 keep the
	/// raw numbers.
	/// </summary>
	private void onSetTextSpin()
	{
		Text text = this.txtSpinSlot[0];
		int num = LoadData.instance.OnGetRewardItem("Coins");
		string text2 = num.ToString();
		this.txtSpinReward[0].text = text2;
		text.text = text2;
		Text text3 = this.txtSpinSlot[1];
		text2 = LoadData.instance.OnGetRewardItem("TryAgain").ToString();
		this.txtSpinReward[1].text = text2;
		text3.text = text2;
		Text text4 = this.txtSpinSlot[2];
		text2 = "x" + LoadData.instance.OnGetRewardItem("Gems").ToString();
		this.txtSpinReward[2].text = text2;
		text4.text = text2;
		Text text5 = this.txtSpinSlot[3];
		text2 = "x" + LoadData.instance.OnGetRewardItem("Get1Gem").ToString();
		this.txtSpinReward[7].text = text2;
		text5.text = text2;
		this.txtSpinReward[0].text = "x" + LoadData.instance.OnGetRewardItem("Coins");
		this.txtSpinReward[1].text = "x" + LoadData.instance.OnGetRewardItem("TryAgain");
		this.txtSpinReward[2].text = "x" + LoadData.instance.OnGetRewardItem("Gems");
		// Reward label order: 0 Coins, 1 TryAgain, 2 Gems, 3 Teflon, 4 EcoBooster, 5 InstantCook,
		// 6 Heart, and both 7 and 8 Get1Gem.
		this.txtSpinReward[3].text = "x" + LoadData.instance.OnGetRewardItem("Teflon");
		this.txtSpinReward[4].text = "x" + LoadData.instance.OnGetRewardItem("EcoBooster");
		this.txtSpinReward[5].text = "x" + LoadData.instance.OnGetRewardItem("InstantCook");
		this.txtSpinReward[6].text = "x" + LoadData.instance.OnGetRewardItem("Heart");
		this.txtSpinReward[8].text = "x" + LoadData.instance.OnGetRewardItem("Get1Gem");
	}

	private void OnSetTextLanguage()
	{
		string language = LocalizationText.GetLanguage();
		// Best-fit sizing is turned off for "JA" and "CN" and on for every other language.
		if (language.Equals("JA") || language.Equals("CN"))
		{
			this.txtJackpot.resizeTextForBestFit = false;
		}
		else
		{
			this.txtJackpot.resizeTextForBestFit = true;
		}
		this.txtJackpot.text = LocalizationText.GetText("856");
	}

	private void onSetLoadingAds(bool setActive)
	{
		this.loadingAds.SetActive(setActive);
	}

	private int OnGetRandomNum()
	{
		// The integer Range excludes its upper bound, so this returns 1 to 9.
		return UnityEngine.Random.Range(1, 10);
	}

	public static WheelScene instance;

	public GameObject prefabCoinEffect;

	public GameObject prefabGemEffect;

	public Text txtFreeSpin;

	public Text txtJackpot;

	public Text[] txtSpinSlot;

	public Text[] txtSpinReward;

	public Transform effectParent;

	[Header("SpinWheel Script")]
	public SpinWheel spinWheel;

	[Header("Wheel")]
	public GameObject wheel;

	[Header("Wheel")]
	public GameObject wheelObjects;

	[Header("Congratulations")]
	public GameObject congratsPopUp;

	[Header("Time Label")]
	[Header("DoTweenAnimations")]
	public DOTweenAnimation[] animations;

	[Header("Buttons")]
	public Button wheelButton;

	[Header("Buttons")]
	public Button spinButton;

	[Header("Buttons")]
	public Button closeButton;

	[Header("Buttons")]
	public Button spineMore;

	[Header("Buttons")]
	public Button btnSpin;

	[Header("Buttons")]
	public Button btnClaim;

	[Header("Text")]
	public Text comeBackText;

	[Header("Wheel Texture")]
	public Image wheelTexture;

	[SerializeField]
	private GameObject loadingAds;

	/// <summary>
	/// End of the cooldown window.
	/// </summary>
	private DateTime lastSavedTime;

	/// <summary>
	/// Start of the cooldown window.
	/// </summary>
	private DateTime lastSavedDate;

	[SerializeField]
	private AudioClip wheelCloseClip;

	/// <summary>
	/// Seconds from now to the window end; a negative value means a free spin is available.
	/// </summary>
	public double totalSeconds;

	public static bool add50coins;

	public static bool add1gem;

	public static bool add3gems;

	public static bool addboost1;

	public static bool addboost2;

	public static bool addboost3;

	public Image imgWatch;

	public Text txtGetFree;

	private Text txtSpin;

	private Image imgGem;

	/// <summary>
	/// Set outside this class; OnReward matches prize names against it by substring.
	/// </summary>
	public static string spinResult;

	/// <summary>
	/// Counts rewarded-video load checks for OnLoadAndShowAd; it resets at 25 or when a click
	/// starts a new attempt.
	/// </summary>
	private int coutNumberLoadAds;

	private RectTransform rectSpin;

	private Dictionary<string, object> parameters = new Dictionary<string, object>();
}
