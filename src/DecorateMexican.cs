using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;

/// <summary>
/// Shop panel for one decoration slot type; _typeName picks which slot's items, keys and target
/// object every handler uses.
/// </summary>
public class DecorateMexican : MonoBehaviour
{
    public static DecorateMexican instance;

    public Decorate_Type _typeName;
    [SerializeField]
    Image imgBlack;

    public Image[] ListImageItem;

    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;

    public GameObject[] check;

    public GameObject _leftCounter, _rightCounter, _table, _flower, _machine;
    string nameImage;
    public GameObject popupBuyTime;

    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    bool isLock;
    private void OnEnable()
    {
        // The static instance points at whichever panel was enabled last, so only one should be
        // open at a time.
        instance = this;
        this.transform.localScale = Vector3.one;

        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs the tweens on unscaled time, so the popup still animates while the
        // game is paused.
        this.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            this.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true).SetUpdate(true);
        });

        // Prices and owned state are rebuilt on every open because the slot type can change
        // between openings.
        CreatListItem();
        UpdateCoinGem();

        SoundManager.instance.SoundButtonClick();
    }
    void Start()
    {

    }
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });

        SoundManager.instance.SoundButtonClosed();
    }
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                // Sprite prefixes differ from save keys for tables, plants and pictures, so the
                // image name is passed separately.
                LoadInforItem(DecorateMexicanData._nameAnimal, DecorateMexicanData._nameAnimal);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(DecorateMexicanData._nameChar, DecorateMexicanData._nameChar);
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateMexicanData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateMexicanData._nameTree, "plant");
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateMexicanData._namePicture, "pic");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// indexItem is 1-based (1 to 3); the price arrays are read at indexItem - 1.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateMexicanData._nameAnimal, _leftCounter, DecorateMexicanData._nameAnimal);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, DecorateMexicanData._nameChar, _rightCounter, DecorateMexicanData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateMexicanData._nameTable, _table, DecorateMexicanData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateMexicanData._nameTree, _flower, DecorateMexicanData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateMexicanData._namePicture, _machine, DecorateMexicanData._namePicture);
                break;
            default:
                break;
        }

        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Coin shortfall opens the convert popup; a gem shortfall opens the store; otherwise both
    /// prices are charged at once.
    /// </summary>
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {

        if (GameConstan.GetCoin() < DecorateMexicanData.PriceCoin[index - 1])
        {
            int coinConvert = GameConstan.GetCoin();
            // The shortfall is rounded up to whole gems; for example 250 missing coins at a rate of
            // 100 gives 3 gems.
            int gemConvert = (DecorateMexicanData.PriceCoin[index - 1] - GameConstan.GetCoin() + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
            PopupConvert.txtCoin.text = coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString();

            // Listeners are cleared first so repeated clicks don't stack purchases on the one
            // button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                // The closure captures the coin and gem amounts from the moment of the click;
                // BuySuccess checks them again against the current balance.
                BuySuccess(index, nameKey, obj, nameImage, coinConvert, gemConvert);
                PopupConvert.Close();
            });

            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < DecorateMexicanData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            GameConstan.AddCoin(-DecorateMexicanData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateMexicanData.PriceGem[index - 1], true);

            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_DECORATE, -DecorateMexicanData.PriceGem[index - 1], _typeName.ToString());

            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_DECORATE, _typeName.ToString(), null, -DecorateMexicanData.PriceGem[index - 1]);
            MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_DECORATE_ITEM, _typeName.ToString(), null, -DecorateMexicanData.PriceCoin[index - 1]);

            UnityAnalyticsManager.Coin_spending_customization(DecorateMexicanData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateMexicanData.PriceGem[index - 1]);

            UnityAnalyticsManager.Coin_spending(DecorateMexicanData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateMexicanData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(4);

            // Ownership key is the name key plus the 1-based index, for example "table2".
            DecorateMexicanData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string key = nameKey + "" + index;
            // Stores when the waiting time ends, under "Dem4" plus the item key, as local time
            // text; BuyTimeDecorateControl parses it back with DateTime.Parse.
            DataSyncUtils.SetString("Dem4" + key, System.DateTime.Now.AddHours(DecorateMexicanData.TimeWait[(index - 1)]).ToString());
            // Child 0 of the target object must hold ClickDecorateControl and child 1
            // CountTimeDecorateControl; this hierarchy is required.
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorateControl>().nameKey = key;
            obj.transform.GetChild(0).GetComponent<ClickDecorateControl>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // check has four entries: entry 0 is the default look and entries 1 to 3 match the
            // bought items, so i is compared with the 1-based index.
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                {
                    check[i].SetActive(false);
                }
            }

            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateControl.instance.RefeshItem();
            // Every purchase raises the shared decoration level by one.
            DecorateMexicanData.AddLevelDecorate(1);
            Close();
        }
    }
    /// <summary>
    /// Charges exactly the coin and gem split shown in the convert popup; if the balance changed
    /// since then, it opens the store instead.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);

            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_DECORATE, -gem, _typeName.ToString());

            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_DECORATE, _typeName.ToString(), null, -gem);
            MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_DECORATE_ITEM, _typeName.ToString(), null, -coin);

            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);

            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(4);

            DecorateMexicanData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);

            string key = nameKey + "" + index;
            DataSyncUtils.SetString("Dem4" + key, System.DateTime.Now.AddHours(DecorateMexicanData.TimeWait[(index - 1)]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorateControl>().nameKey = key;
            obj.transform.GetChild(0).GetComponent<ClickDecorateControl>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            for (int i = 0; i < 4; i++)
            {
                if (i == index)
                {
                    check[i].SetActive(true);
                }
                else
                {
                    check[i].SetActive(false);
                }
            }

            SoundManager.instance.Sound_Buy_Decorate();
            ClickDecorateControl.instance.RefeshItem();
            DecorateMexicanData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }
    public void LoadInforItem(string nameKey, string nameImage)
    {
        // Always three items; sprites are named prefix plus 1, 2 or 3.
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            // The three ifs run in order: an item with both prices zero first hides coins, then
            // shows the coin group, and ends up showing "Free".
            if (DecorateMexicanData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateMexicanData.PriceGem[i].ToString();
            }
            if (DecorateMexicanData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateMexicanData.PriceCoin[i].ToString();
            }
            if (DecorateMexicanData.PriceGem[i] == 0 && DecorateMexicanData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide the whole price area, the parent of the coin group.
            if (DecorateMexicanData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
        }
        // Ticks the item currently shown for this slot; 0 means the default look.
        for (int i = 0; i < 4; i++)
        {
            if (i == DecorateMexicanData.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else
            {
                check[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Returns null when the name is missing from the sprite table; callers treat null as "no
    /// sprite".
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite _txr = null;
        try
        {
            GameSetting.listMexican.TryGetValue(name, out _txr);
        }
        catch (System.Exception e)
        {
        }
        return _txr;
    }
    private void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }

    #region Weared item
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateMexicanData._nameAnimal, DecorateMexicanData._nameAnimal);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, _rightCounter, DecorateMexicanData._nameChar, DecorateMexicanData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateMexicanData._nameTable, DecorateMexicanData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateMexicanData._nameTree, DecorateMexicanData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateMexicanData._namePicture, DecorateMexicanData._namePicture);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// id 0 is the default look: if no "prefix0" sprite exists the image is hidden. ids 1 to 3 only
    /// apply if that item is owned.
    /// </summary>
    private void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        switch (id)
        {
            case 0:
                if (LoadSprite(nameImageLoad + id) == null)
                {
                    obj.GetComponent<Image>().enabled = false;
                }
                else
                {
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                }

                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        check[i].SetActive(true);
                        DecorateMexicanData.SetImageUse(nameKey, 0);
                    }
                    else
                    {
                        check[i].SetActive(false);
                    }
                }
                break;
            case 1:
            case 2:
            case 3:
                if (DecorateMexicanData.GetValues(nameKey + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateMexicanData.SetImageUse(nameKey, i);
                        }
                        else
                        {
                            check[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    // Clicks on items that aren't owned do nothing.
                    return;
                }
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Offsets the slot type by 5 for each restaurant whose manager is present, for example
    /// LeftCounter in the second branch gives its enum value + 5.
    /// </summary>
    private int GetIDPN()
    {
        if (FoodManage.instance)
        {
            return _typeName.GetHashCode();
        }
        else if (FoodManager8.intance)
        {
            return _typeName.GetHashCode() + 5;
        }
        else if (FoodManage4.instance)
        {
            return _typeName.GetHashCode() + 10;
        }
        else if (FoodManage1.instance)
        {
            return _typeName.GetHashCode() + 15;
        }
        else if (FoodManage2.instance)
        {
            return _typeName.GetHashCode() + 20;
        }
        else if (FoodManager7.intance)
        {
            return _typeName.GetHashCode() + 25;
        }
        else if (FoodManager6.instance)
        {
            return _typeName.GetHashCode() + 30;
        }
        else if (FoodManager5.instance)
        {
            return _typeName.GetHashCode() + 35;
        }
        else
        {
            return 0;
        }
    }

    public Text txtCoin, txtGem;
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
    }
}
