/*
 * Drives the popup for one endless restaurant, chosen by indexRestaurant. Each enable resets the
 * endless state, pops the panel in, recomputes unlock status and texts and loads that restaurant's
 * background. While locked it shows one of two unlock icons depending on PriceUnlock; once
 * unlocked it shows the ticket icon. Side popups handle buying a ticket with gems and the coin
 * option, and the decorate and upgrade buttons send the player to the matching restaurant by
 * index. Start clears the three boost flags once per object lifetime, while OnEnable's work
 * repeats on every showing.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class PopupGoalEndless : MonoBehaviour
{
    public static PopupGoalEndless instance;
    [SerializeField] Image imgBlack;
    [SerializeField] Image bgRestaurant;
    [SerializeField] GameObject panelObject;
    /// <summary>
    /// Mirrors SupportEndless.CheckUnlockEndless for indexRestaurant as of the last
    /// UpdateStatusUnlock call.
    /// </summary>
    public bool isUnlock;

    public Button btnPlay;

    [SerializeField] GameObject iconUnlock;
    [SerializeField] GameObject iconTicket;
    [SerializeField] GameObject iconUnlockCoin;

    [SerializeField] GameObject UnlockFx;

    [SerializeField] GameObject popupNeedTicket;
    [SerializeField] GameObject popupCoin;

    [SerializeField] Sprite[] List_Img_Restaurant;
    /// <summary>
    /// Selects the background sprite, the unlock key and the destination of both buttons; indexes 0
    /// to 8 have branches.
    /// </summary>
    public int indexRestaurant;

    public Text txtBestScore;
    public Text txtNumTicket;
    public Text txtPriceTicket;
    public Text txtNameRestaurant;
    public Text txtPriceUnlock;
    public Text txtPriceCoinUnlock;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        SupportEndless.StateEndless = State_Endless.Normal;

        this.transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        // Cleared and then set again by UpdateStatusUnlock, so it never carries a value over from
        // the last showing.
        isUnlock = false;
        UpdateStatusUnlock();

        LoadBgRestaurant();

        txtPriceTicket.text = SupportEndless.priceBuyX1.ToString();
    }

    private void Start()
    {
        ResetUseBoost();
    }

    /// <summary>
    /// Picks which single icon shows: the ticket icon when unlocked, otherwise the unlock icon if
    /// PriceUnlock is above 0, or the coin unlock icon if it is 0 or less. It then refreshes the
    /// texts.
    /// </summary>
    public void UpdateStatusUnlock()
    {
        if (SupportEndless.CheckUnlockEndless(indexRestaurant))
        {
            iconTicket.SetActive(true);
            iconUnlock.SetActive(false);
            iconUnlockCoin.SetActive(false);
            isUnlock = true;
        }
        else
        {
            iconTicket.SetActive(false);
            if (SupportEndless.PriceUnlock > 0)
            {
                iconUnlock.SetActive(true);
                iconUnlockCoin.SetActive(false);
            }
            else
            {
                iconUnlock.SetActive(false);
                iconUnlockCoin.SetActive(true);
            }
            isUnlock = false;
        }
        SetTextInfor(); 
    }

    /// <summary>
    /// Grants the unlock bonus, 3 tickets for restaurant 0 and 1 for any other, then saves the
    /// unlock key; the icons change only when UpdateStatusUnlock runs again.
    /// </summary>
    public void PlayEffectUnlock()
    {
        if (indexRestaurant == 0)
        {
            SupportEndless.AddTicketEndless(3);
            MyFirebaseTracking.TicketChange(EVENT_TICKET.UNLOCK_ENDLESS, null, null, 3);
        }
        else
        {
            SupportEndless.AddTicketEndless(1);
            MyFirebaseTracking.TicketChange(EVENT_TICKET.UNLOCK_ENDLESS, null, null, 1);
        }

        SupportEndless.SetKeyUnlockEndless(indexRestaurant);
    }

    public void SetTextInfor()
    {
        txtNumTicket.text = "x" + SupportEndless.GetTicketEndless();
        txtBestScore.text = SupportEndless.GetHightScoreEndless().ToString();
        txtNameRestaurant.text = SupportEndless.GetNameRestaurant();

        txtPriceUnlock.text = "x" + SupportEndless.PriceUnlock;
        txtPriceCoinUnlock.text = "x" + SupportEndless.PriceCoinUnlock;
    }

    /// <summary>
    /// An indexRestaurant outside the sprite array is caught and logged, leaving the previous
    /// sprite in place.
    /// </summary>
    void LoadBgRestaurant()
    {
        try
        {
            bgRestaurant.sprite = List_Img_Restaurant[indexRestaurant];
        }
        catch (Exception)
        {
            Debug.LogError("can not load bg endless");
        }
    }

    public void ShowPopupNeedTicket()
    {
        popupNeedTicket.SetActive(true);
        // Same two-step pop as the main panel: overshoot to startScale, then settle at realScale.
        popupNeedTicket.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            popupNeedTicket.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void ClosePopupNeedTicket()
    {
        popupNeedTicket.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
    }

    public void ShowPopupCoin()
    {
        popupCoin.SetActive(true);
        popupCoin.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            popupCoin.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    /// <summary>
    /// Closing the coin popup also closes the whole goal popup.
    /// </summary>
    public void ClosePopupCoin()
    {
        popupCoin.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        this.ClosePopup();
    }

    /// <summary>
    /// The backdrop is hidden at once, and the panel deactivates only after the shrink tween
    /// completes; a pending tutorial flag is cleared and handed back to LoadData.
    /// </summary>
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        this.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        SoundManager.instance.SoundButtonClosed();

        if (SupportEndless.isTutorial)
        {
            SupportEndless.isTutorial = false;
            LoadData.instance.CheckTutorial();
        }
        MyFirebaseTracking.Level_NotStartEndless();
    }

    void ResetUseBoost()
    {
        GameConstan.notFire = false;
        GameConstan.doubleCoin = false;
        GameConstan.fastCooking = false;
    }

    /// <summary>
    /// Buys one ticket when the gem balance covers priceBuyX1, deducting the gems and logging the
    /// change; otherwise it opens the purchase confirm. The need-ticket popup closes either way.
    /// </summary>
    public void BuyTicket()
    {
        if (GameConstan.GetGem() >= SupportEndless.priceBuyX1)
        {
            SupportEndless.AddTicketEndless(1);
            GameConstan.AddGem(-SupportEndless.priceBuyX1, true);
            ChangeLogHelper.AddChangeLog(EVENT_NAME.BUY_TICKET, -SupportEndless.priceBuyX1);
            MyFirebaseTracking.WhiskChange(EVENT_NAME.BUY_TICKET, null, null, -SupportEndless.priceBuyX1);
            SetTextInfor();
            MyFirebaseTracking.TicketChange(EVENT_TICKET.BUY_1TICKET, null, null, 1);
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
        ClosePopupNeedTicket();
    }

    public void ClickBtnDecorate()
    {
        SupportEndless.StateEndless = State_Endless.Upgrade;
        SupportEndless.Id_Restaurant_Click = indexRestaurant;
        // Each index sets its own scroll target; an index outside 0 to 8 still sets the state and
        // clicked id but loads nothing.
        switch (indexRestaurant)
        {
            case 0:
                MapController.instance.LoadDecorateBurger();
                LoadData.levelScroll = 8;
                break;
            case 1:
                MapController.instance.LoadDecorateCake();
                LoadData.levelScroll = 15;
                break;
            case 2:
                MapController.instance.LoadDecorateMexican();
                LoadData.levelScroll = 44;
                break;
            case 3:
                MapController.instance.LoadDecorateDonut();
                LoadData.levelScroll = 70;
                break;
            case 4:
                MapController.instance.LoadDecorateSubway();
                LoadData.levelScroll = 101;
                break;
            case 5:
                MapController.instance.LoadDecorateSushi();
                LoadData.levelScroll = 130;
                break;
            case 6:
                MapController.instance.LoadDecoratePizza();
                LoadData.levelScroll = 160;
                break;
            case 7:
                MapController.instance.LoadDecorateSeafood();
                LoadData.levelScroll = 194;
                break;
            case 8:
                MapController.instance.LoadDecorateCream();
                LoadData.levelScroll = 230;
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    public void ClickBtnUpgrade()
    {
        SupportEndless.StateEndless = State_Endless.Upgrade;
        SupportEndless.Id_Restaurant_Click = indexRestaurant;
        // The scene number is 4 + 2 × index, so index 3 loads scene 10 with 100 levels and scroll
        // 70; other index values only set the state and id.
        switch (indexRestaurant)
        {
            case 0:
                LevelScreen.SetDataBurger();
                loadingDay(this.transform.root, 0, 4);
                GameSetting.Num_Levels = 15;
                LoadData.levelScroll = 8;
                break;
            case 1:
                LevelScreen.SetDataCakeShop();
                loadingDay(this.transform.root, 0, 6);
                GameSetting.Num_Levels = 40;
                LoadData.levelScroll = 15;
                break;
            case 2:
                LevelScreen.SetDataMexican();
                loadingDay(this.transform.root, 0, 8);
                GameSetting.Num_Levels = 70;
                LoadData.levelScroll = 44;
                break;
            case 3:
                LevelScreen.SetDataDonut();
                loadingDay(this.transform.root, 0, 10);
                GameSetting.Num_Levels = 100;
                LoadData.levelScroll = 70;
                break;
            case 4:
                LevelScreen.SetDataDeli();
                loadingDay(this.transform.root, 0, 12);
                GameSetting.Num_Levels = 130;
                LoadData.levelScroll = 101;
                break;
            case 5:
                LevelScreen.SetDataSushi();
                loadingDay(this.transform.root, 0, 14);
                GameSetting.Num_Levels = 160;
                LoadData.levelScroll = 130;
                break;
            case 6:
                LevelScreen.SetDataPizza();
                loadingDay(this.transform.root, 0, 16);
                GameSetting.Num_Levels = 190;
                LoadData.levelScroll = 160;
                break;
            case 7:
                LevelScreen.SetDataSeafood();
                loadingDay(this.transform.root, 0, 18);
                GameSetting.Num_Levels = 220;
                LoadData.levelScroll = 194;
                break;
            case 8:
                LevelScreen.SetDataIcecream();
                loadingDay(this.transform.root, 0, 20);
                GameSetting.Num_Levels = 250;
                LoadData.levelScroll = 230;
                break;
            default:
                break;
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Only nextScene is passed on; the other two arguments are not read.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);
    }
}
