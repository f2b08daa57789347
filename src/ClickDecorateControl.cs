/*
 * Drives one decoration spot in a shop scene. It picks the sprite shown by the spot's parent
 * image, shows or hides its countdown sibling, and adds the spot's bonus percentages to shared
 * totals in GameSetting. On enable it reads the percentage rows from the SQLite table named by
 * ListKeyDecorate.instance.TableData. Start and each click run RefeshItem, which maps the spot's
 * Decorate_Type to its key and calls CheckItemToUse; a click then loads the spot's price rows and
 * opens either the speed-up popup or the buy popup. Each database read opens a new connection
 * through ConnectDB and closes it when done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using System.IO;
using DG.Tweening;

public class ClickDecorateControl : MonoBehaviour, IPointerClickHandler {
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    public static ClickDecorateControl instance;
    string path = string.Empty;
    public Decorate_Type _type;
    /// <summary>
    /// Set by CheckItemToUse when a wait key exists for one of ranks 1 to 3; indexItemCountTime is
    /// that rank minus one and keyCountTime the full PlayerPrefs key, both passed on to the
    /// speed-up popup.
    /// </summary>
    bool isCountTime;
    int indexItemCountTime;
    string keyCountTime;
    Image _this_image, _parent_this_image;
    /// <summary>
    /// Local position captured in Start; SetPositionButtonDecorate offsets from this stored base,
    /// so calling it again does not move the button further.
    /// </summary>
    Vector3 _vec_image = Vector3.zero;
    CountTimeDecorateControl iconTime;
    void Awake()
    {
        instance = this;
        // The spot's countdown is its sibling: child 1 of the item, beside this button at child 0.
        iconTime = transform.parent.GetChild(1).GetComponent<CountTimeDecorateControl>();
    }

    /// <summary>
    /// Opens _conn on the game database: outside Android the file under the data path, on Android a
    /// copy under persistent storage that is first unpacked from the APK assets through WWW when
    /// missing. A path stored in the PATH_DATABASE1_1_7 preference is used instead when that file
    /// exists. Any exception is only logged, so callers continue with whatever _conn holds.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            if (!File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);

                // Blocks until the asset read completes, because the bytes are written to disk on
                // the next line.
                while (!loadDB.isDone) { }
                File.WriteAllBytes(path, loadDB.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
            {
               
                _conn = new SqliteConnection("URI=file:" + (PlayerPrefs.GetString("PATH_DATABASE1_1_7")));
            }
            else {

                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        }
        catch(System.Exception e)
        {
           Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Fills the shared ListKeyDecorate price arrays from every row whose IdItem matches the spot,
    /// one slot per row in read order, so row order decides which rank each slot means. Column
    /// ordinals 3, 4, 5 and 8 are read into coin, gem, speed-up and wait arrays.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int a = 0;
        ConnectDB();
        string commandExample = "select * from " + "'" + ListKeyDecorate.instance.TableData + "'" + " where IdItem=" + index;
        _cmd = new SqliteCommand(commandExample, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            ListKeyDecorate.PriceCoin[a] = _reader.GetInt32(3);
            ListKeyDecorate.PriceGem[a] = _reader.GetInt32(4);
            ListKeyDecorate.PriceTime[a] = _reader.GetInt32(5);       
            ListKeyDecorate.TimeWait[a] = _reader.GetInt32(8);
            a++;
        }

        // A spot with a running timer opens the speed-up popup with that rank's price; otherwise
        // the buy popup opens.
        if (isCountTime || iconTime.gameObject.activeSelf)
        {           
            // For example, a wait key ending in 2 gives indexItemCountTime 1, so the second row's
            // speed-up price is shown.
            ListKeyDecorate.instance.popupBuyTime.priceTime = ListKeyDecorate.PriceTime[indexItemCountTime];
            ListKeyDecorate.instance.popupBuyTime.keyCountTime = keyCountTime;
            ListKeyDecorate.instance.popupBuyTime.type = _type;
            ListKeyDecorate.instance.popupBuyTime.gameObject.SetActive(true);
        }
        else {
            ListKeyDecorate.instance.popupDecorate.gameObject.SetActive(true);
        }        

        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Reads columns 6, 7 and 9 of rank 1 for items 1 and 3; set 1 feeds the left and right
    /// counters and set 2 every other spot in the bonus methods. When several rows match, the last
    /// one read wins.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        string commandExample = "select * from " + "'" + ListKeyDecorate.instance.TableData + "'" + " where IdItem = 1" + " and Rank = 1";
        _cmd = new SqliteCommand(commandExample, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }

        string commandExample2 = "select * from " + "'" + ListKeyDecorate.instance.TableData + "'" + " where IdItem = 3" + " and Rank = 1";
        _cmd = new SqliteCommand(commandExample2, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk2 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll2 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem2 = _reader.GetInt32(9);
        }

        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// OnEnable runs before Start, so the percentages are loaded before the first refresh adds them
    /// to the totals.
    /// </summary>
    void OnEnable()
    {
        LoadPercentItem();
    }

    void Start()
    {
        // The button image is visible only in decorate mode; its original position is saved before
        // SetPositionButtonDecorate can move it.
        _this_image = gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        if (GameSetting.isDecorate)
            _this_image.enabled = true;
        else
            _this_image.enabled = false;

        RefeshItem();
        UIDecorateControl.instace.UpdatePercent();
    }
    /// <summary>
    /// nameKey is the PlayerPrefs key base and nameImageLoad the sprite-name prefix; sprite names
    /// are the prefix followed by a rank number. The method first finds a running timer, then
    /// chooses the parent sprite from owned ranks and the image in use, then lets a running timer
    /// override that choice.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        // Ranks are checked from 1 upward and the first wait key found is taken, so if ranks 1 and
        // 2 both had one, rank 1 wins.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey(ListKeyDecorate.instance.KEY_TIME_WAIT + nameKey + (i + 1)))
            {
                iconTime.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = ListKeyDecorate.instance.KEY_TIME_WAIT + nameKey + (i + 1);
                if (GameSetting.isDecorate)
                    iconTime.gameObject.SetActive(true);
                else
                    iconTime.gameObject.SetActive(false);
                break;
            }
        }

        if (!isCountTime)
            iconTime.gameObject.SetActive(false);

        // Breaks at the first owned rank that has an image in use; the hide-or-default branch runs
        // only for i == 0, so unowned later ranks change nothing.
        for (int i = 0; i < 4; i++)
        {
            if (ListKeyDecorate.instance.GetValues(nameKey + (i)) > 0)
            {              
                SetPositionButtonDecorate();
                if (ListKeyDecorate.instance.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string nameImage = nameImageLoad + (ListKeyDecorate.instance.GetImageUse(nameKey));
                    _parent_this_image.sprite = LoadSprite(nameImage);
                    break;
                }
                else
                {                   
                    if (i == 0)
                    {
                        // With nothing in use, the table keeps showing its rank 0 sprite while
                        // other spots hide the parent image.
                        if (_type != Decorate_Type.Table)
                            _parent_this_image.enabled = false;
                        else
                            _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }
            else
            {               
                if (i == 0)
                {
                    if (_type != Decorate_Type.Table)
                        _parent_this_image.enabled = false;
                    else
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                }
            }
        }
        // In decorate mode a running timer shows the sprite of the rank being built, e.g.
        // indexItemCountTime 1 loads the prefix plus 2.
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.gameObject.activeSelf)
            {
                _parent_this_image.enabled = true;
                string nameImage = nameImageLoad + (indexItemCountTime + 1);
                _parent_this_image.sprite = LoadSprite(nameImage);
            }
        }
        // Bonuses stop being added here once CheckPercentCoinGem has counted up to 5 and set the
        // lock.
        if (!GameSetting.isLockAddPercent)
        {           
            CheckPercentCoinGem(nameKey);
        }      
    }

    /// <summary>
    /// Moves the button 50 units left and up from its Start position, shrinks it to 50 by 50 and
    /// shows its first child's image; CheckItemToUse calls this once any rank is owned.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50, _vec_image.y + 50, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
    }
    /// <summary>
    /// Adds this spot's bonus to the shared totals without resetting them first, so each call adds
    /// again. A rank counts when it is owned and SupportDecorate reports its wait as finished. One
    /// or more counted ranks add the per-item wisk and coin percentages; three or more also add the
    /// full-set coin bonus. For example, a left counter with ranks 0, 1 and 2 counted adds
    /// PercentWisk1, PercentCoinItem1 and PercentCoinAll1. The counters use set 1 and all other
    /// spots use set 2.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
            return;
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent++;
            if (GameSetting.countAddPercent == 5)
                GameSetting.isLockAddPercent = true;
        }
        int a = 0;
        // These shared flags are reset on every call, so after several spots are checked they
        // describe only the last one.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate(ListKeyDecorate.instance.KEY_TIME_WAIT + nameKey + i);
            if (ListKeyDecorate.instance.GetValues(nameKey + (i)) > 0 && isFinish)
                a++;
        }
        if (a > 0)
        {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            }
            else
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }
        if (a >= 3)
        {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
            {             
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            }
            else
            {               
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Recomputes both totals from zero across all five spot keys. It picks the bonus set by key
    /// rather than by this object's type, so the result does not depend on which spot's instance
    /// runs it.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(ListKeyDecorate.instance.keyLeft);
        CheckPercentCoinGem2(ListKeyDecorate.instance.keyRight);
        CheckPercentCoinGem2(ListKeyDecorate.instance.keyTable);
        CheckPercentCoinGem2(ListKeyDecorate.instance.keyFlower);
        CheckPercentCoinGem2(ListKeyDecorate.instance.keyMachine);
    }

    /// <summary>
    /// Counts ranks in the same way as CheckPercentCoinGem but has no endless-level return and no
    /// count-and-lock step; the left and right counter keys take set 1.
    /// </summary>
    void CheckPercentCoinGem2(string nameKey)
    {
        int a = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate(ListKeyDecorate.instance.KEY_TIME_WAIT + nameKey + i);
            if (ListKeyDecorate.instance.GetValues(nameKey + (i)) > 0 && isFinish)
                a++;
        }
        if (a > 0)
        {
            if (nameKey == ListKeyDecorate.instance.keyLeft || nameKey == ListKeyDecorate.instance.keyRight)
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            }
            else
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }
        if (a >= 3)
        {
            if (nameKey == ListKeyDecorate.instance.keyLeft || nameKey == ListKeyDecorate.instance.keyRight)           
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;            
            else            
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;            
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Each type passes its key as both the key base and the sprite prefix; a type not listed
    /// leaves the spot unchanged.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(ListKeyDecorate.instance.keyLeft, ListKeyDecorate.instance.keyLeft);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(ListKeyDecorate.instance.keyRight, ListKeyDecorate.instance.keyRight);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(ListKeyDecorate.instance.keyTable, ListKeyDecorate.instance.keyTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(ListKeyDecorate.instance.keyFlower, ListKeyDecorate.instance.keyFlower);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(ListKeyDecorate.instance.keyMachine, ListKeyDecorate.instance.keyMachine);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ignores clicks outside decorate mode and while the finished box is showing. It refreshes
    /// first so LoadPriceItem sees the current timer state, then loads prices with item ids 1 to 5
    /// in type order.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
            return;
        if (iconTime.imgBox.gameObject.activeSelf)
            return;
        RefeshItem();
        ListKeyDecorate.instance.popupDecorate._typeName = _type;
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                LoadPriceItem(1);
                break;
            case Decorate_Type.RightCounter:
                LoadPriceItem(2);
                break;
            case Decorate_Type.Table:
                LoadPriceItem(3);
                break;
            case Decorate_Type.Flower:
                LoadPriceItem(4);
                break;
            case Decorate_Type.Machine:
                LoadPriceItem(5);
                break;          
            default:
                break;
        }
    }

    /// <summary>
    /// Looks the name up in the dictionary returned by SupportLoadBundle.CheckLoadAssetBundle; a
    /// missing name or any exception from the lookup yields null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Dictionary<string, Sprite> a = new Dictionary<string, Sprite>();
        a = SupportLoadBundle.CheckLoadAssetBundle();
        Sprite img = null;
        try
        {
            a.TryGetValue(name, out img);
        }
        catch (System.Exception)
        {
        }
        return img;
    }
}
