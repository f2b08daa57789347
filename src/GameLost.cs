using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lost-level screen. SaveLost records the loss (isGameLost) and takes the heart the level cost.
/// errorPlay is set when a mistake (burnt food) lost the level; erroEndless tells the endless loss
/// screen why an endless run stopped (1 burn, 2 bin, else a customer left).
/// </summary>
public class GameLost : MonoBehaviour
{
    public static GameLost intance;
    public static bool isGameLost;
    public static bool errorPlay;
    public static int erroEndless;

    public Text txtReason;

    /// <summary>Records the loss; it costs one heart and resets the complete-levels-without-failing goals.</summary>
    public static void SaveLost()
    {
        isGameLost = true;
        TimerHeart.Sub_1Heart();
        DailyTaskControl.OnCheckAndResetCompleteLevelWithoutFailing();
    }

    private void OnEnable()
    {
        intance = this;
        if (txtReason)
        {
            txtReason.text = GameSetting.typeError.ToString();
        }
        if (BackgroudMusic.Intance)
        {
            BackgroudMusic.Intance.Sound_GameLose();
        }
        MyFirebaseTracking.LevelLose();
        MyFirebaseTracking.LevelLoseA();
        MyFirebaseTracking.LevelLoseB();
        MyFirebaseTracking.LevelLoseC();
        MyFirebaseTracking.LevelEndStateCustomer("Lose");
        MyFirebaseTracking.LevelEndDishesOrder("Lose");
    }

    private void OnDisable()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    /// <summary>Plays the level again (same level and class), if a heart is left.</summary>
    public void ClickReplay()
    {
        SoundManager.instance.SoundButtonClick();
        if (GameConstan.GetHeart() <= 0 && !TimerHeart.CanInfiniteHeart())
        {
            MyFirebaseTracking.GamePlayNotStart();
            GameSetting.ShowBuyHeart();
            return;
        }
        // Its cost: the heart each loss takes; its attempt: LevelStart's count for this level and tier.
        MyFirebaseTracking.Level_Retry("Replay", 1, SupportTracking.levelPlayer[GameSetting.Num_Levels + "_" + GameSetting.Num_Class]);
        if (LoadData.instance)
        {
            LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
        }
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ClickBackMap()
    {
        SoundManager.instance.SoundButtonClick();
        GameManage.instance.backToMap();
    }
}
