/*
 * Runs a popup for buying serve-fast boosts with gems. Each opening resets the quantity to 1, pops
 * the panel in and pauses play through GameManage, and the add and subtract buttons keep totalCost
 * at quantity times GameSetting.PriceBoostServer. ClickBuyBoost adds the quantity to the stored
 * "BoostFastFood" count, spends the gems, refreshes boostServeFastScritp and closes through
 * ClosedPopup, which resumes play.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostServeFast : MonoBehaviour
{
    public BoostServeFast boostServeFastScritp;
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
        // These tweens use independent update so they play even with Time.timeScale at 0; the
        // backdrop fades only after the first scale step.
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
        // Only on first activation: 0.2 s later in unscaled time, if an endless level already has
        // FinishEndless, the popup hides and timeScale returns to 1 without ClosedPopup.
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
        totalCost = quantity * GameSetting.PriceBoostServer;
        txtPrice.text = totalCost.ToString();
    }

    private void onClickBtnSubtract()
    {
        // Quantity never goes below 1, so the price shown is at least one unit's price.
        if (quantity > 1)
        {
            quantity--;
            totalCost = quantity * GameSetting.PriceBoostServer;
            txtPrice.text = totalCost.ToString();
            txtQuantity.text = quantity.ToString();
        }
    }

    private void onClickBtnAdd()
    {
        quantity++;
        totalCost = quantity * GameSetting.PriceBoostServer;
        txtPrice.text = totalCost.ToString();
        txtQuantity.text = quantity.ToString();
    }

    public void ClickBuyBoost()
    {
        if (GameConstan.GetGem() >= totalCost)
        {
            // The stock is read with a default of 3 when nothing is saved, then written back
            // increased by quantity, e.g. 3 plus 2 gives 5.
            int num = PlayerPrefsX.GetInt("BoostFastFood", 3);
            DataSyncUtils.SetInt("BoostFastFood", num + quantity);
            GameConstan.AddGem(-totalCost, true);
            UnityAnalyticsManager.Whisk_spending(totalCost);
            ChangeLogHelper.AddBoosterChangeLog(EVENT_NAME.BUY_BOOST, -totalCost, GameUtils.GetBoosterNameByType(KindBoost.BoostServeFast), BUY_LOCATION.GAME_PLAY);
            SupportTracking.BoostChange(BOOST_CHANCE_TYPE.PURCHASE, BOOST_TYPE.GROSERY, quantity);
            boostServeFastScritp.Refresh();
            ClosedPopup();
        }
        else
        {
            GameSetting.ShowConfirmIAP(isNotEnoughWhisks: true);
        }
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        // The object is switched off only when the shrink ends, so reopening triggers OnEnable and
        // a fresh reset.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            base.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
        GameManage.instance.OnResumeGame();
    }
}
