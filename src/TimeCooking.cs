/*
 * Runs one cooking clock from empty to full and then hands its result to shared game state.
 * OnEnable starts a fresh phase, and Update fills the clock only while the game is playing and no
 * event tutorial runs. When the clock is full, _foodOption picks what follows: a pan moves from
 * cooking to burning through MeatDone and Burn, a soda marks its parent order, and the machine
 * fills a free fried slot. Results travel through the parent DragButton, FoodManage's meat
 * animations, GameManage's machine and fried dictionaries, and static GameSetting flags.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cooking clock of the burger restaurant (a meat pan, a soda glass or the fryer). The clock fills
/// over _timeNum seconds; then the meat is done and, unless the no-burn booster is on, the clock
/// starts again as a burn countdown of TimeBurnItemBurger seconds after which the meat burns. A
/// soda is ready for serving when its clock is full.
/// </summary>
public class TimeCooking : MonoBehaviour
{
    /// <summary>
    /// Stops all counting in Update once the clock's job is finished.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Seconds needed to fill the clock; MeatDone swaps it for the burn time and UsedBoostFastCook
    /// halves it.
    /// </summary>
    public float _timeNum = 5f;
    public int IDFood;
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    [SerializeField] private GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    public FoodOption _foodOption;

    /// <summary>
    /// Seconds spent in the current phase, set back to 0 when a phase ends.
    /// </summary>
    private float _timeCook;
    /// <summary>
    /// True during the burn countdown, so Update treats a full meat clock as burnt instead of done.
    /// </summary>
    private bool isComplete;
    /// <summary>
    /// Lets a new red pulse start only after the previous scale up and down has finished.
    /// </summary>
    private bool completeScale = true;

    /// <summary>
    /// The DragButton is found once in a parent and then cached.
    /// </summary>
    protected DragButton _clickButton;
    protected DragButton ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = GetComponentInParent<DragButton>();
            }
            return _clickButton;
        }
    }

    /// <summary>Every enable starts a new cooking from an empty clock.</summary>
    private void OnEnable()
    {
        // A pan clock's number is its place among the manager's round-pan clocks.
        int pan = GameManage.instance ? System.Array.IndexOf(GameManage.instance.Clock_Round, gameObject) : -1;
        // Only clocks listed in Clock_Round take their index as IDFood; any other clock keeps its
        // inspector value.
        if (pan >= 0)
        {
            IDFood = pan;
        }
        isDone = false;
        isComplete = false;
        _timeCook = 0f;
        // Style 3 gives the fast-cooking sprites, 1 the normal ones; 2 is the burn clock.
        SetClock(GameConstan.fastCooking ? 3 : 1);
        if (audio)
        {
            audio.clip = sound_cooking;
            audio.loop = true;
            audio.volume = SettingSoundMusic.volumSound;
            audio.Play();
        }
    }

    /// <summary>
    /// The fill is emptied and turned white before the sprite check, so this reset happens even
    /// when no UIGamePlay exists; any style other than 1 or 2 uses the third set.
    /// </summary>
    private void SetClock(int style)
    {
        if (imgClockFull)
        {
            imgClockFull.fillAmount = 0f;
            imgClockFull.color = Color.white;
        }
        if (UIGamePlay.instance == null || imgClock == null)
        {
            return;
        }
        imgClock.sprite = style == 1 ? UIGamePlay.instance.clock1 : style == 2 ? UIGamePlay.instance.clock2 : UIGamePlay.instance.clock3;
        imgClockEmpty.sprite = style == 1 ? UIGamePlay.instance.clock1_empty : style == 2 ? UIGamePlay.instance.clock2_empty : UIGamePlay.instance.clock3_empty;
        imgClockFull.sprite = style == 1 ? UIGamePlay.instance.clock1_full : style == 2 ? UIGamePlay.instance.clock2_full : UIGamePlay.instance.clock3_full;
    }

    private void Update()
    {
        // Audio is paused rather than stopped, so it resumes at the same point once play
        // continues.
        bool playing = GameSetting._gameState == GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial;
        if (audio)
        {
            if (playing) audio.UnPause(); else audio.Pause();
        }
        if (!playing || isDone)
        {
            return;
        }
        _timeCook += Time.deltaTime;
        if (imgClockFull)
        {
            // For example, with _timeNum at 5 and 2.5 s passed, the fill is 0.5.
            imgClockFull.fillAmount = Mathf.Clamp01(_timeCook / _timeNum);
            // The last quarter of the burn countdown turns red and pulses.
            if (isComplete && imgClockFull.fillAmount >= 0.75f && completeScale)
            {
                completeScale = false;
                imgClockFull.color = Color.red;
                Transform clock = imgClock.transform.parent;
                clock.DOScale(1.2f, 0.8f).OnComplete(() => clock.DOScale(0.9f, 0.8f).OnComplete(() => completeScale = true));
            }
        }
        if (_timeCook < _timeNum)
        {
            return;
        }
        // Resetting before the branch makes the burn countdown started by MeatDone begin at zero.
        _timeCook = 0f;
        if (fastCook)
        {
            fastCook.SetActive(false);
        }
        switch (_foodOption)
        {
            case FoodOption.Meat:
                if (isComplete) Burn(); else MeatDone();
                break;
            case FoodOption.Coke:
                isDone = true;
                GetComponentInParent<DragOderFood>().idFood = 8;
                SoundManager.instance.Sound_dinkDone();
                gameObject.SetActive(false);
                break;
            case FoodOption.Machine:
                isDone = true;
                GameManage manage = GameManage.instance;
                // The machine is freed, and the first fried slot marked 0 is taken and shown; when
                // every slot is taken, no fries appear.
                manage.StateMachine["Machine"] = 0;
                for (int i = 0; i < manage.Fried.Length; i++)
                {
                    if (manage.List_Fried["Fried" + i] == 0)
                    {
                        manage.List_Fried["Fried" + i] = 1;
                        manage.Fried[i].SetActive(true);
                        break;
                    }
                }
                gameObject.SetActive(false);
                break;
        }
    }

    private void MeatDone()
    {
        if (FoodManage.instance && IDFood < FoodManage.instance.Meat.Length)
        {
            // The animation name is built from GameSetting.MeatUp, with the "_1" suffix for done
            // and "_2" for burnt.
            FoodManage.instance.Meat[IDFood].startingAnimation = "B" + GameSetting.MeatUp + "_1";
            FoodManage.instance.Meat[IDFood].Initialize(true);
        }
        ClickButton.PanMeatID = IDFood;
        ClickButton.MeatCompletel = true;
        // The first day's tutorial waits on the meat (step 2), then shows the hand that puts it on the dish.
        if (TutorialController.isTutorial && TutorialController.CurrentStep == 2)
        {
            TutorialController.instance.SetStep(3);
        }
        if (audio)
        {
            audio.clip = sound_done;
            audio.loop = false;
            audio.Play();
        }
        // With the no-burn booster, the clock ends as soon as the meat is done.
        if (GameConstan.notFire)
        {
            isDone = true;
            gameObject.SetActive(false);
            return;
        }
        isComplete = true;
        _timeNum = GameConstan.TimeBurnItemBurger;
        SetClock(2);
    }

    private void Burn()
    {
        isDone = true;
        if (FoodManage.instance && IDFood < FoodManage.instance.Meat.Length)
        {
            FoodManage.instance.Meat[IDFood].startingAnimation = "B" + GameSetting.MeatUp + "_2";
            FoodManage.instance.Meat[IDFood].Initialize(true);
        }
        GameSetting.hasBurn = true;
        ClickButton.MeatCompletel = false;
        ClickButton.burn = true;
        AchievementControl.isBurn = true;
        SupportTracking.item_fire++;
        gameObject.SetActive(false);
        // In endless mode any burn stops the run; otherwise it loses the level only on no-burn
        // levels and not during the burn tutorial.
        if (GameSetting.isEndlessLv)
        {
            GameSetting.typeError = GameSetting.TypeError.NoBurn;
            TopBar.instance.CallGameLostEndless();
        }
        else if (GameSetting.LevelNoBurn() && !TutorialBurn.isTutorial)
        {
            GameSetting.numTypeError = 1;
            GameLost.errorPlay = true;
            TopBar.instance.CallGameLost();
        }
    }

    /// <summary>Fast-cooking booster: what is still cooking cooks in half the time.</summary>
    public void UsedBoostFastCook()
    {
        if (isComplete || isDone)
        {
            return;
        }
        // With a 6 s clock and 2 s passed, _timeNum becomes 3 and the fill jumps to 2/3, so 1 s
        // remains instead of 4.
        _timeNum /= 2f;
        SetClock(3);
        if (imgClockFull)
        {
            imgClockFull.fillAmount = Mathf.Clamp01(_timeCook / _timeNum);
        }
    }

    public enum FoodOption
    {
        Meat,
        Coke,
        Machine
    }
}
