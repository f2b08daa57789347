using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A cooking station of the cake restaurant. Its TimeCooking8 clock sets the flags: done
/// (MeatCompletel, SucsageComplete, for the cake pan and the cannoli pan) and burn. A tap on burnt
/// food throws it in the bin, which loses a level where binning is not allowed.
/// </summary>
public class DragButton8 : MonoBehaviour, IPointerDownHandler
{
    public bool MeatCompletel, SucsageComplete, burn;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate || !burn)
        {
            return;
        }
        burn = false;
        GameSetting.hasBurn = false;
        GameSetting.hasBin = true;
        SupportTracking.item_trash += 1;
        SoundManager.instance.SoundRecycleBin();
        if (GameSetting.LevelNoTrash())
        {
            GameSetting.numTypeError = 2;
            TopBar.instance.CallGameLost();
        }
    }
}
