/*
 * Closing hides the popup with the close sound; if whenNoheart is set, it reopens
 * GameConstan.LevelUnlockWhenNoHeart through BuyHeart and clears the flag.
 */
using UnityEngine;

public class RewardHeart : MonoBehaviour
{
    void OnEnable()
    {
    }

    public void ClosedPopUp()
    {
        gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        if (GameConstan.whenNoheart)
        {
            BuyHeart.intance.showLevel(GameConstan.LevelUnlockWhenNoHeart);
            GameConstan.whenNoheart = false;
        }
    }
}
