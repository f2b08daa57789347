/*
 * Floating reward label that shows "+coin" and/or "+gem" with icons. It rises to yPosition over 2
 * seconds, fades out in 0.5 seconds and then destroys itself. OnEnable caches the rects while
 * Instantiate runs, so onSetData can use them at once. Start begins the animation later, so the
 * spawner must set yPosition right after instantiating.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardIAP : MonoBehaviour
{
	[SerializeField]
	private Text txtGem;

	[SerializeField]
	private Text txtCoin;

	[SerializeField]
	private Image imgGem;

	[SerializeField]
	private Image imgCoin;

	private RectTransform rectCoin;

	private RectTransform rectGem;

	public float yPosition;

	private void OnEnable()
	{
		rectCoin = txtCoin.gameObject.GetComponent<RectTransform>();
		rectGem = txtGem.gameObject.GetComponent<RectTransform>();
	}

	private void Start()
	{
		OnFade();
	}

	public void onSetData(int coin, int gem = 0)
	{
		// If coin is 0, only the gem shows: (0, 50) gives "+50" and puts the coin rect at the
		// origin. If gem is 0, only the coin shows, shifted to x=100. When both are non-zero, both
		// show and positions are left as they are. (0, 0) takes the first branch and shows "+0"
		// gem.
		if (coin == 0)
		{
			onSetActiveCoin(active: false);
			onSetActiveGem(active: true);
			txtGem.text = "+" + gem;
			rectCoin.anchoredPosition = Vector2.zero;
		}
		else if (gem == 0)
		{
			onSetActiveCoin(active: true);
			onSetActiveGem(active: false);
			txtCoin.text = "+" + coin;
			rectCoin.anchoredPosition = new Vector2(100f, 0f);
		}
		else
		{
			onSetActiveCoin(active: true);
			onSetActiveGem(active: true);
			txtGem.text = "+" + gem;
			txtCoin.text = "+" + coin;
		}
	}

	private void onSetActiveCoin(bool active)
	{
		txtCoin.gameObject.SetActive(active);
		imgCoin.gameObject.SetActive(active);
	}

	private void onSetActiveGem(bool active)
	{
		txtGem.gameObject.SetActive(active);
		imgGem.gameObject.SetActive(active);
	}

	private void OnFade(Action callBack = null)
	{
		// DOLocalMoveY moves to an absolute local Y, not by an offset, and runs on unscaled time.
		base.transform.DOLocalMoveY(yPosition, 2f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			txtCoin.DOFade(0f, 0.5f).SetUpdate(isIndependentUpdate: true);
			imgCoin.DOFade(0f, 0.5f).SetUpdate(isIndependentUpdate: true);
			txtGem.DOFade(0f, 0.5f).SetUpdate(isIndependentUpdate: true);
			// All four fades last 0.5 seconds, so the gem image's completion stands for all of
			// them and triggers the callback and the destroy.
			imgGem.DOFade(0f, 0.5f).SetUpdate(isIndependentUpdate: true)
				.OnComplete(delegate
				{
					if (callBack != null)
					{
						callBack();
					}
					UnityEngine.Object.Destroy(base.gameObject);
				});
		});
	}
}
