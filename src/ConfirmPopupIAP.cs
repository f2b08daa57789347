/*
 * A gem shop prompt whose whole root scales in from zero. After the grow step, its black backdrop
 * fades from alpha 0 to fadeAmount. OnSetData picks one of two localized messages and sets the
 * best-fit mode. ClickButton opens the gem tab of the shop, and ButtonClosed shrinks the popup
 * away; both destroy it.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using GameSupport;

public class ConfirmPopupIAP : MonoBehaviour {
    private GameObject popupIAP;
    public Image imgBlack;
    public Text txtContent;
    // Use this for initialization
    void Start()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // The backdrop starts fully transparent and only fades in once the scale-in step is done.
        GameSupportUI.OnSetAlphaImage(imgBlack,0);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
    }

    /// <summary>
    /// With the default value of true the text uses key ui_99, and with false it uses ui_100. Best
    /// fit is off only for JA and CN.
    /// </summary>
    public void OnSetData(bool isNotEnoughGem = true)
    {
        if (isNotEnoughGem)
            txtContent.text = LocalizationText.GetText("ui_99");
        else
            txtContent.text = LocalizationText.GetText("ui_100");


        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtContent.resizeTextForBestFit = false;
        }
        else
            txtContent.resizeTextForBestFit = true;
    }

    public void ClickButton()
    {
        GameSetting.OnShowShop(IAP_TAB.TAB_GEM, () =>
        {
            SoundManager.instance.SoundButtonClick();
            // This is set inside the shop callback, so IAPControler only sees the new state once
            // OnShowShop invokes that callback.
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_during_gameplay;
            Destroy(gameObject);
        });
    }

    public void ButtonClosed()
    {
        // The backdrop is hidden at once, while the root takes timeClose to shrink before it is
        // destroyed.
        imgBlack.gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
