/*
 * Runs one upgrade slot on an upgrade screen: it reads the item's current level from PlayerPrefs,
 * or seeds PlayerPrefs from GameSetting, shows the matching level visual, and prices the next step
 * from the UpgradeBurger table in a local SQLite file. Start, which updateGrade reruns, loads
 * price, gem price, unlock level and a recommend flag into fields, then sets the price badge to
 * enabled, greyed or highlighted by comparing the player's coins and gems with that price. Clicks
 * fill a shared SetInfoProduct popup with current and next stat values from the same table and
 * hand it this component. When coins fall short, ShowConvertPopup offers to pay the gap in gems
 * and, on confirm, charges both and calls the popup's Upgrade. Each query opens its own connection
 * through ConnectDB and closes it afterward.
 */
using UnityEngine;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine.UI;

/// <summary>
/// One instance sits on each upgrade slot; _type picks which GameSetting level, PlayerPrefs key,
/// visual array and localization key the slot uses, and idProduct picks the UpgradeBurger rows it
/// reads.
/// </summary>
public class DragProductUpgrade : MonoBehaviour
{
    #region property
    /// <summary>
    /// Used only by ShowConvertPopup, which fills it, shows it and sets its confirm callback.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Visual arrays per product type: Start turns on at most one of indices 0 to 2 by level and
    /// turns on index 4 once the level reaches its cap. Any array that matches this slot's _type
    /// therefore needs at least five entries. Arrays for other types are never touched and may stay
    /// empty.
    /// </summary>
    [SerializeField] GameObject[] Pan_BurgerLv;
    [SerializeField] GameObject[] DishBurger;
    [SerializeField] GameObject[] Bun_BurgerLv;
    [SerializeField] GameObject[] MeatLv;
    [SerializeField] GameObject[] TomatoLv;
    [SerializeField] GameObject[] CokeLv;
    [SerializeField] GameObject[] SodaLv;
    [SerializeField] GameObject[] ChesseLv;
    [SerializeField] GameObject[] LettuceLv;
    [SerializeField] GameObject[] BaconLv;

    /// <summary>
    /// Hidden once GameConstan.GetLevelOpen() reaches levelUnlock; ClickItem ignores clicks while
    /// it is still active.
    /// </summary>
    [SerializeField] GameObject iconLock;
    /// <summary>
    /// LoadInfo overwrites this from column 3 of the matching row, so the inspector value only
    /// counts when no row matches or when the level is capped and LoadInfo is skipped.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by Start and updateState from the level check; ClickButton uses it to choose between the
    /// locked info popup and the upgrade popup.
    /// </summary>
    public bool unlock = false;
    /// <summary>
    /// LoadInfo fills this from column 4, but Start assigns the localized name after the switch, so
    /// the localized text is what reaches popups and change logs.
    /// </summary>
    private string _nameItem;

    /// <summary>
    /// Must carry a SetInfoProduct component, which OnShowPopupUpgrade and ClickItem fetch on every
    /// click.
    /// </summary>
    public GameObject popupInfo;
    /// <summary>
    /// Compared with the IdProduct column in both queries, sent as a string parameter.
    /// </summary>
    public int idProduct;

    /// <summary>
    /// These three fields are replaced on every LoadInfo or ShowInfo call, and the connection is
    /// closed at the end of each, so they hold nothing usable between calls.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// txtPrice sits inside objPrice for coin-only prices; txtPriceCoin and txtPriceGem sit inside
    /// objPriceAll, shown when the row also has a gem price.
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// txt1 to txt4 are popup labels: txt1 and txt2 hold current and next values, while txt3 and
    /// txt4 get table stats only for pans and cokes.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Shown only when indexRecoment is 1, and paired with SetStatusRecoment.
    /// </summary>
    public GameObject recoment;

    /// <summary>
    /// Cached by OnShowPopupUpgrade and ClickItem; ShowConvertPopup's confirm callback calls
    /// Upgrade on it, so one of those must have run first.
    /// </summary>
    SetInfoProduct infoProduct;
    public Product_Type _type;
    public Image coinIcon;
    /// <summary>
    /// Disabled while the slot is locked; this class only ever disables it.
    /// </summary>
    public AnimationButton animate;
    /// <summary>
    /// While active, ClickButton returns without opening anything.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// Set to true by a confirmed gem conversion; this class never sets it back to false.
    /// </summary>
    public bool isBuyConvert = false;
    /// <summary>
    /// price and priceGem are the coin and gem cost of the next step as loaded by LoadInfo, except
    /// that Start overrides price for dishes at level 2.
    /// </summary>
    int price;
    int priceGem;
    /// <summary>
    /// Column 7 of the loaded row; the value 1 marks the slot as recommended.
    /// </summary>
    public int indexRecoment;
    #endregion

    #region PRIAVTE METHODS
    /// <summary>
    /// Database file location chosen by ConnectDB; it stays the same between calls.
    /// </summary>
    string path = string.Empty;

    /// <summary>
    /// Opens _conn on the game's SQLite file, copying the file out of the Android package the first
    /// time. Exceptions are only logged, so callers continue with whatever _conn then holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Android reads from persistentDataPath because the packaged assets can only be
            // reached through the jar URL below; other platforms use the file under dataPath
            // directly.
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
                // Reads the packaged copy of the database from inside the app archive by its
                // jar:file URL.
                WWW reader = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);

                // Spins until the read finishes, so the calling frame blocks until the bytes are
                // available for WriteAllBytes.
                while (!reader.isDone) { }

                File.WriteAllBytes(path, reader.bytes);
            }
            // A path saved under this PlayerPrefs key takes priority over the default path, but
            // only if that file still exists; otherwise the default copy is used.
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
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }

    }
    #endregion

    #region UNITY METHODS
    // Use this for initialization
    void Start()
    {
        // Reads the slot's level, shows its visual, loads pricing for the next step, then works
        // out lock, affordability and recommendation styling. Each case follows the same pattern:
        // if the PlayerPrefs key is missing it is seeded from GameSetting's current value,
        // otherwise GameSetting is refreshed from the key.
        switch (_type)
        {
            case Product_Type.Round_Pan:
                if (PlayerPrefs.HasKey("Pan1") == false)
                    DataSyncUtils.SetInt("Pan1", GameSetting.Round_Pan_Num);
                else
                    GameSetting.Round_Pan_Num = PlayerPrefs.GetInt("Pan1");
                // Pan levels start at 2: Round_Pan_Num 2 shows Pan_BurgerLv[0], 3 shows [1] and 4
                // shows [2]. Any other value leaves indices 0 to 2 all off.
                int idPan = GameSetting.Round_Pan_Num;
                for (int i = 0; i < 3; i++)
                    if (i == idPan - 2)
                    {
                        Pan_BurgerLv[i].SetActive(true);
                    }
                    else
                    {
                        Pan_BurgerLv[i].SetActive(false);
                    }
                // Below 4 the pan can still be upgraded. The row is loaded with rank equal to the
                // current number, not number plus one, unlike the ingredient cases.
                if (GameSetting.Round_Pan_Num < 4)
                {
                    LoadInfo(idProduct, idPan);
                    // A positive gem price switches to the two-currency badge; otherwise the
                    // coin-only badge is shown.
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                        // A coin-only price of zero replaces the number with the localized text
                        // for key 730.
                        if (price == 0)
                        {
                            txtPrice.text = LocalizationText.GetText("730");
                        }
                    }
                }
                else
                {
                    // At the cap both badges are hidden and the fifth visual, index 4, is turned
                    // on next to the level-3 one already lit by the loop.
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Pan_BurgerLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item1");
                break;
            case Product_Type.Dish_Bugger:
                if (PlayerPrefs.HasKey("Disk1") == false)
                    DataSyncUtils.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                else
                    GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt("Disk1");
                // Dish levels use the same offset as pans: Dish_Bugger_Num 2 maps to
                // DishBurger[0], and 4 is the cap.
                int idDish = GameSetting.Dish_Bugger_Num;
                for (int i = 0; i < 3; i++)
                    if (i == idDish - 2)
                    {
                        DishBurger[i].SetActive(true);
                    }
                    else
                    {
                        DishBurger[i].SetActive(false);
                    }
                if (GameSetting.Dish_Bugger_Num < 4)
                {
                    LoadInfo(idProduct, idDish);
                    // At dish level 2 the table price is replaced by the player's current coins
                    // plus a fixed amount. For example, 800 coins gives 1300 when TutorialUpgrade1
                    // exists and 1100 when it does not.
                    if (idDish == 2)
                    {
                        if (PlayerPrefs.HasKey("TutorialUpgrade1"))
                        {
                            price = GameConstan.GetCoin() + 500;
                        }
                        else
                        {
                            price = GameConstan.GetCoin() + 300;
                        }

                        txtPrice.text = price.ToString();
                    }
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                        if (price == 0)
                        {
                            txtPrice.text = LocalizationText.GetText("730");
                        }
                    }


                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    DishBurger[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("710");
                break;
            case Product_Type.Burger:
                if (PlayerPrefs.HasKey("BurgerUp") == false)
                    DataSyncUtils.SetInt("BurgerUp", GameSetting.BurgerUp);
                else
                    GameSetting.BurgerUp = PlayerPrefs.GetInt("BurgerUp");
                // Ingredient levels start at 1: level 1 shows index 0 and level 3 shows index 2,
                // while level 0 shows none of them.
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.BurgerUp - 1)
                    {
                        Bun_BurgerLv[i].SetActive(true);
                    }
                    else
                    {
                        Bun_BurgerLv[i].SetActive(false);
                    }
                // Below 3 the next rank, level plus one, is priced; at 3 the slot is treated as
                // maxed.
                if (GameSetting.BurgerUp < 3)
                {

                    LoadInfo(idProduct, GameSetting.BurgerUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Bun_BurgerLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item3");
                break;
            case Product_Type.Meat:
                if (PlayerPrefs.HasKey("MeatUp") == false)
                    DataSyncUtils.SetInt("MeatUp", GameSetting.MeatUp);
                else
                    GameSetting.MeatUp = PlayerPrefs.GetInt("MeatUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.MeatUp - 1)
                    {
                        MeatLv[i].SetActive(true);
                    }
                    else
                    {
                        MeatLv[i].SetActive(false);
                    }
                if (GameSetting.MeatUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.MeatUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    MeatLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("654");
                break;
            case Product_Type.Tomato:
                if (PlayerPrefs.HasKey("TomatoUp") == false)
                    DataSyncUtils.SetInt("TomatoUp", GameSetting.TomatoUp);
                else
                    GameSetting.TomatoUp = PlayerPrefs.GetInt("TomatoUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.TomatoUp - 1)
                    {
                        TomatoLv[i].SetActive(true);
                    }
                    else
                    {
                        TomatoLv[i].SetActive(false);
                    }
                if (GameSetting.TomatoUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.TomatoUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    TomatoLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item8");
                break;
            case Product_Type.Bacon:
                if (PlayerPrefs.HasKey("BaconUp") == false)
                    DataSyncUtils.SetInt("BaconUp", GameSetting.BaconUp);
                else
                    GameSetting.BaconUp = PlayerPrefs.GetInt("BaconUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.BaconUp - 1)
                    {
                        BaconLv[i].SetActive(true);
                    }
                    else
                    {
                        BaconLv[i].SetActive(false);
                    }
                if (GameSetting.BaconUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.BaconUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    BaconLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item7");
                break;
            case Product_Type.Coke:
                if (PlayerPrefs.HasKey("CokeUp") == false)
                    DataSyncUtils.SetInt("CokeUp", GameSetting.CokeUp);
                else
                    GameSetting.CokeUp = PlayerPrefs.GetInt("CokeUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.CokeUp - 1)
                    {
                        CokeLv[i].SetActive(true);
                    }
                    else
                    {
                        CokeLv[i].SetActive(false);
                    }
                if (GameSetting.CokeUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.CokeUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    CokeLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item10");
                break;
            case Product_Type.Soda:
                if (PlayerPrefs.HasKey("SodaUp") == false)
                    DataSyncUtils.SetInt("SodaUp", GameSetting.SodaUp);
                else
                    GameSetting.SodaUp = PlayerPrefs.GetInt("SodaUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.SodaUp - 1)
                    {
                        SodaLv[i].SetActive(true);
                    }
                    else
                    {
                        SodaLv[i].SetActive(false);
                    }
                if (GameSetting.SodaUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SodaUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    SodaLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item9");
                break;
            case Product_Type.Chesse:
                if (PlayerPrefs.HasKey("CheeseUp") == false)
                    DataSyncUtils.SetInt("CheeseUp", GameSetting.CheeseUp);
                else
                    GameSetting.CheeseUp = PlayerPrefs.GetInt("CheeseUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.CheeseUp - 1)
                    {
                        ChesseLv[i].SetActive(true);
                    }
                    else
                    {
                        ChesseLv[i].SetActive(false);
                    }
                if (GameSetting.CheeseUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.CheeseUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    ChesseLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("655");
                break;
            case Product_Type.Lettuce:
                if (PlayerPrefs.HasKey("LettuceUp") == false)
                    DataSyncUtils.SetInt("LettuceUp", GameSetting.LettuceUp);
                else
                    GameSetting.LettuceUp = PlayerPrefs.GetInt("LettuceUp");
                for (int i = 0; i < 3; i++)
                    if (i == GameSetting.LettuceUp - 1)
                    {
                        LettuceLv[i].SetActive(true);
                    }
                    else
                    {
                        LettuceLv[i].SetActive(false);
                    }
                if (GameSetting.LettuceUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.LettuceUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();

                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    LettuceLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("670");
                break;
            default:
                break;

        }
        // Check mo khoa
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            // The slot is unlocked here. It first gets the enabled look and is greyed below only
            // if the player cannot pay.
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            // Having fewer gems than the gem price greys the slot no matter how many coins the
            // player has.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Spare gems are valued in coins at exchangeRate. For example, 5 gems, a gem price
                // of 2 and a rate of 100 give 300 bonus coins, so 1000 coins can cover a price up
                // to 1300.
                int bonusCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gem = (price - coin) / GameConstan.exchangeRate;
                // A price equal to current coins plus 500, the dish level-2 override with
                // TutorialUpgrade1 set, is never greyed here even if unaffordable; updateState has
                // no such exception.
                if (coin + bonusCoin < price && price != GameConstan.GetCoin() + 500)
                {

                    SetStatusDeacive();

                }
            }
        }
        else
        {
            // Locked slots are greyed and their animation is stopped.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }

        //Check recoment
        if (indexRecoment == 1)
        {
            // SetStatusRecoment runs last, so a recommended slot is highlighted even if it was
            // just greyed as unaffordable.
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the UpgradeBurger row for this product and rank into price, levelUnlock, _nameItem,
    /// priceGem and indexRecoment, and writes the price into txtPrice. If several rows match, the
    /// last one read wins; if none match, every field keeps its previous value.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();

        string sql = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql, _conn);
        // Both values are bound as strings, so the match depends on SQLite's type conversion
        // against the IdProduct and Rank columns.
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Column 5 is the coin price, 3 the unlock level, 4 a name, 6 the gem price and 7 the
            // recommend flag.
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        // The reader is closed before the connection, and both close on every normal return so the
        // next ConnectDB starts fresh.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Slot tap handler. It does nothing while an upgrade effect plays, shows the locked info popup
    /// with the item name when locked, and opens the upgrade popup otherwise unless the best marker
    /// is showing.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        if (!unlock)
        {
            // Uses the manager's shared PopupInfo rather than this slot's popupInfo; only its
            // title is set.
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
        }
        else
        {
            if (iconBest.active)
            {
                return;
            }
            else
            {
                OnShowPopupUpgrade();
                SoundManager.instance.SoundButtonClick();
            }
        }
    }

    /// <summary>
    /// Hands price, gem price, product id, name and a reference to this slot to SetInfoProduct,
    /// fills the stat labels for the current type, then shows the popup. Each table lookup goes
    /// through ShowInfo, which opens and closes its own connection.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        // The component is fetched again on each call, and the cached reference is what
        // ShowConvertPopup later uses.
        infoProduct = popupInfo.GetComponent<SetInfoProduct>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type)
        {
            case Product_Type.Round_Pan:
                infoProduct._typeName = _type;
                int idPan = GameSetting.Round_Pan_Num;
                txt1.text = idPan.ToString();
                txt2.text = (idPan + 1).ToString();
                // Pan stats come from column 2 at ranks number minus one and number, which matches
                // the rank LoadInfo priced. For example, Round_Pan_Num 3 reads ranks 2 and 3 into
                // txt3 and txt4.
                ShowInfo(idProduct, GameSetting.Round_Pan_Num - 1, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt4);
                // int.Parse throws if txt4 does not hold an integer, which can happen when
                // ShowInfo finds no row and leaves the old label text.
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type.Dish_Bugger:
                infoProduct._typeName = _type;
                // Dishes only show level numbers here, so setNew is left at whatever value
                // SetInfoProduct already held.
                int idDish = GameSetting.Dish_Bugger_Num;
                txt1.text = idDish.ToString();
                txt2.text = (idDish + 1).ToString();
                break;
            case Product_Type.Burger:
                infoProduct._typeName = _type;
                // At level 0 there is no current row to read, so the label shows 0; otherwise
                // column 2 at the current rank is used.
                if (GameSetting.BurgerUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.BurgerUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                // The next value comes from rank level plus one, the same rank Start priced, and
                // becomes setNew.
                ShowInfo(idProduct, GameSetting.BurgerUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Meat:
                infoProduct._typeName = _type;
                if (GameSetting.MeatUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.MeatUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.MeatUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Tomato:
                infoProduct._typeName = _type;
                if (GameSetting.TomatoUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.TomatoUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.TomatoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Bacon:
                infoProduct._typeName = _type;
                if (GameSetting.BaconUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.BaconUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.BaconUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Coke:
                infoProduct._typeName = _type;
                // Coke shows plain level numbers in txt1 and txt2, and its current and next stats
                // in txt3 and txt4.
                txt1.text = GameSetting.CokeUp.ToString();
                txt2.text = (GameSetting.CokeUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.CokeUp, txt3);
                ShowInfo(idProduct, GameSetting.CokeUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type.Soda:
                infoProduct._typeName = _type;
                if (GameSetting.SodaUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.SodaUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.SodaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Chesse:
                infoProduct._typeName = _type;
                if (GameSetting.CheeseUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.CheeseUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.CheeseUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type.Lettuce:
                infoProduct._typeName = _type;
                if (GameSetting.LettuceUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.LettuceUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.LettuceUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;

        }
        // Repeats the assignment done in each case, so types with no case still get _typeName set.
        infoProduct._typeName = _type;
        popupInfo.SetActive(true);

    }

    /// <summary>
    /// Reruns Start so the slot rereads its level from PlayerPrefs and reloads price and styling
    /// after an upgrade.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// Reapplies the lock, affordability and recommendation styling with the already loaded price
    /// and levelUnlock, without reading the database again.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int bonusCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gem = (price - coin) / GameConstan.exchangeRate;
                // Unlike Start, this plain comparison has no exception for the dish level-2 price,
                // so such a slot can be greyed here.
                if (coin + bonusCoin < price)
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
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }
    }
    /// <summary>
    /// Alternative tap path. It is ignored during the upgrade effect, while locked, or while the
    /// sixth child of this object is active, and it fills labels only for pans and dishes.
    /// </summary>
    public void ClickItem()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        if (iconLock.active)
        {
            return;
        }
        // Depends on child order: GetChild(5) must be the object whose activity blocks the click.
        if (this.transform.GetChild(5).gameObject.active == true)
        {
            return;
        }
        SoundManager.instance.SoundButtonClick();
        // The popup is activated before its data is set, so listeners that react to activation see
        // the previous values.
        popupInfo.SetActive(true);
        infoProduct = popupInfo.GetComponent<SetInfoProduct>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;

        // Only Round_Pan and Dish_Bugger fill labels here; every other type opens the popup with
        // price and name but leaves _typeName and setNew as they were.
        switch (_type)
        {
            case Product_Type.Round_Pan:
                infoProduct._typeName = _type;
                int idPan = GameSetting.Round_Pan_Num;
                txt1.text = idPan.ToString();
                txt2.text = (idPan + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num - 1, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type.Dish_Bugger:
                infoProduct._typeName = _type;
                int idDish = GameSetting.Dish_Bugger_Num;
                txt1.text = idDish.ToString();
                txt2.text = (idDish + 1).ToString();
                popupInfo.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Writes column 2 of the matching UpgradeBurger row into txt, using the same query and
    /// connection pattern as LoadInfo. If no row matches, txt keeps its old text.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();

        string sql = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Puts the enabled sprite on both price badges, the active coin icon, and white text.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Puts the disabled sprite on both price badges, the inactive coin icon, and grey text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Puts the recommend sprite on both badges while keeping the active coin icon and white text,
    /// so it also overrides a grey state.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Offers to cover the missing coins with gems. The total gem cost is priceGem plus the
    /// shortfall divided by exchangeRate, rounded up. For example, price 1700, 1200 coins and a
    /// rate of 100 give 5 extra gems, and 1250 coins also give 5.
    /// </summary>
    public void ShowConvertPopup()
    {
        Debug.LogError("ShowConvertPopup");
        // coin and gem are locals captured by the confirm callback, so the amounts charged are
        // those computed when the popup opened.
        int coin = GameConstan.GetCoin();
        // Spare gems after the gem price, valued in coins; this is negative when the player has
        // fewer gems than priceGem.
        int bonusCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gem = (price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // If spare gems cover the coin gap, confirming performs the purchase; otherwise the popup
        // is shown with the same figures but its button leads to the gem popup instead.
        if (coin + bonusCoin >= price)
        {
            uiPopupNotEnough.onSetData(price, gem + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                // Charges all current coins plus the full gem cost; the true flag is passed
                // through to GameConstan.
                GameConstan.BuyUpgrade(coin, gem + priceGem, true);

                // Calls Upgrade on the SetInfoProduct cached by the last popup open, then closes
                // the conversion popup.
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
                Debug.Log("tester price " + price);
                // The change log and tracking record only the gem amount spent, as a negative
                // number, under the item's localized name.
                ChangeLogHelper.AddChangeLog(EVENT_NAME.UPGRADE, -(gem + priceGem), _nameItem, string.Empty);
                MyFirebaseTracking.WhiskChange(EVENT_NAME.UPGRADE, _nameItem, null, -(gem + priceGem));
            });
        }
        else
        {

            uiPopupNotEnough.onSetData(price, gem + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                // When spare gems are not enough, confirming closes this popup and opens the gem
                // popup without charging anything.
                GameSetting.gemPopupShow();
                Debug.Log("tester price " + price);
            });



        }

    }
    #endregion
}
