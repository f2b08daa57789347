/*
 * Shows a leaderboard of Facebook friends' scores and caches it on disk. On enable, a cached list
 * draws its rows at once. Otherwise, when the player is logged in, the Graph API is asked for the
 * app's scores, the player's name and the player's picture; when not logged in, the login button
 * is shown. loadFacebookListUI builds one row per entry and uses cached avatars only when there is
 * one for each entry; otherwise it downloads them and, once all have arrived, saves the list and
 * avatars through cacheFB. The player's id lives in a static field and in PlayerPrefs, so rows can
 * be matched to the player and postMyScore can post.
 */
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour
{
	public FacebookManager()
	{
	}
	/// <summary>
	/// Awake reads the cache every time; if Facebook is not yet initialized, InitCallback later
	/// draws the rows when that cache held entries.
	/// </summary>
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
        // An empty list is never written, so an earlier cache file on disk stays as it was.
        if (this.fbList.Count == 0)
        {
            return;
        }
        FileStream fileStream = File.Create(Application.persistentDataPath + nameFile + extenFile);
        // Avatars are written in index order: fbListAvatar[i] goes to ava{i}.png, matching the
        // ascending order in which loadCacheFB reads ava0, ava1, ...
        for (int i = 0; i < fbListAvatar.Count; i++)
		{
			byte[] bytes = fbListAvatar[i].EncodeToPNG();
			File.WriteAllBytes(Application.persistentDataPath + "ava" + (i).ToString() + ".png", bytes); 
		}
        Debug.Log(Application.persistentDataPath + "/Avatars/ava");
        StreamWriter streamWriter = new StreamWriter(fileStream);
        streamWriter.Write(JsonConvert.SerializeObject(this.fbList));
        streamWriter.Close();
    }

	public void loadCacheFB()
	{
		if(File.Exists(Application.persistentDataPath + nameFile + extenFile)) {
			FileStream fileStream = File.Open(Application.persistentDataPath + nameFile + extenFile, FileMode.Open);
			StreamReader streamReader = new StreamReader(fileStream);
			try {
				// ToPlainValue turns the parsed JSON into nested Dictionary<string, object> and
				// List<object> values, the shapes loadFacebookListUI casts entries to. Malformed
				// JSON leaves an empty list, so no avatars are read.
				this.fbList = (List<object>)ToPlainValue(JArray.Parse(streamReader.ReadToEnd()));
			}catch(JsonException) {
				this.fbList = new List<object>();
			}
			streamReader.Close();
			// One avatar is read per entry, from ava0.png upward; LoadImage resizes the 1x1
			// placeholder texture to the stored image.
			for(int i = 0; i < this.fbList.Count; i++) {
				Texture2D avartar = new Texture2D(1, 1);
				avartar.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "ava" + (i).ToString() + ".png"));
				fbListAvatar.Add(avartar);
			}
			Debug.Log(fbListAvatar.Count);
		}else {
			Debug.Log("empty cache");
		}
		if(PlayerPrefs.HasKey("playerID")){
			myID = PlayerPrefs.GetString("playerID");
		}
	}

	/// <summary>
	/// Recursive conversion. For example, [{"score":5,"user":{"id":"1"}}] becomes a list holding
	/// one dictionary whose "user" value is itself a dictionary; a leaf JValue yields its raw
	/// value, such as a long for 5.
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
	public static void postMyScore(int score)
    {
        // Posts only when logged in and with a known id, which comes from GetNameCallback or
        // PlayerPrefs.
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
		// A cached list takes priority, and no scores are requested from the network in that case.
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
		Transform content = this.scrollView.transform.GetChild(0);
		// Rows that already exist are not built again, so OnEnable and InitCallback both calling
		// this creates no duplicates.
		if(content.childCount > 0) {
			return;
		}
		// Rows follow list order; rank starts at 1, so rank - 1 is the entry's avatar index.
		int rank = 1;
		foreach(object obj in this.fbList) {
			GameObject row = UnityEngine.Object.Instantiate(Resources.Load( "Friends") as GameObject);
			row.transform.SetParent(content);
			row.transform.localScale = Vector3.one;
			row.transform.Find("Image/rank").GetComponent<Text>().text = rank.ToString();
			Dictionary<string, object> entry = (Dictionary<string, object>)obj;
			row.transform.Find("coin").GetComponent<Text>().text = entry["score"].ToString();
			Dictionary<string, object> user = (Dictionary<string, object>)entry["user"];
			string friendName = user["name"].ToString();
			// Names longer than five characters are cut, e.g. "Alexander" shows as "Alexa".
			row.transform.Find("name").GetComponent<Text>().text = friendName.Length > 5 ? friendName.Substring(0, 5) : friendName;
			// Cached avatars are used only when there is exactly one per entry; any other count
			// triggers a fresh download for every row.
			if(this.fbListAvatar.Count == this.fbList.Count) {
				row.transform.Find("ava/avaImage").GetComponent<Image>().sprite = Sprite.Create(this.fbListAvatar[rank - 1], new Rect(0f, 0f, 128f, 128f), default(Vector2));
				if(user["id"].ToString() == myID) {
					this.my_Ava.sprite = Sprite.Create(this.fbListAvatar[rank - 1], new Rect(0f, 0f, 128f, 128f), default(Vector2));
				}
			}else {
				// Copied per iteration so each callback keeps its own row's index while rank keeps
				// changing.
				int avatarIndex = rank - 1;
				FB.API("/" + user["id"] + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate(IGraphResult grap)
				{
					if(grap.Error == null) {
						row.transform.Find("ava/avaImage").GetComponent<Image>().sprite = Sprite.Create(grap.Texture, new Rect(0f, 0f, 128f, 128f), default(Vector2));
						// Textures are kept by row index, so the list follows the row order
						// whatever order the downloads finish in.
						this.downloadedAvatars[avatarIndex] = grap.Texture;
						// Caching happens only once every entry's avatar has arrived; after a
						// failed download the count is never reached and nothing is saved.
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
			// The player's own row fills the header coin and name; the name here is not shortened.
			if(user["id"].ToString() == myID) {
				this.my_Coin.text = entry["score"].ToString();
				this.my_Name.text = user["name"].ToString();
			}
			rank++;
		}
	}

	private void GetFriendScoreCallBack(IResult res)
	{
		if(res.Error == null) {
			IDictionary<string, object> resultDictionary = res.ResultDictionary;
			// The "data" array replaces the whole list; each entry holds "score" and a "user" with
			// "id" and "name".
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
		// Before initialization the call does nothing; the button stays active.
		if(FB.IsInitialized) {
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
		// The three requests are sent together and each callback updates its own part of the UI on
		// its own.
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
			// Stored so loadCacheFB can restore the id on the next run without a login.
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
	/// <summary>
	/// Keyed by row index so downloads can finish in any order; the count of keys tells when all
	/// rows have an avatar.
	/// </summary>
	private Dictionary<int, Texture2D> downloadedAvatars = new Dictionary<int, Texture2D>();
	public string nameFile = "facebookdata";
	public string extenFile = ".fb";
}
