/*
 * Runs the popup that buys one upgrade level for a product and plays the feedback afterwards.
 * OnEnable resets the panel and scales it in; Upgrade first closes it, then checks the grade cap
 * of 3 and whether coins and gems cover the price or a convert flag on dragProduct is set. A
 * purchase raises the matching GameSetting grade, stores it through DataSyncUtils and either
 * charges or clears the flag. Every DragProductUpgrade4 in the scene is then refreshed, and the
 * one whose idProduct matches idProductItem gets a pulse and star effect. When the price is not
 * covered, the convert popup opens instead.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class SetInfoProduct4 : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every enable, so it points at the panel that was enabled last.
    /// </summary>
    public static SetInfoProduct4 instance;
    public Product_Type4 _typeName;
    /// <summary>
    /// New cooking time written only by the PanSushi, PanSoup and TeaMachine cases, as TimeRice,
    /// TimeSoup and TimeTea.
    /// </summary>
    public int setNew;
    /// <summary>
    /// Coin and gem prices must both be covered in the same check; neither can make up for the
    /// other there.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Reset in OnEnable and set only inside a purchase branch; it decides whether Upgrade runs the
    /// success or the failure handling after the switch.
    /// </summary>
    private bool buySuccessful = false;
    public Text nameItem;
    /// <summary>
    /// Compared with each DragProductUpgrade4.idProduct to pick the one item that gets the upgrade
    /// effect.
    /// </summary>
    public int idProductItem;
    [SerializeField] private GameObject buyCoin, buyGem, bgBlack, panelObject;
    [SerializeField] private Button btnUprgade;
    
    /// <summary>
    /// Supplies the isBuyConvert flag that lets a purchase go through without the price check, and
    /// the convert popup shown on failure.
    /// </summary>
    public DragProductUpgrade4 dragProduct;
    private void OnEnable()
    {
        instance = this;
        buySuccessful = false;
        // Upgrade disables the button to block a second tap while it runs, so it is enabled again
        // each time the panel reopens.
        btnUprgade.enabled = true;
        bgBlack.SetActive(true);
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        // Two-stage open: from zero to startScale with an OutBack overshoot, then on to realScale;
        // SetUpdate(true) runs both on unscaled time, so they play while the game is paused.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack)
            .SetUpdate(true).OnComplete(() =>
            {
                panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            });
    }

    public void Upgrade()
    {
        // Stays disabled for the rest of this call; only the failure branch or the next OnEnable
        // enables it again.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        var gradeProduct = 0;
        // The panel closes before the outcome is known, so it scales out and deactivates on
        // success and failure alike.
        Closed();
        // Each case repeats one pattern on its own grade field and storage key; a new product
        // needs a case here or it is neither charged nor upgraded.
        switch (_typeName)
        {
             
            case Product_Type4.PanSushi:
                // At grade 3 the method returns at once, so nothing is charged and none of the
                // code after the switch runs.
                if (GameSetting.PanSushiUp == 3) return;
                // For example, a price of 200 coins and 0 gems with 150 coins fails unless
                // isBuyConvert is already set.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    // The grade is stored before the charge, and the new rice time is kept both in
                    // storage and in GameSetting.
                    GameSetting.PanSushiUp += 1;
                    DataSyncUtils.SetInt("PanSushiUp", GameSetting.PanSushiUp);
                    DataSyncUtils.SetInt("TimeRice", setNew);
                    GameSetting.TimeRice = setNew;
                    // With the convert flag set the price is not charged here, and clearing the
                    // flag limits it to this one upgrade.
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }

                    buySuccessful = true;
                    gradeProduct = GameSetting.PanSushiUp;
                }
                else
                {
                    // When the price is not covered and no convert flag is set, nothing changes
                    // and the convert popup opens.
                    dragProduct.ShowConvertPopup();
                }
                    
                break;
            case Product_Type4.PanSoup:
                if (GameSetting.PanSoupUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.PanSoupUp += 1;
                    DataSyncUtils.SetInt("PanSoupUp", GameSetting.PanSoupUp);
                    DataSyncUtils.SetInt("TimeSoup", setNew);
                    GameSetting.TimeSoup = setNew;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.PanSoupUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.DishSushi:
                // The grade field is Dish_Bugger_Num but it is stored under the key "DishSushiUp",
                // so anything reading it back must use that key.
                if (GameSetting.Dish_Bugger_Num == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num += 1;
                    DataSyncUtils.SetInt("DishSushiUp", GameSetting.Dish_Bugger_Num);
                    buySuccessful = true;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    gradeProduct = GameSetting.Dish_Bugger_Num;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            // This case and the ones below up to Tea change only the grade, with no cooking time.
            case Product_Type4.Rice:
                if (GameSetting.RiceUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.RiceUp += 1;
                    DataSyncUtils.SetInt("RiceUp", GameSetting.RiceUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.RiceUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Soup:
                if (GameSetting.SoupUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SoupUp += 1;
                    DataSyncUtils.SetInt("SoupUp", GameSetting.SoupUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.SoupUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Seaweed:
                if (GameSetting.SeaweedUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SeaweedUp += 1;
                    DataSyncUtils.SetInt("SeaweedUp", GameSetting.SeaweedUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.SeaweedUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Tuna:
                if (GameSetting.TunaUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TunaUp += 1;
                    DataSyncUtils.SetInt("TunaUp", GameSetting.TunaUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.TunaUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Salmon:
                if (GameSetting.SalmonUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SalmonUp += 1;
                    DataSyncUtils.SetInt("SalmonUp", GameSetting.SalmonUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.SalmonUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                    
                break;
            case Product_Type4.Avocado:
                if (GameSetting.AvocadoUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.AvocadoUp += 1;
                    DataSyncUtils.SetInt("AvocadoUp", GameSetting.AvocadoUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.AvocadoUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Wasabi:
                if (GameSetting.WasabiUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.WasabiUp += 1;
                    DataSyncUtils.SetInt("WasabiUp", GameSetting.WasabiUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.WasabiUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Ginger:
                if (GameSetting.GingerUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.GingerUp += 1;
                    DataSyncUtils.SetInt("GingerUp", GameSetting.GingerUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.GingerUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Onion:
                if (GameSetting.OnionUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.OnionUp += 1;
                    DataSyncUtils.SetInt("OnionUp", GameSetting.OnionUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.OnionUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.Tea:
                if (GameSetting.TeaUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TeaUp += 1;
                    DataSyncUtils.SetInt("TeaUp", GameSetting.TeaUp);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.TeaUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
            case Product_Type4.TeaMachine:
                if (GameSetting.TeaMachineUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    // Besides the grade, this case also updates TimeTea in memory and in storage.
                    GameSetting.TeaMachineUp += 1;
                    DataSyncUtils.SetInt("TeaMachineUp", GameSetting.TeaMachineUp);
                    GameSetting.TimeTea = setNew;
                    DataSyncUtils.SetInt("TimeTea", setNew);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                
                    buySuccessful = true;
                    gradeProduct = GameSetting.CoffeMachineUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                
                break;
        }
        // Shared success handling: refreshes the top bar currency and upgrade hints, then updates
        // the products shown in the scene.
        if (buySuccessful)
        {
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(3);
            // This local array hides the dragProduct field for the rest of the block.
            DragProductUpgrade4[] dragProduct = FindObjectsOfType<DragProductUpgrade4>();
            for (int i = 0; i < dragProduct.Length; i++)
            {
                if (dragProduct[i].idProduct == idProductItem)
                {
                    dragProduct[i].updateGrade();
                    GameObject item = dragProduct[i].gameObject;
                    // A temporary Canvas with override sorting order 2 draws the item above its
                    // neighbours during the pulse; the delayed call below removes it.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true for the whole effect, about 1.6 s in total: 0.3 s up, 0.3 s down,
                    // then a 1 s delay before it is cleared.
                    UpgradeManage.isEffectUpgrade = true;
                    // Grows to 1.2 times with easeInBack, shrinks back to 1, and only then spawns
                    // the star; estimated time keeps this running while paused.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                    {
                        LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                        {
                            GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                            // Assigning transform.parent keeps the world position, so the local
                            // scale and the position 20 units above the item are set afterwards.
                            starUpgrade.transform.parent = item.transform;
                            starUpgrade.transform.localScale = Vector3.one;
                            starUpgrade.transform.localPosition = new Vector3(0,20,0);
                            starUpgrade.SetActive(true);
                            SoundManager.instance.Sound_Open_Gift();
                            DOVirtual.DelayedCall(1f, () =>
                            {
                                Destroy(starUpgrade);
                                Destroy(item.GetComponent<Canvas>());
                                UpgradeManage.isEffectUpgrade = false;
                            }).SetUpdate(true);
                        });
                    });
                }
                else
                {
                    // Items that were not upgraded still refresh their state, since coin and gem
                    // totals or the grades they depend on may have changed.
                    dragProduct[i].updateState();
                }
            }
            UpgradeManage.intance.updateRecomentShow();
            bgBlack.SetActive(false);
        }
        else
        {
            // On failure the button works again, so the player can retry after converting
            // currency.
            btnUprgade.enabled = true;
        }
    }
    /// <summary>
    /// Scales out to endScale and then deactivates, so the next SetActive(true) runs OnEnable's
    /// reset.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        SoundManager.instance.SoundButtonClosed();
    }
    
    public void gemPopupShow()
    {
        GameSetting.gemPopupShow();
    }
    
    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }

    /// <summary>
    /// Buys with coins first and falls back to spare gems converted at exchangeRate. Example with
    /// 100 coins, 5 gems, price 250, gem price 1 and rate 100: the direct check fails, the spare
    /// gems are worth (5 - 1) * 100 = 400 coins and 100 + 400 ≥ 250, so it charges all 100 coins
    /// plus 2 + 1 = 3 gems.
    /// </summary>
    bool OnCaculateCoinUpgrade()
    {
        // get coin and gem
        int coinCurrent = GameConstan.GetCoin();
        int gemCurrent = GameConstan.GetGem();
        
        // Coin value of the gems left once the gem price is set aside; this goes negative when
        // gems are below _priceGem.
        int coinConvert = (gemCurrent - _priceGem) * GameConstan.exchangeRate;
        // The shortfall is rounded up to whole gems; for example, a price of 250 with 100 coins at
        // a rate of 100 gives 2 gems, not 1.5.
        int gemConvert = (_price - coinCurrent + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // caculate coin and gem
        if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) ) {
            // Enough of both currencies, so the listed price is charged as it stands.
            GameConstan.BuyUpgrade(_price, _priceGem);
            return true;
        }
        else if(coinCurrent + coinConvert >= _price)
        {
            //caculate price of item
            
            
            GameConstan.BuyUpgrade(coinCurrent, gemConvert + _priceGem);
            // The fallback spends every coin held and covers the rest with converted gems on top
            // of the gem price.
            return true;
        }

        // Even with the conversion the price is not covered, so nothing is charged.
        return false;
    }
}
