/*
 * Runs the main menu: on start it registers notifications, flags returning players, loads counters
 * from PlayerPrefs strings with defaults, checks restaurant upgrades and decides whether to show
 * the test button. Remote settings come from plist text cached in PlayerPrefs under
 * KEY_CONTENT_PLIST, which CheckTester, checkNewVersion and the deep-link callbacks each parse
 * again. checkNewVersion combines it with a stored version string to choose between an update
 * popup and a custom popup. Facebook init completion fetches deferred app links, whose promo key
 * grants gems or coins. The remaining public methods serve test buttons for levels, currency and
 * cloud saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
    /// <summary>
    /// Static reference to the most recently enabled instance, set in OnEnable.
    /// </summary>
    public static MenuController intance;
    public Button playButton;

    public Text nameBtnUnlockAll;

    public Text nameBtnDeleteTutorialMap;

    string path = "https://files.example/NewLevel_icon.png";

    public AudioSource audio;
    public GameObject newVersionPopUp;

    public GameObject testButton;
    public Text version;

    private int isFirstTimeUser = 1;
    public bool isShowAdsLoading = false;

    public static Sprite spriteToUse;

    public GameObject iCloudEventListener;

    void OnEnable() {
        intance = this;
    }

    void Start() {
        GameSetting.showSpinedaily = true;
        GameSetting.RegisterForNotification();
        LogicShowSP();
        if (AdsController.instance.GetDebugInfo || !Debug.isDebugBuild) {
        }
        pasreData();
        CheckLevelUpgradeAll();
        CheckTester();
    }

    public void ShowRate() {
        PaperPlaneTools.RateBox.Instance.Show();
    }

    /// <summary>
    /// DailyUpgrade becomes true only when restaurants 1 through 8 all report full upgrade, and
    /// false whenever restaurant 1 does not.
    /// </summary>
    public static void CheckLevelUpgradeAll() {
        if (GameSetting.isFullUpgradeInRestaurant(1)) {
            if (GameSetting.isFullUpgradeInRestaurant(2) &&
                GameSetting.isFullUpgradeInRestaurant(3) &&
                GameSetting.isFullUpgradeInRestaurant(4) &&
                GameSetting.isFullUpgradeInRestaurant(5) &&
                GameSetting.isFullUpgradeInRestaurant(6) &&
                GameSetting.isFullUpgradeInRestaurant(7) &&
                GameSetting.isFullUpgradeInRestaurant(8)) {
                GameSetting.DailyUpgrade = true;
            }
        }
        else {
            GameSetting.DailyUpgrade = false;
        }
    }

    public void pasreData() {
        // Each counter is stored as a string; TryParse leaves 0 on failure, so the fallback below
        // replaces it. An "AdsShowEvery" of "8" gives 8, while a missing or non-numeric value
        // gives 5.
        var isSuccess = int.TryParse(PlayerPrefs.GetString("rateCounter1"), out RateCounter1);
        var isSuccess1 = int.TryParse(PlayerPrefs.GetString("rateCounter2"), out RateCounter2);
        var isSuccess2 = int.TryParse(PlayerPrefs.GetString("AdsShowEvery"), out AdsCounter);
        var isSuccess3 = int.TryParse(PlayerPrefs.GetString("SPShowEvery"), out SPCounter);
        var isSuccess4 = int.TryParse(PlayerPrefs.GetString("ClickComingSoons"), out ComingSoon_Click);

        if (!isSuccess) {
            RateCounter1 = 7;
        }

        if (!isSuccess1) {
            RateCounter2 = 12;
        }

        if (!isSuccess3) {
            SPCounter = 4;
        }

        if (!isSuccess2) {
            AdsCounter = 5;
        }

        if (!isSuccess4) {
            ComingSoon_Click = 3;
        }
    }

    /// <summary>
    /// Downloads an image, copies it into a new texture of the downloaded size and wraps it in a
    /// sprite with a centered pivot at 100 pixels per unit, stored in the shared spriteToUse.
    /// </summary>
    private IEnumerator isDownloading(string url) {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);

        www.LoadImageIntoTexture(texture);

        Rect rec = new Rect(0, 0, texture.width, texture.height);

        spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
        www.Dispose();
        www = null;
    }

    void Awake() {
        // Requests an interstitial load in Awake, before Start runs on objects loaded with the
        // scene.
        ShowInterstitialScript.instance.loadInterstitial();
    }


    /// <summary>
    /// Returns true when newVersion is higher than oldVersion, comparing dot-separated parts as
    /// integers from the left. "1.2.3" against "1.3.0" is true at the second part; "1.2" against
    /// "1.2.1" is true because the longer new version wins once the shared parts match; "1.2.1"
    /// against "1.2" is false. Equal versions give false, and int.Parse throws on a non-numeric
    /// part.
    /// </summary>
    private bool compareString(string oldVersion, string newVersion) {
        bool isOldVersionNew = false;

        string[] oldSplit = oldVersion.Split('.');
        string[] newSplit = newVersion.Split('.');
        if (oldSplit.Length == newSplit.Length) {
            for (int i = 0; i < newSplit.Length; i++) {
                if (int.Parse(oldSplit[i]) > int.Parse(newSplit[i])) {
                    isOldVersionNew = false;
                    break;
                }
                else if (int.Parse(oldSplit[i]) < int.Parse(newSplit[i])) {
                    isOldVersionNew = true;
                    break;
                }
            }
        }
        else if (oldSplit.Length < newSplit.Length) {
            for (int i = 0; i < newSplit.Length; i++) {
                if (i < oldSplit.Length) {
                    if (int.Parse(oldSplit[i]) > int.Parse(newSplit[i])) {
                        isOldVersionNew = false;
                        break;
                    }
                    else if (int.Parse(oldSplit[i]) < int.Parse(newSplit[i])) {
                        isOldVersionNew = true;
                        break;
                    }
                }
                else if (!isOldVersionNew) {
                    isOldVersionNew = true;
                }
            }
        }
        else {
            for (int i = 0; i < newSplit.Length; i++) {
                if (int.Parse(newSplit[i]) > int.Parse(oldSplit[i])) {
                    isOldVersionNew = true;
                    break;
                }
                else if (int.Parse(newSplit[i]) < int.Parse(oldSplit[i])) {
                    isOldVersionNew = false;
                    break;
                }
            }
        }

        return isOldVersionNew;
    }

    public void CheckTester() {
        // The button is hidden first so that only a matching device id or a debug build shows it.
        testButton.SetActive(false);
        Dictionary<string, object> data = new Dictionary<string, object>();
        try {
            // If the plist is missing or unreadable, the empty dictionary stays and every key
            // check below fails.
            data = (Dictionary<string, object>) PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
        }
        catch (Exception e) {
        }

        string testmode_build = PlayerPrefs.GetString("TestModeBuild");
        string testmode_version = PlayerPrefs.GetString("TestModeVersion");
        if (data.ContainsKey("DeviceIdTester")) {
            string currentDeviceId = SystemInfo.deviceUniqueIdentifier;
            string listIds = data["DeviceIdTester"].ToString();
            // Ids are separated by semicolons and must match the device id exactly.
            string[] idArray = listIds.Split(';');
            foreach (string deviceId in idArray) {
                if (deviceId == currentDeviceId) {
                    GameSetting.isTester = true;
                    testButton.SetActive(true);
                    break;
                }
            }
        }

        if (Debug.isDebugBuild) {
            testButton.SetActive(true);
        }

        if (data.ContainsKey("isUsingReachability")) {
            var isReady = data["isUsingReachability"].ToString();
            // Only the exact value "YES" enables the plugin flag; an absent key leaves the flag as
            // it was.
            if (isReady == "YES") {
                GameSetting.isInternetPlugin = true;
            }
            else {
                GameSetting.isInternetPlugin = false;
            }
        }
    }

    public void checkNewVersion() {
        Dictionary<string, object> data = (Dictionary<string, object>) PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
        string testmode_build = PlayerPrefs.GetString("TestModeBuild");
        string testmode_version = PlayerPrefs.GetString("TestModeVersion");
        if (data.ContainsKey("DeviceIdTester")) {
            string currentDeviceId = SystemInfo.deviceUniqueIdentifier;
            string listIds = data["DeviceIdTester"].ToString();
            string[] idArray = listIds.Split(';');
            foreach (string deviceId in idArray) {
                if (deviceId == currentDeviceId) {
                    GameSetting.isTester = true;
                    break;
                }
            }
        }
        // The test popup appears for a listed tester whose stored test version equals the app
        // version and whose stored build is "5", or in any debug build.
        if ((testmode_version == Application.version && testmode_build == "5" && GameSetting.isTester) || Debug.isDebugBuild) {
            newVersionPopUp.SetActive(true);

            isTestButton = true;
        }

        // The argument order makes this true when the stored "Version" is higher than the running
        // app version.
        if (compareString(Application.version, PlayerPrefs.GetString("Version"))) {
            GameConstan.isWhatNewShow = true;
            // Any value other than "YES" gives the optional update popup instead of the forced
            // one.
            if (data["ForceUpdate"].ToString() != "YES") {
                GameSetting.showHasNewVersionAskToUpdatePopup();
            }
            else {
                GameSetting.showHasNewVersionForceUpdatePopup();
            }
        }
        else {
            GameConstan.isWhatNewShow = false;
            if (PlayerPrefs.GetString("CanshowCustomPopup") == "YES") {
                var day1 = DateTime.Now.Day;
                // Only the day of the month is stored in ShowCustomPopUp; a different day clears
                // the ShowCustomPopUpInday marker, and the custom popup is shown whenever that
                // marker is absent.
                if (day1 != PlayerPrefs.GetInt("ShowCustomPopUp")) {
                    PlayerPrefs.DeleteKey("ShowCustomPopUpInday");
                }
                if (!PlayerPrefs.HasKey("ShowCustomPopUpInday")) {
                    GameSetting.customPopup(PlayerPrefs.GetString("custom_popup_name"),
                        PlayerPrefs.GetString("custom_popup_text"),
                        PlayerPrefs.GetString("custom_popup_url"));
                    PlayerPrefs.SetInt("ShowCustomPopUp",day1);
                }
                else {
                    showAdsOnMenu();
                }
            }
            else {
                showAdsOnMenu();
            }
        }

        if (data.ContainsKey("isUsingReachability")) {
            var isReady = data["isUsingReachability"].ToString();
            if (isReady == "YES") {
                GameSetting.isInternetPlugin = true;
            }
            else {
                GameSetting.isInternetPlugin = false;
            }
        }

        // Unity's object truth test skips the label when it is unassigned or destroyed.
        if (version) {
            version.text = "Version " + Application.version;
        }

        if (data.ContainsKey("isUseBalancing")) {
            string isUseBalancing = data["isUseBalancing"].ToString();
            if (isUseBalancing == "YES") {
                IndexFood.isCall = true;
            }
            else {
                IndexFood.isCall = false;
            }
        }
    }

    private void showAdsOnMenu() {
    }

    public void ClickUnlock() {
        // The field starts true, so the first click sets unlock_aLl_level to false with the label
        // "Close All Level", and the next click restores true.
        statusBtnUnlockAllLevel = !statusBtnUnlockAllLevel;
        if (statusBtnUnlockAllLevel) {
            nameBtnUnlockAll.text = "Unlock All Level";
            GameSetting.unlock_aLl_level = true;
        }
        else {
            nameBtnUnlockAll.text = "Close All Level";
            GameSetting.unlock_aLl_level = false;
        }
    }

    private bool statusBtnUnlockAllLevel = true;

    public void ClickResetLv() {
        // Resets LevelUp1 through LevelUp250, then refreshes the level view so it shows the zeros.
        for (int i = 1; i < 251; i++) {
            DataSyncUtils.SetInt("LevelUp" + i, 0);
        }
        LoadData.instance.LoadShowLevel();
    }

    public void ClickDeleteTutorialMap() {
        // Turning the option on also unlocks levels up to 250; turning it off leaves unlocked
        // levels as they are.
        if (!GameSetting.deleteTutorialMap) {
            GameSetting.deleteTutorialMap = true;
            nameBtnDeleteTutorialMap.text = "not tutorialMap";

            GameConstan.SetlevelUnlock(250);
            LoadData.instance.LoadShowLevel();
        }
        else {
            GameSetting.deleteTutorialMap = false;
            nameBtnDeleteTutorialMap.text = "have tutorialMap";
        }
    }

    private IEnumerator playMusic() {
        // Waits briefly before playback; the volume comes from the saved music setting and
        // defaults to 1.
        yield return new WaitForSeconds(0.1f);
        audio.Play();
        audio.volume = PlayerPrefs.GetFloat(GameConstan.valeMusic, 1f);
    }

    public void SPPopupShow() {
        var starterPack = GameObject.Instantiate(Resources.Load("Prefab/StarterPack")) as GameObject;
        // The prefab is parented under the object named "Canvas"; assigning a parent keeps the
        // world transform, so local position and scale are reset afterwards.
        starterPack.transform.parent = GameObject.Find("Canvas").transform;
        starterPack.transform.localPosition = Vector3.zero;
        starterPack.transform.localScale = Vector3.one;
    }

    public void cancelButton() {
        SoundManager.instance.SoundButtonClick();
        if (newVersionPopUp) {
            newVersionPopUp.SetActive(false);
        }
    }

    public void openNewVersionFromAppStore() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cookit");
    }

    private void LogicShowSP() {
        // The first launch only writes the marker; every later launch enables ads or the starter
        // pack on the map.
        if (!PlayerPrefs.HasKey("NumberOpenGame")) {
            PlayerPrefs.SetInt("NumberOpenGame", 1);
        }
        else {
            GameSetting._isShowAdsOrSpOnMap = true;
        }
    }

    void OnInitComplete() {
        string FbLoggedIn =
            string.Format("OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
                Facebook.Unity.FB.IsLoggedIn,
                Facebook.Unity.FB.IsInitialized);
        // Marks the app active, then requests deferred app-link data, which arrives in CallBack.
        FB.ActivateApp();
        FB.Mobile.ShareDialogMode = ShareDialogMode.AUTOMATIC;
        GameSetting.LogEvent(AppEventName.ActivatedApp, 1.0f);
        FB.Mobile.FetchDeferredAppLinkData(CallBack);
        GameSetting.LogEvent("Finish_loading_level", 1.0f);
        return;
    }

    void OnHideUnity(bool isGameShown) {
        Debug.Log("Success Response: OnHideUnity Called " + isGameShown);
    }

    void DeepLinkCallback(IAppLinkResult result) {
        if (result.Error == null && result.Url != null) {
            Dictionary<string, object> data = (Dictionary<string, object>) PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
            //get keyReward
            IDictionary<string, object> dict = result.ResultDictionary;
            string deepLinkValue = dict["url"].ToString();
            // The reward key is the 12 characters that start 13 characters after the last
            // "promo_code". If that text starts at index 40, the key covers indexes 53 to 64; when
            // "promo_code" is absent the start becomes 12.
            var index = deepLinkValue.LastIndexOf("promo_code") + 13;
            var rewardKey = deepLinkValue.Substring(index, 12);
            var msgDialog = string.Empty;
            // The two checks are independent, so a key containing both words grants both; each
            // amount is the plist value under the full key, parsed as an int.
            if (rewardKey.Contains("gems")) {
                if (Utilities.TryGetValue(data, rewardKey, out gemsReward)) {
                    msgDialog = "You have received " + data[rewardKey] + " gems.";
                    GameConstan.AddGem(int.Parse(data[rewardKey].ToString()), true);
                }
            }
            if (rewardKey.Contains("coin")) {
                if (Utilities.TryGetValue(data, rewardKey, out gemsReward)) {
                    msgDialog = "You have received " + data[rewardKey] + " coins.";

                    GameConstan.AddCoin(int.Parse(data[rewardKey].ToString()), true);
                }
            }
        }
    }

    private int coinsReward;
    private int gemsReward;

    /// <summary>
    /// Handles rewards the same way as DeepLinkCallback, but it requires TargetUrl rather than Url
    /// and logs the key.
    /// </summary>
    void CallBack(IAppLinkResult result) {
        if (result.Error == null && result.TargetUrl != null) {
            Dictionary<string, object> data = (Dictionary<string, object>) PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
            //get keyReward
            IDictionary<string, object> dict = result.ResultDictionary;
            string deepLinkValue = dict["url"].ToString();
            var index = deepLinkValue.LastIndexOf("promo_code") + 13;
            var rewardKey = deepLinkValue.Substring(index, 12);
            var msgDialog = string.Empty;
            Debug.Log(rewardKey);
            if (rewardKey.Contains("gems")) {
                if (Utilities.TryGetValue(data, rewardKey, out gemsReward)) {
                    msgDialog = "You have received " + data[rewardKey] + " gems.";
                    GameConstan.AddGem(int.Parse(data[rewardKey].ToString()), true);
                }
            }
            if (rewardKey.Contains("coin")) {
                if (Utilities.TryGetValue(data, rewardKey, out gemsReward)) {
                    msgDialog = "You have received " + data[rewardKey] + " coins.";

                    GameConstan.AddCoin(int.Parse(data[rewardKey].ToString()), true);
                }
            }
        }
    }

    /// <summary>
    /// Set when checkNewVersion opens the test popup.
    /// </summary>
    bool isTestButton;

    public void Init() {
        GPGS_CloudSave.Instance.Init();
    }

    public void ShowUI() {
        GPGS_CloudSave.Instance.showUI();
    }

    public Text log;

    public void Save() {
        // Save and Load show whatever status string the cloud-save call returns in the log label.
        log.text = GPGS_CloudSave.Instance.SaveToCloud();
    }

    public void Load() {
        log.text = GPGS_CloudSave.Instance.LoadFromCloud();
    }

    void OnApplicationQuit() {
    }

    public void Add1Ticket() {
        SupportEndless.AddTicketEndless(1);
    }

    public void Add10Card() {
        GameConstan.AddStar(10);
    }

    /// <summary>
    /// Filled by pasreData with the parsed values or their defaults.
    /// </summary>
    public static int RateCounter1;
    public static int RateCounter2;
    public static int SPCounter;

    public static int AdsCounter;
    public static int ComingSoon_Click;
}
