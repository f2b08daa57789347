using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Restaurant content bundles. Burger, sushi and pizza ship with the game (StreamingAssets); the
/// other six are downloaded in order (cake shop, Mexican, donut, subway, seafood, cream) into
/// persistentDataPath, "keyDownloadAsset" counting those done. Reading a bundle fills its
/// GameSetting.bundle* field, then the tap that asked for it goes on.
/// </summary>
public class DownloadAsset : MonoBehaviour
{
    /// <summary>
    /// Host of the bundle files: the setting GAME_FILES_URL, else the game server.
    /// </summary>
    public const string FILES_URL_SETTING = "GAME_FILES_URL";

    public static DownloadAsset instance;

    public static Type_Click typeClick = Type_Click.NoneClick;

    public static int indexResEndless;

    public static bool isDownloading;

    /// <summary>
    /// The download check has run in this session (MapController runs it once).
    /// </summary>
    public static bool isInMap;

    // Set once a downloaded bundle has been read: a bundle still null after that is a broken
    // download, which the callers fetch again.
    public static bool isReadCakeShop;
    public static bool isReadMexican;
    public static bool isReadDonut;
    public static bool isReadSubway;
    public static bool isReadSeafood;
    public static bool isReadCream;

    /// <summary>
    /// The bundle being downloaded, 1 (cake shop) to 6 (cream); 0 when none.
    /// </summary>
    public int indexDownload;

    // Download order: the n-th entry is download number n + 1.
    private static readonly string[] downloadNames = { GameConstan.nameAssetCakeShop, GameConstan.nameAssetMexican, GameConstan.nameAssetDonut,
        GameConstan.nameAssetSubway, GameConstan.nameAssetSeafood, GameConstan.nameAssetCream };

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Starts downloading the next bundle not yet downloaded, if any; each finished download
    /// starts the next one.
    /// </summary>
    public void CheckDownloadAsset()
    {
        int done = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        if (isDownloading || done >= downloadNames.Length)
        {
            return;
        }
        StartCoroutine(Download(done + 1));
    }

    private IEnumerator Download(int number)
    {
        isDownloading = true;
        indexDownload = number;
        string name = downloadNames[number - 1];
        WWW www = new WWW(GetFilesUrl() + "/" + name);
        while (!www.isDone)
        {
            SetProgress((int)(www.progress * 100f));
            yield return null;
        }
        isDownloading = false;
        indexDownload = 0;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Download " + name + ": " + www.error);
            yield break;
        }
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), www.bytes);
        Debug.Log("Download " + name + ": saved to " + Path.Combine(Application.persistentDataPath, name));
        SetProgress(100);
        PlayerPrefs.SetInt("keyDownloadAsset", number);
        PlayerPrefs.Save();
        if (GridMapControl.instance && GridMapControl.instance.processABundle)
        {
            GridMapControl.instance.processABundle.SetActive(false);
        }
        CheckDownloadAsset();
    }

    private void SetProgress(int percent)
    {
        if (GridMapControl.instance)
        {
            GridMapControl.instance.processDownloadAsset = percent;
        }
        if (MapController.instance)
        {
            MapController.instance.processDownloadAsset = percent;
        }
    }

    private static string GetFilesUrl()
    {
        string url = Environment.GetEnvironmentVariable(FILES_URL_SETTING);
        return string.IsNullOrEmpty(url) ? APIServerHandler.API_SERVER_URL : url.TrimEnd('/');
    }

    /// <summary>
    /// Unloads every restaurant bundle read, so only one is held at a time.
    /// </summary>
    public void UnloadAllBundle()
    {
        Unload(ref GameSetting.bundleBurger);
        Unload(ref GameSetting.bundleCakeShop);
        Unload(ref GameSetting.bundleMexican);
        Unload(ref GameSetting.bundleDonut);
        Unload(ref GameSetting.bundleSubway);
        Unload(ref GameSetting.bundleSushi);
        Unload(ref GameSetting.bundlePizza);
        Unload(ref GameSetting.bundleSeafood);
        Unload(ref GameSetting.bundleCream);
    }

    private static void Unload(ref AssetBundle bundle)
    {
        if (bundle != null)
        {
            bundle.Unload(false);
            bundle = null;
        }
    }

    public void ReadBundeBurger()
    {
        StartCoroutine(Read(Path.Combine(Application.streamingAssetsPath, GameConstan.nameAssetBurger), b => GameSetting.bundleBurger = b, 1));
    }

    public void ReadBundeSushi()
    {
        StartCoroutine(Read(Path.Combine(Application.streamingAssetsPath, GameConstan.nameAssetSushi), b => GameSetting.bundleSushi = b, 131));
    }

    public void ReadBundePizza()
    {
        StartCoroutine(Read(Path.Combine(Application.streamingAssetsPath, GameConstan.nameAssetPizza), b => GameSetting.bundlePizza = b, 161));
    }

    public void ReadBundeCakeShop()
    {
        isReadCakeShop = true;
        StartCoroutine(Read(Downloaded(GameConstan.nameAssetCakeShop), b => GameSetting.bundleCakeShop = b, 16));
    }

    public void ReadBundeMexican()
    {
        isReadMexican = true;
        StartCoroutine(Read(Downloaded(GameConstan.nameAssetMexican), b => GameSetting.bundleMexican = b, 41));
    }

    public void ReadBundeDonut()
    {
        isReadDonut = true;
        StartCoroutine(Read(Downloaded(GameConstan.nameAssetDonut), b => GameSetting.bundleDonut = b, 71));
    }

    public void ReadBundeSubway()
    {
        isReadSubway = true;
        StartCoroutine(Read(Downloaded(GameConstan.nameAssetSubway), b => GameSetting.bundleSubway = b, 101));
    }

    public void ReadBundeSeafood()
    {
        isReadSeafood = true;
        StartCoroutine(Read(Downloaded(GameConstan.nameAssetSeafood), b => GameSetting.bundleSeafood = b, 191));
    }

    public void ReadBundeCream()
    {
        isReadCream = true;
        StartCoroutine(Read(Downloaded(GameConstan.nameAssetCream), b => GameSetting.bundleCream = b, 221));
    }

    private static string Downloaded(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    /// <summary>
    /// Reads the bundle file, stores it, hides the loading text and goes on with the tap that
    /// asked for it (firstLevel: the restaurant's first level).
    /// </summary>
    private IEnumerator Read(string path, Action<AssetBundle> store, int firstLevel)
    {
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(path);
        yield return request;
        store(request.assetBundle);
        if (LoadingAssetBundle.intance)
        {
            LoadingAssetBundle.intance.gameObject.SetActive(false);
        }
        if (request.assetBundle == null)
        {
            yield break;
        }
        if (typeClick == Type_Click.ClickLevel && GridMapControl.instance)
        {
            int index = GameSetting.Num_Levels - GridMapControl.levelStart;
            DragSelectLevel[] levels = GridMapControl.instance.dragLevel;
            if (index >= 0 && index < levels.Length)
            {
                levels[index].ClickButton();
            }
        }
        else if (typeClick == Type_Click.ClickDecorate && MapController.instance)
        {
            OpenDecorate(firstLevel);
        }
        typeClick = Type_Click.NoneClick;
    }

    private static void OpenDecorate(int firstLevel)
    {
        MapController map = MapController.instance;
        switch (firstLevel)
        {
            case 1: map.LoadDecorateBurger(); break;
            case 16: map.LoadDecorateCake(); break;
            case 41: map.LoadDecorateMexican(); break;
            case 71: map.LoadDecorateDonut(); break;
            case 101: map.LoadDecorateSubway(); break;
            case 131: map.LoadDecorateSushi(); break;
            case 161: map.LoadDecoratePizza(); break;
            case 191: map.LoadDecorateSeafood(); break;
            case 221: map.LoadDecorateCream(); break;
        }
    }
}
