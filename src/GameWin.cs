using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Win screen of a level. SaveWin stores the result: the level's stars ("LevelUp" + level) become
/// the class just won (1 to 3), new stars are added to "PlayerStar", and winning the newest level
/// opens the next one ("Levels"); the win is counted for the weekend quest, the shop's daily gift,
/// the daily happiness and the daily goals. The screen shows the stars and pays the coins earned;
/// the x2 offer (AdGameWin) shows within its watch limit, and a three-star win opens the lucky box.
/// </summary>
public class GameWin : MonoBehaviour
{
    public static GameWin intance;

    public Text txtTotalCoin;
    public Text txt2x;
    public GameObject[] stars;
    public AdGameWin adGameWin;
    public LuckyBox luckyBox;

    /// <summary>Stores a won level: its stars, the player's star total and the next level opened.</summary>
    public static void SaveWin()
    {
        int level = GameSetting.Num_Levels;
        int before = PlayerPrefsX.GetInt("LevelUp" + level, 0);
        int after = Mathf.Clamp(GameSetting.Num_Class, 1, 3);
        if (after > before)
        {
            DataSyncUtils.SetInt("LevelUp" + level, after);
            GameConstan.AddStar(after - before);
        }
        if (level >= GameConstan.GetLevelOpen() && level < 250)
        {
            DataSyncUtils.SetInt("Levels", level + 1);
        }
        QuestWeekendManager.totalWinLevel++;
        ShopManager.totalWinLevel++;
        GameSupport.GameData.countTotalWinLevel++;
        DailyTaskControl.DailyGoalCompleteLevelWithoutFailing();
    }

    private void OnEnable()
    {
        intance = this;
        Time.timeScale = 1f;
        int count = PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 0);
        for (int i = 0; stars != null && i < stars.Length; i++)
        {
            stars[i].SetActive(i < count);
        }
        if (txt2x)
        {
            txt2x.gameObject.SetActive(false);
        }
        if (txtTotalCoin)
        {
            OnPlayCountEffect(0, GameSetting.Current_Coins, 0.5f, txtTotalCoin);
        }
        if (BackgroudMusic.Intance)
        {
            BackgroudMusic.Intance.Sound_GameWin();
        }
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        if (adGameWin && AdGameWin.CheckEnableButtonWatchAds())
        {
            adGameWin.gameObject.SetActive(true);
        }
        AdGameWin.AddLevelShowWatchAds();
        if (luckyBox && GameSetting.Num_Class == 3)
        {
            luckyBox.gameObject.SetActive(true);
        }
        MyFirebaseTracking.LevelComplete();
        MyFirebaseTracking.LevelCompleteA();
        MyFirebaseTracking.LevelCompleteB();
        MyFirebaseTracking.LevelCompleteC();
        MyFirebaseTracking.LevelEndStateCustomer("Win");
        MyFirebaseTracking.LevelEndDishesOrder("Win");
    }

    private void OnDisable()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    /// <summary>Counts txt up from one number to another.</summary>
    public static void OnPlayCountEffect(int from, int to, float duration, Text txt)
    {
        GameSupport.GameSupportUI.OnPlayCountEffect(from, to, duration, txt);
    }

    /// <summary>Back to the map.</summary>
    public void ClickContinue()
    {
        SoundManager.instance.SoundButtonClick();
        GameManage.instance.backToMap();
    }
}
