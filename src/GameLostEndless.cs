/*
 * Runs the loss screen of an endless run. OnEnable pauses time and music, and computes the
 * continue price and earned gems from GameSetting.numCusDone. It also shows the icon for the loss
 * cause held in GameLost.erroEndless and stores a per-level high score. ButtonBuy pays the price
 * to resume; for cause 1 it also clears every round and square pan, and without enough coins it
 * opens the coin shop or a no-internet popup. BackMap banks the run's coins and loads scene 2
 * through LoadNewScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLostEndless : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable, so it is set only once the screen has been shown.
    /// </summary>
    public static GameLostEndless intance;

    [SerializeField]
    private AudioSource audio;

    [SerializeField]
    private Text txtEarnedCoin;

    [SerializeField]
    private Text txtEarnedGem;

    [SerializeField]
    private Text txtBuyCoin;

    [SerializeField]
    private Text txtBuyCoinAfter;

    [SerializeField]
    private Text txtLostGem;

    [SerializeField]
    private Text txtLostGem1;

    [SerializeField]
    private GameObject iconFire;

    [SerializeField]
    private GameObject iconAngry;

    [SerializeField]
    private GameObject iconBin;

    [SerializeField]
    private GameObject backMapEl;

    private int numberCoin;

    protected GameManage _manage;

    /// <summary>
    /// Finds GameManage on the object tagged "GameController" on first use and caches it.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }

            return _manage;
        }
    }

    private void OnEnable()
    {
        intance = this;
        BackgroudMusic.Intance.PauseMusic();
        audio.volume = SettingSoundMusic.volumSound;
        // The price is computed before the labels so txtBuyCoin shows the amount ButtonBuy will
        // charge.
        numberCoin = CaculateNumCoin(GameSetting.numCusDone);
        // A time scale of 0 freezes time-scaled gameplay. ButtonBuy and BackMap both set it back
        // to 1.
        Time.timeScale = 0;
        GameSetting._gameState = GameSetting.GameState.isPause;
        txtEarnedCoin.text = GameSetting.Current_Coins.ToString();
        txtEarnedGem.text = CaculateGemEarn(GameSetting.numCusDone).ToString();
        txtBuyCoin.text = numberCoin.ToString();
        // Cause 1 shows the fire icon, cause 2 the bin icon, and any other value the angry icon.
        if (GameLost.erroEndless == 1)
        {
            iconFire.SetActive(true);
            iconAngry.SetActive(false);
            iconBin.SetActive(false);
        }
        else if (GameLost.erroEndless == 2)
        {
            iconFire.SetActive(false);
            iconAngry.SetActive(false);
            iconBin.SetActive(true);
        }
        else
        {
            iconFire.SetActive(false);
            iconAngry.SetActive(true);
            iconBin.SetActive(false);
        }

        backMapEl.SetActive(false);
        // The high score key combines a prefix with the level number, and it is written only when
        // this run's coins beat the stored value.
        if (GameSetting.Current_Coins > PlayerPrefsX.GetInt("highScoreLevel" + GameSetting.Num_Levels, 0))
        {
            PlayerPrefs.SetInt("highScoreLevel" + GameSetting.Num_Levels, GameSetting.Current_Coins);
        }
    }

    void Start()
    {
    }

    public void ButtonBuy()
    {
        if (GameConstan.GetCoin() >= numberCoin)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            this.gameObject.SetActive(false);
            // Raising numBuyEl makes the next loss in this run double the price.
            GameConstan.AddCoin(-numberCoin, true);
            UnityAnalyticsManager.Coin_spending(numberCoin);
            GameSetting.numBuyEl++;
            Time.timeScale = 1;
            BackgroudMusic.Intance.PlayMusic();
            // A cause-1 loss also empties the pans before play resumes. Burn flags and clocks are
            // cleared, pan states are zeroed, the children under "Meat" or "Sausage" are
            // destroyed, and those containers are hidden.
            if (GameLost.erroEndless == 1)
            {
                GameSetting.hasBurn = false;
                for (var i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    Manage.Clock_Round[i].SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + i] = 0;
                    var script = Manage.Round_Pan[i].GetComponent<DragButton>();
                    script.burn = false;
                    script.MeatCompletel = false;
                    foreach (Transform item in script.transform.Find("Meat"))
                    {
                        Destroy(item.gameObject);
                    }

                    script.transform.Find("Meat").gameObject.SetActive(false);
                }

                for (var i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    Manage.Clock_Square[i].SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + i] = 0;
                    var script = Manage.Square_Pan[i].GetComponent<DragButton>();
                    script.burn = false;
                    script.SucsageComplete = false;
                    script.transform.Find("Sausage").gameObject.SetActive(false);
                    // Hiding the container before destroying its children is harmless, since
                    // Destroy takes effect at the end of the frame.
                    foreach (Transform item in script.transform.Find("Sausage"))
                    {
                        Destroy(item.gameObject);
                    }
                }
            }
        }
        else
        {
            BuyCoin();
        }
    }

    public void ButtonBackMap()
    {
        BackMap();
    }

    public void BackMap()
    {
        // Marks a lost endless level in synced data and in GameConstan. It then adds the run's
        // coins to the wallet.
        DataSyncUtils.SetInt("LostEndlessLV", 1);
        GameConstan.LostEndlessLV = true;
        GameConstan.AddCoin(GameSetting.Current_Coins, true);
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }

        Time.timeScale = 1;
        // With a wait of 0 seconds, the loading screen appears and scene 2 starts loading straight
        // away.
        loadingDay(transform.root, 0, 2);
    }

    /// <summary>
    /// Price of the next continue. The first continue costs Coin1Endless when 50 or fewer customers
    /// were served, or Coin2Endless above that. Each later continue doubles the last price; for
    /// example 100 becomes 200, then 400. numBuyEl counts the run's continues (ButtonBuy) from 1;
    /// GameManage.StartLevel resets it for a new run.
    /// </summary>
    int CaculateNumCoin(int numCus)
    {
        // A run that has not bought yet still has numBuyEl at 0, so it is treated as the first
        // purchase.
        if (GameSetting.numBuyEl == 0)
        {
            GameSetting.numBuyEl = 1;
        }
        if (numCus <= 50)
        {
            if (GameSetting.numBuyEl == 1) // tieng mua tiep el dau tien
            {
                GameSetting.numCoiBuyEl = GameSetting.Coin1Endless;
            }
            else
            {
                GameSetting.numCoiBuyEl *= 2;
            }
        }
        else
        {
            if (GameSetting.numBuyEl == 1)
            {
                GameSetting.numCoiBuyEl = GameSetting.Coin2Endless;
            }
            else
            {
                GameSetting.numCoiBuyEl *= 2;
            }
        }

        return GameSetting.numCoiBuyEl;
    }

    public void BuyCoin()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            GameManage.instance.coinsPopupShow();
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }

    int CaculateGemEl(int numCus)
    {
        // Groups customers in waves of 25. Waves 0 to 2 give 0 gems, 3 gives 1, 4 gives 2, and 5
        // or more give 2 × wave − 7. For example, 150 customers make wave 6 and 5 gems.
        int wave = numCus / 25;
        if (wave < 3)
        {
            return 0;
        }

        if (wave < 4)
        {
            return 1;
        }

        if (wave < 5)
        {
            return 2;
        }

        return (2 * wave) - 7;
    }

    int CaculateGemEarn(int numCus)
    {
        // Waves 2 to 4 give Gem1Endless × (wave − 1). Beyond 4, the result is (wave − 4) ×
        // Gem2Endless − 3 × Gem1Endless. For example, with Gem1Endless 1 and Gem2Endless 3, 150
        // customers (wave 6) give 2 × 3 − 3 = 3.
        int wave = numCus / 25;
        if (wave >= 2 && wave <= 4)
        {
            return GameSetting.Gem1Endless * (wave - 1);
        }

        if (wave > 4)
        {
            return (wave - 4) * GameSetting.Gem2Endless - GameSetting.Gem1Endless * 3;
        }

        return 0;
    }

    int CaculateLostGem(int numCus)
    {
        // Under 25 customers, the result is 0. From 25 to 124 it is Gem1Endless, and from 125 up
        // it is Gem2Endless.
        if (numCus < 25)
        {
            return 0;
        }

        if (numCus < 125)
        {
            return GameSetting.Gem1Endless;
        }

        return GameSetting.Gem2Endless;
    }

    IEnumerator LoadNewScene(int time, int idScene)
    {
        // The loading prefab is placed under the object named "Canvas". WaitForSeconds uses scaled
        // time, which is why BackMap restores the time scale first.
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        // Passes the operation to the loading animation so it can follow its progress.
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Runs the coroutine on this object, so the loss screen must stay active until the scene
    /// changes.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        StartCoroutine(LoadNewScene(timeAnimation, nextScene));
    }
}
