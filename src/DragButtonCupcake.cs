using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The lollipop (cupcake) booster button of a level: a tap gives the customer with the most time
/// left their whole order and uses one from the stock (GameConstan "NumberCupcake"); with none left
/// it opens the buy popup.
/// </summary>
public class DragButtonCupcake : MonoBehaviour, IPointerDownHandler
{
    public Text textNumber;
    public GameObject popupBuy;

    private void OnEnable()
    {
        UpdateStateCupcake();
    }

    /// <summary>Shows the stock (e.g. after a purchase).</summary>
    public void UpdateStateCupcake()
    {
        textNumber.text = GameConstan.GetNumberCupcake().ToString();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting._gameState != GameSetting.GameState.isPlaying || GameManage.instance == null)
        {
            return;
        }
        if (GameConstan.GetNumberCupcake() <= 0)
        {
            popupBuy.SetActive(true);
            return;
        }
        PlayerController target = null;
        foreach (PlayerController customer in GameManage.instance.GetComponentsInChildren<PlayerController>())
        {
            if (!customer.isDone && (target == null || customer._timeLeft > target._timeLeft))
            {
                target = customer;
            }
        }
        if (target == null)
        {
            return;
        }
        GameConstan.AddNumberCupcake(-1);
        DailyTaskControl.DailyGoalUseLollipop();
        target.cupcakeEat();
        UpdateStateCupcake();
    }
}
