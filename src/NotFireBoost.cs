/*
 * Controls the slot for one boost. OnEnable sets the slot to locked, buy, or ready-with-count,
 * based on whether a GameManage instance exists, the tutorial key, the level number and the stored
 * boost count. ClickUsed then toggles the boost on or off. The choice is kept in shared static
 * flags (isUsed here, plus GameConstan.notFire and GameSetting.useBoost1), and ClickUsed checks
 * the numberBoost value cached by OnEnable or Refresh. Toggling also shows or hides the
 * recommendation group and the boost description on LevelScreen, and instance points at the most
 * recently enabled slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotFireBoost : MonoBehaviour
{
    public Image imageLock;
    public Image itemBoost;
    public Text numberText;
    public GameObject btnBuyBoost;
    public GameObject UsedBoost;
    public GameObject popUpBuyBoost;
    public GameObject blueBG;
    public GameObject iconUsed;
    public GameObject objIcon;
    public GameObject iconBoostNormal;
    public GameObject popupBuy;

    /// <summary>
    /// Static, so the on/off state carries across slot instances; OnEnable resets it to false
    /// unless a game is running with the boost already on.
    /// </summary>
    public static bool isUsed = false;
    public static bool isUsedFromPause;
    public static bool isTutorial;
    private int numberBoost;

    [SerializeField] private Sprite bgTouch;
    [SerializeField] private Sprite bgNormal;
    [SerializeField] private Image bg;
    [SerializeField] private GameObject Check;



    public static NotFireBoost instance;

    void OnEnable()
    {
        instance = this;
        isUsedFromPause = false;
        Check.SetActive(false);
        // With a game running and the boost already on, the slot shows as chosen and the boost
        // image's Button is disabled.
        if (GameManage.instance && GameConstan.notFire)
        {
            blueBG.SetActive(false);
            bg.sprite = bgTouch;
            if (objIcon)
            {
                objIcon.SetActive(true);
                Check.SetActive(true);
                iconBoostNormal.SetActive(false);
                bg.sprite = bgTouch;
            }
            itemBoost.gameObject.GetComponent<Button>().enabled = false;
            imageLock.gameObject.SetActive(false);
            itemBoost.gameObject.SetActive(true);
            numberBoost = GameConstan.GetNumberNotFire();
            btnBuyBoost.SetActive(false);
            UsedBoost.SetActive(true);
            numberText.text = "" + numberBoost;
        }
        else
        {
            isUsed = false;
            GameConstan.notFire = false;
            if (objIcon)
            {
                objIcon.SetActive(false);
                iconBoostNormal.SetActive(true);
                bg.sprite = bgNormal;
            }
            // && binds tighter than ||, so the slot is locked either when the tutorial key is
            // missing and the level is below 12, or in any endless level.
            if (!PlayerPrefs.HasKey("TutorialLevel12") && GameSetting.Num_Levels < 12 || GameSetting.isEndlessLv)
            {
                imageLock.gameObject.SetActive(true);
                itemBoost.gameObject.SetActive(false);
            }
            else
            {
                imageLock.gameObject.SetActive(false);
                itemBoost.gameObject.SetActive(true);
                blueBG.SetActive(true);
                if (iconUsed)
                {
                    iconUsed.SetActive(false);
                }
                numberBoost = GameConstan.GetNumberNotFire();
                if (numberBoost == 0)
                {
                    btnBuyBoost.SetActive(true);
                    UsedBoost.SetActive(false);
                }
                else
                {
                    btnBuyBoost.SetActive(false);
                    UsedBoost.SetActive(true);
                    numberText.text = "" + numberBoost;
                }
            }
        }
    }

    /// <summary>
    /// Repeats the count update from the end of OnEnable without touching the lock or selection
    /// visuals.
    /// </summary>
    public void Refresh()
    {
        numberBoost = GameConstan.GetNumberNotFire();
        if (numberBoost == 0)
        {
            btnBuyBoost.SetActive(true);
            UsedBoost.SetActive(false);
        }
        else
        {
            btnBuyBoost.SetActive(false);
            UsedBoost.SetActive(true);
            numberText.text = "" + numberBoost;
        }
    }

    public void ClickUsed()
    {
        SoundManager.instance.SoundBoostClick();
        // While the cached count is 0 nothing toggles, though the click sound has already played.
        if (numberBoost == 0)
        {
            return;
        }
        // Only flips the selection; the stored boost count is not changed here, only the number
        // shown.
        isUsed = !isUsed;
        if (isUsed)
        {
            blueBG.SetActive(false);
            GameConstan.notFire = true;
            GameSetting.useBoost1 = true;
            Check.SetActive(true);
            ScaleButton();
            bg.sprite = bgTouch;
            if (objIcon)
            {
                objIcon.SetActive(true);
                iconBoostNormal.SetActive(false);
            }
            GameSetting.LogEvent("Click_use_booster1_lvlscreen", 1f);
            UnityAnalyticsManager.boost_lvscreen_teflon_clicked();
            if (GameManage.instance)
            {
                isUsedFromPause = true;
            }
            // Outside the tutorial the label previews the count after use, so 3 is shown as 2; the
            // off branch shows the full number again.
            if (!isTutorial)
            {
                numberText.text = "" + (numberBoost - 1);
            }

            // This path reads LevelScreen.instance without a null check, so it needs LevelScreen
            // present whenever MapController is present.
            if (MapController.instance)
            {
                if (GameSetting._boost_recoment == GameSupport.BOOST_RECOMENT.PAN)
                {
                    LevelScreen.instance.groupRecoment.SetActive(false);
                }
            }
            if (LevelScreen.instance)
            {
                LevelScreen.instance.OnShowBoostDescription(GameSupport.BOOST_RECOMENT.PAN);
            }
        }
        else
        {
            blueBG.SetActive(true);
            GameConstan.notFire = false;
            GameSetting.useBoost1 = false;
            ScaleButton();
            Check.SetActive(false);
            bg.sprite = bgNormal;
            if (objIcon)
            {
                objIcon.SetActive(false);
                iconBoostNormal.SetActive(true);
            }
            if (GameManage.instance)
            {
                isUsedFromPause = false;
                iconUsed.SetActive(false);
            }
            numberText.text = "" + numberBoost + "";

            if (MapController.instance)
            {
                if (GameSetting._boost_recoment == GameSupport.BOOST_RECOMENT.PAN)
                {
                    LevelScreen.instance.groupRecoment.SetActive(true);
                }
            }
            if (LevelScreen.instance)
            {
                LevelScreen.instance.OnHideBoostDescription();
            }
        }
    }

    public void ClickBuy()
    {
        SoundManager.instance.SoundButtonClick();
        GameSetting.chooseBoost = 1;
        GameSetting.LogEvent("Click_buy_booster1_lvlscreen", 1f);
        this.popupBuy.SetActive(true);
    }

    public void CallBoostShop()
    {
        GameSetting._callBoostShop = true;
        GameSetting.BoostShopShow();
    }
    /// <summary>
    /// Waits 0.8 s, then pops the slot to a scale of 1.2 by 1.1 and back over two 0.3 s tweens, and
    /// spawns a starUpgrade prefab at the slot's centre.
    /// </summary>
    IEnumerator AnimationOpen()
    {
        yield return new WaitForSeconds(0.8f);

        LeanTween.scale(this.gameObject, new Vector3(1.2f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            LeanTween.scale(this.gameObject, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeOutBack);
        });
        GameObject starUpgrade = Instantiate(Resources.Load("Prefab/starUpgrade"), new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        starUpgrade.transform.parent = transform;
        starUpgrade.transform.localScale = Vector3.one;
        starUpgrade.transform.localPosition = Vector3.zero;
        starUpgrade.SetActive(true);
    }

    /// <summary>
    /// Skips the squash if a tween is already running on this object, so rapid clicks do not stack.
    /// Each of the three steps uses estimated time, so the animation plays even while timeScale is
    /// 0.
    /// </summary>
    private void ScaleButton()
    {
        if (!LeanTween.isTweening(transform.gameObject))
        {
            LeanTween.scale(this.transform.gameObject,
                                   new Vector3(1.03f, 0.97f, 1f), 0.1f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true).setOnComplete(() =>
                                   {
                                       LeanTween.scale(this.transform.gameObject,
                                       new Vector3(0.97f, 1.03f, 1f), 0.15f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true).setOnComplete(() =>
                                       {
                                           LeanTween.scale(this.transform.gameObject,
                                           new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
                                       });
                                   });
        }
    }
}
