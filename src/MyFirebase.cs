using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{
	public FacebookManager()
	{
	}
	private void Awake()
	{
		Debug.Log(Application.persistentDataPath + nameFile + extenFile);
        if(!FB.IsInitialized) {
            FB.Init(InitCallback);
		}
		this.loadCacheFB();
	}

	public void cacheFB()
	{
        if (this.fbList.Count == 0)
        {
            return;
        }
        // An empty list returns before the file is created, so an existing cache is never
        // truncated to nothing.
        FileStream fileStream = File.Create(Application.persistentDataPath + nameFile + extenFile);
        // Avatars are written in index order: fbListAvatar[i] goes to ava{i}.png, matching the
        // ascending order in which loadCacheFB reads ava0, ava1, ...
        for (int i = 0; i < fbListAvatar.Count; i++)
		{
			byte[] bytes = fbListAvatar[i].EncodeToPNG();
			// No separator is inserted, so the file lands next to the data file, not inside a
			// subfolder.
			File.WriteAllBytes(Application.persistentDataPath + "ava" + (i).ToString() + ".png", bytes); 
		}
        Debug.Log(Application.persistentDataPath + "/Avatars/ava");
        StreamWriter streamWriter = new StreamWriter(fileStream);
        // The list is serialized in the same shape the Graph API returned, so loadCacheFB can
        // rebuild it with ToPlainValue.
        streamWriter.Write(JsonConvert.SerializeObject(this.fbList));
        streamWriter.Close();
    }

	public void loadCacheFB()
	{
		if(File.Exists(Application.persistentDataPath + nameFile + extenFile)) {
			FileStream fileStream = File.Open(Application.persistentDataPath + nameFile + extenFile, FileMode.Open);
			StreamReader streamReader = new StreamReader(fileStream);
			try {
				// Converting through ToPlainValue gives the same List<object> and
				// Dictionary<string, object> shapes as IResult.ResultDictionary. Without it, the
				// casts in loadFacebookListUI would fail on a cached list. A malformed file falls
				// back to an empty list, which forces a fresh fetch in OnEnable.
				this.fbList = (List<object>)ToPlainValue(JArray.Parse(streamReader.ReadToEnd()));
			}catch(JsonException) {
				this.fbList = new List<object>();
			}
			streamReader.Close();
			// This loop expects one ava{i}.png for each cached entry. File.ReadAllBytes throws if
			// one is missing.
			for(int i = 0; i < this.fbList.Count; i++) {
				Texture2D avartar = new Texture2D(1, 1);
				avartar.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "ava" + (i).ToString() + ".png"));
				fbListAvatar.Add(avartar);
			}
			Debug.Log(fbListAvatar.Count);
		}else {
			Debug.Log("empty cache");
		}
		// The stored ID lets postMyScore and the leaderboard recognise the player before
		// GetNameCallback runs again.
		if(PlayerPrefs.HasKey("playerID")){
			myID = PlayerPrefs.GetString("playerID");
		}
	}

	/// <summary>
	/// Recursively turns a parsed JSON token into plain .NET objects: objects become
	/// Dictionary&lt;string, object&gt;, arrays become List&lt;object&gt;, and leaves become their
	/// raw value.
	/// </summary>
	private static object ToPlainValue(JToken token)
	{
		if(token is JObject) {
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			foreach(JProperty property in ((JObject)token).Properties()) {
				dictionary[property.Name] = ToPlainValue(property.Value);
			}
			return dictionary;
		}
		if(token is JArray) {
			List<object> list = new List<object>();
			foreach(JToken item in (JArray)token) {
				list.Add(ToPlainValue(item));
			}
			return list;
		}
		return ((JValue)token).Value;
	}

	private void OnApplicationQuit()
	{

    }
	/// <summary>
	/// Posts only after GetNameCallback, or the PlayerPrefs restore in loadCacheFB, has set myID.
	/// </summary>
	public static void postMyScore(int score)
    {
        if (FB.IsLoggedIn && myID != null)
        {
            var postParam = new Dictionary<string, string> { { "score", score.ToString() } };
            FB.API("/me/scores", HttpMethod.POST, (IGraphResult res) =>
            {
                Debug.Log(Facebook.Unity.Utilities.ToJson(res.ResultDictionary));
            }, postParam);
        }
    }


	private void OnEnable()
	{
		// A cached board is shown straight away with no network call. It is then not refreshed
		// while this component stays enabled.
		if(this.fbList.Count > 0) {
			this.loadFacebookListUI();
			return;
		}
		if(FB.IsLoggedIn) {
			this.btn_FB.SetActive(false);
			FB.API("/" + AppID + "/scores", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetFriendScoreCallBack), null);
			FB.API("/me?fields=id,name", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetNameCallback), null);
			FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetAvartarCallback), null);
			return;
		}
		this.btn_FB.SetActive(true);
	}

	private void loadFacebookListUI()
	{
		this.btn_FB.SetActive(false);
		this.scrollView.SetActive(true);
		Transform transform = this.scrollView.transform.GetChild(0);
		// Rows already exist when the content object has children, so repeated calls from
		// OnEnable, InitCallback and the score callback do not duplicate the board.
		if(transform.childCount > 0) {
			return;
		}
		// Rank is 1-based and follows the order of fbList. The same value minus one indexes
		// fbListAvatar.
		int num = 1;
		foreach(object obj in this.fbList) {
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load( "Friends") as GameObject);
			gameObject.transform.SetParent(transform);
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.Find("Image/rank").GetComponent<Text>().text = num.ToString();
			Dictionary<string, object> dictionary = (Dictionary<string, object>)obj;
			gameObject.transform.Find("coin").GetComponent<Text>().text = dictionary["score"].ToString();
			Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary["user"];
			string friendName = dictionary2["name"].ToString();
			// Names longer than 5 characters are cut to their first 5.
			gameObject.transform.Find("name").GetComponent<Text>().text = friendName.Length > 5 ? friendName.Substring(0, 5) : friendName;
			// Cached textures are used only when there is exactly one per entry. Otherwise every
			// row downloads its own picture.
			if(this.fbListAvatar.Count == this.fbList.Count) {
				// The 128x128 rectangle matches the picture size requested from the Graph API.
				gameObject.transform.Find("ava/avaImage").GetComponent<Image>().sprite = Sprite.Create(this.fbListAvatar[num - 1], new Rect(0f, 0f, 128f, 128f), default(Vector2));
				if(dictionary2["id"].ToString() == myID) {
					this.my_Ava.sprite = Sprite.Create(this.fbListAvatar[num - 1], new Rect(0f, 0f, 128f, 128f), default(Vector2));
				}
			}else {
				int avatarIndex = num - 1;
				FB.API("/" + dictionary2["id"] + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate(IGraphResult grap)
				{
					if(grap.Error == null) {
						gameObject.transform.Find("ava/avaImage").GetComponent<Image>().sprite = Sprite.Create(grap.Texture, new Rect(0f, 0f, 128f, 128f), default(Vector2));
						// Textures are kept by row index, so the list follows the row order
						// whatever order the downloads finish in.
						this.downloadedAvatars[avatarIndex] = grap.Texture;
						// The cache is written once the last picture has arrived. A failed
						// download keeps the count short, so no cache is written this run.
						if(this.downloadedAvatars.Count == this.fbList.Count) {
							this.fbListAvatar.Clear();
							for(int i = 0; i < this.fbList.Count; i++) {
								this.fbListAvatar.Add(this.downloadedAvatars[i]);
							}
							this.cacheFB();
						}
					}
				}, null);
			}
			if(dictionary2["id"].ToString() == myID) {
				this.my_Coin.text = dictionary["score"].ToString();
				this.my_Name.text = dictionary2["name"].ToString();
			}
			num++;
		}
	}

	private void GetFriendScoreCallBack(IResult res)
	{
		if(res.Error == null) {
			IDictionary<string, object> resultDictionary = res.ResultDictionary;
			// Replaces any cached list with the live "data" array of score entries, each holding
			// "score" and "user".
			this.fbList = (List<object>)resultDictionary["data"];
			this.loadFacebookListUI();
		}else {
			Debug.Log(res.Error);
		}
	}

	private void InitCallback()
	{
		Debug.Log("FB up running");
		if(this.fbList.Count > 0) {
			this.loadFacebookListUI();
		}
	}

	public void LoginFB()
	{
		if(FB.IsInitialized) {
			// This is silently a no-op until FB.Init has completed.
			FB.LogInWithPublishPermissions(new List<string> { "publish_actions" }, this.LoginCallback);
			return;
		}
	}

	private void LoginCallback(IResult res)
	{
		if(res.Error != null) {
			Debug.Log(res.Error);
			return;
		}
		Debug.Log("FB Logged in");
		FB.API("/me?fields=id,name", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetNameCallback), null);
		FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetAvartarCallback), null);
		this.btn_FB.SetActive(false);
		FB.API("/" + AppID + "/scores", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetFriendScoreCallBack), null);
	}

	private void GetNameCallback(IResult res)
	{
		if(res.Error == null) {
			Debug.Log(Facebook.Unity.Utilities.ToJson(res.ResultDictionary));
			string playerName = res.ResultDictionary["name"].ToString();
			this.my_Name.text = playerName.Length > 5 ? playerName.Substring(0, 5) : playerName;
			myID = res.ResultDictionary["id"].ToString();
			PlayerPrefs.SetString("playerID",myID);
			return;
		}
		Debug.Log(res.Error);
	}

	private void GetAvartarCallback(IGraphResult res)
	{
		if(res.Error == null) {
			this.my_Ava.sprite = Sprite.Create(res.Texture, new Rect(0f, 0f, 128f, 128f), default(Vector2));
			return;
		}
		Debug.Log(res.Error);
	}

	private static string AppID = "YOUR_FACEBOOK_APP_ID";

	private static string myID;

	[SerializeField]
	private GameObject scrollView;

	[SerializeField]
	private GameObject btn_FB;

	[SerializeField]
	private Text my_Coin;

	[SerializeField]
	private Text my_Name;

	[SerializeField]
	private Image my_Ava;

	private static FacebookDelegate<IGraphResult> cachedScoreCallback;

	private List<object> fbList = new List<object>();
	private List<Texture2D> fbListAvatar = new List<Texture2D>();
	private Dictionary<int, Texture2D> downloadedAvatars = new Dictionary<int, Texture2D>();
	public string nameFile = "facebookdata";
	public string extenFile = ".fb";
}

public class FirebaseRemoteConfigTrigger : MonoBehaviour
{
	public bool isFetchedData;

	public bool isFetchedDataError;

	private void Start()
	{
	}

	/// <summary>
	/// Firebase task continuations can run off Unity's main thread. Those callbacks only set these
	/// flags, and Update performs the actual work on the main thread. Each flag is cleared after
	/// one dispatch.
	/// </summary>
	private void Update()
	{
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
		Debug.Log((object)"StartDownloadTimeout");
		MyFirebase.getInstance().OnFetchDataCompleteWithErrorStatus();
		isFetchedDataError = false;
	}
}

public class MyFirebase : MonoBehaviour
{
	private void Awake()
	{
		// The first instance wins. Later copies, for example from reloading a scene, destroy
		// themselves.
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
		// This creates the object lazily when it is called before any scene instance exists.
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
		if(firebaseInitialized) {
			return;
		}
		// This guards against a second dependency check starting while one is still pending.
		if(firebaseIniting) {
			return;
		}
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
				// This runs on a task thread, so Unity work is deferred through the trigger flags.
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
				// When dependencies are unavailable, the fetch-complete path still runs, using
				// only the remote config defaults.
				if(triggerFetchedData != null) {
					triggerFetchedData.isFetchedData = true;
				}
			});
		}catch(Exception ex) {
			firebaseIniting = false;
			if(triggerFetchedData != null) {
				triggerFetchedData.isFetchedData = true;
			}
		}
	}

	public void OnMyFirebaseInitFinished()
	{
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
				foreach(string text in paramList.Keys) {
					if(text != null && paramList.Keys != null) {
						// Boxed int values are widened to long for the analytics parameter.
						// Doubles are kept as double, and any other type is sent as its
						// ToString(). A null value throws and is caught below.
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
		// These defaults apply until a fetch is activated and whenever a fetch fails. VERSION_DB
		// "0" must stay parseable by int.Parse in GetPathDataBase.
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
		// A zero cache expiration requests fresh values on every call instead of reusing recently
		// fetched ones.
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
		// Failure and Pending take the error path and skip applying values. Any other status,
		// including no fetch yet, still signals completion using defaults or previously active
		// values.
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

	public void OnFetchDataComplete()
	{
		if(triggerFetchedData != null) {
			GameObject.Destroy(triggerFetchedData);
		}
		AdGameWin.SetDataWatchAds();
		// The ad settings are read before GetPathDataBase starts the download.
		GetValueParaRemoteFirebase();
		GetPathDataBase();
		LogDeviceId();
		LogSessionCount();
	}

	public void OnFetchDataCompleteWithErrorStatus()
	{
		Debug.Log((object)("Current Scene After fetch firebase remote config false " + SceneManager.GetActiveScene().name));
		if(triggerFetchedData != null) {
			GameObject.Destroy(triggerFetchedData);
		}
	}

	private void GetPathDataBase()
	{
		try {
			string stringValue = FirebaseRemoteConfig.GetValue("VERSION_DB").StringValue;
			// A value that is not an integer throws. In that case the link is left unchanged, and
			// the download below still starts.
			EasyDownloaderExample.remoteDBVersion = int.Parse(stringValue);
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
			// Expected shape, for example: {"game_win":{"can_show":"YES","num_show":3}}. Slots 0
			// to 3 map to game_win, pause_game, after_shop and Closed_Setting. A missing key
			// leaves its slot untouched. "YES" only ever sets a slot to 1 and never clears it. Any
			// parse error abandons the remaining assignments.
			dictionary = JsonConvert.DeserializeObject<Dictionary<string, RemotesConfigFirebase>>(stringValue);
			RemotesConfigFirebase remotesConfigFirebase;
			dictionary.TryGetValue("game_win", out remotesConfigFirebase);
			RemotesConfigFirebase remotesConfigFirebase2;
			dictionary.TryGetValue("pause_game", out remotesConfigFirebase2);
			RemotesConfigFirebase remotesConfigFirebase3;
			dictionary.TryGetValue("after_shop", out remotesConfigFirebase3);
			RemotesConfigFirebase remotesConfigFirebase4;
			dictionary.TryGetValue("Closed_Setting", out remotesConfigFirebase4);
			if(remotesConfigFirebase != null) {
				GameSetting.ConditionShowInterNumber[0] = remotesConfigFirebase.values;
				if(remotesConfigFirebase.para == "YES") {
					GameSetting.ConditionShowInter[0] = 1;
				}
			}
			if(remotesConfigFirebase2 != null) {
				GameSetting.ConditionShowInterNumber[1] = remotesConfigFirebase2.values;
				if(remotesConfigFirebase2.para == "YES") {
					GameSetting.ConditionShowInter[1] = 1;
				}
			}
			if(remotesConfigFirebase3 != null) {
				GameSetting.ConditionShowInterNumber[2] = remotesConfigFirebase3.values;
				if(remotesConfigFirebase3.para == "YES") {
					GameSetting.ConditionShowInter[2] = 1;
				}
			}
			if(remotesConfigFirebase4 != null) {
				GameSetting.ConditionShowInterNumber[3] = remotesConfigFirebase4.values;
				if(remotesConfigFirebase4.para == "YES") {
					GameSetting.ConditionShowInter[3] = 1;
				}
			}
			// Expected shape: {"min_level":..., "min_seconds":...}.
			remotesConfigInterstitialCondition = JsonConvert.DeserializeObject<RemotesConfigInterstitialCondition>(stringValue2);
			GameSetting.minLevelShowInterstitial = remotesConfigInterstitialCondition.value1;
			GameSetting.minSecondShowInterstitial = remotesConfigInterstitialCondition.value2;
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
		// The first session reports 1 and stores 2, so the Nth launch that reaches a successful
		// fetch reports N.
		int @int = PlayerPrefs.GetInt("session_count", 1);
		PlayerPrefs.SetInt("session_count", @int + 1);
		SetUserProperty("SESSION_COUNT", @int.ToString());
	}

	private void OnApplicationPause(bool isPause)
	{
		if(!isPause) {
			SupportTracking.LevelPlaySession = 0;
		}
	}

	private const int kMaxLogSize = 16382;

	public static MyFirebase instance;

	private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

	public bool firebaseInitialized;

	public bool firebaseIniting;

	public FirebaseRemoteConfigTrigger triggerFetchedData;

	public MyFirebaseInitTrigger triggerInitFirebase;

	public EasyDownloaderExample downloadProcess;

	private string logText = string.Empty;
}

public class RemotesConfigFirebase
{
    [Newtonsoft.Json.JsonProperty(PropertyName = "can_show")]
    public string para;

    [Newtonsoft.Json.JsonProperty(PropertyName = "num_show")]
    public int values;
}

public class RemotesConfigInterstitialCondition
{
    [Newtonsoft.Json.JsonProperty(PropertyName = "min_level")]
    public int value1;

    [Newtonsoft.Json.JsonProperty(PropertyName = "min_seconds")]
    public int value2;
}

public class MyFirebaseInitTrigger : MonoBehaviour
{
	public bool isMyFirebaseInitFinish;

	private void Update()
	{
		if(isMyFirebaseInitFinish) {
			MyFirebase.getInstance().OnMyFirebaseInitFinished();
			isMyFirebaseInitFinish = false;
		}
	}
}
