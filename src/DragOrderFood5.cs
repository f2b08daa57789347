using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A finished dish or drink of the seafood restaurant; idFood is what it holds (0 nothing), set by its
/// TimeCooking5 clock. A tap hands it to the first customer who ordered it; a drink then fills again.
/// </summary>
public class DragOrderFood5 : MonoBehaviour, IPointerDownHandler
{
    public int idFood;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate || GameManage.instance == null || !GameManage.instance.ServeFood(idFood))
        {
            return;
        }
        idFood = 0;
        TimeCooking5 clock = GetComponentInChildren<TimeCooking5>(true);
        if (clock)
        {
            clock.gameObject.SetActive(true);
        }
    }
}
