/*
 * Runs the map screen's HUD. Start plays an entry zoom, wires the email, login and quest-weekend
 * buttons, and decides whether the pantry pack button shows. It then starts InvokeRepeating timers
 * that refresh countdown texts and reset daily, weekend and weekly data whose deadlines are stored
 * as DateTime strings in PlayerPrefs and compared with DateTime.Now on every tick. Popups are
 * instantiated from prefabs under canvasParent. The shop is built hidden one frame after Start,
 * and OnShowShop relies on that having happened. Awake registers the static Instance and starts
 * downloading the sprite kept in spriteComingSoon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Linq;
using Facebook.Unity;

public class UIMapHandle : MonoBehaviour {
	public AchievementData achievementData;
	public UIAchievementAlert uiAchievementAlert;
	public UICoinIAP uiCoinIAP;
	public UIDailyHappiness uiDailyHappiness;
	public UIQuestWeekendHandle uiQuestWeekendHandle;
	/// <summary>
	/// Assigned by OnInitShop one frame after Start; it stays null until then.
	/// </summary>
	[HideInInspector] public ShopManager shopManager;
	[Header ("Prefab")]
	[SerializeField] private GameObject prefabLoading;
	[SerializeField] private GameObject prefabIAPScreen;
	[SerializeField] private GameObject prefabStarterPack;
	[SerializeField] private GameObject prefabNoInternet;

	[Header ("IAP Note")]
	[SerializeField] private Image imgSlideNote;
	[Header ("IAP Note")]
	[SerializeField] private Image imgGift;
	[SerializeField] private Text txtItemNote;
	[SerializeField] private RectTransform rectGiftParent;

	public Image imgOverlay;
	public GameObject canvasParent;
	public ItemUnlockHandle[] itemUnlockHandle;
	public GameObject mapBG;
	public Button btnEmailBox;
	public Button btnLogin;
	public GameObject emailBoxNote;

	[Header ("Daily Happiness")]
	public Button btnDailyHappiness;
	[Header ("Quest Weekend")]
	public Button btnQuestWeekend;
	public Text txtTimerQuestWeekend;
	[Header ("Pantry Region")]
	public Text txtCount;
	[Header ("Pantry Region")]
	public Text txtAdd;
	[Header ("Pantry Region")]
	public Text txtCoinPantryPack;
	public Button btnPantryPack;
	[Header ("Map Button")]
	public GameObject imgNoteShop;
	/// <summary>
	/// Set true on each OnCheckTimePassed tick while the pantry deadline lies ahead, and false by
	/// OnResetPantryPack.
	/// </summary>
	public bool pantryPackAvailable;

	/// <summary>
	/// Guards OnShowEffectSlideScrolling so the slide-in and gift loop start once, until
	/// DailyRewardAndRotationalSaleEffect clears it.
	/// </summary>
	private bool playingSideScrolling;
	[HideInInspector]
	public string textCount;
	[HideInInspector]
	public string countDownQuestWeekend;
	public Sprite spriteComingSoon;

	#region SINGLETON
	public static UIMapHandle Instance { get; private set; }

	/// <summary>
	/// The first instance becomes Instance and a later one destroys its own GameObject. The icon
	/// download is started here.
	/// </summary>
	private void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (gameObject);
		}
		StartCoroutine (IELoadIconSprite (urlTexture));
	}

	#endregion

	/// <summary>
	/// Checks connectivity before creating the email box under canvasParent, then asks it to fetch
	/// its items.
	/// </summary>
	void OnEmailBoxButtonClicked() {
		if (!SkeletonIRVExample.HasInternet()) {
			GameSetting.showNoInternetPopup ();
			return;
		}

		var emailBoxController = SingletonPersistent<UIManager>.Instance.CreateUIEmailBox(canvasParent.transform);
		emailBoxController.GetEmailItem();
	}

	void OnClickBtnLogin() {
		SingletonPersistent<UIManager>.Instance.CreateUILogin(canvasParent.transform, 6, null);
	}

	/// <summary>
	/// A SyncLoginType above zero hides the login button. Zero or below shows it.
	/// </summary>
	public void UpdateBtnLogin() {
		if (DataLoginUtils.SyncLoginType > 0) {
			btnLogin.gameObject.SetActive(false);
		} else {
			btnLogin.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The picture arrives through a callback. A non-null sprite is stored in GameSetting.AvataMe
	/// and pushed to AvatarFB when that instance exists, and a null result changes nothing.
	/// </summary>
	public void LoadFacebookProfilePicture() {
		if (SkeletonIRVExample.HasInternet ()) {
			SingletonPersistent<SocialManager>.Instance.facebookInstance.LoadFacebookProfilePicture (false, (facebookProfilePicture) => {
				if (facebookProfilePicture != null) { 
					GameSetting.AvataMe = facebookProfilePicture;
					if (AvatarFB.instance != null)
						AvatarFB.instance.avatar.sprite = GameSetting.AvataMe;
				}
			});
		}
	}

	/// <summary>
	/// Fetches only when a Facebook id is stored and the network is reachable.
	/// </summary>
	private void LoadFacebookProfile() {
		if (string.IsNullOrEmpty(DataLoginUtils.FacebookId) == false && 
			SkeletonIRVExample.HasInternet()) {
			LoadFacebookProfilePicture ();
		}
	}

	/// <summary>
	/// Order matters here: the buttons are wired before the timers start, and the shop is created
	/// one frame later through the OnInitData coroutine.
	/// </summary>
	void Start ()
    {
        DataManager.OnUnlockBackKey();

        if (SetData.startGame)
        {
            // The map starts scaled to 1.3 with time frozen. SetUpdate(true) runs the tween on
            // unscaled time. Without it the tween could not advance while timeScale is 0, so
            // OnComplete would never restore timeScale to 1.
            mapBG.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            Time.timeScale = 0;
            mapBG.transform.DOScale(Vector3.one, 1.5f).SetUpdate(true).OnComplete(delegate ()
            {
                Time.timeScale = 1;
            });
        }
		// Cleared so the zoom plays only after the flag was set, not on every return to the map.
		SetData.startGame = false;
		txtCoinPantryPack.text = GameSupport.GameData.totalCoinPantry.ToString ();
        OnSettingButtons();
        // The pantry pack appears from level 16 when GetLevelUnlock is above 15. Its countdown
        // then ticks every 0.5 seconds.
        if (GameSupport.GameData.OnGetLevel () >= 16 && GameConstan.GetLevelUnlock () > 15) {
            btnPantryPack.gameObject.SetActive (true);
            InvokeRepeating ("OnCheckTimePassed", 0f, 0.5f);
            OnPlayEffectCountUp ();
        } else
        {
            btnPantryPack.gameObject.SetActive (false);
		}

        OnCheckAndShowHappinessBtn();
		// Every 4 seconds this refreshes the slide note and checks the daily deadlines.
		InvokeRepeating ("OnCheckAndResetDataHappiness", 0, 4f);
		BeginCountDown ();
		StartCoroutine (OnInitData ());

        LoadFacebookProfile();

		UpdateBtnLogin ();
		UpdateEmailNote();
		GameSetting.CountBurger = 0;
		MapBtnIphoneX ();
    }

	/// <summary>
	/// A daily reward takes precedence over a rotational sale. With neither, the gift tween is
	/// killed with completion, the note is hidden and the guard is cleared, so a later offer can
	/// animate again.
	/// </summary>
	private void DailyRewardAndRotationalSaleEffect() {
		if (Singleton<DailyRewardManager>.Instance.HasDailyReward ()) {
			OnShowEffectSlideScrolling (true);
		} else if (Singleton<DailyRewardManager> .Instance.HasRotationalSale ()) {
			OnShowEffectSlideScrolling (false);
		} else {
			tweenerGift.Kill (true);
			imgSlideNote.gameObject.SetActive (false);
			playingSideScrolling = false;
		}
	}

	[SerializeField] private RectTransform[] listBtnLeft;
	[SerializeField] private RectTransform[] listBtnRight;

	/// <summary>
	/// On non-iPad screens the left buttons get x = 105 and the right ones x = -117, and each keeps
	/// its own y.
	/// </summary>
	private void MapBtnIphoneX() {
		if (!GameSetting.ScreenIpad ()) {
			for (int i = 0; i < listBtnLeft.Length; i++) {
				listBtnLeft [i].anchoredPosition = new Vector2 (105f, listBtnLeft [i].anchoredPosition.y);
			}
			for (int i = 0; i < listBtnRight.Length; i++) {
				listBtnRight [i].anchoredPosition = new Vector2 (-117f, listBtnRight [i].anchoredPosition.y);
			}
		}
	}

	private Tweener tweenerGift;
	/// <summary>
	/// The note text is updated on every call, but only the first call while playingSideScrolling
	/// is false animates. The note is placed at anchored x 70, then tweened over 1 second toward
	/// localPosition (70 - 75 = -5, y) with OutBack. After that the gift loop starts.
	/// </summary>
	private void OnShowEffectSlideScrolling(bool dailyGiftReward) {
		if (dailyGiftReward) {
			txtItemNote.text = LocalizationText.GetText ("ui_220");
		} else {
			txtItemNote.text = LocalizationText.GetText ("ui_43");
		}
		if (playingSideScrolling)
			return;
		
		imgSlideNote.GetComponent<RectTransform>().anchoredPosition = new Vector2(70.0f, imgSlideNote.GetComponent<RectTransform>().anchoredPosition.y);
		imgSlideNote.gameObject.SetActive(true);

		imgSlideNote.rectTransform.DOLocalMove(new Vector2(imgSlideNote.GetComponent<RectTransform>().anchoredPosition.x - 75.0f, imgSlideNote.GetComponent<RectTransform>().anchoredPosition.y), 1.0f).SetEase(Ease.OutBack).OnComplete(() => {
			ScaleGiftBoxOnShop();

			// Four seconds after the slide-in, the note is shifted back by 75, its image and
			// raycasts are disabled, and the gift parent moves to (-39, -32) over 0.5 seconds.
			DOVirtual.DelayedCall(4.0f, () => {
				imgSlideNote.GetComponent<RectTransform>().anchoredPosition = new Vector2(imgSlideNote.GetComponent<RectTransform>().anchoredPosition.x + 75.0f, imgSlideNote.GetComponent<RectTransform>().anchoredPosition.y);
				imgSlideNote.enabled = imgSlideNote.raycastTarget = false;
				rectGiftParent.DOAnchorPos(new Vector2(-39f, -32.0f), 0.5f);
			});
		});
		// Set right after the tween is scheduled and not on completion, so repeated 4-second ticks
		// do not restart the animation.
		playingSideScrolling = true; 
	}

	/// <summary>
	/// Each cycle is a chain of squash-and-stretch steps, and the last step calls this method
	/// again, so the loop never ends on its own. tweenerGift references only the first step of the
	/// most recent cycle.
	/// </summary>
	private void ScaleGiftBoxOnShop() {
		tweenerGift = imgGift.transform.DOScale(new Vector3(1f, 1.3f, 1f), 0.5f).SetDelay(0.3f).OnComplete(() => {

			imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() => {

				imgGift.transform.DOScale(new Vector3(1.3f, 1f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() => {

					imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() => {
						imgGift.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() => {

							imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() => {

								imgGift.transform.DOScale(new Vector3(1.3f, 1f, 1f), 0.3f).SetDelay(0.2f).OnComplete(() => {

									imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() => {

										imgGift.transform.DOScale(new Vector3(1f, 1.3f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() => {

											imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() => {

												imgGift.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() => {

													imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() => {

														ScaleGiftBoxOnShop ();
													});

												});
											});

										});
									});
								});
							});
						});
					});
				});
			});
		});
	}

	/// <summary>
	/// Kills the gift tween without completing it when the map object is destroyed.
	/// </summary>
	void OnDestroy() {
		tweenerGift.Kill (false);
	}

    void OnCheckAndShowHappinessBtn()
    {
        btnDailyHappiness.gameObject.SetActive(true);
    }

    /// <summary>
    /// Two deadlines are handled here. The IAP deadline is written as tomorrow when it is missing.
    /// Once it passes, ShopManager.totalWinLevel is reset and the key is deleted, so the next tick
    /// writes a fresh deadline.
    /// </summary>
    void OnCheckAndResetDataHappiness()
    {
        DailyRewardAndRotationalSaleEffect();

        if (!PlayerPrefs.HasKey("time_daily_reward_iap")) {
			DataSyncUtils.SetString ("time_daily_reward_iap", GameSupport.TimeUtils.OnGetTomorrowByDate(DateTime.Now).ToString());
		} else {
			var tomorrow = DateTime.Parse (PlayerPrefs.GetString ("time_daily_reward_iap", DateTime.Now.ToString ()));
			double seconds = (tomorrow - DateTime.Now).TotalSeconds;
			if (seconds <= 0) {
				ShopManager.totalWinLevel = 0;
				DataSyncUtils.DeleteKey ("time_daily_reward_iap");
			}
		}
		
        // While the daily-happiness panel is open, its data is left untouched.
        if (uiDailyHappiness.gameObject.activeSelf)
        {
            return;
        }

        // The deadline is the end of the day it was written. A value written at 10:00 becomes
        // today 23:59:59. After midnight the remainder is at most zero, so the win count and the
        // ItemDailyHappinessDone1 to ItemDailyHappinessDone5 flags are cleared. Deleting the key
        // lets the next tick store a new end-of-day deadline.
        if (PlayerPrefs.HasKey("TIME_DAILY_HAPPINESS"))
        {
            DateTime timePassed = DateTime.Parse(PlayerPrefs.GetString("TIME_DAILY_HAPPINESS", DateTime.Now.ToString()));
            long remainder = Convert.ToInt64((timePassed - DateTime.Now).TotalSeconds);

            if (remainder <= 0)
            {
                GameSupport.GameData.countTotalWinLevel = 0;

                for (int i = 1; i <= 5; i++)
                {
                    PlayerPrefs.DeleteKey("ItemDailyHappinessDone" + i);
                }

                DataSyncUtils.DeleteKey("TIME_DAILY_HAPPINESS");

                OnCheckAndShowHappinessBtn();
            }

        } else
        {
            DataSyncUtils.SetString("TIME_DAILY_HAPPINESS", DateTime.Now.ToShortDateString() + " 23:59:59");
        }

    }

    /// <summary>
    /// Ticks every 0.8 seconds. An expired deadline or a gift already received hides the button,
    /// resets quest data and cancels this repeating call.
    /// </summary>
    void OnCountDownQuestWeekend()
    {
        DateTime time = GameSupport.TimeUtils.OnGetTimeQuestWeekend();
        TimeSpan elapsedTime = time - DateTime.Now;
        bool isRecieved = Singleton<QuestWeekendManager>.Instance.IsRecievedGift();

        if (elapsedTime.TotalSeconds < 0 || isRecieved) {
            btnQuestWeekend.gameObject.SetActive (false);
            Singleton<QuestWeekendManager> .Instance.onResetData ();
			CancelInvoke ("OnCountDownQuestWeekend");
		} else {
			btnQuestWeekend.gameObject.SetActive (true);
			// Only the Hours, Minutes and Seconds components are used. A remaining span of 1 day
			// 2:03:04 therefore shows "02:03:04".
			countDownQuestWeekend = elapsedTime.Hours.ToString ().PadLeft (2, '0') + ":" + elapsedTime.Minutes.ToString ().PadLeft (2, '0') + ":" + elapsedTime.Seconds.ToString ().PadLeft (2, '0');
			txtTimerQuestWeekend.text = countDownQuestWeekend;
		}
    }

    public void OnSettingButtons()
    {
        // UIMapHandle.Start and GridMapControl.Start both call this, so the listeners are cleared first, not added twice.
        btnQuestWeekend.onClick.RemoveAllListeners();
        btnEmailBox.onClick.RemoveAllListeners();
        btnLogin.onClick.RemoveAllListeners();
        btnQuestWeekend.onClick.AddListener(OnClickBtnQuestWeekend);
		btnEmailBox.onClick.AddListener(OnEmailBoxButtonClicked);
		btnLogin.onClick.AddListener(OnClickBtnLogin);
    }

    /// <summary>
    /// OnShowQuestWeekend also calls this, because OnCountDownQuestWeekend may have cancelled
    /// itself.
    /// </summary>
    public void BeginCountDown()
    {
        InvokeRepeating("OnCountDownQuestWeekend", 0, .8f);
    }

    /// <summary>
    /// Picks a random unlocked, unfinished level and opens it. numberFrom is the first level of the
    /// bracket containing the current level, and a bracket counts only if its bundle is loaded.
    /// With level 50 and bundleMexican loaded, numberFrom is 41 and indexes 40 to 49 are scanned.
    /// If bundleMexican is null but bundleDonut is loaded, numberFrom becomes 71, the loop runs
    /// zero times and nothing opens.
    /// </summary>
    private void OnClickBtnQuestWeekend()
    {
        int numberFrom = 1;
        int level = GameSupport.GameData.OnGetLevel();
        if (level < 16)
        {
            numberFrom = 1;
        }
        else if (level < 41 && GameSetting.bundleCakeShop != null)
        {
            numberFrom = 16;
        }
        else if (level < 71 && GameSetting.bundleMexican != null)
        {
            numberFrom = 41;
        }
        else if (level < 101 && GameSetting.bundleDonut != null)
        {
            numberFrom = 71;
        }
        else if (level < 131 && GameSetting.bundleSubway != null)
        {
            numberFrom = 101;
        }
        else if (level < 161 && GameSetting.bundleCakeShop != null)
        {
            numberFrom = 131;
        }
        else if (level < 191 && GameSetting.bundleSeafood != null)
        {
            numberFrom = 161;
        }
        else if (DownloadAsset.isReadSeafood)
        {
            numberFrom = 191;
        }
        else
        {
            numberFrom = 1;
        }

        var dragLevels = new List<Action>();
        var levels = GridMapControl.instance.dragLevel;
        // The index is bounded both by the player's level and by the length of dragLevel.
        for (int i = numberFrom - 1; i < level; i++)
        {
            if (i > levels.Length - 1)
            {
                break;
            }

            if (!levels[i].unlock)
            {
                continue;
            }
            
            // Class 2 and higher levels among the first 15 are skipped until LevelUp15 is
            // recorded, unless unlock_aLl_level is set.
            if (levels[i].idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level && levels[i].idClass >= 2){
                continue;
            }

            if (levels[i].idClass >= 2 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
            {
                continue;
            }

            if (levels[i].idClass == 3 && !PlayerPrefs.HasKey("TutorialEnterStar2"))
            {
                continue;
            }

            // A level is skipped once it has three stars.
            int stars = PlayerPrefsX.GetInt("LevelUp" + levels[i].idLevel, 0);
            if (stars >= 3)
            {
                continue;
            }

            if (levels[i].idLevel >= 16 && GameSetting.bundleCakeShop == null)
            {
                continue;
            }
            dragLevels.Add(levels[i].ClickButton);
        }

        // With no candidates left, nothing happens and fromUgrade stays unchanged.
        if (dragLevels.Count == 0)
        {
            return;
        }
        int random = UnityEngine.Random.Range(0, dragLevels.Count);
        var selectedLevel = dragLevels[random];

        // Set before ClickButton runs, so the level load can see it.
        LoadData.fromUgrade = true;
        selectedLevel();
    }

    void OnHideOverlay()
    {
        imgOverlay.gameObject.SetActive(false);
    }

    void OnShowOverlay()
    {
        imgOverlay.gameObject.SetActive(true);
    }

    /// <summary>
    /// Finds the first handle whose unlockAtLevel is above the saved level, activates all its
    /// ingredient objects and stops. If every handle is already unlocked, nothing changes.
    /// </summary>
    void OnCheckShowUnlockItem()
    {
        int level = PlayerPrefs.GetInt("Levels", 1);
        for (int i = 0; i < itemUnlockHandle.Length; i++)
        {
            if(level < itemUnlockHandle[i].unlockAtLevel)
            {
                for (int j = 0; j < itemUnlockHandle[i].ingredientItem.Length; j++)
                {
                    itemUnlockHandle[i].ingredientItem[j].SetActive(true);
                }
                return;
            }
        }
    }

    public void OnClickGoogleSignIn()
    {
        SingletonPersistent<APIServerHandler>.Instance.LoginGoogleAccount();
    }

    public void OnClickFacebookSignIn()
    {
        SingletonPersistent<APIServerHandler>.Instance.LoginByFacebook();
    }

    public void OnShowCoinIAP()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            uiCoinIAP.gameObject.SetActive(true);
        } else
        {
            GameSetting.showNoInternetPopup();
        }
    }

    /// <summary>
    /// The popup is parented to the object named "Canvas" and starts at zero scale.
    /// </summary>
    public void OnInitPopupHeartInfinite()
    {
        GameObject popupHeart = Instantiate(Resources.Load("Prefab/Map/PopupInfiniteHeart") as GameObject);
        popupHeart.transform.parent = GameObject.Find("Canvas").transform;
        popupHeart.transform.localPosition = new Vector3(0, 0, 0);
        popupHeart.transform.localScale = new Vector3(0, 0, 0);
        popupHeart.SetActive(true);
    }

    /// <summary>
    /// Ticks every 0.5 seconds. The deadline is written once, as OnGetTomorrowByDate of the
    /// GetNextWeekday Sunday, and then kept until OnResetPantryPack deletes it.
    /// </summary>
    void OnCheckTimePassed()
    {
        DateTime friday = GameSupport.TimeUtils.GetNextWeekday(System.DateTime.Now, DayOfWeek.Sunday);
        DateTime tomorrow = GameSupport.TimeUtils.OnGetTomorrowByDate(friday);

        if (!PlayerPrefs.HasKey("TIME_PANTRY"))
        {
            PlayerPrefs.SetString("TIME_PANTRY", tomorrow.ToString());
        }

        DateTime timePassed = DateTime.Parse(PlayerPrefs.GetString("TIME_PANTRY", DateTime.Now.ToString()));
        TimeSpan elapsedTime = timePassed - DateTime.Now;

        if (elapsedTime.TotalSeconds <= 0) {
            OnResetPantryPack ();
        } else {
            // Whole days are shown rounded up. 2.3 days gives t2 = 2, which becomes 3, so the text
            // is "3 ui_55". Exactly 2.0 days stays 2. The text "1 ui_54" appears only at exactly
            // 1.0 day, since 1.2 days becomes 2. Under one day, for example 0.5, the text falls
            // through to HH:MM:SS.
            double total = elapsedTime.TotalDays;

            double t2 = (int)elapsedTime.TotalDays;
            if (total > t2 && total >= 1) {
                t2++;
                total = t2;
            } else if (total >= 1) {
                total = Math.Round (elapsedTime.TotalDays, MidpointRounding.AwayFromZero);
            }

            if (total > 1) {
                textCount = total + " " + LocalizationText.GetText ("ui_55");
            } else if (total == 1) {
                textCount = "1 " + LocalizationText.GetText ("ui_54");
            } else {
                textCount = elapsedTime.Hours.ToString ().PadLeft (2, '0') + ":" + elapsedTime.Minutes.ToString ().PadLeft (2, '0') + ":" + elapsedTime.Seconds.ToString ().PadLeft (2, '0');
            }
            pantryPackAvailable = true;

            txtCount.text = textCount;
        }
    }

	private const string urlTexture = "https://cdn.example/CiComing.png";
	/// <summary>
	/// On an error the message is logged and the existing sprite is kept. On success a 440 x 264
	/// rect from the texture origin becomes the sprite, with a bottom-left pivot. The request is
	/// disposed either way.
	/// </summary>
	IEnumerator IELoadIconSprite(string url) {

		WWW www = new WWW (url);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log (www.error);
		} else {
			Rect rt = new Rect (Vector2.zero, new Vector2 (440.0f, 264.0f));
			spriteComingSoon = Sprite.Create (www.texture, rt, Vector2.zero); 
		}
		www.Dispose ();
		yield break;
	}

	/// <summary>
	/// Clears the pantry coins and marks the pack unavailable. Deleting TIME_PANTRY makes the next
	/// tick store a new Sunday-based deadline.
	/// </summary>
	public void OnResetPantryPack()
    {
        GameSupport.GameData.totalCoinPantry = 0;
        pantryPackAvailable = false;
        txtCoinPantryPack.text = "0";
        DataSyncUtils.SetInt("first_time_unlock_pantry", 1);
        DataSyncUtils.DeleteKey("TIME_PANTRY");
    }

    public void OnShowDailyHappiness()
    {
        SoundManager.instance.SoundButtonClick();
        uiDailyHappiness.gameObject.SetActive(true);
    }

    public void OnHideDailyHappiness()
    {
        btnDailyHappiness.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restarts the countdown, because OnCountDownQuestWeekend may have cancelled its own repeating
    /// call.
    /// </summary>
    public void OnShowQuestWeekend()
    {
        uiQuestWeekendHandle.gameObject.SetActive(true);
        uiQuestWeekendHandle.m_CallBack = delegate () {
            LoadData.instance.CheckTutorial();
        };
        BeginCountDown();
    }

    /// <summary>
    /// Runs only when changeCoinPantry is set. It shows "+N", where N is Current_Coins plus
    /// totalCoinBonus, and floats the text up 50 units over 1 second while it fades over 1.5
    /// seconds, then hides it. The flag is cleared so the effect shows once.
    /// </summary>
    void OnPlayEffectCountUp()
    {
        if (GameSupport.GameData.changeCoinPantry)
        {
            txtAdd.gameObject.SetActive(true);
            txtAdd.text = "+" + (GameSetting.Current_Coins + AnimationWin.totalCoinBonus);
            txtAdd.GetComponent<RectTransform>().DOAnchorPos(new Vector2(txtAdd.GetComponent<RectTransform>().anchoredPosition.x, txtAdd.GetComponent<RectTransform>().anchoredPosition.y + 50), 1f);
            txtAdd.DOFade(0f, 1.5f).OnComplete(delegate()
            {
                txtAdd.gameObject.SetActive(false);
            });
            GameSupport.GameData.changeCoinPantry = false;
        }

    }
    
    public void OnLoadSceneAsync(int sceneID)
    {
        IELoadScene(sceneID);
    }

    /// <summary>
    /// Runs synchronously. It places the loading prefab under canvasParent and hands the scene id
    /// to its LoadingAnimation.
    /// </summary>
    void IELoadScene(int sceneID)
    {
        GameObject loadingApp = Instantiate(prefabLoading) as GameObject;
        loadingApp.transform.parent = canvasParent.transform;
        loadingApp.transform.localPosition = Vector3.zero;
        loadingApp.transform.localScale = Vector3.one;
        LoadingAnimation loadingApptAnimation = loadingApp.GetComponentInChildren<LoadingAnimation>();
        loadingApptAnimation.LoadNextScene(sceneID);
    }

    /// <summary>
    /// Waits for the end of the frame before building the shop.
    /// </summary>
    IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
        OnInitShop();
    }

    /// <summary>
    /// The shop is created inactive at zero scale, and its ShopManager is cached for OnShowShop.
    /// </summary>
    void OnInitShop()
    {
        GameObject iapScreen = Instantiate(prefabIAPScreen) as GameObject;
        shopManager = iapScreen.GetComponent<ShopManager>();
        iapScreen.transform.parent = canvasParent.transform;
        iapScreen.transform.localPosition = new Vector3(0, 0, 0);
        iapScreen.transform.localScale = new Vector3(0, 0, 0);
        iapScreen.SetActive(false);
    }

    /// <summary>
    /// Needs shopManager, so it must run after OnInitShop. It activates the shop, selects the tab,
    /// runs ActiveShop and refreshes the IAP info.
    /// </summary>
    public void OnShowShop(GameSupport.IAP_TAB tabIAP, Action callBack = null)
    {
        shopManager.gameObject.SetActive(true);
        shopManager.SetActiveLayout(tabIAP);
        shopManager.ActiveShop();
        shopManager.iapInfo.SetData();
    }


    /// <summary>
    /// Does nothing once is_buy_starter_pack exists. isScalePopup is set before the popup is
    /// instantiated.
    /// </summary>
    public void OnShowStarterPack()
    {
		if (PlayerPrefs.HasKey ("is_buy_starter_pack"))
			return;

        StarterPackControler.isScalePopup = true;
        GameObject popupStarter = Instantiate(prefabStarterPack) as GameObject;
        popupStarter.transform.parent = canvasParent.transform;
        popupStarter.transform.localScale = Vector3.one;
        popupStarter.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        popupStarter.name = "StarterPack";
    }

    public void OnShowNoInternet()
    {
        GameObject noInternetNote = Instantiate(prefabNoInternet) as GameObject;
        noInternetNote.transform.parent = canvasParent.transform;
        noInternetNote.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        noInternetNote.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

	public GameObject PopupNeeddIE;
	public GameObject PopupLoadData;
    public void OnShowWaitData() {
        GameObject b = Instantiate (PopupLoadData);
        b.transform.parent = canvasParent.transform;
        b.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
        b.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
        b.SetActive (true);
    }

	public void OnShowNeedIE() {
        GameObject b = Instantiate (PopupNeeddIE);
        b.transform.parent = canvasParent.transform;
        b.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
        b.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
        b.SetActive (true);
    }

	public GameObject PopupComming;
    public void OnShowCommingSoon()
    {
        GameObject commingSoon = Instantiate(PopupComming);
        commingSoon.transform.parent = canvasParent.transform;
        commingSoon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        commingSoon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        commingSoon.SetActive(true);
    }

	public GameObject PopupConfirmIAP;	

	/// <summary>
	/// Offline, the note keeps its current state. Otherwise the callback shows it only when the
	/// email count is above zero.
	/// </summary>
	public void UpdateEmailNote() {
		if (!SkeletonIRVExample.HasInternet ()) {
			return;
		}
		Singleton<EmailManager>.Instance.HasEmailItem ((int totalEmail) => {
			emailBoxNote.SetActive (totalEmail > 0);
		});
	}
}
