/*
 * Runs the countdown for one cooking item and reacts when it finishes. OnEnable resets the timer,
 * picks the duration from the item's FoodOption, and sets the clock sprites and cooking sound.
 * Update then advances the elapsed time and the clock fill at the same rate while the game is
 * playing. A soup machine fills free serving slots in GameManage and a coke item tags its parent
 * as soda. Fish or lobster on a pan goes through two phases: done, then, unless fire is off, a
 * burn countdown that ends in a burned dish and can lose the level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeCooking5 : MonoBehaviour {
	/// <summary>
	/// Selects both the cook duration read in OnEnable and the finish behaviour in Update. Meat and
	/// Sucsage are pan items with a done phase and a burn phase, while Coke and Machine finish
	/// once.
	/// </summary>
	public enum FoodOption
	{
		Meat = 0,
		Sucsage = 1,
		Coke = 2,
		Machine = 3
	}
	[SerializeField]
	private Image _sodaEffect;

	/// <summary>
	/// Set once the item has finished or burned, so Update will not finish it again until OnEnable
	/// clears the flag.
	/// </summary>
	public bool isDone;

	private float _timeCook;

	/// <summary>
	/// Length in seconds of the current phase: the cook time after OnEnable, then the burn time
	/// once a pan item is done.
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

	private bool isSound_done;

	private GameObject ClockParent;

	public int IDFood;

	private float Time_Burn_Item ;

	/// <summary>
	/// True during a pan item's burn phase; only then does the clock turn red and pulse.
	/// </summary>
	private bool isComplete;

	public FoodOption _foodOption;

	protected DragButton5 _clickButton;
	/// <summary>
	/// Found lazily on first use by searching this object and its parents, then cached. It holds
	/// the MeatCompletel and SucsageComplete flags that tell which phase a pan item is in.
	/// </summary>
	protected DragButton5 ClickButton
	{
		get
		{
			if (_clickButton == null)
			{
				_clickButton = transform.GetComponentInParent<DragButton5>();
			}
			return _clickButton;
		}
	}

	protected GameManage _manage;
	/// <summary>
	/// Looked up once by the GameController tag and then cached, so the first access needs an
	/// object with that tag to exist.
	/// </summary>
	protected GameManage Manage
	{
		get
		{
			if (_manage == null)
			{
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return _manage;
		}
	}

	/// <summary>
	/// Guards the clock pulse so that a new tween pair starts only after the previous 1.2-then-0.9
	/// cycle has completed.
	/// </summary>
	private bool completeScale = true;

	/// <summary>
	/// Runs each time the item is shown, so a reused object starts a fresh cook with its flags
	/// cleared, no elapsed time and an empty fill.
	/// </summary>
	void OnEnable()
	{
		isDone = false;
		_timeCook = 0f;
		imgClockFull.fillAmount = 0f;
		// Each cook takes the time bought for its pan or machine, halved while fast cooking is on,
		// as DragButton sets the burger's clocks.
		_timeNum = _foodOption == FoodOption.Meat ? GameSetting.TimeFish : _foodOption == FoodOption.Sucsage ? GameSetting.TimeShrimp
			: _foodOption == FoodOption.Coke ? GameSetting.TimeMachinCoke : GameSetting.TimeSoup2;

		// Fast cooking swaps in the clock3 art. The sprites are changed only when a UIGamePlay
		// instance exists.
		if (GameConstan.fastCooking)
		{
			_timeNum /= 2f;
			if (UIGamePlay.instance)
			{
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
		}
		else
		{
			if (UIGamePlay.instance)
			{
                imgClock.sprite = UIGamePlay.instance.clock1;
                imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock1_full;
            }
		}

		audio.clip = sound_cooking;
        // The cooking sound loops for the whole cook, except under a parent named Coke, where it
        // plays once. Coke items also play at the maximum sound volume.
        if (transform.parent.name == "Coke")
        {
            audio.loop = false;
        }
        else
        {
            audio.loop = true;
        }
		audio.volume = SettingSoundMusic.volumSound;
        if(_foodOption == FoodOption.Coke)
        {
            audio.volume = SettingSoundMusic.volumSoundMax;
        }
		audio.Play();


        Time_Burn_Item = GameConstan.TimeBurnItem;

        isComplete = false;
    }

    /// <summary>
    /// Start runs once, after the first enable. A coke item therefore begins hidden and already
    /// done, with id 9 on its DragOrderFood5, and later enables run a real cook through OnEnable.
    /// </summary>
    void Start()
	{
		if (_foodOption == FoodOption.Coke)
		{
			transform.GetComponentInParent<DragOrderFood5>().idFood = 9;
			gameObject.SetActive(false);
			isDone = true;
		}
	}

	void Update()
	{

        // The sound pauses when play is stopped and neither the Noel tutorial nor the VIP endless
        // tutorial is running; otherwise it resumes. So during those tutorials the sound keeps
        // playing even though the timer below is frozen.
        if(GameSetting._gameState != GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            audio.Pause();
        }
        else
        {
            audio.UnPause();
        }

		if (GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
		{
			_timeCook += Time.deltaTime;

			if (imgClockFull.fillAmount < 0.75f)
			{
				imgClockFull.color = Color.white;
			}

			// The fill grows by 1/_timeNum per second and is full after _timeNum seconds; with
			// _timeNum = 4 it rises by 0.25 per second. Image.fillAmount is clamped to the range 0
			// to 1.
			imgClockFull.fillAmount = imgClockFull.fillAmount + (1f / _timeNum) * Time.deltaTime;

			// In the burn phase, the last quarter of the clock turns red and the clock's parent
			// pulses to scale 1.2 and then 0.9, taking 0.8 s for each step.
			if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1f)
			{
				imgClockFull.DOColor(Color.red, 0.1f);
				if (completeScale)
				{
					completeScale = false;
					ClockParent = imgClock.transform.parent.gameObject;

					ClockParent.transform.DOScale(1.2f, 0.8f).OnComplete(() =>
					{
						ClockParent.transform.DOScale(0.9f, 0.8f).OnComplete(() => { completeScale = true; });
					});
				}
			}

			// Because fillAmount is clamped, this test holds from the frame the clock fills until
			// the fill is reset.
			if (imgClockFull.fillAmount == 1f)
			{
				audio.clip = sound_done;
				audio.loop = false;
				audio.volume = SettingSoundMusic.volumSound;
				audio.Play();

				
			}
           

			// A finished soup machine hands out soup with id 10, the same id OrderSoup uses.
			// Upgrade level 1 checks slot 0, level 2 checks slots 0–1 and level 3 checks slots
			// 0–2. Every checked slot whose List_Fried entry is 0 is shown, set to 1 and given id
			// 10. The machine state then returns to 0.
			if (_foodOption == FoodOption.Machine)
			{
				if (_timeCook >= _timeNum && !isDone)
				{
					_timeCook = 0f;
					gameObject.SetActive(false);
					SoundManager.instance.Sound_dinkDone();

                    if (GameSetting.SoupMachineUp == 1)
					{
						if (Manage.List_Fried["Fried0"] == 0)
						{
							Manage.List_Fried["Fried0"] = 1;
							Manage.Fried[0].SetActive(true);
							Manage.Fried[0].GetComponent<DragOrderFood5>().idFood = 10;
                            

						}
						Manage.StateMachine["Machine"] = 0;
					}
                    else if (GameSetting.SoupMachineUp == 2)
					{
						for (int i = 0; i < 2; ++i)
						{
							if (Manage.List_Fried["Fried" + i] == 0)
							{
								Manage.List_Fried["Fried" + i] = 1;
								Manage.Fried[i].SetActive(true);
								Manage.Fried[i].GetComponent<DragOrderFood5>().idFood = 10;
                                
							}
						}
						Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.SoupMachineUp == 3)
                    {
                        for (int i = 0; i < 3; ++i)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood5>().idFood = 10;
                                
                            }
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    isDone = true;
					audio.Pause();
				}

            }
			else if (_foodOption == FoodOption.Coke)
			{
				// A finished coke item tags its parent with id 9, the soda id OrderCoca uses, and
				// shows the soda1 sprite.
				if (_timeCook >= _timeNum && !isDone)
				{
					transform.GetComponentInParent<DragOrderFood5>().idFood = 9;
					_timeCook = 0f;
					gameObject.SetActive(false);
					SoundManager.instance.Sound_dinkDone();
					img.sprite = FoodManager5.instance.soda1;
					isDone = true;
				}
            }
            else if (_timeCook >= _timeNum && !isDone)
            {
                // Outside the restaurant tutorial the elapsed time restarts for the burn phase;
                // inside the tutorial it is kept.
                if(!TutorialRestaurant1.isTutorial)
                {
                    _timeCook = 0;
                }
                

				if (GameConstan.fastCooking)
				{
					fastCook.SetActive(false);
				}

				


				_timeNum = 7f;

				// A pan item reaches this point twice. The first time, its completion flag is
				// false, so it is marked done and, unless notFire is on, the clock restarts as a
				// burn countdown of Time_Burn_Item seconds. The second time, the flag is already
				// set, so the dish burns.
				if (_foodOption == FoodOption.Meat)
				{
					if (ClickButton.MeatCompletel)
					{
                        // In the restaurant tutorial, or once play has stopped, the clock just
                        // hides without burning the dish.
                        if(TutorialRestaurant1.isTutorial)
                        {
                            gameObject.SetActive(false);

                            return;
                        }
						if (GameSetting._gameState != GameSetting.GameState.isPlaying)
						{
							gameObject.SetActive(false);
							return;
						}
						FoodManager5.instance.SpineFishCook[IDFood].startingAnimation = "Fish" + GameSetting.FishUp + "-burn";
						FoodManager5.instance.SpineFishCook[IDFood].startingLoop = true;
						FoodManager5.instance.SpineFishCook[IDFood].Initialize(true);
						GameSetting.hasBurn = true;
						ClickButton.burn = true;
						ClickButton.MeatCompletel = false;
						gameObject.SetActive(false);
						isDone = true;

						// On levels that forbid burning, the level is lost unless the burn
						// tutorial is running. In endless mode any burn ends the run, with NoBurn
						// as the reason.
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
						FoodManager5.instance.SpineFishCook[IDFood].startingAnimation = "Fish" + GameSetting.FishUp + "-done";
						FoodManager5.instance.SpineFishCook[IDFood].startingLoop = true;
						FoodManager5.instance.SpineFishCook[IDFood].Initialize(true);
						// With notFire on, the clock hides instead of starting the burn countdown.
						if (GameConstan.notFire)
						{
							gameObject.SetActive(false);
						}
						else
						{
							_timeNum = Time_Burn_Item;
							isComplete = true;
							imgClock.sprite = UIGamePlay.instance.clock2;
							imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
							imgClockFull.sprite = UIGamePlay.instance.clock2_full;
							imgClockFull.fillAmount = 0;
						}
						// Because the flag is set here, the next time this timer runs out the dish
						// takes the burn branch above.
						ClickButton.MeatCompletel = true;

                        if(TutorialRestaurant1.isTutorial)
                        {
                            TutorialRestaurant1.instance.SetStep(27);
                        }
					}
				}
				else if (_foodOption == FoodOption.Sucsage)
				{
					if (ClickButton.SucsageComplete)
					{
						if (GameSetting._gameState != GameSetting.GameState.isPlaying)
						{
							gameObject.SetActive(false);
							return;
						}
						// Follows the same steps as the fish path, using lobster animations named
						// "lobter" plus ShrimpUp; for example, ShrimpUp = 2 gives "lobter2-burn".
						FoodManager5.instance.SpineLobsterCook[IDFood].startingAnimation = "lobter" + GameSetting.ShrimpUp + "-burn";
						FoodManager5.instance.SpineLobsterCook[IDFood].startingLoop = true;
						FoodManager5.instance.SpineLobsterCook[IDFood].Initialize(true);
						GameSetting.hasBurn = true;
						ClickButton.burn = true;
						ClickButton.SucsageComplete = false;
						gameObject.SetActive(false);
						isDone = true;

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
						FoodManager5.instance.SpineLobsterCook[IDFood].startingAnimation = "lobter" + GameSetting.ShrimpUp + "-done";
						FoodManager5.instance.SpineLobsterCook[IDFood].startingLoop = true;
						FoodManager5.instance.SpineLobsterCook[IDFood].Initialize(true);
						if (GameConstan.notFire)
						{
							gameObject.SetActive(false);
						}
						else
						{
							_timeNum = Time_Burn_Item;
							isComplete = true;
							imgClock.sprite = UIGamePlay.instance.clock2;
							imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
							imgClockFull.sprite = UIGamePlay.instance.clock2_full;
							imgClockFull.fillAmount = 0;
						}
						ClickButton.SucsageComplete = true;
					}
				}

			}
			else if (GameConstan.notFire && !isDone)
			{
				if (_foodOption == FoodOption.Meat)
				{
					if (ClickButton.MeatCompletel)
					{
						gameObject.SetActive(false);
					}
				}
				else if (_foodOption == FoodOption.Sucsage)
				{
					if (ClickButton.SucsageComplete)
					{
						gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Halves the remaining time without making the clock jump, by rescaling _timeCook so the
	/// elapsed fraction still equals the current fill. For example, _timeNum = 10 with a fill of
	/// 0.4 gives _timeNum = 5 and _timeCook = 2, leaving 3 s. Pan items are sped up only before
	/// they are done, so the burn countdown is never shortened.
	/// </summary>
	public void UsedBoostFastCook()
	{
		switch (_foodOption)
		{
			case FoodOption.Coke:
			case FoodOption.Machine:
				_timeNum = _timeNum / 2;
				_timeCook = imgClockFull.fillAmount * _timeNum;
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
				break;
			case FoodOption.Meat:
				if (!ClickButton.MeatCompletel)
				{
					_timeNum = _timeNum / 2;
					_timeCook = imgClockFull.fillAmount * _timeNum;
					imgClock.sprite = UIGamePlay.instance.clock3;
					imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
					imgClockFull.sprite = UIGamePlay.instance.clock3_full;
				}
				break;
			case FoodOption.Sucsage:
				if (!ClickButton.SucsageComplete)
				{
					_timeNum = _timeNum / 2;				
					_timeNum = _timeNum / 2;
					_timeCook = imgClockFull.fillAmount * _timeNum;
					imgClock.sprite = UIGamePlay.instance.clock3;
					imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
					imgClockFull.sprite = UIGamePlay.instance.clock3_full;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Shows the burn tutorial only when PlayerPrefs has no "TutorialBurn" key. It pauses play,
	/// sets the tutorial flag, places a hand pointer at the origin of this clock's parent, and
	/// stretches the tutorial screen over the GameManage object by zeroing its RectTransform
	/// offsets.
	/// </summary>
	void CallTutorialBurn()
    {
        
        if (!PlayerPrefs.HasKey("TutorialBurn"))
        {
            GameSetting._gameState = GameSetting.GameState.isPause;
            TutorialBurn.isTutorial = true;

            GameObject HandPointer = Instantiate(Resources.Load("Prefab/Tutorial/hand"), Vector3.one, Quaternion.identity) as GameObject;
            HandPointer.transform.parent = this.transform.parent;
            HandPointer.transform.localPosition = new Vector3(
                0.0f,
                0.0f,
                0
                );
            HandPointer.transform.localScale = Vector3.one;
            HandPointer.name = "hand";



            GameObject ScreenTutorial = Instantiate(Resources.Load("Prefab/Tutorial/TutorialBurn"), Vector3.one, Quaternion.identity) as GameObject;
            ScreenTutorial.transform.parent = Manage.gameObject.transform;
            ScreenTutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0.0f, 0.0f);
            ScreenTutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0.0f, 0.0f);
            ScreenTutorial.transform.localScale = Vector3.one;
        }
    }

	 /// <summary>
	 /// Together with ScaleCallBack2, this pulses the clock between scale 1.2 and 0.8, taking 0.8 s
	 /// per step. Each tween's completion starts the other, so the loop has no stop condition of
	 /// its own.
	 /// </summary>
	 private void ScaleCallBack (Image clock)
	{
		clock.transform.DOScale(1.2f, 0.8f).OnComplete(()=> {

				ScaleCallBack2(clock);

				Debug.LogError("complete");
			}
		);

		Debug.LogError("scale call back");

	}

	private void ScaleCallBack2 (Image clock)
	{
		clock.transform.DOScale(0.8f,0.8f).OnComplete ( () => { 
			
				ScaleCallBack(clock);
			}
		);

		Debug.LogError("scale call back2");
	}

	/// <summary>
	/// Shrinks the clock to scale 0.7 over one second.
	/// </summary>
	private void ScaleCallBack3()
	{
		imgClock.transform.DOScale(0.7f, 1f);
	}
}
