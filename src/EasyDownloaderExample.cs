using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Downloads at launch the game database (when the remote config names a newer version), the
/// promo database and the config plist, and stores their paths (and the plist text) under the
/// PlayerPrefs keys the game reads. A failed or broken download is dropped and the game keeps
/// the database it ships. The files host comes from the GAME_FILES_URL setting (default the game
/// server's address); only the path of each link is kept. The plist's settings that the game reads
/// are stored and the version check runs. Then, once the terms are accepted, the download scene
/// moves on to the data sync.
/// </summary>
public class EasyDownloaderExample : MonoBehaviour
{
    public const string FILES_URL_SETTING = "GAME_FILES_URL";
    private const string LOCAL_DB_VERSION = "LOCAL_DB_VERSION";

    /// <summary>
    /// The plist's settings that MenuController, the map and the what's-new popup read.
    /// </summary>
    private static readonly string[] plistKeys = { "Version", "WhatNewText", "rateCounter1", "rateCounter2", "AdsShowEvery", "SPShowEvery", "ClickComingSoons",
        "TestModeBuild", "TestModeVersion", "CanshowCustomPopup", "custom_popup_name", "custom_popup_text", "custom_popup_url" };

    private static EasyDownloaderExample _instance;

    /// <summary>
    /// The database version named by the remote config; 0 means the shipped one.
    /// </summary>
    public static int remoteDBVersion;

    public bool isDownloading;

    public static EasyDownloaderExample instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("EasyDownloader").AddComponent<EasyDownloaderExample>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void StartDownload()
    {
        if (isDownloading)
        {
            return;
        }
        StartCoroutine(IEDownloadAll());
    }

    private static string FilesUrl(string link)
    {
        string host = Environment.GetEnvironmentVariable(FILES_URL_SETTING);
        if (string.IsNullOrEmpty(host))
        {
            host = APIServerHandler.API_SERVER_URL;
        }
        return host.TrimEnd('/') + new Uri(link).AbsolutePath;
    }

    private IEnumerator IEDownloadAll()
    {
        isDownloading = true;
        string folder = Path.Combine(Application.persistentDataPath, "Download");
        Directory.CreateDirectory(folder);
        if (remoteDBVersion > PlayerPrefs.GetInt(LOCAL_DB_VERSION, 0) || (PlayerPrefs.HasKey(GameConstan.PATH_DATABASE) && !File.Exists(PlayerPrefs.GetString(GameConstan.PATH_DATABASE))))
        {
            string dbPath = Path.Combine(folder, remoteDBVersion + "_" + GameConstan.dataName);
            yield return StartCoroutine(IEDownload(GameConstan.LINK_DB, dbPath, IsSqlite, () =>
            {
                PlayerPrefs.SetString(GameConstan.PATH_DATABASE, dbPath);
                PlayerPrefs.SetInt(LOCAL_DB_VERSION, remoteDBVersion);
            }));
        }
        else
        {
            Debug.Log("EasyDownloader : database version " + remoteDBVersion + " is not newer than the one in use; keeping it");
        }
        string promotePath = Path.Combine(folder, GameConstan.dataPromoteName);
        yield return StartCoroutine(IEDownload(GameConstan.LINK_DBPROMOTE, promotePath, IsSqlite, () =>
        {
            PlayerPrefs.SetString(GameConstan.PATH_DATABASE_PROMOTE, promotePath);
        }));
        string plistPath = Path.Combine(folder, GameConstan.dataPlistName);
        yield return StartCoroutine(IEDownload(GameConstan.LINK_PLIST, plistPath, IsPlist, () =>
        {
            PlayerPrefs.SetString(GameConstan.PATH_PLIST, plistPath);
            PlayerPrefs.SetString(GameConstan.KEY_CONTENT_PLIST, File.ReadAllText(plistPath));
            foreach (string key in plistKeys)
            {
                GameSetting.getValueFromKeyInPlist(key);
            }
            if (MenuController.intance != null)
            {
                MenuController.intance.checkNewVersion();
            }
        }));
        PlayerPrefs.Save();
        isDownloading = false;
        // The download scene's job is done: on to the data sync once the terms are accepted.
        yield return new WaitUntil(() => PlayerPrefs.GetInt("TermsAndPolicyAccepted", 0) == 1);
        if (SceneManager.GetActiveScene().buildIndex == GameConstan.id_scene_download_data)
        {
            SceneManager.LoadScene(GameConstan.id_scene_data_sync);
        }
    }

    /// <summary>
    /// Fetches one file; only a complete file that passes the check is written and stored.
    /// </summary>
    private IEnumerator IEDownload(string link, string path, Func<byte[], bool> check, Action onSaved)
    {
        string url = FilesUrl(link);
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error) || www.bytes == null || !check(www.bytes))
        {
            Debug.Log("EasyDownloader : " + url + " not downloaded (" + (www.error ?? "unexpected content") + "); keeping the current file");
            yield break;
        }
        File.WriteAllBytes(path, www.bytes);
        onSaved();
        Debug.Log("EasyDownloader : " + url + " saved to " + path);
    }

    private static bool IsSqlite(byte[] bytes)
    {
        return bytes.Length >= 16 && Encoding.ASCII.GetString(bytes, 0, 15) == "SQLite format 3";
    }

    private static bool IsPlist(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes).Contains("<plist");
    }
}
