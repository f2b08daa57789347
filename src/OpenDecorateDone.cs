/*
 * Pops the decorate-screen slot that matches _type_decorate, scaling it to 1.2 and back over one
 * second, then hides this effect after that same second. The slot is found through
 * UIDecorateControl.instace; when that screen is absent, only the sound plays and the effect
 * hides.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Effect played when the box of a finished decoration is opened: the slot of _type_decorate pops
/// on the decorate screen, then the effect hides itself.
/// </summary>
public class OpenDecorateDone : MonoBehaviour
{
    public Decorate_Type _type_decorate;

    const float duration = 1f;

    void OnEnable()
    {
        SoundManager.instance.Sound_Open_Gift();
        Image slot = SlotImage();
        if (slot != null)
        {
            // Starting from scale one keeps each pop at the same size, even if an earlier run left
            // the slot enlarged.
            slot.transform.localScale = Vector3.one;
            // SetUpdate(true) runs on unscaled time, so the pop also plays while the time scale is
            // zero.
            slot.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), duration / 2).SetUpdate(true).OnComplete(() =>
            {
                slot.transform.DOScale(Vector3.one, duration / 2).SetUpdate(true);
            });
        }
        // The one-second delay matches the two half-second scale steps, so the effect hides as the
        // pop ends.
        DOVirtual.DelayedCall(duration, () => gameObject.SetActive(false), true);
    }

    Image SlotImage()
    {
        UIDecorateControl screen = UIDecorateControl.instace;
        if (screen == null)
        {
            return null;
        }
        switch (_type_decorate)
        {
            case Decorate_Type.LeftCounter:
                return screen._leftCounter;
            case Decorate_Type.RightCounter:
                return screen._rightCounter;
            case Decorate_Type.Table:
                return screen._table;
            case Decorate_Type.Flower:
                return screen._flower;
            // Every type not named above shows on the machine slot.
            default:
                return screen._machine;
        }
    }
}
