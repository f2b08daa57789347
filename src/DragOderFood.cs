using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A finished dish of the burger restaurant (a dish of ListDish_Bugger, or a drink). idFood is what
/// it holds (0 nothing, 99 not a dish yet); a tap hands it to the first customer who ordered it,
/// then the dish is cleared or the drink starts filling again.
/// </summary>
public class DragOderFood : MonoBehaviour, IPointerDownHandler
{
    public int idFood;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate || GameManage.instance == null || !GameManage.instance.ServeFood(idFood))
        {
            return;
        }
        idFood = 0;
        GameManage manage = GameManage.instance;
        int dish = System.Array.IndexOf(manage.ListDish_Bugger, gameObject);
        // The tutorial's dish (TutorialController's btnDish1) stands over the first one: the burger served is that one's.
        if (dish < 0 && GetComponentInParent<TutorialController>() != null)
        {
            dish = 0;
            manage.ListDish_Bugger[0].GetComponent<DragOderFood>().idFood = 0;
        }
        if (dish >= 0)
        {
            manage.SetState_ListDish_Bugger["Bugger" + dish] = 0;
            if (FoodManage.instance && dish < FoodManage.instance.SpineBurger.Length)
            {
                FoodManage.instance.SpineBurger[dish].gameObject.SetActive(false);
            }
            return;
        }
        // A drink: its clock fills it again.
        TimeCooking clock = GetComponentInChildren<TimeCooking>(true);
        if (clock)
        {
            clock.gameObject.SetActive(true);
        }
    }
}
