/*
 * Popup that shows a countdown copied from TopBarMap every half second. When enabled it plays a
 * pop-in and resets the pending IAP buy type to NONE. ClosePopup shrinks the popup and destroys
 * it, which also ends the repeating invoke.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupHeartInfinite : MonoBehaviour
{
	public Text txtTime;

	public Image imgBlack;

	public GameObject panelObject;

	private void OnEnable()
	{
		base.transform.localScale = Vector3.one;
		this.panelObject.transform.localScale = Vector3.zero;
		this.imgBlack.gameObject.SetActive(true);
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				this.panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
			});
		// A delay of 0 fills the text at once, and after that it refreshes every 0.5 seconds.
		InvokeRepeating("OnCountDown", 0f, 0.5f);
		ShopManager.iapBuyType = GameSupport.IAP_BUY_TYPE.NONE;
	}

	private void OnCountDown()
	{
		// Unity's bool conversion is false for a null or destroyed object, so the text is left as
		// it is when no TopBarMap exists.
		if ((bool)TopBarMap.instance)
		{
			this.txtTime.text = TopBarMap.instance.count;
		}
	}

	public void ClosePopup()
	{
		this.imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			Object.Destroy(base.gameObject);
		});
		SoundManager.instance.SoundButtonClosed();
	}
}
