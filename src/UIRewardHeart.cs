/*
 * Heart reward popup. Each time it is enabled, it scales in and then grants one heart and spawns a
 * floating "+1" label. If the level flow was waiting for hearts, it asks BuyHeart to show that
 * level and clears the flag. The OK button scales the popup out and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardHeart : MonoBehaviour
{
	public GameObject prefabRewardHeart;

	public Button btnOK;

	public Transform parentEffect;

	private void OnEnable()
	{
		SoundManager.instance.SoundButtonClick();
		LeanTween.scale(base.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeOutBack)
			.setOnComplete((global::System.Action)delegate
			{
				// The heart is granted only after the scale-in finishes. Because OnEnable runs on
				// every activation, each activation grants another heart.
				GameConstan.AddHeart(1);
				OnPlayRewardEffect(1);
			});
		// This runs at once, not after the animation. Clearing the flag stops it from running
		// again on the next enable.
		if (GameConstan.whenNoheart)
		{
			BuyHeart.intance.showLevel(GameConstan.LevelUnlockWhenNoHeart);
			GameConstan.whenNoheart = false;
		}
	}

	private void Start()
	{
		onSettingButtons();
	}

	private void onSettingButtons()
	{
		btnOK.onClick.AddListener(onClickCloseButton);
	}

	private void onClickCloseButton()
	{
		LeanTween.scale(base.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInBack)
			.setOnComplete((global::System.Action)delegate
			{
				base.gameObject.SetActive(value: false);
			});
	}

	private void OnPlayRewardEffect(int coin, int gem = 0)
	{
		// The spawn position of Vector3.one is overwritten by the localPosition line below.
		// yPosition is set before the floater's Start runs, so its rise uses 100.
		GameObject gameObject = Object.Instantiate(prefabRewardHeart, Vector3.one, Quaternion.identity, parentEffect);
		UIRewardIAP component = gameObject.GetComponent<UIRewardIAP>();
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		component.yPosition = 100f;
		component.onSetData(coin, gem);
	}
}
