/*
 * Runs a popup for buying one upgrade of a burger-restaurant item and plays the reward effect when
 * the purchase succeeds. OnEnable registers the popup as the static instance and plays its opening
 * scale animation. Upgrade closes the popup, checks the item's level cap and the player's coins
 * and gems, or the linked DragProductUpgrade's isBuyConvert flag. It then raises the GameSetting
 * level, saves it through DataSyncUtils and charges through GameConstan.BuyUpgrade. On success it
 * refreshes the top bar and every UpgradeManage entry and animates the entry whose idProduct
 * matches. Otherwise it hands off to ShowConvertPopup.
 */
using UnityEngine;
using DG.Tweening;
using GameSupport;
using UnityEngine.UI;

public class SetInfoProduct : MonoBehaviour
{

    /// <summary>
    /// Holds the most recently enabled popup. It is overwritten on each enable and not cleared when
    /// the popup closes.
    /// </summary>
    public static SetInfoProduct instance;
    public Product_Type _typeName;
    /// <summary>
    /// The new cooking time applied on purchase. Only the Round_Pan case, which writes TimeMeat,
    /// and the Coke case, which writes TimeSoda, read it.
    /// </summary>
    public int setNew;
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Reset in OnEnable and set by a case that completes a purchase. After the switch it decides
    /// between the reward path and the failure path.
    /// </summary>
    private bool buySuccessful = false;
    public Text nameItem;
    /// <summary>
    /// Compared with each UpgradeManage productUpgrade entry's idProduct to pick the one entry that
    /// gets the grade update and the effect.
    /// </summary>
    public int idProductItem;
    [SerializeField]
    GameObject bgBlack;
    [SerializeField]
    GameObject panelObject;
    public Button btnUprgade;
    public DragProductUpgrade dragProduct;
    void OnEnable()
    {
        instance = this;
        // Upgrade disables the button, so it has to be re-enabled here for the popup to work when
        // it opens again.
        btnUprgade.enabled = true;
        buySuccessful = false;
        transform.localScale = Vector3.one;
        // The panel starts at zero scale and tweens to startScale with OutBack, then to realScale.
        // SetUpdate(true) makes the tween ignore Time.timeScale, so it still plays while the game
        // is paused.
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).
        SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void Upgrade()
    {
        // The button is disabled before anything else so that repeated taps cannot run a second
        // purchase while the popup is closing.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        int currentGrade = 0;
        string gradeName = string.Empty;
        // Closing starts before the switch, so the popup closes whatever the outcome, including
        // the early returns at the level cap.
        Closed();
        switch (_typeName)
		{
		    case Product_Type.Round_Pan:
                // A pan already at level 4 returns at once. That return skips the code after the
                // switch, so the button stays disabled.
                if (GameSetting.Round_Pan_Num == 4) return;
                // The purchase goes ahead when both currencies cover the price, or when
                // isBuyConvert is already set. For example, with 500 coins, 0 gems, _price 300 and
                // _priceGem 0, the check passes and 300 coins are charged.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Round_Pan_Num++;
                    DataSyncUtils.SetInt("Pan1", GameSetting.Round_Pan_Num);
                    // The pan upgrade also saves setNew as TimeMeat and applies it right away to
                    // the static value InitValue loads.
                    DataSyncUtils.SetInt("TimeMeat", setNew);
                    GameSetting.TimeMeat = setNew;
                    buySuccessful = true;
                    // During the tutorial the charge is made only when isBuyConvert is not set;
                    // otherwise that flag is cleared.
                    if (TutorialUpgrade.isTutorial && dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    // currentGrade is the level after the increment, so a pan going from 2 to 3
                    // reports 3.
                    currentGrade = GameSetting.Round_Pan_Num;
                    gradeName = "Round Pan";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Dish_Bugger:
                if (GameSetting.Dish_Bugger_Num == 4) return;
                // Tutorial steps 5 through 9 give the dish upgrade free. Funds are not checked,
                // nothing is charged, isBuyConvert is cleared and the not-enough popup is hidden.
                if (TutorialUpgrade.isTutorial && TutorialUpgrade.instance.currentStep >= 5 && TutorialUpgrade.instance.currentStep < 10)
                {
                    GameSetting.Dish_Bugger_Num++;
                    DataSyncUtils.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                    buySuccessful = true;
                    dragProduct.isBuyConvert = false;
                    currentGrade = GameSetting.Dish_Bugger_Num;
                    gradeName = "Dish Bun";
                    dragProduct.uiPopupNotEnough.gameObject.SetActive(false);
                }
                else if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num++;
                    DataSyncUtils.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                    buySuccessful = true;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);

                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    currentGrade = GameSetting.Dish_Bugger_Num;
                    gradeName = "Dish Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Burger:
                // Ingredient items stop at level 3, while the two pan and dish items stop at level
                // 4.
                if (GameSetting.BurgerUp == 3) return;
                // Every ingredient case below follows the same pattern. It charges only when
                // isBuyConvert is false, clears that flag otherwise, and falls back to
                // ShowConvertPopup when funds are short.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.BurgerUp++;
                    DataSyncUtils.SetInt("BurgerUp", GameSetting.BurgerUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.BurgerUp;
                    gradeName = "Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Meat:
                if (GameSetting.MeatUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.MeatUp++;
                    DataSyncUtils.SetInt("MeatUp", GameSetting.MeatUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.MeatUp;
                    gradeName = "Meat";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Tomato:
                if (GameSetting.TomatoUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.TomatoUp++;
                    DataSyncUtils.SetInt("TomatoUp", GameSetting.TomatoUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.TomatoUp;
                    gradeName = "Tomato";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Bacon:
                if (GameSetting.BaconUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.BaconUp++;
                    DataSyncUtils.SetInt("BaconUp", GameSetting.BaconUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.BaconUp;
                    gradeName = "Bacon";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Coke:
                if (GameSetting.CokeUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.CokeUp++;
                    DataSyncUtils.SetInt("CokeUp", GameSetting.CokeUp);
                    // The coke upgrade is the only ingredient case that also changes a cooking
                    // time. It writes setNew to TimeSoda, both saved and static.
                    DataSyncUtils.SetInt("TimeSoda", setNew);
                    GameSetting.TimeSoda = setNew;
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.CokeUp;
                    gradeName = "Coke";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Soda:
                if (GameSetting.SodaUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.SodaUp++;
                    DataSyncUtils.SetInt("SodaUp", GameSetting.SodaUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.SodaUp;
                    gradeName = "Soda";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Chesse:
                // Product_Type.Chesse is the value that updates CheeseUp and its "CheeseUp" key.
                if (GameSetting.CheeseUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.CheeseUp++;
                    DataSyncUtils.SetInt("CheeseUp", GameSetting.CheeseUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.CheeseUp;
                    gradeName = "Cheese";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;

            case Product_Type.Lettuce:
                if (GameSetting.LettuceUp == 3) return;
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.LettuceUp++;
                    DataSyncUtils.SetInt("LettuceUp", GameSetting.LettuceUp);
                    if (dragProduct.isBuyConvert == false)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    currentGrade = GameSetting.LettuceUp;
                    gradeName = "Lettuce";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
		}
        // This path runs only after a case completed a purchase. The coin and gem display and the
        // upgrade markers on the map refresh before the item list does.
        if (buySuccessful)
        {
             // Arguments are passed as gem price first, then coin price, in the order TrackEvent's
             // parameters expect.
             TrackEvent(gradeName, _priceGem, _price, currentGrade);
             TopBarMap.instance.updateCoinGem();
             TopBarMap.instance.CheckUpgrade();
             UnityAnalyticsManager.Upgrade_made(1);
            {
                // Every entry is refreshed. The matching entry gets updateGrade and the effect,
                // and all the others get updateState, so their state reflects the new balances.
                for (int i = 0; i < UpgradeManage.intance.productUpgrade.Length; i++)
                {
                    if (UpgradeManage.intance.productUpgrade[i].idProduct == idProductItem)
                    {
                        UpgradeManage.intance.productUpgrade[i].updateGrade();
                        GameObject nameObj = UpgradeManage.intance.productUpgrade[i].gameObject;
                        // The temporary Canvas with overrideSorting and order 2 draws the entry
                        // above its siblings while it scales. It is destroyed along with the star
                        // effect one second after the second tween ends.
                        nameObj.AddComponent<Canvas>();
                        nameObj.GetComponent<Canvas>().overrideSorting = true;
                        nameObj.GetComponent<Canvas>().sortingOrder = 2;
                        // isEffectUpgrade stays true from the start of the first tween until the
                        // delayed cleanup runs.
                        UpgradeManage.isEffectUpgrade = true;
                        // The entry grows to 1.2 and shrinks back to 1 over two 0.3 second tweens.
                        // setUseEstimatedTime(true) lets both run while time is scaled down.
                        LeanTween.scale(nameObj, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(
                            () => {
                                LeanTween.scale(nameObj, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() => {
                                    // The star effect is spawned, parented to the entry, then
                                    // placed 20 units above the entry's origin at unit scale.
                                    var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                                    starUpgrade.transform.parent = nameObj.transform;
                                    starUpgrade.transform.localScale = Vector3.one;
                                    starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                    starUpgrade.SetActive(true);
                                    SoundManager.instance.Sound_Open_Gift();
                                    DOVirtual.DelayedCall(1.0f, () =>
                                    {
                                        Destroy(starUpgrade);
                                        Destroy(nameObj.GetComponent<Canvas>());
                                        UpgradeManage.isEffectUpgrade = false;
                                    });
                                });
                            });
                    }
                    else
                    {
                        UpgradeManage.intance.productUpgrade[i].updateState();

                    }
                }

                // Recommendations update after the loop, so they see every entry's refreshed
                // state.
                UpgradeManage.intance.updateRecomentShow();


            }
        }
        else
        {
            // On failure the button is re-enabled only outside the tutorial, so during the
            // tutorial it stays disabled.
            if (TutorialUpgrade.isTutorial == false)
            {
                btnUprgade.enabled = true;
            }
        }
    }

    private void TrackEvent(string product, int price1, int price2, int upgradedLevel)
    {
    }
    /// <summary>
    /// The backdrop hides at once. The panel scales to endScale without regard to timeScale, and
    /// the whole object deactivates only when that tween completes.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
    public void gemPopupShow()
    {
        // Delegates to GameSetting.gemPopupShow.
        GameSetting.gemPopupShow();
    }
    public void coinsPopupShow()
    {
        GameSetting.gemPopupShow();
    }
    /// <summary>
    /// Charges directly when both currencies suffice. Otherwise, if gems beyond _priceGem,
    /// converted at exchangeRate, cover the coin shortfall, it takes every coin plus the converted
    /// gems. For example, with exchangeRate at 50, 100 coins, 10 gems, _price 300 and _priceGem 2,
    /// the spare gems are worth (10-2)*50 = 400 coins. The shortfall in gems is (300-100)/50 = 4,
    /// so it charges 100 coins and 6 gems.
    /// </summary>
    bool OnCaculateCoinUpgrade()
    {
        int currentCoin = GameConstan.GetCoin();
        int currentGem = GameConstan.GetGem();
        int convertGemToCoin = (currentGem - _priceGem) * GameConstan.exchangeRate;
        // Integer division rounds the gem count down. With a rate of 50, a 220 coin shortfall
        // becomes 4 gems.
        int convertCoinToGem = (_price - currentCoin) / GameConstan.exchangeRate;
        Debug.Log("jordan upgrade _price" + _price);
        // The spend is reported to analytics before the funds check, so it is sent even when the
        // method returns false.
        UnityAnalyticsManager.Coin_spending_upgrade(_price);

        if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        else if ((currentCoin + convertGemToCoin) >= _price)
        {
            GameConstan.BuyUpgrade(currentCoin, convertCoinToGem + _priceGem, true);
            return true;
        }

        return false;
    }
}
