/*
 * Confirms the rating reward: adds 1000 coins, records it and destroys the popup. It returns to
 * the map first when a level's win screen is showing.
 */
using System;
using UnityEngine;

public class RewardRating : MonoBehaviour
{
	private void Start()
	{
	}

	public void ButtonOk()
	{
		GameConstan.AddCoin(1000, true);
		UnityAnalyticsManager.Coin_earning(1000);
		SoundManager.instance.Sound_ClickCoin();
		if (GameManage.instance && GameManage.instance._gameWin.active)
		{
			GameManage.instance.backToMap();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
