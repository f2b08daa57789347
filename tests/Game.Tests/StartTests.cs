using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The boot scene's jobs.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void TermsPanelShowsUntilAcceptedAndStaysAcceptedAfterRestart()
    {
        // BuildScene returns the scene's components. The first one is the controller, and its
        // panel is read only after a frame has been stepped.
        var terms = (TermsAndPolicyController)Engine.BuildScene("TermsAndPolicyController")[0];
        Engine.Step();
        Assert.True(terms.termsAndPolicyControllerPanel.activeSelf);

        terms.AcceptTermAndPolicyButton();
        Restart();

        terms = (TermsAndPolicyController)Engine.BuildScene("TermsAndPolicyController")[0];
        Engine.Step();
        Assert.False(terms.termsAndPolicyControllerPanel.activeSelf);
    }

    GameServer server;
    readonly List<string> logged = new List<string>();

    /// <summary>
    /// Undoes what the tests change: it unhooks Log, sends Console back to standard output after
    /// test 76 redirects it, stops the server if one was started, and clears both URLs, including
    /// the ones FullDecorationBox sets.
    /// </summary>
    public override void Dispose()
    {
        Engine.Logged -= Log;
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        if (server != null) server.Stop();
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, null);
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, null);
        base.Dispose();
    }

    /// <summary>The server stand-in (also the files host) and the player's tables, as the start has them.</summary>
    void StartServer()
    {
        server = new GameServer(null, null);
        // Url is read only after Start, so the environment variable holds the address the server
        // actually started on.
        server.Start(0);
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, server.Url);
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
    }

    /// <summary>Runs frames (and the typed lines) until done, waiting in real time for the HTTP answers.</summary>
    static bool RunUntil(Func<bool> done, Commands commands = null, int seconds = 20)
    {
        // The limit is wall-clock seconds, not frames, because the HTTP answers arrive in real
        // time. The 2 ms sleep gives them room between frames. At most one typed line runs per
        // frame.
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            if (commands != null) commands.RunNext();
            Engine.Step();
            Thread.Sleep(2);
        }
        // done is checked once more, so a condition met on the last frame before the 20 s limit
        // still passes.
        return done();
    }

    void Log(LogType type, string message)
    {
        logged.Add(message);
    }

    static bool OnMap()
    {
        // An empty coin text means the top bar exists but has not been filled in yet, so the map
        // does not count as reached.
        return SceneManager.GetActiveScene().buildIndex == 2 && TopBarMap.instance != null && TopBarMap.instance.txtCoins.text != "";
    }

    [Fact]
    public void FreshStartDownloadsStaysUntilTheTermsAreAcceptedThenReachesTheMapOfTheSavedProgressWithFullHearts()
    {
        StartServer();
        PlayerPrefs.SetInt("Levels", 3);
        PlayerPrefs.SetInt("PlayerCoins", 1234);
        Engine.Logged += Log;

        SceneManager.LoadScene(0);
        Assert.True(RunUntil(() => PlayerPrefs.HasKey(GameConstan.KEY_CONTENT_PLIST) && !EasyDownloaderExample.instance.isDownloading));
        // The condition is never true, so this always runs its whole budget of 60. This gives the
        // boot scene time to move on if it were going to.
        Engine.RunUntil(() => false, 60);

        // Still scene 0: without the terms accepted, the launch stays put even after the download
        // finishes.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, server.UserIdOfDevice(SystemInfo.deviceUniqueIdentifier));
        Assert.True(File.Exists(PlayerPrefs.GetString(GameConstan.PATH_DATABASE_PROMOTE)));
        Assert.Equal("7", PlayerPrefs.GetString("rateCounter1"));
        Assert.Equal("Version " + Application.version, MenuController.intance.version.text);
        Assert.Contains("FB.Mobile.FetchDeferredAppLinkData: no deferred link", logged);

        var typed = new StringWriter();
        // The typed commands print to Console. Capturing it lets the test read the "look" report
        // and the failed click, and Dispose restores standard output.
        Console.SetOut(typed);
        var commands = new Commands(new StringReader("call TermsAndPolicyController TermsAndPolicyController.AcceptTermAndPolicyButton\n"));
        Assert.True(RunUntil(OnMap, commands));

        Assert.Equal(1, DataLoginUtils.SyncUserId);
        Assert.Equal("1234", TopBarMap.instance.txtCoins.text);
        Assert.Equal("3", TopBarMap.instance.txtHeart.text);
        Assert.True(GridMapControl.instance.dragLevel[2].unlock);
        Assert.False(GridMapControl.instance.dragLevel[3].unlock);

        // Typed lines: a tap on level 2, the call of level 3's button, then an object that isn't there.
        commands = new Commands(new StringReader("click \"Level 2\"\nwait 2\ncall \"Level 3\" DragSelectLevel.ClickButton\nclick Nothing\nlook\n"));
        // Each check first runs one typed line, so the click and the wait play out before
        // Num_Levels reaches 2. The call on "Level 3" then raises it to 3.
        Assert.True(Engine.RunUntil(() => { commands.RunNext(); return GameSetting.Num_Levels == 2; }, 100));
        Assert.True(Engine.RunUntil(() => { commands.RunNext(); return GameSetting.Num_Levels == 3; }, 100));
        Assert.True(Engine.RunUntil(() => { commands.RunNext(); return typed.ToString().Contains("Look: scene 2 (Map)"); }, 100));
        Assert.Contains("Player: no active object Nothing", typed.ToString());
    }

    [Fact]
    public void LaterLaunchKeepsTheStoredChangeLogAndLeavesTheDataSyncSceneForTheMap()
    {
        StartServer();
        PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
        PlayerPrefs.SetInt(GameConstan.addHeartFisrtTime, 1);
        PlayerPrefs.SetInt("TutorialDay1", 1);
        PlayerPrefs.SetString("CHANGE_LOG_STORAGE", "[{\"change_type\":0,\"value\":\"40\",\"desc\":\"PlayerCoins\",\"detail\":\"40\"}]");

        SceneManager.LoadScene(0);
        // The stored log is read after one frame, before the map loads. It still holds the seeded
        // PlayerCoins entry and has gained a ShowDaily one.
        Engine.Step();
        string stored = PlayerPrefs.GetString("CHANGE_LOG_STORAGE");
        Assert.True(RunUntil(OnMap));

        Assert.Contains("\"PlayerCoins\"", stored);
        Assert.Contains("\"ShowDaily\"", stored);
        // With addHeartFisrtTime already set, no starting hearts are given, unlike the 3 seen in
        // the fresh start.
        Assert.Equal("0", TopBarMap.instance.txtHeart.text);
    }

    [Fact]
    public void ReturningPlayerIsAskedBetweenTheDevicesAndTheServersProgressAndTakesTheServers()
    {
        StartServer();
        PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
        PlayerPrefs.SetInt("PlayerCoins", 7777);
        SceneManager.LoadScene(0);
        // The first launch with 7777 coins is waited on until a sync time is recorded, so the
        // server holds that progress before the device is wiped.
        Assert.True(RunUntil(() => OnMap() && DataLoginUtils.SyncLastTime != ""));
        PlayerPrefs.DeleteAll();
        Restart();
        Program.LoadTables();
        PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
        PlayerPrefs.SetInt("TutorialDay1", 1);
        PlayerPrefs.SetInt("Levels", 3);
        PlayerPrefs.SetInt("PlayerCoins", 1111);

        SceneManager.LoadScene(0);
        Assert.True(RunUntil(() => UIChooseProfileData.Instance != null && SceneManager.GetActiveScene().buildIndex == 1));
        Engine.RunUntil(() => false, 30);
        // Even after 30 extra steps, the device's 1111 coins are untouched while the choice is
        // still open.
        Assert.Equal(1111, GameConstan.GetCoin());
        Assert.True(RunUntil(OnMap, new Commands(new StringReader("click Server/btnChoose\n"))));

        Assert.Equal("7777", TopBarMap.instance.txtCoins.text);
    }

    /// <summary>The full-decoration box of decorate mode, opened before any level of the launch (run alone, this is the
    /// first use of the boosters' tracking tables in the process).</summary>
    [Fact]
    public void FullDecorationBoxPaysItsBoostersBeforeAnyLevel()
    {
        Program.Install(RepoData, DataPath);
        Program.LoadTables();
        foreach (string item in new[] { "car", "char", "table", "flower", "machine" })
            for (int rank = 1; rank <= 3; rank++) PlayerPrefs.SetInt("DecorateBurger" + item + rank, 1);
        PlayerPrefs.SetInt("DecorateBurgerLevel", 15);
        PlayerPrefs.SetInt("TutorialDecorate", 1);
        // Both URLs point at an address where this test starts no server, so the launch runs
        // without any server answers.
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, "http://127.0.0.1:1");
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, "http://127.0.0.1:1");
        SceneManager.LoadScene(0);
        Engine.Step();
        GameSetting.isDecorate = true;
        try
        {
            SceneManager.LoadScene(3);
            Engine.Step();
            Engine.Step();
            UIDecorateControl.instace.ClickBoxTopBar();
        }
        finally
        {
            // isDecorate is static, so it is reset even when the click throws. Otherwise it would
            // leak into later tests.
            GameSetting.isDecorate = false;
        }

        Assert.Equal(500, GameConstan.GetCoin());
        Assert.True(SupportTracking.boost_earned["LOLLIPOP_EARNED"] > 0);
    }

    [Fact]
    public void LaunchOpensTheRestaurantLastShownOnTheMap()
    {
        Program.LoadTables();
        PlayerPrefs.SetInt("idRestaurant", 3);
        try
        {
            SceneManager.LoadScene(0);
            Engine.Step();

            Assert.Equal(3, GameSetting.idRestaurant);
        }
        finally
        {
            // idRestaurant is static and outlives the test, so it is put back to 1 whatever the
            // assertion does.
            GameSetting.idRestaurant = 1;
        }
    }
}
