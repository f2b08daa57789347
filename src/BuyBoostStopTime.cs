/*
 * Runs a popup for buying stop-time boosts with gems, priced by GameSetting.PriceBoostIce. Opening
 * resets the quantity to 1, animates the panel in and pauses play through GameManage, and the
 * quantity buttons recompute totalCost. ClickBuyBoost raises the stored "BoostTimeCharacter"
 * count, spends the gems, refreshes boostStopTimeScritp, closes through ClosedPopup, which resumes
 * play, and then logs the purchase.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostStopTime : MonoBehaviour
{
    public BoostStopTime boostStopTimeScritp;
    public Image imgBlack;
    public Text txtPrice;
    public Text txtQuantity;
    public Button btnSubtract;
    public Button btnAdd;
    private int totalCost;
    private int quantity = 1;

    private void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        // Independent update keeps this pop-in running while Time.timeScale is 0, and the backdrop
        // fades only once the first scale step completes.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(isIndependentUpdate: true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(isIndependentUpdate: true);
        });
        OnInitData();
        GameManage.instance.OnPauseGame(false);
    }

    private void Start()
    {
        btnAdd.onClick.AddListener(onClickBtnAdd);
        btnSubtract.onClick.AddListener(onClickBtnSubtract);
        // This check happens once, at first activation: after 0.2 s of real time, an endless level
        // with FinishEndless present hides the popup and resets timeScale to 1 directly.
        DOVirtual.DelayedCall(0.2f, delegate
        {
            if (GameSetting.isEndlessLv && (bool)FinishEndless.instance)
            {
                base.gameObject.SetActive(false);
                Time.timeScale = 1f;
            }
        }).SetUpdate(isIndependentUpdate: true);
    }

    private void OnInitData()
    {
        quantity = 1;
        txtQuantity.text = quantity.ToString();
        totalCost = quantity * GameSetting.PriceBoostIce;
        txtPrice.text = totalCost.ToString();
    }

    private void onClickBtnSubtract()
    {
        if (quantity > 1)
        {
            quantity--;
            totalCost = quantity * GameSetting.PriceBoostIce;
            txtPrice.text = totalCost.ToString();
            txtQuantity.text = quantity.ToString();
        }
    }

    private void onClickBtnAdd()
    {
        // No upper bound is applied here; the gem check at purchase limits what can actually be
        // bought.
        quantity++;
        totalCost = quantity * GameSetting.PriceBoostIce;
        txtPrice.text = totalCost.ToString();
        txtQuantity.text = quantity.ToString();
    }

    public void ClickBuyBoost()
    {
        if (GameConstan.GetGem() >= totalCost)
        {
            // A missing value counts as 3, so buying 2 with nothing saved stores 5.
            int num = PlayerPrefsX.GetInt("BoostTimeCharacter", 3);
            DataSyncUtils.SetInt("BoostTimeCharacter", num + quantity);
            GameConstan.AddGem(-totalCost, true);
            UnityAnalyticsManager.Whisk_spending(totalCost);
            boostStopTimeScritp.Refresh();
            ClosedPopup();
            // ClosedPopup only starts the closing tween, so totalCost and quantity are still
            // intact for these log calls.
            ChangeLogHelper.AddBoosterChangeLog(EVENT_NAME.BUY_BOOST, -totalCost, GameUtils.GetBoosterNameByType(KindBoost.BoostIce), BUY_LOCATION.GAME_PLAY);
            SupportTracking.BoostChange(BOOST_CHANCE_TYPE.PURCHASE, BOOST_TYPE.HAPPY_HOUR, quantity);
        }
        else
        {
            GameSetting.ShowConfirmIAP(isNotEnoughWhisks: true);
        }
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            base.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
        GameManage.instance.OnResumeGame();
    }
}
