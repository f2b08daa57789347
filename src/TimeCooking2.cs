/*
 * Drives the countdown clock over one cooking station: a vanilla pan, a chocolate pan, a coffee
 * maker or a hole machine, chosen by _foodOption. OnEnable restarts the timer, picks the normal or
 * fast-cooking clock sprites and starts the looping cooking sound. Update then fills imgClockFull
 * so it is full after _timeNum seconds of play. For pans and the machine, a first expiry marks the
 * food done on the parent DragButton2; unless GameConstan.notFire is set, it also starts a burn
 * countdown whose expiry burns the food and can end the level. Coffee has no burn stage, and
 * UsedBoostFastCook halves the cooking time still remaining.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeCooking2 : MonoBehaviour
{
    [SerializeField] private Image _sodaEffect;
    /// <summary>
    /// Set once this timer's work is finished, either coffee ready or food burnt. It keeps Update
    /// from acting on a further expiry, and OnEnable clears it.
    /// </summary>
    public bool isDone;

    /// <summary>
    /// _timeCook counts seconds of play in the current stage. _timeNum is that stage's length; it
    /// is public and not set by OnEnable, and Update replaces it for the burn stage.
    /// </summary>
    private float _timeCook;
    public float _timeNum;

    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public Image img;

    [SerializeField] private GameObject fastCook;

    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;

    bool isSound_done;
    bool isAnimationDonut;

    /// <summary>
    /// Lets a new clock pulse start only after the previous scale to 1.2 and back to 0.9 has
    /// finished, so pulse tweens never overlap.
    /// </summary>
    private bool completeScale = true;
    private GameObject ClockParent;

    public int IDFood;

    /// <summary>
    /// Length of the burn stage, copied from GameConstan.TimeBurnItem on each enable.
    /// </summary>
    private float Time_Burn_Item;
    /// <summary>
    /// True during the burn stage; only then does the clock turn red and pulse.
    /// </summary>
    bool isComplete;

    protected DragButton2 _clickButton;
    /// <summary>
    /// The parent DragButton2 that holds the station's done and burnt flags. It is looked up on
    /// first use and cached, and Unity's overloaded null check makes it look up again if the cached
    /// object was destroyed.
    /// </summary>
    protected DragButton2 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = GetComponentInParent<DragButton2>();
            }
            return _clickButton;
        }
    }
    protected GameManage _manage;
    /// <summary>
    /// GameManage found on the object tagged GameController, cached the same way as ClickButton.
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
    public FoodOption _foodOption;
    /// <summary>
    /// Each activation starts a fresh cooking stage: fill and elapsed time are reset, isDone is
    /// cleared and the burn-stage flag is turned off. Fast cooking shows the clock3 sprites and
    /// normal cooking shows clock1; the sprites are left unchanged when UIGamePlay.instance is
    /// missing.
    /// </summary>
    private void OnEnable()
    {
        isDone = false;
        isAnimationDonut = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;
        if (GameConstan.fastCooking)
        {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
            }
            
        }
        else {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock1;
                imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock1_full;
            }
        }
        audio.clip = sound_cooking;
        audio.loop = true;
        audio.volume = SettingSoundMusic.volumSound;
        // Coffee plays its cooking loop at the maximum sound volume instead of the normal one.
        if (_foodOption == FoodOption.Coffe)
        {
            audio.volume = SettingSoundMusic.volumSoundMax;
        }
        audio.Play();
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }

    /// <summary>
    /// Coffee counts as ready from the start: the parent DragOderFood2 gets food id 12, the coffee
    /// sprite is shown and the timer hides itself. Start runs only once, after the first OnEnable.
    /// </summary>
    private void Start()
    {
        if (_foodOption == FoodOption.Coffe)
        {
            GetComponentInParent<DragOderFood2>().idFood = 12;
            this.gameObject.SetActive(false);
            img.sprite = FoodManage2.instance.coffe1;
            isDone = true;
        }
    }

    private void Update()
    {
        // Audio pauses whenever the game is not in the playing state, unless the TutorialNoel or
        // TutorialVipEndless tutorial is running. The clock advances only while the game is
        // playing and neither of those tutorials runs.
        if (GameSetting._gameState != GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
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
            if(imgClockFull.fillAmount < 0.75f)
            {
                imgClockFull.color = Color.white;
            }
            // The fill grows by deltaTime / _timeNum each frame, so it reaches 1 after _timeNum
            // seconds; with _timeNum = 4 it grows by 0.25 per second. Image keeps fillAmount
            // within 0 to 1.
            imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
            // In the last quarter of the burn stage the clock turns red and pulses. Below 0.75 the
            // white reset above applies again, which also clears the red once a stage restarts the
            // fill.
            if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1f)
            {
                imgClockFull.DOColor(Color.red, 0.1f);
                if (completeScale)
                {
                    completeScale = false;
                    ClockParent = imgClock.transform.parent.gameObject;
                    ClockParent.transform.DOScale(1.2f, 0.8f).OnComplete(()=> {
                        ClockParent.transform.DOScale(0.9f, 0.8f).OnComplete(()=> {
                            completeScale = true;
                        });
                    });
                }
            }
            
            // The exact comparison can match because fillAmount is clamped at 1. The non-looping
            // done sound then replaces the cooking loop, at the normal volume.
            if(imgClockFull.fillAmount == 1f)
            {
                audio.clip = sound_done;
                audio.loop = false;
                audio.volume = SettingSoundMusic.volumSound;
                audio.Play();
            }

            // Coffee finishes on its first expiry: food id 12 goes to the parent, SoundManager
            // plays the drink-done sound, the coffee sprite is shown and the clock hides.
            if (_foodOption == FoodOption.Coffe)
            {
                if (_timeCook >= _timeNum && !isDone)
                {
                    GetComponentInParent<DragOderFood2>().idFood = 12;
                    _timeCook = 0;
                    this.gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();
                    img.sprite = FoodManage2.instance.coffe1;
                    isDone = true;
                }
            }
            else
            {
                // First or second expiry for the other stations; the completion flag on
                // ClickButton tells the cooking stage from the burn stage.
                if (_timeCook >= _timeNum && !isDone)
                {
                    _timeCook = 0;
                    if (GameConstan.fastCooking)
                    {
                        fastCook.SetActive(false);
                    }
                    // The stage length becomes 7 here. The burn-stage setup below overwrites it
                    // with Time_Burn_Item, so 7 remains only on paths that start no burn stage.
                    _timeNum = 7;
                    if (_foodOption == FoodOption.VanillaPan)
                    {
                        // MeatCompletel already true means the burn stage has just expired. The
                        // pan plays its vanilla burn animation, the burn flags are set and the
                        // completion flag is cleared. The level is lost when
                        // GameSetting.LevelNoBurn holds, and in endless mode it ends with the
                        // NoBurn error.
                        if (ClickButton.MeatCompletel)
                        {
                            this.gameObject.SetActive(false);
                            if (GameSetting._gameState == GameSetting.GameState.isPlaying)
                            {
                                FoodManage2.instance.SpineVanillaCook[IDFood].startingAnimation = "vanilla" + DonutData.VanillaUp + "-burn";
                                FoodManage2.instance.SpineVanillaCook[IDFood].startingLoop = false;
                                FoodManage2.instance.SpineVanillaCook[IDFood].Initialize(true);
                                GameSetting.hasBurn = true;
                                ClickButton.burn = true;
                                ClickButton.MeatCompletel = false;
                                this.gameObject.SetActive(false);
                                isDone = true;
                                if (GameSetting.LevelNoBurn())
                                {
                                    GameSetting.numTypeError = 1;
                                    GameLost.errorPlay = true;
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
                        }
                        else
                        {
                            // In the tutorial, the first expiry only shows the hint hand and hides
                            // the clock. MeatCompletel is not set, so no burn stage follows.
                            if (TutorialRes3.isTutorial)
                            {
                                TutorialRes3.instance.handB1.SetActive(true);
                                this.gameObject.SetActive(false);

                            }
                            else
                            {
                                // Normal first expiry: play the done animation and, unless notFire
                                // is set, reuse this clock for the burn stage with the clock2
                                // sprites and an empty fill. Example: with TimeBurnItem 5, the
                                // burn branch runs 5 seconds of play later.
                                FoodManage2.instance.SpineVanillaCook[IDFood].startingAnimation = "vanilla" + DonutData.VanillaUp + "-done";
                                FoodManage2.instance.SpineVanillaCook[IDFood].startingLoop = false;
                                FoodManage2.instance.SpineVanillaCook[IDFood].Initialize(true);
                                if (GameConstan.notFire)
                                {
                                    this.gameObject.SetActive(false);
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
                                ClickButton.MeatCompletel = true;
                            }
                        }

                    }
                    else if (_foodOption == FoodOption.ChocolatePan)
                    {
                        // Same two-stage flow for the chocolate pan, except that the tutorial
                        // check sits in the burn branch. A tutorial burn therefore only hides the
                        // clock and leaves SucsageComplete true.
                        if (ClickButton.SucsageComplete)
                        {
                            if (TutorialRes3.isTutorial)
                            {

                                this.gameObject.SetActive(false);

                            }
                            else
                            {
                                this.gameObject.SetActive(false);
                                if (GameSetting._gameState == GameSetting.GameState.isPlaying)
                                {
                                    FoodManage2.instance.SpineSocolaCook[IDFood].startingAnimation = "socola" + DonutData.ChocolateUp + "-burn";
                                    FoodManage2.instance.SpineSocolaCook[IDFood].startingLoop = false;
                                    FoodManage2.instance.SpineSocolaCook[IDFood].Initialize(true);
                                    GameSetting.hasBurn = true;
                                    ClickButton.burn = true;
                                    ClickButton.SucsageComplete = false;
                                    this.gameObject.SetActive(false);
                                    isDone = true;
                                    if (GameSetting.LevelNoBurn())
                                    {
                                        GameSetting.numTypeError = 1;
                                        GameLost.errorPlay = true;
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
                            }
                            
                        }
                        else
                        {
                            FoodManage2.instance.SpineSocolaCook[IDFood].startingAnimation = "socola" + DonutData.ChocolateUp + "-done";
                            FoodManage2.instance.SpineSocolaCook[IDFood].startingLoop = false;
                            FoodManage2.instance.SpineSocolaCook[IDFood].Initialize(true);
                            if (GameConstan.notFire)
                            {
                                this.gameObject.SetActive(false);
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
                    else if (_foodOption == FoodOption.Machine)
                    {
                        // Same flow for the hole machine, using the shared SpineHoles animation
                        // instead of a per-slot one, with no tutorial case, and with looping done
                        // and burn animations.
                        if (ClickButton.HolesComplete)
                        {
                            this.gameObject.SetActive(false);
                            if (GameSetting._gameState == GameSetting.GameState.isPlaying)
                            {
                                FoodManage2.instance.SpineHoles.startingAnimation = "burn";
                                FoodManage2.instance.SpineHoles.startingLoop = true;
                                FoodManage2.instance.SpineHoles.Initialize(true);
                                GameSetting.hasBurn = true;
                                ClickButton.burn = true;
                                ClickButton.HolesComplete = false;
                                this.gameObject.SetActive(false);
                                isDone = true;
                                if (GameSetting.LevelNoBurn())
                                {
                                    GameLost.errorPlay = true;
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
                        }
                        else
                        {
                            FoodManage2.instance.SpineHoles.startingAnimation = "done";
                            FoodManage2.instance.SpineHoles.startingLoop = true;
                            FoodManage2.instance.SpineHoles.Initialize(true);
                            if (GameConstan.notFire)
                            {
                                this.gameObject.SetActive(false);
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
                            ClickButton.HolesComplete = true;
                        }
                    }
                }
                else
                {
                    // Before an expiry, or once isDone is set: with notFire, a clock whose food is
                    // already marked complete is hidden.
                    if (GameConstan.notFire && !isDone)
                    {
                        if (_foodOption == FoodOption.VanillaPan && ClickButton.MeatCompletel)
                        {
                            this.gameObject.SetActive(false);
                        }
                        else if (_foodOption == FoodOption.ChocolatePan && ClickButton.SucsageComplete)
                        {
                            this.gameObject.SetActive(false);
                        }
                        else if (_foodOption == FoodOption.Machine && ClickButton.HolesComplete)
                        {
                            this.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used when buy boost fast cooking
    /// </summary>
    public void UsedBoostFastCook()
    {
        // Halving _timeNum and setting _timeCook to the fill times the new length keeps the
        // fraction done and halves what remains. With _timeNum 8 and fill 0.5, _timeNum becomes 4
        // and _timeCook 2, leaving 2 seconds instead of 4. Pans and the machine take the boost
        // only before their food is complete, so a running burn stage keeps its length; coffee
        // always takes it.
        switch (_foodOption)
        {
            case FoodOption.Coffe:
                _timeNum /= 2;
                _timeCook = imgClockFull.fillAmount * _timeNum;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;

                break;
            case FoodOption.VanillaPan:
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum /= 2;
                    _timeCook = imgClockFull.fillAmount * _timeNum;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }

                break;
            case FoodOption.ChocolatePan:
                if (!ClickButton.SucsageComplete)
                {
                    _timeNum /= 2;
                    _timeCook = imgClockFull.fillAmount * _timeNum;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;

            case FoodOption.Machine:
                if (!ClickButton.HolesComplete)
                {
                    _timeNum /= 2;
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
    /// Station kind for this timer. It selects which DragButton2 flag and which animation Update
    /// uses, and Coffe is the only kind without a burn stage.
    /// </summary>
    public enum FoodOption
    {
        VanillaPan,
        ChocolatePan,
        Coffe,
        Machine
    }



}
