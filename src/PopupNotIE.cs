/*
 * Localized notice popup that scales in when enabled and destroys itself when closed, either by
 * any pointer press on it or through ClosePopup. Set isLoadData before enabling to choose which
 * message is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupNotIE : MonoBehaviour, IPointerDownHandler
{
	public UnityEngine.UI.Text txtContent;
	[HideInInspector]
	public bool isLoadData;
	void OnEnable()
	{
		// SetUpdate(true) runs the tween on unscaled time, so it still plays while Time.timeScale
		// is zero.
		transform.DOScale (Vector3.one, 0.2f).SetUpdate (true).SetEase (Ease.OutBack);
		if (txtContent != null) {
			if (!isLoadData)
				txtContent.text = LocalizationText.GetText ("ui_111") + " " + LocalizationText.GetText ("ui_112");
		}
		if (txtContent != null) {
			if (isLoadData)
				txtContent.text = LocalizationText.GetText ("ui_113");
		}
		// Best-fit sizing is turned off for Japanese and Chinese text and on for every other
		// language.
		if (LocalizationText.GetLanguage () == "JA" || LocalizationText.GetLanguage () == "CN") {
			txtContent.resizeTextForBestFit = false;
		}
		else {
			txtContent.resizeTextForBestFit = true;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		SoundManager.instance.SoundButtonClosed();
		transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(()=> {
			// Skips Destroy if the object is already gone before the tween finishes.
			if(gameObject)
				Destroy(gameObject);
		});
	}

	public void ClosePopup() {
		SoundManager.instance.SoundButtonClosed();
		transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(()=> {
			if(gameObject)
				Destroy(gameObject);
		});
	}
}
