using System;
using System.Diagnostics;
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
        var terms = (TermsAndPolicyController)Engine.BuildScene("TermsAndPolicyController")[0];
        Engine.Step();
        Assert.True(terms.termsAndPolicyControllerPanel.activeSelf);

        terms.AcceptTermAndPolicyButton();
        Restart();

        terms = (TermsAndPolicyController)Engine.BuildScene("TermsAndPolicyController")[0];
        Engine.Step();
        Assert.False(terms.termsAndPolicyControllerPanel.activeSelf);
    }

    [Fact]
    public void StartWalksFromTheDownloadSceneThroughTheLoginToTheMapOfTheSavedProgress()
    {
        var server = new GameServer(null, null);
        server.Start(0);
        Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, server.Url);
        Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, server.Url);
        try
        {
            Program.Install(RepoData, DataPath);
            Program.LoadTables();
            PlayerPrefs.SetInt("Levels", 3);
            PlayerPrefs.SetInt("PlayerCoins", 1234);

            SceneManager.LoadScene(0);
            var clock = Stopwatch.StartNew();
            while (!(SceneManager.GetActiveScene().buildIndex == 2 && TopBarMap.instance != null && TopBarMap.instance.txtCoins.text != "")
                   && clock.Elapsed.TotalSeconds < 20)
            {
                Engine.Step();
                Thread.Sleep(5);
            }

            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(LoadData.instance);
            Assert.Equal(1, DataLoginUtils.SyncUserId);
            Assert.Equal("1234", TopBarMap.instance.txtCoins.text);
            Assert.True(GridMapControl.instance.dragLevel[2].unlock);
            Assert.False(GridMapControl.instance.dragLevel[3].unlock);

            // Typed lines: a tap on level 2, the call of level 3's button, then an object that isn't there.
            var typed = new System.IO.StringWriter();
            Console.SetOut(typed);
            var commands = new Commands(new System.IO.StringReader("click \"Level 2\"\nwait 2\ncall \"Level 3\" DragSelectLevel.ClickButton\nclick Nothing\nlook\n"));
            Assert.True(Engine.RunUntil(() => { commands.RunNext(); return GameSetting.Num_Levels == 2; }, 100));
            Assert.True(Engine.RunUntil(() => { commands.RunNext(); return GameSetting.Num_Levels == 3; }, 100));
            Assert.True(Engine.RunUntil(() => { commands.RunNext(); return typed.ToString().Contains("Look: scene 2 (Map)"); }, 100));
            Assert.Contains("Player: no active object Nothing", typed.ToString());
        }
        finally
        {
            Console.SetOut(new System.IO.StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            server.Stop();
            Environment.SetEnvironmentVariable(APIServerHandler.SERVER_URL_SETTING, null);
            Environment.SetEnvironmentVariable(DownloadAsset.FILES_URL_SETTING, null);
        }
    }
}
