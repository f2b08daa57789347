/*
 * Runs a popup that sells the accumulated coin total GameData.totalCoinPantry through the IAP
 * controller. On enable, it animates in, refreshes prices if the controller is initialized, and
 * picks text fitting by language. Start wires the buttons and polls CanOpenPantryPack every 0.5 s.
 * The buy button is enabled only when UIMapHandle reports the pack available and the stored coins
 * reach the threshold for the current level. When the pack is unavailable, the stored coins and
 * the "TIME_PANTRY" key are cleared. A successful purchase shows a gift box holding the coins and
 * tracks the change.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICoinIAP : MonoBehaviour
{
    public Image imgBlack;
    public GameObject panelObject;

    [SerializeField] Text txtPrice;
    [SerializeField] Text txtCoin;
    [SerializeField] Text txtContent;
    [SerializeField] Text txtCountDown;

    [SerializeField] Button btnBuy;
    [SerializeField] Button btnClose;

    [SerializeField] Sprite spriteButtonDisable;
    [SerializeField] Sprite spriteButtonEnable;

    public static UICoinIAP Instance { get; private set; }
    /// <summary>
    /// The first instance becomes Instance, and any later copy destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        this.transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });


        // Prices are refreshed only when initialization is done and the controller exists;
        // otherwise txtPrice keeps its previous text.
        if (IAPControler.isInitDone && IAPControler.instance)
        {
            IAPControler.instance.OnInitializedAgain();
            txtPrice.text = GameSetting.localPriceArray[19];
        }

        // Best-fit resizing is off for "JA" and "CN" and on for every other language.
        if (GameSupport.GameData.language == "JA" || GameSupport.GameData.language == "CN")
        {
            txtContent.resizeTextForBestFit = false;
        }
        else
        {
            txtContent.resizeTextForBestFit = true;
        }
    }

    void Start()
    {
        btnBuy.onClick.AddListener(OnClickBuyButton);
        btnClose.onClick.AddListener(ClosePopup);

        // The coin label is set here and afterwards changed only by OnResetData.
        txtCoin.text = GameData.totalCoinPantry.ToString();

        // The first call runs at once, then every 0.5 s, keeping the button state and countdown
        // text current while the popup is open.
        InvokeRepeating("CanOpenPantryPack", 0, 0.5f);
    }

    private void CanOpenPantryPack()
    {
        // When the "first_time_unlock_pantry" key exists the level 1 threshold applies, otherwise
        // level 2.
        if (UIMapHandle.Instance.pantryPackAvailable)
        {
            if (PlayerPrefs.HasKey("first_time_unlock_pantry"))
            {
                CanBuyPantryPrizeLevel(GameSetting.totalCoinPantryLevel1);
            }
            else
            {
                CanBuyPantryPrizeLevel(GameSetting.totalCoinPantryLevel2);
            }
        }
        else
        {
            // With the pack unavailable, the button is disabled and greyed, the message shows the
            // threshold with "\n" as argument {0}, and the stored coins are reset to 0.
            btnBuy.enabled = false;
            btnBuy.image.sprite = spriteButtonDisable;
            if (PlayerPrefs.HasKey("first_time_unlock_pantry"))
            {
                txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", GameSetting.totalCoinPantryLevel1);
            }
            else
            {
                txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", GameSetting.totalCoinPantryLevel2);
            }
            OnResetData();
        }

        txtCountDown.text = UIMapHandle.Instance.textCount;
    }

    /// <summary>
    /// With 500 stored coins and a threshold of 1000, the button is disabled and "ui_57" is
    /// formatted with "\n" and 1000; with 1000 or more, it is enabled and shows "ui_56".
    /// </summary>
    private void CanBuyPantryPrizeLevel(int levelPantryPrize)
    {
        if (GameData.totalCoinPantry >= levelPantryPrize)
        {
            btnBuy.enabled = true;
            btnBuy.image.sprite = spriteButtonEnable;
            txtContent.text = LocalizationText.GetText("ui_56");
        }
        else
        {
            btnBuy.enabled = false;
            btnBuy.image.sprite = spriteButtonDisable;
            txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", levelPantryPrize);
        }
    }

    private void OnCheckTimePassed()
    {
        // A missing "TIME_PANTRY" defaults to now, so timeSub is at most about zero and the reset
        // branch runs; a stored time still in the future keeps the button enabled.
        DateTime _TIME_STORED = DateTime.Parse(PlayerPrefs.GetString("TIME_PANTRY", DateTime.Now.ToString()));
        double timeSub = (_TIME_STORED - DateTime.Now).TotalSeconds;
        if (timeSub <= 0)
        {
            btnBuy.enabled = false;
            btnBuy.image.sprite = spriteButtonDisable;
            txtContent.text = string.Format(LocalizationText.GetText("ui_57"), "\n", GameSetting.totalCoinPantryLevel1);
            OnResetData();
        }
        else
        {
            btnBuy.enabled = true;
            btnBuy.image.sprite = spriteButtonEnable;
            txtContent.text = LocalizationText.GetText("ui_56");
        }
    }

    private void OnClickBuyButton()
    {
        // Without internet, no purchase starts and the no-internet popup is shown instead.
        if (SkeletonIRVExample.HasInternet())
        {
            IAPControler.instance.BuyProductID("com.fenroza.cookit.coinspack1");
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }

    /// <summary>
    /// The gift box gets the current coin total, and its callback deactivates the popup; the
    /// tracked coin event uses the same total.
    /// </summary>
    public void OnBuySucess()
    {
        ModelReward model = new ModelReward();
        model.coin = GameData.totalCoinPantry;
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, model, 8, () =>
        {
            this.gameObject.SetActive(false);
        });
        MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_PANTRY_PACK, "buy_pantry_pack", amount: GameData.totalCoinPantry);
    }

    /// <summary>
    /// Zeroes the stored coins, updates the label, deletes "TIME_PANTRY" and cancels any pending
    /// "OnCheckTimePassed" invoke.
    /// </summary>
    public void OnResetData()
    {
        GameData.totalCoinPantry = 0;
        txtCoin.text = GameData.totalCoinPantry.ToString();
        DataSyncUtils.DeleteKey("TIME_PANTRY");
        CancelInvoke("OnCheckTimePassed");
    }

    /// <summary>
    /// The popup is deactivated rather than destroyed, so its Start-time listeners stay in place
    /// for the next enable; the achievement check runs only after the close tween finishes.
    /// </summary>
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            LoadData.instance.OnCheckShowAchievementPopup();
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
