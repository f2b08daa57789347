/*
 * Shows a reward popup with a heart or gem icon, grants the reward when closed, and scales itself
 * in and out. OnEnable sets the amount and the icon from the reward flags in GameConstan;
 * ClosedPopup reads the same flags, grants the reward through addHeart or GameConstan.AddGem,
 * clears the flags, then shrinks and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class watchVideoForEarn : MonoBehaviour
{
    public static bool isGem, isHeart;
    /// <summary>
    /// Static, so all instances share it; OnEnable sets it to 1 whenever a reward flag is set.
    /// </summary>
    public static int numberReward;
    public Text textNumber;
    public GameObject iconGem, iconHeart;
    /// <summary>
    /// Refers to the most recently enabled popup.
    /// </summary>
    public static watchVideoForEarn intance;
    void Start()
    {

    }
    private void OnEnable()
    {
        intance = this;
        LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        SoundManager.instance.SoundButtonClick();
       
        textNumber.text = numberReward + string.Empty;
        if (GameConstan.isHeartReward == true)
        {
            iconHeart.SetActive(true);
            iconGem.SetActive(false);
            numberReward = 1;
            textNumber.text = "x " + numberReward;
        }
        // If both flags are set, this branch runs second, so the gem icon is the one left showing.
        if (GameConstan.isGemReward == true)
        {
            iconGem.SetActive(true);
            iconHeart.SetActive(false);
            numberReward = 1;
            textNumber.text = "x " + numberReward;
        }
    }
    public void ClosedPopup()
    {
        if (GameConstan.isHeartReward == true)
        {
            SoundManager.instance.SoundButtonClosed();
            addHeart(numberReward);
            // The flag is cleared even when addHeart returned without adding a heart.
            GameConstan.isHeartReward = false;
            if (GameConstan.whenNoheart)
            {
                BuyHeart.intance.showLevel(GameConstan.LevelUnlockWhenNoHeart);
                GameConstan.whenNoheart = false;
            }

        }
        if (GameConstan.isGemReward == true)
        {
            if (GameConstan.Earn1GemVideo)
            {
                GameConstan.ClosePopupEarn1GemVideo = true;
                GameConstan.Earn1GemVideo=false;
            }
            SoundManager.instance.Sound_CollectGem();
            GameConstan.AddGem(numberReward, refresh: true);
            GameConstan.isGemReward = false;

        }

        // Ends at scale zero, which is where the next OnEnable tween grows back from.
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
    public void addHeart(int number)
    {
        SoundManager.instance.SoundButtonClick();
        // At 5 hearts nothing is added; at 3, a heart is added only if the BoostShopHeart key
        // exists; at 4 or below 3 it is added directly. The click sound plays even on an early
        // return.
        if (GameConstan.GetHeart() == 5)
        {
            return;
        }
        if (GameConstan.GetHeart() == 3)
        {
            if (!PlayerPrefs.HasKey("BoostShopHeart"))
            {
                return;
            }
        }
        GameConstan.AddHeart(number);
        TopBarMap.instance.updateHeart();
        TopBarMap.instance.txtGems.text = GameConstan.GetGem().ToString();
    }
}
