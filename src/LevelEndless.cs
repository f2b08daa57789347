/*
 * Drives a panel that slides in with a three-step horizontal bounce and then reveals the
 * _FBFunctions object. On every enable it sets the static flag and instance and resets three info
 * popups to hidden. It also sets every GameSetting value it touches to 3. Closed shrinks the panel
 * away, parks it offscreen and lets MapController resume counting. showInfo toggles one info popup
 * by key and hides the other two; activeInfor and DeactiveInfor do the grow and hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LevelEndLess : MonoBehaviour
{
    /// <summary>
    /// Set true on each enable; Closed does not clear it.
    /// </summary>
    public static bool isLevelEndLess;
    public Image blue;
    [SerializeField]
    private GameObject[] wave;
    [SerializeField]
    private Text numFastCook;
    [SerializeField]
    private Text numNotFire;
    [SerializeField]
    private Text numDoubleCoin;
    public GameObject _FBFunctions;
    public GameObject btnFacebook;
    public AudioSource audio;
    public static LevelEndLess instance;
    public GameObject infor1;
    public GameObject infor2;
    public GameObject infor3;
    /// <summary>
    /// Runs on every activation, so the popups are hidden again and the settings reapplied each
    /// time the panel is reopened.
    /// </summary>
    private void OnEnable()
    {
        LevelEndLess.instance = this;
        this.blue.enabled = true;
        LevelEndLess.isLevelEndLess = true;
        this.infor1.SetActive(false);
        this.infor2.SetActive(false);
        this.infor3.SetActive(false);
        if (this.gameObject)
        {
            // Overshoots right to x = 100, swings back to -40, then settles at 0, taking 0.3 +
            // 0.25 + 0.2 = 0.75 seconds in total.
            LeanTween.moveLocalX(this.gameObject, 100f, 0.3f).setEase(LeanTweenType.easeInOutSine).setOnComplete(delegate
            {
                LeanTween.moveLocalX(this.gameObject, -40f, 0.25f).setEase(LeanTweenType.easeInOutSine).setOnComplete(delegate
                {
                    LeanTween.moveLocalX(this.gameObject, 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
                    // Shown when the final settle starts, not after it ends.
                    this._FBFunctions.SetActive(true);
                });
            });
        }
        this.SetData();
    }

    private void Start()
    {
    }
    /// <summary>
    /// Assigns the fixed value 3 to each listed GameSetting field, so earlier values of these
    /// fields are overwritten whenever the panel opens.
    /// </summary>
    private void SetData()
    {
        GameSetting.Round_Pan_Num = 3;
        GameSetting.Dish_Bugger_Num = 3;
        GameSetting.MeatUp = 3;
        GameSetting.SausageUp = 3;
        GameSetting.HotdogUp = 3;
        GameSetting.BurgerUp = 3;
        GameSetting.TomatoUp = 3;
        GameSetting.CokeUp = 3;
        GameSetting.Square_Pan_Num = 3;
        GameSetting.Dish_Hotdog_Num = 3;
        GameSetting.FriedUp = 3;
        GameSetting.MachineUp = 3;
        GameSetting.LettuceUp = 3;
        GameSetting.CheeseUp = 3;
        GameSetting.SodaUp = 3;
        GameSetting.ChetkupUp = 3;
        GameSetting.TimeMeat = 3;
        GameSetting.TimeSausage = 3;
        GameSetting.TimeSoda = 3;
        GameSetting.TimeFried = 3;
    }
    public void Closed()
    {
        this._FBFunctions.SetActive(false);
        this.blue.enabled = false;
        // Uses estimated time so the shrink still plays if Time.timeScale is zero.
        LeanTween.scale(this.gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
        {
            // Moves the panel back to x = -1024 at full scale before deactivating, ready for the
            // next slide-in.
            base.transform.localPosition = new Vector3(-1024f, 0f, 0f);
            base.transform.localScale = Vector3.one;
            this.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
        // Guarded because MapController.instance may not be set in every scene.
        if (MapController.instance)
        {
            MapController.instance.isCountTime = true;
            MapController.instance.isShowingHandAnimation = false;
        }
    }
    /// <summary>
    /// Accepts "1", "2" or "3": the matching popup flips between shown and hidden, and the other
    /// two are always hidden; any other key, or null, does nothing.
    /// </summary>
    public void showInfo(string name)
    {
        string text = name;
        string key = text;
        if (key != null)
        {
            if (!(key == "1"))
            {
                if (!(key == "2"))
                {
                    if (key == "3")
                    {
                        if (!this.infor3.activeSelf)
                        {
                            this.activeInfor(this.infor3);
                        }
                        else
                        {
                            this.DeactiveInfor(this.infor3);
                        }
                        this.infor1.SetActive(false);
                        this.infor2.SetActive(false);
                    }
                }
                else
                {
                    if (!this.infor2.activeSelf)
                    {
                        this.activeInfor(this.infor2);
                    }
                    else
                    {
                        this.DeactiveInfor(this.infor2);
                    }
                    this.infor1.SetActive(false);
                    this.infor3.SetActive(false);
                }
            }
            else
            {
                if (!this.infor1.activeSelf)
                {
                    this.activeInfor(this.infor1);
                }
                else
                {
                    this.DeactiveInfor(this.infor1);
                }
                this.infor2.SetActive(false);
                this.infor3.SetActive(false);
            }
        }
    }
    public void activeInfor(GameObject ojb)
    {
        SoundManager.instance.SoundButtonClick();
        // Grows the popup from its current scale to full size over 0.1 seconds and only activates
        // it when the tween completes.
        LeanTween.scale(ojb, Vector3.one, 0.1f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
        {
            ojb.SetActive(true);
        });
    }
    public void DeactiveInfor(GameObject ojb)
    {
        SoundManager.instance.SoundButtonClosed();
        ojb.SetActive(false);
        // Resets the scale to zero so the next activeInfor grows the popup from nothing.
        ojb.transform.localScale = Vector3.zero;
    }
}
