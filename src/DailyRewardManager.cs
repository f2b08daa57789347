/*
 * Decides whether the daily reward and rotational sale offers are available by comparing their
 * start times from TimeUtils with local DateTime.Now. Each check also needs a progress condition:
 * at least two won levels for the daily reward, and a saved TutorialLevel6 key for the sale. The
 * combined check repeats the same conditions as the two single checks, and each check writes its
 * delta into the shared fields.
 */
using UnityEngine;
using GameSupport;
using System;
using Newtonsoft.Json;
using Firebase.RemoteConfig;
using Mono.Data.Sqlite;

public class DailyRewardManager : Singleton<DailyRewardManager> {

	TimeSpan deltaTimeDailyReward;
	TimeSpan deltaTimeRotationalSale;
	

	public bool CanDailyRewardAndRotationalSales()
	{
		bool hasDailyReward; bool hasRotationalSale=false;
		DateTime timeStartDailyRewardIAP = TimeUtils.OnGetTimeDailyRewardIAP();
		DateTime timeStartRotationalSaleIAP = TimeUtils.OnGetTimeRotationalSaleIAP();
		deltaTimeDailyReward = timeStartDailyRewardIAP - System.DateTime.Now;
		deltaTimeRotationalSale = timeStartRotationalSaleIAP - System.DateTime.Now;
		// A negative delta means the start time has already passed. For example, a start 10
		// seconds ago gives -10, which returns true if totalWinLevel is 2 or more.
		if (deltaTimeDailyReward.TotalSeconds < 0 && ShopManager.totalWinLevel >= 2)
			hasDailyReward = true;
		else
			hasDailyReward = false;
		if (deltaTimeRotationalSale.TotalSeconds < 0)
		{
			// Only the presence of the key counts, not the value stored under it.
			if (PlayerPrefs.HasKey("TutorialLevel6"))
				hasRotationalSale = true;
			else
				hasRotationalSale = false;
		}
		else
			hasRotationalSale = false;
		// True if either offer is available; both deltas have already been refreshed.
		return hasDailyReward || hasRotationalSale;
	}

	public bool HasDailyReward()
	{
		bool hasDailyReward = false;
		DateTime timeStartDailyRewardIAP = TimeUtils.OnGetTimeDailyRewardIAP();
		deltaTimeDailyReward = timeStartDailyRewardIAP - System.DateTime.Now;
		if (deltaTimeDailyReward.TotalSeconds < 0 && ShopManager.totalWinLevel>=2)
			hasDailyReward = true;
		else
			hasDailyReward = false;
		return hasDailyReward;
	}

	public bool HasRotationalSale()
	{
		bool hasRotationalSale = false;
		DateTime timeStartRotationalSaleIAP = TimeUtils.OnGetTimeRotationalSaleIAP();
		deltaTimeRotationalSale = timeStartRotationalSaleIAP - System.DateTime.Now;
		if (deltaTimeRotationalSale.TotalSeconds < 0)
		{
			if (PlayerPrefs.HasKey("TutorialLevel6"))
				hasRotationalSale = true;
			else
				hasRotationalSale = false;
		}
		else
			hasRotationalSale = false;
		return hasRotationalSale;
	}
}
