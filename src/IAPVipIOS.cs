/*
 * Shows a popup offering two in-app purchase packs side by side. When the object is enabled, it
 * fills their reward counts, prices and a localized description, and animates the panel in. Each
 * buy handler sets IAPVip.isBuyVip first, so the purchase flow can tell which offer was chosen. It
 * then either hands off to another popup or calls IAPControler.instance.BuyProductID. Closing
 * shrinks and destroys the object and kills the scroll tween.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class IAPVipIOS : MonoBehaviour
{
    /// <summary>
    /// Set again on every enable, so it points at the most recently enabled popup; nothing here
    /// clears it on close.
    /// </summary>
    public static IAPVipIOS intance;

    public Text txtSave;
    public Text txtGemVip, txtTicketVip, txtPriceVip;
    public Text txtContent, txtGem, txtTicket, txtPrice;
    public Image imgBlack;
    public GameObject panelObject;
    public GameObject loadingWaitIapInit;
    public GameObject popupErorrIAP;
    public GameObject loadingObject;

    public ScrollFx _scrollFx;

    public static int parkVip = 1;

    private void OnEnable()
    {
        intance = this;
        this.transform.localScale = new Vector3(1.05f, 1.05f, 1);
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // SetUpdate(true) runs the tweens on unscaled time, so the pop-in still plays while
        // Time.timeScale is zero; the panel overshoots to startScale with OutBack, then settles to
        // realScale.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });

        txtSave.text = txtSave.text = LocalizationText.GetText("ui_18") + " 75%";
        txtGemVip.text = "x" + GameSetting.rewardIAPVip3[0];
        txtTicketVip.text = "x" + GameSetting.rewardIAPVip3[7];

        string textPriceNow = LocalizationText.GetText("1003");

        // Any non-empty stored "DayBuyVip3" value switches the price text from "1003" to "1004".
        if (PlayerPrefs.GetString("DayBuyVip3") != string.Empty)
        {
            textPriceNow = LocalizationText.GetText("1004");
        }
        // The "[price]" placeholder is filled from localPriceArray[26]; a text without it is shown
        // as is.
        if (textPriceNow.Contains("[price]"))
        {
            textPriceNow = textPriceNow.Replace("[price]", GameSetting.localPriceArray[26].ToString());
        }
        txtPriceVip.text = textPriceNow;
        txtGem.text = "x" + GameSetting.rewardIAPNormal[0];
        txtTicket.text = "x" + GameSetting.rewardIAPNormal[7];
        txtPrice.text = GameSetting.localPriceArray[8];

        string textContent = LocalizationText.GetText("994");
        if (textContent.Contains("iTunes"))
        {
            textContent = textContent.Replace("iTunes", " Google Play");
        }
        // "{0}" and "{1}" take elements 0 and 7 of rewardIAPVip3, the same values shown in
        // txtGemVip and txtTicketVip.
        if (textContent.Contains("{0}"))
        {
            textContent = textContent.Replace("{0}", GameSetting.rewardIAPVip3[0] + "");
        }
        if (textContent.Contains("{1}"))
        {
            textContent = textContent.Replace("{1}", GameSetting.rewardIAPVip3[7] + "");
        }
        txtContent.text = textContent;
    }

    void Start()
    {

    }

    public void ClickBuyVip()
    {
        IAPVip.isBuyVip = true;
        // With isShowVipPrivate set, this popup hides itself and CanvasPopupMap shows its own VIP
        // popup instead of starting the purchase here.
        if (GameSetting.isShowVipPrivate)
        {
            this.gameObject.SetActive(false);
            CanvasPopupMap.intance.ShowBuyIAPVip();
        }
        else
            IAPControler.instance.BuyProductID("com.fenroza.cookit.vip3new");

    }

    public void ClickBuyIAP()
    {
        IAPVip.isBuyVip = false;
        IAPControler.instance.BuyProductID("com.fenroza.cookit.gempack1x3");
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://www.mireto.com/privacy-policy");
    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        // The object is destroyed only after the 0.25 s unscaled shrink finishes, while the scroll
        // tween is killed at once.
        this.transform.DOScale(Vector3.zero, 0.25f).SetUpdate(true).OnComplete(() =>
        {
            this.transform.localScale = Vector3.zero;
            Destroy(this.gameObject);
        });
        _scrollFx._tween.Kill();
    }
}
