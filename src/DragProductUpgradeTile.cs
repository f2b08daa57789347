using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tile of a restaurant's upgrade screen, for the item idProduct. It shows the item's saved level,
/// the next level's coin and gem price from the upgrade table, and whether it is locked, affordable or
/// recommended; a click opens the restaurant's popup. The restaurant's tile names the item and its popup.
/// </summary>
public abstract class DragProductUpgradeTile : MonoBehaviour
{
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Models of this tile's item: index level-1 shows levels 1 to 3, index 4 the finished item.
    /// </summary>
    [SerializeField] GameObject[] levelModels;
    [SerializeField] GameObject iconLock;
    public int levelUnlock;
    public bool unlock;
    protected string _nameItem;

    public GameObject popupInfo;
    public int idProduct;
    /// <summary>
    /// Upgrade table of this restaurant, rows (IdProduct, Rank) as in the other upgrade tables.
    /// </summary>
    public string tableUpgrade;

    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    public Text txtPrice;
    public Text txt1;
    public Text txt2;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    public GameObject objPrice;
    public GameObject objPriceAll;
    public GameObject recoment;

    public Image coinIcon;
    public AnimationButton animate;
    public GameObject iconBest;
    public bool isBuyConvert = false;
    protected int price;
    protected int priceGem;
    public int indexRecoment;

    const int maxLevel = 3;
    protected static int noLevel;

    /// <summary>
    /// The level that the restaurant's popup raises for this tile's item, and the key it is saved under.
    /// </summary>
    protected abstract ref int Level(out string key);

    /// <summary>
    /// Hands this tile's item, prices and new value to the restaurant's popup.
    /// </summary>
    protected abstract void OpenPopup(int valueNew);

    /// <summary>
    /// The popup's upgrade, once the convert offer is accepted.
    /// </summary>
    protected abstract void UpgradeInPopup();

    public void ConnectDB()
    {
        try
        {
            string path = (Application.platform != RuntimePlatform.Android ? Application.dataPath : Application.persistentDataPath) + "/" + GameConstan.dataName;
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
            {
                path = PlayerPrefs.GetString("PATH_DATABASE1_1_7");
            }
            _conn = new SqliteConnection("URI=file:" + path);
            _conn.Open();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Restores the level from its key (or saves the default the first time), shows it, and loads
    /// the next rank's prices; a finished item shows no price.
    /// </summary>
    protected void Start()
    {
        string key;
        ref int level = ref Level(out key);
        if (PlayerPrefs.HasKey(key) == false)
            DataSyncUtils.SetInt(key, level);
        else
            level = PlayerPrefs.GetInt(key);

        for (int i = 0; i < levelModels.Length && i < 3; i++)
        {
            levelModels[i].SetActive(i == level - 1);
        }
        if (level < maxLevel)
        {
            LoadInfo(idProduct, level + 1);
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
            iconBest.SetActive(false);
        }
        else
        {
            LoadInfo(idProduct, maxLevel);
            indexRecoment = 0;
            objPriceAll.SetActive(false);
            objPrice.SetActive(false);
            if (levelModels.Length > 4)
            {
                levelModels[4].SetActive(true);
            }
            iconBest.SetActive(true);
        }
        updateState();
    }

    /// <summary>
    /// Reads the row for (id, rank): 5 coin price, 3 unlock level, 4 name, 6 gem price, 7 recommend
    /// flag. Without a row the previous values stay.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from '" + tableUpgrade + "' where IdProduct=@id and Rank=@rank", _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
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
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Column 2 of the row for (id, rank): the item's value at that rank (a count or a cook time);
    /// 0 without a row.
    /// </summary>
    protected int ShowInfo(int id, int index)
    {
        int value = 0;
        ConnectDB();
        _cmd = new SqliteCommand("select * from '" + tableUpgrade + "' where IdProduct=@id and Rank=@rank", _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            value = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
        return value;
    }

    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
        }
        else if (!iconBest.activeSelf)
        {
            OnShowPopupUpgrade();
            SoundManager.instance.SoundButtonClick();
        }
    }

    /// <summary>
    /// Hands this tile's prices to the popup with the item's value now (txt1) and after the upgrade
    /// (txt2); the new value is what the popup saves.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        string key;
        int level = Level(out key);
        txt1.text = level > 0 ? ShowInfo(idProduct, level).ToString() : "0";
        int valueNew = ShowInfo(idProduct, level + 1);
        txt2.text = valueNew.ToString();
        OpenPopup(valueNew);
        popupInfo.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the tile after a purchase.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// Unlocked once the open level reaches levelUnlock; greyed out while coins plus the gems left
    /// after the gem price (at exchangeRate) don't cover the coin price.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int bonusCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
            if (GameConstan.GetGem() < priceGem || GameConstan.GetCoin() + bonusCoin < price)
            {
                SetStatusDeacive();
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

    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to pay the coin shortfall with gems at exchangeRate on top of the gem price. When
    /// accepted, all coins and those gems are taken and the popup's upgrade goes through once
    /// (isBuyConvert); without gems enough, the offer leads to the gem shop instead.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coin = GameConstan.GetCoin();
        int bonusCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gem = (price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        uiPopupNotEnough.onSetData(price, gem + priceGem);
        uiPopupNotEnough.gameObject.SetActive(true);
        if (coin + bonusCoin >= price)
        {
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coin, gem + priceGem, true);
                UpgradeInPopup();
                uiPopupNotEnough.gameObject.SetActive(false);
                ChangeLogHelper.AddChangeLog(EVENT_NAME.UPGRADE, -(gem + priceGem), _nameItem, string.Empty);
                MyFirebaseTracking.WhiskChange(EVENT_NAME.UPGRADE, _nameItem, null, -(gem + priceGem));
            });
        }
        else
        {
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
