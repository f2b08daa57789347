/*
 * Drives one upgrade slot in a seafood-themed upgrade shop. On Start it syncs the slot's upgrade
 * level between PlayerPrefs and a static GameSetting counter and shows the matching level visuals.
 * It also reads the next rank's coin price, gem price, unlock level and recommend flag from the
 * UpgradeSeafood table of a local SQLite database. The same pass styles the price button as
 * active, disabled or recommended from the player's open level, coins and gems. ClickButton opens
 * a shared SetInforProduct5 popup filled through ShowInfo, and ShowConvertPopup lets a player
 * short of coins cover the gap with gems and completes the purchase through that popup's Upgrade.
 * Each database read opens its own connection through ConnectDB and closes it before returning,
 * and updateGrade rebuilds the slot by rerunning Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System;
using System.Data;
using DG.Tweening;

public class DragProductUpgrade5 : MonoBehaviour
{
    /// <summary>
    /// Popup that ShowConvertPopup uses both for the coin-to-gem conversion offer and for the case
    /// where even gems cannot cover the price.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Count-style visuals: for a level of N, Start activates the first N of indices 0..2, and it
    /// activates index 4 once the level reaches 3.
    /// </summary>
    [SerializeField] private GameObject[] FishPan, ShrimpPan, FishPlate, ShrimpPlate;
    /// <summary>
    /// Level-style visuals: for level L, Start shows only index L-1 and swaps its sprite for the
    /// image named by a prefix plus L, and it shows index 4 at level 3.
    /// </summary>
    [SerializeField] private GameObject[] Fish, Shrimp, Salads, Mazine;
    /// <summary>
    /// More level-style arrays, handled by Start exactly like Fish and Shrimp, each with its own
    /// sprite prefix.
    /// </summary>
    [SerializeField] private GameObject[] Coke, ColaMachine, Lemon, LettuceLv, SoupMachine, Soup;
    /// <summary>
    /// Start and updateState hide this icon once the player's open level reaches levelUnlock.
    /// </summary>
    [SerializeField] GameObject iconLock;
    /// <summary>
    /// Minimum open level for the next upgrade. LoadInfo overwrites it from column 3 of the next
    /// rank's row, so after a load the check compares against the rank about to be bought.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by the level check in Start and updateState. While it is false, ClickButton opens only
    /// the info popup.
    /// </summary>
    public bool unlock = false;
    /// <summary>
    /// Display name passed to the popups and to the change logs. LoadInfo fills it from the
    /// database, but Start then replaces it with a localized text, so the localized name is the one
    /// that stays.
    /// </summary>
    private string _nameItem;
    public GameObject popupInfo;
    /// <summary>
    /// Used as the IdProduct filter in every UpgradeSeafood query and handed to the popup as
    /// idProductItem.
    /// </summary>
    public int idProduct;
    /// <summary>
    /// File path that ConnectDB chooses for the database.
    /// </summary>
    private string path = string.Empty;
    /// <summary>
    /// Connection, command and reader shared by LoadInfo and ShowInfo. Each query replaces them, so
    /// they only ever refer to the most recent query.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// txtPrice shows the coin price of the next rank. txt1 to txt4 are filled by
    /// OnShowPopupUpgrade with level numbers or stat values, depending on the product type.
    /// </summary>
    public Text txtPrice, txt1, txt2, txt3, txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice is the coin-only price layout and objPriceAll the coin-plus-gem layout. While an
    /// upgrade remains, Start shows exactly one of them; at max level it shows neither.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Recommendation marker, shown when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;
    /// <summary>
    /// Popup component cached by OnShowPopupUpgrade. ShowConvertPopup's purchase callback later
    /// calls Upgrade on it.
    /// </summary>
    SetInforProduct5 infoProduct;
    public Product_Type5 _type5;
    public Image coinIcon;
    /// <summary>
    /// While this is active, ClickButton ignores the tap.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// The lock branch of Start and updateState disables this.
    /// </summary>
    public AnimationButton animate;
    /// <summary>
    /// Set to true just before an upgrade completed through the gem conversion popup.
    /// </summary>
    public bool isBuyConvert;
    /// <summary>
    /// Coin and gem price of the next rank, read from columns 5 and 6 by LoadInfo. A gem price
    /// above zero switches the button to the combined layout.
    /// </summary>
    int price;
    int priceGem;
    /// <summary>
    /// Column 7 of the next rank's row. The value 1 turns on the recommendation marker and styling.
    /// </summary>
    public int indexRecoment;
    /// <summary>
    /// Chooses the database file, copies it out of the Android package on first use, and opens a
    /// connection in _conn. Outside Android the file sits under Application.dataPath; on Android it
    /// goes to persistentDataPath, because the packaged copy lives inside the APK archive and is
    /// reached only through a jar URL.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                this.path = Application.dataPath + "/" + GameConstan.dataName;
            else
                this.path = Application.persistentDataPath + "/" + GameConstan.dataName;
            // When the target file is missing, the packaged asset is read through WWW from its jar
            // URL and written to the chosen path. The empty loop blocks the calling thread until
            // that read has finished.
            if (!System.IO.File.Exists(this.path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                System.IO.File.WriteAllBytes(this.path, load.bytes);
            }
            // A path saved under this PlayerPrefs key overrides the computed one, but only while
            // that file still exists; otherwise the computed path is opened.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
            }
            else
            {
                this._conn = new SqliteConnection("URI=file:" + this.path);
            }

            _conn.Open();
        }
        catch (System.Exception e)
        {
            // Exceptions are only logged, so control returns to the caller normally, which then
            // uses whatever _conn holds.
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Builds the slot's whole state. The switch loads the saved level and, below the maximum, the
    /// next rank's data; the code after it decides lock, affordability and recommendation styling.
    /// updateGrade calls this again, so every step must also work on a slot that is already set up.
    /// </summary>
    void Start()
    {
        // Every case follows one pattern with its own PlayerPrefs key, GameSetting counter, visual
        // array and localization key, and every case treats 3 as the top level.
        switch (_type5)
        {
            case Product_Type5.FishPan:
                // On first run, the current GameSetting value is stored under the key. On later
                // runs the saved value is copied back into GameSetting, so once the key exists
                // PlayerPrefs is the source of truth.
                if (!PlayerPrefs.HasKey("FishPan"))
                {
                    DataSyncUtils.SetInt("FishPan", GameSetting.Round_Pan_Num);
                }
                else
                    GameSetting.Round_Pan_Num = PlayerPrefs.GetInt("FishPan");
                // Count display: with Round_Pan_Num at 2, FishPan[0] and FishPan[1] are shown and
                // FishPan[2] is hidden; at 0 all three are hidden.
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Round_Pan_Num)
                    {
                        FishPan[i].SetActive(true);
                    }
                    else
                        FishPan[i].SetActive(false);
                }
                // Below 3, the next rank (level + 1) is loaded so that its price can be shown; for
                // example, level 1 queries Rank 2.
                if (GameSetting.Round_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A positive gem price switches to the layout with both the coin and the gem
                    // amount. Otherwise only the coin layout is shown, whose txtPrice LoadInfo has
                    // already set.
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
                    // At max level no rank is loaded, so price, priceGem, levelUnlock and
                    // indexRecoment keep their earlier values for the checks after the switch.
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    FishPan[4].SetActive(true);
                }
                // Replaces the database name that LoadInfo just wrote.
                _nameItem = LocalizationText.GetText("881");
                break;
            // Same flow as FishPan, with the ShrimpPan key stored in Square_Pan_Num.
            case Product_Type5.ShrimpPan:
                if (!PlayerPrefs.HasKey("ShrimpPan"))
                {
                    DataSyncUtils.SetInt("ShrimpPan", GameSetting.Square_Pan_Num);
                }
                else
                    GameSetting.Square_Pan_Num = PlayerPrefs.GetInt("ShrimpPan");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Square_Pan_Num)
                    {
                        ShrimpPan[i].SetActive(true);
                    }
                    else
                        ShrimpPan[i].SetActive(false);
                }
                if (GameSetting.Square_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ShrimpPan[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item95");
                break;
            // Plates use count-style visuals like the pans; the FishPlate key is stored in
            // Dish_Bugger_Num.
            case Product_Type5.FishPlate:
                if (!PlayerPrefs.HasKey("FishPlate"))
                {
                    DataSyncUtils.SetInt("FishPlate", GameSetting.Dish_Bugger_Num);
                }
                else
                    GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt("FishPlate");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Bugger_Num)
                    {
                        FishPlate[i].SetActive(true);
                    }
                    else
                        FishPlate[i].SetActive(false);
                }
                if (GameSetting.Dish_Bugger_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    FishPlate[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item92");
                break;
            // The ShrimpPlate key is stored in Dish_Hotdog_Num, with the same count display and
            // pricing.
            case Product_Type5.ShrimpPlate:
                if (!PlayerPrefs.HasKey("ShrimpPlate"))
                {
                    DataSyncUtils.SetInt("ShrimpPlate", GameSetting.Dish_Hotdog_Num);
                }
                else
                    GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt("ShrimpPlate");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Hotdog_Num)
                    {
                        ShrimpPlate[i].SetActive(true);
                    }
                    else
                        ShrimpPlate[i].SetActive(false);
                }
                if (GameSetting.Dish_Hotdog_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ShrimpPlate[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item96");
                break;
            // Single-image items start here. The FishUp key is stored in GameSetting.FishUp.
            case Product_Type5.Fish:
                if (!PlayerPrefs.HasKey("FishUp"))
                {
                    DataSyncUtils.SetInt("FishUp", GameSetting.FishUp);
                }
                else
                    GameSetting.FishUp = PlayerPrefs.GetInt("FishUp");
                for (int i = 0; i < 3; i++)
                {
                    // Only the entry for the current level is shown, with its sprite looked up by
                    // prefix plus level. FishUp 2 shows Fish[1] with the image named fish2, and
                    // level 0 shows none of the three. A name missing from the sprite table leaves
                    // the Image without a sprite.
                    if (i == GameSetting.FishUp - 1)
                    {
                        Fish[i].SetActive(true);                      
                        Fish[i].GetComponent<Image>().sprite = LoadImage("fish"+ GameSetting.FishUp);
                    }
                    else
                        Fish[i].SetActive(false);
                }
                // From here, the price layout and max-level handling match the pan cases.
                if (GameSetting.FishUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.FishUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Fish[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("674");
                break;
            // The ShrimpUp key is stored in ShrimpUp, and sprites use the lobster prefix.
            case Product_Type5.Shrimp:
                if (!PlayerPrefs.HasKey("ShrimpUp"))
                {
                    DataSyncUtils.SetInt("ShrimpUp", GameSetting.ShrimpUp);
                }
                else
                    GameSetting.ShrimpUp = PlayerPrefs.GetInt("ShrimpUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.ShrimpUp - 1)
                    {
                        Shrimp[i].SetActive(true);
                        Shrimp[i].GetComponent<Image>().sprite = LoadImage("lobster"+ GameSetting.ShrimpUp);

                    }
                    else
                        Shrimp[i].SetActive(false);
                }
                if (GameSetting.ShrimpUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.ShrimpUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Shrimp[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("883");

                break;
            // The SaladsUp key uses sprites with the sauce-lobster prefix.
            case Product_Type5.Salad:
                if (!PlayerPrefs.HasKey("SaladsUp"))
                {
                    DataSyncUtils.SetInt("SaladsUp", GameSetting.SaladsUp);
                }
                else
                    GameSetting.SaladsUp = PlayerPrefs.GetInt("SaladsUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SaladsUp - 1)
                    {
                        Salads[i].SetActive(true);
                        Salads[i].GetComponent<Image>().sprite = LoadImage("sauce-lobster" + GameSetting.SaladsUp);

                    }
                    else
                        Salads[i].SetActive(false);
                }
                if (GameSetting.SaladsUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SaladsUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Salads[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item98");
                break;
            // The MazineUp key uses sprites with the sauce-fish prefix.
            case Product_Type5.Mazine:
                if (!PlayerPrefs.HasKey("MazineUp"))
                {
                    DataSyncUtils.SetInt("MazineUp", GameSetting.MazineUp);
                }
                else
                    GameSetting.MazineUp = PlayerPrefs.GetInt("MazineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.MazineUp - 1)
                    {
                        Mazine[i].SetActive(true);
                        Mazine[i].GetComponent<Image>().sprite = LoadImage("sauce-fish" + GameSetting.MazineUp);
                    }
                    else
                        Mazine[i].SetActive(false);
                }
                if (GameSetting.MazineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.MazineUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Mazine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item94");
                break;
            // The Soda3Up key drives the Coke array, with sprites using the soda prefix.
            case Product_Type5.Cola:
                if (!PlayerPrefs.HasKey("Soda3Up"))
                {
                    DataSyncUtils.SetInt("Soda3Up", GameSetting.Soda3Up);
                }
                else
                    GameSetting.Soda3Up = PlayerPrefs.GetInt("Soda3Up");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Soda3Up - 1)
                    {
                        Coke[i].SetActive(true);
                        Coke[i].GetComponent<Image>().sprite = LoadImage("soda" + GameSetting.Soda3Up);
                    }
                    else
                        Coke[i].SetActive(false);
                }
                if (GameSetting.Soda3Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Soda3Up + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Coke[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item101");
                break;
            // The CokeMachineUp key drives the ColaMachine array, with the soda-machine prefix.
            case Product_Type5.ColaMachine:
                if (!PlayerPrefs.HasKey("CokeMachineUp"))
                {
                    DataSyncUtils.SetInt("CokeMachineUp", GameSetting.CokeMachineUp);
                }
                else
                    GameSetting.CokeMachineUp = PlayerPrefs.GetInt("CokeMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.CokeMachineUp - 1)
                    {
                        ColaMachine[i].SetActive(true);
                        ColaMachine[i].GetComponent<Image>().sprite = LoadImage("soda-machine" + GameSetting.CokeMachineUp);

                    }
                    else
                        ColaMachine[i].SetActive(false);
                }
                if (GameSetting.CokeMachineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.CokeMachineUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ColaMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item100");
                break;
            // The LemondUp key drives the Lemon array, with the lemon prefix.
            case Product_Type5.Lemon:
                if (!PlayerPrefs.HasKey("LemondUp"))
                {
                    DataSyncUtils.SetInt("LemondUp", GameSetting.LemondUp);
                }
                else
                    GameSetting.LemondUp = PlayerPrefs.GetInt("LemondUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.LemondUp - 1)
                    {
                        Lemon[i].SetActive(true);
                        Lemon[i].GetComponent<Image>().sprite = LoadImage("lemon" + GameSetting.LemondUp);

                    }
                    else
                        Lemon[i].SetActive(false);
                }
                if (GameSetting.LemondUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.LemondUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Lemon[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item99");
                break;
            // The Lettuce2Up key drives the LettuceLv array, with the salad prefix.
            case Product_Type5.Lettuce:
                if (!PlayerPrefs.HasKey("Lettuce2Up"))
                {
                    DataSyncUtils.SetInt("Lettuce2Up", GameSetting.Lettuce2Up);
                }
                else
                    GameSetting.Lettuce2Up = PlayerPrefs.GetInt("Lettuce2Up");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Lettuce2Up - 1)
                    {
                        LettuceLv[i].SetActive(true);
                        LettuceLv[i].GetComponent<Image>().sprite = LoadImage("salad" + GameSetting.Lettuce2Up);

                    }
                    else
                        LettuceLv[i].SetActive(false);
                }
                if (GameSetting.Lettuce2Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Lettuce2Up + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    LettuceLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("670");
                break;
            // The SoupMachineUp key uses the soup-machine prefix.
            case Product_Type5.SoupMachine:
                if (!PlayerPrefs.HasKey("SoupMachineUp"))
                {
                    DataSyncUtils.SetInt("SoupMachineUp", GameSetting.SoupMachineUp);
                }
                else
                    GameSetting.SoupMachineUp = PlayerPrefs.GetInt("SoupMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SoupMachineUp - 1)
                    {
                        SoupMachine[i].SetActive(true);
                        SoupMachine[i].GetComponent<Image>().sprite = LoadImage("soup-machine" + GameSetting.SoupMachineUp);
                    }
                    else
                        SoupMachine[i].SetActive(false);
                }
                if (GameSetting.SoupMachineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SoupMachineUp + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    SoupMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item103");
                break;
            // The SoupUp2 key drives the Soup array, with the soup prefix.
            case Product_Type5.Soup:
                if (!PlayerPrefs.HasKey("SoupUp2"))
                {
                    DataSyncUtils.SetInt("SoupUp2", GameSetting.SoupUp2);
                }
                else
                    GameSetting.SoupUp2 = PlayerPrefs.GetInt("SoupUp2");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SoupUp2 - 1)
                    {
                        Soup[i].SetActive(true);
                        Soup[i].GetComponent<Image>().sprite = LoadImage("soup" + GameSetting.SoupUp2);
                    }
                    else
                        Soup[i].SetActive(false);
                }
                if (GameSetting.SoupUp2 < 3)
                {
                    LoadInfo(idProduct, GameSetting.SoupUp2 + 1);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Soup[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item104");
                break;

        }
        // An unlocked slot is first styled active. It is then downgraded to disabled if the gems
        // cannot cover priceGem, or if the coins plus the remaining gems converted at exchangeRate
        // fall short of price.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();

            var coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Example with an exchange rate of 100: 300 coins, 3 gems, priceGem 1 and price
                // 800 give _gem = (3 - 1) * 100 = 200. Since 300 + 200 = 500 < 800, the slot is
                // disabled. With 6 gems, _gem = 500 and 800 is reached, so the slot stays active.
                int _gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int _gemQuantity = (price - coin) / GameConstan.exchangeRate;
                if (coin + _gem < price)
                {
                    SetStatusDeacive();
                }

            }
        }
        else
        {
            // A locked slot is styled disabled, marked locked and loses its button animation. This
            // branch does not change iconLock.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }

        // This runs after the lock and price styling, so a recommended slot gets the
        // recommendation sprites even when it is locked or unaffordable.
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
    /// Reads the row for this product and rank. It copies price (column 5, also written to
    /// txtPrice), unlock level (3), name (4), gem price (6) and recommend flag (7). With no
    /// matching row the fields keep their old values; with several rows the last one read wins.
    /// Columns are read by position, so the table's column order must match these indices.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        // Opens a fresh connection for this single query; the connection is closed at the end of
        // the method.
        ConnectDB();
        string stringQuery = "select * from UpgradeSeafood where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(stringQuery, _conn);
        // The id and rank are bound as parameters, not spliced into the SQL text.
        _cmd.Parameters.AddWithValue("@id", id);
        _cmd.Parameters.AddWithValue("@rank", index);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            this.txtPrice.text = _reader.GetInt32(5).ToString();
            this.price = _reader.GetInt32(5);
            this.levelUnlock = _reader.GetInt32(3);
            this._nameItem= _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Entry point for a tap on the slot. The checks run in order: an upgrade effect in progress,
    /// then the lock, then the max-level marker. Only a slot that passes all three opens the
    /// upgrade popup and plays the click sound.
    /// </summary>
    public void ClickButton()
    {
        // Taps are dropped while UpgradeManage reports that an upgrade effect is playing.
        if(UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        // A locked slot opens only the shared info popup, titled with this slot's item name.
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }
            
        if (iconBest.active)
            return;
        OnShowPopupUpgrade();
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Fills the shared SetInforProduct5 popup with a back-reference to this slot, its price, gem
    /// price, id and name, and then writes current and next values into txt1 to txt4 per type. It
    /// must run before ShowConvertPopup, whose purchase callback calls Upgrade on the infoProduct
    /// cached here.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct5>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type5)
        {
            // Pans and machines show level numbers in txt1 and txt2 and the stats of both ranks in
            // txt3 and txt4. setNew is parsed from the displayed text, so int.Parse throws if that
            // text is not a number.
            case Product_Type5.FishPan:
                infoProduct._typeName = Product_Type5.FishPan;
                this.txt1.text = GameSetting.Round_Pan_Num.ToString();
                this.txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, this.txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, this.txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type5.ShrimpPan:
                infoProduct._typeName = Product_Type5.ShrimpPan;
                this.txt1.text = GameSetting.Square_Pan_Num.ToString();
                this.txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, this.txt3);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, this.txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            // Plates fill only txt1 and txt2 with the stats and leave infoProduct.setNew
            // unchanged.
            case Product_Type5.FishPlate:
                infoProduct._typeName = Product_Type5.FishPlate;
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, this.txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, this.txt2);
                break;
            case Product_Type5.ShrimpPlate:
                infoProduct._typeName = Product_Type5.ShrimpPlate;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, this.txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, this.txt2);
                break;
            // At level 0 there is no current rank to read, so the current value is shown as 0. The
            // next rank's stat goes into txt2 and is parsed into setNew.
            case Product_Type5.Fish:
                infoProduct._typeName = Product_Type5.Fish;
                if (GameSetting.FishUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.FishUp, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.FishUp + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Shrimp:
                infoProduct._typeName = Product_Type5.Shrimp;
                if (GameSetting.ShrimpUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.ShrimpUp, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.ShrimpUp + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Salad:
                infoProduct._typeName = Product_Type5.Salad;
                if (GameSetting.SaladsUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.SaladsUp, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.SaladsUp + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Mazine:
                infoProduct._typeName = Product_Type5.Mazine;
                if (GameSetting.MazineUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.MazineUp, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.MazineUp + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Cola:
                infoProduct._typeName = Product_Type5.Cola;
                if (GameSetting.Soda3Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Soda3Up, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.Soda3Up + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.ColaMachine:
                infoProduct._typeName = Product_Type5.ColaMachine;
                this.txt1.text = GameSetting.CokeMachineUp.ToString();
                this.txt2.text = (GameSetting.CokeMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.CokeMachineUp, this.txt3);
                ShowInfo(idProduct, GameSetting.CokeMachineUp + 1, this.txt4);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Lemon:
                infoProduct._typeName = Product_Type5.Lemon;
                if (GameSetting.LemondUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.LemondUp, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.LemondUp + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Lettuce:
                infoProduct._typeName = Product_Type5.Lettuce;
                if (GameSetting.Lettuce2Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Lettuce2Up, this.txt1);
                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.Lettuce2Up + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.SoupMachine:
                infoProduct._typeName = Product_Type5.SoupMachine;
                this.txt1.text = GameSetting.SoupMachineUp.ToString();
                this.txt2.text = (GameSetting.SoupMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.SoupMachineUp, this.txt3);
                ShowInfo(idProduct, GameSetting.SoupMachineUp + 1, this.txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type5.Soup:
                infoProduct._typeName = Product_Type5.Soup;
                if (GameSetting.SoupUp2 > 0)
                {
                    ShowInfo(idProduct, GameSetting.SoupUp2, this.txt1);

                }
                else
                    this.txt1.text = "0";
                ShowInfo(idProduct, GameSetting.SoupUp2 + 1, this.txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
        }
        // Sets the popup's type from _type5 whichever case ran, then shows the popup.
        infoProduct._typeName = _type5;
        popupInfo.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the slot by rerunning Start, which re-reads the saved level from PlayerPrefs and
    /// the next rank from the database.
    /// </summary>
    public void updateGrade()
    {
        this.Start();
    }
    /// <summary>
    /// Repeats only Start's lock, affordability and recommendation styling, using the cached price,
    /// priceGem, levelUnlock and indexRecoment. It reads neither PlayerPrefs nor the database, so
    /// it reflects new coin, gem or level totals but not a new rank.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();

            var coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Same formula as in Start. With an exchange rate of 50, 5 gems, priceGem 0, 200
                // coins and price 400, _gem = 250; since 200 + 250 = 450 reaches 400, the slot
                // stays active.
                int _gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int _gemQuantity = (price - coin) / GameConstan.exchangeRate;
                if (coin + _gem < price)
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

    private string GetNameItem()
    {
        return string.Empty;
    }
    /// <summary>
    /// Writes column 2 of the matching UpgradeSeafood row into txt. With no row the text keeps its
    /// previous content, and OnShowPopupUpgrade may later feed that content to int.Parse.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string stringQuery = "select * from UpgradeSeafood where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(stringQuery, _conn);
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
    /// Looks up a preloaded sprite by name in GameSetting.listSeafood. An absent key or any
    /// exception returns null, which Start then assigns to the Image.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite sprImage = null;
        try
        {
            GameSetting.listSeafood.TryGetValue(name, out sprImage);
        }
        catch (Exception)
        {
        }
        return sprImage;
    }
    /// <summary>
    /// Active styling: the enabled background behind both price texts, the active coin icon and
    /// white price text.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Disabled styling, the counterpart of SetStatusActive: the disabled sprites, the inactive
    /// coin icon and gray price text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }
    /// <summary>
    /// Recommendation styling: the recommendation background behind both price texts, with the
    /// active coin icon and white text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to cover a coin shortfall with gems. _gem is the coin value of the gems left after
    /// priceGem. If the coins plus that value reach price, confirming spends all current coins plus
    /// _gemQuantity + priceGem gems and completes the upgrade through infoProduct.
    /// </summary>
    public void ShowConvertPopup()
    {
      
        int _coin = GameConstan.GetCoin();
        int _gem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        // Integer division truncates: with price 850, 300 coins and an exchange rate of 100, the
        // shortfall 550 gives 5 gems, to which priceGem is added.
        int _gemQuantity = (price - _coin) / GameConstan.exchangeRate;
        if (_coin + _gem >= price)
        {
            // _coin and _gemQuantity are captured when the popup opens, so the callback charges
            // those amounts even if the totals change before the player confirms.
            uiPopupNotEnough.onSetData(price, _gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                this.isBuyConvert = true;
                // The conversion flag is set before Upgrade runs. The charge is made, and the gem
                // spend is then recorded as a negative amount in both the change log and the
                // tracking event.
                GameConstan.BuyUpgrade(_coin, _gemQuantity + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
                ChangeLogHelper.AddChangeLog(EVENT_NAME.UPGRADE, -(_gemQuantity + priceGem), _nameItem, string.Empty);
                MyFirebaseTracking.WhiskChange(EVENT_NAME.UPGRADE, _nameItem, null, -(_gemQuantity + priceGem));
            });
        }
        else
        {
            // Not enough even with gems: the popup shows the same figures, but confirming only
            // closes it and opens the gem popup.
            uiPopupNotEnough.onSetData(price, _gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
