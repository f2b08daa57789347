/*
 * Runs a lucky box popup that draws and credits a random reward as soon as it starts, and reveals
 * that reward only when the player opens the box. Start turns the configured percentages into
 * cumulative thresholds. It then grants the reward through randomLuckyBox, which hands boost draws
 * to randomBoost, and plays a pop-in animation followed by an idle squash loop. ShowReward stops
 * the loop, shows the reward icon and brings in the claim button, and ClosePopup animates
 * everything out and deactivates the popup. Boost rewards depend on the saved "Levels" value and
 * turn into coins below each level threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LuckyBox : MonoBehaviour {
    [SerializeField] Image iconReward;
    [SerializeField] Image iconLuckyBox;
    [SerializeField] Text numberClaim;
    [SerializeField] Text numberClaim2;
    [SerializeField] Sprite imgCoin
                    , imgGem
                    , boostX2
                    , boostTime
                    , boostNoFire
                    , boostIce
                    , boostCake
                    , boostServer
                    , box3
                    , open3;
    [SerializeField] GameObject Tutorial;
    [SerializeField] GameObject btnClaim;

    int level;
    public AudioSource audio;
    public AudioClip soundActive, soundOpen;
    /// <summary>
    /// Set by ShowReward; the idle squash loop in ScaleRuong checks it between tweens and stops
    /// once it is true.
    /// </summary>
    bool unScaleRuong;
    int checkTypeBox;
    /// <summary>
    /// The coin amount for every coin reward, including the fallbacks for boosts the player's level
    /// has not reached yet; read from rewardLuckyBox[3] in Start.
    /// </summary>
    int numberCoin;
    int percentCount;
    /// <summary>
    /// Cumulative upper bounds for the draw: percentBox[i] is the sum of configured percentages 0
    /// through i.
    /// </summary>
    private int[] percentBox = new int[9];

    void Start () {
        numberCoin = GameSetting.rewardLuckyBox[3];
        // For example, percentages 5, 10, 20 give thresholds 5, 15, 35. If the percentage array
        // has fewer than nine entries, the remaining thresholds all repeat the full total.
        for (int i = 0; i < percentBox.Length; i++) {
            percentCount = 0;
            for (int j = 0; j < GameSetting.percentRewardLuckyBox.Length; j++) {
                if (j <= i) {
                    percentCount += GameSetting.percentRewardLuckyBox [j];
                }
            }
            percentBox [i] = percentCount;
        }
        // The tutorial stays visible until ShowReward records this key.
        if (!PlayerPrefs.HasKey ("TutorialLuckyBox")) {
			Tutorial.SetActive (true);
        }
        PlayMusic(soundActive);
        // The popup's own trigger stays off until ShowReward turns it on after the box has been
        // opened.
        gameObject.GetComponent<EventTrigger>().enabled = false;
        // The reward is credited here, before the player taps the box, so ShowReward only displays
        // what was already granted.
        randomLuckyBox();
        // The intro scales from 0 to 1.2 in 0.5 s, then to 0.9 and back to 1. A last 0.2 s tween
        // to the same scale only serves as a pause before the idle loop starts.
        iconLuckyBox.transform.localScale = Vector3.zero;
        iconLuckyBox.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.5f).OnComplete(()=> {
            iconLuckyBox.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(() => {
                iconLuckyBox.transform.DOScale(new Vector3(1f, 1f, 1), 0.2f).OnComplete(() => {
                    iconLuckyBox.transform.DOScale(new Vector3(1f, 1f, 1), 0.2f).OnComplete(() => {
                        ScaleRuong();
                    });
                });
            });
        });
	}

    /// <summary>
    /// Each step starts in the previous one's OnComplete: the claim button hides, the reward icon
    /// rises to local y 330 and hides, and the box swells to 1.4 and shrinks to 0. The popup is
    /// deactivated after about 0.6 s.
    /// </summary>
    public void ClosePopup() {
        btnClaim.SetActive(false);
        iconReward.gameObject.transform.DOLocalMoveY(330, 0.2f).OnComplete(()=> {
            iconReward.gameObject.SetActive(false);
            iconLuckyBox.gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1), 0.2f).OnComplete(() => {
                iconLuckyBox.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.2f).OnComplete(()=> {
                    gameObject.SetActive(false);
                });
            });
        });
    }
    /// <summary>
    /// Draws 0 to 99 and splits it into three bands: 0 to 33 (34 values) for double coin, 34 to 66
    /// for fast cook, and 67 to 99 for no fire. A granted boost always gives rewardLuckyBox[5]
    /// uses.
    /// </summary>
    void randomBoost() {
        int randomBox = Random.Range(0, 100);
        if (randomBox <= 33)
        {
            // Each boost needs a minimum saved level (6 here, 19 and 12 below). Below that level
            // the player gets numberCoin coins instead, with the same coin tracking calls.
            if (PlayerPrefs.GetInt("Levels") >= 6)
            {
                iconReward.sprite = boostX2;
                GameConstan.AddNumberDoubleCoin(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
                SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.MONEY_MAKER, GameSetting.rewardLuckyBox[5]);
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;

                MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
            }
        }
        else if (randomBox <= 66)
        {
            if (PlayerPrefs.GetInt("Levels") >= 19)
            {
                iconReward.sprite = boostTime;
                GameConstan.AddNumberFastCook(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
                SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.FLASH_FRY, GameSetting.rewardLuckyBox[5]);
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;
                MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Levels") >= 12)
            {
                iconReward.sprite = boostNoFire;
                GameConstan.AddNumberNotFire(GameSetting.rewardLuckyBox[5]);
                numberClaim.text = "x" + GameSetting.rewardLuckyBox[5];
                SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.TEFLON, GameSetting.rewardLuckyBox[5]);
            }
            else
            {
                iconReward.sprite = imgCoin;
                GameConstan.AddCoin(numberCoin, true);
                UnityAnalyticsManager.Coin_earning(numberCoin);
                numberClaim.text = "x" + numberCoin;
                MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
            }
        }
    }

    /// <summary>
    /// Draws 0 to 99 and tests thresholds in order with &lt;=, so the first band covers 0 through
    /// percentBox[0]. With percentBox[0] = 5, values 0 to 5 (six values) win rewardLuckyBox[0]
    /// gems. percentBox[3] and percentBox[4] are never tested, so every draw above percentBox[2] up
    /// to percentBox[5] goes to randomBoost.
    /// </summary>
    void randomLuckyBox() {
        // Every draw shows the same closed box sprite.
        checkTypeBox = 3;
        iconLuckyBox.sprite = box3;
        int randomNumber = Random.Range(0, 100);
        if (randomNumber <= percentBox[0]) {
            iconReward.sprite = imgGem;
            GameConstan.AddGem(GameSetting.rewardLuckyBox[0], true);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.LUCKY_BOX_REWARD, GameSetting.rewardLuckyBox[0], string.Empty, string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.LUCKY_BOX_REWARD, null, null, GameSetting.rewardLuckyBox[0]);
            UnityAnalyticsManager.Whisk_earning(GameSetting.rewardLuckyBox[0]);

            numberClaim.text = "x" + GameSetting.rewardLuckyBox[0];
            SupportTracking.whisk_3star += GameSetting.rewardLuckyBox[0];
            UnityAnalyticsManager.Whisk_earning_play_level(GameSetting.rewardLuckyBox[0], GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
        }
        else
        {
            // The second gem band grants rewardLuckyBox[1] gems and adds them to the same whisk
            // trackers as the first band.
            if (randomNumber <= percentBox[1]) {
                iconReward.sprite = imgGem;
                GameConstan.AddGem(GameSetting.rewardLuckyBox[1], true);
                ChangeLogHelper.AddChangeLog(EVENT_NAME.LUCKY_BOX_REWARD, GameSetting.rewardLuckyBox[1], string.Empty, string.Empty);
                MyFirebaseTracking.WhiskChange(EVENT_NAME.LUCKY_BOX_REWARD, null, null, GameSetting.rewardLuckyBox[1]);

                numberClaim.text = "x" + GameSetting.rewardLuckyBox[1];
                UnityAnalyticsManager.Whisk_earning(GameSetting.rewardLuckyBox[1]);
                SupportTracking.whisk_3star += GameSetting.rewardLuckyBox[1];
                UnityAnalyticsManager.Whisk_earning_play_level(GameSetting.rewardLuckyBox[1], GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
            }
            else
            {
                // The plain coin band grants numberCoin.
                if (randomNumber <= percentBox[2]) {
                    iconReward.sprite = imgCoin;
                    GameConstan.AddCoin(numberCoin, true);
                    numberClaim.text = "x" + numberCoin;
                    UnityAnalyticsManager.Coin_earning(numberCoin);
                    MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                    UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
                }
                else
                {
                    if (randomNumber <= percentBox[5]) {
                        randomBoost();
                    }
                    else
                    {
                        // Cupcakes need saved level 8 and give rewardLuckyBox[6]; below that the
                        // player gets coins.
                        if (randomNumber <= percentBox[6]) {
                            if (PlayerPrefs.GetInt("Levels") >= 8)
                            {
                                iconReward.sprite = boostCake;
                                SupportCupcake.AddNumberCupcake(GameSetting.rewardLuckyBox[6]);
                                numberClaim.text = "x" + GameSetting.rewardLuckyBox[6];
                                SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.LOLLIPOP, GameSetting.rewardLuckyBox[6]);
                            }
                            else
                            {
                                iconReward.sprite = imgCoin;
                                GameConstan.AddCoin(numberCoin, true);
                                UnityAnalyticsManager.Coin_earning(numberCoin);
                                numberClaim.text = "x" + numberCoin;
                                MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                                UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
                            }
                        }
                        else
                        {
                            // The stop-time boost needs level 10 and gives rewardLuckyBox[7];
                            // below that the player gets coins.
                            if (randomNumber <= percentBox[7]) {
                                if (PlayerPrefs.GetInt("Levels") >= 10)
                                {
                                    iconReward.sprite = boostIce;
                                    GameConstan.AddNumberBoostStopTime(GameSetting.rewardLuckyBox[7]);
                                    numberClaim.text = "x" + GameSetting.rewardLuckyBox[7];
                                    SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.HAPPY_HOUR, GameSetting.rewardLuckyBox[7]);
                                }
                                else
                                {
                                    iconReward.sprite = imgCoin;
                                    GameConstan.AddCoin(numberCoin, true);
                                    numberClaim.text = "x" + numberCoin;
                                    UnityAnalyticsManager.Coin_earning(numberCoin);
                                    MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                                    UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
                                }
                            }
                            else
                            {
                                // Every draw above percentBox[7] ends here. At level 15 or higher
                                // it grants rewardLuckyBox[8] serve-fast boosts; below that it
                                // grants coins.
                                if (PlayerPrefs.GetInt("Levels") >= 15)
                                {
                                    iconReward.sprite = boostServer;
                                    GameConstan.AddNumberBoostServeFast(GameSetting.rewardLuckyBox[8]);
                                    numberClaim.text = "x" + GameSetting.rewardLuckyBox[8];
                                    SupportTracking.BoostChange(BOOST_CHANCE_TYPE.EARNED, BOOST_TYPE.GROSERY, GameSetting.rewardLuckyBox[8]);
                                }
                                else
                                {
                                    iconReward.sprite = imgCoin;
                                    GameConstan.AddCoin(numberCoin, true);
                                    numberClaim.text = "x" + numberCoin;
                                    UnityAnalyticsManager.Coin_earning(numberCoin);
                                    MyFirebaseTracking.CoinChange(EVENT_COIN.LUCKY_BOX_REWARD, null, null, numberCoin);
                                    UnityAnalyticsManager.Coin_earning_play_level(numberCoin, GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Alternates the box between 1.02×0.97 and 0.97×1.02, 0.7 s each, and calls itself again from
    /// the second tween's callback. Because the flag is checked only between tweens, a squash
    /// already running finishes before the loop ends.
    /// </summary>
    void ScaleRuong() {
        if (!unScaleRuong) {
            iconLuckyBox.transform.DOScale(new Vector3(1.02f, 0.97f, 1), 0.7f).OnComplete(() => {
                if (!unScaleRuong) {
                    iconLuckyBox.transform.DOScale(new Vector3(0.97f, 1.02f, 1), 0.7f).OnComplete(() => {
                        if (!unScaleRuong) {
                            ScaleRuong();
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// Called when the box is opened; it reveals the reward credited in Start and stops the idle
    /// loop.
    /// </summary>
    public void ShowReward() {
        unScaleRuong = true;
        if (Tutorial.activeSelf) {
			Tutorial.SetActive (false);
            // Records the key that Start checks, so the tutorial is not shown again.
            DataSyncUtils.SetInt("TutorialLuckyBox", 1);
        }
        SoundManager.instance.Sound_Open_Gift();
        iconLuckyBox.sprite = open3;
        // Turns off the box's trigger so it cannot be opened a second time, and turns on the
        // popup's trigger for the next tap.
        iconLuckyBox.gameObject.GetComponent<EventTrigger>().enabled = false;
        gameObject.GetComponent<EventTrigger>().enabled = true;
        iconReward.gameObject.SetActive(true);
        // Starting at x scale 0 makes the icon widen into view while it moves to local (0, 150)
        // and bounces through 1.2 and 0.9 to 1.
        iconReward.gameObject.transform.localScale = new Vector3(0, 1, 1);
        iconReward.gameObject.transform.DOLocalMove(new Vector3(0, 150, 0), 0.3f);
        iconReward.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f).OnComplete(()=> {
            iconReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(() => {
                iconReward.transform.DOScale(new Vector3(1f, 1f, 1), 0.25f);
            });
        });
        // The true argument runs the 0.2 s delay on unscaled time, so the claim button appears
        // even if the time scale is 0.
        DOVirtual.DelayedCall(0.2f, ()=> {
            ScaleButtonClaim();
        }, true);
    }

    /// <summary>
    /// Volume comes from the sound setting at the time of the call; changing it later does not
    /// affect a clip that is already playing.
    /// </summary>
    void PlayMusic(AudioClip clip) {
        audio.clip = clip;
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    /// <summary>
    /// The claim button pops in from scale 0 to 1.2 in 0.15 s, then to 0.9 and settles at 1.
    /// </summary>
    void ScaleButtonClaim() {
        btnClaim.gameObject.SetActive(true);
        btnClaim.transform.localScale = new Vector3(0, 0, 1);
        btnClaim.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.15f).OnComplete(() => {
            btnClaim.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f).OnComplete(()=> {
                btnClaim.transform.DOScale(new Vector3(1f, 1f, 1), 0.25f);
            });
        });
    }
}
