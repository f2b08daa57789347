/*
 * Toggles one info panel when this object is pressed, first closing two other panels. The panel
 * starts hidden each time this object is enabled, so reopening always begins with it closed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GoaldInfo : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] GameObject InfoCurrent;
    [SerializeField] GameObject InfoOther1;
    [SerializeField] GameObject InfoOther2;
    private void OnEnable()
    {
        InfoCurrent.SetActive(false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        InfoOther1.SetActive(false);
        InfoOther2.SetActive(false);

        if (InfoCurrent.activeInHierarchy)
        {
            InfoCurrent.SetActive(false);
        }
        else
        {
            InfoCurrent.SetActive(true);
        }
    }
}
