using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar of a level: the progress toward the target (coins or customers of STAR1), the XP gained,
/// the level timer and, in endless mode, the stage. It is also where a lost level is called.
/// </summary>
public class TopBar : MonoBehaviour
{
    public static TopBar instance;

    public Image imgCoin;
    public Text txtCoins;
    public Image imgXP;
    public Text txtXP;
    public Text txtTime;
    public Text txtStage;
    public GameObject tutorialCombo;
    public GameObject effectRoundUp;
    public GameObject gameLostEndless;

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

    private void Update()
    {
        if (txtTime && GameManage.instance && GameSetting.TIME_LEVEL > 0)
        {
            int seconds = Mathf.CeilToInt(GameManage.instance.timeLeft);
            txtTime.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
        }
    }

    /// <summary>Shows the progress toward the level's target (coins on coin levels, else customers).</summary>
    public void updateProgressCoin()
    {
        int score = GameSetting.LevelCoin() ? GameSetting.Current_Coins : GameSetting.Current_Cus;
        if (txtCoins)
        {
            txtCoins.text = score + "/" + GameSetting.STAR1;
        }
        if (imgCoin)
        {
            imgCoin.fillAmount = GameSetting.STAR1 > 0 ? Mathf.Clamp01((float)score / GameSetting.STAR1) : 1f;
        }
    }

    public void updateProcessXP(int bonus)
    {
        GameSetting.Current_XP += bonus;
        if (txtXP)
        {
            txtXP.text = GameSetting.Current_XP.ToString();
        }
    }

    /// <summary>The level is lost (burnt food, bin, a customer left, or time out) unless it is already over.</summary>
    public void CallGameLost()
    {
        if (GameManage.instance && !GameManage.instance.isEnd)
        {
            GameManage.instance.LevelLost();
        }
    }

    /// <summary>
    /// The endless run stops on an error: erroEndless tells GameLostEndless what happened (1 burn, 2
    /// bin, 0 a customer left), which offers to continue for coins.
    /// </summary>
    public void CallGameLostEndless()
    {
        if (gameLostEndless && gameLostEndless.activeSelf)
        {
            return;
        }
        GameLost.erroEndless = GameSetting.typeError == GameSetting.TypeError.NoBurn ? 1 : GameSetting.typeError == GameSetting.TypeError.NoTrash ? 2 : 0;
        if (gameLostEndless)
        {
            gameLostEndless.SetActive(true);
        }
        else if (EndlessManager.instance)
        {
            EndlessManager.instance.ShowPopupFinish();
        }
    }

    public void SetStageEndlessStart()
    {
        if (txtStage)
        {
            txtStage.text = (SupportEndless.LevelEndless + 1).ToString();
        }
    }

    /// <summary>A new endless stage is reached.</summary>
    public void PlayEffectRoundUpEndless()
    {
        SetStageEndlessStart();
        if (effectRoundUp)
        {
            effectRoundUp.SetActive(false);
            effectRoundUp.SetActive(true);
        }
    }

    public void ActiveTutorialCombo()
    {
        if (tutorialCombo)
        {
            tutorialCombo.SetActive(true);
        }
    }

    public void RemoveTutorialCombo()
    {
        if (tutorialCombo)
        {
            tutorialCombo.SetActive(false);
        }
        DataSyncUtils.SetInt("TutorialCombo", 1);
    }
}
