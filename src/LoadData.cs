/*
 * Runs the level-map scene and also serves as its database layer. Start picks the grid map for the
 * current restaurant and adds the tutorial overlay. It then either runs a one-time progress
 * migration, shows a promo popup, or schedules CheckTutorial, which walks a fixed priority list of
 * popups and tutorial steps that usually ends in CallLevelScreen. The query methods open the
 * SQLite file, copy row values into static fields on GameSetting, IndexFood*, SpinWheel or
 * GameConstan, and close the connection again. The connection, command, reader and the scratch
 * integer gtri are shared fields, so queries must run one after another and a result must be read
 * before the next query overwrites it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DG.Tweening;
using Facebook.Unity;
using GameSupport;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class LoadData : MonoBehaviour
{
	/// <summary>
	/// Shared by every query. ConnectDB or ConnectDBPromote replace it on each call, and the
	/// LoadFood loaders read from whatever connection LoadInfoGameplay left open.
	/// </summary>
	public SqliteConnection _conn;

	/// <summary>
	/// Command and reader are reassigned by each query, so one query must finish reading before the
	/// next one starts.
	/// </summary>
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

	/// <summary>
	/// Set in Awake, so it refers to the most recently woken LoadData and is ready by the time
	/// other scripts run Start.
	/// </summary>
	public static LoadData instance = null;

	public GameObject prefabTutorialMap;

	public RectTransform rectMap;

	public RectTransform rectGrid;
	public RectTransform rectCanvas;

	public GameObject grid;
	public GameObject carCupcake;
	public GameObject congtruongCupCake;

	/// <summary>
	/// When true, CallLevelScreen and the alert checks auto-click the level button at levelScroll
	/// once the popups are done. Start clears it when it shows the what's-new popup.
	/// </summary>
	public static bool fromUgrade;
	/// <summary>
	/// Set by Start only on loads after the restaurant migration has already run.
	/// </summary>
	public static bool fromMapScene;

	public GameObject buleBg;


	public int levelBonusTutorial;

	/// <summary>
	/// Level to bring up on the map. CallLevelScreen turns it into a dragLevel index, and
	/// FixPosition treats 0 as meaning the saved level.
	/// </summary>
	public static int levelScroll;
	private int levelOpen;

	public Sprite[] iconLevel;
	public UnlockLevel unlock1;

	//Achievement
	public AchievementData achievementData;
	public UIAchievementAlert uiAchievementAlert;
	public UIDailyTaskAlert uiDailyTaskAlert;
	public DailyBonus _dailyBonus;
	public bool havePromote = false;
	bool has3Star;

	[SerializeField] private GameObject iconBurgerRestaurant;

	/// <summary>
	/// Database file path, chosen per platform by ConnectDB.
	/// </summary>
	private string path = string.Empty;

	public GameObject[] gridMap;
	public ScrollRect scrollrectMap;

	// load Prefab Gridmap
	public GameObject gridMap1;

	/// <summary>
	/// Pending alerts, consumed from the end. A check takes the last item, shows it, records a
	/// prefs key built from the item so it is never shown again, and removes it.
	/// </summary>
	public List<AchievementItem> listAchievementAlert = new List<AchievementItem>();
	public List<DailyItem> listDailyGoalAlert = new List<DailyItem>();

	#region Const

	private float FullLoading;
	/// <summary>
	/// Scratch result written by the single-value queries. Each keeps the last matching row; when
	/// no row matches, the value left by the previous query is returned unchanged.
	/// </summary>
	private int gtri;
	/// <summary>
	/// GamePlay table picked by LoadInfoGameplay for the current level band.
	/// </summary>
	string tableSelect = string.Empty;

	#endregion

	#region Action

	private int CurResultNumber;
	private static Dictionary<String, Int32> cpg;

	#endregion

	private Vector2 limitScrollPos = new Vector2(6450, 384);
	private int loadint = 1;

	/// <summary>
	/// Awake runs before any Start, so instance is assigned before Start here or elsewhere reads
	/// it.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The order matters: the VIP flag, grid and tutorial overlay are set up before any popup. Each
	/// early return ends the chain, so at most one of these runs per load: the what's-new popup,
	/// the migration, a promo popup, or the path that leads to CheckTutorial.
	/// </summary>
	public void Start()
	{
		// Once level 220 has a LevelUp220 record while the saved level is still 220, the saved
		// level is moved on to 221.
		if (PlayerPrefsX.GetInt("LevelUp220", 0) > 0 && PlayerPrefsX.GetInt("Levels", 0) == 220)
		{
			DataSyncUtils.SetInt("Levels", 221);
		}

		// buleBg is turned on by the checks below and hidden again by FixScroll after one second.
		Invoke("FixScroll", 1f);

		//fix check load map to show star 2
		CheckShowVipPrivate();

		// Points scrollrectMap.content at the current restaurant's grid before anything can scroll
		// it.
		LoadGridmap();

		LoadTutorialMap();

		// show whatNew
		if (GameSetting.Num_Levels == 250 && PlayerPrefsX.GetInt("numberStar" + 250, 0) > 0 &&
		    !PlayerPrefs.HasKey("Congrat" + 250))
		{
			GameObject congratulation =
				Instantiate(Resources.Load("Prefab/WhatNew") as GameObject);
			// Assigning parent keeps the world transform, so local position and scale are reset
			// afterwards to center the popup at unit size.
			congratulation.transform.parent = GameObject.Find("Canvas").transform;
			congratulation.transform.localPosition = Vector3.zero;
			congratulation.transform.localScale = Vector3.one;
			DataSyncUtils.SetInt("Congrat" + 250, 1);
			fromUgrade = false;
			return;
		}


		// A missing or zero rewardChangeRestaurant means the migration has not run yet.
		// CheckLevelSushi writes the flag first, so the migration runs on one load only.
		if (PlayerPrefsX.GetInt("rewardChangeRestaurant", 0) == 0)
		{
			CheckLevelSushi();
			return;
		}

		fromMapScene = true;
		buleBg.SetActive(true);

		// A promo reward already waiting in GameSetting wins over a database lookup. The flag is
		// cleared before the popup so it shows once.
		if (GameSetting.hasPromo)
		{
			GameSetting.hasPromo = false;
			ShowPopupPromote(GameSetting.modelRewardProme, PlayerPrefs.GetString("PRC_UQID"));
			return;
		}
		else
		{
			// havePromote becomes true only when the lookup found a new unique id and showed its
			// popup; that stops the chain here.
			LoadValueForPromoFromDB(SystemInfo.deviceUniqueIdentifier);

			if (havePromote)
			{
				return;
			}
		}

		// While the heart animation plays and its tutorial is unseen, the blue background stays on
		// and CheckTutorial is never scheduled for this load.
		if (HeartAnimationControl.isHeartAnimation && !PlayerPrefs.HasKey("TutorialSubHeart"))
		{
			buleBg.SetActive(true);
		}
		else
		{
			// The one-second delay matches FixScroll, so the background is hidden just as the
			// checks begin.
			Invoke("CheckTutorial", 1f);
		}
	}


	private void FixScroll()
	{
		buleBg.SetActive(false);
	}

	private IEnumerator OnInitData()
	{
		yield return new WaitForEndOfFrame();

		LoadTutorialMap();
	}

	/// <summary>
	/// Shows at most one thing per call, taken in a fixed priority order: daily bonus, endless-mode
	/// tutorial and reward, weekend quest, connect prompt, level tutorials, spin wheel, login
	/// reward, queued alerts, starter pack. It returns after the first one that fires. When nothing
	/// earlier fires, most branches end in CallLevelScreen.
	/// </summary>
	public void CheckTutorial()
	{
		buleBg.SetActive(false);

		// Players already past the star or level thresholds (16 and 17 stars, or beyond level 16)
		// get the keys that the star-tutorial checks below look for, so steps 20 and 28 are
		// skipped for them.
		if (GameConstan.GetStar() >= 16 || GameConstan.GetLevelOpen() > 16)
		{
			DataSyncUtils.SetInt("TutorialEnterStar1", 1);
		}

		if (GameConstan.GetStar() >= 17 || GameConstan.GetLevelOpen() > 16)
		{
			DataSyncUtils.SetInt("TutorialEnterStar2", 1);
		}

		// With deleteTutorialMap set, nothing after this is shown, not even the level screen.
		if (GameSetting.deleteTutorialMap)
		{
			return;
		}

		// ShowDailyBonus may or may not activate the bonus panel. The chain stops here only when
		// the panel ended up active.
		if (PlayerPrefs.HasKey("ShowDaily"))
		{
			this.ShowDailyBonus();
			if (_dailyBonus.gameObject.active)
			{
				return;
			}
		}
		
		
		// First endless visit shows step 41 and scrolls the grid so the burger icon lines up with
		// the grid parent's origin on x. An icon at local x 200 under a parent at 1000 moves the
		// grid to (-1200, 384).
		if (SupportEndless.GetLevelRestaurant(0) && PlayerPrefs.GetInt("KEY_OPEN_ENDLESS") == 0)
		{
			TutorialMap.instance.SetStep(41);
			float posx = iconBurgerRestaurant.transform.localPosition.x + iconBurgerRestaurant.transform.parent.localPosition.x;
			grid.transform.localPosition = new Vector3(-posx, 384, 0);
			return;
		}

		// While the endless tutorial is running, nothing below is shown.
		if (SupportEndless.isTutorial)
		{
			return;
		}
		
		//Show popup reward Endless.
		if(PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS") > 0)
		{
			SupportEndless.LevelEndless = PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS");

			EndlessMapControl.instance.popupRewardEndless.SetActive(true);
			
			return;
		}
		
		 // show popupQuestWeekEnd
		if(Singleton<QuestWeekendManager>.Instance.OnCheckAndShowQuestPopup())
		{
            return;
		}

		// After level 10 is cleared, a player whose SyncLoginType is 0 or less gets the
		// ShowPopupFB popup. The key is written right away, so it appears once.
		if (PlayerPrefsX.GetInt("LevelUp10", 0) > 0 && !PlayerPrefs.HasKey("TutorialConnectFB") && DataLoginUtils.SyncLoginType <= 0)
		{
			CanvasPopupMap.intance.ShowPopupFB();
			DataSyncUtils.SetInt("TutorialConnectFB", 1);
			return;
		}

		// Step 4 fires only when the saved level is exactly 14. Step 6 below fires on any level
		// from 8 up. Each keeps firing on later loads until its prefs key exists.
		if (PlayerPrefsX.GetInt("Levels", 0) == 14 && !PlayerPrefs.HasKey("TutorialLevel13"))
		{
			TutorialMap.instance.SetStep(4);
			return;
		}

		if (PlayerPrefsX.GetInt("Levels", 0) >= 8 && !PlayerPrefs.HasKey("TutorialLevel8"))
		{
			TutorialMap.instance.SetStep(6);
			// carCupcake sits two levels below the grid, so three local x values are summed to get
			// its offset within the grid.
			float posx = carCupcake.transform.localPosition.x + carCupcake.transform.parent.localPosition.x +
			             carCupcake.transform.parent.parent.localPosition.x;
			grid.transform.localPosition = new Vector3(-posx, 384, 0);
			// The hand is placed in world space, so it lands on the car wherever the grid was
			// moved.
			TutorialMap.instance.Tutorial[6].transform.Find("hand").position = carCupcake.transform.position;
			return;
		}
		
		// Depends on the TutorialEnterStar1 key written at the top of this method.
		if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
		{
			TutorialMap.instance.SetStep(20);
			return;
		}


		// Also requires exactly 16 stars, so it is skipped for players who had 17 or more when the
		// key was first checked.
		if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar2") &&
		    GameConstan.GetStar() == 16)
		{
			TutorialMap.instance.SetStep(28);
			return;
		}


		// Restaurant-unlock tutorial for 17 or more stars. The grid is scrolled to dragLevel[10]
		// so the unlock button is in view.
		if (GameConstan.GetStar() >= 17 && !PlayerPrefs.HasKey("TutorialOpenRestaurant"))
		{
			TutorialMap.instance.SetStep(22);
			var layoutBtn7Restaurant = GridMapControl.instance.dragLevel[10].transform;
			var tutorialPosx = layoutBtn7Restaurant.localPosition.x +
			                   layoutBtn7Restaurant.parent.localPosition.x +
			                   layoutBtn7Restaurant.parent.localPosition.x;
			grid.transform.localPosition = new Vector3(-tutorialPosx, 384, 0);

			var iconRestaurant = TutorialMap.instance.Tutorial[22].transform.Find("hand");
			// Reparenting the hand under the unlock icon and zeroing its position keeps it on the
			// icon even as the grid moves.
			iconRestaurant.parent = GridMapControl.instance.iconUnlockRes.transform;
			iconRestaurant.localPosition = Vector3.zero;

			return;
		}

		bool isTimeOpen = MapController.instance.OnCheckTimeOpen();
		
		// An active map tutorial ends the chain before any popup or level screen below.
		if (TutorialMap.isTutorialMap)
		{
			return;
		}
		// spin wheel first

		if (PlayerPrefs.GetInt("Levels") > 2 && isTimeOpen && GameData.gameState == GameState.WIN)
		{
			if (!PlayerPrefs.HasKey("TutorialSpinWheel"))
			{
				TutorialMap.instance.SetStep(9);
				DataSyncUtils.SetInt("TutorialSpinWheel", 1);
			}

			MapController.instance.OnShowSpinWheel();
		}
		else if (SingletonPersistent<APIServerHandler>.Instance.rewardLoginCallBack != null)
		{
			SingletonPersistent<APIServerHandler>.Instance.LoginRewardCallBack();
		}
		else if (listDailyGoalAlert.Count > 0)
		{
			var dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
			if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyItem.dailyType))
			{
				OnShowDailyGoalAlert(dailyItem);
				DataSyncUtils.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
				listDailyGoalAlert.Remove(dailyItem);
			}
			else
			{
				if (CanShowAcheivementAlert())
				{
					OnCheckShowAchievement();
				}
				else if (fromUgrade)
				{
					CallLevelScreen();
				}
			}
		}
		else if (listAchievementAlert.Count > 0)
		{
			var achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
			if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
			{
				OnShowAchievementAlert(achievementItem);
				DataSyncUtils.SetInt(
					"AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
				listAchievementAlert.Remove(achievementItem);
			}
			else
			{
				CallLevelScreen();
			}
		}

		//Enter game get starter pack
		else if (PlayerPrefs.GetInt("Levels", 1) > 16)
		{
			//Check internet conection
			if (SkeletonIRVExample.HasInternet())
			{
				if (!PlayerPrefs.HasKey("OPEN_STARTERPACK"))
				{
					UIMapHandle.Instance.OnShowStarterPack();
					DataSyncUtils.SetInt("OPEN_STARTERPACK", 1);
				}
				else if (GameData.gameState == GameState.FAIL && !PlayerPrefs.HasKey("buyAnyThing"))
				{
					UIMapHandle.Instance.OnShowStarterPack();
				}
				else
				{
					CallLevelScreen();
				}
			}
			else
			{
				CallLevelScreen();
			}
		}
		else
		{
			CallLevelScreen();
		}
	}

	void CheckLevelSushi()
	{
		// Written before any branch runs, so the migration is not repeated even if a branch throws
		// or changes scene.
		DataSyncUtils.SetInt("rewardChangeRestaurant", 1);

		// Cap 70: the saved level is set to 41 and the LevelUp records for 41..70 are deleted
		// rather than moved.
		if (GameConstan.GetLevelUnlock() == 70)
		{
			CanvasPopupMap.intance.ShowPopupChangeRestaurant();

			DataSyncUtils.SetInt("Levels", 41);

			for (int i = 41; i < 71; i++)
			{
				DataSyncUtils.DeleteKey("LevelUp" + i);
			}

			if (GameConstan.GetLevelOpen() == 41)
			{
				DataSyncUtils.DeleteKey("TutorialRes2Day1");
			}
		}
		else if (GameConstan.GetLevelUnlock() == 100)
		{
			CanvasPopupMap.intance.ShowPopupChangeRestaurant();

			// Cap 100 example: level open 85 becomes 55. LevelUp71..100 are copied into 41..70,
			// then 71..100 are deleted, and the cap drops to 70.
			DataSyncUtils.SetInt("Levels", GameConstan.GetLevelOpen() - 30);

			// Copying before deleting matters; deleting first would make the reads below return 0.
			for (int i = 71; i < 101; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 71; i < 101; i++)
			{
				DataSyncUtils.DeleteKey("LevelUp" + i);
			}

			GameConstan.SetlevelUnlock(70);

			if (GameConstan.GetLevelOpen() == 71)
			{
				DataSyncUtils.DeleteKey("TutorialDay1Res3");
			}
		}
		else if (GameConstan.GetLevelUnlock() == 130)
		{
			CanvasPopupMap.intance.ShowPopupChangeRestaurant();

			// Cap 130 does the same shift one band higher and lowers the cap to 100.
			DataSyncUtils.SetInt("Levels", GameConstan.GetLevelOpen() - 30);

			// 71..100 are copied down before 101..130 are copied into them. Swapping the two loops
			// would overwrite 71..100 before they had moved.
			for (int i = 71; i < 101; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 101; i < 131; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 101; i < 131; i++)
			{
				DataSyncUtils.DeleteKey("LevelUp" + i);
			}

			GameConstan.SetlevelUnlock(100);

			if (GameConstan.GetLevelOpen() == 101)
			{
				DataSyncUtils.DeleteKey("TutorialSubwayDay1");
			}
		}
		else if (GameConstan.GetLevelUnlock() == 160)
		{
			CanvasPopupMap.intance.ShowPopupChangeRestaurant();

			// Cap 160 repeats the pattern with three blocks, oldest first, and lowers the cap to
			// 130.
			DataSyncUtils.SetInt("Levels", GameConstan.GetLevelOpen() - 30);


			for (int i = 71; i < 101; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 101; i < 131; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 131; i < 161; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 131; i < 161; i++)
			{
				DataSyncUtils.DeleteKey("LevelUp" + i);
			}

			GameConstan.SetlevelUnlock(130);
		}
		else if (GameConstan.GetLevelUnlock() > 161)
		{
			// Unlike the branches above, this one copies keys without deleting the sources or
			// lowering the unlock cap, then reloads scene index 2. Levels 41..70 are kept first, as
			// the copies below overwrite them.
			int[] levelUpMoved = new int[30];
			for (int i = 41; i < 71; i++)
			{
				levelUpMoved[i - 41] = PlayerPrefs.GetInt("LevelUp" + i);
			}

			// These three loops shift 71..160 down to 41..130 in ascending order, so each block is
			// read before it is overwritten.
			for (int i = 71; i < 101; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 101; i < 131; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 131; i < 161; i++)
			{
				DataSyncUtils.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
			}

			for (int i = 131; i < 161; i++)
			{
				// Refills 131..160 with what 41..70 held before the copies.
				DataSyncUtils.SetInt("LevelUp" + (i), levelUpMoved[i - 131]);
			}

			SceneManager.LoadScene(2);
		}

		// Runs on every path, including when no cap matched. In the last branch it runs after the
		// scene load has been requested.
		PlayerGameData.UpDataToCloud();
	}

	/// <summary>
	/// Final step of the popup chain. A pending restaurant unlock takes precedence. Otherwise, when
	/// coming from an upgrade, the level at levelScroll is auto-clicked.
	/// </summary>
	public void CallLevelScreen()
	{
		if (ShowUnlockRes())
		{
			return;
		}

		// A levelScroll beyond the unlock cap returns before GameLost.isGameLost is cleared.
		if (levelScroll > GameConstan.GetLevelUnlock())
		{
			return;
		}


		if (fromUgrade && GameSetting.Num_Levels > 0 && GameSetting.Num_Levels <= 250)
		{
			// levelScroll is turned into a dragLevel index by subtracting levelStart. With
			// levelStart 41 and levelScroll 45, button 4 is clicked; an index outside the array is
			// ignored.
			if (levelScroll - GridMapControl.levelStart >= 0 &&
			    levelScroll - GridMapControl.levelStart < GridMapControl.instance.dragLevel.Length)
			{
				GridMapControl.instance.dragLevel[levelScroll - GridMapControl.levelStart].AutoClickLevel();
			}
		}

		GameLost.isGameLost = false;
	}


	//Event Scroll rect
	public void OnScrollMap()
	{
		// Rebuilds the layout right away so positions are current, and skips the position step
		// while the first enter-star tutorial is pending.
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectMap);

		if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
		{
			return;
		}

		FixPosition();
	}

	/// <summary>
	/// A levelScroll of 0 falls back to the saved level, and values above 250 are clamped. For
	/// example, 0 with saved level 7 gives 7, which is below 10, so MapScroll is called. Values of
	/// 10 and above return without any call.
	/// </summary>
	private void FixPosition()
	{
		int temlevel;

		if (levelScroll == 0)
		{
			temlevel = PlayerPrefsX.GetInt("Levels", 1);
		}
		else
		{
			temlevel = levelScroll;
		}

		if (temlevel > 250)
		{
			temlevel = 250;
		}

		if (temlevel < 10)
		{
			MapScroll();
			return;
		}
	}

	public void ClickBtnCupcake()
	{
		// Scrolls the grid so a fixed dragLevel button for the current restaurant id (1 to 9)
		// lines up with the grid parent's origin on x; restaurant 2 uses button 20, for instance.
		// Any other id leaves the grid where it is.
		switch (GameSetting.idRestaurant)
		{
			case 1:
				float posx = GridMapControl.instance.dragLevel[6].transform.localPosition.x +
				             GridMapControl.instance.dragLevel[6].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 2:
				posx = GridMapControl.instance.dragLevel[20].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[20].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 3:
				posx = GridMapControl.instance.dragLevel[21].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[21].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 4:
				posx = GridMapControl.instance.dragLevel[12].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[12].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 5:
				posx = GridMapControl.instance.dragLevel[18].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[18].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 6:
				posx = GridMapControl.instance.dragLevel[26].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[26].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 7:
				posx = GridMapControl.instance.dragLevel[9].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[9].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 8:
				posx = GridMapControl.instance.dragLevel[19].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[19].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
			case 9:
				posx = GridMapControl.instance.dragLevel[25].transform.localPosition.x +
				       GridMapControl.instance.dragLevel[25].transform.parent.localPosition.x;
				grid.transform.localPosition = new Vector3(-posx, 384, 0);
				break;
		}
	}

	public void LoadShowLevel()
	{
		// Runs the same VIP check as Start, which returns at once once the flag is set.
		CheckShowVipPrivate();
	}

	private void LoadGridmap()
	{
		// Restaurant 1 reuses gridMap1, which is already in the scene. Other ids instantiate
		// gridMap[id - 1] under Canvas/Map, so gridMap needs an entry for every id from 2 up.
		if (GameSetting.idRestaurant == 1)
		{
			gridMap1.SetActive(true);
			scrollrectMap.content = gridMap1.GetComponent<RectTransform>();
		}
		else
		{
			GameObject gridClone = Instantiate(gridMap[GameSetting.idRestaurant - 1], Vector3.one, Quaternion.identity);
			gridClone.transform.parent = GameObject.Find("Canvas/Map").transform;
			gridClone.transform.localScale = Vector3.one;
			gridClone.SetActive(true);

			RectTransform rect = gridClone.GetComponent<RectTransform>();
			// The anchored x is half the grid's width, so a 6000-wide grid sits at (3000, 384).
			rect.anchoredPosition3D = new Vector3(rect.sizeDelta.x / 2, 384);

			scrollrectMap.content = rect;
		}
	}

	private void LoadTutorialMap()
	{
		// Each call adds another overlay as a child of this object, so Start and OnInitData each
		// add one.
		GameObject tutoralMap =
			Instantiate(prefabTutorialMap, Vector3.one,
				Quaternion.identity);
		tutoralMap.transform.parent = gameObject.transform;
		tutoralMap.transform.localScale = Vector3.one;
		tutoralMap.transform.localPosition = Vector3.zero;
		tutoralMap.SetActive(true);
	}

	public void ScreenUpgrade()
	{
		// Picks the scene from the level band: below 16 gives 4, then each 30-level band adds 2,
		// up to 20 for 221 and above. Level 95, for example, is below 101, so scene 10 loads. The
		// band edges match LoadInfoGameplay and LoadFood.
		LevelScreen.SetData();
		if (GameSetting.Num_Levels < 16)
		{
			loadingDay(transform.root, 0, 4);
		}
		else if (GameSetting.Num_Levels < 41)
		{
			loadingDay(transform.root, 0, 6);
		}
		else if (GameSetting.Num_Levels < 71)
		{
			loadingDay(transform.root, 0, 8);
		}
		else if (GameSetting.Num_Levels < 101)
		{
			loadingDay(transform.root, 0, 10);
		}
		else if (GameSetting.Num_Levels < 131)
		{
			loadingDay(transform.root, 0, 12);
		}
		else if (GameSetting.Num_Levels < 161)
		{
			loadingDay(transform.root, 0, 14);
		}
		else if (GameSetting.Num_Levels < 191)
		{
			loadingDay(transform.root, 0, 16);
		}
		else if (GameSetting.Num_Levels < 221)
		{
			loadingDay(transform.root, 0, 18);
		}
		else
		{
			loadingDay(transform.root, 0, 20);
		}

		SoundManager.instance.SoundButtonClick();
	}

	public void ScreenUpgrade1()
	{
		// Always loads scene 6, whatever the current level.
		loadingDay(transform.root, 0, 6);
		SoundManager.instance.SoundButtonClick();
	}


	public void ConnectDB()
	{
		// Opens _conn on the game database. On Android the file lives in persistent storage and is
		// copied out of the package assets the first time it is missing; elsewhere it sits under
		// the data folder. A path stored in PATH_DATABASE1_1_7 wins when that file exists.
		// Exceptions are only logged, so callers go on with whatever _conn holds.
		try
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}

			if (!File.Exists(path))
			{
				// Waits in a loop until the asset read is done before writing the bytes out.
				WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!loadDB.isDone)
				{
				}

				File.WriteAllBytes(path, loadDB.bytes);
			}

			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
			{
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:" + path);
			}

			_conn.Open();
		}
		catch (System.Exception e)
		{
			UnityEngine.Debug.Log(e.ToString());
		}
	}


	//Load thong tin theo game
	public void LoadInfoGameplay(int idLevels)
	{
		// Picks the GamePlay table by level band and copies the row for idLevels and Num_Class
		// into GameSetting. It then loads the menu, and finally the single params.
		GameData.CallDBExactly();
		if (GameSetting.Num_Levels < 16)
		{
			tableSelect = "GamePlayBurger";
		}
		else if (GameSetting.Num_Levels < 41)
		{
			tableSelect = "GamePlayCakeShop";
		}
		else if (GameSetting.Num_Levels < 71)
		{
			tableSelect = "GamePlayMexican";
		}
		else if (GameSetting.Num_Levels < 101)
		{
			tableSelect = "GamePlayDonut";
		}
		else if (GameSetting.Num_Levels < 131)
		{
			tableSelect = "GamePlaySubway";
		}
		else if (GameSetting.Num_Levels < 161)
		{
			tableSelect = "GamePlaySushi";
		}
		else if (GameSetting.Num_Levels < 191)
		{
			tableSelect = "GamePlayPizza";
		}
		else if (GameSetting.Num_Levels < 221)
		{
			tableSelect = "GamePlaySeafood";
		}
		else
		{
			tableSelect = "GamePlayIceCream";
		}

		ConnectDB();
		string query = "select * from " + tableSelect + " where LEVEL ='" + idLevels + "'and Class ='" +
		             GameSetting.Num_Class + "'";
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		// If several rows match, the last one wins. If none match, GameSetting keeps its previous
		// values.
		while (_reader.Read())
		{
			GameSetting.isFinish = _reader.GetInt32(2);
			GameSetting.TIME_LEVEL = _reader.GetInt32(4);
			GameSetting.CUS_NUM = _reader.GetInt32(5);
			GameSetting.STAR1 = _reader.GetInt32(6);
			GameSetting.TIME_CUS = (int) _reader.GetFloat(9);
			GameSetting.FoodID1 = _reader.GetInt32(11);
			GameSetting.FoodID2 = _reader.GetInt32(12);
			GameSetting.FoodID3 = _reader.GetInt32(13);
			GameSetting.PercentTimeBar = _reader.GetInt32(14);
			GameSetting.ListTimeCusRandom = new float[2];
			GameSetting.ListTimeCusRandom[0] = _reader.GetFloat(7);
			GameSetting.ListTimeCusRandom[1] = _reader.GetFloat(8);
			GameSetting.hardLevel = _reader.GetInt32(3);

			//customer time
			if (!GameSetting.LevelCoin())
			{
				// Outside coin levels, TIME_CUS is scaled by 100 / PercentTimeBar. A stored 30.7
				// first truncates to 30, and with PercentTimeBar 75 becomes 40.
				GameSetting.TIME_CUS =
					(int)(GameSetting.TIME_CUS * 100f / GameSetting.PercentTimeBar);
			}
		}

		// Must run before _conn.Close, because the food loaders query on this still-open
		// connection.
		LoadFood(idLevels);
		_reader.Close();
		_conn.Close();
		LoadValueParFromDB();
	}

	/// <summary>
	/// Turns the spin index into an item name with onGetColumn and returns that item's PriceGem.
	/// With no matching row, the previous gtri is returned.
	/// </summary>
	public int OnGetPriceSpin(int spinTime)
	{
		ConnectDB();
		var columName = onGetColumn(spinTime);
		string query = "SELECT PriceGem FROM SpinWheel WHERE Item='" + columName + "'";
		_cmd = new SqliteCommand(query, _conn);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			gtri = _reader.GetInt32(0);
		}

		_reader.Close();
		_conn.Close();

		return gtri;
	}

	public string onGetColumn(int timesSpin)
	{
		// Indices 1 to 9 map to item names; any other value falls back to Coins.
		switch (timesSpin)
		{
			case 1:
				return "Coins";
			case 2:
				return "Gems";
			case 3:
				return "TryAgain";
			case 4:
				return "Teflon";
			case 5:
				return "EcoBooster";
			case 6:
				return "InstantCook";
			case 7:
				return "Heart";
			case 8:
				return "FreeSpin";
			case 9:
				return "Get1Gem";
			default:
				break;
		}

		return "Coins";
	}
	
	public int OnGetRewardItem(string itemType)
	{
		// Returns column 2 and stores column 4 as the item's probability in the matching SpinWheel
		// static. With no row, that static is set to 0 while the previous gtri is returned.
		int probability = 0;
		ConnectDB();
		string query = "select * from SpinWheel where Item=@item";
		
		_cmd = new SqliteCommand(query, _conn);
		_cmd.Parameters.AddWithValue("@item", itemType);
		
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			gtri = _reader.GetInt32(2);
			probability = _reader.GetInt32(4);
		}
		_reader.Close();
		_conn.Close();

		switch (itemType)
		{
			case "Coins":
				SpinWheel.percent_kCoins = probability;
				break;
			case "Gems":
				SpinWheel.percent_kGems = probability;
				break;
			case "TryAgain":
				SpinWheel.percent_kTryAgain = probability;
				break;
			case "Teflon":
				SpinWheel.percent_kTeflon = probability;
				break;
			case "EcoBooster":
				SpinWheel.percent_kEco = probability;
				break;
			case "InstantCook":
				SpinWheel.percent_kInstant = probability;
				break;
			case "Heart":
				SpinWheel.percent_kHeart = probability;
				break;
			case "FreeSpin":
				SpinWheel.percent_kFreeSpin = probability;
				break;
			case "Get1Gem":
				SpinWheel.percent_kFreeSpin = probability;
				break;
			default:
				break;
		}

		return gtri;
	}

	public int OnGetProbability(string itemType)
	{
		// Returns column 4 of the item's row without touching the SpinWheel statics.
		ConnectDB();
		string query = "select * from SpinWheel where Item=@item";
		_cmd = new SqliteCommand(query, _conn);
		_cmd.Parameters.AddWithValue("@item", itemType);
		
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			gtri = _reader.GetInt32(4);
		}
		_reader.Close();
		_conn.Close();
		

		return gtri;
	}

	public void LoadFood(int idLevels)
	{
		// Sends each 30-level band to its loader. The loader numbers do not follow band order:
		// 16–40 goes to LoadFood8 and 191–220 to LoadFood5. Levels below 16, including 0 or
		// negative ids, go to LoadFood1.
		if (idLevels < 16)
		{
			LoadFood1(idLevels);
		}
		else if (idLevels >= 16 && idLevels < 41)
		{
			LoadFood8(idLevels);
		}
		else if (idLevels >= 41 && idLevels < 71)
		{
			LoadFood2(idLevels);
		}
		else if (idLevels >= 71 && idLevels < 101)
		{
			LoadFood3(idLevels);
		}
		else if (idLevels >= 101 && idLevels < 131)
		{
			LoadFood7(idLevels);
		}
		else if (idLevels >= 131 && idLevels < 161)
		{
			LoadFood4(idLevels);
		}
		else if (idLevels >= 161 && idLevels < 191)
		{
			LoadFood6(idLevels);
		}
		else if (idLevels >= 191 && idLevels < 221)
		{
			LoadFood5(idLevels);
		}
		else
		{
			LoadFood9(idLevels);
		}
	}

	private void LoadFood1(int idLevels)
	{
		// Does nothing unless IndexFood.isCall is set. It reads item caps from fixed columns, then
		// builds the order list from the count columns.
		if(!IndexFood.isCall)
			return;
		
		IndexFood.listOrderFood = new List<int>();
		string query = "select * from MenuBurger where Level='" + idLevels + "' " +
		             "and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			IndexFood.maxBurger = _reader.GetInt32(3);
			IndexFood.maxBurger1 = _reader.GetInt32(4);
			IndexFood.maxBurger2 = _reader.GetInt32(5);
			IndexFood.maxBurger3 = _reader.GetInt32(6);
			IndexFood.maxBurger4 = _reader.GetInt32(7);
			IndexFood.maxBurger5 = _reader.GetInt32(8);
			IndexFood.maxCoca = _reader.GetInt32(9);
			// Each of columns 11 to 17 adds its count of copies of food id (column - 10). Counts
			// 2, 0, 1 in columns 11 to 13 give [1, 1, 3]; zero or negative counts add nothing.
			for (int i = 11; i < 18; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood.listOrderFood.Add(i - 10);
					}
				}
			}
		}

		//listOrderFood
		IndexFood.listOrderFoodSave = new List<int>();
		// listOrderFoodSave is a separate list holding the same ints, so later changes to
		// listOrderFood leave it as loaded.
		for (int i = 0; i < IndexFood.listOrderFood.Count; i++)
		{
			IndexFood.listOrderFoodSave.Add(IndexFood.listOrderFood[i]);
		}
	}

	private void LoadFood2(int idLevels)
	{
		// Same pattern for IndexFood2: count columns 18 to 36 become food ids 1 to 19.
		if(!IndexFood2.isCall)
			return;
		IndexFood2.listOrderFood = new List<int>();
		string query = "select * from MenuMexican where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			IndexFood2.maxBurrito = _reader.GetInt32(3);
			IndexFood2.maxBurrito1 = _reader.GetInt32(4);
			IndexFood2.maxBurrito2 = _reader.GetInt32(5);
			IndexFood2.maxTaco = _reader.GetInt32(7);
			IndexFood2.maxTaco1 = _reader.GetInt32(8);
			IndexFood2.maxTaco2 = _reader.GetInt32(9);
			IndexFood2.maxTaco3 = _reader.GetInt32(10);
			IndexFood2.maxTaco4 = _reader.GetInt32(11);
			IndexFood2.maxTaco5 = _reader.GetInt32(12);
			IndexFood2.maxTaco6 = _reader.GetInt32(13);
			IndexFood2.maxTaco7 = _reader.GetInt32(14);
			IndexFood2.maxCoca = _reader.GetInt32(16);
			IndexFood2.maxGuacamol = _reader.GetInt32(15);
			for (int i = 18; i < 37; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood2.listOrderFood.Add(i - 17);
					}
				}
			}
		}

		//listOrderFood
		IndexFood2.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood2.listOrderFood.Count; i++)
		{
			IndexFood2.listOrderFoodSave.Add(IndexFood2.listOrderFood[i]);
		}
	}

	private void LoadFood3(int idLevels)
	{
		if(!IndexFood3.isCall)
			return;
		IndexFood3.listOrderFood = new List<int>();
		string query = "select * from MenuDonut where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			// ArrayMaxVanilla's length also bounds the chocolate copy. With 6 entries, columns 3
			// to 14 are filled, ending just before maxHole at column 15.
			for (int i = 0; i < IndexFood3.ArrayMaxVanilla.Length; i++)
			{
				IndexFood3.ArrayMaxVanilla[i] = _reader.GetInt32(i + 3);
				IndexFood3.ArrayMaxChocolate[i] = _reader.GetInt32(i + 9);
			}

			IndexFood3.maxHole = _reader.GetInt32(15);
			IndexFood3.maxCoffe = _reader.GetInt32(16);

			// Count columns 18 to 36 become food ids 1 to 19.
			for (int i = 18; i < 37; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood3.listOrderFood.Add(i - 17);
					}
				}
			}
		}

		//listOrderFood
		IndexFood3.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood3.listOrderFood.Count; i++)
		{
			IndexFood3.listOrderFoodSave.Add(IndexFood3.listOrderFood[i]);
		}
	}

	private void LoadFood4(int idLevels)
	{
		// Same pattern for IndexFood4: count columns 25 to 36 become food ids 1 to 12, after
		// twenty-one cap fields.
		if(!IndexFood4.isCall)
			return;
		IndexFood4.listOrderFood = new List<int>();
		string query = "select * from MenuSushi where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			IndexFood4.maxSushi = _reader.GetInt32(3);
			IndexFood4.maxSushi1 = _reader.GetInt32(4);
			IndexFood4.maxSushi2 = _reader.GetInt32(5);
			IndexFood4.maxSushi3 = _reader.GetInt32(6);
			IndexFood4.maxSushi4 = _reader.GetInt32(7);
			IndexFood4.maxSushi5 = _reader.GetInt32(8);
			IndexFood4.maxSushi6 = _reader.GetInt32(9);
			IndexFood4.maxSushi7 = _reader.GetInt32(10);
			IndexFood4.maxSushi8 = _reader.GetInt32(11);
			IndexFood4.maxSushi9 = _reader.GetInt32(12);
			IndexFood4.maxSushi10 = _reader.GetInt32(13);
			IndexFood4.maxSushi11 = _reader.GetInt32(14);
			IndexFood4.maxSushi12 = _reader.GetInt32(15);
			IndexFood4.maxSushi13 = _reader.GetInt32(16);
			IndexFood4.maxSushi14 = _reader.GetInt32(17);
			IndexFood4.maxSushi15 = _reader.GetInt32(18);
			IndexFood4.maxSushi16 = _reader.GetInt32(19);
			IndexFood4.maxSoup = _reader.GetInt32(21);
			IndexFood4.maxSoup1 = _reader.GetInt32(22);
			IndexFood4.maxSoup2 = _reader.GetInt32(23);
			IndexFood4.maxTea = _reader.GetInt32(24);

			for (int i = 25; i < 37; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood4.listOrderFood.Add(i - 24);
					}
				}
			}
		}

		//listOrderFood
		IndexFood4.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood4.listOrderFood.Count; i++)
		{
			IndexFood4.listOrderFoodSave.Add(IndexFood4.listOrderFood[i]);
		}
	}

	private void LoadFood5(int idLevels)
	{
		// Fills IndexFood1 from MenuSeafood. Count columns 17 to 34 become food ids 1 to 18.
		if(!IndexFood1.isCall)
			return;
		IndexFood1.listOrderFood = new List<int>();
		string query = "select * from MenuSeafood where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			IndexFood1.maxFish = _reader.GetInt32(3);
			IndexFood1.maxFish1 = _reader.GetInt32(4);
			IndexFood1.maxFish2 = _reader.GetInt32(5);
			IndexFood1.maxFish3 = _reader.GetInt32(6);
			IndexFood1.maxFish4 = _reader.GetInt32(7);
			IndexFood1.maxShrimp = _reader.GetInt32(9);
			IndexFood1.maxShrimp1 = _reader.GetInt32(10);
			IndexFood1.maxShrimp2 = _reader.GetInt32(11);
			IndexFood1.maxShrimp3 = _reader.GetInt32(12);
			IndexFood1.maxShrimp4 = _reader.GetInt32(13);
			IndexFood1.maxCoca = _reader.GetInt32(14);
			IndexFood1.maxSoup = _reader.GetInt32(15);
			for (int i = 17; i < 35; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood1.listOrderFood.Add(i - 16);
					}
				}
			}
		}

		//listOrderFood
		IndexFood1.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood1.listOrderFood.Count; i++)
		{
			IndexFood1.listOrderFoodSave.Add(IndexFood1.listOrderFood[i]);
		}
	}

	//MenuPizza
	private void LoadFood6(int idLevels)
	{
		// Count columns 19 to 33 become food ids 1 to 15, after the pizza, coca and chicken caps.
		if(!IndexFood6.isCall)
			return;
		IndexFood6.listOrderFood = new List<int>();
		string query = "select * from MenuPizza where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			IndexFood6.maxPizza = _reader.GetInt32(3);
			IndexFood6.maxPizza1 = _reader.GetInt32(4);
			IndexFood6.maxPizza2 = _reader.GetInt32(5);
			IndexFood6.maxPizza3 = _reader.GetInt32(6);
			IndexFood6.maxPizza4 = _reader.GetInt32(7);
			IndexFood6.maxPizza5 = _reader.GetInt32(8);
			IndexFood6.maxPizza6 = _reader.GetInt32(9);
			IndexFood6.maxPizza7 = _reader.GetInt32(10);
			IndexFood6.maxPizza8 = _reader.GetInt32(11);
			IndexFood6.maxPizza9 = _reader.GetInt32(12);
			IndexFood6.maxPizza10 = _reader.GetInt32(13);
			IndexFood6.maxPizza11 = _reader.GetInt32(14);
			IndexFood6.maxPizza12 = _reader.GetInt32(15);
			IndexFood6.maxCoca = _reader.GetInt32(16);
			//Chicken mới thêm
			IndexFood6.maxChicken = _reader.GetInt32(17);
			for (int i = 19; i < 34; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood6.listOrderFood.Add(i - 18);
					}
				}
			}
		}

		//listOrderFood
		IndexFood6.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood6.listOrderFood.Count; i++)
		{
			IndexFood6.listOrderFoodSave.Add(IndexFood6.listOrderFood[i]);
		}
	}

	private void LoadFood7(int idLevels)
	{
		// Count columns 15 to 35 become food ids 1 to 21.
		if(!IndexFood7.isCall)
			return;
		IndexFood7.listOrderFood = new List<int>();
		string query = "select * from MenuSubway where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			IndexFood7.maxSubway = _reader.GetInt32(3);
			IndexFood7.maxSubway1 = _reader.GetInt32(4);
			IndexFood7.maxSubway2 = _reader.GetInt32(5);
			IndexFood7.maxSubway3 = _reader.GetInt32(6);
			IndexFood7.maxSubway4 = _reader.GetInt32(7);
			IndexFood7.maxSubway5 = _reader.GetInt32(8);
			IndexFood7.maxSubway6 = _reader.GetInt32(9);
			IndexFood7.maxSubway7 = _reader.GetInt32(10);
			IndexFood7.maxCoca = _reader.GetInt32(11);
			IndexFood7.maxDonut = _reader.GetInt32(12);
			IndexFood7.maxSoup = _reader.GetInt32(13);
			for (int i = 15; i < 36; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood7.listOrderFood.Add(i - 14);
					}
				}
			}
		}

		//listOrderFood
		IndexFood7.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood7.listOrderFood.Count; i++)
		{
			IndexFood7.listOrderFoodSave.Add(IndexFood7.listOrderFood[i]);
		}
	}

	private void LoadFood8(int idLevels)
	{
		if(!IndexFood8.isCall)
			return;
		IndexFood8.listOrderFood = new List<int>();
		string query = "select * from MenuCakeShop where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			// Cake caps start at column 3, and the array length must fit before maxCanolli at
			// column 16. Count columns 19 to 34 become ids 1 to 16.
			for (int i = 0; i < IndexFood8.ArrayMaxCake.Length; i++)
			{
				IndexFood8.ArrayMaxCake[i] = _reader.GetInt32(i + 3);
			}

			IndexFood8.maxCanolli = _reader.GetInt32(16);
			IndexFood8.maxCream = _reader.GetInt32(17);

			for (int i = 19; i < 35; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood8.listOrderFood.Add(i - 18);
					}
				}
			}
		}

		//listOrderFood
		IndexFood8.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood8.listOrderFood.Count; i++)
		{
			IndexFood8.listOrderFoodSave.Add(IndexFood8.listOrderFood[i]);
		}
	}

	private void LoadFood9(int idLevels)
	{
		if(!IndexFood9.isCall)
			return;
		
		// ResetRandom runs before the early data load, so the reset happens even when no row
		// matches.
		IndexFood9.ResetRandom();
		
		IndexFood9.listOrderFood = new List<int>();
		string query = "select * from MenuIceCream where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
		_cmd = new SqliteCommand(query, _conn);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			// Waffle caps start at column 3 and cookie caps at column 8. Count columns 14 to 29
			// become food ids 1 to 16.
			for (int i = 0; i < IndexFood9.ArrayMaxWaffle.Length; i++)
			{
				IndexFood9.ArrayMaxWaffle[i] = _reader.GetInt32(i + 3);
			}

			for (int i = 0; i < IndexFood9.ArrayMaxCookie.Length; i++)
			{
				IndexFood9.ArrayMaxCookie[i] = _reader.GetInt32(i + 8);
			}

			IndexFood9.maxBeer = _reader.GetInt32(12);

			for (int i = 14; i < 30; i++)
			{
				if (_reader.GetInt32(i) > 0)
				{
					for (int j = 0; j < _reader.GetInt32(i); j++)
					{
						IndexFood9.listOrderFood.Add(i - 13);
					}
				}
			}
		}

		//listOrderFood
		IndexFood9.listOrderFoodSave = new List<int>();
		for (int i = 0; i < IndexFood9.listOrderFood.Count; i++)
		{
			IndexFood9.listOrderFoodSave.Add(IndexFood9.listOrderFood[i]);
		}
	}


	public void LoadDataUpgrade(int id, int index)
	{
		// Stores column 2 of the UpgradeBurger row for this product id and rank in gtri. With no
		// row, gtri keeps its last value.
		ConnectDB();
		string query = "select * from UpgradeBurger where IdProduct='" + id + "' and Rank='" + index + "'";

		_cmd = new SqliteCommand(query, _conn);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			gtri = _reader.GetInt32(2);
		}

		_reader.Close();
		_conn.Close();
	}

	public int TimerCook(int id, int index)
	{
		// Its result is only as fresh as the lookup just made, since gtri is shared with every
		// other query.
		LoadDataUpgrade(id, index);
		return gtri;
	}

	public void LoadTimesAds()
	{
		// Reads the ad delay and ad count from the Level 1 SingleParams row, the same columns
		// LoadValueParFromDB reads.
		ConnectDB();

		string query = "select * from SingleParams where Level=1";
		_cmd = new SqliteCommand(query, _conn);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			CurResultNumber = _reader.GetInt32(0);

			GameSetting.timeDelayWatchAds = _reader.GetInt32(4);
			GameSetting.NumberWatchAds = _reader.GetInt32(5);
		}

		_reader.Close();
		_conn.Close();
	}

	public int LoadWheelProb(string itemType)
	{
		// Returns column 1 of the item's SpinWheel row, unlike OnGetProbability, which returns
		// column 4.
		ConnectDB();
		string query = "select * from SpinWheel where Item=@item";

		_cmd = new SqliteCommand(query, _conn);
		_cmd.Parameters.AddWithValue("@item", itemType);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			gtri = _reader.GetInt32(1);
		}

		_reader.Close();
		_conn.Close();
		
		return gtri;
	}

	private void LoadValueParFromDB()
	{
		// Loads the combo timer and combo rewards, plus the same ad settings as LoadTimesAds. It
		// runs last in LoadInfoGameplay on a fresh connection.
		ConnectDB();

		string query = "select * from SingleParams where Level=1";
		_cmd = new SqliteCommand(query, _conn);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			GameSetting.timeCoutCombo = _reader.GetFloat(2);
			GameSetting.rewardCombo3 = _reader.GetInt32(6);
			GameSetting.rewardCombo4 = _reader.GetInt32(7);
			GameSetting.rewardCombo5 = _reader.GetInt32(8);
			CurResultNumber = _reader.GetInt32(0);

			GameSetting.timeDelayWatchAds = _reader.GetInt32(4);
			GameSetting.NumberWatchAds = _reader.GetInt32(5);
		}

		_reader.Close();
		_conn.Close();
  }
  public void loadValueClickSoon()
    {
        // Uses the Level 2 SingleParams row, and column 5 there holds num_click_comingSoon.
        ConnectDB();
        string query = "select * from SingleParams where Level=2";
        _cmd = new SqliteCommand(query, _conn);

        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameConstan.num_click_comingSoon = _reader.GetInt32(5);
        }
        _conn.Close();
    }

	public void LoadFriceFromDB(string Name)
	{
		// Copies the coin and gem prices of the named pack. An unknown pack leaves the previous
		// prices in GameSetting.
		ConnectDB();

		string query = "select * from CoinsGems where Pack=@pack";
		_cmd = new SqliteCommand(query, _conn);
		_cmd.Parameters.AddWithValue("@pack", Name);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			GameSetting.Price_Coin = _reader.GetInt32(1);
			GameSetting.Price_Gem = _reader.GetInt32(2);
		}

		_reader.Close();
		_conn.Close();
	}

	private IEnumerator LoadNewScene(int time, int idScene)
	{
		// Shows the loading prefab under Canvas and waits the given number of seconds. It then
		// starts the async load, hands the operation to LoadingAnimation, and yields each frame
		// until the load is done.
		GameObject loading =
			Instantiate(Resources.Load("Prefab/loading")) as GameObject;
		loading.transform.parent = GameObject.Find("Canvas").transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		yield return new WaitForSeconds(time);
		AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
		loading.GetComponentInChildren<LoadingAnimation>().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		// Only nextScene is read; the transform and timeAnimation arguments are not used.
		GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
	}

	#region move Scroll

	public void MapScroll()
	{
	}

	public void OnLimitScrollMap()
	{
	}

	#endregion

	// load value from Promote
	private void LoadValueForPromoFromDB(string deviceId)
	{
		// Does nothing unless PATH_DATABASE_PROMOTE names an existing file. An empty device id is
		// replaced by the saved KeyPromocode, if there is one.
		if (!PlayerPrefs.HasKey("PATH_DATABASE_PROMOTE") || !File.Exists(PlayerPrefs.GetString("PATH_DATABASE_PROMOTE")))
			return;

		if (deviceId == string.Empty && PlayerPrefs.HasKey("KeyPromocode"))
		{
			deviceId = PlayerPrefs.GetString("KeyPromocode");
		}

		ModelReward modelReward = new ModelReward();
		int coin = 0;
		int whisk = 0;
		string uniqueID = string.Empty;
		// Points the shared _conn at the promo database, replacing the game database connection.
		ConnectDBPromote();
		string query = "select * from AddGemsAndCoins where deviceId=@deviceId";
		_cmd = new SqliteCommand(query, _conn);
		_cmd.Parameters.AddWithValue("@deviceId", deviceId);

		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			coin = _reader.GetInt32(1);
			whisk = _reader.GetInt32(2);
			// With no matching row, uniqueID stays empty, so no popup is shown.
			uniqueID = _reader.GetString(3);

			modelReward.coin = _reader.GetInt32(1);
			modelReward.whisk = _reader.GetInt32(2);

			// Version 1.3 of Promocode
			if (_reader.FieldCount > 4)
			{
				// Booster, heart and ticket fields are read only when the table has more than four
				// columns; otherwise they keep the ModelReward defaults.
				modelReward.boostIce = _reader.GetInt32(4);
				modelReward.boostCake = _reader.GetInt32(5);
				modelReward.boostServe = _reader.GetInt32(6);
				modelReward.boostPan = _reader.GetInt32(7);
				modelReward.boostX2 = _reader.GetInt32(8);
				modelReward.boostTime = _reader.GetInt32(9);
				modelReward.infiniteHeart = _reader.GetInt32(10);
				modelReward.tickets = _reader.GetInt32(11);
			}

			// Version 1.5 of Promocode
			if (_reader.FieldCount > 11)
			{
				modelReward.tickets = _reader.GetInt32(11);
			}
		}

		_reader.Close();
		_conn.Close();

		// Check to load and update or save infors.
		CheckAndUpdatePromoReward(modelReward, uniqueID);
	}

	private void CheckAndUpdatePromoReward(ModelReward modelReward, string uID)
	{
		// The popup appears only for a non-empty id that differs from PRC_UQID, so a promo whose
		// id is already stored there is not shown again.
		if (uID != string.Empty)
		{
			string curID = PlayerPrefs.GetString("PRC_UQID", string.Empty);
			if (uID != curID)
			{
				ShowPopupPromote(modelReward, uID);
				havePromote = true;
			}
		}
	}

	private void ShowPopupPromote(ModelReward modelReward, string unique)
	{
		GameObject promotePopup =
			Instantiate(Resources.Load("Prefab/Map/PopPromote") as GameObject);
		// keySave and modelReward are set before the popup is activated, so it has its data when
		// it becomes active.
		RewardPromote rewardPromote = promotePopup.GetComponent<RewardPromote>();

		rewardPromote.keySave = unique;
		rewardPromote.modelReward = modelReward;

		promotePopup.transform.parent = GameObject.Find("Canvas").transform;
		promotePopup.SetActive(true);
		promotePopup.transform.localPosition = Vector3.zero;
		promotePopup.transform.localScale = Vector3.one;
	}

	private void ConnectDBPromote()
	{
		try
		{
			// When the promo file is missing, _conn is left as it was and the following query runs
			// on it.
			if (PlayerPrefs.HasKey("PATH_DATABASE_PROMOTE") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE_PROMOTE"))) {
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE_PROMOTE"));
				_conn.Open();
			}
		}
		catch (System.Exception e)
		{
			UnityEngine.Debug.Log(e.ToString());
		}
	}

	// ------------------------ Manager Achievement -----------------------------

	public bool CanShowAcheivementAlert()
	{
		// True whenever at least one achievement is queued, whether or not it has already been
		// recorded.
		if (listAchievementAlert.Count == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Like OnCheckShowAchievement, but with nothing queued it does nothing instead of calling the
	/// level screen.
	/// </summary>
	public void OnCheckShowAchievementPopup()
	{
		if (listAchievementAlert.Count > 0)
		{
			var achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
			if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
			{
				OnShowAchievementAlert(achievementItem);
				DataSyncUtils.SetInt(
					"AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
				listAchievementAlert.Remove(achievementItem);
			}
		}
	}

	public void OnCheckShowAchievement()
	{
		// An item whose key already exists stays at the end of the list, so later calls keep
		// finding it and show nothing.
		if (listAchievementAlert.Count > 0)
		{
			var achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
			if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
			{
				OnShowAchievementAlert(achievementItem);
				DataSyncUtils.SetInt(
					"AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
				listAchievementAlert.Remove(achievementItem);
			}
		}
		else
		{
			if (fromUgrade)
			{
				CallLevelScreen();
			}
		}
	}

	public void onClearAchievementAlert()
	{
		// Marks every queued achievement as shown, then empties the list, so none of them can
		// appear later.
		if (listAchievementAlert.Count > 0)
		{
			for (int i = 0; i < listAchievementAlert.Count; i++)
			{
				DataSyncUtils.SetInt(
					"AchievementAlert" + listAchievementAlert[i].archivnetType +
					listAchievementAlert[i].levelComplete, 1);
			}

			listAchievementAlert.Clear();
		}
	}

	public void OnShowAchievementAlert(AchievementItem achievementItem)
	{
		uiAchievementAlert.gameObject.SetActive(true);
		uiAchievementAlert.OnSetData(achievementItem);
	}

	//------------------------ Manager Daily Goal ---------------------------------
	public bool CanShowDailyGoalAlert()
	{
		// True whenever at least one daily goal is queued.
		if (listDailyGoalAlert.Count == 0)
		{
			return false;
		}

		return true;
	}

	public void ShowDailyGoalAlert()
	{
		// Expects a non-empty list, since index Count - 1 throws on an empty one. It shows the
		// item even if its key already exists.
		var dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
		OnShowDailyGoalAlert(dailyItem);
		DataSyncUtils.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
		listDailyGoalAlert.Remove(dailyItem);
	}

	public void OnCheckShowDailyGoal()
	{
		// With an empty list it moves on to achievements, then to the level screen.
		if (listDailyGoalAlert.Count > 0)
		{
			var dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
			if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyItem.dailyType))
			{
				OnShowDailyGoalAlert(dailyItem);
				DataSyncUtils.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
				listDailyGoalAlert.Remove(dailyItem);
			}
		}
		else
		{
			if (CanShowAcheivementAlert())
			{
				OnCheckShowAchievement();
			}
			else if (fromUgrade)
			{
				CallLevelScreen();
			}
		}
	}

	public void onClearDailyGoalAlert()
	{
		// Marks every queued daily goal as shown and empties the list.
		if (listDailyGoalAlert.Count > 0)
		{
			for (int i = 0; i < listDailyGoalAlert.Count; i++)
			{
				DataSyncUtils.SetInt(
					"DailyGoalAlert" + listDailyGoalAlert[i].dailyType, 1);
			}

			listDailyGoalAlert.Clear();
		}
	}

	public void OnShowDailyGoalAlert(DailyItem dailyItem)
	{
		uiDailyTaskAlert.gameObject.SetActive(true);
		uiDailyTaskAlert.OnSetData(dailyItem);
	}


	// ------------------------ Manager DailyBonus -----------------------------
	public void ShowDailyBonus()
	{
		// TimeLogin holds the start of a seven-day streak, and numberDay counts the days since
		// then. On day n from 2 to 6, a saved DailyBonus below n resets it to 0 and shows day 1,
		// equal to n shows day n + 1, and above n shows nothing. Day 1 shows day 2 while
		// DailyBonus is below 2.
		if (!PlayerPrefs.HasKey("TimeLogin"))
		{
			DataSyncUtils.SetString("TimeLogin", DateTime.Now.ToString());
			_dailyBonus.gameObject.SetActive(true);
			_dailyBonus.CurDay = 1;
			_dailyBonus.ShowDailyBonus();
		}
		else
		{
			// DateTime.Parse reads the string written by DateTime.Now.ToString above.
			DateTime timeLoginDate = DateTime.Parse(PlayerPrefs.GetString("TimeLogin"));
			DateTime timeLogin = DateTime.Now;

			TimeSpan timeSpan = timeLogin - timeLoginDate;

			// A clock set back before TimeLogin shows nothing.
			if (timeSpan.TotalSeconds < 0)
			{
				return;
			}

			int numberDay = GameSetting.GetNumberDay(timeLoginDate, timeLogin);

			if (numberDay == 1)
			{
				// This check alone defaults DailyBonus to 1. The day 2 to 6 checks read 0 when the
				// key is missing.
				if (PlayerPrefsX.GetInt("DailyBonus", 1) < 2)
				{
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 2;
					_dailyBonus.ShowDailyBonus();
				}
			}
			else if (numberDay == 2)
			{
				if (PlayerPrefs.GetInt("DailyBonus") < 2)
				{
					DataSyncUtils.SetInt("DailyBonus", 0);
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 1;
					_dailyBonus.ShowDailyBonus();
				}
				else if (PlayerPrefs.GetInt("DailyBonus") < 3)
				{
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 3;
					_dailyBonus.ShowDailyBonus();
				}
			}
			else if (numberDay == 3)
			{
				if (PlayerPrefs.GetInt("DailyBonus") < 3)
				{
					DataSyncUtils.SetInt("DailyBonus", 0);
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 1;
					_dailyBonus.ShowDailyBonus();
				}
				else if (PlayerPrefs.GetInt("DailyBonus") < 4)
				{
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 4;
					_dailyBonus.ShowDailyBonus();
				}
			}
			else if (numberDay == 4)
			{
				if (PlayerPrefs.GetInt("DailyBonus") < 4)
				{
					DataSyncUtils.SetInt("DailyBonus", 0);
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 1;
					_dailyBonus.ShowDailyBonus();
				}
				else if (PlayerPrefs.GetInt("DailyBonus") < 5)
				{
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 5;
					_dailyBonus.ShowDailyBonus();
				}
			}
			else if (numberDay == 5)
			{
				if (PlayerPrefs.GetInt("DailyBonus") < 5)
				{
					DataSyncUtils.SetInt("DailyBonus", 0);
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 1;
					_dailyBonus.ShowDailyBonus();
				}
				else if (PlayerPrefs.GetInt("DailyBonus") < 6)
				{
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 6;
					_dailyBonus.ShowDailyBonus();
				}
			}
			else if (numberDay == 6)
			{
				if (PlayerPrefs.GetInt("DailyBonus") < 6)
				{
					DataSyncUtils.SetInt("DailyBonus", 0);
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 1;
					_dailyBonus.ShowDailyBonus();
				}
				else if (PlayerPrefs.GetInt("DailyBonus") < 7)
				{
					_dailyBonus.gameObject.SetActive(true);
					_dailyBonus.CurDay = 7;
					_dailyBonus.ShowDailyBonus();
				}
			}
			else if (numberDay > 6)
			{
				// Past six days TimeLogin is deleted but not rewritten, so the next call takes the
				// first-login branch and stores a new start time.
				DataSyncUtils.DeleteKey("TimeLogin");
				_dailyBonus.gameObject.SetActive(true);
				_dailyBonus.CurDay = 1;
				_dailyBonus.ShowDailyBonus();
			}
		}
	}

	public bool OnCheckAvailableDailyBonus()
	{
		// True on first login or once at least one day has passed. False when the clock is behind
		// TimeLogin.
		if (!PlayerPrefs.HasKey("TimeLogin"))
		{
			return true;
		}
		else
		{
			DateTime timeLoginDate = DateTime.Parse(PlayerPrefs.GetString("TimeLogin"));
			DateTime timeLogin = DateTime.Now;

			TimeSpan timeSpan = timeLogin - timeLoginDate;

			int numberDay = GameSetting.GetNumberDay(timeLoginDate, timeLogin);

			if (timeSpan.TotalSeconds < 0)
			{
				return false;
			}

			if (numberDay > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	private bool ShowUnlockRes()
	{
		// Checked boundary by boundary: past the boundary level, with the cap still at that
		// boundary and enough stars (45 for the first, 65 after), it sets the next restaurant id
		// and opens the unlock popup. Level 71 with cap 70 and 70 stars gives id 4.
		if (PlayerPrefsX.GetInt("Levels", 1) > 40 && GameConstan.GetLevelUnlock() == 40 && GameConstan.GetStar() >= 45)
		{
			GameSetting.idRestaurant = 3;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		if (PlayerPrefsX.GetInt("Levels", 1) > 70 && GameConstan.GetLevelUnlock() == 70 && GameConstan.GetStar() >= 65)
		{
			GameSetting.idRestaurant = 4;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		if (PlayerPrefsX.GetInt("Levels", 1) > 100 && GameConstan.GetLevelUnlock() == 100 && GameConstan.GetStar() >= 65)
		{
			GameSetting.idRestaurant = 5;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		if (PlayerPrefsX.GetInt("Levels", 1) > 130 && GameConstan.GetLevelUnlock() == 130 && GameConstan.GetStar() >= 65)
		{
			GameSetting.idRestaurant = 6;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		if (PlayerPrefsX.GetInt("Levels", 1) > 160 && GameConstan.GetLevelUnlock() == 160 && GameConstan.GetStar() >= 65)
		{
			GameSetting.idRestaurant = 7;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		if (PlayerPrefsX.GetInt("Levels", 1) > 190 && GameConstan.GetLevelUnlock() == 190 && GameConstan.GetStar() >= 65)
		{
			GameSetting.idRestaurant = 8;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		if (PlayerPrefsX.GetInt("Levels", 1) > 220 && GameConstan.GetLevelUnlock() == 220 && GameConstan.GetStar() >= 65)
		{
			GameSetting.idRestaurant = 9;
			CanvasPopupMap.intance.ShowUnlockRes();
			return true;
		}

		return false;
	}
	
	// check display LevelMap show star number 2
	public void CheckShowVipPrivate()
	{
		// Once column 6 of the Level 1 GameConstant row reads YES, the flag stays set and later
		// calls return at once. Any other value leaves it false, so the next call queries again.
		// Query errors are logged as errors.
		if (GameSetting.isShowVipPrivate)
			return;
		
		string isShowVip = string.Empty;
		try
		{
			ConnectDB();
			string query = "select * from GameConstant where Level=1";
			_cmd = new SqliteCommand(query, _conn);
		
			_reader = _cmd.ExecuteReader();
			while (_reader.Read())
			{
				isShowVip = _reader.GetString(6);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CheckShowVipPrivate :" + e);
		}
		
		if (isShowVip == "YES")
		{
			GameSetting.isShowVipPrivate = true;
		}
		
		_reader.Close();
		_conn.Close();
	}
}
