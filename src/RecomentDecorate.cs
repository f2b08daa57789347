/*
 * Decides whether the decorate screen should be recommended to the player, using saved PlayerPrefs
 * timestamps and each restaurant's decoration level. CheckRecomentDecorate first asks
 * CheckRecomentNewDay, which calls CheckDecorateFull; only when that returns false does it pick
 * five decoration names for the player's level band. CheckHasKeyTimeDecorate then scans their
 * timer keys and records the result in the shared isShowRecoment flag. SetKeyNewDay stores the
 * daily stamp and may set one unlock flag. ConnectDB opens a SQLite connection, first copying the
 * database file out of the Android package if it is not yet on disk.
 */
using Mono.Data.Sqlite;
using System;
using System.Data;
using UnityEngine;

public class RecomentDecorate : MonoBehaviour
{
	public SqliteConnection _conn;

	public SqliteCommand _cmd;

	public SqliteDataReader _reader;

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static RecomentDecorate instance;

	/// <summary>
	/// Same text as the string literals used in CheckRecomentNewDay and SetKeyNewDay, so changing
	/// one means changing all three.
	/// </summary>
	private const string key_new_day = "key_new_day_decorate";

	/// <summary>
	/// Result flag written by CheckHasKeyTimeDecorate and read back by CheckRecomentDecorate; it is
	/// reset at the start of each check.
	/// </summary>
	private bool isShowRecoment;

	private string path = string.Empty;

	/// <summary>
	/// Replaced on every CheckRecomentDecorate call with the five names for the current level band.
	/// </summary>
	private string[] List_Name_Key = new string[5];

	private void Awake()
	{
		instance = this;
	}

	private void ConnectDB()
	{
		try
		{
			// Android reads the database from the writable persistent folder, while other
			// platforms read it next to the game data.
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			// When the file is missing, it is read out of the APK through a jar URL and written to
			// the chosen path, so later runs open the disk copy.
			if (!System.IO.File.Exists(path))
			{
				WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!wWW.isDone)
				{
				}
				System.IO.File.WriteAllBytes(path, wWW.bytes);
			}
			// A database path saved in PlayerPrefs takes precedence, but only if that file exists;
			// otherwise the default path is used.
			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
			{
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:" + path);
			}
			_conn.Open();
		}
		catch (Exception message)
		{
			Debug.Log(message);
		}
	}

	public bool CheckRecomentDecorate(int level)
	{
		// Cleared first so a true result from an earlier call does not carry over.
		isShowRecoment = false;
		// A pending daily recommendation returns true without checking any timers.
		if (CheckRecomentNewDay())
		{
			return true;
		}
		List_Name_Key = new string[5];
		// Bands are exclusive upper bounds. For example, level 50 fails the tests for 16 and 41
		// but passes the test for 71, so it uses the Mexican names with prefix "Dem4". Prefixes do
		// not follow band order: the 131–160 band uses "Dem3".
		if (level < 16)
		{
			List_Name_Key = new string[5]
			{
				DecorateBurgerData._nameCar,
				DecorateBurgerData._nameChar,
				DecorateBurgerData._nameFlower,
				DecorateBurgerData._nameMachine,
				DecorateBurgerData._nameTable
			};
			CheckHasKeyTimeDecorate("Dem1", List_Name_Key);
		}
		else if (level < 41)
		{
			List_Name_Key = new string[5]
			{
				DecorateCakeData._nameBag,
				DecorateCakeData._nameCrown,
				DecorateCakeData._nameFlower,
				DecorateCakeData._nameMachine,
				DecorateCakeData._nameTable
			};
			CheckHasKeyTimeDecorate("Dem2", List_Name_Key);
		}
		else if (level < 71)
		{
			List_Name_Key = new string[5]
			{
				DecorateMexicanData._nameAnimal,
				DecorateMexicanData._nameChar,
				DecorateMexicanData._namePicture,
				DecorateMexicanData._nameTable,
				DecorateMexicanData._nameTree
			};
			CheckHasKeyTimeDecorate("Dem4", List_Name_Key);
		}
		else if (level < 101)
		{
			List_Name_Key = new string[5]
			{
				DecorateDonutData._nameAnimal,
				DecorateDonutData._nameCandy,
				DecorateDonutData._nameTable,
				DecorateDonutData._nameTree,
				"none"
			};
			CheckHasKeyTimeDecorate("Dem5", List_Name_Key);
		}
		else if (level < 131)
		{
			List_Name_Key = new string[5]
			{
				DecorateSubwayData._nameBox,
				DecorateSubwayData._nameCandy,
				DecorateSubwayData._nameTable,
				DecorateSubwayData._nameTree,
				DecorateSubwayData._nameMachine
			};
			CheckHasKeyTimeDecorate("Dem6", List_Name_Key);
		}
		else if (level < 161)
		{
			List_Name_Key = new string[5]
			{
				DecorateSushiData._nameChar,
				DecorateSushiData._namePicture,
				DecorateSushiData._nameTable,
				DecorateSushiData._nameTree,
				DecorateSushiData._namePlant
			};
			CheckHasKeyTimeDecorate("Dem3", List_Name_Key);
		}
		else if (level < 191)
		{
			List_Name_Key = new string[5]
			{
				DecoratePizzaData._nameDrink,
				DecoratePizzaData._namePicture,
				DecoratePizzaData._nameTable,
				DecoratePizzaData._nameTree,
				DecoratePizzaData._nameFood
			};
			CheckHasKeyTimeDecorate("Dem7", List_Name_Key);
		}
		else if (level < 221)
		{
			List_Name_Key = new string[5]
			{
				DecorateSeafoodData._nameBottle,
				DecorateSeafoodData._namePicture,
				DecorateSeafoodData._nameTable,
				DecorateSeafoodData._nameTree,
				DecorateSeafoodData._nameChar
			};
			CheckHasKeyTimeDecorate("Dem8", List_Name_Key);
		}
		else
		{
			List_Name_Key = new string[5]
			{
				DecorateCreamData._nameAnimal,
				DecorateCreamData._namePicture,
				DecorateCreamData._nameTable,
				DecorateCreamData._nameCandy,
				DecorateCreamData._nameFlower
			};
			CheckHasKeyTimeDecorate("Dem9", List_Name_Key);
		}
		return isShowRecoment;
	}

	/// <summary>
	/// Builds each key as prefix + name + slot, for slots 1 to 3. For example, "Dem1" with the
	/// first burger name and slot 2 gives "Dem1" + name + "2". A stored time that is now or in the
	/// past marks a finished timer. Once isShowRecoment is true it stays true, and the inner loop
	/// stops, but the outer loop keeps running.
	/// </summary>
	private void CheckHasKeyTimeDecorate(string keyTimeWait, string[] nameKey)
	{
		DateTime dateTime = default(DateTime);
		for (int i = 0; i < nameKey.Length; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				if (PlayerPrefs.HasKey(keyTimeWait + nameKey[i] + (j + 1)))
				{
					// DateTime.Parse throws if the stored string cannot be parsed in the current
					// culture.
					dateTime = DateTime.Parse(PlayerPrefs.GetString(keyTimeWait + nameKey[i] + (j + 1)));
					if ((DateTime.Now - dateTime).TotalMinutes >= 0.0)
					{
						isShowRecoment = true;
						break;
					}
				}
				if (isShowRecoment)
				{
					break;
				}
			}
		}
	}

	public bool CheckRecomentNewDay()
	{
		// Once every open restaurant is fully decorated, there is never a daily recommendation.
		if (!CheckDecorateFull())
		{
			// On the first check the stamp is written and the recommendation is shown at once.
			if (!PlayerPrefs.HasKey("key_new_day_decorate"))
			{
				PlayerPrefs.SetString("key_new_day_decorate", DateTime.Now.ToString());
				return true;
			}
			DateTime dateTime = DateTime.Parse(PlayerPrefs.GetString("key_new_day_decorate"));
			DateTime now = DateTime.Now;
			// Only the day and month are compared. For example, a stamp from 3 May checked on 4
			// May returns true, and it keeps returning true until SetKeyNewDay rewrites the stamp.
			if (dateTime.Day != now.Day || dateTime.Month != now.Month)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records today as handled. Then, in a fixed order, it sets at most one unlock flag: the first
	/// whose manager instance exists and whose key is not yet in PlayerPrefs.
	/// </summary>
	public static void SetKeyNewDay()
	{
		PlayerPrefs.SetString("key_new_day_decorate", DateTime.Now.ToString());
		if (FoodManager8.intance && !PlayerPrefs.HasKey("UnlockDecorateCake"))
		{
			DataSyncUtils.SetInt("UnlockDecorateCake", 1);
		}
		else if (FoodManage1.instance && !PlayerPrefs.HasKey("UnlockDecorateMexican"))
		{
			DataSyncUtils.SetInt("UnlockDecorateMexican", 1);
		}
		else if (FoodManage2.instance && !PlayerPrefs.HasKey("UnlockDecorateDonut"))
		{
			DataSyncUtils.SetInt("UnlockDecorateDonut", 1);
		}
		else if (FoodManager7.intance && !PlayerPrefs.HasKey("UnlockDecorateSubway"))
		{
			DataSyncUtils.SetInt("UnlockDecorateSubway", 1);
		}
		else if (FoodManage4.instance && !PlayerPrefs.HasKey("UnlockDecorateSushi"))
		{
			DataSyncUtils.SetInt("UnlockDecorateSushi", 1);
		}
		else if (FoodManager6.instance && !PlayerPrefs.HasKey("UnlockDecoratePizza"))
		{
			DataSyncUtils.SetInt("UnlockDecoratePizza", 1);
		}
		else if (FoodManager5.instance && !PlayerPrefs.HasKey("UnlockDecorateSeafood"))
		{
			DataSyncUtils.SetInt("UnlockDecorateSeafood", 1);
		}
		else if (FoodManager9.instance && !PlayerPrefs.HasKey("UnlockDecorateCream"))
		{
			DataSyncUtils.SetInt("UnlockDecorateCream", 1);
		}
	}

	/// <summary>
	/// Counts restaurants whose decoration is at its top level: 15 for all of them except the donut
	/// one, which uses 12. It returns true only if every restaurant in the player's unlock tier is
	/// counted. For example, at unlock level 80 the burger, cake and Mexican restaurants must be at
	/// 15 and the donut one at 12, giving num 4.
	/// </summary>
	private bool CheckDecorateFull()
	{
		int num = 0;
		if (GameConstan.GetLevelUnlock() < 16)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelOpen() <= 41)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 2)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelUnlock() < 71)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 3)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelUnlock() < 101)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateDonutData.GetLevelDecorate() == 12)
			{
				num++;
			}
			if (num == 4)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelUnlock() < 131)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateDonutData.GetLevelDecorate() == 12)
			{
				num++;
			}
			if (DecorateSubwayData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 5)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelUnlock() < 161)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateDonutData.GetLevelDecorate() == 12)
			{
				num++;
			}
			if (DecorateSubwayData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateSushiData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 6)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelUnlock() < 191)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateDonutData.GetLevelDecorate() == 12)
			{
				num++;
			}
			if (DecorateSubwayData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateSushiData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecoratePizzaData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 7)
			{
				return true;
			}
		}
		else if (GameConstan.GetLevelUnlock() < 221)
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateDonutData.GetLevelDecorate() == 12)
			{
				num++;
			}
			if (DecorateSubwayData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateSushiData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecoratePizzaData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateSeafoodData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 8)
			{
				return true;
			}
		}
		else
		{
			if (DecorateBurgerData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCakeData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateMexicanData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateDonutData.GetLevelDecorate() == 12)
			{
				num++;
			}
			if (DecorateSubwayData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateSushiData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecoratePizzaData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateSeafoodData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (DecorateCreamData.GetLevelDecorate() == 15)
			{
				num++;
			}
			if (num == 9)
			{
				return true;
			}
		}
		return false;
	}
}
