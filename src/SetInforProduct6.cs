/*
 * Runs an upgrade popup for one product. OnEnable pops the panel in, and Upgrade first closes the
 * panel, then checks the level cap and the player's coins and gems for the product chosen by
 * _typeName. If the check passes, it raises that product's level in GameSetting and saves it
 * through DataSyncUtils. A failed check hands off to dragProduct.ShowConvertPopup. A success
 * refreshes the top bar and every entry of UpgradeManage.intance.productUpgrade6, and plays a star
 * effect on the entry whose idProduct equals idProductItem. Closed scales the panel out and
 * deactivates the object, so the next activation runs OnEnable again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Selects which GameSetting level, save key and follow-up settings Upgrade touches; each member
/// has its own case in the switch there.
/// </summary>
public enum Product_Type6
{
    OvenPizza,
    DishPizza,
    MerchPizza,
    BunPizza,
    Mozarella,
    Peppers,
    Sauce,
    ColaMachine,
    Cola,
    Mushrooms,
    Pepperoni,
    ChickenMachine,
    Chicken,
}
public class SetInforProduct6 : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable rather than Awake, so it points at whichever popup object was enabled
    /// most recently.
    /// </summary>
    public static SetInforProduct6 instance;

    public Product_Type6 _typeName;
    /// <summary>
    /// New timer value, saved and applied only by the OvenPizza, ColaMachine and ChickenMachine
    /// cases; every other product type ignores it.
    /// </summary>
    public int setNew;
    /// <summary>
    /// Coin price; Upgrade requires it and _priceGem to be covered together, unless
    /// dragProduct.isBuyConvert is set.
    /// </summary>
    public int _price;
    public int _priceGem;
    /// <summary>
    /// Reset to false on every enable and set only inside a successful switch case; it decides
    /// which tail of Upgrade runs.
    /// </summary>
    bool buySuccessful = false;
    public Text nameItem;
    /// <summary>
    /// Matched against idProduct of each productUpgrade6 entry to find the one that receives the
    /// upgrade effect.
    /// </summary>
    public int idProductItem;

    [SerializeField]
    GameObject buyCoin;
    [SerializeField]
    GameObject buyGem;
    [SerializeField]
    GameObject bgBlack;
    [SerializeField]
    GameObject panelObject;
    public Button btnUprgade;

    public DragProductUpgrade6 dragProduct;
    /// <summary>
    /// Reinitialises the popup each time it is shown: it re-enables the button, clears the success
    /// flag and restarts the pop-in animation.
    /// </summary>
    private void OnEnable()
    {
        instance = this;
        btnUprgade.enabled = true;
        bgBlack.SetActive(true);
        buySuccessful = false;
        // The root is restored to full scale while the inner panel starts at zero, so only the
        // panel animates in.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // Two-stage pop-in: an OutBack ease to startScale, then a second tween to realScale.
        // SetUpdate(true) runs both on unscaled time, so they still play while Time.timeScale is
        // zero.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).
          SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate ()
          {
              panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).
                         SetUpdate(true);
          });

    }

    /// <summary>
    /// Handles the button press. It validates and applies one level step for the selected product,
    /// charges the player or consumes the conversion flag, then runs the shared success or failure
    /// tail after the switch.
    /// </summary>
    public void Upgrade()
    {
        // Disabled at once so repeated clicks cannot start a second purchase; only the failure
        // tail at the end turns it back on, and the early returns for a maxed product leave it
        // off.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();

        int num = 0;
        string product = string.Empty;
        // The panel is closed before the purchase is attempted, so it closes whether the purchase
        // succeeds, fails or is skipped.
        Closed();
        switch (_typeName)
        {
            case Product_Type6.OvenPizza:
                // Level 3 is the cap: the method returns before charging or saving anything, and
                // none of the success effects below run.
                if (GameSetting.Square_Pan_Num == 3)
                    return;
                // && binds tighter than ||, so this reads as (enough coins and enough gems) or
                // isBuyConvert; with isBuyConvert set, the upgrade goes through whatever the
                // balance.
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    // The in-memory level is raised first and then saved under the product's key,
                    // so the stored value matches GameSetting; for example, level 1 becomes 2 and
                    // 2 is stored under "OvenPizza".
                    GameSetting.Square_Pan_Num++;
                    DataSyncUtils.SetInt("OvenPizza", GameSetting.Square_Pan_Num);
                    // The timer from setNew is saved and also applied to GameSetting straight
                    // away, so the running game uses it without reloading.
                    DataSyncUtils.SetInt("TimePizzaMachine", setNew);
                    GameSetting.TimePizzaMachine = setNew;

                    // Coins and gems are charged only for a normal purchase; when isBuyConvert is
                    // set, nothing is charged here and the flag is cleared, so the next upgrade is
                    // checked against the balance again.
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    // num and product are handed to TrackEvent once the switch ends.
                    num = GameSetting.Square_Pan_Num;
                    product = "Square Pan";
                }
                else
                {
                    // On a shortfall the conversion popup is shown instead; buySuccessful stays
                    // false, so the tail of the method only restores the button.
                    dragProduct.ShowConvertPopup();
                }
                break;
            // Each remaining case repeats the oven's pattern with its own level field and save
            // key; only the two machine cases also store a timer.
            case Product_Type6.DishPizza:
                if (GameSetting.Dish_Hotdog_Num == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    DataSyncUtils.SetInt("DishPizza", GameSetting.Dish_Hotdog_Num);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.Dish_Hotdog_Num;
                    product = "Dish Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.BunPizza:
                if (GameSetting.BunPizzaUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.BunPizzaUp++;
                    DataSyncUtils.SetInt("BunPizzaUp", GameSetting.BunPizzaUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.BunPizzaUp;
                    product = "Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Mozarella:
                if (GameSetting.MozarellaUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MozarellaUp++;
                    DataSyncUtils.SetInt("MozarellaUp", GameSetting.MozarellaUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.MozarellaUp;
                    product = "Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Peppers:
                if (GameSetting.PeppersUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.PeppersUp++;
                    DataSyncUtils.SetInt("PeppersUp", GameSetting.PeppersUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    // This case assigns no product name, so product is still string.Empty when
                    // passed on.
                    num = GameSetting.PeppersUp;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Sauce:
                if (GameSetting.SauceUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SauceUp++;
                    DataSyncUtils.SetInt("SauceUp", GameSetting.SauceUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.SauceUp;
                    product = "Ketchup";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.ColaMachine:
                // Like the oven, the cola machine also saves setNew, here as the "TimeSodaPizza"
                // timer.
                if (GameSetting.MSodaPizzaUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MSodaPizzaUp++;
                    DataSyncUtils.SetInt("MSodaPizzaUp", GameSetting.MSodaPizzaUp);
                    DataSyncUtils.SetInt("TimeSodaPizza", setNew);
                    GameSetting.TimeSodaPizza = setNew;
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.MSodaPizzaUp;
                    product = "Coke";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Cola:
                if (GameSetting.SodaPizzaUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.SodaPizzaUp++;
                    DataSyncUtils.SetInt("SodaPizzaUp", GameSetting.SodaPizzaUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.SodaPizzaUp;
                    product = "Soda";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Mushrooms:
                if (GameSetting.MushroomsUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.MushroomsUp++;
                    DataSyncUtils.SetInt("MushroomsUp", GameSetting.MushroomsUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.MushroomsUp;
                    product = "Mushrooms";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Pepperoni:
                if (GameSetting.PepperoniUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.PepperoniUp++;
                    DataSyncUtils.SetInt("PepperoniUp", GameSetting.PepperoniUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.PepperoniUp;
                    product = "Pepperoni";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.ChickenMachine:
                if (GameSetting.ChickenMachineUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.ChickenMachineUp++;
                    DataSyncUtils.SetInt("ChickenMachineUp", GameSetting.ChickenMachineUp);
                    // Saves setNew as the chicken timer, the third and last case that uses setNew.
                    DataSyncUtils.SetInt("TimeChicken", setNew);
                    GameSetting.TimeChicken = setNew;
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.ChickenMachineUp;
                    product = "Machine";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type6.Chicken:
                if (GameSetting.ChickenUp == 3)
                    return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem || dragProduct.isBuyConvert)
                {
                    GameSetting.ChickenUp++;
                    DataSyncUtils.SetInt("ChickenUp", GameSetting.ChickenUp);
                    if (dragProduct.isBuyConvert == false)
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    else
                        dragProduct.isBuyConvert = false;
                    buySuccessful = true;
                    num = GameSetting.ChickenUp;
                    product = "Chicken";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
        }

        if (buySuccessful)
        {
            // The gem price is passed before the coin price, matching TrackEvent's price1 and
            // price2 order.
            TrackEvent(product, _priceGem, _price, num);
            // Refreshes the top bar's coin and gem display and then its upgrade indicator, after
            // the charge has been made.
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();
            UnityAnalyticsManager.Upgrade_made(7);

            // Every entry in productUpgrade6 is visited: the purchased one gets updateGrade and
            // the effect, and all the others get updateState.
            for (int i = 0; i < UpgradeManage.intance.productUpgrade6.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade6[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade6[i].updateGrade();
                    var itemUpgrade = UpgradeManage.intance.productUpgrade6[i].gameObject;
                    // A temporary Canvas with overrideSorting and sortingOrder 2 draws the item
                    // above neighbouring UI during the effect. isEffectUpgrade stays true until
                    // the Canvas is destroyed one second after the star appears.
                    itemUpgrade.AddComponent<Canvas>();
                    itemUpgrade.GetComponent<Canvas>().overrideSorting = true;
                    itemUpgrade.GetComponent<Canvas>().sortingOrder = 2;
                    UpgradeManage.isEffectUpgrade = true;

                    // The entry at index 0 shows its star at once. Any other entry first scales to
                    // 1.2 and back over two 0.3 s tweens, so its star appears about 0.6 s later.
                    if (i == 0)
                    {
                        // The star is parented to the item and placed 20 units above its centre in
                        // local space, so it moves with the item.
                        var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                        starUpgrade.transform.parent = itemUpgrade.transform;
                        starUpgrade.transform.localScale = Vector3.one;
                        starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                        starUpgrade.SetActive(true);
                        SoundManager.instance.Sound_Open_Gift();
                        // After one second the star and the temporary Canvas are removed and
                        // isEffectUpgrade is cleared.
                        DOVirtual.DelayedCall(1f, delegate ()
                        {
                            Destroy(starUpgrade);
                            Destroy(itemUpgrade.GetComponent<Canvas>());
                            UpgradeManage.isEffectUpgrade = false;
                        });
                    }

                    else
                    {
                        // setUseEstimatedTime(true) makes LeanTween ignore Time.timeScale, like
                        // the unscaled DOTween animations of the popup.
                        LeanTween.scale(itemUpgrade, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                        {
                            LeanTween.scale(itemUpgrade, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                            {
                                var starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                                starUpgrade.transform.parent = itemUpgrade.transform;
                                starUpgrade.transform.localScale = Vector3.one;
                                starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                                starUpgrade.SetActive(true);
                                SoundManager.instance.Sound_Open_Gift();
                                DOVirtual.DelayedCall(1f, delegate ()
                                {
                                    Destroy(starUpgrade);
                                    Destroy(itemUpgrade.GetComponent<Canvas>());
                                    UpgradeManage.isEffectUpgrade = false;
                                });
                            });
                        });
                    }
                }
                else
                    UpgradeManage.intance.productUpgrade6[i].updateState();
            }
            // Called after all entries are updated, so the recommendation reflects the new levels.
            UpgradeManage.intance.updateRecomentShow();
        }
        else
        {
            // During the upgrade tutorial the button stays disabled after a failed purchase.
            if (!TutorialUpgrade.isTutorial)
                btnUprgade.enabled = true;
        }
    }

    void TrackEvent(string product, int price1, int price2, int upgradedLevel)
    {
    }

    /// <summary>
    /// Hides the dim background at once, then shrinks the panel to endScale on unscaled time. The
    /// whole object is deactivated when that tween completes, which is what lets OnEnable run again
    /// on the next show.
    /// </summary>
    public void Closed()
    {
        bgBlack.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).
        SetUpdate(true).OnComplete(delegate ()
        {
            this.gameObject.SetActive(false);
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
    /// Attempts a purchase that makes up missing coins with gems. It pays outright when both
    /// balances suffice; otherwise it checks whether the gems left after the gem price, converted
    /// at GameConstan.exchangeRate, cover the coin gap. Returns true whenever a charge was made.
    /// </summary>
    private bool OnCaculateCoinUpgrade()
    {
        int coinUser = GameConstan.GetCoin();
        int gemUser = GameConstan.GetGem();
        // Coins obtainable from the gems left over after paying the gem price; the value is
        // negative when the player holds fewer gems than _priceGem, which makes the second branch
        // harder to pass.
        int coinConvert = (gemUser - _priceGem) * GameConstan.exchangeRate;
        // The shortfall is rounded up to whole gems, so any coin shortfall costs at least one gem.
        int gemConvert = (_price - coinUser + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;

        if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
        {
            GameConstan.BuyUpgrade(_price, _priceGem, true);
            return true;
        }
        else if (coinUser + coinConvert >= _price)
        {
            // The whole coin balance is spent, not _price, because the rest of the price is paid
            // in gems.
            GameConstan.BuyUpgrade(coinUser, gemConvert + _priceGem, true);
            return true;
        }

        return false;
    }
}
