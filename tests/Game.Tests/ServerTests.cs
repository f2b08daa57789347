/*
 * Exercises the game's server jobs against a GameServer run in the same process on a port the OS
 * picks. Each test calls StartServer before any request, because StartServer points
 * APIServerHandler's URL setting at the running server. LogIn then accepts the terms and waits
 * until device login and the first sync have set the user id and last sync time. Answers arrive
 * asynchronously over HTTP, so every wait goes through RunUntil, which mixes engine frames with
 * real sleeps. Dispose stops the server and clears the URL setting, so the next test starts
 * unpointed.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Facebook.Unity;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using ServerAPI;
using UnityEngine;
using Xunit;

/// <summary>
/// The game-server jobs against the server stand-in started in-process on a free loopback port:
/// device login, progress push and get, Facebook and Google cloud sign-in, mail gift claim, and an unreachable server.
/// </summary>
public class ServerTests : GameTest
{
    /// <summary>
    /// Maps each preference key to the short code that the server stores it under. It is passed to
    /// the server, and CodeOf reads it to find pushed values in the server's data.
    /// </summary>
    readonly string configPath = Path.Combine(RepoData, "Resources", "GameConfig", "server_data_config_sync.txt");
    GameServer server;

    public ServerTests()
    {
        // Starts each test with an empty change log, so IsNeedSyc reflects only what that test
        // changes.
        ChangeLogHelper.ClearAll();
    }

    public override void Dispose()
    {
        // The server stays null in tests that never call StartServer, such as the unreachable-port
        // and locale tests.
        if (server != null) server.Stop();
        // Clearing the setting also undoes the dead-port URL that the unreachable-server test
        // writes directly.
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, null);
        base.Dispose();
    }

    void StartServer(string mailJson = null)
    {
        string mailPath = null;
        if (mailJson != null)
        {
            // The mail file goes under the test's Root. Without mail JSON, mailPath stays null and
            // the server gets no mail file.
            mailPath = Path.Combine(Root, "mail.json");
            File.WriteAllText(mailPath, mailJson);
        }
        server = new GameServer(mailPath, configPath);
        // Port 0 lets the OS choose a free port. The actual address is read back from Url
        // afterwards.
        server.Start(0);
        // This must come after Start, because only then does Url hold the chosen port.
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, server.Url);
    }

    /// <summary>Runs frames until done, waiting in real time for the HTTP answers.</summary>
    static bool RunUntil(Func<bool> done, int seconds = 10)
    {
        // Measures real time, because engine frames alone don't give the HTTP threads time to
        // answer.
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            // Runs at most one unit of engine work per turn, then sleeps 5 ms. A 10-second limit
            // therefore means many short frame bursts, not one long engine run.
            if (Engine.RunUntil(done, 1)) return true;
            Thread.Sleep(5);
        }
        // Checks one last time after the deadline, so an answer landing during the final sleep
        // still counts.
        return done();
    }

    /// <summary>Starts the session of a player past the terms (its Start logs in by device) and waits for the first push to land.</summary>
    static APIServerHandler LogIn()
    {
        // Accepting the terms lets the handler's start-up go on to the device login.
        PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
        // Reading Instance is what creates the persistent handler and starts its login.
        APIServerHandler handler = SingletonPersistent<APIServerHandler>.Instance;
        // Both values are needed. A nonzero id shows the login was answered, and a changed last
        // time shows the first push landed.
        Assert.True(RunUntil(() => DataLoginUtils.SyncUserId != 0 && DataLoginUtils.SyncLastTime != ""));
        return handler;
    }

    string CodeOf(string key)
    {
        // Parses the config file again on each call. A key missing from the config makes the
        // indexer throw.
        return new ModelConfigSync(File.ReadAllText(configPath)).listModelItemConfigByKey[key].code;
    }

    [Fact]
    public void DeviceLoginStoresTheUserIdTheServerGives()
    {
        StartServer();

        LogIn();

        // The stored id must equal the one the server assigned to this device's id.
        Assert.Equal(server.UserIdOfDevice(DataLoginUtils.GetDeviceID()), DataLoginUtils.SyncUserId);
        Assert.Equal(LOGIN_TYPE.DEVICE, DataLoginUtils.GetLoginTypeEnum());
    }

    [Fact]
    public void PushedProgressComesBackFromTheServer()
    {
        StartServer();
        // Written straight to PlayerPrefs before login, not through DataSyncUtils. The assert on
        // Levels expects the server copy to receive it through the login-time sync anyway.
        PlayerPrefs.SetInt("Levels", 12);
        LogIn();
        // Kept so the wait below can tell when a later push has been answered.
        string lastSync = DataLoginUtils.SyncLastTime;

        DataSyncUtils.SetInt("PlayerCoins", 4321);
        // Waits for a new sync time and an empty queue, so the pushed coin change has reached the
        // server before it is read back.
        Assert.True(RunUntil(() => DataLoginUtils.SyncLastTime != lastSync && !ChangeLogHelper.IsNeedSyc()));
        RequestResult got = null;
        new APIGetAllDatas(r => got = r).Send();
        Assert.True(RunUntil(() => got != null));

        Assert.Equal(REQUEST_STATE.SUCESSED, got.state);
        // AllDatas is a JSON string whose "data" object holds values keyed by config codes, not by
        // preference names.
        JObject data = (JObject)JObject.Parse(((APIGetDataResult)got.data).AllDatas)["data"];
        Assert.Equal(4321, (int)data[CodeOf("PlayerCoins")]);
        Assert.Equal(12, (int)data[CodeOf("Levels")]);
    }

    [Fact]
    public void ChangeQueuedWhileAPushIsInFlightGoesInTheNextPush()
    {
        StartServer();
        LogIn();
        // Drains the queue and runs 30 more frames, so any push still running from login finishes
        // before pushes are counted.
        Assert.True(RunUntil(() => !ChangeLogHelper.IsNeedSyc()));
        Engine.RunUntil(() => false, 30);
        var pushed = new System.Collections.Generic.List<string>();
        // Each push logs its payload, so counting those lines counts pushes.
        Action<LogType, string> log = (type, message) => { if (message.Contains("PushDataToServer")) pushed.Add(message); };
        Engine.Logged += log;
        try
        {
            // Two changes in a row: the second is queued while the first push is in flight, so the
            // expected result is two separate pushes.
            DataSyncUtils.SetInt("PlayerCoins", 10);
            DataSyncUtils.SetInt("PlayerGems1", 3);
            Assert.True(RunUntil(() => pushed.Count == 2 && !ChangeLogHelper.IsNeedSyc()));
        }
        finally
        {
            Engine.Logged -= log;
        }

        // Order matters: the first push carries only the coins and the second carries the gems.
        Assert.Contains("\"desc\":\"PlayerCoins\"", pushed[0]);
        Assert.Contains("\"desc\":\"PlayerGems1\"", pushed[1]);
    }

    /// <summary>Runs a cloud sign-in with the sign-in services of scene 0 and waits for its result.</summary>
    static APILoginCloudResult CloudLogin(Action signIn)
    {
        // Builds the objects that the Facebook and Google sign-in paths look up.
        Engine.BuildScene("SocialManager", "FacebookController", "GoogleManager");
        APILoginCloudResult loginResult = null;
        Action<APILoginCloudResult, bool> listener = (result, cloud) => loginResult = result;
        // onLoginEvent is static. The finally block detaches the listener even when the wait
        // fails, so it can't fire in later tests.
        APIServerHandler.onLoginEvent += listener;
        try
        {
            signIn();
            Assert.True(RunUntil(() => loginResult != null));
        }
        finally
        {
            APIServerHandler.onLoginEvent -= listener;
        }
        return loginResult;
    }

    [Fact]
    public void FacebookSignInLinksTheAccountAndEarnsTheFirstLoginGift()
    {
        StartServer();
        LogIn();
        int deviceUser = DataLoginUtils.SyncUserId;
        APILoginCloudResult loginResult;
        try
        {
            loginResult = CloudLogin(SingletonPersistent<APIServerHandler>.Instance.LoginByFacebook);
        }
        finally
        {
            // Logged out in finally, because the Facebook login state would otherwise carry into
            // other tests.
            FB.LogOut();
        }

        Assert.Equal(LOGIN_TYPE.FACEBOOK, DataLoginUtils.GetLoginTypeEnum());
        Assert.Equal(FB.LocalUserId, DataLoginUtils.FacebookId);
        // An unchanged user id means the cloud account was linked to the device user rather than
        // replacing it.
        Assert.Equal(deviceUser, DataLoginUtils.SyncUserId);
        // A first-time link reports 1 and leaves a reward callback set for the first-login gift.
        Assert.Equal(1, loginResult.IsFirstLoginCloud);
        Assert.NotNull(SingletonPersistent<APIServerHandler>.Instance.rewardLoginCallBack);
    }

    [Fact]
    public void GoogleSignInLinksTheAccountInTheCloudLogin()
    {
        StartServer();
        LogIn();
        int deviceUser = DataLoginUtils.SyncUserId;

        APILoginCloudResult loginResult = CloudLogin(SingletonPersistent<APIServerHandler>.Instance.LoginGoogleAccount);

        Assert.Equal(LOGIN_TYPE.GOOGLE, DataLoginUtils.GetLoginTypeEnum());
        Assert.Equal(Google.GoogleSignIn.LocalUserId, DataLoginUtils.GoogleId);
        Assert.Equal(deviceUser, DataLoginUtils.SyncUserId);
        Assert.Equal(1, loginResult.IsFirstLoginCloud);
    }

    [Fact]
    public void ClaimedMailGiftAddsItsCoins()
    {
        // One mail with id 7 whose gift is 500 coins.
        StartServer("[{\"id\": 7, \"title\": \"Gift\", \"content\": \"For you\", \"time_send\": \"2026-12-01T09:00:00Z\", \"sent_by\": \"Team\", \"email_type\": 1, \"gift\": {\"coin\": 500}}]");
        LogIn();
        // Set after login, so the claim should take the balance from 100 to 600.
        PlayerPrefs.SetInt("PlayerCoins", 100);
        Program.LoadTables();
        var scene = Engine.BuildScene("UIManager", "EmailController", "EmailItem");
        // The claim shows this effect, which the built scene lacks.
        scene.OfType<UIManager>().Single().uiEffectHandle = Resources.Load<GameObject>("UI/GiftBox");
        EmailItem template = scene.OfType<EmailItem>().Single();
        // Hides the template so it is not mistaken for a received row.
        template.gameObject.SetActive(false);
        EmailController inbox = scene.OfType<EmailController>().Single();

        inbox.GetEmailItem();
        // Counts rows including inactive ones. Exactly one row means the single mail arrived.
        Assert.True(RunUntil(() => inbox.contentList.GetComponentsInChildren<EmailItem>(true).Length == 1));
        EmailItem row = inbox.contentList.GetComponentsInChildren<EmailItem>(true)[0];
        Assert.Equal(7, row.emailData.id);
        // Selects the row, so the claim below applies to mail 7.
        row.OnClicked();
        string tracked = null;
        // Captures the analytics line logged for the coin change.
        Action<LogType, string> log = (type, message) => { if (message.Contains("LogAppEvent CoinChange")) tracked = message; };
        Engine.Logged += log;
        inbox.OnClaimClicked();

        Assert.True(RunUntil(() => GameConstan.GetCoin() == 600));
        Engine.Logged -= log;
        // The tracked event must record the gift's type, the 500 change and the 600 balance after.
        Assert.Contains("\"change_type\":\"EMAIL_GIFT_REWARD\",\"desc\":\"null\",\"detail\":\"null\",\"value_change\":500,\"value_after\":600", tracked);
        int unread = -1;
        // The unread count arrives through a callback. It starts at -1 so that a reported 0 can be
        // told apart.
        Singleton<EmailManager>.Instance.HasEmailItem(n => unread = n);
        Assert.True(RunUntil(() => unread == 0));
    }

    [Fact]
    public void UnreachableServerFailsAndTheGameGoesOn()
    {
        // Binds port 0, reads the port it got, then releases it. The port was free moments ago and
        // now has no listener, so connections to it fail.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, "http://127.0.0.1:" + port);
        // Creates the handler without accepting the terms, so only the explicit login below runs.
        Assert.NotNull(SingletonPersistent<APIServerHandler>.Instance);

        RequestResult got = null;
        new APILoginByDevice(r => got = r).Send();
        Assert.True(RunUntil(() => got != null));
        DataSyncUtils.SetInt("PlayerCoins", 50);
        // Gives any sync attempt 120 frames to run and fail.
        Engine.RunUntil(() => false, 120);

        Assert.Equal(REQUEST_STATE.FAILED, got.state);
        Assert.Equal(0, DataLoginUtils.SyncUserId);
        Assert.Equal(50, GameConstan.GetCoin());
        // The coin change stays queued for a later sync after the failure.
        Assert.True(ChangeLogHelper.IsNeedSyc());
    }

    [Fact]
    public void FailedDatabaseDownloadKeepsTheShippedDatabase()
    {
        StartServer();
        // The field is static, so it is reset to 0 in finally.
        EasyDownloaderExample.remoteDBVersion = 2;
        try
        {
            EasyDownloaderExample.instance.StartDownload();
            Assert.True(RunUntil(() => !EasyDownloaderExample.instance.isDownloading));
        }
        finally
        {
            EasyDownloaderExample.remoteDBVersion = 0;
        }

        // No stored database path means the game keeps using the database it ships with.
        Assert.False(PlayerPrefs.HasKey(GameConstan.PATH_DATABASE));
    }

    /// <summary>A real number from the server's copy is stored as it is on a device whose locale writes a decimal comma.</summary>
    [Fact]
    public void ServerRealIsStoredAsItIsUnderADecimalCommaLocale()
    {
        // Cloned because the invariant culture is read-only. Its decimal separator becomes a comma
        // and its group separator a dot.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        var before = CultureInfo.CurrentCulture;
        // Swapped back in finally, so the comma culture can't leak into other tests.
        CultureInfo.CurrentCulture = comma;
        try
        {
            // Takes the value as a server double of 0.5. Under this culture, 0.5 must still be
            // stored as 0.5f, not misread through the comma format.
            APIServerUtils.SetKeyByDataType("valeMusic", 0.5);
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }

        Assert.Equal(0.5f, PlayerPrefs.GetFloat("valeMusic"));
    }

    [Fact]
    public void PullOntoAFreshHomeRestoresTheUpgradesAndTicketsButNotADeletedKey()
    {
        StartServer();
        PlayerPrefs.SetInt("Levels", 45);
        PlayerPrefs.SetInt("MexicanBurritoUp", 2);
        PlayerPrefs.SetInt("NUM_TICKET_ENDLESS", 5);
        PlayerPrefs.SetInt("LevelUp75", 3);
        LogIn();
        string lastSync = DataLoginUtils.SyncLastTime;
        // Deleted through DataSyncUtils, so the deletion itself is queued and pushed.
        DataSyncUtils.DeleteKey("LevelUp75");
        Assert.True(RunUntil(() => DataLoginUtils.SyncLastTime != lastSync && !ChangeLogHelper.IsNeedSyc()));

        // Wipes the local copy and restarts with default values, so everything asserted below must
        // come from the pull on login.
        PlayerPrefs.DeleteAll();
        Restart();
        SetData.InitValue();
        LogIn();

        Assert.Equal(45, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(2, MexicanData.BurritoUp);
        Assert.Equal(5, SupportEndless.GetTicketEndless());
        // The key deleted before the push must stay absent after the pull.
        Assert.False(PlayerPrefs.HasKey("LevelUp75"));
    }
}
