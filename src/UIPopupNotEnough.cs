/*
 * Popup offering to trade gems for coins when coins run short. The caller fills the figures with
 * onSetData and sets the upgrade action with onSetEvent. OnEnable places the popup, plays a pop-in
 * and keeps both buttons disabled until the animation ends. Closing shrinks the panel and
 * deactivates the object, so the same instance is reused on the next enable.
 */
using System;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupNotEnough : MonoBehaviour
{
	[SerializeField]
	private GameObject imgBlack;

	[SerializeField]
	private GameObject panelObject;

	[SerializeField]
	private Button btnUpgrade;

	[SerializeField]
	private Button btnClose;

	[SerializeField]
	private Text txtCoinPrice;

	[SerializeField]
	private Text txtCoinCurrent;

	[SerializeField]
	private Text txtCoin2;

	[SerializeField]
	private Text txtGem;

	[SerializeField]
	private Text txtOK;

	private void OnEnable()
	{
		base.transform.localScale = Vector3.one;
		this.panelObject.transform.localScale = Vector3.zero;
		this.imgBlack.SetActive(true);
		// During the upgrade tutorial the popup sits 80 units lower and uses a localized label.
		// Otherwise it is centred and shows the literal "Ok".
		if (TutorialUpgrade.isTutorial)
		{
			base.transform.localPosition = new Vector3(0f, -80f, 0f);
			this.txtOK.text = LocalizationText.GetText("ui_138");
		}
		else
		{
			base.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.txtOK.text = "Ok";
		}
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				this.panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
				// The tutorial flag is read again when the animation finishes, so the label
				// follows the flag's value at that moment.
				if (TutorialUpgrade.isTutorial)
				{
					this.txtOK.text = LocalizationText.GetText("ui_138");
				}
				this.OnUnLockButtons();
			});
		// This runs right after the tween is created, so the buttons stay disabled for the whole
		// pop-in. The OnComplete above turns them back on.
		this.OnLockButtons();
	}

	private void Start()
	{
		this.OnSettingButtons();
		// Input.multiTouchEnabled is a global setting, so this turns off multi-touch for the whole
		// app, not only for this popup.
		Input.multiTouchEnabled = false;
	}

	private void OnSettingButtons()
	{
		this.btnClose.onClick.AddListener(onClickCloseButton);
	}

	/// <summary>
	/// The buttons are locked during the shrink and unlocked just before deactivation, so they are
	/// not left disabled. OnEnable locks them again on the next show.
	/// </summary>
	private void onClickCloseButton()
	{
		this.OnLockButtons();
		this.imgBlack.SetActive(false);
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			this.OnUnLockButtons();
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}

	/// <summary>
	/// Public close path that leaves the button lock state as it is.
	/// </summary>
	public void ClosePopup()
	{
		this.imgBlack.SetActive(false);
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}

	private void OnLockButtons()
	{
		this.btnUpgrade.enabled = false;
		this.btnClose.enabled = false;
	}

	private void OnUnLockButtons()
	{
		this.btnUpgrade.enabled = true;
		this.btnClose.enabled = true;
	}

	public void onSetEvent(Action act)
	{
		// Clearing all listeners means only the latest action runs. A null act leaves the upgrade
		// button doing nothing.
		this.btnUpgrade.onClick.RemoveAllListeners();
		if (act != null)
		{
			this.btnUpgrade.onClick.AddListener(delegate
			{
				act();
				// The analytics event is logged after the action, and only when the upgrade button
				// is clicked.
				OnLogEvent();
			});
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void onSetData(int coinPrice, int gem)
	{
		// The coin count is read when this is called and shown in two fields. The fields do not
		// update if coins change afterwards.
		this.txtCoinCurrent.text = GameConstan.GetCoin().ToString();
		this.txtCoinPrice.text = coinPrice.ToString();
		this.txtCoin2.text = GameConstan.GetCoin().ToString();
		this.txtGem.text = gem.ToString();
	}

	private void OnLogEvent()
	{
		FB.LogAppEvent("NewEco_Exchange_Gem_To_Coin_Upgrade", 1f, new global::System.Collections.Generic.Dictionary<string, object> { { "NewEco_Exchange_Gem_To_Coin_Upgrade", "NewEco_Exchange_Gem_To_Coin_Upgrade" } });
	}
}
