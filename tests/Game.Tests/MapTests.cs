/*
 * Each test seeds the PlayerPrefs keys it needs, builds a few components with Engine.BuildScene or
 * opens the whole map through MapJobsTests.Map, calls one public method, and then steps frames
 * with Engine.RunUntil until the expected state appears. Results are read back through the game's
 * own getters (GameConstan.GetHeart, GetGem, GetCoin) or its UI text, so the tests check stored
 * values rather than internals. Static fields that outlive a test, such as the SpinWheel odds,
 * WheelScene.spinResult and DownloadAsset.isDownloading, are set by the tests that depend on them.
 * The download test serves files from a local HttpListener, and RunUntilReal mixes frames with
 * real sleeps so its replies can arrive.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GameSupport;
using Store;
using UnityEngine;
using Xunit;

/// <summary>
/// Map-side jobs on PlayerPrefs each test sets up: hearts (refill over time, spend, buy, video,
/// infinite time), the wheel's draw and gem spins, purchases and VIP through the store stand-in,
/// restaurant bundles, the level screen's scenes, map tutorial steps, daily reset and ads.
/// </summary>
public class MapTests : GameTest
{
    public override void Dispose()
    {
        // Cleared here because the bundle-download test points the files host at a local port, and
        // later tests must not reach for it.
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, null);
        base.Dispose();
    }

    static long Now()
    {
        // Heart timers are stored as Unix-second strings, so the tests build their past and future
        // stamps from this value.
        return DateTimeOffset.Now.ToUnixTimeSeconds();
    }

    /// <summary>Runs frames until done, waiting in real time for HTTP answers.</summary>
    static bool RunUntilReal(Func<bool> done, int seconds = 10)
    {
        // RunUntil is called with a limit of 1 per pass, followed by a 5 ms real sleep, so that
        // work finished on other threads (HTTP replies) can land between frame batches.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            if (Engine.RunUntil(done, 1)) return true;
            System.Threading.Thread.Sleep(5);
        }
        // One last check after the deadline, so a condition met during the final sleep still
        // counts.
        return done();
    }

    static void SetGems(int gems)
    {
        PlayerPrefs.SetInt("PlayerGems1", gems);
    }

    [Fact]
    public void HeartsRefillOneEveryIntervalAndKeepTheRest()
    {
        PlayerPrefs.SetInt("PlayerHeart", 0);
        // Worked example: the clock started 2×1800+100 seconds ago, so two full intervals give 2
        // hearts. The 100 leftover seconds count toward the next heart, leaving 1700 seconds; the
        // range allows a few seconds to pass during the test.
        PlayerPrefs.SetString(GameConstan.timeCountedHeart, (Now() - 2 * 1800 - 100).ToString());
        var timer = (TimerHeart)Engine.BuildScene("TimerHeart")[0];

        timer.LoadTimeBurn();

        Assert.Equal(2, GameConstan.GetHeart());
        int next = TimerHeart.GetSecondsNextHeart();
        Assert.InRange(next, 1695, 1700);
    }

    [Fact]
    public void RefillStopsAtTheMaximum()
    {
        PlayerPrefs.SetInt("PlayerHeart", 2);
        // Ten intervals have passed, but the refill caps at 3 hearts and, once full, the clock key
        // is deleted.
        PlayerPrefs.SetString(GameConstan.timeCountedHeart, (Now() - 10 * 1800).ToString());
        var timer = (TimerHeart)Engine.BuildScene("TimerHeart")[0];

        timer.LoadTimeBurn();

        Assert.Equal(3, GameConstan.GetHeart());
        Assert.False(PlayerPrefs.HasKey(GameConstan.timeCountedHeart));
    }

    [Fact]
    public void LosingAHeartStartsTheRefillClock()
    {
        PlayerPrefs.SetInt("PlayerHeart", 3);

        // Spending from a full stock starts a fresh interval, so the next heart is about 1800
        // seconds away.
        TimerHeart.Sub_1Heart();

        Assert.Equal(2, GameConstan.GetHeart());
        Assert.InRange(TimerHeart.GetSecondsNextHeart(), 1795, 1800);
    }

    [Fact]
    public void InfiniteHeartsSpendNothingUntilTheirTimeIsOver()
    {
        PlayerPrefs.SetInt("PlayerHeart", 1);
        // The two grants add up: 3600 + 1800 = 5400 seconds of infinite hearts, which is why
        // Sub_1Heart below leaves the count at 1.
        TimerHeart.OnAddSeconds(3600);
        TimerHeart.OnAddSeconds(1800);

        TimerHeart.Sub_1Heart();

        Assert.Equal(1, GameConstan.GetHeart());
        Assert.True(TimerHeart.CanInfiniteHeart());
        Assert.InRange(TimerHeart.GetSecondsInfinite(), 5395, 5400);

        // Moving the end stamp one second into the past ends the infinite time; CanInfiniteHeart
        // also resets heartInfinite to NONE.
        PlayerPrefs.SetString(GameConstan.disAbleTimeHeart, (Now() - 1).ToString());
        Assert.False(TimerHeart.CanInfiniteHeart());
        Assert.Equal(HEART_INFINITE.NONE, TimerHeart.heartInfinite);
    }

    /// <summary>The map with no hearts left: a tap on level 1 opens the heart popup.</summary>
    BuyHeart HeartPopup(int gems)
    {
        PlayerPrefs.SetInt("PlayerHeart", 0);
        // This key is set before the map opens. With 0 hearts, a tap on the first level's button
        // shows buyHeart after one frame.
        PlayerPrefs.SetInt(GameConstan.addHeartFisrtTime, 1);
        SetGems(gems);
        MapJobsTests.Map(DataPath);
        GridMapControl.instance.dragLevel[0].ClickButton();
        Engine.Step();
        Assert.True(TopBarMap.instance.buyHeart.activeSelf);
        return TopBarMap.instance.buyHeart.GetComponent<BuyHeart>();
    }

    [Theory]
    [InlineData(100, 1, 50)]
    [InlineData(10, 0, 10)]
    public void OneHeartCosts50GemsAndTooFewGemsOnlyOpenThePrompt(int gems, int hearts, int gemsAfter)
    {
        // Cases: 100 gems buys the heart for 50, leaving 50. With 10 gems nothing is spent, and a
        // ConfirmPopupIAP prompt appears under Canvas instead.
        BuyHeart buyHeart = HeartPopup(gems);

        buyHeart.Buy1Heart();
        Engine.Step();

        Assert.Equal(hearts, GameConstan.GetHeart());
        Assert.Equal(gemsAfter, GameConstan.GetGem());
        Assert.Equal(gemsAfter.ToString(), TopBarMap.instance.txtGems.text);
        Assert.Equal(hearts == 0, GameObject.Find("Canvas").GetComponentsInChildren<ConfirmPopupIAP>().Any());
    }

    [Fact]
    public void WatchedVideoGivesTwoHearts()
    {
        BuyHeart buyHeart = HeartPopup(0);

        // After the video, hearts go from 0 to 2 within the frame budget.
        buyHeart.watchAndPlay();

        Assert.True(Engine.RunUntil(() => GameConstan.GetHeart() == 2, 30));
    }

    [Fact]
    public void WheelDrawFollowsTheTableOdds()
    {
        // The odds form consecutive ranges in this order: coins 0–9 → "coin1", try-again 10–29 →
        // "coin2", gems 30–34 → "gems", the three 0% kinds take no values, heart 35 → "jackpot",
        // free spin 36–39 → "spin". That makes 40 values in all.
        SpinWheel.percent_kCoins = 10;
        SpinWheel.percent_kTryAgain = 20;
        SpinWheel.percent_kGems = 5;
        SpinWheel.percent_kTeflon = 0;
        SpinWheel.percent_kEco = 0;
        SpinWheel.percent_kInstant = 0;
        SpinWheel.percent_kHeart = 1;
        SpinWheel.percent_kFreeSpin = 4;

        Assert.Equal("coin1", SpinWheel.OnGetResult(0));
        Assert.Equal("coin1", SpinWheel.OnGetResult(9));
        Assert.Equal("coin2", SpinWheel.OnGetResult(10));
        Assert.Equal("coin2", SpinWheel.OnGetResult(29));
        Assert.Equal("gems", SpinWheel.OnGetResult(30));
        Assert.Equal("jackpot", SpinWheel.OnGetResult(35));
        Assert.Equal("spin", SpinWheel.OnGetResult(36));
        Assert.Equal("spin", SpinWheel.OnGetResult(39));
    }

    /// <summary>
    /// With every other kind at 0, each draw falls in the coin or the gem range, so a 100 on one
    /// side fixes the outcome.
    /// </summary>
    static void Odds(int coins, int gems)
    {
        SpinWheel.percent_kCoins = coins;
        SpinWheel.percent_kTryAgain = 0;
        SpinWheel.percent_kGems = gems;
        SpinWheel.percent_kTeflon = 0;
        SpinWheel.percent_kEco = 0;
        SpinWheel.percent_kInstant = 0;
        SpinWheel.percent_kHeart = 0;
        SpinWheel.percent_kFreeSpin = 0;
    }

    [Fact]
    public void FreeSpinOpensTheVideoSpinAndStartsTheWheelsDay()
    {
        MapJobsTests.Map(DataPath);
        Odds(100, 0);
        // Nulled so that the wait below sees only this spin's result, not one left by an earlier
        // test.
        WheelScene.spinResult = null;
        MapController.instance.OnShowSpinWheel();
        Assert.True(WheelScene.instance.wheel.activeSelf);

        WheelScene.instance.spinWheel.FreeSpinAds();
        Assert.True(Engine.RunUntil(() => WheelScene.spinResult != null, 600));
        WheelScene.instance.Claim();

        // The claim records the first spin of the day and its date; the spineMore button then
        // offers another spin, which raises SpinTime to 2.
        Assert.Equal(1, PlayerPrefs.GetInt("SpinTime"));
        Assert.True(PlayerPrefs.HasKey("WheelDate"));
        Assert.True(WheelScene.instance.spineMore.gameObject.activeSelf);
        WheelScene.instance.spineMore.onClick.Invoke();
        Assert.True(Engine.RunUntil(() => PlayerPrefs.GetInt("SpinTime") == 2, 60));
    }

    [Theory]
    [InlineData(30, 10, true)]
    [InlineData(5, 5, false)]
    public void GemSpinIsPaidOnlyWhenTheGemsCoverIt(int gems, int gemsAfter, bool paid)
    {
        SetGems(gems);
        MapJobsTests.Map(DataPath);
        Odds(0, 100);
        WheelScene.spinResult = null;
        bool paidCalled = false;

        // With 30 gems, 20 are taken (leaving 10), the callback runs, and the 100% gem odds land
        // on "gems". With 5 gems nothing is taken, no spin result comes within the budget, and a
        // confirm prompt opens.
        SpinWheel.Instance.Spin2gems(20, () => paidCalled = true);

        Assert.Equal(paid, paidCalled);
        Assert.Equal(gemsAfter, GameConstan.GetGem());
        Assert.Equal(paid, Engine.RunUntil(() => WheelScene.spinResult == "gems", 600));
        Assert.Equal(!paid, GameObject.Find("Canvas").GetComponentsInChildren<ConfirmPopupIAP>().Any());
    }

    IAPItem BuildShopItem(IAPType type)
    {
        var scene = Engine.BuildScene("IAPControler", "IAPItem");
        // Purchases are only attempted after the controller reports its init as done.
        Assert.True(Engine.RunUntil(() => IAPControler.isInitDone, 5));
        IAPItem item = scene.OfType<IAPItem>().First();
        item.iapType = type;
        return item;
    }

    [Fact]
    public void UnpaidPurchaseGivesNothing()
    {
        SetGems(0);
        GameSetting.iapGem1 = 25;
        IAPItem item = BuildShopItem(IAPType.IAP_25_GEMS);

        item.ClickBuy();
        // The always-false condition just runs the full budget, so a grant arriving late would
        // still show up in the checks below.
        Engine.RunUntil(() => false, 5);

        Assert.Equal(0, GameConstan.GetGem());
        Assert.False(PlayerPrefs.HasKey("buyAnyThing"));
    }

    [Fact]
    public void PaidPurchaseGivesThePackGems()
    {
        SetGems(0);
        GameSetting.iapGem1 = 25;
        IAPItem item = BuildShopItem(IAPType.IAP_25_GEMS);
        // Arms a single successful purchase for the next ClickBuy.
        StoreClient.SucceedNextPurchase();

        item.ClickBuy();

        Assert.True(Engine.RunUntil(() => GameConstan.GetGem() == 25, 5));
        Assert.Equal(IAPType.IAP_25_GEMS, IAPItem.typeIapCurrent);
        Assert.Equal(1, PlayerPrefs.GetInt("keyBuyedIAP"));
    }

    [Fact]
    public void StarterPackIsMarkedBoughtOnlyWhenPaid()
    {
        SetGems(0);
        GameSetting.iapCoinStarterPack = 1000;
        GameSetting.iapGemStarterPack = 40;
        var scene = Engine.BuildScene("IAPControler", "StarterPackControler");
        Assert.True(Engine.RunUntil(() => IAPControler.isInitDone, 5));
        var pack = scene.OfType<StarterPackControler>().First();

        // The first click is unpaid and must not mark the pack as bought; only the second, armed
        // click credits the pack's 40 gems and 1000 coins.
        pack.ClickBuy();
        Engine.RunUntil(() => false, 5);
        Assert.False(PlayerPrefs.HasKey("is_buy_starter_pack"));

        StoreClient.SucceedNextPurchase();
        pack.ClickBuy();
        Assert.True(Engine.RunUntil(() => PlayerPrefs.HasKey("is_buy_starter_pack"), 5));
        Assert.Equal(40, GameConstan.GetGem());
        Assert.Equal(1000, GameConstan.GetCoin());
    }

    [Fact]
    public void VipCountsTheDailyRewardsDueSinceItWasBought()
    {
        var controler = (IAPControler)Engine.BuildScene("IAPControler")[0];
        Assert.True(Engine.RunUntil(() => IAPControler.isInitDone, 5));
        StoreClient.SucceedNextPurchase();
        controler.BuyProductID(GameConstan.IAP_VIP3);
        Assert.True(Engine.RunUntil(() => PlayerPrefs.HasKey(GameConstan.KeyDayBuyIapVip3), 5));
        // The VIP flag is reset and the clock is moved one day and one hour past the purchase.
        // CheckSubcription must then derive the subscription again and count two daily rewards.
        IAPVip.hasVip3 = false;
        IAPVip.dateTimeNowUtc = DateTime.UtcNow.AddDays(1).AddHours(1);

        controler.CheckSubcription();

        Assert.True(IAPVip.hasVip3);
        Assert.Equal(2, IAPVip.totalReward3);
        Assert.True(IAPVip.hasRewardVip3);
    }

    [Fact]
    public void DownloadedBundleIsReadForItsRestaurant()
    {
        // A one-byte file under the cake shop bundle's name, together with keyDownloadAsset at 1,
        // gives ReadBundeCakeShop a download to read.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, GameConstan.nameAssetCakeShop), new byte[] { 1 });
        PlayerPrefs.SetInt("keyDownloadAsset", 1);
        var download = (DownloadAsset)Engine.BuildScene("DownloadAsset")[0];

        // Clears any bundle left from earlier tests; the second call below shows that unloading
        // nulls bundleCakeShop.
        download.UnloadAllBundle();
        download.ReadBundeCakeShop();

        Assert.True(Engine.RunUntil(() => GameSetting.bundleCakeShop != null, 10));
        Assert.True(DownloadAsset.isReadCakeShop);
        download.UnloadAllBundle();
        Assert.Null(GameSetting.bundleCakeShop);
    }

    [Fact]
    public void BundlesAreDownloadedInOrderFromTheFilesHost()
    {
        int port;
        // Binding to port 0 picks a free port. The probe is stopped so the HttpListener can take
        // that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        Task.Run(() =>
        {
            while (http.IsListening)
            {
                try
                {
                    // GetContext throws once http.Stop runs, and the catch ends the loop. Every
                    // request gets the same three bytes.
                    HttpListenerContext context = http.GetContext();
                    context.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    return;
                }
            }
        });
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, "http://127.0.0.1:" + port);
        // Reset in case an earlier run left it set, which could keep CheckDownloadAsset from
        // starting.
        DownloadAsset.isDownloading = false;
        var download = (DownloadAsset)Engine.BuildScene("DownloadAsset")[0];

        download.CheckDownloadAsset();

        // keyDownloadAsset reaching 6 is the finished state; the cream file's presence shows that
        // a later file was fetched as well.
        bool done = RunUntilReal(() => PlayerPrefs.GetInt("keyDownloadAsset", 0) == 6);
        http.Stop();
        Assert.True(done);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, GameConstan.nameAssetCream)));
        Assert.False(DownloadAsset.isDownloading);
    }

    [Fact]
    public void EachRestaurantPlaysInItsOwnScene()
    {
        // Boundaries: level 15 still uses the main gameplay scene and 16 the next one; level 131
        // maps to scene index 13.
        Assert.Equal(GameConstan.id_scene_gameplay, LevelScreen.GetSceneGameplay(15));
        Assert.Equal(GameConstan.id_scene_gameplay_1, LevelScreen.GetSceneGameplay(16));
        Assert.Equal(GameConstan.id_scene_gameplay_3, LevelScreen.GetSceneGameplay(41));
        Assert.Equal(13, LevelScreen.GetSceneGameplay(131));
        Assert.Equal(GameConstan.id_scene_gameplay_9, LevelScreen.GetSceneGameplay(250));
    }

    [Fact]
    public void MapTutorialStepShowsOnlyItsScreenAndIsMarkedSeen()
    {
        var tutorial = (TutorialMap)Engine.BuildScene("TutorialMap")[0];
        // Eight bare GameObjects act as the steps, so SetStep(6) can be checked by showing only
        // index 6.
        tutorial.Tutorial = Enumerable.Range(0, 8).Select(i => new GameObject("step" + i)).ToArray();

        tutorial.SetStep(6);

        Assert.True(TutorialMap.isTutorialMap);
        Assert.Equal(6, TutorialMap.currentStep);
        Assert.True(tutorial.Tutorial[6].activeSelf);
        Assert.False(tutorial.Tutorial[1].activeSelf);
        Assert.True(PlayerPrefs.HasKey("TutorialLevel8"));

        tutorial.FinishTutorial("TutorialMap2");
        Assert.False(TutorialMap.isTutorialMap);
        Assert.True(PlayerPrefs.HasKey("TutorialMap2"));
    }

    [Fact]
    public void NewDayClearsEveryDailyScore()
    {
        // Daily keys are a prefix plus the enum member's name; ResetScore must clear both the
        // score and the level-done key.
        PlayerPrefs.SetInt("DailyScore" + DailyType.Type3, 5);
        PlayerPrefs.SetInt("DailyLevelDone" + DailyType.Type12, 1);
        var daily = (DailyData)Engine.BuildScene("DailyData")[0];

        daily.ResetScore();

        Assert.Equal(0, DailyTaskControl.GetScoreDaily(DailyType.Type3));
        Assert.False(PlayerPrefs.HasKey("DailyLevelDone" + DailyType.Type12));
    }

    [Fact]
    public void InterstitialIsShownOnceLoaded()
    {
        var ads = (ShowInterstitialScript)Engine.BuildScene("ShowInterstitialScript")[0];
        Assert.False(ads.hasInterstitialReady());

        // Loading makes an interstitial ready, and showing it uses it up.
        ads.loadInterstitial();
        Assert.True(ads.hasInterstitialReady());

        ads.showInterstitial();
        Assert.False(ads.hasInterstitialReady());
    }

    [Fact]
    public void BoostShopTagsTheStoredSaleItem()
    {
        var scene = Engine.BuildScene("BoostShopControler", "Row1:ItemBoostShop", "Row2:ItemBoostShop");
        var shop = scene.OfType<BoostShopControler>().First();
        var rows = scene.OfType<ItemBoostShop>().ToArray();
        rows[0].kindBoost = KindBoost.Boost1;
        rows[1].kindBoost = KindBoost.Boost2;
        shop.items = rows;
        // The sale key names Boost2, so only the second row's sale tag should show.
        PlayerPrefs.SetString("ITEM_SALE_BOOST", KindBoost.Boost2.ToString());

        shop.OnInitDataItem();

        Assert.False(rows[0].saleTag.activeSelf);
        Assert.True(rows[1].saleTag.activeSelf);
        // The Boost1 row shows its count from GameConstan.GetNumberNotFire.
        Assert.Equal(GameConstan.GetNumberNotFire().ToString(), rows[0].txtNumber.text);
    }

    /// <summary>An achievement's first tier pays the whisks of its row in the shipped database.</summary>
    [Fact]
    public void AchievementTierPaysItsShippedRowsWhisks()
    {
        // A score of 12 on Type1 makes its first tier claimable. Claiming from 0 gems leaves 2,
        // the amount taken from the shipped row.
        AchievementControl.SetScoreAchiment(AchievementType.Type1, 12);
        SetGems(0);
        MapJobsTests.Map(DataPath);
        AchievementItem row = AchievementControl.intance.gridView.GetComponentsInChildren<AchievementItem>().Single(r => r.archivnetType == AchievementType.Type1);
        row.ClickBtnClaim();
        Assert.Equal(2, GameConstan.GetGem());
    }
}
