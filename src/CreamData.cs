/*
 * Keeps static upgrade levels, prices and cook times, plus helpers that read and write integer
 * values under keys prefixed with "IceCream". The getters read through PlayerPrefsX with defaults
 * of 5 or 1, while the setter writes through DataSyncUtils under the same prefixed key.
 */
using UnityEngine;

public class CreamData : MonoBehaviour
{
	public static int WaffleUp;

	public static int CreamWaffleUp;

	public static int CherryUp;

	public static int SauceUp;

	public static int CookieUp;

	public static int CreamCookieUp;

	public static int ChocolateUp;

	public static int SprinkesUp;

	public static int BeerUp;

	public static int BeerMachineUp;

	public static int PriceWaffle;

	public static int PriceCreamWaffle;

	public static int PriceCherry;

	public static int PriceCookie;

	public static int PriceCreamCookie;

	public static int PriceChocolate;

	public static int PriceSprinkes;

	public static int PriceBeer;

	public static int PriceSauce;

	/// <summary>
	/// All three cook times start at 5, the same value GetTime returns for a missing key.
	/// </summary>
	public static int TimeCookie = 5;

	public static int TimeWaffle = 5;

	public static int TimeBeer = 5;

	public CreamData()
	{
	}

	/// <summary>
	/// Builds the key as "IceCream" plus the name, so "Cookie" reads "IceCreamCookie". Returns 5
	/// when the key is absent.
	/// </summary>
	public static int GetTime(string playerPrefName)
	{
		return PlayerPrefsX.GetInt(string.Concat("IceCream", playerPrefName), 5);
	}

	public static int GetValues(string playerPrefName)
	{
		// Uses the same key scheme as GetTime but falls back to 1, which suits a starting upgrade
		// level.
		return PlayerPrefsX.GetInt(string.Concat("IceCream", playerPrefName), 1);
	}

	public static void SetValues(string playerPrefName, int value)
	{
		// Writes through DataSyncUtils rather than PlayerPrefsX, using the same prefixed key the
		// two getters read.
		DataSyncUtils.SetInt(string.Concat("IceCream", playerPrefName), value);
	}
}
