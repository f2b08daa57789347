/*
 * Drives one upgrade slot in a pizza shop upgrade screen, with _type6 choosing which GameSetting
 * level and which PlayerPrefs key it tracks. Start syncs that level with PlayerPrefs and shows the
 * matching visuals. It then loads the next rank's price, unlock level and recommend flag from the
 * UpgradePizza table through LoadInfo. Finally it styles the price button by lock state,
 * coin-plus-gem affordability and the recommend flag. ClickButton fills and opens the
 * SetInforProduct6 popup, and ShowConvertPopup offers to cover a coin shortfall with gems.
 * updateGrade and updateState re-run the setup and the styling after a purchase or a currency
 * change.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
public class DragProductUpgrade6 : MonoBehaviour
{
	public UIPopupNotEnough uiPopupNotEnough;
	/// <summary>
	/// Each product array is indexed by Start in two ways: 0 to 2 for the level visuals, and 4 as
	/// the object shown at max level. Any array used by the chosen _type6 therefore needs at least
	/// five entries.
	/// </summary>
	[SerializeField]
	private GameObject[] OvenPizza;
	[SerializeField]
	private GameObject[] DishPizza;
	[SerializeField]
	private GameObject[] BunPizza;
	[SerializeField]
	private GameObject[] Mozarella;
	[SerializeField]
	private GameObject[] Peppers;
	[SerializeField]
	private GameObject[] Sauce;
	[SerializeField]
	private GameObject[] Coke;
	[SerializeField]
	private GameObject[] ColaMachine;
	[SerializeField]
	private GameObject[] Pepperoni;
	[SerializeField]
	private GameObject[] Mushrooms;
	[SerializeField]
	private GameObject[] ChickenMachine;
	[SerializeField]
	private GameObject[] Chicken;
	[SerializeField]
	private GameObject iconLock;
	/// <summary>
	/// Inspector value that LoadInfo overwrites with column 3 of the next rank's row, so the
	/// database decides when the slot unlocks.
	/// </summary>
	public int levelUnlock;
	/// <summary>
	/// Set by Start and updateState from the level check; ClickButton uses it to choose between the
	/// info popup and the upgrade popup.
	/// </summary>
	public bool unlock;
	private string _nameItem;
	public GameObject popupInfo;
	public int idProduct;
	/// <summary>
	/// Database file location, rebuilt on every ConnectDB call from the platform's data folder.
	/// </summary>
	private string path = string.Empty;
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	public Text txtPrice;
	public Text txt1;
	public Text txt2;
	public Text txt3;
	public Text txt4;
	public Text txtPriceCoin;
	public Text txtPriceGem;
	public GameObject objPrice;
	public GameObject objPriceAll;
	public GameObject recoment;
	/// <summary>
	/// Assigned only in OnShowPopupUpgrade. ShowConvertPopup's purchase callback calls Upgrade on
	/// it, so the popup must have been opened first.
	/// </summary>
	private SetInforProduct6 infoProduct;
	public Product_Type6 _type6;
	public Image coinIcon;
	public GameObject iconBest;
	/// <summary>
	/// Disabled when the slot is still locked.
	/// </summary>
	public AnimationButton animate;
	/// <summary>
	/// Set true only by the gem-conversion purchase callback in ShowConvertPopup.
	/// </summary>
	public bool isBuyConvert;
	/// <summary>
	/// Coin cost of the next rank, read from column 5 by LoadInfo. If LoadInfo isn't called, as at
	/// max level, it keeps its previous value.
	/// </summary>
	private int price;
	/// <summary>
	/// Gem cost of the next rank from column 6. A value above zero switches the display to the
	/// combined coin-and-gem price, and ShowConvertPopup adds it to the converted gem total.
	/// </summary>
	private int priceGem;
	/// <summary>
	/// Column 7 of the next rank's row. A value of 1 shows the recommend badge and overrides the
	/// other price-button styling.
	/// </summary>
	public int indexRecoment;
	/// <summary>
	/// Opens _conn on the game database, and LoadInfo and ShowInfo call it before every query. If
	/// the file is missing, it is copied from the packaged assets. The copy uses a WWW request and
	/// a busy loop that blocks the calling thread until the download finishes. Any exception is
	/// only logged, so callers go on with whatever _conn holds.
	/// </summary>
	public void ConnectDB()
	{
		try
		{
			// On Android the database must live in persistentDataPath, because the packaged asset
			// can only be read through the jar URL below. Other platforms use dataPath directly.
			if (Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath + "/" + GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!File.Exists(path))
			{
				WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!wWW.isDone)
				{
				}
				File.WriteAllBytes(path, wWW.bytes);
			}
			// A path saved under this PlayerPrefs key wins over the computed path, but only while
			// that file still exists. Otherwise the copied or bundled file is used.
			if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
			{
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:" + path);
			}
			_conn.Open();
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log(ex.ToString());
		}
	}
	/// <summary>
	/// Also called again by updateGrade, so every step here must give the same result when repeated
	/// after an upgrade. Each case follows the same pattern with its own GameSetting field and
	/// PlayerPrefs key.
	/// </summary>
	private void Start()
	{
		switch (_type6)
		{
		case Product_Type6.OvenPizza:
		{
			// On first run the current GameSetting value is passed to DataSyncUtils.SetInt under
			// this key. Later runs load the stored level back into GameSetting.
			if (!PlayerPrefs.HasKey("OvenPizza"))
			{
				DataSyncUtils.SetInt("OvenPizza", GameSetting.Square_Pan_Num);
			}
			else
			{
				GameSetting.Square_Pan_Num = PlayerPrefs.GetInt("OvenPizza");
			}
			// Oven and dish slots show one object per owned unit. For example, level 2 activates
			// entries 0 and 1 and hides entry 2.
			for (int j = 0; j < 3; j++)
			{
				if (j < GameSetting.Square_Pan_Num)
				{
					OvenPizza[j].SetActive(value: true);
				}
				else
				{
					OvenPizza[j].SetActive(value: false);
				}
			}
			// Levels stop at 3. Below that, the row for rank level + 1 is loaded, so level 1
			// prices rank 2.
			if (GameSetting.Square_Pan_Num < 3)
			{
				LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
				// A nonzero gem cost switches from the coin-only price object to the combined
				// coin-and-gem object. Only one of the two is active at a time.
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				// At level 3 both price objects are hidden and entry 4 is shown, and LoadInfo
				// isn't called, so price and priceGem keep their earlier values.
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				OvenPizza[4].SetActive(value: true);
			}
			// This localized name replaces the name LoadInfo read from the database, so the popup
			// title always comes from localization.
			_nameItem = LocalizationText.GetText("929");
			break;
		}
		// Same count-based display as the oven, driven by Dish_Hotdog_Num and stored under the
		// DishPizza key.
		case Product_Type6.DishPizza:
		{
			if (!PlayerPrefs.HasKey("DishPizza"))
			{
				DataSyncUtils.SetInt("DishPizza", GameSetting.Dish_Hotdog_Num);
			}
			else
			{
				GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt("DishPizza");
			}
			for (int g = 0; g < 3; g++)
			{
				if (g < GameSetting.Dish_Hotdog_Num)
				{
					DishPizza[g].SetActive(value: true);
				}
				else
				{
					DishPizza[g].SetActive(value: false);
				}
			}
			if (GameSetting.Dish_Hotdog_Num < 3)
			{
				LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				DishPizza[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("item90");
			break;
		}
		case Product_Type6.BunPizza:
		{
			if (!PlayerPrefs.HasKey("BunPizzaUp"))
			{
				DataSyncUtils.SetInt("BunPizzaUp", GameSetting.BunPizzaUp);
			}
			else
			{
				GameSetting.BunPizzaUp = PlayerPrefs.GetInt("BunPizzaUp");
			}
			// Unlike the oven and the dish, ingredient slots show only the single entry for the
			// current level (index level - 1). For example, level 2 shows entry 1 alone, and level
			// 0 shows none.
			for (int f = 0; f < 3; f++)
			{
				if (f == GameSetting.BunPizzaUp - 1)
				{
					BunPizza[f].SetActive(value: true);
				}
				else
				{
					BunPizza[f].SetActive(value: false);
				}
			}
			if (GameSetting.BunPizzaUp < 3)
			{
				LoadInfo(idProduct, GameSetting.BunPizzaUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				BunPizza[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("item84");
			break;
		}
		case Product_Type6.Mozarella:
		{
			if (!PlayerPrefs.HasKey("MozarellaUp"))
			{
				DataSyncUtils.SetInt("MozarellaUp", GameSetting.MozarellaUp);
			}
			else
			{
				GameSetting.MozarellaUp = PlayerPrefs.GetInt("MozarellaUp");
			}
			for (int e = 0; e < 3; e++)
			{
				if (e == GameSetting.MozarellaUp - 1)
				{
					Mozarella[e].SetActive(value: true);
				}
				else
				{
					Mozarella[e].SetActive(value: false);
				}
			}
			if (GameSetting.MozarellaUp < 3)
			{
				LoadInfo(idProduct, GameSetting.MozarellaUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Mozarella[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("item80");
			break;
		}
		case Product_Type6.Peppers:
		{
			if (!PlayerPrefs.HasKey("PeppersUp"))
			{
				DataSyncUtils.SetInt("PeppersUp", GameSetting.PeppersUp);
			}
			else
			{
				GameSetting.PeppersUp = PlayerPrefs.GetInt("PeppersUp");
			}
			for (int index = 0; index < 3; index++)
			{
				if (index == GameSetting.PeppersUp - 1)
				{
					Peppers[index].SetActive(value: true);
				}
				else
				{
					Peppers[index].SetActive(value: false);
				}
			}
			if (GameSetting.PeppersUp < 3)
			{
				LoadInfo(idProduct, GameSetting.PeppersUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Peppers[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("933");
			break;
		}
		case Product_Type6.Sauce:
		{
			if (!PlayerPrefs.HasKey("SauceUp"))
			{
				DataSyncUtils.SetInt("SauceUp", GameSetting.SauceUp);
			}
			else
			{
				GameSetting.SauceUp = PlayerPrefs.GetInt("SauceUp");
			}
			for (int index = 0; index < 3; index++)
			{
				if (index == GameSetting.SauceUp - 1)
				{
					Sauce[index].SetActive(value: true);
				}
				else
				{
					Sauce[index].SetActive(value: false);
				}
			}
			if (GameSetting.SauceUp < 3)
			{
				LoadInfo(idProduct, GameSetting.SauceUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Sauce[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("931");
			break;
		}
		// The Cola product stores its level under SodaPizzaUp and draws from the Coke array.
		case Product_Type6.Cola:
		{
			if (!PlayerPrefs.HasKey("SodaPizzaUp"))
			{
				DataSyncUtils.SetInt("SodaPizzaUp", GameSetting.SodaPizzaUp);
			}
			else
			{
				GameSetting.SodaPizzaUp = PlayerPrefs.GetInt("SodaPizzaUp");
			}
			for (int n = 0; n < 3; n++)
			{
				if (n == GameSetting.SodaPizzaUp - 1)
				{
					Coke[n].SetActive(value: true);
				}
				else
				{
					Coke[n].SetActive(value: false);
				}
			}
			if (GameSetting.SodaPizzaUp < 3)
			{
				LoadInfo(idProduct, GameSetting.SodaPizzaUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Coke[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("938");
			break;
		}
		// The cola machine uses the MSodaPizzaUp key with the single-entry display, even though
		// its popup later shows level counts like the oven.
		case Product_Type6.ColaMachine:
		{
			if (!PlayerPrefs.HasKey("MSodaPizzaUp"))
			{
				DataSyncUtils.SetInt("MSodaPizzaUp", GameSetting.MSodaPizzaUp);
			}
			else
			{
				GameSetting.MSodaPizzaUp = PlayerPrefs.GetInt("MSodaPizzaUp");
			}
			for (int k = 0; k < 3; k++)
			{
				if (k == GameSetting.MSodaPizzaUp - 1)
				{
					ColaMachine[k].SetActive(value: true);
				}
				else
				{
					ColaMachine[k].SetActive(value: false);
				}
			}
			if (GameSetting.MSodaPizzaUp < 3)
			{
				LoadInfo(idProduct, GameSetting.MSodaPizzaUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				ColaMachine[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("939");
			break;
		}
		case Product_Type6.Pepperoni:
		{
			if (!PlayerPrefs.HasKey("PepperoniUp"))
			{
				DataSyncUtils.SetInt("PepperoniUp", GameSetting.PepperoniUp);
			}
			else
			{
				GameSetting.PepperoniUp = PlayerPrefs.GetInt("PepperoniUp");
			}
			for (int l = 0; l < 3; l++)
			{
				if (l == GameSetting.PepperoniUp - 1)
				{
					Pepperoni[l].SetActive(value: true);
				}
				else
				{
					Pepperoni[l].SetActive(value: false);
				}
			}
			if (GameSetting.PepperoniUp < 3)
			{
				LoadInfo(idProduct, GameSetting.PepperoniUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Pepperoni[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("934");
			break;
		}
		case Product_Type6.Mushrooms:
		{
			if (!PlayerPrefs.HasKey("MushroomsUp"))
			{
				DataSyncUtils.SetInt("MushroomsUp", GameSetting.MushroomsUp);
			}
			else
			{
				GameSetting.MushroomsUp = PlayerPrefs.GetInt("MushroomsUp");
			}
			for (int i = 0; i < 3; i++)
			{
				if (i == GameSetting.MushroomsUp - 1)
				{
					Mushrooms[i].SetActive(value: true);
				}
				else
				{
					Mushrooms[i].SetActive(value: false);
				}
			}
			if (GameSetting.MushroomsUp < 3)
			{
				LoadInfo(idProduct, GameSetting.MushroomsUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Mushrooms[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("935");
			break;
		}
		// Chicken machine follows the same single-entry display, with its popup showing level
		// counts like the oven.
		case Product_Type6.ChickenMachine:
		{
			if (!PlayerPrefs.HasKey("ChickenMachineUp"))
			{
				DataSyncUtils.SetInt("ChickenMachineUp", GameSetting.ChickenMachineUp);
			}
			else
			{
				GameSetting.ChickenMachineUp = PlayerPrefs.GetInt("ChickenMachineUp");
			}
			for (int m = 0; m < 3; m++)
			{
				if (m == GameSetting.ChickenMachineUp - 1)
				{
					ChickenMachine[m].SetActive(value: true);
				}
				else
				{
					ChickenMachine[m].SetActive(value: false);
				}
			}
			if (GameSetting.ChickenMachineUp < 3)
			{
				LoadInfo(idProduct, GameSetting.ChickenMachineUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				ChickenMachine[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("940");
			break;
		}
		case Product_Type6.Chicken:
		{
			if (!PlayerPrefs.HasKey("ChickenUp"))
			{
				DataSyncUtils.SetInt("ChickenUp", GameSetting.ChickenUp);
			}
			else
			{
				GameSetting.ChickenUp = PlayerPrefs.GetInt("ChickenUp");
			}
			for (int index = 0; index < 3; index++)
			{
				if (index == GameSetting.ChickenUp - 1)
				{
					Chicken[index].SetActive(value: true);
				}
				else
				{
					Chicken[index].SetActive(value: false);
				}
			}
			if (GameSetting.ChickenUp < 3)
			{
				LoadInfo(idProduct, GameSetting.ChickenUp + 1);
				if (priceGem > 0)
				{
					txtPriceCoin.text = price.ToString();
					txtPriceGem.text = priceGem.ToString();
					objPriceAll.SetActive(value: true);
					objPrice.SetActive(value: false);
				}
				else
				{
					objPriceAll.SetActive(value: false);
					objPrice.SetActive(value: true);
				}
			}
			else
			{
				objPrice.SetActive(value: false);
				objPriceAll.SetActive(value: false);
				Chicken[4].SetActive(value: true);
			}
			_nameItem = LocalizationText.GetText("937");
			break;
		}
		}
		// Affordability counts spare gems as coins. Example: price 500, 200 coins, 10 gems,
		// priceGem 2, exchangeRate 50 gives (10 - 2) * 50 = 400, and 200 + 400 = 600 ≥ 500, so the
		// button stays active. Having fewer gems than priceGem greys it out at once.
		if (GameConstan.GetLevelOpen() >= levelUnlock)
		{
			iconLock.SetActive(value: false);
			unlock = true;
			SetStatusActive();
			int coin = GameConstan.GetCoin();
			if (GameConstan.GetGem() < priceGem)
			{
				SetStatusDeacive();
			}
			else
			{
				int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
				int gemNeeded = (price - coin) / GameConstan.exchangeRate;
				if (coin + gemAsCoin < price)
				{
					SetStatusDeacive();
				}
			}
		}
		else
		{
			// A locked slot is greyed out and its button animation disabled, whatever the player
			// can afford.
			SetStatusDeacive();
			unlock = false;
			animate.enabled = false;
		}
		// Runs last, so a recommended slot gets the recommend sprites even when it is locked or
		// unaffordable.
		if (indexRecoment == 1)
		{
			recoment.SetActive(value: true);
			SetStatusRecoment();
		}
		else
		{
			recoment.SetActive(value: false);
		}
	}
	/// <summary>
	/// Reads the UpgradePizza row for product id at the given rank into the price fields and price
	/// text. Columns used: 3 unlock level, 4 name, 5 coin price, 6 gem price, 7 recommend flag.
	/// With several matching rows the last one wins. With none, every field keeps its previous
	/// value.
	/// </summary>
	protected void LoadInfo(int id, int index)
	{
		ConnectDB();
		string cmdText = "select * from UpgradePizza where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(cmdText, _conn);
		_cmd.Parameters.AddWithValue("@id", id);
		_cmd.Parameters.AddWithValue("@rank", index);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			txtPrice.text = _reader.GetInt32(5).ToString();
			price = _reader.GetInt32(5);
			levelUnlock = _reader.GetInt32(3);
			_nameItem = _reader.GetString(4);
			priceGem = _reader.GetInt32(6);
			indexRecoment = _reader.GetInt32(7);
		}
		// Both reader and connection are closed here, so each query needs a fresh ConnectDB call.
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Ignored while an upgrade effect plays. A locked slot opens the shared info popup titled with
	/// the item name.
	/// </summary>
	public void ClickButton()
	{
		if (UpgradeManage.isEffectUpgrade)
		{
			return;
		}
		if (!unlock)
		{
			UpgradeManage.intance.PopupInfo.SetActive(value: true);
			UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
		}
		else if (!iconBest.active)
		{
			// Unlocked slots open the upgrade popup only while iconBest is inactive.
			OnShowPopupUpgrade();
			SoundManager.instance.SoundButtonClick();
		}
	}
	/// <summary>
	/// Passes this component, both prices, the product id and the name to the popup's
	/// SetInforProduct6, then fills the before and after text fields for the current and next rank.
	/// </summary>
	private void OnShowPopupUpgrade()
	{
		infoProduct = popupInfo.GetComponent<SetInforProduct6>();
		infoProduct.dragProduct = this;
		infoProduct._price = price;
		infoProduct._priceGem = priceGem;
		infoProduct.idProductItem = idProduct;
		infoProduct.nameItem.text = _nameItem;
		switch (_type6)
		{
		// Count-based slots show the unit counts in txt1 and txt2 and the rank values (column 2)
		// in txt3 and txt4. The next rank's value becomes setNew.
		case Product_Type6.OvenPizza:
			infoProduct._typeName = _type6;
			txt1.text = GameSetting.Square_Pan_Num.ToString();
			txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
			ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
			ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
			// int.Parse reads whatever txt4 holds. If ShowInfo found no row for that rank, this is
			// the text's previous content.
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		// DishPizza fills txt1 and txt2 with rank values but sets no setNew.
		case Product_Type6.DishPizza:
			infoProduct._typeName = _type6;
			ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
			ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
			break;
		case Product_Type6.BunPizza:
			infoProduct._typeName = _type6;
			// Rank 0 has no row to read, so the current value shows as "0". For example, level 0
			// shows "0", then rank 1's value in txt2.
			if (GameSetting.BunPizzaUp > 0)
			{
				ShowInfo(idProduct, GameSetting.BunPizzaUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.BunPizzaUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.Mozarella:
			infoProduct._typeName = _type6;
			if (GameSetting.MozarellaUp > 0)
			{
				ShowInfo(idProduct, GameSetting.MozarellaUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.MozarellaUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.Peppers:
			infoProduct._typeName = _type6;
			if (GameSetting.PeppersUp > 0)
			{
				ShowInfo(idProduct, GameSetting.PeppersUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.PeppersUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.Sauce:
			infoProduct._typeName = _type6;
			if (GameSetting.SauceUp > 0)
			{
				ShowInfo(idProduct, GameSetting.SauceUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.SauceUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.Cola:
			infoProduct._typeName = _type6;
			if (GameSetting.SodaPizzaUp > 0)
			{
				ShowInfo(idProduct, GameSetting.SodaPizzaUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.SodaPizzaUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.ColaMachine:
			infoProduct._typeName = _type6;
			txt1.text = GameSetting.MSodaPizzaUp.ToString();
			txt2.text = (GameSetting.MSodaPizzaUp + 1).ToString();
			ShowInfo(idProduct, GameSetting.MSodaPizzaUp, txt3);
			ShowInfo(idProduct, GameSetting.MSodaPizzaUp + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type6.Pepperoni:
			infoProduct._typeName = _type6;
			if (GameSetting.PepperoniUp > 0)
			{
				ShowInfo(idProduct, GameSetting.PepperoniUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.PepperoniUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.Mushrooms:
			infoProduct._typeName = _type6;
			if (GameSetting.MushroomsUp > 0)
			{
				ShowInfo(idProduct, GameSetting.MushroomsUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.MushroomsUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		case Product_Type6.ChickenMachine:
			infoProduct._typeName = _type6;
			txt1.text = GameSetting.ChickenMachineUp.ToString();
			txt2.text = (GameSetting.ChickenMachineUp + 1).ToString();
			ShowInfo(idProduct, GameSetting.ChickenMachineUp, txt3);
			ShowInfo(idProduct, GameSetting.ChickenMachineUp + 1, txt4);
			infoProduct.setNew = int.Parse(txt4.text);
			break;
		case Product_Type6.Chicken:
			infoProduct._typeName = _type6;
			if (GameSetting.ChickenUp > 0)
			{
				ShowInfo(idProduct, GameSetting.ChickenUp, txt1);
			}
			else
			{
				txt1.text = "0";
			}
			ShowInfo(idProduct, GameSetting.ChickenUp + 1, txt2);
			infoProduct.setNew = int.Parse(txt2.text);
			break;
		}
		// Repeats the type assignment made in each case, so _typeName is set even for a type the
		// switch doesn't list.
		infoProduct._typeName = _type6;
		popupInfo.SetActive(value: true);
	}
	/// <summary>
	/// Re-runs the whole Start setup so visuals, price and styling follow the new level.
	/// </summary>
	public void updateGrade()
	{
		Start();
	}
	/// <summary>
	/// Re-applies only the lock, affordability and recommend styling from Start. It doesn't reload
	/// the level or the price, so it relies on a previous Start or LoadInfo call.
	/// </summary>
	public void updateState()
	{
		if (GameConstan.GetLevelOpen() >= levelUnlock)
		{
			iconLock.SetActive(value: false);
			unlock = true;
			SetStatusActive();
			int coin = GameConstan.GetCoin();
			if (GameConstan.GetGem() < priceGem)
			{
				SetStatusDeacive();
			}
			else
			{
				int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
				int gemNeeded = (price - coin) / GameConstan.exchangeRate;
				// Same coin-plus-gem rule as in Start.
				if (coin + gemAsCoin < price)
				{
					SetStatusDeacive();
				}
			}
		}
		else
		{
			SetStatusDeacive();
			animate.enabled = false;
			unlock = false;
		}
		if (indexRecoment == 1)
		{
			recoment.SetActive(value: true);
			SetStatusRecoment();
		}
		else
		{
			recoment.SetActive(value: false);
		}
	}
	private string GetNameItem()
	{
		return string.Empty;
	}
	/// <summary>
	/// Writes column 2 of the product's row at the given rank into txt. If no row matches, txt
	/// keeps its previous text.
	/// </summary>
	protected void ShowInfo(int id, int index, Text txt)
	{
		ConnectDB();
		string cmdText = "select * from UpgradePizza where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(cmdText, _conn);
		_cmd.Parameters.AddWithValue("@id", id);
		_cmd.Parameters.AddWithValue("@rank", index);
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			txt.text = _reader.GetInt32(2).ToString();
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Styles both price backgrounds and the coin icon as purchasable.
	/// </summary>
	protected void SetStatusActive()
	{
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color = Color.white;
	}
	/// <summary>
	/// Greyed-out styling, used when the slot is locked or the player can't afford it.
	/// </summary>
	protected void SetStatusDeacive()
	{
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
		coinIcon.sprite = UIUpgrade.instance.coinDeactive;
		txtPrice.color = Color.gray;
	}
	/// <summary>
	/// Recommended styling; it keeps the active coin icon and white price text.
	/// </summary>
	public void SetStatusRecoment()
	{
		txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
		txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
		coinIcon.sprite = UIUpgrade.instance.coinActive;
		txtPrice.color = Color.white;
	}
	/// <summary>
	/// Offers a purchase that makes up missing coins with gems. When coins plus spare gems reach
	/// the price, the confirm action buys; otherwise it opens the gem popup.
	/// </summary>
	public void ShowConvertPopup()
	{
		int coin = GameConstan.GetCoin();
		// Gems left after paying priceGem, valued in coins at exchangeRate.
		int gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
		// The shortfall is rounded up to whole gems. Example: price 460, 100 coins, rate 50 gives
		// 360 / 50, rounded up to 8 gems. When coins already exceed the price, the result is zero
		// or negative.
		int gemQuantity = (price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
		if (coin + gem >= price)
		{
			// The popup shows the coin price and the total gem cost. Continuing the example above
			// with priceGem 3, it shows 8 + 3 = 11 gems.
			uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
			uiPopupNotEnough.gameObject.SetActive(true);
			uiPopupNotEnough.onSetEvent(delegate
			{
				isBuyConvert = true;
				// coin is the balance captured when the popup was built, so a change to coins
				// before the player confirms isn't reflected in this call.
				GameConstan.BuyUpgrade(coin, gemQuantity + priceGem, true);
				// Calls Upgrade on the popup set up by OnShowPopupUpgrade.
				infoProduct.Upgrade();
				uiPopupNotEnough.gameObject.SetActive(false);
				// The gem total is logged as a negative change under the item's localized name.
				ChangeLogHelper.AddChangeLog(EVENT_NAME.UPGRADE, -(gemQuantity + priceGem), _nameItem, string.Empty);
				MyFirebaseTracking.WhiskChange(EVENT_NAME.UPGRADE, _nameItem, null, -(gemQuantity + priceGem));
			});
		}
		else
		{
			uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
			uiPopupNotEnough.gameObject.SetActive(true);
			// With too few coins and gems combined, confirming only closes this popup and opens
			// the gem popup.
			uiPopupNotEnough.onSetEvent(delegate
			{
				uiPopupNotEnough.gameObject.SetActive(false);
				GameSetting.gemPopupShow();
			});
		}
	}
}
