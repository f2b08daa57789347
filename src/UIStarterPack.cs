/*
 * Plays the effect sequence for a coin/gem reward. OnPlayEffect fades the bottom overlay to 0.8
 * alpha over 1 second, then spawns a coin/gem effect under parentEffect. DesestroyEffect restores
 * audio and UI on whichever scene controllers exist. It then starts onSetAlphaCompleted, which
 * fades the top overlay, hides it and closes the starter pack. Finally it destroys the spawned
 * effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIStarterPack : MonoBehaviour
{
	public static UIStarterPack Instance = null;

	[SerializeField]
	private Image overlayTop;

	[SerializeField]
	private Image overlayBottom;

	[SerializeField]
	private GameObject prefabEffectGem;

	[SerializeField]
	private GameObject parentEffect;

	private UIEffectCoinGem uiEffectCoinGem;

	private void Awake()
	{
		// Only the first instance is stored. Later ones neither replace it nor destroy themselves.
		if (Instance == null)
		{
			Instance = this;
		}
	}

	private void Start()
	{
		overlayBottom.gameObject.SetActive(false);
	}

	public void OnPlayEffect(int coin, int gem)
	{
		overlayBottom.gameObject.SetActive(true);
		// The alpha is reset to 0 so the fade always starts from transparent.
		GameConstan.OnSetAlpha(overlayBottom, 0);
		overlayBottom.DOFade(0.8f, 1f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			OnCreateEffectGem(coin, gem);
		});
	}

	public void onSetAlphaPlay()
	{
		overlayBottom.DOFade(0f, 0.5f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
		});
		overlayTop.DOFade(0f, 0.5f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
		});
	}

	public void onSetAlphaCompleted()
	{
		// After a 1 second delay, the top overlay fades to 0.8 over 0.5 seconds, then is hidden
		// and the pack is closed.
		overlayTop.DOFade(0.8f, 0.5f).SetUpdate(isIndependentUpdate: true).SetDelay(1f)
			.OnComplete(delegate
			{
				overlayTop.gameObject.SetActive(false);
				StarterPackControler.intance.closeStarterPack();
			});
	}

	private void OnCreateEffectGem(int coin, int gem = 0)
	{
		GameObject gameObject = null;
		gameObject = Object.Instantiate(prefabEffectGem, Vector3.one, Quaternion.identity, parentEffect.transform);
		uiEffectCoinGem = gameObject.GetComponent<UIEffectCoinGem>();
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		uiEffectCoinGem.onSetText(coin, gem);
	}

	public void DesestroyEffect()
	{
		// UpgradeManage is consulted only when no MapController exists. TopBarMap.instance is used
		// here without its own check.
		if ((bool)MapController.instance)
		{
			TopBarMap.instance.updateCoinGem();
			if (!MapController.instance.audioMap.isPlaying)
			{
				MapController.instance.audioMap.UnPause();
			}
		}
		else if ((bool)UpgradeManage.intance)
		{
			UpgradeManage.intance.OnPlayUpgradeBGSound();
		}
		if ((bool)GameManage.instance)
		{
			GameManage.instance.OnSetActiveTopbarMap(active: false);
		}
		// This goes through the static Instance, which is the first UIStarterPack created and may
		// not be this one.
		if ((bool)Instance)
		{
			Instance.onSetAlphaCompleted();
		}
		if ((bool)UICameraHandle.Instance)
		{
			UICameraHandle.Instance.OnSetSizeCamera();
		}
		// The spawned effect is expected at child index 0. GetChild throws if parentEffect has no
		// children.
		Object.Destroy(parentEffect.transform.GetChild(0).gameObject);
		overlayBottom.gameObject.SetActive(false);
	}
}
