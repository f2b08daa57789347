/*
 * Drives one level button on the map. ClickButton first clears tutorial steps 1 and 2. For an
 * unlocked level it then checks hearts, makes sure the asset bundle for the level's range is
 * loaded (loading or downloading it and stopping if not), and applies tutorial and LevelUp gates.
 * It then loads the level data and opens the level screen after a short delay. AutoClickLevel
 * takes a shorter route with no bundle or LevelUp checks and opens the screen at once.
 * OnSetIDRestaurant maps the same level ranges the bundles use onto restaurant ids 1 to 9.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DragSelectLevel : MonoBehaviour
{
	public int idLevel;

	public int idClass;

	public int numberStar;

	public Image imageButton;

	public GameObject[] star;

	public GameObject objCard;

	/// <summary>
	/// Either this flag or GameSetting.unlock_aLl_level must be true for both click paths to do
	/// anything past the tutorial handling.
	/// </summary>
	public bool unlock;

	public int numberCard;

	public AnimationButton animButton;

	private void OnEnable()
	{
	}

	private void Start()
	{
		base.gameObject.GetComponent<Button>().onClick.AddListener(delegate
		{
			ClickButton();
		});
	}

	public void ClickButton()
	{
		MapController.instance.timecount = 0f;
		// The tutorial handling sits before the unlock test, so it also runs when a locked level
		// is tapped.
		if (TutorialMap.isTutorialMap && TutorialMap.currentStep == 1)
		{
			TutorialMap.isTutorialMap = false;
			TutorialMap.instance.Tutorial[1].SetActive(value: false);
		}
		else if (TutorialMap.isTutorialMap && TutorialMap.currentStep == 2)
		{
			TutorialMap.isTutorialMap = false;
			TutorialMap.instance.FinishTutorial("TutorialMap2");
			TutorialMap.instance.Tutorial[2].SetActive(value: false);
		}
		if (unlock || GameSetting.unlock_aLl_level)
		{
			DownloadAsset.typeClick = Type_Click.ClickLevel;
			AnimationClick();
			// Num_Levels is set before every early return, so it already holds this level when the
			// heart popup or a bundle load interrupts; Num_Class and NumCard are set only further
			// down.
			GameSetting.Num_Levels = idLevel;
			// With no hearts and no infinite-heart timer, only nonzero levels in classes below 4
			// are blocked; the level is remembered for after hearts are bought. Example: level 0
			// passes with 0 hearts.
			if (GameConstan.GetHeart() == 0 && idLevel != 0 && idClass < 4 && TimerHeart.heartInfinite == GameSupport.HEART_INFINITE.NONE)
			{
				GameConstan.whenNoheart = true;
				GameConstan.LevelUnlockWhenNoHeart = idLevel;
				GameSetting.Num_Class = idClass;
				TopBarMap.instance.buyHeart.SetActive(value: true);
				return;
			}
			// This stored count gates each downloadable range: 16–40 needs at least 1, 41–70 at
			// least 2, 71–100 at least 3, 101–130 at least 4, 191–220 at least 5, and 221 and up
			// at least 6.
			int downloadedAssets = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
			// The burger, sushi and pizza ranges load straight from the bundle reader with no
			// download-count test.
			if (idLevel < 16 && GameSetting.bundleBurger == null)
			{
				DownloadAsset.instance.UnloadAllBundle();
				LoadingAssetBundle.intance.gameObject.SetActive(value: true);
				DownloadAsset.instance.ReadBundeBurger();
				return;
			}
			// Each gated range follows one pattern. If enough is downloaded, the bundle loads; if
			// the net is not verified, the popup shows; otherwise a download starts unless one is
			// already running. Every branch returns, so the level opens only on a later click once
			// the bundle is in GameSetting.
			if (idLevel >= 16 && idLevel < 41 && GameSetting.bundleCakeShop == null)
			{
				if (downloadedAssets >= 1)
				{
					DownloadAsset.instance.UnloadAllBundle();
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.ReadBundeCakeShop();
				}
				else if (!SkeletonIRVExample.isNetVerified())
				{
					ShowPopupNeedIE();
				}
				else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
				{
					DownloadAsset.instance.CheckDownloadAsset();
				}
				return;
			}
			if (idLevel >= 41 && idLevel < 71 && GameSetting.bundleMexican == null)
			{
				if (downloadedAssets >= 2)
				{
					DownloadAsset.instance.UnloadAllBundle();
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.ReadBundeMexican();
				}
				else if (!SkeletonIRVExample.isNetVerified())
				{
					ShowPopupNeedIE();
				}
				else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
				{
					DownloadAsset.instance.CheckDownloadAsset();
				}
				return;
			}
			if (idLevel >= 71 && idLevel < 101 && GameSetting.bundleDonut == null)
			{
				if (downloadedAssets >= 3)
				{
					DownloadAsset.instance.UnloadAllBundle();
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.ReadBundeDonut();
				}
				else if (!SkeletonIRVExample.isNetVerified())
				{
					ShowPopupNeedIE();
				}
				else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
				{
					DownloadAsset.instance.CheckDownloadAsset();
				}
				return;
			}
			if (idLevel >= 101 && idLevel < 131 && GameSetting.bundleSubway == null)
			{
				if (downloadedAssets >= 4)
				{
					DownloadAsset.instance.UnloadAllBundle();
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.ReadBundeSubway();
				}
				else if (!SkeletonIRVExample.isNetVerified())
				{
					ShowPopupNeedIE();
				}
				else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
				{
					DownloadAsset.instance.CheckDownloadAsset();
				}
				return;
			}
			if (idLevel >= 131 && idLevel < 161 && GameSetting.bundleSushi == null)
			{
				DownloadAsset.instance.UnloadAllBundle();
				LoadingAssetBundle.intance.gameObject.SetActive(value: true);
				DownloadAsset.instance.ReadBundeSushi();
				return;
			}
			if (idLevel >= 161 && idLevel < 191 && GameSetting.bundlePizza == null)
			{
				DownloadAsset.instance.UnloadAllBundle();
				LoadingAssetBundle.intance.gameObject.SetActive(value: true);
				DownloadAsset.instance.ReadBundePizza();
				return;
			}
			if (idLevel >= 191 && idLevel < 221 && GameSetting.bundleSeafood == null)
			{
				if (downloadedAssets >= 5)
				{
					DownloadAsset.instance.UnloadAllBundle();
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.ReadBundeSeafood();
				}
				else if (!SkeletonIRVExample.isNetVerified())
				{
					ShowPopupNeedIE();
				}
				else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
				{
					DownloadAsset.instance.CheckDownloadAsset();
				}
				return;
			}
			if (idLevel >= 221 && GameSetting.bundleCream == null)
			{
				if (downloadedAssets >= 6)
				{
					DownloadAsset.instance.UnloadAllBundle();
					LoadingAssetBundle.intance.gameObject.SetActive(value: true);
					DownloadAsset.instance.ReadBundeCream();
				}
				else if (!SkeletonIRVExample.isNetVerified())
				{
					ShowPopupNeedIE();
				}
				else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
				{
					DownloadAsset.instance.CheckDownloadAsset();
				}
				return;
			}
			// Reached only when the bundle for this level's range is already loaded.
			SoundManager.instance.SoundButtonClick();
			GameSetting.Num_Levels = idLevel;
			GameSetting.Num_Class = idClass;
			GameSetting.NumCard = numberCard;
			// Levels up to 15 in class 2 or higher show the completion popup until LevelUp15 is
			// set. The next two checks show the same popup while the star tutorial keys are
			// missing.
			if (idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level && idClass >= 2)
			{
				CanvasPopupMap.intance.ShowComplete15level();
				return;
			}
			if (idClass >= 2 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
			{
				CanvasPopupMap.intance.ShowComplete15level();
				return;
			}
			if (idClass == 3 && !PlayerPrefs.HasKey("TutorialEnterStar2"))
			{
				CanvasPopupMap.intance.ShowComplete15level();
				return;
			}
			// Example: level 7 with "LevelUp7" at 3 or more shows popupNotJob and does not start.
			int levelUpCount = PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
			if (levelUpCount >= 3)
			{
				MapController.instance.popupNotJob.SetActive(value: true);
				return;
			}
			// Levels 12, 6 and 19 each set one start-boost flag before their data loads.
			if (GameSetting.Num_Levels == 12)
			{
				DataSyncUtils.SetInt("startBoost1", 1);
			}
			else if (GameSetting.Num_Levels == 6)
			{
				DataSyncUtils.SetInt("startBoost2", 1);
			}
			else if (GameSetting.Num_Levels == 19)
			{
				DataSyncUtils.SetInt("startBoost3", 1);
			}
			LoadData.instance.LoadInfoGameplay(idLevel);
			// Invoke runs on scaled time, so the level screen waits while Time.timeScale is 0.
			Invoke("ShowLevelScreen", 0.3f);
			// Cooking times are seeded only when the key is missing or holds 0, which keeps any
			// value already stored.
			if (!PlayerPrefs.HasKey("TimeHotdog") || PlayerPrefs.GetInt("TimeHotdog") == 0)
			{
				GameSetting.TimeHotdog = LoadData.instance.TimerCook(2, 1);
				DataSyncUtils.SetInt("TimeHotdog", GameSetting.TimeHotdog);
			}
			if (!PlayerPrefs.HasKey("TimeBurger") || PlayerPrefs.GetInt("TimeBurger") == 0)
			{
				GameSetting.TimeBurger = LoadData.instance.TimerCook(1, 1);
				DataSyncUtils.SetInt("TimeBurger", GameSetting.TimeBurger);
			}
			OnSetIDRestaurant();
			LoadData.levelScroll = idLevel;
		}
	}

	private void ShowLevelScreen()
	{
		MapController.instance.levelScreen.SetActive(value: true);
		MyFirebaseTracking.MapShowLevelTarget();
	}

	/// <summary>
	/// Skips entirely while the heart animation plays and the TutorialSubHeart key does not exist
	/// yet.
	/// </summary>
	public void AutoClickLevel()
	{
		if (HeartAnimationControl.isHeartAnimation && !PlayerPrefs.HasKey("TutorialSubHeart"))
		{
			return;
		}
		if (unlock || GameSetting.unlock_aLl_level)
		{
			SoundManager.instance.SoundButtonClick();
			// Unlike ClickButton, this heart check has no exception for level 0 or class 4 and up.
			if (GameConstan.GetHeart() == 0 && TimerHeart.heartInfinite == GameSupport.HEART_INFINITE.NONE)
			{
				TopBarMap.instance.buyHeart.SetActive(value: true);
				GameSetting.Num_Class = idClass;
				if (TutorialMap.isTutorialMap)
				{
					TutorialMap.isTutorialMap = false;
					TutorialMap.instance.gameObject.SetActive(value: false);
				}
			}
			else
			{
				// The same class-2 gate as in ClickButton, but here it returns silently with no
				// popup.
				if (idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level && idClass >= 2)
				{
					return;
				}
				GameSetting.Num_Levels = idLevel;
				GameSetting.NumCard = numberCard;
				GameSetting.Num_Class = idClass;
				if (GameSetting.Num_Levels == 12)
				{
					DataSyncUtils.SetInt("startBoost1", 1);
				}
				else if (GameSetting.Num_Levels == 6)
				{
					DataSyncUtils.SetInt("startBoost2", 1);
				}
				else if (GameSetting.Num_Levels == 19)
				{
					DataSyncUtils.SetInt("startBoost3", 1);
				}
				LoadData.instance.LoadInfoGameplay(idLevel);
				ShowLevelScreen();
				OnSetIDRestaurant();
			}
		}
	}

	/// <summary>
	/// The boundaries match the bundle ranges in ClickButton. Example: level 100 gives 4 and level
	/// 101 gives 5; everything from 221 up gives 9.
	/// </summary>
	private void OnSetIDRestaurant()
	{
		if (GameSetting.Num_Levels < 16)
		{
			GameSetting.idRestaurant = 1;
		}
		else if (GameSetting.Num_Levels < 41)
		{
			GameSetting.idRestaurant = 2;
		}
		else if (GameSetting.Num_Levels < 71)
		{
			GameSetting.idRestaurant = 3;
		}
		else if (GameSetting.Num_Levels < 101)
		{
			GameSetting.idRestaurant = 4;
		}
		else if (GameSetting.Num_Levels < 131)
		{
			GameSetting.idRestaurant = 5;
		}
		else if (GameSetting.Num_Levels < 161)
		{
			GameSetting.idRestaurant = 6;
		}
		else if (GameSetting.Num_Levels < 191)
		{
			GameSetting.idRestaurant = 7;
		}
		else if (GameSetting.Num_Levels < 221)
		{
			GameSetting.idRestaurant = 8;
		}
		else
		{
			GameSetting.idRestaurant = 9;
		}
	}

	/// <summary>
	/// Both popup helpers load a prefab from Resources and place it under the object named
	/// "Canvas". Setting transform.parent keeps the world position, so local position and scale are
	/// reset after it.
	/// </summary>
	public static void ShowPopupNeedIE()
	{
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Map/PopudNeeddIE") as GameObject);
		obj.transform.parent = GameObject.Find("Canvas").transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(value: true);
	}

	public static void ShowPopupWaitData()
	{
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Map/PopudLoadData") as GameObject);
		obj.transform.parent = GameObject.Find("Canvas").transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(value: true);
	}

	/// <summary>
	/// Each DOTween scale tween starts when the previous one completes, swinging around 1 with
	/// shrinking size for about 0.66 s in total. The independent update lets it play while time is
	/// paused.
	/// </summary>
	private void AnimationClick()
	{
		base.transform.DOScale(new Vector3(0.75f, 0.75f, 1f), 0.1f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			base.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.1f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
			{
				base.transform.DOScale(new Vector3(0.95f, 0.95f, 1f), 0.1f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
				{
					base.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.09f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
					{
						base.transform.DOScale(new Vector3(0.97f, 0.97f, 1f), 0.08f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
						{
							base.transform.DOScale(new Vector3(1.03f, 1.03f, 1f), 0.08f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
							{
								base.transform.DOScale(new Vector3(0.98f, 0.98f, 1f), 0.06f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
								{
									base.transform.DOScale(new Vector3(1f, 1f, 1f), 0.05f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
									{
									});
								});
							});
						});
					});
				});
			});
		});
	}
}
