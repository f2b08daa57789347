/*
 * A VIP purchase popup. Each time it is enabled it scales its panel in using two tweens on
 * unscaled time. It then copies the description and price text from IAPVipIOS.intance. ClickBuy
 * passes a fixed product ID to IAPControler.instance. Closing shrinks the popup, destroys it and
 * then calls CanvasPopupMap.intance.ShowVipIOS.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;

public class BuyIAPVip : MonoBehaviour {
    public static BuyIAPVip intance;
    public Text txtContent;
    public Text txtprice;

    public Image imgBlack;

    public GameObject panelObject;
    public GameObject loadingWaitIapInit;
    public GameObject popupErorrIAP;
    public GameObject loadingObject;


    /// <summary>
    /// This runs on every activation, so the static intance always points to the most recently
    /// enabled popup. The panel starts at zero scale, grows to startScale with OutBack easing, then
    /// settles at realScale.
    /// </summary>
    private void OnEnable()
    {
        intance = this;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete (()=> {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });



        // Best-fit resizing is turned off only for the language codes JA and CN, and turned on for
        // every other code.
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtContent.resizeTextForBestFit = false;
        }
        else
            txtContent.resizeTextForBestFit = true;

        
        // IAPVipIOS.intance must already be set with its texts filled in before this popup is
        // enabled.
        txtContent.text = IAPVipIOS.intance.txtContent.text;
        txtprice.text = IAPVipIOS.intance.txtPriceVip.text;


    }

    public void ClickBuy()
    {
        IAPControler.instance.BuyProductID("com.fenroza.cookit.vip3new");
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://www.studio.example/privacy-policy");
    }



    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        // ShowVipIOS runs only after the 0.25 second shrink finishes, in the same callback that
        // destroys this popup.
        transform.DOScale(Vector3.zero, 0.25f).SetUpdate(true).OnComplete(()=> {
            transform.localScale = Vector3.zero;
            Destroy(gameObject);

            CanvasPopupMap.intance.ShowVipIOS();
        });
    }


}
