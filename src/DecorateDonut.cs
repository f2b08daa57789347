/*
 * Runs the decoration shop panel for one category at a time, picked by _typeName: counter candy,
 * table, flower or machine. OnEnable animates the panel in and fills three item slots from the
 * static price arrays and the saved ownership flags. A buy click goes through CheckPriceItem. That
 * either pays and applies the item straight away, opens a coin-to-gem conversion popup whose
 * button later calls BuySuccess, or opens the IAP prompt. A use click goes through CheckItemToUse,
 * which swaps the sprite on the scene object and saves the choice. Item indices are 1-based
 * against arrays that are 0-based.
 */
using DG.Tweening;
using GameSupport;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DecorateDonut : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every OnEnable, so it refers to whichever panel was enabled last.
    /// </summary>
    public static DecorateDonut instance;
    /// <summary>
    /// Selects the storage key and the scene object used by every switch below; RightCounter has no
    /// branch anywhere, so nothing is loaded, bought or applied for it.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    private Image imgBlack;
    /// <summary>
    /// ListImageItem, txtPriceCoin, txtPriceGem, groupCoin and groupGem are parallel per-item
    /// arrays indexed by item number minus one; LoadInforItem touches entries 0 to 2.
    /// </summary>
    public Image[] ListImageItem;
    public Text[] txtPriceCoin;
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    /// <summary>
    /// Four selection marks; slot i is lit when item i is in use, with slot 0 used for the item-0
    /// image.
    /// </summary>
    public GameObject[] check;
    public GameObject _leftCounter;
    public GameObject _rightCounter;
    public GameObject _table;
    public GameObject _flower;
    public GameObject _machine;
    private string nameImage;
    public GameObject popupBuyTime;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    bool isLock = false;

    public Text txtCoin;
    public Text txtGem;

    private void OnEnable()
    {
        instance = this;
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) lets these tweens run regardless of Time.timeScale. The panel overshoots
        // to startScale, then settles at realScale, and only after that does the overlay fade from
        // alpha 0 to fadeAmount.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {

    }
    public void Close()
    {
        // The overlay is hidden at once, while the panel itself is deactivated only when the
        // shrink tween completes.
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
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
                // The storage key and the sprite prefix can differ: Table reads sprites named
                // "chair1".."chair3" and Flower reads "plant1".."plant3", while ownership is read
                // under the table and tree keys.
                LoadInforItem(DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                LoadInforItem(DecorateDonutData._nameTable, "chair");
                break;
            case Decorate_Type.Flower:
                LoadInforItem(DecorateDonutData._nameTree, "plant"); ;
                break;
            case Decorate_Type.Machine:
                LoadInforItem(DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// indexItem is 1-based (1 to 3) because CheckPriceItem subtracts one for every array lookup.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, DecorateDonutData._nameCandy, _leftCounter, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, DecorateDonutData._nameTable, _table, DecorateDonutData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, DecorateDonutData._nameTree, _flower, DecorateDonutData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, DecorateDonutData._nameAnimal, _machine, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }
    public void CheckPriceItem(int index, string nameKey, GameObject obj, string nameImage)
    {
        // Coins are checked first: any coin shortfall takes the conversion route even when gems
        // also fall short; the IAP prompt appears only when coins suffice but gems do not.
        if (GameConstan.GetCoin() < DecorateDonutData.PriceCoin[index - 1])
        {
            // Captured by the listener below, so the conversion later charges the coin balance as
            // it stood when the popup opened, all of it, plus the gem total.
            int coin = GameConstan.GetCoin();
            // The shortfall is rounded up to whole gems and the item's gem price is added, so with a
            // shortfall of 250 coins and an exchange rate of 100 the popup offers 3 gems plus that price.
            int gem = (DecorateDonutData.PriceCoin[index - 1] - GameConstan.GetCoin() + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate + DecorateDonutData.PriceGem[index - 1];
            PopupConvert.txtCoin.text = coin.ToString();
            PopupConvert.txtGem.text = gem.ToString();
            // Clearing earlier listeners keeps one click from running several stacked purchases
            // left by earlier popup openings.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(() =>
            {
                BuySuccess(index, nameKey, obj, nameImage, coin, gem);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);

        }
        else if (GameConstan.GetGem() < DecorateDonutData.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            // Both prices are charged together; one of them may be zero.
            GameConstan.AddCoin(-DecorateDonutData.PriceCoin[index - 1], true);
            GameConstan.AddGem(-DecorateDonutData.PriceGem[index - 1], true);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_DECORATE, -DecorateDonutData.PriceGem[index - 1], _typeName.ToString(), string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_DECORATE, _typeName.ToString(), null, -DecorateDonutData.PriceGem[index - 1]);
            MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_DECORATE_ITEM, _typeName.ToString(), null, -DecorateDonutData.PriceCoin[index - 1]);

            UnityAnalyticsManager.Coin_spending_customization(DecorateDonutData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending_customization(DecorateDonutData.PriceGem[index - 1]);
            UnityAnalyticsManager.Coin_spending(DecorateDonutData.PriceCoin[index - 1]);
            UnityAnalyticsManager.Whisk_spending(DecorateDonutData.PriceGem[index - 1]);
            UnityAnalyticsManager.Decoration_made(5);

            // Marks item nameKey+index as owned, the flag LoadInforItem and CheckItemToUse read
            // back.
            DecorateDonutData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            // The sprite name uses nameImage, which for Table and Flower here is the key name
            // rather than the prefix CreatListItem uses.
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            String key = nameKey + "" + index;
            // Saves the time TimeWait hours from now as a string under "Dem5" plus the item key;
            // for example, TimeWait 2 at 10:00 stores 12:00. The child-1 counter receives the same
            // key so it can find this entry.
            DataSyncUtils.SetString("Dem5" + key, DateTime.Now.AddHours(DecorateDonutData.TimeWait[index - 1]).ToString());
            // Assumes child 1 of the scene object carries CountTimeDecorateControl and child 0
            // carries ClickDecorateControl.
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorateControl>().nameKey = key;
            obj.transform.GetChild(0).GetComponent<ClickDecorateControl>().SetPositionButtonDecorate();
            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
            // Lights check[index], so buying item 2 lights slot 2 and clears slots 0, 1 and 3.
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
            DecorateDonutData.AddLevelDecorate(1);
            // A successful purchase always closes the panel.
            Close();
        }
    }
    /// <summary>
    /// Runs from the conversion popup. It checks the balance again against the amounts captured
    /// when the popup opened, because coins or gems may have changed since, and falls back to the
    /// IAP prompt if either is now short. The purchase steps match the direct branch of
    /// CheckPriceItem, with coin and gem in place of the list prices.
    /// </summary>
    public void BuySuccess(int index, string nameKey, GameObject obj, string nameImage, int coin, int gem)
    {
        if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_DECORATE, -gem, _typeName.ToString(), string.Empty);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_DECORATE, _typeName.ToString(), null, -gem);
            MyFirebaseTracking.CoinChange(EVENT_COIN.BUY_DECORATE_ITEM, _typeName.ToString(), null, -coin);

            UnityAnalyticsManager.Coin_spending_customization(coin);
            UnityAnalyticsManager.Whisk_spending_customization(gem);
            UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);
            UnityAnalyticsManager.Decoration_made(5);
            DecorateDonutData.SetValues(nameKey + "" + index, 1);
            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage + "" + index);
            txtPriceCoin[index - 1].transform.parent.gameObject.SetActive(false);
            String key = nameKey + "" + index;
            DataSyncUtils.SetString("Dem5" + key, DateTime.Now.AddHours(DecorateDonutData.TimeWait[index - 1]).ToString());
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
            DecorateDonutData.AddLevelDecorate(1);
            Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }

    }
    public void LoadInforItem(string nameKey, string nameImage)
    {
        // Item i uses sprite nameImage+(i+1), so slots 0..2 show images 1..3.
        for (int i = 0; i < 3; i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage + "" + (i + 1));
        }
        for (int i = 0; i < 3; i++)
        {
            // The three price checks run in order and later ones override earlier ones. A zero
            // coin price shows only gems, and a zero gem price shows only coins. When both are
            // zero, the coin group ends up shown with "Free" and the gem group hidden. When
            // neither is zero, no group is toggled and each keeps its previous state.
            if (DecorateDonutData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = DecorateDonutData.PriceGem[i] + "";
            }
            if (DecorateDonutData.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = DecorateDonutData.PriceCoin[i] + "";
            }
            if (DecorateDonutData.PriceGem[i] == 0 && DecorateDonutData.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            // Owned items hide the whole price row (the parent of the coin group), so only unowned
            // items show a price.
            if (DecorateDonutData.GetValues(nameKey + "" + (i + 1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);

            }
        }
        for (int i = 0; i < 4; i++)
        {
            // GetImageUse returns 0 when nothing is saved, so slot 0 is lit by default.
            if (i == DecorateDonutData.GetImageUse(nameKey))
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
    /// Looks the name up in GameSetting.listDonut and returns null when the name is absent or the
    /// lookup throws. Callers treat null as "no image".
    /// </summary>
    public UnityEngine.Sprite LoadSprite(string name)
    {
        UnityEngine.Sprite spriteDecorate = null;
        try
        {
            GameSetting.listDonut.TryGetValue(name, out spriteDecorate);
        }
        catch (Exception)
        {
        }
        return spriteDecorate;
    }
    private void ScaleImageBuyDone(Image img)
    {
        // Pops the bought item's icon to 1.2 times size over 0.2 s and back over another 0.2 s.
        // Estimated time keeps it running regardless of timeScale.
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true);
        });
    }
    /// <summary>
    /// idItem runs from 0 to 3, where 0 selects the item-0 image and 1 to 3 select bought items.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, _leftCounter, DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, _table, DecorateDonutData._nameTable, DecorateDonutData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, _flower, DecorateDonutData._nameTree, DecorateDonutData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, _machine, DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }

    }

    void CheckItemToUse(int id, GameObject obj, string nameKey, string nameImageLoad)
    {
        switch (id)
        {
            case 0:
                // For id 0, a missing sprite "prefix0" disables the Image, which hides the
                // decoration. A found sprite is assigned without re-enabling the Image. Item 0 is
                // selectable without ownership and is saved as the in-use choice either way.
                if (LoadSprite(nameImageLoad + "" + id) == null)
                {
                    obj.GetComponent<Image>().enabled = false;
                }
                else
                {
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + "" + id);
                }
                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        check[i].SetActive(true);
                        DecorateDonutData.SetImageUse(nameKey, 0);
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
                // Items 1 to 3 apply only if owned; otherwise the method returns, leaving the
                // sprite, the checks and the saved choice unchanged. Ids outside 0 to 3 do
                // nothing.
                if (DecorateDonutData.GetValues(nameKey + "" + id) > 0)
                {
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + "" + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            DecorateDonutData.SetImageUse(nameKey, i);
                        }
                        else
                        {
                            check[i].SetActive(false);
                        }
                    }

                }
                else
                {
                    return;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Returns the category's enum value plus an offset of 5 for the first food-manager instance
    /// found, checked in this order, or 0 when none exists. For example, enum value 2 with only
    /// FoodManage4 present gives 12.
    /// </summary>
    int GetIDPN()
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
        return 0;
    }
    /// <summary>
    /// Shows the current balances. It runs on enable only; purchases close the panel rather than
    /// refresh these texts.
    /// </summary>
    public void UpdateCoinGem()
    {
        txtCoin.text = GameConstan.GetCoin() + "";
        txtGem.text = GameConstan.GetGem() + "";
    }
}
