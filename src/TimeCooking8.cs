/*
 * Runs a cooking timer with a clock display. Each playing frame adds deltaTime to _timeCook and
 * fills imgClockFull by deltaTime divided by _timeNum, and reaching _timeNum ends the current
 * phase. For Meat and Sucsage, the first completion plays "done", sets the parent DragButton8 flag
 * and restarts the clock with Time_Burn_Item as a burn countdown. A second completion while that
 * flag is set burns the item, sets hasBurn and may end the level. OnEnable resets the phase on
 * each show, and UsedBoostFastCook shortens the remaining time.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking8 : MonoBehaviour
{
	/// <summary>
	/// Once set, the completion branch in Update is skipped until OnEnable clears it again.
	/// </summary>
	public bool isDone;

	private float _timeCook;

	/// <summary>
	/// Length of the current phase in seconds. It is replaced by Time_Burn_Item after the first
	/// completion and cut by the boost. The fill rate divides by it.
	/// </summary>
	public float _timeNum;

	public Image imgClock;

	public Image imgClockEmpty;

	public Image imgClockFull;

	public Image img;

	[SerializeField]
	private GameObject fastCook;

	public AudioSource audio;

	public AudioClip sound_done;

	public AudioClip sound_cooking;

	[SerializeField]
	private Image _sodaEffect;

	private bool isSound_done;

	private GameObject ClockParent;

	/// <summary>
	/// Ensures only one scale-up then scale-down pulse runs at a time. It is cleared when the pulse
	/// starts and set again when the second tween finishes.
	/// </summary>
	private bool completeScale = true;

	public Spine.Unity.SkeletonGraphic FoodSpine;

	/// <summary>
	/// Refreshed from GameConstan.TimeBurnItem on each enable and used as the burn phase length.
	/// </summary>
	private float Time_Burn_Item;

	/// <summary>
	/// True during the burn countdown. It enables the red warning pulse in Update.
	/// </summary>
	private bool isComplete;

	public TimeCooking8.FoodOption _foodOption;

	protected DragButton8 _clickButton;

	protected GameManage _manage;

	/// <summary>
	/// Found on a parent on first use and cached. It holds the MeatCompletel and SucsageComplete
	/// flags that mark the phase.
	/// </summary>
	protected DragButton8 ClickButton
	{
		get
		{
			if (this._clickButton == null)
			{
				this._clickButton = base.transform.GetComponentInParent<DragButton8>();
			}
			return this._clickButton;
		}
	}

	/// <summary>
	/// Found by the "GameController" tag on first use and cached.
	/// </summary>
	protected GameManage Manage
	{
		get
		{
			if (this._manage == null)
			{
				this._manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return this._manage;
		}
	}

	public TimeCooking8()
	{
	}

	/// <summary>
	/// Acts only when the "TutorialBurn" key is absent and the win panel is not active. It pauses
	/// the game, creates a hand prefab under this item's parent, and adds a full-stretch tutorial
	/// panel under the GameManage object.
	/// </summary>
	private void CallTutorialBurn()
	{
		if (this.Manage._gameWin.active)
		{
			return;
		}
		if (!PlayerPrefs.HasKey("TutorialBurn"))
		{
			GameSetting._gameState = GameSetting.GameState.isPause;
			TutorialBurn.isTutorial = true;
			GameObject hand = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tutorial/hand"), Vector3.one, Quaternion.identity) as GameObject;
			hand.transform.parent = base.transform.parent;
			hand.transform.localPosition = new Vector3(-20f, 10f, 0f);
			hand.transform.localScale = Vector3.one;
			hand.name = "hand";
			GameObject tutorial = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tutorial/TutorialBurn"), Vector3.one, Quaternion.identity) as GameObject;
			tutorial.transform.parent = this.Manage.gameObject.transform;
			tutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
			tutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
			tutorial.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Resets the timer on every enable so a reused object starts a fresh phase. The clock3 sprites
	/// are used with fast cooking and clock1 otherwise, and only when UIGamePlay.instance exists.
	/// </summary>
	private void OnEnable()
	{
		this.isDone = false;
		this._timeCook = 0f;
		this.imgClockFull.fillAmount = 0f;
		if (GameConstan.fastCooking)
		{
			if (UIGamePlay.instance)
			{
				this.imgClock.sprite = UIGamePlay.instance.clock3;
				this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
		}
		else if (UIGamePlay.instance)
		{
			this.imgClock.sprite = UIGamePlay.instance.clock1;
			this.imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
			this.imgClockFull.sprite = UIGamePlay.instance.clock1_full;
		}
		this.audio.clip = this.sound_cooking;
		this.audio.loop = true;
		this.audio.volume = SettingSoundMusic.volumSound;
		if (this._foodOption == TimeCooking8.FoodOption.Coke)
		{
			this.audio.volume = SettingSoundMusic.volumSoundMax;
		}
		this.audio.Play();
		this.Time_Burn_Item = GameConstan.TimeBurnItem;
		this.isComplete = false;
	}

	public void SetAnimSpineFood(string nameAnim)
	{
		this.FoodSpine.startingAnimation = nameAnim;
		this.FoodSpine.startingLoop = false;
		this.FoodSpine.Initialize(true);
	}

	private void Start()
	{
		// Coke starts already finished: the parent dish gets id 14, the timer hides at once, and
		// isDone blocks the Update branch.
		if (this._foodOption == TimeCooking8.FoodOption.Coke)
		{
			base.transform.GetComponentInParent<DragOrderFood8>().idFood = 14;
			base.gameObject.SetActive(false);
			this.img.sprite = FoodManager8.intance.cream1;
			this.isDone = true;
		}
	}

	private void Update()
	{
		// Audio follows the game state every frame, even while the timer below is halted.
		if (GameSetting._gameState == GameSetting.GameState.isPlaying)
		{
			this.audio.UnPause();
		}
		else
		{
			this.audio.Pause();
		}
		if (GameSetting._gameState != GameSetting.GameState.isPlaying || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
		{
			return;
		}
		this._timeCook = this._timeCook + Time.deltaTime;
		if (this.imgClockFull.fillAmount < 0.75f)
		{
			this.imgClockFull.color = Color.white;
		}

		// The fill rises at 1/_timeNum per second, so _timeNum 4 adds 0.25 per second and fills in
		// 4 seconds, keeping pace with _timeCook.
		this.imgClockFull.fillAmount = this.imgClockFull.fillAmount + 1f / this._timeNum * Time.deltaTime;
		// In the burn phase, past three quarters of the countdown, the fill tints red and the
		// clock parent pulses to 1.2 and back to 0.9, 0.8 seconds each way.
		if (this.imgClockFull.fillAmount >= 0.75f && this.isComplete && this.imgClockFull.fillAmount < 1f)
		{
			ShortcutExtensions46.DOColor(this.imgClockFull, Color.red, 0.1f);
			if (this.completeScale)
			{
				this.completeScale = false;
				this.ClockParent = this.imgClock.transform.parent.gameObject;
				ShortcutExtensions.DOScale(this.ClockParent.transform, 1.2f, 0.8f).OnComplete(() => ShortcutExtensions.DOScale(this.ClockParent.transform, 0.9f, 0.8f).OnComplete(() => this.completeScale = true));
			}
		}
		// Swaps to the non-looping done sound when the fill equals exactly 1.
		if (this.imgClockFull.fillAmount == 1f)
		{
			this.audio.clip = this.sound_done;
			this.audio.loop = false;
			this.audio.volume = SettingSoundMusic.volumSound;
			this.audio.Play();
		}

		if (this._foodOption == TimeCooking8.FoodOption.Coke)
		{
			if (this._timeCook >= this._timeNum && !this.isDone)
			{
				base.transform.GetComponentInParent<DragOrderFood8>().idFood = 14;
				this._timeCook = 0f;
				base.gameObject.SetActive(false);
				SoundManager.instance.Sound_dinkDone();
				this.img.sprite = FoodManager8.intance.cream1;
				this.isDone = true;
			}
		}
		else if (this._timeCook >= this._timeNum && !this.isDone)
		{
			// Outside the tutorial, the elapsed time restarts for the next phase.
			if (!TutorialController.isTutorial)
			{
				this._timeCook = 0f;
			}
			if (GameConstan.fastCooking)
			{
				this.fastCook.SetActive(false);
			}
			if (this._foodOption == TimeCooking8.FoodOption.Meat)
			{
				// A set MeatCompletel means the meat already cooked, so this completion is the end
				// of the burn countdown.
				if (this.ClickButton.MeatCompletel)
				{
					// In the tutorial, or when not playing, the burn is skipped and the timer just
					// hides.
					if (TutorialRes8.isTutorial)
					{
						base.gameObject.SetActive(false);
						return;
					}
					if (GameSetting._gameState != GameSetting.GameState.isPlaying)
					{
						base.gameObject.SetActive(false);
						return;
					}
					this.SetAnimSpineFood("burn");
					GameSetting.hasBurn = true;
					this.ClickButton.burn = true;
					this.ClickButton.MeatCompletel = false;
					base.gameObject.SetActive(false);
					this.isDone = true;
					// On no-burn levels a burn loses the level unless the burn tutorial is active.
					// Endless levels always end with the NoBurn error.
					if (GameSetting.LevelNoBurn())
					{
						GameSetting.numTypeError = 1;
						if (!TutorialBurn.isTutorial)
						{
							GameSetting.numTypeError = 1;
							TopBar.instance.CallGameLost();
						}
					}
					AchievementControl.isBurn = true;
					if (GameSetting.isEndlessLv)
					{
						GameSetting.typeError = GameSetting.TypeError.NoBurn;
						TopBar.instance.CallGameLostEndless();
					}
					SupportTracking.item_fire++;
				}
				else
				{
					// First completion. With notFire the timer hides and there is no burn phase.
					// Otherwise the clock switches to the clock2 sprites and restarts at 0 with
					// the burn duration.
					this.SetAnimSpineFood("done");
					if (GameConstan.notFire)
					{
						base.gameObject.SetActive(false);
					}
					else
					{
						this._timeNum = this.Time_Burn_Item;
						this.isComplete = true;
						this.imgClock.sprite = UIGamePlay.instance.clock2;
						this.imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
						this.imgClockFull.sprite = UIGamePlay.instance.clock2_full;
						this.imgClockFull.fillAmount = 0f;
					}
					// Setting the flag routes the next completion into the burn branch above.
					this.ClickButton.MeatCompletel = true;
					if (TutorialRes8.isTutorial)
					{
						TutorialRes8.instance.handB1.SetActive(true);
					}
				}
			}
			else if (this._foodOption == TimeCooking8.FoodOption.Sucsage)
			{
				if (this.ClickButton.SucsageComplete)
				{
					if (GameSetting._gameState != GameSetting.GameState.isPlaying)
					{
						base.gameObject.SetActive(false);
						return;
					}
					// Sausage animation names carry the CakeShopData.CanolliUp suffix, so "burn2"
					// plays when it is 2.
					this.SetAnimSpineFood("burn" + CakeShopData.CanolliUp);
					GameSetting.hasBurn = true;
					this.ClickButton.burn = true;
					this.ClickButton.SucsageComplete = false;
					base.gameObject.SetActive(false);
					this.isDone = true;
					if (GameSetting.LevelNoBurn() && !TutorialBurn.isTutorial)
					{
						GameSetting.numTypeError = 1;
						TopBar.instance.CallGameLost();
					}
					AchievementControl.isBurn = true;
					if (GameSetting.isEndlessLv)
					{
						GameSetting.typeError = GameSetting.TypeError.NoBurn;
						TopBar.instance.CallGameLostEndless();
					}
					SupportTracking.item_fire++;
				}
				else
				{
					// In the tutorial the hint hand and bubble appear and the timer hides, yet the
					// done animation and flag are still applied.
					if (TutorialRes8.isTutorial)
					{
						TutorialRes8.instance.handB12.SetActive(true);
						TutorialRes8.instance.bubble12.SetActive(true);
						base.gameObject.SetActive(false);
					}
					this.SetAnimSpineFood("done" + CakeShopData.CanolliUp);
					if (GameConstan.notFire)
					{
						base.gameObject.SetActive(false);
					}
					else
					{
						this._timeNum = this.Time_Burn_Item;
						this.isComplete = true;
						this.imgClock.sprite = UIGamePlay.instance.clock2;
						this.imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
						this.imgClockFull.sprite = UIGamePlay.instance.clock2_full;
						this.imgClockFull.fillAmount = 0f;
					}
					this.ClickButton.SucsageComplete = true;
				}
			}
		}
		else if (GameConstan.notFire && !this.isDone && this._foodOption == TimeCooking8.FoodOption.Meat && this.ClickButton.MeatCompletel)
		{
			base.gameObject.SetActive(false);
		}
		else if (GameConstan.notFire && !this.isDone && this._foodOption == TimeCooking8.FoodOption.Sucsage && this.ClickButton.SucsageComplete)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Cuts the duration and rescales _timeCook so elapsed time matches the current fill. For
	/// example, _timeNum 8 at fill 0.5 becomes _timeNum 4 with _timeCook 2. Meat and Sucsage are
	/// only changed before their first completion; Coke always is.
	/// </summary>
	public void UsedBoostFastCook()
	{
		switch (this._foodOption)
		{
			case TimeCooking8.FoodOption.Meat:
			{
				if (!this.ClickButton.MeatCompletel)
				{
					this._timeNum = this._timeNum / 2f;
					this._timeCook = this.imgClockFull.fillAmount * this._timeNum;
					this.imgClock.sprite = UIGamePlay.instance.clock3;
					this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
					this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
				}
				break;
			}
			case TimeCooking8.FoodOption.Sucsage:
			{
				if (!this.ClickButton.SucsageComplete)
				{
					// Sucsage divides twice, quartering the duration, so 8 becomes 2.
					this._timeNum = this._timeNum / 2f;
					this._timeNum = this._timeNum / 2f;
					this._timeCook = this.imgClockFull.fillAmount * this._timeNum;
					this.imgClock.sprite = UIGamePlay.instance.clock3;
					this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
					this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
				}
				break;
			}
			case TimeCooking8.FoodOption.Coke:
			{
				this._timeNum = this._timeNum / 2f;
				this._timeCook = this.imgClockFull.fillAmount * this._timeNum;
				this.imgClock.sprite = UIGamePlay.instance.clock3;
				this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
				break;
			}
		}
	}

	/// <summary>
	/// Meat and Sucsage have a cook phase and then a burn phase; Coke finishes once.
	/// </summary>
	public enum FoodOption
	{
		Meat,
		Sucsage,
		Coke,
	}
}
