/*
 * Holds the static state shared by three subscription tiers and runs a popup that promotes the
 * third tier. IAPVipController.InitData clears the static flags and counters, and
 * IAPControler.CheckSubcription refills them. OnEnable registers the instance, scales the panel in
 * with DOTween and fills the savings and reward labels. ClickButton hides the popup and asks
 * CanvasPopupMap for another screen, while ClosedPopup shrinks the popup and destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class IAPVip : MonoBehaviour {

    #region Parameter

    public static bool hasVip1;
    public static bool hasVip2;
    public static bool hasVip3;

    public static bool isFreeTrialVip1;
    public static bool isFreeTrialVip2;
    public static bool isFreeTrialVip3;

    public static bool hasRewardVip1;
    public static bool hasRewardVip2;
    public static bool hasRewardVip3;

    public static bool isBuyedByDeviceOtherVip1;
    public static bool isBuyedByDeviceOtherVip2;
    public static bool isBuyedByDeviceOtherVip3;

    public static int numberRewardVip1;
    public static int numberRewardVip2;
    public static int numberRewardVip3;

    /// <summary>
    /// Pending reward counts per tier. IAPVipController.ClickButton multiplies gem and ticket
    /// amounts by them and then sets them back to 0.
    /// </summary>
    public static int totalReward1;
    public static int totalReward2;
    public static int totalReward3;

    /// <summary>
    /// The controller takes these modulo 86400, or modulo 60 for testers, to find the time left
    /// until the next daily reward.
    /// </summary>
    public static int totalSecond1;
    public static int totalSecond2;
    public static int totalSecond3;

    public Text txtButton;
    public Text txtTitle;
    public Text txtRewardGem;
    public Text txtRewardTicket;
    public Text txtEveryDay;
    public Text txtSave;

    public Image imgBlack;
    public GameObject panelObject;


    public GameObject loadingWaitIapInit;
    public GameObject popupErorrIAP;
    public GameObject loadingObject;

    public static IAPVip intance;
    #endregion

    /// <summary>
    /// Filled by IAPVipController.InitData from the server time text, or from DateTime.UtcNow when
    /// parsing fails.
    /// </summary>
    public static System.DateTime dateTimeNowUtc;

    public static bool isBuyVip;

    #region Private Parameter

    private string txtdateTimeUtc;

    #endregion
    private void OnEnable() {

        intance = this;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;

        imgBlack.gameObject.SetActive(true);
        // SetUpdate(true) makes both stages ignore Time.timeScale. The panel first scales to
        // startScale with OutBack, then settles to realScale.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
        txtSave.text = LocalizationText.GetText("ui_18") + " 75%";


        // Index 0 holds the gem amount and index 7 the ticket amount. The controller uses the same
        // indices when it totals rewards.
        txtRewardGem.text = "x" + GameSetting.rewardIAPVip3[0];
        txtRewardTicket.text = "x" + GameSetting.rewardIAPVip3[7];

    }

    #region Event System

    public void ClickButton() {
        SoundManager.instance.SoundBoostClick();
		gameObject.SetActive(false);
		CanvasPopupMap.intance.ShowVipIOS();
    }

    public void RewardVip1() {
        hasRewardVip1 = true;
        // Assigns 1 instead of incrementing, so repeated calls still leave only one pending
        // reward.
        totalReward1 = 1;
    }

    public void RewardVip2() {
        hasRewardVip2 = true;
        totalReward2 = 1;
    }

    public void ClosedPopup() {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        // Destroys the popup only after the shrink tween completes.
        transform.DOScale(Vector3.zero, 0.25f).SetUpdate(true).OnComplete(delegate {
            transform.localScale = Vector3.zero;
            Destroy(gameObject);
        });

    }

    #endregion

}
