/*
 * Upgrade confirmation popup. DragUpgradeControl fills its public fields and then activates it,
 * and OnEnable fills the texts by typeUpgrade and plays the opening tween. ClickButtonUpgrade
 * either spends coins and raises the stored level, or opens the not-enough popup offering gems.
 * That popup's callback sets isBuyConvert and calls ClickButtonUpgrade again, so the second pass
 * skips the coin charge. After a purchase, ShowEffectUpgrade reloads and animates the bought row
 * and refreshes the other rows' buttons.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class SetInforUpgradeControl : MonoBehaviour
{
    public TypeUpgrade typeUpgrade;
    public int number1;
    public int number2;
    public int dbCurrent;
    public int dbLevelUp;

    public int priceCoin;
    public int idProductItem;
    public string nameItem;
    public string keyUpgrade;
    [SerializeField] private Text txtName;
    [SerializeField] private Text txtNum1;
    [SerializeField] private Text txtNum2;
    [SerializeField] private Text txtCoin1;
    [SerializeField] private Text txtCoin2;
    [SerializeField] private Text txtTime1;
    [SerializeField] private Text txtTime2;
    [SerializeField] private GameObject groupCoin;
    [SerializeField] private GameObject groupTime;
    [SerializeField] private GameObject groupNum;
    private bool buySuccessful;
    private bool isBuyConvert;
    [SerializeField] private GameObject panelObject;
    [SerializeField] private GameObject bgBlack;
    public Button btnUprgade;
    private static Action dwd;
    void OnEnable()
    {
        LoadDataUI();
        ShowPopup();
    }
    void LoadDataUI()
    {
        // Re-enabled on each opening because ClickButtonUpgrade disables it.
        btnUprgade.enabled = true;
        isBuyConvert = false;
        groupCoin.SetActive(false);
        groupTime.SetActive(false);
        groupNum.SetActive(false);
        txtName.text = nameItem;
        if (typeUpgrade == TypeUpgrade.Number || typeUpgrade == TypeUpgrade.TimeAndNumber)
        {
            groupNum.SetActive(true);
            txtNum1.text = number1.ToString();
            txtNum2.text = number2.ToString();
        }

        // Price shows only the coin group; TimeAndNumber shows both the number and time groups,
        // and both read dbCurrent and dbLevelUp.
        if (typeUpgrade == TypeUpgrade.Price)
        {
            groupCoin.SetActive(true);
            txtCoin1.text = dbCurrent.ToString();
            txtCoin2.text = dbLevelUp.ToString();
        }
        if (typeUpgrade == TypeUpgrade.TimeAndNumber || typeUpgrade == TypeUpgrade.Time)
        {
            groupTime.SetActive(true);
            txtTime1.text = dbCurrent.ToString();
            txtTime2.text = dbLevelUp.ToString();
        }
    }
    void ShowPopup()
    {
        buySuccessful = false;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // Grows from zero past startScale with an overshoot, then settles to realScale.
        // SetUpdate(true) runs the tween on unscaled time, so it plays even when Time.timeScale is
        // zero.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {

            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);

        });
    }

    public void ClosedPopup()
    {
        bgBlack.SetActive(false);
        // The object is deactivated only after the shrink ends, so the next SetActive(true) runs
        // OnEnable again.
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            
            gameObject.SetActive(false);
            
        });
        SoundManager.instance.SoundButtonClosed();
    }
    public void ClickButtonUpgrade()
    {
        // Disabled at once so a second tap during the closing tween cannot buy twice.
        btnUprgade.enabled = false;
        SoundManager.instance.SoundButtonClick();
        ClosedPopup();
        // When isBuyConvert is true, the gem callback has already charged coins and gems, so the
        // level is raised without charging priceCoin again.
        if (GameConstan.GetCoin() >= priceCoin || isBuyConvert)
        {
            // The stored level is raised by one from the default of 1. The item row re-reads it in
            // LoadAllItemOnScene, and the restaurants' levels are loaded again for their kitchens.
            DataSyncUtils.SetInt(keyUpgrade, PlayerPrefs.GetInt(keyUpgrade,1)+1);
            SetData.InitValue();
            if (!isBuyConvert)
            {
                GameConstan.BuyUpgrade(priceCoin,0,true);
            }
            buySuccessful = true;
            isBuyConvert = false;
            
        }
        else
        {
            ShowConvertPopup();
        }

        if (buySuccessful)
        {
            buySuccessful = false;
            ShowEffectUpgrade();
        }
    }

    private void ShowEffectUpgrade()
    {
        TopBarMap.instance.updateCoinGem();
        TopBarMap.instance.CheckUpgrade();
        // Every row is visited. The row with the matching idProduct is reloaded and animated; the
        // others only recompute their button state, since the player's money has dropped.
        for (int i = 0; i < UpgradeManage.intance.upgradeControl.Length; i++)
        {
            if (UpgradeManage.intance.upgradeControl[i].idProduct == idProductItem)
            {
                UpgradeManage.intance.upgradeControl[i].LoadAllItemOnScene();
                GameObject item = UpgradeManage.intance.upgradeControl[i].gameObject;
                // A temporary Canvas with overrideSorting and order 2 draws the row above its
                // neighbours while it scales; it is destroyed along with the star effect one
                // second later.
                item.AddComponent<Canvas>();
                item.GetComponent<Canvas>().overrideSorting = true;
                item.GetComponent<Canvas>().sortingOrder =2;
                // Blocks clicks on every row until the delayed call clears it.
                UpgradeManage.isEffectUpgrade = true;
                LeanTween.scale(item, new Vector3(1.2f, 1.2f, 1), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                {
                    LeanTween.scale(item, Vector3.one, 0.3f).setUseEstimatedTime(true).setOnComplete(() =>
                    {
                        GameObject starUpgrade = Instantiate(UIUpgradeHandle.Instance.FxUpgradeItem, Vector3.one, Quaternion.identity);
                        starUpgrade.transform.parent = item.transform;
                        starUpgrade.transform.localScale = Vector3.one;
                        // The star effect is parented to the row and placed 20 units above its
                        // centre.
                        starUpgrade.transform.localPosition = new Vector3(0, 20, 0);
                        starUpgrade.SetActive(true);
                        SoundManager.instance.Sound_Open_Gift();
                        DOVirtual.DelayedCall(1, () =>
                        {
                            Destroy(starUpgrade);
                            Destroy(item.GetComponent<Canvas>());
                            UpgradeManage.isEffectUpgrade = false;
                        }, true);
                    });
                });
            }
            else
            {
                UpgradeManage.intance.upgradeControl[i].UpdateStateButton();
            }
        }
        UpgradeManage.intance.updateRecomentShow();
    }
    public void ShowConvertPopup()
    {
        int _coin = GameConstan.GetCoin();
        // The gem count rounds up, so the gems cover the whole shortfall. For example, a price of
        // 250, 100 coins and rate 20 give 8 gems; the offer is taken only when that many gems are
        // there, else it leads to the gem shop.
        int _gemQuantity = (priceCoin - _coin + GameConstan.exchangeRate - 1)/GameConstan.exchangeRate;
        if (GameConstan.GetGem() >= _gemQuantity)
        {
            UIUpgradeHandle.Instance.uiPopupNotEnough.onSetData(priceCoin,_gemQuantity);
            UIUpgradeHandle.Instance.uiPopupNotEnough.gameObject.SetActive(true);
            // Accepting charges all current coins plus the computed gems, then calls
            // ClickButtonUpgrade again with isBuyConvert set.
            UIUpgradeHandle.Instance.uiPopupNotEnough.onSetEvent((() =>
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(_coin,_gemQuantity,true);
                ClickButtonUpgrade();
                UIUpgradeHandle.Instance.uiPopupNotEnough.gameObject.SetActive(false);
            }));
        }
        else
        {
            UIUpgradeHandle.Instance.uiPopupNotEnough.onSetData(priceCoin,_gemQuantity);
            UIUpgradeHandle.Instance.uiPopupNotEnough.gameObject.SetActive(true);
            // Without enough gems the popup's button leads to the gem shop instead.
            UIUpgradeHandle.Instance.uiPopupNotEnough.onSetEvent((() =>
            {
                UIUpgradeHandle.Instance.uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            }));
        }
        
        
    }


}
