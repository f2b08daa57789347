using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServerAPI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game-server session: logs in by device at start (or by Facebook/Google on request), keeps
/// the sync config, pushes the synced PlayerPrefs and the change log, and acts on the server's
/// answers (pull, force push, choose local or server profile, relogin). The server address is
/// the GAME_SERVER_URL setting, by default the server on this machine.
/// </summary>
public class APIServerHandler : SingletonPersistent<APIServerHandler>
{
    public const string SERVER_URL_SETTING = "GAME_SERVER_URL";
    public const string DEFAULT_SERVER_URL = "http://127.0.0.1:8080";
    public const string STATUS_SUCCESS = "success";

    /// <summary>
    /// Raised after a cloud login with its result (null when it failed) and true.
    /// </summary>
    public static event Action<APILoginCloudResult, bool> onLoginEvent;

    /// <summary>
    /// Set when a first cloud login earned the gift and no popup has shown it yet.
    /// </summary>
    public Action rewardLoginCallBack;

    public UIChooseProfileData uiChooseProfileData;
    public UIAccountNotice uiAccountNotice;

    private ModelConfigSync modelConfigSync = new ModelConfigSync();
    private bool loggedIn;
    private bool pushing;
    private bool pushPending;
    private int pendingForce;
    private bool createdNewDevice;
    private bool settled;
    private int sentChanges;

    public static string API_SERVER_URL
    {
        get
        {
            string url = Environment.GetEnvironmentVariable(SERVER_URL_SETTING);
            return string.IsNullOrEmpty(url) ? DEFAULT_SERVER_URL : url.TrimEnd('/');
        }
    }

    public static string API_GET_CONFIG_URL
    {
        get { return API_SERVER_URL; }
    }

    /// <summary>
    /// The sync config last received from the server.
    /// </summary>
    public static string SERVER_FILE_CONFIG_PATH
    {
        get { return Path.Combine(Application.persistentDataPath, "server_data_config_sync.txt"); }
    }

    /// <summary>
    /// The popups come from Resources when the handler is made without them; the server is reached
    /// only once the terms are accepted.
    /// </summary>
    private IEnumerator Start()
    {
        if (uiChooseProfileData == null)
        {
            uiChooseProfileData = Resources.Load<GameObject>("UI/ChooseProfile").GetComponent<UIChooseProfileData>();
        }
        if (uiAccountNotice == null)
        {
            uiAccountNotice = Resources.Load<GameObject>("UI/AccountNotice").GetComponent<UIAccountNotice>();
        }
        SceneManager.sceneLoaded += OnSceneLoaded;
        modelConfigSync = new ModelConfigSync(APIServerUtils.LoadLocalDataSyncConfig());
        ChangeLogHelper.LoadChangeLogItem();
        yield return new WaitUntil(() => PlayerPrefs.GetInt("TermsAndPolicyAccepted", 0) == 1);
        CheckConfigVersion();
        DoLoginByDevice();
    }

    /// <summary>
    /// Fetches the sync config when the server's md5 differs from the one in use, and keeps it.
    /// </summary>
    private void CheckConfigVersion()
    {
        new APIConfigVersion((RequestResult result) =>
        {
            ModelConfigVersion version = result.data as ModelConfigVersion;
            if (result.state != REQUEST_STATE.SUCESSED || version == null || string.IsNullOrEmpty(version.config_data_sync_type)
                || version.config_data_sync_type == APIServerUtils.GetMD5Hash(modelConfigSync.configString ?? string.Empty))
            {
                return;
            }
            new APIConfigDataSync((RequestResult configResult) =>
            {
                ModelConfigSync config = configResult.data as ModelConfigSync;
                if (configResult.state == REQUEST_STATE.SUCESSED && config != null && config.configString != null)
                {
                    modelConfigSync = config;
                    File.WriteAllText(SERVER_FILE_CONFIG_PATH, config.configString);
                }
            }).Send();
        }).Send();
    }

    public void DoLoginByDevice()
    {
        new APILoginByDevice((RequestResult result) => OnLoginResult(result, 0)).Send();
    }

    public void LoginByFacebook()
    {
        SocialManager social = SingletonPersistent<SocialManager>.Instance;
        if (social.facebookInstance == null)
        {
            RaiseLoginEvent(null);
            return;
        }
        social.facebookInstance.OnSignIn((ILoginResult result) =>
        {
            if (!FB.IsLoggedIn)
            {
                RaiseLoginEvent(null);
                return;
            }
            new APILoginByFacebook((RequestResult loginResult) => OnLoginResult(loginResult, (int)LOGIN_TYPE.FACEBOOK)).Send();
        });
    }

    public void LoginGoogleAccount()
    {
        SocialManager social = SingletonPersistent<SocialManager>.Instance;
        if (social.googleInstance == null)
        {
            RaiseLoginEvent(null);
            return;
        }
        social.googleInstance.OnSignIn((bool success) =>
        {
            if (!success)
            {
                RaiseLoginEvent(null);
                return;
            }
            DataLoginUtils.SyncFullName = DataLoginUtils.SyncGoogleName;
            new APILoginByGoogle((RequestResult loginResult) => OnLoginResult(loginResult, (int)LOGIN_TYPE.GOOGLE)).Send();
        });
    }

    private void RaiseLoginEvent(APILoginCloudResult result)
    {
        if (onLoginEvent != null)
        {
            onLoginEvent(result, true);
        }
    }

    /// <summary>
    /// loginType 0 is the device login; 1 and 2 the cloud logins, which also raise onLoginEvent.
    /// </summary>
    private void OnLoginResult(RequestResult result, int loginType)
    {
        APILoginResult login = result.data as APILoginResult;
        if (result.state != REQUEST_STATE.SUCESSED || login == null || login.status != STATUS_SUCCESS)
        {
            Debug.LogError("Login failed : " + (login != null ? login.msg : result.data));
            if (loginType > 0)
            {
                RaiseLoginEvent(null);
            }
            LeaveDataSync();
            return;
        }
        if (login.NeedCreateNewDevice == 1 && !createdNewDevice)
        {
            createdNewDevice = true;
            DataLoginUtils.CreateNewDeviceID();
            DoLoginByDevice();
            return;
        }
        APILoginCloudResult cloud = login as APILoginCloudResult;
        if (cloud != null && cloud.ReloginAsNew == 1)
        {
            DataLoginUtils.SyncLastTime = string.Empty;
        }
        DataLoginUtils.SyncUserId = login.UserId;
        if (!string.IsNullOrEmpty(login.FullName))
        {
            DataLoginUtils.SyncFullName = login.FullName;
        }
        if (loginType > 0 || DataLoginUtils.SyncLoginType < 0)
        {
            DataLoginUtils.SyncLoginType = loginType;
        }
        loggedIn = true;
        if (login.ShowChoicePopup == 1)
        {
            ShowChooseProfile(login.AllDatas);
        }
        else if (login.NeedPull == 1)
        {
            ApplyServerData(login.AllDatas);
            PushData(0);
        }
        else if (login.NeedForcePush == 1)
        {
            PushData(1);
        }
        else
        {
            PushData(DataLoginUtils.ForceUpdateField);
        }
        if (login.IsCheckClientCloud == 1 && GPGS_CloudSave.Instance.Authenticated)
        {
            GPGS_CloudSave.Instance.LoadFromCloud();
        }
        if (cloud != null)
        {
            if (cloud.IsFirstLoginCloud == 1)
            {
                rewardLoginCallBack = ShowLoginReward;
            }
            RaiseLoginEvent(cloud);
        }
        if (loggedIn)
        {
            LeaveDataSync();
        }
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// A login settled before the data-sync scene loaded (the handler made earlier) leaves it at once.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (settled && this != null)
        {
            LeaveDataSync();
        }
    }

    /// <summary>
    /// The data-sync scene ends when the login is settled (a profile chosen if asked): on to the map.
    /// </summary>
    private void LeaveDataSync()
    {
        settled = true;
        if (SceneManager.GetActiveScene().buildIndex == GameConstan.id_scene_data_sync)
        {
            SceneManager.LoadScene(GameConstan.id_scene_map);
        }
    }

    /// <summary>
    /// The first cloud login's gift: 1000 coins and 3 ice boosts, credited by the gift box.
    /// </summary>
    private void ShowLoginReward()
    {
        ModelReward model = new ModelReward();
        model.coin = 1000;
        model.boostIce = 3;
        Transform parent = UIMapHandle.Instance != null ? UIMapHandle.Instance.canvasParent.transform : transform;
        ResetLoginRewardCallBack();
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(parent, model, 6, ResetLoginRewardCallBack, null, false);
        MyFirebaseTracking.CoinChange(EVENT_COIN.LOGIN_REWARD, null, null, model.coin);
    }

    public void LoginRewardCallBack()
    {
        if (rewardLoginCallBack != null)
        {
            rewardLoginCallBack();
        }
    }

    public void ResetLoginRewardCallBack()
    {
        rewardLoginCallBack = null;
    }

    /// <summary>
    /// Signs out of Facebook/Google and goes on as a new device user keeping the local progress.
    /// </summary>
    public void DoLogOutAction()
    {
        if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.FACEBOOK && FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        SocialManager social = FindObjectOfType<SocialManager>();
        if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.GOOGLE && social != null && social.googleInstance != null)
        {
            social.googleInstance.OnSignOut(null);
        }
        DataLoginUtils.FacebookId = string.Empty;
        DataLoginUtils.FacebookAccessToken = string.Empty;
        DataLoginUtils.GoogleId = string.Empty;
        DataLoginUtils.GoogleAuthCode = string.Empty;
        DataLoginUtils.SyncFullName = string.Empty;
        DataLoginUtils.SyncLoginType = -1;
        DataLoginUtils.SyncUserId = 0;
        DataLoginUtils.SyncLastTime = string.Empty;
        loggedIn = false;
        GameSetting.AvataMe = null;
        if (AvatarFB.instance != null)
        {
            AvatarFB.instance.avatar.sprite = AvatarFB.instance.avaNone;
        }
        if (UIMapHandle.Instance != null)
        {
            UIMapHandle.Instance.UpdateBtnLogin();
        }
        DoLoginByDevice();
    }

    /// <summary>
    /// Called for each queued change: pushes the synced data and the change log once logged in.
    /// </summary>
    public void DoSyncChangeLogItem()
    {
        PushData(DataLoginUtils.ForceUpdateField);
    }

    /// <summary>
    /// One push at a time; a push asked for meanwhile goes after it (forced if any asked so).
    /// </summary>
    private void PushData(int force)
    {
        if (!loggedIn)
        {
            return;
        }
        if (pushing)
        {
            pushPending = true;
            pendingForce = Mathf.Max(pendingForce, force);
            return;
        }
        pushing = true;
        var dataSync = new JObject();
        string changeLog = ChangeLogHelper.GetChangeLogItemJson();
        JArray changes = string.IsNullOrEmpty(changeLog) ? new JArray() : JArray.Parse(changeLog);
        sentChanges = changes.Count;
        dataSync["data"] = GetSyncSnapshot(changes);
        dataSync["change_log"] = changes;
        new APIPushData((RequestResult result) => OnPushResult(result), dataSync.ToString(Formatting.None), force).Send();
    }

    private void OnPushResult(RequestResult result)
    {
        pushing = false;
        APIPushDataResult push = result.data as APIPushDataResult;
        if (result.state != REQUEST_STATE.SUCESSED || push == null || push.status != STATUS_SUCCESS)
        {
            Debug.LogError("Push failed : " + (push != null ? push.msg : result.data));
            pushPending = false;
            return;
        }
        if (push.NeedRelogin == 1)
        {
            pushPending = false;
            ShowAccountNotice();
            return;
        }
        if (push.ShowChoicePopup == 1)
        {
            pushPending = false;
            ShowChooseProfile(push.AllDatas);
            return;
        }
        DataLoginUtils.SyncLastTime = push.LastTimeSync;
        DataLoginUtils.ForceUpdateField = 0;
        ChangeLogHelper.ClearSent(sentChanges);
        if (pushPending)
        {
            pushPending = false;
            int force = pendingForce;
            pendingForce = 0;
            PushData(force);
        }
    }

    /// <summary>
    /// The synced keys that this device holds, by their config code; a key deleted since the last
    /// sync (named in the change log) is sent as null, so that the server deletes it too.
    /// </summary>
    private JObject GetSyncSnapshot(JArray changeLog)
    {
        var data = new JObject();
        foreach (ModelItemConfig item in modelConfigSync.listModelItemConfigByKey.Values)
        {
            if (item.is_not_sync == 1)
            {
                continue;
            }
            if (!PlayerPrefs.HasKey(item.key))
            {
                if (changeLog.Any(change => (string)change["desc"] == item.key))
                {
                    data[item.code] = JValue.CreateNull();
                }
                continue;
            }
            if (item.value_type == 0)
            {
                data[item.code] = PlayerPrefs.GetInt(item.key);
            }
            else if (item.value_type == 1)
            {
                data[item.code] = PlayerPrefs.GetFloat(item.key);
            }
            else
            {
                data[item.code] = PlayerPrefs.GetString(item.key);
            }
        }
        return data;
    }

    /// <summary>
    /// The server's all_data: {"data": {code: value}, "last_time_sync": "..."}.
    /// </summary>
    private static JObject ParseAllData(string allData)
    {
        try
        {
            JObject all = string.IsNullOrEmpty(allData) ? null : JObject.Parse(allData);
            if (all != null && all["data"] is JObject)
            {
                return all;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("all_data : " + e.Message);
        }
        return new JObject { { "data", new JObject() }, { "last_time_sync", string.Empty } };
    }

    /// <summary>
    /// Writes the server's copy into PlayerPrefs (keys not synced stay as they are).
    /// </summary>
    private void ApplyServerData(string allData)
    {
        JObject all = ParseAllData(allData);
        foreach (KeyValuePair<string, JToken> pair in (JObject)all["data"])
        {
            ModelItemConfig item;
            if (!modelConfigSync.listModelItemConfigByCode.TryGetValue(pair.Key, out item) || item.is_not_sync == 1)
            {
                continue;
            }
            JValue value = pair.Value as JValue;
            if (value != null && value.Value != null)
            {
                APIServerUtils.SetKeyByDataType(item.key, value.Value);
            }
        }
        DataLoginUtils.SyncLastTime = (string)all["last_time_sync"] ?? string.Empty;
        PlayerPrefs.Save();
        // The upgrade levels and cook times that SetData copied at launch are loaded again.
        SetData.InitValue();
    }

    private int ServerValue(JObject data, string key)
    {
        ModelItemConfig item;
        JToken value;
        if (modelConfigSync.listModelItemConfigByKey.TryGetValue(key, out item) && data.TryGetValue(item.code, out value))
        {
            return (int)value;
        }
        return 0;
    }

    /// <summary>
    /// Lets the player keep this device's progress (pushed over the server's) or take the
    /// server's; the popup stays through scene loads (under the handler) until the player chooses.
    /// </summary>
    private void ShowChooseProfile(string allData)
    {
        loggedIn = false;
        JObject all = ParseAllData(allData);
        JObject data = (JObject)all["data"];
        string serverTime = (string)all["last_time_sync"] ?? string.Empty;
        BasicData local = new BasicData();
        local.Level = PlayerPrefs.GetInt("Levels");
        local.Whisks = GameConstan.GetGem();
        local.Coins = GameConstan.GetCoin();
        local.LastTimeSync = DataLoginUtils.SyncLastTime;
        local.deviceName = SystemInfo.deviceName;
        BasicData server = new BasicData();
        server.Level = ServerValue(data, "Levels");
        server.Whisks = ServerValue(data, "PlayerGems1");
        server.Coins = ServerValue(data, "PlayerCoins");
        server.LastTimeSync = serverTime;
        server.deviceName = "Server";
        Action chooseLocal = () =>
        {
            loggedIn = true;
            DataLoginUtils.SyncLastTime = serverTime;
            DataLoginUtils.ForceUpdateField = 1;
            ChangeLogHelper.AddChangeLogSyncDataSet(local, server, ChangeLogHelper.LOCAL_DATA, false);
            PushData(1);
            LeaveDataSync();
        };
        Action chooseServer = () =>
        {
            loggedIn = true;
            ApplyServerData(allData);
            ChangeLogHelper.AddChangeLogSyncDataSet(local, server, ChangeLogHelper.SERVER_DATA, true);
            PushData(0);
            ReloadMap();
            LeaveDataSync();
        };
        UIChooseProfileData popup = UIChooseProfileData.Instance != null ? UIChooseProfileData.Instance : Instantiate(uiChooseProfileData, transform);
        popup.chooseLocalCallBack = chooseLocal;
        popup.chooseServerCallBack = chooseServer;
        popup.gameObject.SetActive(true);
        popup.SetData(local, server);
    }

    /// <summary>
    /// Choosing another profile (cloud save) against this device's: the chosen one is kept and
    /// pushed to the server.
    /// </summary>
    public void DoChooseCloudSyncDataAction(PlayerGameData cloudData)
    {
        BasicData local = new BasicData();
        local.Level = PlayerPrefs.GetInt("Levels");
        local.Whisks = GameConstan.GetGem();
        local.Coins = GameConstan.GetCoin();
        local.LastTimeSync = DataLoginUtils.SyncLastTime;
        local.deviceName = SystemInfo.deviceName;
        BasicData cloud = new BasicData();
        cloud.Level = cloudData.completedLevels;
        cloud.Whisks = cloudData.totalPlayerGems;
        cloud.Coins = cloudData.totalPlayerCoins;
        cloud.LastTimeSync = cloudData.savedDate;
        cloud.deviceName = "Cloud";
        Action chooseLocal = () =>
        {
            DataSyncUtils.SetInt(DataLoginUtils.IS_MERGED_DATA_CLOUD, 1);
            ChangeLogHelper.AddChangeLogSyncDataSet(local, cloud, ChangeLogHelper.LOCAL_DATA, false);
        };
        Action chooseCloud = () =>
        {
            PlayerGameData.SetGameData(cloudData);
            DataSyncUtils.SetInt(DataLoginUtils.IS_MERGED_DATA_CLOUD, 1);
            ChangeLogHelper.AddChangeLogSyncDataSet(local, cloud, ChangeLogHelper.CLOUD_SYNC_DATA, true);
            PushData(1);
            ReloadMap();
        };
        UIChooseProfileData popup = UIChooseProfileData.Instance != null ? UIChooseProfileData.Instance : Instantiate(uiChooseProfileData, transform);
        popup.chooseLocalCallBack = chooseLocal;
        popup.chooseServerCallBack = chooseCloud;
        popup.gameObject.SetActive(true);
        popup.SetData(local, cloud);
    }

    /// <summary>
    /// The account is used elsewhere: the player logs in again (and takes the server's answer) or logs out.
    /// </summary>
    private void ShowAccountNotice()
    {
        loggedIn = false;
        Action relogin = () =>
        {
            if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.FACEBOOK)
            {
                LoginByFacebook();
            }
            else if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.GOOGLE)
            {
                LoginGoogleAccount();
            }
            else
            {
                DoLoginByDevice();
            }
        };
        UIAccountNotice notice = Instantiate(uiAccountNotice, transform);
        notice.chooseOkAction = relogin;
        notice.chooseLogOutAction = DoLogOutAction;
        notice.gameObject.SetActive(true);
        notice.OnSetEvent();
    }

    /// <summary>
    /// The map reads its values when it loads, so it is loaded again after the data changed.
    /// </summary>
    private static void ReloadMap()
    {
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            SceneManager.LoadScene(2);
        }
    }
}
