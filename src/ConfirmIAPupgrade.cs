/*
 * A confirmation popup that scales its panel in on Start with two tweens on unscaled time. It
 * either opens the shop on the gem tab or shrinks away, and both paths destroy the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;

public class ConfirmIAPupgrade : MonoBehaviour {
    private GameObject popupIAP;
    public GameObject imgBlack;

	public GameObject panelObject;

    void Start()
    {
		transform.localScale = Vector3.one;

		panelObject.transform.localScale = Vector3.zero;
        imgBlack.SetActive(true);
		panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete (()=> {
			panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
		});
    }

    public void ClickButton()
    {
        // The popup is destroyed inside the callback given to OnShowShop, not straight after the
        // call.
        GameSetting.OnShowShop(IAP_TAB.TAB_GEM, () =>
        {
            Destroy(gameObject);
        });
    }

    public void ButtonClosed()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete( ()=> {
            Destroy(gameObject);
        });
    }
}
