/*
 * Shows a coin or gem reward of numberReward, picking the icon from FreeCoinGem.coinChoose, and
 * pays it out on close. The static numberReward, isGemVideo and callBackReward are read as they
 * stand when the popup opens or closes. ClosedPopup credits the amount through GameConstan, runs
 * and clears callBackReward on the gem path only, and writes Facebook flags if logged in. It then
 * shrinks and destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardPopUp : MonoBehaviour
{
    public static bool isCoin = false;
    public static bool isGemVideo = false;
    public static bool IsHeartVideo = false;
    public static int numberReward = 0;
    public Text textNumber;
    public GameObject iconCoin;
    public GameObject iconGem;
    public static RewardPopUp intance;
    public Button Collect;
    public static System.Action callBackReward;
    /// <summary>
    /// Guards against double payout: the first credit clears it, and checkReward restores it after
    /// 0.5 s, so a second close within that time pays nothing.
    /// </summary>
    public bool _checkReward = true;
    void OnEnable()
    {
        intance = this;
        LocalizationText.GetLanguage();
        LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        SoundManager.instance.SoundButtonClick();
        // isCoin is set from FreeCoinGem on every enable, and Start's branch then sees that value.
        isCoin = FreeCoinGem.coinChoose;
        if (Collect)
        {
            Collect.enabled = true;
        }
        textNumber.text = "" + numberReward;
        if (isCoin)
        {
            iconCoin.SetActive(true);
            iconGem.SetActive(false);
            textNumber.text = "x " + numberReward;
        }
        else
        {
            iconCoin.SetActive(false);
            iconGem.SetActive(true);
            textNumber.text = "x " + numberReward;
        }
    }

    void Start()
    {
        if (Collect)
        {
            Collect.enabled = true;
        }
        if (isCoin)
        {
            iconCoin.SetActive(true);
            iconGem.SetActive(false);
            textNumber.text = "x " + numberReward;
        }
        else
        {
            iconCoin.SetActive(false);
            iconGem.SetActive(true);
            textNumber.text = "x " + numberReward;
        }
    }

    public void ClosedPopup()
    {
        if (isGemVideo)
        {
            GameConstan.ClosePupupRewardAdsFreeMenu = true;
            isGemVideo = false;
        }
        if (isCoin)
        {
            rewardCoins();
        }
        else
        {
            rewardGem();
        }
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            DataSyncUtils.SetInt("isLoginFB", 1);
            DataSyncUtils.SetInt("isReward5GemFB", 1);
        }
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            Destroy(this.gameObject);
        });
        SoundManager.instance.Sound_CollectGem();
        // The Collect component is disabled after the payout, so the button stops responding while
        // the popup shrinks away.
        if (Collect)
        { Collect.enabled = false; }
    }

    void rewardGem()
    {
        if (_checkReward)
        {
            GameConstan.AddGem(numberReward, true);

            // The callback fires only on the gem path and is cleared so that it runs once.
            callBackReward?.Invoke();
            callBackReward = null;
            UnityAnalyticsManager.Whisk_earning(numberReward);
            _checkReward = false;
        }
        StartCoroutine(checkReward());
    }

    void rewardCoins()
    {
        if (_checkReward)
        {

            GameConstan.AddCoin(numberReward, true);

            UnityAnalyticsManager.Coin_earning(numberReward);
            _checkReward = false;
        }
        StartCoroutine(checkReward());
    }

    IEnumerator checkReward()
    {
        yield return new WaitForSeconds(0.5f);
        _checkReward = true;
    }
}
