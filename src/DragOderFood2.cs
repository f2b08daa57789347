using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A finished dish or drink of the donut restaurant; idFood is what it holds (0 nothing), set by its
/// TimeCooking2 clock. A tap hands it to the first customer who ordered it; a drink then fills again.
/// </summary>
public class DragOderFood2 : MonoBehaviour, IPointerDownHandler
{
    public int idFood;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate || GameManage.instance == null || !GameManage.instance.ServeFood(idFood))
        {
            return;
        }
        idFood = 0;
        TimeCooking2 clock = GetComponentInChildren<TimeCooking2>(true);
        if (clock)
        {
            clock.gameObject.SetActive(true);
        }
    }
}
