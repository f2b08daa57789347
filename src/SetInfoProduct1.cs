/*
 * Runs a pop-up panel that upgrades one shop item. OnEnable animates the panel open. Upgrade is
 * wired to the panel's button: it closes the panel, raises the level of the item chosen by
 * _typeName by one, charges _price coins and _priceGem gems, and saves the new level through
 * MexicanData. When a level is already 3, nothing more is bought, and when the player can't pay,
 * the conversion popup on dragProduct opens instead. After a successful purchase the top bar and
 * every UpgradeManage entry are refreshed, and the entry whose idProduct matches idProductItem
 * plays a scale bounce and a star effect. The static instance points at whichever panel was
 * enabled last.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SetInfoProduct1 : MonoBehaviour
{
	public static SetInfoProduct1 instance;
	public Product_Type1 _typeName;
	/// <summary>
	/// setNew is the new timer value that a successful upgrade writes for Pan_Burrito, Pan_Taco,
	/// SodaMachine and GuacamoleMachine; the other item types ignore it.
	/// </summary>
	public int setNew;
	public int _price, _priceGem;
	/// <summary>
	/// OnEnable clears this flag, and Upgrade sets it only when a level was raised. It decides
	/// whether Upgrade ends with the refresh and effect block or just re-enables the button.
	/// </summary>
	private bool buySuccessful = false;

	[SerializeField]
	private GameObject buyCoin, buyGem, bgBlack, panelObject;
	public Text nameItem;
	public int idProductItem;
	public Button btnUprgade;
	/// <summary>
	/// dragProduct supplies isBuyConvert, which lets an upgrade through without a funds check, and
	/// ShowConvertPopup, which opens when funds fall short.
	/// </summary>
	public DragProductUpgrade1 dragProduct;

	/// <summary>
	/// Every activation resets the panel: the button is re-enabled, buySuccessful is cleared, and
	/// panelObject grows from zero scale to startScale with an OutBack ease, then settles to
	/// realScale. SetUpdate(true) runs both tweens on unscaled time, so they still play when
	/// Time.timeScale is zero.
	/// </summary>
	void OnEnable()
	{
		instance = this;
		btnUprgade.enabled = true;
		buySuccessful = false;
		gameObject.transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		bgBlack.SetActive(true);
		panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true)
			.OnComplete(delegate
			{
				panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
			});
	}

	public void Upgrade()
	{
		// The button is disabled first so further clicks can't reach this method during the
		// purchase. Closed runs before the switch, so the panel closes whatever the outcome.
		btnUprgade.enabled = false;
		SoundManager.instance.SoundButtonClick();
		int numUpgrade = 0;
		Closed();
		// Every case follows the same pattern on its own level counter. It returns at level 3.
		// Otherwise it raises the level when the player holds at least _price coins and _priceGem
		// gems, or when dragProduct.isBuyConvert is set.
		switch (_typeName)
		{
			case Product_Type1.Pan_Burrito:
				{
					// Level 3 is the cap: the method returns here with nothing charged, and the
					// refresh block at the end does not run.
					if (GameSetting.Round_Pan_Num == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						GameSetting.Round_Pan_Num++;
						MexicanData.SetValues("PanBurrito", GameSetting.Round_Pan_Num);

						// The new timer is saved and also copied to the static field, so the
						// in-memory value matches the saved one.
						MexicanData.SetValues("TimeBurrito", setNew);
						MexicanData.TimeBurrito = setNew;
						// When isBuyConvert is set, nothing is charged here and the flag is
						// cleared, so it covers only this one upgrade.
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = GameSetting.Round_Pan_Num;
					}
					else
					{
						// The player can't pay: buySuccessful stays false, so the code below only
						// re-enables the button.
						dragProduct.ShowConvertPopup();
					}
					break;
				}

			case Product_Type1.Pan_Taco:
				{
					if (GameSetting.Square_Pan_Num == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						GameSetting.Square_Pan_Num++;
						MexicanData.SetValues("PanTaco", GameSetting.Square_Pan_Num);
						
						MexicanData.SetValues("TimeTaco", setNew);
						MexicanData.TimeTaco = setNew;
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = GameSetting.Round_Pan_Num;
					}
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Dish_Burrito:
				{
					if (GameSetting.Dish_Bugger_Num == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						GameSetting.Dish_Bugger_Num++;
						MexicanData.SetValues("DishBurrito", GameSetting.Dish_Bugger_Num);
						// Dish upgrades only raise the level; they write no timer value.
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = GameSetting.Dish_Bugger_Num;
					}
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Dish_Taco:
				{
					if (GameSetting.Dish_Hotdog_Num == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						GameSetting.Dish_Hotdog_Num++;
						MexicanData.SetValues("DishTaco", GameSetting.Dish_Hotdog_Num);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = GameSetting.Dish_Hotdog_Num;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}

			// The cases from Burrito to Guacamole keep their levels in MexicanData fields and save
			// each one under a key of the same name.
			case Product_Type1.Burrito:
				{
					if (MexicanData.BurritoUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.BurritoUp++;
						MexicanData.SetValues("BurritoUp", MexicanData.BurritoUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.BurritoUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Taco:
				{
					if (MexicanData.TacoUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.TacoUp++;
						MexicanData.SetValues("TacoUp", MexicanData.TacoUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.TacoUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Tomato:
				{
					if (MexicanData.TomatoUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.TomatoUp++;
						MexicanData.SetValues("TomatoUp", MexicanData.TomatoUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.TomatoUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.MeatBurrito:
				{
					if (MexicanData.MeatBurritoUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.MeatBurritoUp++;
						MexicanData.SetValues("MeatBurritoUp", MexicanData.MeatBurritoUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.MeatBurritoUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.MeatTaco:
				{
					if (MexicanData.MeatTacoUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.MeatTacoUp++;
						MexicanData.SetValues("MeatTacoUp", MexicanData.MeatTacoUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.MeatTacoUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Cheese:
				{
					if (MexicanData.CheeseUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.CheeseUp++;
						MexicanData.SetValues("CheeseUp", MexicanData.CheeseUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.CheeseUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Salad:
				{
					if (MexicanData.SaladUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.SaladUp++;
						MexicanData.SetValues("SaladUp", MexicanData.SaladUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.SaladUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Soda:
				{
					if (MexicanData.SodaUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.SodaUp++;
						MexicanData.SetValues("SodaUp", MexicanData.SodaUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.SodaUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Rice:
				{
					if (MexicanData.RiceUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.RiceUp++;
						MexicanData.SetValues("RiceUp", MexicanData.RiceUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.RiceUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.Guacamole:
				{
					if (MexicanData.GuacamolUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.GuacamolUp++;
						MexicanData.SetValues("GuacamolUp", MexicanData.GuacamolUp);
						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.GuacamolUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.SodaMachine:
				{
					if (MexicanData.SodaMachineUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.SodaMachineUp++;
						MexicanData.SetValues("SodaMachineUp", MexicanData.SodaMachineUp);

						// Like the pans, the two machines also store setNew as their new timer.
						MexicanData.SetValues("TimeSoda", setNew);
						MexicanData.TimeSoda = setNew;

						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.SodaMachineUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
			case Product_Type1.GuacamoleMachine:
				{
					if (MexicanData.GuacamolMachineUp == 3)
					{
						return;
					}
					if ((GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem) || dragProduct.isBuyConvert)
					{
						MexicanData.GuacamolMachineUp++;
						MexicanData.SetValues("GuacamolMachineUp", MexicanData.GuacamolMachineUp);

						MexicanData.SetValues("TimeMachineGuacamol", setNew);
						MexicanData.TimeMachineGuacamol = setNew;

						if (!dragProduct.isBuyConvert)
							GameConstan.BuyUpgrade(_price, _priceGem, true);
						else
							dragProduct.isBuyConvert = false;
						buySuccessful = true;
						numUpgrade = MexicanData.GuacamolMachineUp;
					}
						
					else
					{
						dragProduct.ShowConvertPopup();
					}
					break;
				}
		}
		// This block runs only when one of the cases raised a level; the cap return and the
		// can't-pay path both skip it.
		if (buySuccessful)
		{
			TopBarMap.instance.updateCoinGem();
			TopBarMap.instance.CheckUpgrade();
			UnityAnalyticsManager.Upgrade_made(UnityAnalyticsManager.ItemSpent.Item_Machine);
			// Walks every productUpgrade1 entry. The one matching idProductItem gets its new grade
			// and the effect, and each other entry calls updateState.
			for (int i = 0; i < UpgradeManage.intance.productUpgrade1.Length; i++)
			{
				if (UpgradeManage.intance.productUpgrade1[i].idProduct == idProductItem)
				{
					UpgradeManage.intance.productUpgrade1[i].updateGrade();
					GameObject itemProd = UpgradeManage.intance.productUpgrade1[i].gameObject;
					// A Canvas with overrideSorting and sortingOrder 2 is added so the item draws
					// above its siblings while it scales. It is destroyed again when the effect
					// ends.
					itemProd.AddComponent<Canvas>();
					itemProd.GetComponent<Canvas>().overrideSorting = true;
					itemProd.GetComponent<Canvas>().sortingOrder = 2;
					// isEffectUpgrade stays true for the whole sequence, about 0.3 + 0.3 + 1
					// seconds, and is cleared in the delayed callback.
					UpgradeManage.isEffectUpgrade = true;
					// setUseEstimatedTime(true) runs the LeanTween scale on real time, in step
					// with the DOTween calls that ignore time scale.
					LeanTween.scale(itemProd, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
					{
						LeanTween.scale(itemProd, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
						{
							// The star is instantiated first and then parented. Assigning
							// transform.parent keeps the world transform, so localScale and
							// localPosition are set afterwards; this places the star 20 units
							// above the item's pivot at unit scale.
							GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity) as GameObject;
							starUpgrade.transform.parent = itemProd.transform;
							starUpgrade.transform.localScale = Vector3.one;
							starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
							starUpgrade.SetActive(true);
							SoundManager.instance.Sound_Open_Gift();
							// The final true makes the one-second delay ignore time scale, so the
							// cleanup still runs while Time.timeScale is zero.
							DOVirtual.DelayedCall(1f, () =>
							{
								Destroy(starUpgrade);
								Destroy(itemProd.GetComponent<Canvas>());
								UpgradeManage.isEffectUpgrade = false;
							}, true);
						});
					});
				}
				else
				{
					UpgradeManage.intance.productUpgrade1[i].updateState();
				}
			}
			// Runs once, after all entries are refreshed.
			UpgradeManage.intance.updateRecomentShow();
		}
		else
		{
			// Reached only on the can't-pay path, so the player can try again once the popup is
			// dealt with.
			btnUprgade.enabled = true;
		}
	}

	/// <summary>
	/// Hides the dark background at once, shrinks the panel to endScale on unscaled time, and
	/// deactivates the whole object when the tween finishes. The next activation runs OnEnable,
	/// which restores both scales.
	/// </summary>
	public void Closed()
	{
		bgBlack.SetActive(false);
		panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
		{
			gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed();
	}
	/// <summary>
	/// Opens the gem popup through GameSetting.
	/// </summary>
	public void gemPopupShow()
	{
		GameSetting.gemPopupShow();
	}
	public void coinsPopupShow()
	{
		GameSetting.gemPopupShow();
	}

	/// <summary>
	/// Tries the exact price first. Otherwise it spends every current coin plus enough gems to
	/// cover the coin shortfall, on top of _priceGem. It returns true after charging, and false
	/// with nothing charged when even the converted gems fall short.
	/// </summary>
	bool OnCaculateCoinUpgrade()
	{
		int coin = GameConstan.GetCoin();
		int gemNum = GameConstan.GetGem();
		// gemToCoin values, in coins, only the gems left after the gem price: at a rate of 10,
		// with 7 gems and a _priceGem of 2, it gives 50.
		int gemToCoin = (gemNum - _priceGem) * GameConstan.exchangeRate;
		// The shortfall is rounded up to whole gems; with 65 coins the 35 shortfall costs 4 gems.
		int gemNeed = (_price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;

		if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
		{
			GameConstan.BuyUpgrade(_price, _priceGem, true);
			return true;
		}
		else if ((coin + gemToCoin) >= _price)
		{
			// For example, 65 coins against a price of 100 at a rate of 10 charges all 65 coins
			// and 4 + _priceGem gems.
			GameConstan.BuyUpgrade(coin, gemNeed + _priceGem, true);
			return true;
		}

		return false;
	}
}
