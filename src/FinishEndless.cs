/*
 * Runs the end-of-run screen for endless mode. On enable it makes sure time is running, pops the
 * panel in over a fading backdrop and sets the game state. On start it computes the final score,
 * updates the saved best and sends analytics. After a short delay ShowCharacter slides the
 * character in, builds the gift box from the per-stage reward tables and shows the continue
 * button. When the box calls back through CloseReward, ShowNumberReward counts up each nonzero
 * reward and hides the rest. The coinReward field is written by SetTextScore and read by both
 * reward paths, so the score must be set before the box is built.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class FinishEndless : MonoBehaviour
{
    /// <summary>
    /// Points at whichever instance ran Awake last.
    /// </summary>
    public static FinishEndless instance;
    [SerializeField] GameObject btnGreat;
    [SerializeField] GameObject _character;
    [SerializeField] Image imgBlack;

    [SerializeField] Text txtHightScore;
    [SerializeField] Text txtScore;
    [SerializeField] Text txtReward;

    /// <summary>
    /// Final score with bonus, set by SetTextScore in Start; the stage 7 and higher coin formula in
    /// both reward methods reads it.
    /// </summary>
    int coinReward = 0;
    int coinBonus = 0;

    [SerializeField] Text txtCoin;
    [SerializeField] Text txtGem;
    [SerializeField] Text txtHappy;
    [SerializeField] Text txtLolli;
    [SerializeField] Text txtServer;
    [SerializeField] Text txtTicket;
    [SerializeField] GameObject groupReward;

    GameObject box;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Invoke in Start runs on scaled time, so a timeScale left at 0 by a pause would keep
        // ShowCharacter from ever firing.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        btnGreat.SetActive(false);
        _character.SetActive(false);

        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) lets these DOTween animations play regardless of Time.timeScale; the
        // panel overshoots to startScale, then settles to realScale while the backdrop fades in.
        this.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            this.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });

        GameData.gameState = GameState.FINISH_ENDLESS;
        // A LevelEndless of 0 means no stage was reached, so the reward caption is hidden;
        // CreatBoxReward and ShowNumberReward also do nothing in that case.
        if (SupportEndless.LevelEndless > 0)
            txtReward.text = LocalizationText.GetText("ui_104") + " - " + LocalizationText.GetText("ui_210") + " " + SupportEndless.LevelEndless;
        else
            txtReward.gameObject.SetActive(false);

        groupReward.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // The 0.3 s delay lets the panel pop-in start first; SetTextScore runs right away, so
        // coinReward is ready before CreatBoxReward reads it.
        Invoke("ShowCharacter", 0.3f);
        SetTextScore();

        // When the run was the VIP tutorial, the flag is cleared and its leftover objects are
        // removed; the hand object is looked up by scene path and may be absent.
        if (TutorialVipEndless.isTutorial)
        {
            TutorialVipEndless.isTutorial = false;
            if (TutorialVipEndless.intance.gameObject)
                Destroy(TutorialVipEndless.intance.gameObject);

            GameObject des = GameObject.Find("Canvas/Panel/Customer/CharacterVipEndless(Clone)/handNoel");
            if (des)
                Destroy(des);
        }

        BackgroudMusic.Intance.Sound_GameWin();

        UnityAnalyticsManager.Endless_level_played(SupportEndless.indexRestaurant, SupportEndless.LevelEndless);
        MyFirebaseTracking.BoostSpent(BOOST_CHANCE_LOCATION.Endless);
        MyFirebaseTracking.BoostPurchase(BOOST_CHANCE_LOCATION.Endless);

        MyFirebaseTracking.LevelCompleteEndlessA();
        MyFirebaseTracking.LevelCompleteEndlessB();
        MyFirebaseTracking.LevelCompleteEndlessC();
    }

    private void SetTextScore()
    {
        // Integer math truncates the bonus: 250 coins at 10 percent gives 2500 / 100 = 25, so
        // coinReward becomes 275.
        coinBonus = GameSetting.Current_Coins * GameSetting.PercentTotalCoin / 100;

        coinReward = GameSetting.Current_Coins + coinBonus;

        // The comparison and the saved best both use the total with bonus, e.g. 275 beats a best
        // of 260 and 275 is stored as the new best.
        if (coinReward > SupportEndless.GetHightScoreEndless())
        {
            SupportEndless.SetHightScoreEndless(coinReward);
        }

        // The best is read back from storage, so the shown value is the stored one whether or not
        // it just changed.
        txtHightScore.text = SupportEndless.GetHightScoreEndless().ToString();
        txtScore.text = coinReward.ToString();
    }

    /// <summary>
    /// Slides the character up from below the screen in three steps, overshooting to -382, dipping
    /// to -410 and settling at -380. The gift box and continue button appear at once, without
    /// waiting for the motion.
    /// </summary>
    private void ShowCharacter()
    {
        _character.SetActive(true);
        _character.transform.localPosition = new Vector3(-350, -800, 1);
        LeanTween.moveLocal(_character, new Vector2(-350, -382), 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.moveLocal(_character, new Vector2(-350, -410), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
            {
                LeanTween.moveLocal(_character, new Vector2(-350, -380), 0.1f).setUseEstimatedTime(true)
                        .setOnComplete(() =>
                        {
                        });
            });
        });
        CreatBoxReward();
        btnGreat.SetActive(true);
    }

    #region Xử kí sự kiện
    // Chuyển Scene
    public void ClickGreat()
    {
        loadingDay(this.transform.root, 0, 2);
    }
    /// <summary>
    /// Only nextScene reaches GameSupportUI.OnLoadNextScene; the transform and timeAnimation
    /// arguments are not read.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);
    }
    #endregion

    #region Reward
    /// <summary>
    /// Builds one ModelReward from the tables at index LevelEndless - 1, so stage 1 reads entry 0,
    /// then hands it to the UI manager's gift box.
    /// </summary>
    private void CreatBoxReward()
    {
        Debug.LogError("CreatBoxReward");
        if (SupportEndless.LevelEndless == 0)
            return;

        ModelReward reward = new ModelReward();
        // Stages 1 to 6 give the flat table coin; from stage 7 a share of the score is added, e.g.
        // base 500 with 20 percent of 275 gives 500 + 5500 / 100 = 555.
        if (SupportEndless.LevelEndless < 7)
        {
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1];
        }
        else
        {
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] + coinReward * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100;
        }
        reward.whisk = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        reward.boostIce = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        reward.boostCake = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        reward.boostServe = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        reward.tickets = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];

        // CloseReward is passed as the first callback and leads to ShowNumberReward; the second
        // callback logs a nonzero whisk reward.
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(this.transform, reward, 7,
            () =>
            {
                CloseReward();
            }, () =>
            {
                if (reward.whisk > 0)
                {
                    ChangeLogHelper.AddChangeLog(EVENT_NAME.ENDLESS_LEVEL_REWARD, reward.whisk);
                    MyFirebaseTracking.WhiskChange(EVENT_NAME.ENDLESS_LEVEL_REWARD, null, null, reward.whisk);
                }
            });
        // The saved endless progress keys are removed once the box exists, which happens only when
        // a stage above 0 was reached.
        DataSyncUtils.DeleteKey("KEY_LEVEL_ENDLESS");
        DataSyncUtils.DeleteKey("COIN_EARN_ENDLESS");
        DataSyncUtils.DeleteKey("KEY_INDEX_RESTAURANT");

        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.LOLLIPOP, reward.boostCake);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.GROSERY, reward.boostServe);
        SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.HAPPY_HOUR, reward.boostIce);

        MyFirebaseTracking.BoostEarn(BOOST_CHANCE_LOCATION.Endless);
    }

    public void CloseReward()
    {
        ShowNumberReward();
    }

    /// <summary>
    /// Recomputes the same amounts as CreatBoxReward from the tables. The two coin formulas must
    /// stay identical, or the counted number will differ from what the box granted.
    /// </summary>
    private void ShowNumberReward()
    {
        if (SupportEndless.LevelEndless <= 0)
            return;

        groupReward.SetActive(true);

        int coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1];
        int gem = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        int happy = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        int lolli = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        int server = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        int ticket = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];

        if (SupportEndless.LevelEndless >= 7)
        {
            coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] + coinReward * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100;
        }

        // Each nonzero amount counts up from 0 on its text; a zero hides the text's parent, which
        // the scaling step below relies on.
        if (gem > 0)
            GameSupportUI.OnPlayCountEffect(0, gem, 1.5f, txtGem);
        else
            txtGem.transform.parent.gameObject.SetActive(false);

        if (coin > 0)
            GameSupportUI.OnPlayCountEffect(0, coin, 1.5f, txtCoin);
        else
            txtCoin.transform.parent.gameObject.SetActive(false);

        if (happy > 0)
            GameSupportUI.OnPlayCountEffect(0, happy, 1, txtHappy);
        else
            txtHappy.transform.parent.gameObject.SetActive(false);

        if (lolli > 0)
            GameSupportUI.OnPlayCountEffect(0, lolli, 1, txtLolli);
        else
            txtLolli.transform.parent.gameObject.SetActive(false);

        if (server > 0)
            GameSupportUI.OnPlayCountEffect(0, server, 1, txtServer);
        else
            txtServer.transform.parent.gameObject.SetActive(false);

        if (ticket > 0)
        {
            txtTicket.text = ticket.ToString();
            GameSupportUI.OnPlayCountEffect(0, ticket, 1, txtTicket);
        }
        else
            txtTicket.transform.parent.gameObject.SetActive(false);

        // Counts the active direct children of groupReward. Fewer than 2 scales the group to 1.3,
        // 2 to 4 scales it to 1.2, and 5 or more keeps its current scale.
        int count = 0;
        for (int i = 0; i < groupReward.transform.childCount; i++)
        {
            if (groupReward.transform.GetChild(i).gameObject.activeSelf)
                count++;
        }

        if (count < 2)
            groupReward.transform.localScale = new Vector3(1.3f, 1.3f, 1);
        else if (count < 5)
            groupReward.transform.localScale = new Vector3(1.2f, 1.2f, 1);

        // Coin analytics use the computed total, including the score share from stage 7 onward.
        if (coin > 0)
        {
            UnityAnalyticsManager.Endless_Level_Coin_Collected(coin);
            MyFirebaseTracking.CoinChange(EVENT_COIN.ENDLESS_LEVEL, "Stage " + SupportEndless.LevelEndless, null, coin);
        }

    }
    #endregion
}
