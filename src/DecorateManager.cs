/*
 * Runs the shop popup for one decoration category, chosen by _typeName. When enabled it animates
 * in, fills three item slots with sprites, prices and bought or equipped state from
 * ListKeyDecorate, and shows the coin and gem balances. Buying goes from ClickBuyItem to
 * CheckPriceItem, which either offers a coin-to-gem conversion whose button calls BuySuccess,
 * opens the purchase prompt, or completes the sale at once. Each completed sale marks the item
 * bought, puts its sprite on the scene object, starts a wait timer, raises the decoration level
 * and closes the popup. Items are numbered 1 to 3, while the per-item arrays are indexed 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
public class DecorateManager : MonoBehaviour
{
	public static DecorateManager instance;
    /// <summary>
    /// Picks which category's keys, image prefix and scene object every switch below uses; it must
    /// be set before the object is enabled, because OnEnable builds the list from it.
    /// </summary>
    public Decorate_Type _typeName;
    [SerializeField]
    Image imgBlack;
    [SerializeField]
    public Image[] ListImageItem;
    [SerializeField]
    public Text[] txtPriceCoin;
    [SerializeField]
    public Text[] txtPriceGem;
    public GameObject[] groupCoin;
    public GameObject[] groupGem;
    /// <summary>
    /// One equipped marker per slot: index 0 is the default look and 1 to 3 are the purchasable
    /// items, so loops over it run to 4 while the price arrays run to 3.
    /// </summary>
    [SerializeField]
    public GameObject[] check;
    string nameImage;
    public ConvertDecorate PopupConvert;
    public Button btnBuyConvert;
    public Text txtCoin;
    public Text txtGem;
    private bool isLock;
    /// <summary>
    /// Each activation rebuilds the list and balances, so state changed while the popup was hidden
    /// shows up the next time it opens.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        this.transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs the tweens on unscaled time, so the popup still animates when
        // Time.timeScale is 0. The overlay starts at alpha 0 and fades in only after the overshoot
        // scale finishes.
        this.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
        {
            this.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
        });

        CreatListItem();
        UpdateCoinGem();
        SoundManager.instance.SoundButtonClick();
    }

    void Start()
    {
        
    }

    /// <summary>
    /// The overlay is hidden at once, but the object is deactivated only when the shrink tween
    /// completes; the next SetActive(true) runs OnEnable again.
    /// </summary>
    public void Close()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// A _typeName that matches no case leaves the slots as they were.
    /// </summary>
    public void CreatListItem()
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                LoadInforItem(ListKeyDecorate.instance.keyLeft, ListKeyDecorate.instance.nameImgLeft);
                break;
            case Decorate_Type.RightCounter:
                LoadInforItem(ListKeyDecorate.instance.keyRight, ListKeyDecorate.instance.nameImgRight);
                break;
            case Decorate_Type.Table:
                LoadInforItem(ListKeyDecorate.instance.keyTable, ListKeyDecorate.instance.nameImgTable);
                break;
            case Decorate_Type.Flower:
                LoadInforItem(ListKeyDecorate.instance.keyFlower, ListKeyDecorate.instance.nameImgFlower);
                break;
            case Decorate_Type.Machine:
                LoadInforItem(ListKeyDecorate.instance.keyMachine, ListKeyDecorate.instance.nameImgMachine);
                break;
        }
    }

    /// <summary>
    /// indexItem is 1-based and must be 1 to 3, because CheckPriceItem reads PriceCoin[index-1].
    /// The category key is passed as both nameKey and nameImage, so after a sale the placed sprite
    /// is looked up under key plus index.
    /// </summary>
    public void ClickBuyItem(int indexItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckPriceItem(indexItem, ListKeyDecorate.instance.keyLeft, UIDecorateControl.instace._leftCounter.gameObject, ListKeyDecorate.instance.keyLeft);
                break;
            case Decorate_Type.RightCounter:
                CheckPriceItem(indexItem, ListKeyDecorate.instance.keyRight, UIDecorateControl.instace._rightCounter.gameObject, ListKeyDecorate.instance.keyRight);
                break;
            case Decorate_Type.Table:
                CheckPriceItem(indexItem, ListKeyDecorate.instance.keyTable, UIDecorateControl.instace._table.gameObject, ListKeyDecorate.instance.keyTable);
                break;
            case Decorate_Type.Flower:
                CheckPriceItem(indexItem, ListKeyDecorate.instance.keyFlower, UIDecorateControl.instace._flower.gameObject, ListKeyDecorate.instance.keyFlower);
                break;
            case Decorate_Type.Machine:
                CheckPriceItem(indexItem, ListKeyDecorate.instance.keyMachine, UIDecorateControl.instace._machine.gameObject, ListKeyDecorate.instance.keyMachine);
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// The checks run in order: coins first, then gems, and only when both cover the price does the
    /// sale complete here.
    /// </summary>
    public void CheckPriceItem(int index,string nameKey, GameObject obj,string nameImage)
    {
        // Short on coins: the offer spends every current coin plus enough gems to cover the rest.
        if (GameConstan.GetCoin() < ListKeyDecorate.PriceCoin[index-1])
        {
            int coinConvert = GameConstan.GetCoin();
			// The shortfall is rounded up to whole gems. For example, price 500 with 315 coins at
			// rate 10 gives 185/10, rounded up to 19 gems.
			int gemConvert = ((ListKeyDecorate.PriceCoin[index-1]- GameConstan.GetCoin() + GameConstan.exchangeRate - 1)/GameConstan.exchangeRate);
            PopupConvert.txtCoin.text =coinConvert.ToString();
            PopupConvert.txtGem.text = gemConvert.ToString() ;
            // Listeners are cleared before one is added, so repeated clicks never stack several
            // BuySuccess calls on the same button.
            btnBuyConvert.onClick.RemoveAllListeners();
            btnBuyConvert.onClick.AddListener(delegate {
                BuySuccess(index, nameKey, obj, nameImage, coinConvert,gemConvert);
                PopupConvert.Close();
            });
            PopupConvert.gameObject.SetActive(true);
        }
        else if (GameConstan.GetGem() < ListKeyDecorate.PriceGem[index - 1])
        {
            GameSetting.ShowConfirmIAP(true);
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_customization_screen;
        }
        else
        {
            // The bought flag is stored under nameKey followed by the index, such as "abc" and 2
            // giving "abc2"; GetValues in LoadInforItem and CheckItemToUse reads the same key.
            GameConstan.AddCoin(-ListKeyDecorate.PriceCoin[index - 1], true);
            GameConstan.AddGem(-ListKeyDecorate.PriceGem[index - 1], true);
            ListKeyDecorate.instance.SetValues(nameKey + string.Empty + (index), 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage+string.Empty+index);
            txtPriceCoin[index-1].transform.parent.gameObject.SetActive(false);

            String key = nameKey + string.Empty + index;

            // The wait end is stored as text: now plus TimeWait[index-1] hours, under
            // KEY_TIME_WAIT plus the item key. Child 1 of obj gets that same key for its
            // countdown, and child 0 has its button moved.
            PlayerPrefs.SetString(ListKeyDecorate.instance.KEY_TIME_WAIT + key, DateTime.Now.AddHours(ListKeyDecorate.TimeWait[index-1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorateControl>().nameKey = key;
            obj.transform.GetChild(0).GetComponent<ClickDecorateControl>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
			// Only the marker for the bought slot is turned on; slot 0, the default, is switched
			// off.
			for (int i=0;i<4;i++)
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
            ListKeyDecorate.instance.AddLevelDecorate(1);
			Close();
        }
    
    }

	/// <summary>
	/// The balances are checked again because they may have changed between opening the conversion
	/// popup and pressing its button. Exactly the coin and gem amounts passed in are deducted.
	/// </summary>
	public void BuySuccess(int index,string nameKey, GameObject obj,string nameImage,int coin ,int gem)
	{
		 // If either balance is now too low, nothing is spent and the purchase prompt opens.
		 if (GameConstan.GetCoin() >= coin && GameConstan.GetGem() >= gem)
        {
            GameConstan.AddCoin(-coin, true);
            GameConstan.AddGem(-gem, true);

			// Spending is reported twice, once as customization spending and once as general
			// spending.
			UnityAnalyticsManager.Coin_spending_customization(coin);
			UnityAnalyticsManager.Whisk_spending_customization(gem);
			UnityAnalyticsManager.Coin_spending(coin);
            UnityAnalyticsManager.Whisk_spending(gem);

            ListKeyDecorate.instance.SetValues(nameKey + string.Empty + (index), 1);

            obj.SetActive(true);
            obj.GetComponent<Image>().enabled = true;
            obj.GetComponent<Image>().sprite = LoadSprite(nameImage+string.Empty+index);
            txtPriceCoin[index-1].transform.parent.gameObject.SetActive(false);

            String key = nameKey + string.Empty + index;

            PlayerPrefs.SetString(ListKeyDecorate.instance.KEY_TIME_WAIT + key, DateTime.Now.AddHours(ListKeyDecorate.TimeWait[index-1]).ToString());
            obj.transform.GetChild(1).gameObject.SetActive(true);
            obj.transform.GetChild(1).GetComponent<CountTimeDecorateControl>().nameKey = key;
            obj.transform.GetChild(0).GetComponent<ClickDecorateControl>().SetPositionButtonDecorate();

            groupGem[index - 1].SetActive(false);
            groupCoin[index - 1].SetActive(false);
            ScaleImageBuyDone(ListImageItem[index - 1]);
			for (int i=0;i<4;i++)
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
            ListKeyDecorate.instance.AddLevelDecorate(1);
			Close();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }

	}
    /// <summary>
    /// nameKey selects the saved bought and equipped flags, and nameImage is the sprite prefix,
    /// with items 1 to 3 drawn into array slots 0 to 2.
    /// </summary>
    public void LoadInforItem(string nameKey,string nameImage)
    {
        #region load Image

        for (int i=0;i<3;i++)
        {
            ListImageItem[i].sprite = LoadSprite(nameImage +string.Empty+(i+1));
        }
        #endregion

        // The three price checks run one after another, and later ones override earlier ones. A
        // coin price of 0 shows the gem group, a gem price of 0 shows the coin group, and when
        // both are 0 the coin group stays shown with the text "Free".
        for (int i = 0; i < 3; i++)
        {
            if (ListKeyDecorate.PriceCoin[i] == 0)
            {
                groupCoin[i].SetActive(false);
                groupGem[i].SetActive(true);
                txtPriceGem[i].text = ListKeyDecorate.PriceGem[i].ToString();
            }
            if (ListKeyDecorate.PriceGem[i] == 0)
            {
                groupCoin[i].SetActive(true);
                groupGem[i].SetActive(false);
                txtPriceCoin[i].text = ListKeyDecorate.PriceCoin[i].ToString();
            }
			if(ListKeyDecorate.PriceGem[i]==0 && ListKeyDecorate.PriceCoin[i]==0)
            {
                groupCoin[i].SetActive(true);
                txtPriceCoin[i].text = "Free";
            }
            #region check buy
            // A bought item hides the whole price block, which is the parent of its coin group.
            if (ListKeyDecorate.instance.GetValues(nameKey +string.Empty+ (i+1)) > 0)
            {
                groupCoin[i].transform.parent.gameObject.SetActive(false);
            }
            else
            {
                groupCoin[i].transform.parent.gameObject.SetActive(true);
            }
            #endregion
        }

        #region check equip
        // GetImageUse defaults to 0, so a category with no saved choice marks the default slot.
        for(int i=0;i<4;i++)
        {
            if (i == ListKeyDecorate.instance.GetImageUse(nameKey))
            {
                check[i].SetActive(true);
            }
            else
            {
                check[i].SetActive(false);
            }
        }
        #endregion
    }

  /// <summary>
  /// The sprite set comes from SupportLoadBundle on every call, so it follows the current level
  /// count. A missing name returns null.
  /// </summary>
  public Sprite LoadSprite(string name)
      {

        Dictionary<string, Sprite> _listImgBg = new Dictionary<string, Sprite>();
        _listImgBg = SupportLoadBundle.CheckLoadAssetBundle();
        Sprite _img = null;
        // TryGetValue on a null dictionary throws; the empty catch turns that into a null result.
        try { _listImgBg.TryGetValue(name, out _img); } catch (Exception) { }
        return _img;
    }

	/// <summary>
	/// Both steps take 0.2 seconds on estimated (unscaled) time: up to 1.2 times size, then back to
	/// 1.
	/// </summary>
	void ScaleImageBuyDone(Image img)
    {
        LeanTween.scale(img.gameObject, new Vector3(1.2f, 1.2f, 1), 0.2f).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(img.gameObject, new Vector3(1, 1, 1), 0.2f).setUseEstimatedTime(true);
        });
    }

    /// <summary>
    /// idItem 0 picks the default look; 1 to 3 pick purchased items.
    /// </summary>
    public void ClickUseItem(int idItem)
    {
        switch (_typeName)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(idItem, UIDecorateControl.instace._leftCounter.gameObject, ListKeyDecorate.instance.keyLeft, ListKeyDecorate.instance.nameImgLeft);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(idItem, UIDecorateControl.instace._rightCounter.gameObject, ListKeyDecorate.instance.keyRight, ListKeyDecorate.instance.nameImgRight);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(idItem, UIDecorateControl.instace._table.gameObject, ListKeyDecorate.instance.keyTable, ListKeyDecorate.instance.keyTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(idItem, UIDecorateControl.instace._flower.gameObject, ListKeyDecorate.instance.keyFlower, ListKeyDecorate.instance.keyFlower);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(idItem, UIDecorateControl.instace._machine.gameObject, ListKeyDecorate.instance.keyMachine, ListKeyDecorate.instance.keyMachine);
                break;
        }
    }

    /// <summary>
    /// Equipping changes the scene object's sprite and stores the chosen slot through SetImageUse;
    /// it never spends currency.
    /// </summary>
    void CheckItemToUse(int id, GameObject obj, string nameKey,string nameImageLoad)
    {
        switch (id)
        {
            // Slot 0 needs no purchase. If no sprite exists under the prefix plus 0, the Image is
            // disabled so nothing is drawn.
            case 0:
                if (LoadSprite(nameImageLoad + id) == null)
                {
                    obj.GetComponent<Image>().enabled = false;
                }else
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
				for(int i=0;i<4;i++)
                {    
					if(i==0)
					{
						check[i].SetActive(true);
						ListKeyDecorate.instance.SetImageUse(nameKey, 0);
					}
					else
						check[i].SetActive(false);
                }
            
                break;
            case 1:
            case 2:
            case 3:
                // An item that is not bought returns at once, leaving the sprite, markers and
                // saved choice unchanged.
                if(ListKeyDecorate.instance.GetValues(nameKey+(id)) > 0){
                    obj.GetComponent<Image>().enabled = true;
                    obj.GetComponent<Image>().sprite = LoadSprite(nameImageLoad + id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i == id)
                        {
                            check[i].SetActive(true);
                            ListKeyDecorate.instance.SetImageUse(nameKey, i);
                        }
                        else
                            check[i].SetActive(false);
                    }
                }
                else
                    return;
                break;
        }
    }

    
    /// <summary>
    /// Reads the current balances; it runs only from OnEnable, so a popup left open shows them as
    /// they were when it opened.
    /// </summary>
    public void UpdateCoinGem()
    {
        #region Update coin
        txtCoin.text = GameConstan.GetCoin().ToString();
        txtGem.text = GameConstan.GetGem().ToString();
        #endregion
    }

}
