/*
 * Grants a one-time 5-gem reward the first time the rating popup starts, and closes the popup
 * through GameSetting.
 */
using System;
using UnityEngine;

public class RatingPopup : MonoBehaviour
{
	private void Start()
	{
		// The saved key makes the gem grant happen once per install, however often the popup
		// opens.
		if (!PlayerPrefs.HasKey("Reward5gem_showrate"))
		{
			GameConstan.AddGem(5, true);
			UnityAnalyticsManager.Whisk_earning(5);
			DataSyncUtils.SetInt("Reward5gem_showrate", 1);
			PlayerPrefs.Save();
		}
		RatingPopup.fromRate = true;
	}

	public void closeRate()
	{
		GameSetting.RatingShow();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public static bool fromRate;
}
