/*
 * Runs a free coin and gem panel whose buttons pay a one-time reward for following social pages,
 * liking a Facebook page, logging in or inviting friends. Two tabs set static flags that the
 * reward paths read to choose coins or gems. Each reward path fills RewardPopUp's static fields,
 * spawns a reward popup under the Canvas, records a completion key and greys the matching buttons
 * with DisableButton. OnEnable checks PlayerPrefs to grey tasks already done. Invited friend ids
 * and ad timestamps are kept in PlayerPrefs, with doubles stored as round-trip strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using System;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class FreeCoinGem : MonoBehaviour
{
    public GameObject panelGemFree;
    public GameObject panelCoinFree;
    public GameObject tapCoin;
    public GameObject tapGem;

    /// <summary>
    /// Static so the reward methods can read the active tab. ChooseFreeGem and ChooseFreeCoin
    /// always set the two flags to opposite values, and the reward paths test only coinChoose,
    /// treating false as gems.
    /// </summary>
    public static bool coinChoose = false;
    public static bool gemChoose = false;
    /// <summary>
    /// Ids of friends already invited. SentARequest reloads them with GetListFromPrefs before each
    /// merge.
    /// </summary>
    private List<string> idList = new List<string>();

    /// <summary>
    /// Set by FBLike when it opens the page. OnApplicationPause pays the like reward on the next
    /// resume only while this is true.
    /// </summary>
    private bool fbPageOpened = false;

    public Button watchVideoCoinButton;
    public Button watchVideoGemButon;
    public Button coinFBLikeButton;
    public Button gemFBLikeButton;
    public Button coinTwitterButton;
    public Button gemTwitterButton;
    public Button connectFBButton;
    public GameObject PopUpMS;
    public Text ConTentMessage;
    public GameObject reward100Coins;
    public GameObject reward1Gem;

    /// <summary>
    /// Minutes until the next ad may be watched. Each OnEnable replaces the 300 with
    /// GameConstan._timeAds.
    /// </summary>
    private float _timeWatchAds = 300;
    int today = DateTime.Now.Day;
    private DateTime timeToWatchNextAd;
    private bool inProcess = false;
    public GameObject loadAdBlue;

    private int coutNumberLoadAds=0;

    public static FreeCoinGem intance; 

    public Text [] RewardFreeCoin;
    public Text[] RewardFreeGem;

    private double timeLeft;

    // facebook permission
    private List<string> readPermission = new List<string> { "public_profile", "user_friends" };
    private List<string> publishPermission = new List<string> { "publish_actions" };
    public static FreeCoinGem instance = null;


    /// <summary>
    /// Runs every time the panel is shown, so buttons reflect tasks finished since the last
    /// showing. A task counts as done as soon as its PlayerPrefs key exists, whatever its value.
    /// The Pinterest key greys the two watch-video buttons, the same pair that RewardPinterest
    /// greys.
    /// </summary>
    void OnEnable()
    {
        inProcess = false;
        SoundManager.instance.SoundButtonClick();
        if (PlayerPrefs.HasKey("LikeFB"))
        {
            DisableButton(gemFBLikeButton);
            DisableButton(coinFBLikeButton);
        }
        if (PlayerPrefs.HasKey("Twitter"))
        {
            DisableButton(coinTwitterButton);
            DisableButton(gemTwitterButton);
        }
        if (PlayerPrefs.HasKey("Pinterest"))
        {
            DisableButton(watchVideoCoinButton);
            DisableButton(watchVideoGemButon);
        }

        // Any login type above zero means an account is already linked, so the connect task is
        // shown as done.
        if (DataLoginUtils.SyncLoginType > 0)
            DisableButton(connectFBButton);

        _timeWatchAds = GameConstan._timeAds;
        intance = this;
    }
    private void Start()
    {
        ChooseFreeGem();
        // Both label arrays need at least four entries. Index 0 is the connect or invite reward, 1
        // the like reward, 2 the Pinterest follow reward and 3 the Intar follow reward.
        RewardFreeGem[0].text = "" + GameSetting.rewardGemConnect;
        RewardFreeGem[1].text = "" + GameSetting.rewardGemLike;
        RewardFreeGem[2].text = "" + GameSetting.rewardGemFollowPinter;
        RewardFreeGem[3].text = "" + GameSetting.rewardGemFollowIntar;

        RewardFreeCoin[0].text = "" + GameSetting.rewardCoinInvite;
        RewardFreeCoin[1].text = "" + GameSetting.rewardCoinLike;
        RewardFreeCoin[2].text = "" + GameSetting.rewardCoinFollowPinter;
        RewardFreeCoin[3].text = "" + GameSetting.rewardCoinFollowIntar;
    }
    /// <summary>
    /// Marks a task as done. Each direct child's Image and Text is tinted half grey, and a direct
    /// child named Checkmark is shown in white. The Button component is disabled, so it stops
    /// taking clicks while staying visible. Grandchildren keep their colour.
    /// </summary>
    private void DisableButton(Button button)
    {
        for (int i = 0; i < button.transform.childCount; i++)
        {
            Image image = button.transform.GetChild(i).GetComponent<Image>();
            if (image)
                image.color = new Color(0.5f, 0.5f, 0.5f, 1);


            Text text = button.transform.GetChild(i).GetComponent<Text>();
            if (text)
                text.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        var checkMark = button.transform.Find("Checkmark");
        if (checkMark)
        {
            checkMark.gameObject.SetActive(true);
            Image image = checkMark.GetComponent<Image>();
            image.color = Color.white;
        }
        button.enabled = false;
    }
    /// <summary>
    /// Reverses DisableButton: direct children return to white, Checkmark is hidden and the
    /// component is enabled again.
    /// </summary>
    private void EnableButton(Button button)
    {
        for (int i = 0; i < button.transform.childCount; i++)
        {
            Image image = button.transform.GetChild(i).GetComponent<Image>();
            if (image)
                image.color = new Color(1f, 1f, 1f, 1f);


            Text text = button.transform.GetChild(i).GetComponent<Text>();
            if (text)
                text.color = new Color(1f, 1f, 1f, 1f);
        }
        var checkMark = button.transform.Find("Checkmark");
        if (checkMark)
        {
            checkMark.gameObject.SetActive(false);
            Image image = checkMark.GetComponent<Image>();
            image.color = Color.white;
        }
        button.enabled = true;
    }
    /// <summary>
    /// Shows the gem tab and panel and hides the coin ones. The flags set here decide the currency
    /// of every reward granted afterwards.
    /// </summary>
    public void ChooseFreeGem()
    {
        coinChoose = false;
        gemChoose = true;

        tapCoin.gameObject.SetActive(false);
        tapGem.gameObject.SetActive(true);

        panelGemFree.gameObject.SetActive(true);
        panelCoinFree.gameObject.SetActive(false);
    }
    public void ChooseFreeCoin()
    {
        coinChoose = true;
        gemChoose = false;

        tapCoin.gameObject.SetActive(true);
        tapGem.gameObject.SetActive(false);

        panelGemFree.gameObject.SetActive(false);
        panelCoinFree.gameObject.SetActive(true);
    }
    /// <summary>
    /// Opens the profile page, then after one second a DOTween delayed call grants the reward,
    /// whatever happened on the page.
    /// </summary>
    public void TwitterButton()
    {
        Application.OpenURL("https://www.instagram.com/example_studio");

        DOVirtual.DelayedCall(1f, () =>
        {
            RewardTwitter();
        });
    }
    public void PinterestButton()
    {
        Application.OpenURL("https://www.pinterest.com/examplestudio");

        DOVirtual.DelayedCall(1f, () =>
        {
            RewardPinterest();
        });
    }
    /// <summary>
    /// Coin rewards are logged at once. Gem rewards get a callBackReward closure only when the
    /// amount is positive. That closure reads RewardPopUp.numberReward when it runs, not when it is
    /// assigned, so a later write to that field changes what it logs.
    /// </summary>
    void RewardTwitter()
    {

        if (coinChoose)
        {
            RewardPopUp.isCoin = true;
            RewardPopUp.numberReward = GameSetting.rewardCoinFollowIntar;

            showPopup();
            DataSyncUtils.SetInt("Twitter", 1);
            MyFirebaseTracking.CoinChange(EVENT_COIN.SOCIAL_NETWORK_REWARD, "Follow_Instagram", amount: GameSetting.rewardCoinFollowIntar);
        }
        else
        {
            RewardPopUp.isCoin = false;
            RewardPopUp.numberReward = GameSetting.rewardGemFollowIntar;

            showPopup();
            DataSyncUtils.SetInt("Twitter", 1);
            if (RewardPopUp.numberReward > 0)
            {
                RewardPopUp.callBackReward = () =>
                {
                    ChangeLogHelper.AddChangeLog(EVENT_NAME.SOCIAL_NETWORK_REWARD, RewardPopUp.numberReward, "Follow_Instagram", "");
                    MyFirebaseTracking.WhiskChange(EVENT_NAME.SOCIAL_NETWORK_REWARD, "Follow_Instagram", amount: RewardPopUp.numberReward);
                };
            }
        }

        DisableButton(coinTwitterButton);
        DisableButton(gemTwitterButton);
    }

    /// <summary>
    /// Same flow as RewardTwitter, using the Pinterest amounts and key, and it greys the
    /// watch-video buttons that OnEnable ties to that key.
    /// </summary>
    void RewardPinterest()
    {
        if (coinChoose)
        {
            RewardPopUp.isCoin = true;
            RewardPopUp.numberReward = GameSetting.rewardCoinFollowPinter;

            showPopup();
            DataSyncUtils.SetInt("Pinterest", 1);
            MyFirebaseTracking.CoinChange(EVENT_COIN.SOCIAL_NETWORK_REWARD, "Follow_Pinterest", amount: GameSetting.rewardCoinFollowPinter);
        }
        else
        {
            RewardPopUp.isCoin = false;
            RewardPopUp.numberReward = GameSetting.rewardGemFollowPinter;

            showPopup();
            DataSyncUtils.SetInt("Pinterest", 1);
            if (RewardPopUp.numberReward > 0)
            {
                RewardPopUp.callBackReward = () =>
                {
                    ChangeLogHelper.AddChangeLog(EVENT_NAME.SOCIAL_NETWORK_REWARD, RewardPopUp.numberReward, "Follow_Pinterest", "");
                    MyFirebaseTracking.WhiskChange(EVENT_NAME.SOCIAL_NETWORK_REWARD, "Follow_Pinterest", amount: RewardPopUp.numberReward);
                };
            }
        }
        DisableButton(watchVideoGemButon);
        DisableButton(watchVideoCoinButton);
    }

     /// <summary>
     /// Without a Facebook session this only shows the message popup. Otherwise it raises
     /// fbPageOpened before leaving the app, and the reward is paid in OnApplicationPause when the
     /// player returns.
     /// </summary>
     public void FBLike()
    {
        if (!FB.IsLoggedIn)
        {
            PopUpMS.SetActive(true);
            ConTentMessage.gameObject.SetActive(true);
            return;
        }
        print("Opening page");
        fbPageOpened = true;

        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    /// <summary>
    /// Parses the raw Graph result with SimpleJSON and walks its data array. Each entry whose id
    /// equals the fixed page id pays the like reward in the active currency and greys both like
    /// buttons. An empty array pays nothing.
    /// </summary>
    void APICallback(IGraphResult response)
    {
        JSONNode data = JSON.Parse(response.RawResult);
        int count = data["data"].Count;
        for (int i = 0; i < count; i++)
        {
            string id = (string)data["data"][i]["id"];
            if (id.Equals("YOUR_FACEBOOK_PAGE_ID"))//id
            {
                if (coinChoose)
                {
                    RewardPopUp.isCoin = true;
                    RewardPopUp.numberReward = GameSetting.rewardCoinLike;

                    showPopup();
                    DataSyncUtils.SetInt("LikeFB", 1);
                }
                else 
                {
                    RewardPopUp.isCoin = false;
                    RewardPopUp.numberReward = GameSetting.rewardGemLike;

                    showPopup();
                    DataSyncUtils.SetInt("LikeFB", 1);                    
                }
                DisableButton(coinFBLikeButton);
                DisableButton(gemFBLikeButton);
            }
        }
    }
    /// <summary>
    /// Returns before FBAppRequest whenever there is no session, so invites started here never
    /// reach FBAppRequest's login branch.
    /// </summary>
    public void FBInvite()
    {
        if (!FB.IsLoggedIn)
        {
            PopUpMS.SetActive(true);
            ConTentMessage.gameObject.SetActive(true);
            return;
        }
        FBAppRequest();
    }
    /// <summary>
    /// Opens the login UI under this panel only while the synced login type is below 1.
    /// </summary>
    public void FBLogin()
    {
        if (DataLoginUtils.SyncLoginType < 1)
        {
            SingletonPersistent<UIManager>.Instance.CreateUILogin(transform, 7, null);
        }
    }

    /// <summary>
    /// Hides the message popup right after starting sign-in, without waiting for
    /// LoginFacebookCallBack, which only logs the outcome.
    /// </summary>
    public void btnLoginFB()
    {
        SingletonPersistent<SocialManager>.Instance.facebookInstance.OnSignIn((ILoginResult result) => { LoginFacebookCallBack(result); });
        PopUpMS.SetActive(false);
    }

    /// <summary>
    /// Pays the login reward at most once, guarded by the isReward5GemFB key, which is written
    /// before the popup appears. The connect button is greyed on every successful login, whether or
    /// not it is rewarded.
    /// </summary>
    void LoggedIn(IResult result)
    {
        if (FB.IsLoggedIn)
        {
            if (PlayerPrefs.HasKey("isReward5GemFB") != true)
            {
                DataSyncUtils.SetInt("isLoginFB", 1);
                DataSyncUtils.SetInt("isReward5GemFB", 1);
                DataSyncUtils.SetInt("TutorialConnectFB", 1);
                showPopupLogin();
            }

            DisableButton(connectFBButton);

        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }
    public void UpdateConnectBtnState()
    {
        DisableButton(connectFBButton);
    }
    /// <summary>
    /// Chooses the like reward in the active currency: coins are logged at once, gems through
    /// callBackReward when the amount is positive. isLoginFB is written on every successful login,
    /// but the reward block runs only while isReward5GemFB is absent.
    /// </summary>
    void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            DataSyncUtils.SetInt("isLoginFB", 1);
            if (PlayerPrefs.HasKey("isReward5GemFB") != true)
            {
                if (coinChoose)
                {
                    RewardPopUp.isCoin = true;
                    RewardPopUp.numberReward = GameSetting.rewardCoinLike;
                    MyFirebaseTracking.CoinChange(EVENT_COIN.SOCIAL_NETWORK_REWARD, "Like_Facebook", amount: GameSetting.rewardCoinLike);
                }
                else
                {
                    RewardPopUp.isCoin = false;
                    RewardPopUp.numberReward = GameSetting.rewardGemLike;

                    if (RewardPopUp.numberReward > 0)
                    {
                        RewardPopUp.callBackReward = () =>
                        {
                            ChangeLogHelper.AddChangeLog(EVENT_NAME.SOCIAL_NETWORK_REWARD, RewardPopUp.numberReward, "Like_Facebook", "");
                            MyFirebaseTracking.WhiskChange(EVENT_NAME.SOCIAL_NETWORK_REWARD, "Like_Facebook", amount: RewardPopUp.numberReward);
                        };
                    }
                }
                DataSyncUtils.SetInt("isReward5GemFB", 1);
                DataSyncUtils.SetInt("TutorialConnectFB", 1);
                showPopupLogin();
            }
           

            
        }
        else
        {
            print("login fail");
        }
    }
    void LoginFacebookCallBack(ILoginResult result)
    {
        if (FB.IsLoggedIn == true)
        {
            DebugHelper.LogError("LoginFacebookCallBack");
        }
        else
        {
            print("login fail");
        }
    }
    /// <summary>
    /// Sends an invite limited to friends who do not use the app yet. The current user id goes as
    /// request data and SentARequest is the callback.
    /// </summary>
    public void FBAppRequest()
    {
        if (!FB.IsLoggedIn)
        {
            FBLogin();
        }
        else
        {
            string message = "Cook in hamburger fever!";
            List<object> filters = new List<object> { "app_non_users" };
            string userId = AccessToken.CurrentAccessToken.UserId;
            FB.AppRequest(message, null, filters, null, null, userId, "Invite", SentARequest);
        }
    }

    /// <summary>
    /// Acts only on a non-empty, non-cancelled, error-free result. The comma-separated "to" field
    /// is merged into the stored ids, skipping any id already present, including repeats in the
    /// same response. Example: with 3 stored ids and a response of two ids, one already stored, the
    /// list grows to 4. The counter first becomes 3 + 2 = 5, and SaveListToPrefs then sets it to 4.
    /// </summary>
    void SentARequest(IAppRequestResult response)
    {
        string message = string.Empty;
        if (!string.IsNullOrEmpty(response.RawResult) && !response.Cancelled && response.Error == null)
        {
            IDictionary<string, object> result = response.ResultDictionary;
            string[] rawFriendIds = result["to"].ToString().Split(',');
            List<string> friendIds = new List<string>();
            for (int j = 0; j < rawFriendIds.Length; j++)
            {
                friendIds.Add(rawFriendIds[j]);
            }
            idList = GetListFromPrefs();
            for (int i = 0; i < friendIds.Count; i++)
            {
                var id = friendIds[i];
                if (!idList.Contains(id))
                {
                    //reward one time for one id invite
                    print("Invited id= " + id);
                    idList.Add(id);
                }
            }
            if (!PlayerPrefs.HasKey("FacebookInvitesSent"))//first invite
            {
                PlayerPrefs.SetInt("FacebookInvitesSent", friendIds.Count);
            }
            else
            {
                int invitesSent = PlayerPrefs.GetInt("FacebookInvitesSent");
                invitesSent += friendIds.Count;
                PlayerPrefs.SetInt("FacebookInvitesSent", invitesSent);
            }
            // Saved last: SaveListToPrefs sets "FacebookInvitesSent" to the stored id count, which
            // GetListFromPrefs reads back as the number of saved ids.
            SaveListToPrefs(idList);
            message = friendIds.Count + " friends have been invited.\n You will be rewarded once\n they install the game and login.";
            // The analytics event is skipped in the editor and in development builds.
            if (!(Debug.isDebugBuild))
            {
                GameSetting.LogEvent("AppInvite", 2.0f);
            }
        }
    }
    /// <summary>
    /// Writes each id under "FBInvites" plus its index, then the count that GetListFromPrefs loops
    /// over. Keys past the new count are left untouched.
    /// </summary>
    void SaveListToPrefs(List<string> listToSave)
    {
        var list = listToSave;
        for (int i = 0; i < list.Count; i++)
        {
            PlayerPrefs.SetString("FBInvites" + i, list[i]);
        }
        PlayerPrefs.SetInt("FacebookInvitesSent", listToSave.Count);
        print("FacebookInvitesSent= " + listToSave.Count);

    }
    /// <summary>
    /// When the count key is missing, GetInt returns 0 and the list comes back empty.
    /// </summary>
    List<string> GetListFromPrefs()
    {
        int inviteCount = PlayerPrefs.GetInt("FacebookInvitesSent");
        Debug.Log("FBInivetesSent :" + inviteCount);

        List<string> _idList = new List<string>();
        for (int i = 0; i < inviteCount; i++)
        {
            print("already invited");
            _idList.Add(PlayerPrefs.GetString("FBInvites" + i));
        }
        return _idList;
    }

    // in ihpone, calling back we have to rewarding in this function 
    void OnApplicationPause(bool isPaused)
    {
        // Only a resume after FBLike opened the page pays. The flag is cleared first so later
        // resumes do not pay again. The reward is recorded under LikeFB, which OnEnable reads to
        // grey both like buttons.
        if (!isPaused && fbPageOpened)
        {
            print("rewarding");
            fbPageOpened = false;
            Debug.LogError("application");
            if (coinChoose)
            {
                RewardPopUp.isCoin = true;
                RewardPopUp.numberReward = GameSetting.rewardCoinLike;

                showPopup();
                DataSyncUtils.SetInt("LikeFB", 1);
                
            }
            else
            {
                RewardPopUp.isCoin = false;
                RewardPopUp.numberReward = GameSetting.rewardGemLike;
                                            
                showPopup();
                DataSyncUtils.SetInt("LikeFB", 1);

                RewardPopUp.callBackReward = () =>
                {
                    ChangeLogHelper.AddChangeLog(EVENT_NAME.SOCIAL_NETWORK_REWARD, RewardPopUp.numberReward, "Like_Facebook", "");
                    MyFirebaseTracking.WhiskChange(EVENT_NAME.SOCIAL_NETWORK_REWARD, "Like_Facebook", amount: RewardPopUp.numberReward);
                };
                            
            }
           
            DisableButton(coinFBLikeButton);
            DisableButton(gemFBLikeButton);
        }
    }

    /// <summary>
    /// Stores the start time and the time the next ad is allowed, _timeWatchAds minutes from now,
    /// as OLE Automation dates. For example, 300 means five hours later.
    /// </summary>
    public void saveTimeAds()
    {
        timeToWatchNextAd = DateTime.Now.AddMinutes(_timeWatchAds);
        PlayerPrefs.SetInt("show ads", 1);
        SetDouble("startTimeVideoAds", System.DateTime.Now.ToOADate());
        SetDouble("reactivateVideoAdsTime", timeToWatchNextAd.ToOADate());

    }
    /// <summary>
    /// Uses estimated time, so the shrink still plays when timeScale is 0. The panel is destroyed
    /// once it reaches zero scale.
    /// </summary>
    public void ClosedPopup()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack)
            .setOnComplete(() =>
            {
                Destroy(gameObject);
            });
        SoundManager.instance.SoundButtonClosed();
    }
    public void HidePopUp()
    {
        PopUpMS.SetActive(false);
        ConTentMessage.gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
    }


    /// <summary>
    /// Skips spawning while a popup named Reward(Clone) sits under Canvas. Instantiate appends
    /// "(Clone)", so this check matches only if the RewardGem prefab is named Reward. Setting
    /// transform.parent keeps world values, so local position and scale are reset afterwards.
    /// </summary>
    public void showPopup()
    {
        if (!GameObject.Find("Canvas/Reward(Clone)"))
        {
            GameObject RewardGem1 = Instantiate(ShopManager.intance.RewardGem);
            RewardGem1.transform.parent = GameObject.Find("Canvas").transform;
            RewardGem1.transform.localPosition = Vector3.zero;
            RewardGem1.transform.localScale = Vector3.one;
            RewardGem1.SetActive(true);

        }
    }
    /// <summary>
    /// Same steps as showPopup with the login prefab but with no duplicate check, so each call adds
    /// another popup.
    /// </summary>
    public void showPopupLogin()
    {
        GameObject RewardGemLogin = Instantiate(ShopManager.intance.RewardLogin);
        RewardGemLogin.transform.parent = GameObject.Find("Canvas").transform;
        RewardGemLogin.transform.localPosition = Vector3.zero;
        RewardGemLogin.transform.localScale = Vector3.one;
        RewardGemLogin.SetActive(true);
    }
    /// <summary>
    /// Freezes game time while the game is hidden and restores normal speed when it is shown again.
    /// </summary>
    private void onHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// A null or empty string reads as 0. Any other text goes to Double.Parse, which throws if it
    /// cannot parse it.
    /// </summary>
    public static double StringToDouble(string target)
    {
        if (string.IsNullOrEmpty(target)) { return 0; }
        return Double.Parse(target);
    }
    /// <summary>
    /// The "R" format gives a string that parses back to the same double, so stored dates keep full
    /// precision.
    /// </summary>
    static string DoubleToString(double target) { return target.ToString("R"); }
    public static double GetDouble(string key)
    {
        return GetDouble(key, 0);
    }
    public static double GetDouble(string key, double defaultValue)
    {
        var t_defaultValue = DoubleToString(defaultValue);
        return StringToDouble(PlayerPrefs.GetString(key, t_defaultValue));
    }
    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, DoubleToString(value));
    }
    public static void DeleTeFileSave(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void NoAdsShow()
    {
        GameSetting.NoAdsShow();

    }

}
