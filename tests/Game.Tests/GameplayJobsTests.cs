using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The other gameplay jobs: pause/resume/restart/quit, boosters chosen before a level and used in it,
/// the lucky box, the first day's tutorial, the burger's drink (levels opened through the player's tables).
/// </summary>
public class GameplayJobsTests : LevelTest
{
    /// <summary>Serves each waiting customer a finished burger (as the kitchen makes it) until the level is won.</summary>
    static void ServeUntilWon()
    {
        while (GameWin.intance == null)
        {
            PlayerController customer = Customer();
            GameObject.Find("Dish 1").GetComponent<DragOderFood>().idFood = customer.idFood[0];
            Tap("Dish 1");
            Engine.RunUntil(() => GameWin.intance != null, 120);
        }
    }

    [Fact]
    public void PauseFreezesResumeTurnsOnTheBoosterChosenInPauseRestartReopensTheRestaurantAndQuitCostsAHeart()
    {
        DataSyncUtils.SetInt("numberDoubleCoin", 1);
        DataSyncUtils.SetInt("PlayerHeart", 3);
        DataSyncUtils.SetInt("Levels", 192);
        PlayerPrefs.SetInt("TutorialLettuce", 1); // the seafood tutorial seen
        GameManage manage = Play(192);
        PlayerController customer = Customer();
        manage.OnPauseGame(true);
        float patience = customer._timeLeft;
        float levelTime = manage.timeLeft;
        for (int i = 0; i < 60; i++) Engine.Step();
        Assert.Equal(patience, customer._timeLeft);
        Assert.Equal(levelTime, manage.timeLeft);
        Object.FindObjectOfType<BoostDoubleCoin>().ClickUsed();
        Object.FindObjectOfType<PauseGameControll>().ContinusGame();
        Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        Assert.True(GameConstan.doubleCoin);
        Assert.Equal(0, GameConstan.GetNumberDoubleCoin());
        Assert.Equal(1, DailyTaskControl.GetScoreDaily(DailyType.Type1));
        Engine.Step();
        Assert.True(customer._timeLeft < patience);

        // Restart: the seafood level opens the seafood scene again, the booster off.
        manage.OnPauseGame(true);
        Object.FindObjectOfType<PauseGameControll>().ResetGame();
        Engine.Step();
        Assert.Equal(17, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(manage, GameManage.instance);
        Assert.False(GameConstan.doubleCoin);

        // Quit: the prompt's yes spends a heart and goes back to the map.
        Engine.Step();
        GameManage.instance.OnPauseGame(true);
        Object.FindObjectOfType<PauseGameControll>().ClickBackMap();
        GameObject.Find("Canvas/Panel/LostHeart(Clone)").GetComponent<PauseGameControll>().BackWorldMap();
        Assert.Equal(2, GameConstan.GetHeart());
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 600));
    }

    [Fact]
    public void QuittingThePlayerDuringAPausedLevelEndsWithNoException()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        Play(1).OnPauseGame(true);
        var errors = new List<string>();
        System.Action<LogType, string> log = (type, line) => { if (type == LogType.Exception) errors.Add(line); };
        Engine.Logged += log;
        try { Restart(); }
        finally { Engine.Logged -= log; }
        Assert.Empty(errors);
    }

    [Fact]
    public void InLevelBoostersAreBoughtAndServeTheCustomerOrStopTheirTime()
    {
        DataSyncUtils.SetInt("PlayerGems1", 50);
        DataSyncUtils.SetInt("BoostFastFood", 0);
        DataSyncUtils.SetInt("NumberCupcake", 1);
        DataSyncUtils.SetInt("BoostTimeCharacter", 1);
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        Play(1);
        PlayerController customer = Customer();
        var groceries = Object.FindObjectOfType<BoostServeFast>();
        groceries.ClickUse();
        Engine.Step();
        Object.FindObjectOfType<BuyBoostServeFast>().ClickBuyBoost();
        Assert.Equal(45, GameConstan.GetGem());
        groceries.ClickUse();
        Assert.True(customer.isDone);
        Assert.Equal(0, GameConstan.GetNumberBoostServeFast());

        customer = Customer();
        Tap("Lollipop");
        Assert.True(customer.isDone);
        Assert.Equal(0, GameConstan.GetNumberCupcake());

        customer = Customer();
        Object.FindObjectOfType<BoostStopTime>().ClickUse();
        float patience = customer._timeLeft;
        for (int i = 0; i < 60; i++) Engine.Step();
        Assert.Equal(patience, customer._timeLeft);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { DailyType.Type24, DailyType.Type17, DailyType.Type16 }.Select(DailyTaskControl.GetScoreDaily));
    }

    [Fact]
    public void LuckyBoxOpensOnAThreeStarWinGrantsItsDrawAndOpensOnATap()
    {
        int[] rewards = GameSetting.rewardLuckyBox, weights = GameSetting.percentRewardLuckyBox;
        try
        {
            // Every draw is the first reward, 5 whisks.
            GameSetting.rewardLuckyBox = new[] { 5, 10, 0, 100, 0, 1, 1, 1, 1 };
            GameSetting.percentRewardLuckyBox = new[] { 100, 0, 0, 0, 0, 0, 0, 0, 0 };
            DataSyncUtils.SetInt("PlayerGems1", 3);
            PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
            Play(1, 3);
            ServeUntilWon();
            var box = Object.FindObjectOfType<LuckyBox>();
            Assert.NotNull(box);
            Engine.Step();

            Assert.Equal(8, GameConstan.GetGem());
            Assert.True(GameObject.Find("LuckyBox/Tutorial").activeSelf);
            box.ShowReward();
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialLuckyBox"));
            Assert.True(Engine.RunUntil(() => GameObject.Find("LuckyBox/btnClaim") != null, 60));
            box.ClosePopup();
            Assert.True(Engine.RunUntil(() => !box.gameObject.activeSelf, 120));
            Assert.Equal(8, GameConstan.GetGem());
        }
        finally
        {
            GameSetting.rewardLuckyBox = rewards;
            GameSetting.percentRewardLuckyBox = weights;
        }
    }

    [Fact]
    public void BoostersChosenBeforeALevelAreSpentAtItsStartAndWorkInTheKitchen()
    {
        DataSyncUtils.SetInt("numberNotFire", 1);
        DataSyncUtils.SetInt("numberFastCook", 1);
        GameSetting.Num_Levels = 12;
        // The level screen's toggles.
        var screen = Engine.BuildScene("SoundManager", "NotFireBoost", "BoostFastCook");
        ((NotFireBoost)screen[1]).ClickUsed();
        ((BoostFastCook)screen[2]).ClickUsed();
        Assert.True(GameConstan.notFire && GameConstan.fastCooking);

        Play(12);
        Engine.Step();
        Assert.Equal(0, GameConstan.GetNumberNotFire());
        Assert.Equal(0, GameConstan.GetNumberFastCook());
        Tap("Meat");
        // Flash fry: half the pan's cooking time of the upgrade rows (4 s).
        Assert.Equal(2f, GameObject.Find("Kitchen/Pan 1/Clock").GetComponent<TimeCooking>()._timeNum);
        var pan = GameObject.Find("Pan 1").GetComponent<DragButton>();
        Assert.True(Engine.RunUntil(() => pan.MeatCompletel, 180));
        // Teflon: the meat waits in the pan without burning.
        for (int i = 0; i < 1200; i++) Engine.Step();
        Assert.False(pan.burn);
        Assert.False(GameSetting.hasBurn);
    }

    /// <summary>A fresh home's burger level 1: its tutorial is played by taps on what it points at (its screens' buttons
    /// between) to its end, the burger it teaches served from its own dish, and it is saved as done.</summary>
    [Fact]
    public void FirstDayTutorialIsPlayedByTapsToItsEnd()
    {
        Play(1);
        PlayerController customer = Customer();
        var tutorial = GameObject.Find("Canvas/Panel/Tutorial").GetComponent<TutorialController>();
        Assert.True(TutorialController.isTutorial);
        tutorial.SetStep(0);
        Tap("Bun");
        Tap("Meat");
        Assert.True(Engine.RunUntil(() => TutorialController.CurrentStep == 3, 600));
        Tap("hand");
        Tap("Cheese");
        Tap("btnDish1");
        Assert.True(customer.isDone);
        Assert.Equal(0, GameObject.Find("Dish 1").GetComponent<DragOderFood>().idFood);
        tutorial.FinishTutorialDay1();
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay1"));
        Assert.True(Engine.RunUntil(() => GameManage.instance.CountCus == 2, 600));
    }

    [Fact]
    public void BurgerColaOrderIsServedByATapOnTheSoda()
    {
        PlayerPrefs.SetInt("TutorialDay1", 1); // the first day's tutorial seen
        Play(1);
        IndexFood.listOrderFood = IndexFood.listOrderFoodSave = new List<int> { 2 }; // the level's orders: a cola
        PlayerController customer = Customer();
        Assert.True(Engine.RunUntil(() => GameObject.Find("Soda").GetComponent<DragOderFood>().idFood == 8, 600));
        Tap("Soda");
        Assert.True(customer.isDone);
        Assert.True(GameObject.Find("Kitchen/Soda/Clock").activeSelf);
    }
}
