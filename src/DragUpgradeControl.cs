/*
 * Shows one upgradeable item's row on the upgrade screen. The row displays the sprite for its
 * current level out of three, the price of the next level read from a SQLite table, and a price
 * button whose look depends on the player's level and money. Start wires the button and calls
 * LoadAllItemOnScene. That method reads the stored level from PlayerPrefs, calls LoadInfor (which
 * opens the database through ConnectDB), and then calls UpdateStateButton. A click copies the
 * row's values into the shared SetInforUpgradeControl popup, which calls LoadAllItemOnScene again
 * after a purchase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DG.Tweening;
using GameSupport;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class DragUpgradeControl : MonoBehaviour
{
    /// <summary>
    /// One image per level. The loop in LoadAllItemOnScene indexes 0 to 2, so at least three
    /// entries are needed, and only the entry at level minus one is shown.
    /// </summary>
    [SerializeField]private Image[] itemLevel;
    [SerializeField]private Text txtPrice;
    
    public GameObject iconBest;
    public GameObject recoment;
    public string KeyUpgrade;
    public string ImageLoad;
    public string KeyTranslate;
    /// <summary>
    /// Set by the first row that is enabled; rows enabled later leave it pointing at that first
    /// row.
    /// </summary>
    public static DragUpgradeControl instance;
    public int idProduct;
    public int indexRecoment;
    public Image iconCoin;

    /// <summary>
    /// Price of the next rank, from column 5 of the row for rank plus one. At level 3 LoadInfor is
    /// skipped, so the value is not read again (0 on a first load).
    /// </summary>
    private int priceUpgrade;
    private int levelUnlock;
    private int upgradeLevel;
    private String path = string.Empty;
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    protected string nameTranslate = string.Empty;
    /// <summary>
    /// Column 2 of the current rank's row and of the next rank's row; the popup shows the pair as
    /// coin or time figures, depending on typeUpgrade.
    /// </summary>
    private int dbCurrent;
    private int dbLevelUp;
    public bool isUnlock;
    public TypeUpgrade typeUpgrade;
    
    private SetInforUpgradeControl _upgradeControl;
    public Button btnPrice;
    void OnEnable()
    {
        if (instance)
        {
            return;
        }
        instance = this;
    }
    void Start()
    {
        btnPrice.onClick.AddListener(ClickButtonPrice);
        
        LoadAllItemOnScene();
    }
    public void LoadAllItemOnScene()
    {
        // A missing key counts as level 1, which shows itemLevel[0] with the sprite named
        // ImageLoad followed by "1".
        upgradeLevel = PlayerPrefs.GetInt(KeyUpgrade, 1);
        for (int i = 0; i < 3; i++)
        {
            if (i == upgradeLevel - 1)
            {
                itemLevel[i].gameObject.SetActive(true);
                // For example, ImageLoad "pan" at level 2 looks up "pan2" in the bundle
                // dictionary.
                itemLevel[i].sprite = LoadImage(ImageLoad+upgradeLevel);
            }
            else
            {
                itemLevel[i].gameObject.SetActive(false);
            }
        }

        // Level 3 has no next rank, so the price button is hidden and iconBest is shown;
        // ClickButtonPrice checks iconBest to ignore further clicks.
        if (upgradeLevel < 3)
        {
            LoadInfor(idProduct, upgradeLevel);
        }
        else
        {
            btnPrice.gameObject.SetActive(false);
            iconBest.SetActive(true);
        }

        if (KeyTranslate != string.Empty)
        {
            nameTranslate = LocalizationText.GetText(KeyTranslate);
        }
        else
        {
            nameTranslate = "Not translate";
        }
        
        // Written after LoadInfor so it shows the price just read.
        txtPrice.text = priceUpgrade.ToString();
        UpdateStateButton();
    }
    public void UpdateStateButton()
    {
        // For example, open level 5 against levelUnlock 4 unlocks the row. Gems count at the
        // exchange rate: 100 coins plus 3 gems at rate 20 make 160. Against a price of 200 the
        // button is greyed, but isUnlock stays true, so a click still opens the popup, where the
        // gem-conversion path handles the shortfall.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            isUnlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            int coinConvert =GameConstan.GetGem()*GameConstan.exchangeRate;
            if (coin + coinConvert < priceUpgrade)
            {
                SetStatusDeacive();
            }
        }
        else
        {
            SetStatusDeacive();
            isUnlock = false;
        }
    }

    public void ClickButtonPrice()
    {
        // Clicks are ignored while any row's upgrade animation runs; SetInforUpgradeControl clears
        // the flag when the effect ends.
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        // A locked row only opens the info popup titled with its translated name.
        if (!isUnlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = nameTranslate;
            return;
        }
        
        if (iconBest.active)
        {
            return;
        }
        
        OnShowPopupUpgrade();
        SoundManager.instance.SoundButtonClick();
    }
    private void OnShowPopupUpgrade()
    {
        // All fields are copied before the popup is activated, because the popup's OnEnable reads
        // them to fill its texts.
        _upgradeControl = UIUpgradeHandle.Instance.upgradeControl;
        _upgradeControl.typeUpgrade = this.typeUpgrade;
        _upgradeControl.nameItem =this. nameTranslate;
        _upgradeControl.keyUpgrade = this.KeyUpgrade;
        _upgradeControl.priceCoin = this.priceUpgrade;
        _upgradeControl.idProductItem = this.idProduct;
        if (typeUpgrade == TypeUpgrade.Number || typeUpgrade == TypeUpgrade.TimeAndNumber)
        {
            _upgradeControl.number1 = upgradeLevel;
            _upgradeControl.number2 = upgradeLevel+1;
        }
        if (typeUpgrade == TypeUpgrade.Price || typeUpgrade == TypeUpgrade.Time || typeUpgrade == TypeUpgrade.TimeAndNumber)
        {
            _upgradeControl.dbCurrent = this.dbCurrent;
            _upgradeControl.dbLevelUp = this.dbLevelUp;
        }
        
        _upgradeControl.gameObject.SetActive(true);
    }
    public Sprite LoadImage(string name)
    {
        // Returns null when the name is not in the bundle; an exception during lookup is swallowed
        // and also gives null.
        Dictionary<string, Sprite> assetBundle = new Dictionary<string, Sprite>();
        assetBundle = SupportLoadBundle.CheckLoadAssetBundle();
        Sprite spr = null;
        try
        {
            assetBundle.TryGetValue(name,out spr);
        }
        catch (Exception)
        {
        }
        return spr;
    }
    protected void SetStatusActive()
    {
        btnPrice.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        iconCoin.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    protected void SetStatusDeacive()
    {
        btnPrice.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        iconCoin.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }
    public void SetStatusRecoment()
    {
        btnPrice.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        iconCoin.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    protected void LoadInfor(int id, int index)
    {
        ConnectDB();
        string tableUpgrade = UIUpgradeHandle.Instance.TableUpgrade;
        // The same table is queried twice. Rank index gives the unlock level, the recommendation
        // index and the current value; rank index plus one gives the price and the next value. If
        // several rows match, the last one read wins; if none match, the fields keep their old
        // values.
        string sql = "select * from '" + tableUpgrade+"' where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            levelUnlock = _reader.GetInt32(3);
            indexRecoment = _reader.GetInt32(7);
            dbCurrent = _reader.GetInt32(2);
        }
        string sqlPrice = "select * from '" + tableUpgrade+"' where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlPrice, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", (index + 1).ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            priceUpgrade = _reader.GetInt32(5);
            dbLevelUp = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }
    public void ConnectDB()
    {
     
        try
        {
           
            // Android reads from persistentDataPath and, when the file is absent there, copies the
            // database packaged under assets out of the application archive; other platforms use
            // dataPath.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }else{
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if (!System.IO.File.Exists(path))

            {
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDb.isDone) { }
                System.IO.File.WriteAllBytes(path, loadDb.bytes);

            }

            // A path stored in PlayerPrefs under this key is used instead when that file exists.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            
            
            _conn.Open();
        
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
