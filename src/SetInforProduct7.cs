/*
 * Runs the upgrade popup for one product of this restaurant: OnEnable animates the panel in,
 * Upgrade pays for and applies one level, and Closed animates it out and deactivates the object.
 * Upgrade picks the GameSetting counter and DataSyncUtils key from _typeName, refuses at level 3,
 * and charges _price coins and _priceGem gems through GameConstan unless dragProduct.isBuyConvert
 * is set; if the player cannot pay, it opens dragProduct's convert popup instead. On success it
 * refreshes the top bar and every UpgradeManage.intance.productUpgrade7 card, animating the one
 * matching idProductItem. buySuccessful carries the result from the switch to that follow-up step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SetInforProduct7 : MonoBehaviour
{
	/// <summary>
	/// Assigned in OnEnable, so it refers to whichever popup was enabled most recently.
	/// </summary>
	public static SetInforProduct7 instance;
	public Product_Type7 _typeName;
	/// <summary>
	/// Written into the matching timer setting (TimeBun7, TimeDonut7, TimeSoda7 or TimeSoup7) only
	/// when a pan or machine is upgraded; the dish and ingredient cases ignore it.
	/// </summary>
	public int setNew;
	/// <summary>
	/// Both prices must be covered at once for a normal purchase; they are charged together in one
	/// BuyUpgrade call.
	/// </summary>
	public int _price;
	public int _priceGem;
	/// <summary>
	/// Cleared in OnEnable and set only inside a successful switch case; it decides whether Upgrade
	/// runs the refresh and animation or re-enables the button.
	/// </summary>
	bool buySuccessful = false;
	public Text nameItem;
	/// <summary>
	/// Compared with idProduct of each card in UpgradeManage.intance.productUpgrade7 to find the
	/// card that gets upgraded and animated.
	/// </summary>
	public int idProductItem;
	[SerializeField] GameObject buyCoin, buyGem, bgBlack, panelObject;
	/// <summary>
	/// Disabled at the start of Upgrade so repeated taps do nothing; OnEnable turns it back on, and
	/// so does a failed purchase outside the tutorial.
	/// </summary>
	public Button btnUprgade;
    /// <summary>
    /// Its isBuyConvert flag lets Upgrade go ahead without checking or charging the balance;
    /// Upgrade clears the flag after using it.
    /// </summary>
    public DragProductUpgrade7 dragProduct;

    /// <summary>
    /// Resets per-open state and plays the open animation: the panel starts at zero scale, eases
    /// with OutBack to startScale, then settles to realScale. SetUpdate(true) puts both tweens on
    /// unscaled time, so they still play while Time.timeScale is zero.
    /// </summary>
    private void OnEnable()
	{
		instance = this;
		btnUprgade.enabled = true;
		bgBlack.SetActive(true);
		buySuccessful = false;
		this.transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		bgBlack.SetActive(true);
		panelObject.transform.DOScale (GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
			panelObject.transform.DOScale (GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
		});

    }

    /// <summary>
    /// Every case follows one pattern: return at level 3, buy if coins and gems cover both prices
    /// or a conversion was already made, then raise the level, save it, and either charge or
    /// consume the convert flag. Closed runs before the switch, so the popup closes even when the
    /// level is capped or the player cannot pay.
    /// </summary>
    public void Upgrade()
    {
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        // level and productTrack are only filled on success and are then handed to TrackEvent.
        int level = 0;
        string productTrack = string.Empty;
        Closed();
        switch (_typeName)
        {
            case Product_Type7.SubwayPan:
                // At the cap the method returns before the final block, so the button stays
                // disabled until OnEnable runs on the next open.
                if (GameSetting.Round_Pan_Num == 3)
                {
                    return;
                }
                // The convert flag bypasses the balance check; with it set no currency is taken
                // here, and the flag is reset so the next purchase is checked normally.
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Round_Pan_Num++;
                    // Saving right after the increment keeps the stored level in step with the
                    // value in GameSetting; pans and machines also store setNew as their new
                    // timer.
                    DataSyncUtils.SetInt("SubwayPan", GameSetting.Round_Pan_Num);
					DataSyncUtils.SetInt ("TimeBun7",setNew);
					GameSetting.TimeBun7 = setNew;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    level = GameSetting.Round_Pan_Num;
                    productTrack = "Round Pan";
                }
                else
                {
                    // Not enough currency: the convert popup opens and buySuccessful stays false,
                    // so the button is re-enabled below unless the tutorial is active.
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.DonutPan:
                if (GameSetting.Square_Pan_Num == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Square_Pan_Num++;
                    DataSyncUtils.SetInt("DonutPan7", GameSetting.Square_Pan_Num);
					DataSyncUtils.SetInt ("TimeDonut7",setNew);
					GameSetting.TimeDonut7 = setNew;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Square_Pan_Num;
                    buySuccessful = true;
                    productTrack = "Square Pan";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            // Dish and ingredient cases save only the level; setNew is not written for them.
            case Product_Type7.SubwayDish:
                if (GameSetting.Dish_Bugger_Num == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Bugger_Num++;
                    DataSyncUtils.SetInt("SubwayDish", GameSetting.Dish_Bugger_Num);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    level = GameSetting.Dish_Bugger_Num;
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.DonutDish:
                if (GameSetting.Dish_Hotdog_Num == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    DataSyncUtils.SetInt("DishDonut7", GameSetting.Dish_Hotdog_Num);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    buySuccessful = true;
                    level = GameSetting.Dish_Hotdog_Num;
                    productTrack = "Dish Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Bun:
                if (GameSetting.Bun7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Bun7Up++;
                    DataSyncUtils.SetInt("Bun7Up", GameSetting.Bun7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Bun7Up;
                    buySuccessful = true;
                    productTrack = "Bun";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Donut:
                if (GameSetting.Donut7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Donut7Up++;
                    DataSyncUtils.SetInt("Donut7Up", GameSetting.Donut7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Donut7Up;
                    buySuccessful = true;
                    productTrack = "Hotdog";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Salad:
                if (GameSetting.Salad7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Salad7Up++;
                    DataSyncUtils.SetInt("Salad7Up", GameSetting.Salad7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Salad7Up;
                    buySuccessful = true;
                    productTrack = "Tomato";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Meat:
                if (GameSetting.Meat7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Meat7Up++;
                    DataSyncUtils.SetInt("Meat7Up", GameSetting.Meat7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Meat7Up;
                    buySuccessful = true;
                    productTrack = "Ketchup";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            // Like the pans, the machine cases also write setNew into their timer setting and its
            // stored key.
            case Product_Type7.ColaMachine:
                if (GameSetting.MachineSoda7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.MachineSoda7Up++;
                    DataSyncUtils.SetInt("MachineSoda7Up", GameSetting.MachineSoda7Up);
					DataSyncUtils.SetInt ("TimeSoda7",setNew);
					GameSetting.TimeSoda7 = setNew;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.MachineSoda7Up;
                    buySuccessful = true;
                    productTrack = "Coke";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Cola:
                if (GameSetting.Soda7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Soda7Up++;
                    DataSyncUtils.SetInt("Soda7Up", GameSetting.Soda7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Soda7Up;
                    buySuccessful = true;
                    productTrack = "Soda";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Cheese:
                if (GameSetting.Cheese7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Cheese7Up++;
                    DataSyncUtils.SetInt("Cheese7Up", GameSetting.Cheese7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Cheese7Up;
                    buySuccessful = true;
                    productTrack = "Cheese";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Tomato:
                if (GameSetting.Tomato7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Tomato7Up++;
                    DataSyncUtils.SetInt("Tomato7Up", GameSetting.Tomato7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Tomato7Up;
                    buySuccessful = true;
                    productTrack = "Lettuce";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.SoupMachine:
                if (GameSetting.MachineSoup7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.MachineSoup7Up++;
                    DataSyncUtils.SetInt("MachineSoup7Up", GameSetting.MachineSoup7Up);
					DataSyncUtils.SetInt ("TimeSoup7",setNew);
					GameSetting.TimeSoup7 = setNew;
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.MachineSoup7Up;
                    buySuccessful = true;
                    productTrack = "Machine";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
            case Product_Type7.Soup:
                if (GameSetting.Soup7Up == 3)
                {
                    return;
                }
                if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
                {
                    GameSetting.Soup7Up++;
                    DataSyncUtils.SetInt("Soup7Up", GameSetting.Soup7Up);
                    if (!dragProduct.isBuyConvert)
                    {
                        GameConstan.BuyUpgrade(_price, _priceGem, true);
                    }
                    else
                    {
                        dragProduct.isBuyConvert = false;
                    }
                    level = GameSetting.Soup7Up;
                    buySuccessful = true;
                    productTrack = "Fried";
                }
                else
                {
                    dragProduct.ShowConvertPopup();
                }
                break;
        }
        // Runs only after a real purchase: refreshes the coin and gem display, then walks every
        // upgrade card, upgrading and animating the one whose idProduct equals idProductItem and
        // calling updateState on all the others.
        if (buySuccessful)
        {
            TrackEvent(productTrack, _priceGem, _price, level);
            TopBarMap.instance.updateCoinGem();
            TopBarMap.instance.CheckUpgrade();

            UnityAnalyticsManager.Upgrade_made(6);

            for (int i = 0; i < UpgradeManage.intance.productUpgrade7.Length; i++)
            {
                if (UpgradeManage.intance.productUpgrade7[i].idProduct == idProductItem)
                {
                    UpgradeManage.intance.productUpgrade7[i].updateGrade();
                    GameObject item = UpgradeManage.intance.productUpgrade7[i].gameObject;

                    // A temporary Canvas with overrideSorting and sortingOrder 2 draws the card
                    // above its siblings while it grows; the delayed callback removes it again.
                    item.AddComponent<Canvas>();
                    item.GetComponent<Canvas>().overrideSorting = true;
                    item.GetComponent<Canvas>().sortingOrder = 2;

                    // The flag stays true from here until the delayed callback, roughly 0.3 + 0.3
                    // + 1 = 1.6 seconds later.
                    UpgradeManage.isEffectUpgrade = true;
                    // Scales the card to 1.2 in 0.3 s with easeInBack and back to 1 in another 0.3
                    // s; setUseEstimatedTime(true) makes LeanTween ignore Time.timeScale.
                    LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                    {
                        LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                        {
                            // The star effect is cloned from
                            // UIUpgradeHandle.Instance.FxUpgradeItem, parented to the card and
                            // placed 20 units above its centre in local space.
                            GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                            starUpgrade.transform.parent = item.transform;
                            starUpgrade.transform.localScale = Vector3.one;
                            starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                            starUpgrade.SetActive(true);
                            SoundManager.instance.Sound_Open_Gift();
                            DOVirtual.DelayedCall(1f, () =>
                            {
                                Destroy(starUpgrade);
                                Destroy(item.GetComponent<Canvas>());
								UpgradeManage.isEffectUpgrade = false;
                            });

                        });
                    });
                }
                else
                {
                    // Every card other than the purchased one is refreshed with updateState after
                    // the purchase.
                    UpgradeManage.intance.productUpgrade7[i].updateState();
                }
            }
            UpgradeManage.intance.updateRecomentShow();
        }
        else if (!TutorialUpgrade.isTutorial)
        {
            // A failed purchase gives the button back, except during the upgrade tutorial, where
            // it is left disabled.
            btnUprgade.enabled = true;
        }
    }


    /// <summary>
    /// Takes the gem price before the coin price; Upgrade passes _priceGem then _price in that
    /// order.
    /// </summary>
    void TrackEvent(string product, int price1, int price2, int upgradedLevel)
    {
    }

    /// <summary>
    /// Hides the dim background at once, shrinks the panel to endScale on unscaled time and
    /// deactivates the whole popup when that tween completes. Because Upgrade calls this first, the
    /// rest of Upgrade runs while the close tween is still playing.
    /// </summary>
    public void Closed()
	{
		bgBlack.SetActive (false);
		panelObject.transform.DOScale (GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete (() => {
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
	/// Shortfall example with an exchangeRate of 10: price 100, coins 60, gem price 2, gems 10. The
	/// remaining gems are worth (10-2)*10 = 80 coins, and 60+80 &gt;= 100, so all 60 coins are
	/// spent plus (100-60)/10 = 4 gems on top of the 2. The gem cost is rounded up to whole gems.
	/// </summary>
	bool OnCaculateCoinUpgrade()
	{
		
		// Balances are read once. tmpGemToCoin is the coin value of the gems left after paying
		// _priceGem, and it is negative when gems are below that price.
		var tmpCoin = GameConstan.GetCoin();
		var tmpGem = GameConstan.GetGem();
		//Gem -> Coin
		var tmpGemToCoin = (tmpGem - _priceGem) * GameConstan.exchangeRate;
		//Coin -> Gem
		var tmpCoinToGem = (_price - tmpCoin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
		// First branch: a plain purchase at list prices, the same test Upgrade uses.
		if (GameConstan.GetCoin () >= _price && GameConstan.GetGem() >= _priceGem) 
		{
			
			GameConstan.BuyUpgrade (_price, _priceGem, true);
			return true;
		}
		else if(tmpCoin + tmpGemToCoin >= _price)
		{
			// Otherwise every coin held is spent, and the shortfall, converted to whole gems, is
			// added to the gem price.
			GameConstan.BuyUpgrade (tmpCoin, tmpCoinToGem + _priceGem, true);
			return true;
		}

		// No combination of the balances covers the price, so nothing is charged.
		return false;
    }
}
