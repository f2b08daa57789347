/*
 * Holds gameplay counters for the session as static fields and dictionaries that other code
 * increments during play. ResetKeyTracking zeroes the counters and rebuilds the boost and food
 * tables. The food tables are sized by whichever food manager singleton is live when the reset
 * runs, so it should run after that manager's Awake. CheckLevelInRestaurant and FormatStringLevel
 * derive level values for the labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupportTracking : MonoBehaviour
{
	/// <summary>
	/// Last result of IsLevelFirstOrLast. It persists between calls, so a restaurant id outside 1
	/// to 9 returns the previous value.
	/// </summary>
	private static int orderLevel = 0;
	public static int LevelPlaySession = 0;

	public static int cus_out_hungry;
	public static int cus_Angry;
	public static int cus_Sad;
	public static int total_cus;
	public static int cus_serve;
	public static int order_sever;
	public static int item_fire;
	public static int item_trash;
	public static int need_more_time_count;
	public static int need_more_cus_count;
	public static int need_more_second_chance;
	public static int coin_by_decorate;
	public static int whisk_3star;
	public static int count_combo3;
	public static int count_combo4;
	public static int count_combo5;

	#region Boost
	public static Dictionary<string, int> boost_earned = new Dictionary<string, int>();
	public static Dictionary<string, int> boost_spent = new Dictionary<string, int>();
	public static Dictionary<string, int> boost_purchase = new Dictionary<string, int>();
	#endregion

	#region Menu Food
	public static Dictionary<string, int> id_food_order = new Dictionary<string, int>();
	public static Dictionary<string, int> id_food_serve = new Dictionary<string, int>();
	public static Dictionary<string, int> id_food_hungry = new Dictionary<string, int>();
	#endregion

	#region level player
	public static Dictionary<string, int> levelPlayer = new Dictionary<string, int>();
	#endregion

	// The tables are filled before their first use, so a booster earned before any level is counted.
	static SupportTracking()
	{
		ResetKeyTracking();
	}

	public static void ResetKeyTracking()
	{
		cus_out_hungry = 0;
		cus_Angry = 0;
		cus_Sad = 0;
		item_fire = 0;
		item_trash = 0;
		need_more_time_count = 0;
		need_more_cus_count = 0;
		need_more_second_chance = 0;
		coin_by_decorate = 0;
		whisk_3star = 0;
		count_combo3 = 0;
		count_combo4 = 0;
		count_combo5 = 0;

		cus_serve = 0;
		order_sever = 0;
		total_cus = 0;

		#region init dictionary
		boost_earned = new Dictionary<string, int>();
		boost_spent = new Dictionary<string, int>();
		boost_purchase = new Dictionary<string, int>();

		// Each key is the enum name of the cast index plus a suffix, such as a boost name followed
		// by _EARNED. These keys match the ones BoostChange builds only when BOOST_TYPE values run
		// from 0 to Length minus 1.
		int bosstTypeLength = Enum.GetValues(typeof(BOOST_TYPE)).Length;

		for(int i = 0; i < bosstTypeLength; i++)
		{
			boost_earned.Add((BOOST_TYPE)i + "_" + BOOST_CHANCE_TYPE.EARNED, 0);
			boost_spent.Add((BOOST_TYPE)i + "_" + BOOST_CHANCE_TYPE.SPENT, 0);
			boost_purchase.Add((BOOST_TYPE)i + "_" + BOOST_CHANCE_TYPE.PURCHASE, 0);
		}
		#endregion

		InitKeyFoodDictionary();
	}

	/// <summary>
	/// Left-pads with zeros to five digits: 7 gives 00007, 123 gives 00123, and values above 9999
	/// are kept as they are.
	/// </summary>
	public static string FormatStringLevel(int level)
	{
		string levelNumber = string.Empty;

		if(level > 9999)
			levelNumber = string.Empty + level;
		else if(level > 999)
			levelNumber = "0" + level;
		else if(level > 99)
			levelNumber = "00" + level;
		else if(level > 9)
			levelNumber = "000" + level;
		else
			levelNumber = "0000" + level;
		return levelNumber;
	}

	public static int CheckLevelInRestaurant()
	{
		#region level for restaurant
		// Each restaurant passes the first level id of the next range and its own starting offset.
		// Restaurant 3 spans 131 to 161, while restaurant 4 spans 41 to 71.
		if(1 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(16, 0);

		if(2 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(41, 16);

		if(3 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(161, 131);

		if(4 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(71, 41);

		if(5 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(101, 71);

		if(6 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(131, 101);

		if(7 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(191, 161);

		if(8 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(221, 191);

		if(9 == GameSetting.idRestaurant)
			IsLevelFirstOrLast(251, 221);
		#endregion

		return orderLevel;
	}

	/// <summary>
	/// With 41 and 16: Num_Levels 38 gives nextRestStart 2, so orderLevel is 41-2-1-16 = 22, which
	/// always equals Num_Levels minus idLevelCurrent. Num_Levels 18 gives currentRestEnd 2, so
	/// orderLevel is 3. Num_Levels 28 matches neither test and gives -1.
	/// </summary>
	private static void IsLevelFirstOrLast(int idLevelNextRest, int idLevelCurrent)
	{
		var currentRestEnd = GameSetting.Num_Levels - idLevelCurrent;

		var nextRestStart = idLevelNextRest - 1 - GameSetting.Num_Levels;

		// Is the 1st level of restaurant
		if(nextRestStart < 5)
			orderLevel = idLevelNextRest - nextRestStart - 1 - idLevelCurrent;

		// Is the last level of restaurant
		else if(currentRestEnd < 5)
			orderLevel = currentRestEnd + 1;

		else
			orderLevel = -1;
	}

	public static void BoostChange(BOOST_CHANCE_TYPE boostChangeType, BOOST_TYPE boostType, int valueChange)
	{
		// Built the same way as the keys ResetKeyTracking seeds with zero. A key missing from the
		// table makes the += throw KeyNotFoundException.
		string dictionaryKey = boostType + "_" + boostChangeType;
		switch(boostChangeType)
		{
			case BOOST_CHANCE_TYPE.EARNED:
				boost_earned[dictionaryKey] += valueChange;
				break;
			case BOOST_CHANCE_TYPE.SPENT:
				boost_spent[dictionaryKey] += valueChange;
				break;
			case BOOST_CHANCE_TYPE.PURCHASE:
				boost_purchase[dictionaryKey] += valueChange;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Combo types other than 3, 4 and 5 are ignored.
	/// </summary>
	public static void CountCombo(COMBO_TYPE combo_type)
	{
		if(combo_type == COMBO_TYPE.COMBO_3)
			count_combo3++;
		else if(combo_type == COMBO_TYPE.COMBO_4)
			count_combo4++;
		else if(combo_type == COMBO_TYPE.COMBO_5)
			count_combo5++;
	}

	/// <summary>
	/// Count food by type is Hungry, order, serve
	/// </summary>
	/// <param name="foodType">Food type Hungry, order, serve</param>
	/// <param name="idFood">Id food</param>
	public static void CountIdFoodByType(ID_FOOD_TYPE foodType, int idFood)
	{
		// Endless levels and id 0 are not counted. Otherwise idFood must lie between 1 and the
		// size chosen in InitKeyFoodDictionary, or the increment throws KeyNotFoundException.
		if(GameSetting.isEndlessLv || idFood == 0)
		{
			return;
		}

		var dictionaryKey = "food" + idFood;
		switch(foodType)
		{
			case ID_FOOD_TYPE.Hungry:
				id_food_hungry[dictionaryKey]++;
				break;
			case ID_FOOD_TYPE.Order:
				id_food_order[dictionaryKey]++;
				break;
			case ID_FOOD_TYPE.Serve:
				id_food_serve[dictionaryKey]++;
				break;
			default:
				break;
		}
	}

	private static void InitKeyFoodDictionary()
	{
		var foodLength = 0;
		// The first live manager in this order sets the count, and Unity treats a destroyed
		// manager as absent. With none live, the tables stay empty.
		if(FoodManage.instance)
			foodLength = 8;
		else if(FoodManage1.instance)
			foodLength = 13;
		else if(FoodManage2.instance)
			foodLength = 12;
		else if(FoodManage4.instance)
			foodLength = 35;
		else if(FoodManager5.instance)
			foodLength = 10;
		else if(FoodManager6.instance)
			foodLength = 14;
		else if(FoodManager7.intance)
			foodLength = 10;
		else if(FoodManager8.intance)
			foodLength = 14;
		else if(FoodManager9.instance)
			foodLength = 7;

		// Init dictionary serve order hungry
		id_food_order = new Dictionary<string, int>();
		id_food_hungry = new Dictionary<string, int>();
		id_food_serve = new Dictionary<string, int>();
		string dictionaryKey = "food";

		// Keys run from food1 to foodN, matching idFood values 1 to N.
		for(var index = 0; index < foodLength; index++)
		{
			dictionaryKey = "food" + (index + 1);
			id_food_order.Add(dictionaryKey, 0);
			id_food_hungry.Add(dictionaryKey, 0);
			id_food_serve.Add(dictionaryKey, 0);
		}
	}
}
