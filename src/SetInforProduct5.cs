/*
 * Runs the purchase popup for one upgrade step of the product chosen by _typeName. OnEnable plays
 * an opening scale tween. Upgrade closes the popup, stops at the level cap of 3 and then either
 * charges coins and gems or, when dragProduct.isBuyConvert is set, skips the charge and clears
 * that flag; without enough currency it asks dragProduct to show the convert popup. A successful
 * buy increments the matching GameSetting level, saves it with DataSyncUtils (pans and machines
 * also store setNew as a new time), refreshes the top bar and animates the matching UpgradeManage
 * item while the other items refresh their state.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class SetInforProduct5 : MonoBehaviour
{
    /// <summary>
    /// Reassigned each time a popup is enabled, so it points to the last one opened.
    /// </summary>
    public static SetInforProduct5 instance;

    /// <summary>
    /// Chooses which branch of the switch in Upgrade runs.
    /// </summary>
    public Product_Type5 _typeName;

    /// <summary>
    /// Saved as the new time only for the two pans, the cola machine and the soup machine; other
    /// products ignore it.
    /// </summary>
    public int setNew;

    /// <summary>
    /// Coin and gem prices must both be covered in the same purchase unless the convert flag is
    /// set.
    /// </summary>
    public int _price;

    public int _priceGem;

    /// <summary>
    /// Reset in OnEnable and set inside Upgrade; it decides between the success effects and
    /// re-enabling the button.
    /// </summary>
    private bool buySuccessful;

    public Text nameItem;
    /// <summary>
    /// Matched against each UpgradeManage item's idProduct to find the item that gets the upgrade
    /// effect.
    /// </summary>
    public int idProductItem;

    [SerializeField]
    private GameObject buyCoin;

    [SerializeField]
    private GameObject buyGem;

    [SerializeField]
    private GameObject bgBlack;

    [SerializeField]
    private GameObject panelObject;

    public Button btnUprgade;

    public DragProductUpgrade5  dragProduct;

    private void OnEnable()
    {
        instance = this;
        btnUprgade.enabled = true;
        bgBlack.SetActive(true);
        buySuccessful = false;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // The panel starts at scale zero, eases out to startScale and then settles at realScale;
        // SetUpdate(true) lets both tweens run while time is scaled or paused.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

	
    public void Upgrade()
    {
        // Disabled at once so a second tap cannot start another purchase; it is re-enabled only on
        // a failed buy outside the tutorial.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        int grade = 0;
        string productName = string.Empty;
        // The popup closes before the purchase is checked, whether or not the buy goes through.
        Closed();
        switch (_typeName)
        {
            case Product_Type5.FishPan:
                // At level 3 the method returns here, so the button stays disabled and none of the
                // refresh code below runs; every other case follows the same cap rule.
                if (GameSetting.Round_Pan_Num == 3)
                {
                    return;
                }
                // && binds tighter than ||, so this reads (enough coins and enough gems) or
                // convert flag; e.g. 100 coins against a price of 120 fails unless the flag is
                // set.
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Round_Pan_Num++;
                    DataSyncUtils.SetInt("FishPan", GameSetting.Round_Pan_Num);
                    // The new time is saved and also written to GameSetting so the current session
                    // uses it at once.
                    DataSyncUtils.SetInt("TimeFish", setNew);
                    GameSetting.TimeFish = setNew;

                    // On the convert path nothing is charged here and the flag is cleared so the
                    // next purchase is paid normally.
                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.Round_Pan_Num;
                    productName = "Round Pan";
                }
                else
                {
                    // Not enough currency opens the convert popup; buySuccessful stays false, so
                    // the button is re-enabled further down.
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.ShrimpPan:
                if (GameSetting.Square_Pan_Num == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Square_Pan_Num++;
                    DataSyncUtils.SetInt("ShrimpPan", GameSetting.Square_Pan_Num);
                    DataSyncUtils.SetInt("TimeShrimp", setNew);
                    GameSetting.TimeShrimp = setNew;

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;
                    
                    buySuccessful = true;
                    grade = GameSetting.Square_Pan_Num;
                    productName = "Square Pan";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.FishPlate:
                // Dish_Bugger_Num is the number of fish dish skeletons FoodManager5 fills with
                // "FishTable" data.
                if (GameSetting.Dish_Bugger_Num == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num++;
                    DataSyncUtils.SetInt("FishPlate", GameSetting.Dish_Bugger_Num);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.Dish_Bugger_Num;
                    productName = "Dish Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.ShrimpPlate:
                if (GameSetting.Dish_Hotdog_Num == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    DataSyncUtils.SetInt("ShrimpPlate", GameSetting.Dish_Hotdog_Num);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.Dish_Hotdog_Num;
                    productName = "Dish Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Fish:
                // FishUp picks the "fish" sprite names FoodManager5 loads, so a new level needs
                // matching sprites in the seafood dictionary.
                if (GameSetting.FishUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.FishUp++;
                    DataSyncUtils.SetInt("FishUp", GameSetting.FishUp);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.FishUp;
                    productName = "Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Shrimp:
                if (GameSetting.ShrimpUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.ShrimpUp++;
                    DataSyncUtils.SetInt("ShrimpUp", GameSetting.ShrimpUp);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.ShrimpUp;
                    productName = "Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Salad:
                if (GameSetting.SaladsUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SaladsUp++;
                    DataSyncUtils.SetInt("SaladsUp", GameSetting.SaladsUp);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.SaladsUp;
                    productName = "Tomato";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Mazine:
                if (GameSetting.MazineUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MazineUp++;
                    DataSyncUtils.SetInt("MazineUp", GameSetting.MazineUp);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.MazineUp;
                    productName = "Ketchup";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.ColaMachine:
                // CokeMachineUp chooses which of FoodManager5's three soda machines is visible.
                if (GameSetting.CokeMachineUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.CokeMachineUp++;
                    DataSyncUtils.SetInt("CokeMachineUp", GameSetting.CokeMachineUp);
                    DataSyncUtils.SetInt("TimeMachinCoke", setNew);
                    GameSetting.TimeMachinCoke = setNew;

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.CokeMachineUp;
                    productName = "Coke";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Cola:
                if (GameSetting.Soda3Up == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Soda3Up++;
                    DataSyncUtils.SetInt("Soda3Up", GameSetting.Soda3Up);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.Soda3Up;
                    productName = "Soda";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Lemon:
                if (GameSetting.LemondUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.LemondUp++;
                    DataSyncUtils.SetInt("LemondUp", GameSetting.LemondUp);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.LemondUp;
                    productName = "Cheese";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Lettuce:
                if (GameSetting.Lettuce2Up == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Lettuce2Up++;
                    DataSyncUtils.SetInt("Lettuce2Up", GameSetting.Lettuce2Up);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.Lettuce2Up;
                    productName = "Lettuce";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.SoupMachine:
                // SoupMachineUp also picks the soup machine animation, and TimeSoup2 sets its
                // playback speed in SetStateSoup.
                if (GameSetting.SoupMachineUp == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SoupMachineUp++;
                    DataSyncUtils.SetInt("SoupMachineUp", GameSetting.SoupMachineUp);
                    DataSyncUtils.SetInt("TimeSoup2", setNew);
                    GameSetting.TimeSoup2 = setNew;

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;

                    buySuccessful = true;
                    grade = GameSetting.SoupMachineUp;
                    productName = "Machine";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type5.Soup:
                if (GameSetting.SoupUp2 == 3)
                {
                    return;
                }
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SoupUp2++;
                    DataSyncUtils.SetInt("SoupUp2", GameSetting.SoupUp2);

                    if (!dragProduct.isBuyConvert)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    else dragProduct.isBuyConvert = false;
   
                    buySuccessful = true;
                    grade = GameSetting.SoupUp2;
                    productName = "Fried";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
        }
        // Runs only after one of the branches above paid or consumed the convert flag.
        if (buySuccessful)
        {
            TrackEvent(productName, _priceGem, _price, grade);
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
          
            UnityAnalyticsManager.Upgrade_made(8);
            // The item whose idProduct matches gets updateGrade and the upgrade effect; every
            // other item only gets updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade5.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade5[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade5[i].updateGrade();
                    GameObject itemPet = UpgradeManage.intance.productUpgrade5[i].gameObject;
                    // A temporary Canvas with override sorting lifts the item above its siblings;
                    // it is removed at the end of the effect.
                    itemPet.AddComponent<Canvas>();
                    itemPet.GetComponent<Canvas>().overrideSorting = true;
                    itemPet.GetComponent<Canvas>().sortingOrder = 2;
                    // Stays true from the start of the scale tween until the delayed cleanup about
                    // 1.6 s later: 0.3 s up, 0.3 s down and a 1 s wait.
                    UpgradeManage.isEffectUpgrade = true;
                    // The item grows to 1.2 and shrinks back to 1, then the upgrade effect spawns
                    // 20 units above it with a sound.
                    LeanTween.scale(itemPet, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete((System.Action)delegate
                    {
                        LeanTween.scale(itemPet,new Vector3(1.0f, 1.0f, 1f), 0.3f).setUseEstimatedTime(true).setOnComplete((System.Action)delegate {
                            GameObject starUp = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity) as GameObject;
                            starUp.transform.parent = itemPet.transform;
                            starUp.transform.localScale = Vector3.one;
                            starUp.transform.localPosition = new Vector3(0, 20f, 0);
                            starUp.SetActive(true);
                            SoundManager.instance.Sound_Open_Gift();
                                    // The delayed cleanup ignores time scale, matching the
                                    // estimated-time tweens before it.
                                    DOVirtual.DelayedCall(1f, delegate
                                    {
                                        Destroy(starUp);
                                        Destroy(itemPet.GetComponent<Canvas>());
                                        UpgradeManage.isEffectUpgrade = false;
                                    }, true);
                                });
                    });
                }
                else
                    UpgradeManage.intance.productUpgrade5[i].updateState();
            }
            UpgradeManage.intance.updateRecomentShow();
        }
        else
        {
            // During the upgrade tutorial the button stays disabled after a failed buy.
            if (!TutorialUpgrade.isTutorial)
                btnUprgade.enabled = true;
         }
    }

    private void TrackEvent(string product, int price1, int price2, int upgradedLevel)
    {
    }
    
    /// <summary>
    /// Hides the backdrop at once, shrinks the panel to endScale and deactivates the object when
    /// that ends, so the next activation runs OnEnable again.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
        {
            base.gameObject.SetActive(false);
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
    /// gemConvert is the surplus gems after the gem price, turned into coins; gemInCoin is the coin
    /// shortfall turned into gems by integer division.
    /// </summary>
    private bool OnCaculateCoinUpgrade()
    {
        int cointTotal = GameConstan.GetCoin();
        int gemTotal = GameConstan.GetGem();
        int gemConvert = (gemTotal - _priceGem) * GameConstan.exchangeRate;
        int gemInCoin = (_price - cointTotal) / GameConstan.exchangeRate;
        if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        else if (cointTotal + gemConvert >= _price)
        {
            GameConstan.BuyUpgrade(cointTotal, gemInCoin + _priceGem, true);
            return true;
        }
        else
        {
            return false;
        }
    }
}
