/*
 * Runs the decorate-mode HUD of a restaurant scene. OnEnable resets the shared percent counters in
 * GameSetting. Start then sets up the bars and finds the loaded restaurant by checking
 * food-manager singletons in a fixed order, with ListKeyDecorate as the fallback. It reads that
 * restaurant's gift-box reward from a SQLite table and shows progress as decorate level over
 * maximum level. The top-bar box takes clicks only when the bar is full; claiming it stores a
 * per-restaurant flag, shows the reward through UIManager and sends tracking events. Start has to
 * set idRestaurant before LoadGiftBox runs, because the query filters on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Enums;
using System;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.SceneManagement;
using GameSupport;
using System.IO;
using UnityEngine.Networking;
using System.Linq;

public class UIDecorateControl : MonoBehaviour
{

    /// <summary>
    /// SQLite handles opened and closed inside LoadGiftBox; if ConnectDB throws, _conn can stay
    /// null or unopened.
    /// </summary>
    public SqliteConnection _conn = null;
    public SqliteCommand _cmd = null;
    public SqliteDataReader _reader = null;
    /// <summary>
    /// Database file location, resolved per platform by ConnectDB.
    /// </summary>
    string path = string.Empty;
    /// <summary>
    /// Static handle to the most recently enabled instance, set in OnEnable.
    /// </summary>
    public static UIDecorateControl instace;
    public GameObject topBar;
    public GameObject btnPause;
    public GameObject boostItem;
    public GameObject btnMap;
    public GameObject btnUpgrade;
    public GameObject objProcess;
    public Image imgProcess;
    /// <summary>
    /// Decorate level divided by max level, e.g. level 9 of 15 gives 0.6, shown as 60% and used as
    /// the bar's fill.
    /// </summary>
    float percentDecorate;
    public Image imgBox;
    /// <summary>
    /// Reward amounts filled from columns 1 to 9 of the GiftBoxDecorate row; they stay 0 if no row
    /// matches.
    /// </summary>
    int NumCoin;
    int NumGem;
    int NumLollipop;
    int NumIce;
    int NumServer;
    int NumX2;
    int NumPan;
    int NumTime;
    int NumHeart;
    [SerializeField] GameObject boxTopBar;
    [SerializeField] Text txtPercent;
    /// <summary>
    /// Defaults to 1 until Start resolves the restaurant; it is the IdRestaurant value passed to
    /// the gift-box query.
    /// </summary>
    int idRestaurant = 1;
    public GameObject BarCoinGem;
    public Text txtPercentCoin;
    public Text txtPercentGem;
    public GameObject menu;
    public OpenDecorateDone _effect_decorate;
    public Image _leftCounter;
    public Image _rightCounter;
    public Image _table;
    public Image _flower;
    public Image _machine;
    GameObject box;
    private void OnEnable()
    {
        // Runs on every enable, so the coin and whisk percent totals and add counters restart at
        // zero each time this HUD appears.
        instace = this;
        GameSetting.isLockAddPercent = false;
        GameSetting.PercentTotalCoin = 0;
        GameSetting.PercentTotalWisk = 0;
        GameSetting.WiskEarnDecorate = 0;
        GameSetting.countAddPercent = 0;
        // On non-iPad screens where either dimension exceeds 1900 pixels, the boost panel's
        // offsets are moved to fixed values.
        if (!GameSetting.ScreenIpad())
        {
            if (Screen.width > 1900 || Screen.height > 1900)
            {
                boostItem.GetComponent<RectTransform>().offsetMax = new Vector2(-40f, 105f);
                boostItem.GetComponent<RectTransform>().offsetMin = new Vector2(-40f, 105f);
            }
        }
    }

    void Start()
    {
        // Decorate mode swaps the play HUD (top bar, pause, boosts) for the progress bar, map and
        // upgrade buttons; outside it only BarCoinGem is hidden.
        if (GameSetting.isDecorate)
        {
            // The daily recommendation key is set only once the decorate tutorial key exists.
            if (PlayerPrefs.HasKey("TutorialDecorate"))
            {
                RecomentDecorate.SetKeyNewDay();
            }
            if (GameSetting.ScreenIpad())
            {
                BarCoinGem.transform.localPosition = new Vector3(0, 100f, 1);
                btnMap.transform.localPosition = new Vector3(500f, 105, 1);
                btnUpgrade.transform.localPosition = new Vector3(-500f, 105, 1);
            }
            else
            {
                BarCoinGem.transform.localPosition = new Vector3(0, 0, 1);
            }
            BarCoinGem.SetActive(true);
            topBar.SetActive(false);
            btnPause.SetActive(false);
            boostItem.SetActive(false);
            objProcess.SetActive(true);
            btnMap.SetActive(true);
            btnUpgrade.SetActive(true);
            // Each restaurant has its own claim key; PlayerPrefs.GetInt returns 0 for a missing
            // key, so the box shows until the key is set to 1 in ClickBoxTopBar.
            if (FoodManage.instance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_BURGER") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManager8.intance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_CAKE") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManage4.instance)
            {
                // The sushi restaurant also hides the menu here.
                menu.SetActive(false);
                if (PlayerPrefs.GetInt("KEY_CLAIM_SUSHI") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManage1.instance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_MEXICAN") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManage2.instance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_DONUT") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManager7.intance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_SUBWAY") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManager6.instance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_PIZZA") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManager5.instance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_SEAFOOD") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else if (FoodManager9.instance)
            {
                if (PlayerPrefs.GetInt("KEY_CLAIM_CREAM") != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
            else
            {
                // No known food manager is present, so the claim key comes from ListKeyDecorate.
                if (PlayerPrefs.GetInt(ListKeyDecorate.instance.KEY_CLAIM) != 0)
                {
                    boxTopBar.SetActive(false);
                }
                else
                {
                    boxTopBar.SetActive(true);
                }
            }
        }
        else
        {
            BarCoinGem.SetActive(false);
        }
        // Clicks are turned off first, and UpdateStatusProcess turns them back on only when the
        // bar is full.
        boxTopBar.GetComponent<Image>().raycastTarget = false;
        UpdateStatusProcess();
        // Maps the active manager to the IdRestaurant value used by the GiftBoxDecorate query:
        // burger 1, cake 2, sushi 3, mexican 4, donut 5, subway 6, pizza 7, seafood 8, cream 9,
        // otherwise ListKeyDecorate's id.
        if (FoodManage.instance)
        {
            idRestaurant = 1;
        }
        else if (FoodManager8.intance)
        {
            idRestaurant = 2;
        }
        else if (FoodManage4.instance)
        {
            idRestaurant = 3;
        }
        else if (FoodManage1.instance)
        {
            idRestaurant = 4;
        }
        else if (FoodManage2.instance)
        {
            idRestaurant = 5;
        }
        else if (FoodManager7.intance)
        {
            idRestaurant = 6;
        }
        else if (FoodManager6.instance)
        {
            idRestaurant = 7;
        }
        else if (FoodManager5.instance)
        {
            idRestaurant = 8;
        }
        else if (FoodManager9.instance)
        {
            idRestaurant = 9;
        }
        else
        {
            idRestaurant = ListKeyDecorate.instance.idRestaurant;
        }
        // Must run after idRestaurant is set above, or the query reads the default restaurant 1.
        LoadGiftBox();
        UpdatePercent();
        // The menu is checked for null because it is an optional reference here.
        if (GameSetting.isEndlessLv || GameSetting.isDecorate)
        {
            if (menu)
            {
                menu.SetActive(false);
            }
        }
    }
    public void UpdatePercent()
    {
        // Shows the shared totals as a signed percent, e.g. PercentTotalCoin 0 right after
        // OnEnable shows "+0%".
        txtPercentCoin.text = "+" + GameSetting.PercentTotalCoin.ToString() + "%";
        txtPercentGem.text = "+" + GameSetting.PercentTotalWisk.ToString() + "%";
    }
    public void ClickBackMap()
    {
        // Navigation is ignored while the decorate tutorial runs.
        if (TutorialDecorate.isTutorial)
            return;
        SoundManager.instance.SoundButtonClick();
        // Asks GameSupportUI to load scene index 2.
        loadingDay(transform.root, 0, 2);
    }
    public void ClickBtnUpgrade()
    {
        if (TutorialDecorate.isTutorial)
            return;
        SoundManager.instance.SoundButtonClick();
        LevelScreen.SetData();
        // Each restaurant has its own upgrade scene index; if none of the nine managers exists,
        // the click does nothing after the sound and LevelScreen.SetData.
        if (FoodManage.instance)
        {
            loadingDay(transform.root, 0, 4);
        }
        else if (FoodManager8.intance)
        {
            loadingDay(transform.root, 0, 6);
        }
        else if (FoodManage4.instance)
        {
            loadingDay(transform.root, 0, 14);
        }
        else if (FoodManage1.instance)
        {
            loadingDay(transform.root, 0, 8);
        }
        else if (FoodManage2.instance)
        {
            loadingDay(transform.root, 0, 10);
        }
        else if (FoodManager7.intance)
        {
            loadingDay(transform.root, 0, 12);
        }
        else if (FoodManager6.instance)
        {
            loadingDay(transform.root, 0, 16);
        }
        else if (FoodManager5.instance)
        {
            loadingDay(transform.root, 0, 18);
        }
        else if (FoodManager9.instance)
        {
            loadingDay(transform.root, 0, 20);
        }
    }
    /// <summary>
    /// Only nextScene reaches GameSupportUI.OnLoadNextScene.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }
  
    public void ClickBoxTopBar()
    {
        // Claims only at a full bar, e.g. level 14 of 15 gives about 0.933 and returns here.
        if (imgProcess.fillAmount < 1f)
            return;
        // The back key stays locked until the gift box callback calls CloseReward.
        DataManager.OnLockBackKey();
        boxTopBar.SetActive(false);
        // The claim flag is stored before the reward is built, so Start hides the box for this
        // restaurant from then on.
        if (FoodManage.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_BURGER", 1);
        }
        else if (FoodManage1.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_MEXICAN", 1);
        }
        else if (FoodManage2.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_DONUT", 1);
        }
        else if (FoodManage4.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_SUSHI", 1);
        }
        else if (FoodManager5.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_SEAFOOD", 1);
        }
        else if (FoodManager6.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_PIZZA", 1);
        }
        else if (FoodManager7.intance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_SUBWAY", 1);
        }
        else if (FoodManager8.intance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_CAKE", 1);
        }
        else if (FoodManager9.instance)
        {
            DataSyncUtils.SetInt("KEY_CLAIM_CREAM", 1);
        }
        else
        {
            DataSyncUtils.SetInt(ListKeyDecorate.instance.KEY_CLAIM, 1);
        }

        
        ModelReward modelReward = new ModelReward();
        modelReward.coin = NumCoin;
        modelReward.whisk = NumGem;
        modelReward.boostIce = NumIce;
        modelReward.boostCake = NumLollipop;
        modelReward.boostServe = NumServer;
        modelReward.boostPan = NumPan;
        modelReward.boostX2 = NumX2;
        modelReward.boostTime = NumTime;
        // The heart reward is stored in hours and converted to seconds, e.g. 2 becomes 7200.
        modelReward.infiniteHeart = NumHeart * 3600;

        // The gift box is placed at a fixed offset under this transform, and its close callback
        // unlocks the back key.
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, modelReward, 7, () =>
        {
            CloseReward();

        }, null, false, new Vector3(0f, -319f, 0f));

        // Whisk and coin events are sent only for positive amounts, while the boost events below
        // are sent even when an amount is zero.
        if (modelReward.whisk > 0)
        {
            ChangeLogHelper.AddChangeLog(EVENT_NAME.DECORATE_BUYING_REWARD, modelReward.whisk);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.DECORATE_BUYING_REWARD, null, null, modelReward.whisk);
        }
        if (modelReward.coin > 0)
        {
            MyFirebaseTracking.CoinChange(EVENT_COIN.DECORATE_GIFT_BOX, null, null, modelReward.coin);
        }
        boxTopBar.SetActive(false);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.LOLLIPOP, modelReward.boostCake);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.GROSERY, modelReward.boostServe);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.HAPPY_HOUR, modelReward.boostIce);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.TEFLON, modelReward.boostPan);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.MONEY_MAKER, modelReward.boostX2);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.FLASH_FRY, modelReward.boostTime);

        MyFirebaseTracking.BoostEarn(BOOST_CHANCE_LOCATION.Decorate);
    }
    public void CloseReward()
    {
        DataManager.OnUnlockBackKey();
    }
    /// <summary>
    /// Coroutine that parents a loading prefab to the object named Canvas, waits `time` seconds,
    /// then starts the async scene load and gives the AsyncOperation to LoadingAnimation.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(time);

        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;

        // While the asynchronous operation to move to the new scene is not
        // complete, continue waiting until it is done.
        while (!async.isDone)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Most restaurants have 15 decorate levels and the donut restaurant has 12. The level is cast
    /// to float so the division keeps its fraction, e.g. level 7 of 12 gives 0.583, shown as 58%
    /// because the percent is truncated to int.
    /// </summary>
    public void UpdateStatusProcess()
    {
        if (FoodManage.instance)
        {
            percentDecorate = (float)DecorateBurgerData.GetLevelDecorate() / 15f;
        }
        else if (FoodManager8.intance)
        {
            percentDecorate = (float)DecorateCakeData.GetLevelDecorate() / 15f;
        }
        else if (FoodManage4.instance)
        {
            percentDecorate = (float)DecorateSushiData.GetLevelDecorate() / 15f;
        }
        else if (FoodManage1.instance)
        {
            percentDecorate = (float)DecorateMexicanData.GetLevelDecorate() / 15f;
        }
        else if (FoodManage2.instance)
        {
            percentDecorate = (float)DecorateDonutData.GetLevelDecorate() / 12f;
        }
        else if (FoodManager7.intance)
        {
            percentDecorate = (float)DecorateSubwayData.GetLevelDecorate() / 15f;
        }
        else if (FoodManager6.instance)
        {
            percentDecorate = (float)DecoratePizzaData.GetLevelDecorate() / 15f;
        }
        else if (FoodManager5.instance)
        {
            percentDecorate = (float)DecorateSeafoodData.GetLevelDecorate() / 15f;
        }
        else if (FoodManager9.instance)
        {
            percentDecorate = (float)DecorateCreamData.GetLevelDecorate() / 15f;
        }
        else
        {
            // Restaurants without a food manager take their level and maximum from
            // ListKeyDecorate.
            percentDecorate = (float)ListKeyDecorate.instance.GetLevelDecorate() / ListKeyDecorate.instance.MAX_LEVEL_DECORATE;
        }
        txtPercent.text = ((int)(percentDecorate * 100f)) + "%";

        imgProcess.fillAmount = percentDecorate;

        // The box becomes clickable only when the fill reaches 1, which matches the guard in
        // ClickBoxTopBar.
        if (imgProcess.fillAmount < 1f)
        {
            boxTopBar.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            boxTopBar.GetComponent<Image>().raycastTarget = true;
        }
    }
    /// <summary>
    /// Counts restaurants at their maximum level, using the same thresholds as UpdateStatusProcess,
    /// so the result is between 0 and 9. It reads the stored data directly and does not depend on
    /// which scene is loaded, and restaurants served by ListKeyDecorate are not counted.
    /// </summary>
    public static int OnGetTotalDecorateDone()
    {
        int count = 0;
        if (DecorateBurgerData.GetLevelDecorate() >= 15) count += 1;
        if (DecorateCakeData.GetLevelDecorate() >= 15) count += 1;
        if (DecorateSushiData.GetLevelDecorate() >= 15) count += 1;
        if (DecorateMexicanData.GetLevelDecorate() >= 15) count += 1;
        if (DecorateDonutData.GetLevelDecorate() >= 12) count += 1;
        if (DecorateSubwayData.GetLevelDecorate() >= 15) count += 1;
        if (DecoratePizzaData.GetLevelDecorate() >= 15) count += 1;
        if (DecorateSeafoodData.GetLevelDecorate() >= 15) count += 1;
        if (DecorateCreamData.GetLevelDecorate() >= 15) count += 1;
        return count;
    }
    /// <summary>
    /// Uses dataPath off Android and persistentDataPath on Android. If the file is missing there,
    /// it is copied out of the APK assets through a jar URL, with a blocking wait until the
    /// download finishes. A path saved under PATH_DATABASE1_1_7 takes priority when that file
    /// exists, and any exception is only logged.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            if (!File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                File.WriteAllBytes(path, load.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
   
    /// <summary>
    /// If several rows match, the last one read wins; if none match, the Num fields keep their
    /// current values.
    /// </summary>
    void LoadGiftBox()
    {
        ConnectDB();
        string sqlString = "select * from GiftBoxDecorate where IdRestaurant=@idRestaurant";
        _cmd = new SqliteCommand(sqlString, _conn);
        _cmd.Parameters.AddWithValue("@idRestaurant", idRestaurant);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            NumCoin = _reader.GetInt32(1);
            NumGem = _reader.GetInt32(2);
            NumIce = _reader.GetInt32(3);
            NumLollipop = _reader.GetInt32(4);
            NumServer = _reader.GetInt32(5);
            NumPan = _reader.GetInt32(6);
            NumX2 = _reader.GetInt32(7);
            NumTime = _reader.GetInt32(8);
            NumHeart = _reader.GetInt32(9);
        }
        // Reader and connection are closed here, so each later query has to call ConnectDB again.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// The type is assigned before the effect object is activated, so it is already set when the
    /// object becomes active.
    /// </summary>
    public void RunEffectDecorateDone(Decorate_Type _type)
    {
        _effect_decorate._type_decorate = _type;
        _effect_decorate.gameObject.SetActive(true);
    }

}
