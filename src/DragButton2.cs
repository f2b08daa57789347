using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A cooking station of the donut restaurant. Its TimeCooking2 clock sets the flags: done
/// (MeatCompletel, SucsageComplete, HolesComplete, for the vanilla pan, the chocolate pan and the
/// hole machine) and burn. A tap on burnt food throws it in the bin, which loses a level where
/// binning is not allowed.
/// </summary>
public class DragButton2 : MonoBehaviour, IPointerDownHandler
{
    public bool MeatCompletel, SucsageComplete, HolesComplete, burn;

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
