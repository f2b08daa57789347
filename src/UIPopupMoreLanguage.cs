/*
 * Language picker popup. Each time it is enabled, it repaints every flag as selected or deselected
 * and then plays a pop-in. ClosedPopup only deactivates the object, so reopening it runs OnEnable
 * again and the flags are refreshed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupMoreLanguage : MonoBehaviour
{
	public ModelLanguage[] modelLanguage;

	public Image imgBlack;

	public GameObject panelObject;

	private void Start()
	{
	}

	private void OnEnable()
	{
		OnRefreshFlagPopup();
		OnSettingButton();
		base.transform.localScale = Vector3.zero;
		base.transform.localScale = Vector3.one;
		this.panelObject.transform.localScale = Vector3.zero;
		this.imgBlack.gameObject.SetActive(true);
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				this.panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
			});
	}

	private void OnSettingButton()
	{
	}

	public void OnRefreshFlagPopup()
	{
		// Walks indices 0 through Length-1, so an empty array repaints nothing.
		for (int last = this.modelLanguage.Length - 1, i = 0; i <= last; i++)
		{
			ModelLanguage item = this.modelLanguage[i];
			// A flag is selected when its enum's int value equals the saved "IdCountry". With no
			// saved key, PlayerPrefs.GetInt returns 0, so the language whose value is 0 shows as
			// selected.
			if ((int)item.language == PlayerPrefs.GetInt("IdCountry"))
			{
				// The sprite is looked up by the enum member's name.
				item.gameObject.GetComponent<Image>().sprite = SettingControler.intance.OnGetFlagSelected(item.language.ToString());
			}
			else
			{
				item.gameObject.GetComponent<Image>().sprite = SettingControler.intance.OnGetFlagDeSelected(item.language.ToString());
			}
		}
	}

	public void ClosedPopup()
	{
		this.imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}
}
