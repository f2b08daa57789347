using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A finished dish or drink of the cake restaurant; idFood is what it holds (0 nothing), set by its
/// TimeCooking8 clock. A tap hands it to the first customer who ordered it; a drink then fills again.
/// </summary>
public class DragOrderFood8 : MonoBehaviour, IPointerDownHandler
{
    public int idFood;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate || GameManage.instance == null || !GameManage.instance.ServeFood(idFood))
        {
            return;
        }
        idFood = 0;
        TimeCooking8 clock = GetComponentInChildren<TimeCooking8>(true);
        if (clock)
        {
            clock.gameObject.SetActive(true);
        }
    }
}
