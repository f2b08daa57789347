/*
 * Runs a popup for buying cupcake boosts with gems: opening resets the quantity to 1, plays a
 * pop-in and pauses play through GameManage. The add and subtract buttons keep totalCost equal to
 * quantity times GameSetting.PriceBoostCake. ClickBuyBoost charges that total and adds the
 * cupcakes, and ClosedPopup shrinks the popup away and resumes play.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostCake : MonoBehaviour
{
    public DragButtonCupcake dragButtonCupcake;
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
        // Independent update lets the pop-in run while Time.timeScale is 0; the overlay fades in
        // only after the first scale-up ends.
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
        // Start runs once, on first activation: 0.2 s later, on unscaled time, an endless level
        // with a FinishEndless instance hides the popup and sets timeScale to 1 itself, without
        // going through ClosedPopup.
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
        // With a price of 10, for example, quantity 3 gives a total of 30.
        totalCost = quantity * GameSetting.PriceBoostCake;
        txtPrice.text = totalCost.ToString();
        txtQuantity.text = quantity.ToString();
    }

    private void onClickBtnSubtract()
    {
        // Quantity floors at 1; at 1 the press only plays the click sound.
        if (quantity > 1)
        {
            quantity--;
            totalCost = quantity * GameSetting.PriceBoostCake;
            txtPrice.text = totalCost.ToString();
            txtQuantity.text = quantity.ToString();
        }
        SoundManager.instance.SoundButtonClick();
    }

    private void onClickBtnAdd()
    {
        quantity++;
        totalCost = quantity * GameSetting.PriceBoostCake;
        txtPrice.text = totalCost.ToString();
        txtQuantity.text = quantity.ToString();
        SoundManager.instance.SoundButtonClick();
    }

    public void ClickBuyBoost()
    {
        // Gems are compared with the total for the quantity shown, and on success that same total
        // is subtracted.
        if (GameConstan.GetGem() >= totalCost)
        {
            SupportCupcake.AddNumberCupcake(quantity);
            GameConstan.AddGem(-totalCost, true);
            UnityAnalyticsManager.Whisk_spending(totalCost);
            dragButtonCupcake.UpdateStateCupcake();
            ChangeLogHelper.AddBoosterChangeLog(EVENT_NAME.BUY_BOOST, -totalCost, GameUtils.GetBoosterNameByType(KindBoost.BoostCake), BUY_LOCATION.GAME_PLAY);
            SupportTracking.BoostChange(BOOST_CHANCE_TYPE.PURCHASE, BOOST_TYPE.LOLLIPOP, quantity);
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
        // Deactivation waits for the shrink tween, so the next SetActive(true) runs OnEnable and
        // resets the popup.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
        {
            base.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
        GameManage.instance.OnResumeGame();
    }
}
