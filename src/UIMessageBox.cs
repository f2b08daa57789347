/*
 * Reusable confirm dialog. Init sets the message, the button labels, the canvas sort order and
 * optional callbacks. OnEnable plays a two-stage pop-in on the panel. Every button runs OnClose,
 * which shrinks the root and returns the box to UIManager's popup pool under "UI_Message_Box". The
 * wrapper delegates are kept in fields so the next Init can detach the previous callbacks.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : MonoBehaviour
{
	public class MsgBoxData
	{
		public string msg;

		public string txtYes;

		public string txtNo;

		public Action chooseYes;

		public Action chooseNo;

		public Action chooseClose;
	}

	public GameObject panelObject;

	public Image imgBlack;

	public Button btnYes;

	public Button btnNo;

	public Button btnClose;

	public Text txtMessage;

	public Text txtYes;

	public Text txtNo;

	public Canvas canvas;

	private bool closeDestroy;

	/// <summary>
	/// Holding the exact delegate instance is what lets RemoveListener find it later. The OnClose
	/// listeners added in Start are never removed.
	/// </summary>
	private UnityEngine.Events.UnityAction yesAction;

	private UnityEngine.Events.UnityAction noAction;

	private UnityEngine.Events.UnityAction closeAction;

	private void OnEnable()
	{
		// OnClose leaves the root at endScale, so a box taken back from the pool must be reset
		// here or it would reappear shrunk.
		base.transform.localScale = Vector3.one;
		this.panelObject.transform.localScale = Vector3.zero;
		this.imgBlack.gameObject.SetActive(true);
		// SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
		// is 0.
		this.panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				this.panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
			});
		SoundManager.instance.SoundButtonClick();
	}

	private void Start()
	{
		// All three buttons close the box, whatever callback Init later attaches to them.
		this.btnClose.onClick.AddListener(OnClose);
		this.btnYes.onClick.AddListener(OnClose);
		this.btnNo.onClick.AddListener(OnClose);
	}

	/// <summary>
	/// The previous action listeners are removed before new ones are added, so a reused box runs
	/// only the latest callbacks.
	/// </summary>
	public void Init(MsgBoxData msgBoxData, bool closeDestroy, int orderInLayer)
	{
		this.closeDestroy = closeDestroy;
		canvas.sortingOrder = orderInLayer;
		this.txtMessage.text = msgBoxData.msg;
		if (this.yesAction != null)
		{
			this.btnYes.onClick.RemoveListener(this.yesAction);
			this.yesAction = null;
		}
		if (this.noAction != null)
		{
			this.btnNo.onClick.RemoveListener(this.noAction);
			this.noAction = null;
		}
		if (this.closeAction != null)
		{
			this.btnClose.onClick.RemoveListener(this.closeAction);
			this.closeAction = null;
		}
		if (msgBoxData.chooseYes != null)
		{
			this.yesAction = delegate
			{
				msgBoxData.chooseYes();
			};
			this.btnYes.onClick.AddListener(this.yesAction);
		}
		if (msgBoxData.chooseNo != null)
		{
			this.noAction = delegate
			{
				msgBoxData.chooseNo();
			};
			this.btnNo.onClick.AddListener(this.noAction);
		}
		if (msgBoxData.chooseClose != null)
		{
			this.closeAction = delegate
			{
				msgBoxData.chooseClose();
			};
			this.btnClose.onClick.AddListener(this.closeAction);
		}
		// A null or empty label hides the button, so any callback attached to it cannot be
		// reached.
		if (string.IsNullOrEmpty(msgBoxData.txtYes))
		{
			this.btnYes.gameObject.SetActive(false);
		}
		else
		{
			this.btnYes.gameObject.SetActive(true);
			this.txtYes.text = msgBoxData.txtYes;
		}
		if (string.IsNullOrEmpty(msgBoxData.txtNo))
		{
			this.btnNo.gameObject.SetActive(false);
			// Returning early only skips setting the No label, because the button is already
			// hidden.
			return;
		}
		this.btnNo.gameObject.SetActive(true);
		this.txtNo.text = msgBoxData.txtNo;
	}

	public void OnClose()
	{
		// Only the root shrinks here. The panel's scale is reset by OnEnable on the next use.
		base.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			UIManager.Instance.DeleteUIPopupPool("UI_Message_Box");
		});
		SoundManager.instance.SoundButtonClosed();
	}
}
