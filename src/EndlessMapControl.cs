/*
 * Drives the endless-mode map. On Start it shows and wires a button for each of the nine
 * restaurants that SupportEndless reports open. A click first makes sure that restaurant's asset
 * bundle is loaded, then fills and opens the goal popup, whose play button calls SetEventEndless.
 * SetEventEndless either unlocks the restaurant for gems or coins, or, once it is unlocked, spends
 * one ticket, sets isEndlessLv and the GameSetting values, and loads that restaurant's scene.
 * AutoShowEndlessPopup, ClickEndlessTutorial and ClickEndlessLevel open the same popup directly,
 * without the bundle check.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EndlessMapControl : MonoBehaviour
{
    public static EndlessMapControl instance;
    public Button[] listBtnEndless;
    public PopupGoalEndless popupGoalEndless;
    public GameObject popupRewardEndless;
    /// <summary>
    /// Restaurant count walked by GetLevelOpenEndless. listBtnEndless must hold at least this many
    /// buttons.
    /// </summary>
    private int numRestaurant = 9;
    public UIEffectHandle boxEffect;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GetLevelOpenEndless();
    }

    void OnEnable()
    {
        // Cleared on every return to the map, so isEndlessLv is only true between spending a
        // ticket and the endless scene's Start.
        GameSetting.isEndlessLv = false;
        // In any state other than Normal, the popup for the last clicked restaurant reopens after
        // a 1.3 second delay.
        if (SupportEndless.StateEndless != State_Endless.Normal)
        {
            DOVirtual.DelayedCall(1.3f, () => { AutoShowEndlessPopup(SupportEndless.Id_Restaurant_Click); });
        }
    }

    private void GetLevelOpenEndless()
    {
        for (var i = 0; i < numRestaurant; i++)
        {
            if (SupportEndless.GetLevelRestaurant(i))
            {
                listBtnEndless[i].gameObject.SetActive(true);
                // j copies i so each lambda captures its own index. A lambda capturing the
                // for-loop variable i would see its final value.
                var j = i;
                // Clearing listeners first keeps repeated calls from stacking duplicate handlers.
                listBtnEndless[j].onClick.RemoveAllListeners();
                listBtnEndless[j].onClick.AddListener(() =>
                {
                    // While a bundle is missing, the click only starts loading it and opens
                    // nothing.
                    if (!CheckDownloadDone(j))
                    {
                        return;
                    }

                    popupGoalEndless.indexRestaurant = j;
                    SupportEndless.indexRestaurant = j;
                    popupGoalEndless.SetTextInfor();
                    if (SoundManager.instance)
                    {
                        SoundManager.instance.SoundButtonClick();
                    }

                    popupGoalEndless.gameObject.SetActive(true);
                    // The play button is rewired each time so it acts only on the restaurant just
                    // opened.
                    popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
                    popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(j); });
                });
            }
        }
    }

    public void SetEventEndless(int indexRestaurant)
    {
        // A locked restaurant costs gems when PriceUnlock is above 0, otherwise PriceCoinUnlock
        // coins. Too few gems opens the purchase confirm; too few coins opens the coin popup. For
        // example, with PriceUnlock 0, PriceCoinUnlock 500 and 300 coins, only the coin popup
        // appears. Unlocking does not start a game; a later press takes the play branch once
        // popupGoalEndless.isUnlock is true.
        if (!popupGoalEndless.isUnlock)
        {
            if (SupportEndless.PriceUnlock > 0)
            {
                if (GameConstan.GetGem() >= SupportEndless.PriceUnlock)
                {
                    GameConstan.AddGem(-SupportEndless.PriceUnlock, true);
                    popupGoalEndless.PlayEffectUnlock();
                    popupGoalEndless.UpdateStatusUnlock();
                }
                else
                {
                    GameSetting.ShowConfirmIAP(true);
                }
            }
            else
            {
                if (GameConstan.GetCoin() >= SupportEndless.PriceCoinUnlock)
                {
                    GameConstan.AddCoin(-SupportEndless.PriceCoinUnlock, true);
                    popupGoalEndless.PlayEffectUnlock();
                    popupGoalEndless.UpdateStatusUnlock();
                    MyFirebaseTracking.CoinChange(EVENT_COIN.UNLOCK_ENDLESS, null, null, -SupportEndless.PriceCoinUnlock);
                }
                else
                {
                    popupGoalEndless.ShowPopupCoin();
                }
            }
        }
        else
        {
            // Playing costs one ticket. With zero or fewer tickets, only the need-ticket popup
            // opens.
            if (SupportEndless.GetTicketEndless() <= 0)
            {
                popupGoalEndless.ShowPopupNeedTicket();
            }
            else
            {
                SupportEndless.AddTicketEndless(-1);
                GameSetting.isEndlessLv = true;
                // Writes run-wide defaults first, including TIME_CUS 30 and a 3 to 4 spawn
                // interval. EndlessManager.LevelUp(0) replaces those with stage values once the
                // endless scene starts.
                SetInforGeneral();
                // Each case loads the restaurant's level data, its food count and three food ids,
                // then a scene index. Indexes 0 to 8 map to scenes 3, 5, 7 … 19. An index outside
                // 0 to 8 matches no case, so no restaurant data is set and no scene is loaded.
                switch (indexRestaurant)
                {
                    case 0:
                        LevelScreen.SetDataBurger();
                        SetInforGamePlay(7, 4, 0, 0);
                        loadingDay(transform.root, 0, 3);
                        break;
                    case 1:
                        LevelScreen.SetDataCakeShop();
                        SetInforGamePlay(16, 5, 1, 0);
                        loadingDay(transform.root, 0, 5);
                        break;
                    case 2:
                        LevelScreen.SetDataMexican();
                        SetInforGamePlay(19, 2, 4, 1);
                        loadingDay(transform.root, 0, 7);
                        break;
                    case 3:
                        LevelScreen.SetDataDonut();
                        SetInforGamePlay(19, 4, 4, 1);
                        loadingDay(transform.root, 0, 9);
                        break;
                    case 4:
                        LevelScreen.SetDataDeli();
                        SetInforGamePlay(21, 4, 1, 1);
                        loadingDay(transform.root, 0, 11);
                        break;
                    case 5:
                        LevelScreen.SetDataSushi();
                        SetInforGamePlay(12, 5, 2, 0);
                        loadingDay(transform.root, 0, 13);
                        break;
                    case 6:
                        LevelScreen.SetDataPizza();
                        SetInforGamePlay(15, 5, 1, 0);
                        loadingDay(transform.root, 0, 15);
                        break;
                    case 7:
                        LevelScreen.SetDataSeafood();
                        SetInforGamePlay(18, 2, 3, 1);
                        loadingDay(transform.root, 0, 17);
                        break;
                    case 8:
                        LevelScreen.SetDataIcecream();
                        SetInforGamePlay(16, 2, 3, 0);
                        loadingDay(transform.root, 0, 19);
                        break;
                }

                SoundManager.instance.SoundButtonClick();
                UnityAnalyticsManager.Buffet_ticket_used();
                MyFirebaseTracking.TicketChange(EVENT_TICKET.PLAY_ENDLESS, null, null, -1);
                // The tutorial flag is cleared by the first paid play.
                if (SupportEndless.isTutorial)
                {
                    SupportEndless.isTutorial = false;
                }
            }
        }
    }

    /// <summary>
    /// Only nextScene is passed on, to the shared scene loader.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }

    /// <summary>
    /// Sets the values every endless run shares, such as a customer count of one million and STAR1
    /// 50. It then calls UnCallDBExactly on the game data.
    /// </summary>
    private void SetInforGeneral()
    {
        GameSetting.isFinish = 1;
        GameSetting.TIME_LEVEL = 0;
        GameSetting.CUS_NUM = 1000000;
        GameSetting.STAR1 = 50;
        GameSetting.PercentTimeBar = 100;
        GameSetting.TIME_CUS = 30;
        GameSetting.ListTimeCusRandom = new float[2];
        GameSetting.ListTimeCusRandom[0] = 3;
        GameSetting.ListTimeCusRandom[1] = 4;
        GameSupport.GameData.UnCallDBExactly();
    }

    /// <summary>
    /// Copies the restaurant's food count and three food ids into GameSetting for the gameplay
    /// scene.
    /// </summary>
    private void SetInforGamePlay(int numfood, int foodId1, int foodId2, int foodId3)
    {
        GameSetting.NUM_FOOD = numfood;
        GameSetting.FoodID1 = foodId1;
        GameSetting.FoodID2 = foodId2;
        GameSetting.FoodID3 = foodId3;
    }

    /// <summary>
    /// Same popup setup as the button handler, but without the bundle check or click sound.
    /// </summary>
    private void AutoShowEndlessPopup(int indexRes)
    {
        popupGoalEndless.indexRestaurant = indexRes;
        SupportEndless.indexRestaurant = indexRes;
        popupGoalEndless.SetTextInfor();
        popupGoalEndless.gameObject.SetActive(true);
        popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
        popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(indexRes); });
    }

    /// <summary>
    /// The tutorial always opens restaurant 0, with its play button bound to index 0.
    /// </summary>
    public void ClickEndlessTutorial()
    {
        popupGoalEndless.indexRestaurant = 0;
        SupportEndless.indexRestaurant = 0;
        popupGoalEndless.SetTextInfor();
        popupGoalEndless.gameObject.SetActive(true);
        popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
        popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(0); });
    }

    /// <summary>
    /// Returns true only when the restaurant's bundle is already loaded, or when no check applies.
    /// Otherwise it starts loading or downloading and returns false, which makes the caller stop.
    /// The index and click type are stored in DownloadAsset first, so the loader knows which
    /// endless restaurant asked.
    /// </summary>
    public bool CheckDownloadDone(int indexRes)
    {
        DownloadAsset.indexResEndless = indexRes;
        DownloadAsset.typeClick = Type_Click.ClickEndless;
        // Burger (0), pizza (6) and sushi (5) are read with no download-count check. All bundles
        // are unloaded, the loading screen is shown, then the bundle is read.
        if (indexRes == 0 && GameSetting.bundleBurger == null)
        {
            DownloadAsset.instance.UnloadAllBundle();
            LoadingAssetBundle.intance.gameObject.SetActive(true);
            DownloadAsset.instance.ReadBundeBurger();
            return false;
        }

        if (indexRes == 6 && GameSetting.bundlePizza == null)
        {
            DownloadAsset.instance.UnloadAllBundle();
            LoadingAssetBundle.intance.gameObject.SetActive(true);
            DownloadAsset.instance.ReadBundePizza();
            return false;
        }

        if (indexRes == 5 && GameSetting.bundleSushi == null)
        {
            DownloadAsset.instance.UnloadAllBundle();
            LoadingAssetBundle.intance.gameObject.SetActive(true);
            DownloadAsset.instance.ReadBundeSushi();
            return false;
        }

        // The number of downloads done, read through PlayerPrefsX but written through PlayerPrefs.
        // Restaurants 1, 2, 3, 4, 7 and 8 need counts of at least 1 to 6 respectively. For
        // example, with a count of 3, index 2 (needs 2) reads its bundle, while index 4 (needs 4)
        // goes to the download path.
        var numDownLoad = PlayerPrefsX.GetInt("keyDownloadAsset", 0);
        if (indexRes == 1 && GameSetting.bundleCakeShop == null)
        {
            if (numDownLoad >= 1)
            {
                // If isReadCakeShop is already set while the bundle is still null, the cache is
                // cleared. The flag is reset and the count is set one below this restaurant's
                // threshold (0), so CheckDownloadAsset fetches it again.
                if (DownloadAsset.isReadCakeShop)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadCakeShop = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 0);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                else
                {
                    LoadingAssetBundle.intance.gameObject.SetActive(true);
                    DownloadAsset.instance.UnloadAllBundle();
                    DownloadAsset.instance.ReadBundeCakeShop();
                }
            }
            else
            {
                // Below the threshold: with no verified network, the need-internet popup appears.
                // With network and no download running, a download check starts. If a download is
                // already running, nothing starts. Every path in this block returns false.
                if (!SkeletonIRVExample.isNetVerified())
                {
                    DragSelectLevel.ShowPopupNeedIE();
                }
                else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                {
                    DownloadAsset.instance.CheckDownloadAsset();
                }
            }

            return false;
        }

        if (indexRes == 2 && GameSetting.bundleMexican == null)
        {
            // Same pattern as the cake shop: threshold 2, and a stale read resets the count to 1.
            if (numDownLoad >= 2)
            {
                if (DownloadAsset.isReadMexican)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadMexican = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 1);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                else
                {
                    LoadingAssetBundle.intance.gameObject.SetActive(true);
                    DownloadAsset.instance.UnloadAllBundle();
                    DownloadAsset.instance.ReadBundeMexican();
                }
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    DragSelectLevel.ShowPopupNeedIE();
                }
                else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                {
                    DownloadAsset.instance.CheckDownloadAsset();
                }
            }

            return false;
        }

        if (indexRes == 3 && GameSetting.bundleDonut == null)
        {
            // Threshold 3; a stale read resets the count to 2.
            if (numDownLoad >= 3)
            {
                if (DownloadAsset.isReadDonut)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadDonut = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 2);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                else
                {
                    LoadingAssetBundle.intance.gameObject.SetActive(true);
                    DownloadAsset.instance.UnloadAllBundle();
                    DownloadAsset.instance.ReadBundeDonut();
                }
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    DragSelectLevel.ShowPopupNeedIE();
                }
                else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                {
                    DownloadAsset.instance.CheckDownloadAsset();
                }
            }

            return false;
        }

        if (indexRes == 4 && GameSetting.bundleSubway == null)
        {
            // Threshold 4; a stale read resets the count to 3.
            if (numDownLoad >= 4)
            {
                if (DownloadAsset.isReadSubway)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadSubway = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 3);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                else
                {
                    LoadingAssetBundle.intance.gameObject.SetActive(true);
                    DownloadAsset.instance.UnloadAllBundle();
                    DownloadAsset.instance.ReadBundeSubway();
                }
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    DragSelectLevel.ShowPopupNeedIE();
                }
                else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                {
                    DownloadAsset.instance.CheckDownloadAsset();
                }
            }

            return false;
        }

        if (indexRes == 7 && GameSetting.bundleSeafood == null)
        {
            // Threshold 5; a stale read resets the count to 4.
            if (numDownLoad >= 5)
            {
                if (DownloadAsset.isReadSeafood)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadSeafood = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 4);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                else
                {
                    LoadingAssetBundle.intance.gameObject.SetActive(true);
                    DownloadAsset.instance.UnloadAllBundle();
                    DownloadAsset.instance.ReadBundeSeafood();
                }
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    DragSelectLevel.ShowPopupNeedIE();
                }
                else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                {
                    DownloadAsset.instance.CheckDownloadAsset();
                }
            }

            return false;
        }

        if (indexRes == 8 && GameSetting.bundleCream == null)
        {
            // Threshold 6; a stale read resets the count to 5.
            if (numDownLoad >= 6)
            {
                if (DownloadAsset.isReadCream)
                {
                    Caching.ClearCache();
                    DownloadAsset.isReadCream = false;
                    PlayerPrefs.SetInt("keyDownloadAsset", 5);
                    DownloadAsset.instance.CheckDownloadAsset();
                }
                else
                {
                    LoadingAssetBundle.intance.gameObject.SetActive(true);
                    DownloadAsset.instance.UnloadAllBundle();
                    DownloadAsset.instance.ReadBundeCream();
                }
            }
            else
            {
                if (!SkeletonIRVExample.isNetVerified())
                {
                    DragSelectLevel.ShowPopupNeedIE();
                }
                else if (SkeletonIRVExample.isNetVerified() && !DownloadAsset.isDownloading)
                {
                    DownloadAsset.instance.CheckDownloadAsset();
                }
            }

            return false;
        }

        // Reached when the index's bundle is already loaded, or when the index matches none of the
        // checks above.
        return true;
    }

    /// <summary>
    /// Opens the popup for any index without the bundle check. The click sound is guarded against a
    /// missing SoundManager.
    /// </summary>
    public void ClickEndlessLevel(int indexRes)
    {
        popupGoalEndless.indexRestaurant = indexRes;
        SupportEndless.indexRestaurant = indexRes;
        popupGoalEndless.SetTextInfor();
        if (SoundManager.instance)
        {
            SoundManager.instance.SoundButtonClick();
        }

        popupGoalEndless.gameObject.SetActive(true);
        popupGoalEndless.btnPlay.onClick.RemoveAllListeners();
        popupGoalEndless.btnPlay.onClick.AddListener(() => { SetEventEndless(indexRes); });
    }
}
