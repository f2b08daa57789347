/*
 * Runs the in-game pause panel. Enabling it freezes play: it sets timeScale to 0, pauses the
 * music, sets the pause state, shows the black overlay and may show an interstitial ad. Its
 * buttons resume play, restart the level or leave toward the map. The isClickQuit flag links these
 * exits to OnDisable: resume and quit set it first, so the later disable does not resume again,
 * while any other disable falls back to ContinusGame. Boosts picked while paused are applied on
 * resume and cleared on quit.
 */
using System;
using System.Collections;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseGameControll : MonoBehaviour
{
	private void OnEnable()
	{
		base.transform.localPosition = Vector3.zero;
		base.transform.localScale = Vector3.one;
		BackgroudMusic.Intance.PauseMusic();
		base.transform.localPosition = Vector3.zero;
		GameSetting._gameState = GameSetting.GameState.isPause;
		Time.timeScale = 0f;
		this.imgBlack.gameObject.SetActive(true);
		PauseGameControll.inPauseGame = true;
		this.isClickQuit = false;
		if (GameSetting.ShowAdIntertitial(LocationAds.Pause))
		{
			this.LoadAndShowInterstitialScript();
		}
	}

	private void ShowIntertitialAd(string locationCall)
	{
	}

	private void Start()
	{
	}

	private void OnDisable()
	{
		if (!this.isClickQuit)
		{
			this.ContinusGame();
		}
	}

	/// <summary>
	/// Restores play state and time scale before starting the close tween. SetUpdate(true) runs the
	/// shrink on unscaled time, and its completion disables the panel, reaching OnDisable with
	/// isClickQuit already true.
	/// </summary>
	public void ContinusGame()
	{
		this.isClickQuit = true;
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		Time.timeScale = 1f;
		BackgroudMusic.Intance.PlayMusic();
		this.imgBlack.gameObject.SetActive(false);
		base.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClick();
		// Boosts picked from the pause panel only take effect here, through GameManage, once play
		// resumes.
		if (NotFireBoost.isUsedFromPause)
		{
			GameManage.instance.UseBoostNotFire();
		}
		if (BoostDoubleCoin.isUsedFromPause)
		{
			GameManage.instance.UseBoostDoubleCoin();
		}
		if (BoostFastCook.isUsedFromPause)
		{
			GameManage.instance.UseBoostFastCook();
		}
	}

	/// <summary>
	/// Reloads the current level in its restaurant's scene.
	/// </summary>
	public void ResetGame()
	{
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		Time.timeScale = 1f;
		LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
		SceneManager.LoadScene(LevelScreen.GetSceneGameplay(GameSetting.Num_Levels));
		SoundManager.instance.SoundButtonClick();
		// Active boost flags are cleared so the reloaded level starts without them.
		if (GameConstan.notFire)
		{
			GameConstan.notFire = false;
		}
		if (GameConstan.doubleCoin)
		{
			GameConstan.doubleCoin = false;
		}
		if (GameConstan.fastCooking)
		{
			GameConstan.fastCooking = false;
		}
	}

	public void BackWorldMap()
	{
		Time.timeScale = 1f;
		MyFirebaseTracking.LevelQuitA();
		MyFirebaseTracking.LevelQuitB();
		MyFirebaseTracking.LevelQuitC();
		// Leaving costs one heart; the heart animation flag ends up true only when infinite hearts
		// are not available.
		TimerHeart.Sub_1Heart();
		HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
		// With no saved progress the level is stored as 1; either way the scene at build index 2
		// is loaded.
		if (!PlayerPrefs.HasKey("Levels"))
		{
			DataSyncUtils.SetInt("Levels", 1);
			GameSetting.Num_Levels = 1;
			this.loadingDay(base.transform.root, 0, 2);
		}
		else
		{
			GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
			this.loadingDay(base.transform.root, 0, 2);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void ClickBackMap()
	{
		// Set before SetActive(false) so OnDisable does not resume the game behind the quit popup.
		this.isClickQuit = true;
		MyFirebaseTracking.GamePlayClickQuit();
		base.gameObject.SetActive(false);
		base.transform.localScale = Vector3.zero;
		if (!GameSetting.isEndlessLv)
		{
			GameSetting.ShowLostHeart();
		}
		else
		{
			EndlessManager.instance.ShowPopupQuitEndless();
		}
		SoundManager.instance.SoundButtonClick();
		// Boosts picked while paused are dropped rather than applied, since play does not resume
		// on this path.
		if (NotFireBoost.isUsedFromPause)
		{
			NotFireBoost.isUsedFromPause = false;
			GameConstan.notFire = false;
		}
		if (BoostDoubleCoin.isUsedFromPause)
		{
			BoostDoubleCoin.isUsedFromPause = false;
			GameConstan.doubleCoin = false;
		}
		if (BoostFastCook.isUsedFromPause)
		{
			BoostFastCook.isUsedFromPause = false;
			GameConstan.fastCooking = false;
		}
	}

	/// <summary>
	/// Shows a loading prefab under the object named Canvas and waits time seconds of scaled time.
	/// It then loads idScene asynchronously, hands the operation to LoadingAnimation and polls once
	/// per frame until the load is done.
	/// </summary>
	private IEnumerator LoadNewScene(int time, int idScene)
	{
		GameObject loading = UnityEngine.Object.Instantiate(Resources.Load("Prefab/loading")) as GameObject;
		loading.transform.parent = GameObject.Find("Canvas").transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		yield return new WaitForSeconds((float)time);
		AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
		loading.GetComponentInChildren<LoadingAnimation>().async = async;
		while (!async.isDone)
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Only nextScene is used; transform and timeAnimation are not passed on.
	/// </summary>
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		GameSupportUI.OnLoadNextScene(nextScene);
	}

	/// <summary>
	/// Each button pops to startScale with an overshoot ease, then settles to realScale;
	/// SetUpdate(true) keeps both tweens running while timeScale is 0.
	/// </summary>
	private void ShowButton()
	{
		this.btnResume.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
		{
			this.btnResume.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
		});
		this.btnToMap.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
		{
			this.btnToMap.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
		});
	}

	private void ShowAds()
	{
		string @string = PlayerPrefs.GetString("AdsOnPause");
		// Any other stored value, including a missing key, skips the ad.
		if (@string == "ON")
		{
			ShowInterstitialScript.instance.showInterstitial();
		}
	}

	private void LoadAndShowInterstitialScript()
	{
		// Retries every 0.2 s of real time (WaitForSecondsRealtime ignores timeScale) until an ad is ready, at
		// most 10 attempts per popup lifetime because the counter is never reset.
		this.coutNumberLoadAds++;
		// No ad is tried in debug builds or without a connection, though such calls still use up
		// one of the attempts.
		if (!Debug.isDebugBuild && SkeletonIRVExample.HasInternet())
		{
			if (ShowInterstitialScript.instance.hasInterstitialReady())
			{
				ShowInterstitialScript.instance.showInterstitial();
			}
			else if (this.coutNumberLoadAds < 10)
			{
				ShowInterstitialScript.instance.loadInterstitial();
				base.StartCoroutine(this.RetryLoadAndShowInterstitial());
			}
		}
	}

	private IEnumerator RetryLoadAndShowInterstitial()
	{
		yield return new WaitForSecondsRealtime(0.2f);
		this.LoadAndShowInterstitialScript();
	}

	public static bool inPauseGame = false;

	public Text titleLevel;

	[SerializeField]
	private GameObject btnReset;

	[SerializeField]
	private GameObject btnToMap;

	[SerializeField]
	private GameObject btnResume;

	public Image imgBlack;

	private bool isClickQuit;

	private int coutNumberLoadAds;
}
