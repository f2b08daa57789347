/*
 * Starts Firebase, turns on analytics, sets Remote Config defaults, then fetches and activates
 * remote values and applies them to ad settings and the database download path. Async Firebase
 * callbacks only raise bool flags on helper MonoBehaviours. Each helper's Update polls its flag on
 * a later frame and calls back into the MyFirebase singleton, which then destroys that helper. The
 * singleton is held in a static field: Awake keeps the first instance and getInstance creates one
 * on demand. The tracking methods check IsFirebaseReady first, and that check can itself start
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirebaseRemoteConfigTrigger : MonoBehaviour
{
	/// <summary>
	/// Raised by MyFirebase.FetchComplete or by the initialization path. Update reads it on a later
	/// frame.
	/// </summary>
	public bool isFetchedData;

	public bool isFetchedDataError;

	private void Start()
	{
	}

	private void Update()
	{
		// Each flag is cleared after its handler runs, so one raise gives one call. The handler
		// runs from Update and therefore on Unity's main thread.
		if(isFetchedData) {
			MyFirebase.getInstance().OnFetchDataComplete();
			isFetchedData = false;
		}
		if(isFetchedDataError) {
			MyFirebase.getInstance().OnFetchDataCompleteWithErrorStatus();
			isFetchedDataError = false;
		}
	}

	private void StartDownloadTimeout()
	{
		Debug.Log("StartDownloadTimeout");
		MyFirebase.getInstance().OnFetchDataCompleteWithErrorStatus();
		isFetchedDataError = false;
	}
}

public class MyFirebase : MonoBehaviour
{
	private void Awake()
	{
		// A later copy destroys its GameObject and returns early. It never reaches
		// DontDestroyOnLoad or the sceneLoaded subscription, so only the surviving instance
		// subscribes.
		if(instance == null) {
			instance = this;
		}else {
			GameObject.Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => MyFirebaseTracking.ScreenVisit(scene.buildIndex);
	}

	public static MyFirebase getInstance()
	{
		// Creates a GameObject named "MyFirebase". AddComponent runs Awake, which assigns
		// instance, and the component is then assigned again here.
		if(instance == null) {
			GameObject gameObject = new GameObject();
			gameObject.name = nameof(MyFirebase);
			instance = gameObject.AddComponent<MyFirebase>();
		}
		return instance;
	}

	private void Start()
	{
		InitializeFirebase();
	}

	/// <summary>
	/// Returns false while initialization is pending. The first call starts it, so an event sent
	/// before setup finishes is dropped.
	/// </summary>
	public bool IsFirebaseReady()
	{
		if(firebaseInitialized) {
			return true;
		}
		InitializeFirebase();
		return firebaseInitialized;
	}

	private void InitializeFirebase()
	{
		// Both guards stop a second dependency check while one is finished or still in flight.
		if(firebaseInitialized) {
			return;
		}
		if(firebaseIniting) {
			return;
		}
		// Both helpers live on this GameObject. Their flags are reset before the async check so
		// stale values cannot fire.
		if(triggerFetchedData == null) {
			triggerFetchedData = gameObject.AddComponent<FirebaseRemoteConfigTrigger>();
		}
		if(triggerFetchedData != null) {
			triggerFetchedData.isFetchedData = false;
		}
		if(triggerInitFirebase == null) {
			triggerInitFirebase = gameObject.AddComponent<MyFirebaseInitTrigger>();
		}
		if(triggerInitFirebase != null) {
			triggerInitFirebase.isMyFirebaseInitFinish = false;
		}
		firebaseIniting = true;
		try {
			FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(delegate(Task<DependencyStatus> task)
			{
				// Clearing the in-progress flag lets a later IsFirebaseReady call retry if
				// dependencies were unavailable.
				firebaseIniting = false;
				dependencyStatus = task.Result;
				if(dependencyStatus == DependencyStatus.Available) {
					FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
					firebaseInitialized = true;
					triggerInitFirebase.isMyFirebaseInitFinish = true;
					SetDefaultRemoteConfig();
					FetchDataAsync();
					return;
				}
				// When dependencies are unavailable, this raises the same flag a successful fetch
				// uses. OnFetchDataComplete then runs on the next frame.
				if(triggerFetchedData != null) {
					triggerFetchedData.isFetchedData = true;
				}
			});
		}catch(Exception ex) {
			// Resets the in-progress flag so a later readiness check can try again.
			firebaseIniting = false;
			if(triggerFetchedData != null) {
				triggerFetchedData.isFetchedData = true;
			}
		}
	}

	public void OnMyFirebaseInitFinished()
	{
		// Called by MyFirebaseInitTrigger. Destroying the helper stops its polling.
		if(firebaseInitialized) {
			if(triggerInitFirebase != null) {
				GameObject.Destroy(triggerInitFirebase);
			}
			SendSessionCountProp();
		}
	}

	public void TrackEvent(string eventName, Dictionary<string, object> paramList)
	{
		try {
			if(!IsFirebaseReady()) {
				return;
			}
			List<Parameter> list = new List<Parameter>();
			if(paramList != null) {
				// An int becomes a long parameter and a double stays a double. Any other value,
				// such as a float or a bool, is sent as its ToString text. Example:
				// {"level":3,"mode":"hard"} gives long 3 and string "hard". A null value makes
				// GetType throw, so the whole event is skipped and the exception is logged.
				foreach(string text in paramList.Keys) {
					if(text != null && paramList.Keys != null) {
						if(paramList[text].GetType().Equals(typeof(int))) {
							list.Add(new Parameter(text, (long)((int)paramList[text])));
						}else if(paramList[text].GetType().Equals(typeof(double))) {
							list.Add(new Parameter(text, (double)paramList[text]));
						}else {
							list.Add(new Parameter(text, paramList[text].ToString()));
						}
					}
				}
			}
			FirebaseAnalytics.LogEvent(eventName, list.ToArray());
		}catch(Exception ex) {
			Debug.LogError(ex);
		}
	}

	public void TrackEvent(string eventName, string paramsName, string paramsValue)
	{
		if(!IsFirebaseReady()) {
			return;
		}
		FirebaseAnalytics.LogEvent(eventName, paramsName, paramsValue);
	}

	public void TrackScreen(string screenName)
	{
		if(!IsFirebaseReady()) {
			return;
		}
		FirebaseAnalytics.SetCurrentScreen(screenName, screenName);
	}

	public void SetUserProperty(string pName, string property)
	{
		if(!IsFirebaseReady()) {
			return;
		}
		FirebaseAnalytics.SetUserProperty(pName, property);
	}

	private void SendSessionCountProp()
	{
	}

	private void SetDefaultRemoteConfig()
	{
		// These values apply until fetched values are activated. Both database paths default to
		// the value GameConstan.LINK_DB holds at this moment.
		FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object>
		                                 {
		                                	 { "WATCH_ADS_X2", "{\"num_watch_ads\":1,\"num_show_level\":0}" },
		                                	 { "PATH_DATA_BASE_ANDROID", GameConstan.LINK_DB },
		                                	 { "PATH_DATA_BASE_IOS", GameConstan.LINK_DB },
		                                	 { "VERSION_DB", "0" }
		                                 });
	}

	public static ConfigValue GetRemoteConfigValue(string key)
	{
		return FirebaseRemoteConfig.GetValue(key);
	}

	public Task FetchDataAsync()
	{
		// A zero cache expiration asks the server for fresh values on every fetch.
		Task task = FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
		return task.ContinueWith(FetchComplete);
	}

	private void FetchComplete(Task fetchTask)
	{
		if (fetchTask.IsCanceled)
		{
			Debug.Log("Fetch canceled.");
		}
		else if (fetchTask.IsFaulted)
		{
			Debug.Log("Fetch encountered an error.");
		}
		else if (fetchTask.IsCompleted)
		{
			Debug.Log("Fetch completed successfully!");
		}
		ConfigInfo info = FirebaseRemoteConfig.Info;
		// Success activates the fetched values and falls through to raise isFetchedData. Failure
		// and Pending raise the error flag instead and return. Any other status also reaches the
		// success flag without activating anything.
		switch(info.LastFetchStatus) {
		case LastFetchStatus.Success:
			FirebaseRemoteConfig.ActivateFetched();
			break;
		case LastFetchStatus.Failure:
			if(triggerFetchedData != null) {
				triggerFetchedData.isFetchedDataError = true;
				return;
			}
			break;
		case LastFetchStatus.Pending:
			if(triggerFetchedData != null) {
				triggerFetchedData.isFetchedDataError = true;
				return;
			}
			break;
		}
		if(triggerFetchedData != null) {
			triggerFetchedData.isFetchedData = true;
		}
	}

	/// <summary>
	/// Destroying the helper stops its polling. The settings readers then run in order, and
	/// GetPathDataBase starts the database download.
	/// </summary>
	public void OnFetchDataComplete()
	{
		if(triggerFetchedData != null) {
			GameObject.Destroy(triggerFetchedData);
		}
		AdGameWin.SetDataWatchAds();
		GetValueParaRemoteFirebase();
		GetPathDataBase();
		LogDeviceId();
		LogSessionCount();
	}

	public void OnFetchDataCompleteWithErrorStatus()
	{
		Debug.Log("Current Scene After fetch firebase remote config false " + SceneManager.GetActiveScene().name);
		if(triggerFetchedData != null) {
			GameObject.Destroy(triggerFetchedData);
		}
	}

	private void GetPathDataBase()
	{
		try {
			// int.Parse throws on non-numeric text. In that case LINK_DB is not updated, but the
			// download below still starts. The default "0" gives version 0.
			string stringValue = FirebaseRemoteConfig.GetValue("VERSION_DB").StringValue;
			EasyDownloaderExample.remoteDBVersion = int.Parse(stringValue);
			// Only iPhonePlayer uses the iOS key. Every other platform, including the editor,
			// reads the Android key.
			GameConstan.LINK_DB = FirebaseRemoteConfig.GetValue(Application.platform == RuntimePlatform.IPhonePlayer ? "PATH_DATA_BASE_IOS" : "PATH_DATA_BASE_ANDROID").StringValue;
		}catch(Exception ex) {
			Debug.LogError("can not get path db from remote");
		}
		EasyDownloaderExample.instance.StartDownload();
	}

	private void GetValueParaRemoteFirebase()
	{
		string stringValue = FirebaseRemoteConfig.GetValue("InterstitialCall").StringValue;
		Dictionary<string, RemotesConfigFirebase> dictionary = new Dictionary<string, RemotesConfigFirebase>();
		string stringValue2 = FirebaseRemoteConfig.GetValue("InterstitialCondition").StringValue;
		RemotesConfigInterstitialCondition remotesConfigInterstitialCondition = new RemotesConfigInterstitialCondition();
		try {
			dictionary = JsonConvert.DeserializeObject<Dictionary<string, RemotesConfigFirebase>>(stringValue);
			RemotesConfigFirebase gameWin;
			// Slots 0 to 3 map to game_win, pause_game, after_shop and Closed_Setting. Example:
			// {"game_win":{"can_show":"YES","num_show":2}} sets ConditionShowInterNumber[0]=2 and
			// ConditionShowInter[0]=1. Any can_show other than exactly "YES" leaves the slot's
			// existing flag unchanged.
			dictionary.TryGetValue("game_win", out gameWin);
			RemotesConfigFirebase pauseGame;
			dictionary.TryGetValue("pause_game", out pauseGame);
			RemotesConfigFirebase afterShop;
			dictionary.TryGetValue("after_shop", out afterShop);
			RemotesConfigFirebase closedSetting;
			dictionary.TryGetValue("Closed_Setting", out closedSetting);
			if(gameWin != null) {
				GameSetting.ConditionShowInterNumber[0] = gameWin.numShow;
				if(gameWin.canShow == "YES") {
					GameSetting.ConditionShowInter[0] = 1;
				}
			}
			if(pauseGame != null) {
				GameSetting.ConditionShowInterNumber[1] = pauseGame.numShow;
				if(pauseGame.canShow == "YES") {
					GameSetting.ConditionShowInter[1] = 1;
				}
			}
			if(afterShop != null) {
				GameSetting.ConditionShowInterNumber[2] = afterShop.numShow;
				if(afterShop.canShow == "YES") {
					GameSetting.ConditionShowInter[2] = 1;
				}
			}
			if(closedSetting != null) {
				GameSetting.ConditionShowInterNumber[3] = closedSetting.numShow;
				if(closedSetting.canShow == "YES") {
					GameSetting.ConditionShowInter[3] = 1;
				}
			}
			// This is reached only if the InterstitialCall parsing did not throw. Any exception
			// there leaves the minimum level and seconds unchanged.
			remotesConfigInterstitialCondition = JsonConvert.DeserializeObject<RemotesConfigInterstitialCondition>(stringValue2);
			GameSetting.minLevelShowInterstitial = remotesConfigInterstitialCondition.minLevel;
			GameSetting.minSecondShowInterstitial = remotesConfigInterstitialCondition.minSeconds;
		}catch(Exception) {
		}
	}

	private void LogDeviceId()
	{
		string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		SetUserProperty("DEVICE_ID", deviceUniqueIdentifier);
	}

	private void LogSessionCount()
	{
		// The stored count starts at 1. The first run reports "1" and saves 2, so each later run
		// reports one more.
		int @int = PlayerPrefs.GetInt("session_count", 1);
		PlayerPrefs.SetInt("session_count", @int + 1);
		SetUserProperty("SESSION_COUNT", @int.ToString());
	}

	private void OnApplicationPause(bool isPause)
	{
		// Resets the per-session level counter when the app resumes, not when it pauses.
		if(!isPause) {
			SupportTracking.LevelPlaySession = 0;
		}
	}

	private const int kMaxLogSize = 16382;

	public static MyFirebase instance;

	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

	public bool firebaseInitialized;

	public bool firebaseIniting;

	/// <summary>
	/// Cleared by destroying the component once a fetch result has been handled. After that, fetch
	/// callbacks skip their flag writes.
	/// </summary>
	public FirebaseRemoteConfigTrigger triggerFetchedData;

	public MyFirebaseInitTrigger triggerInitFirebase;

	public EasyDownloaderExample downloadProcess;

	private string logText = string.Empty;
}

/// <summary>
/// Shape of each placement entry in the InterstitialCall JSON. Missing fields keep their defaults,
/// null and 0.
/// </summary>
public class RemotesConfigFirebase
{
    [Newtonsoft.Json.JsonProperty(PropertyName = "can_show")]
    public string canShow;

    [Newtonsoft.Json.JsonProperty(PropertyName = "num_show")]
    public int numShow;
}

public class RemotesConfigInterstitialCondition
{
    [Newtonsoft.Json.JsonProperty(PropertyName = "min_level")]
    public int minLevel;

    [Newtonsoft.Json.JsonProperty(PropertyName = "min_seconds")]
    public int minSeconds;
}

public class MyFirebaseInitTrigger : MonoBehaviour
{
	public bool isMyFirebaseInitFinish;

	private void Update()
	{
		// Same polling handoff as FirebaseRemoteConfigTrigger, here for the
		// initialization-finished signal.
		if(isMyFirebaseInitFinish) {
			MyFirebase.getInstance().OnMyFirebaseInitFinished();
			isMyFirebaseInitFinish = false;
		}
	}
}
