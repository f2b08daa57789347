using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-level serve-fast (groceries) booster button: one use serves the whole order of the
/// customer who has waited longest. With none left it opens the buy popup.
/// </summary>
public class BoostServeFast : MonoBehaviour
{
    public Text numberText;
    public GameObject popupBuy;

    private void OnEnable()
    {
        Refresh();
    }

    /// <summary>Shows the stock left (e.g. after a purchase).</summary>
    public void Refresh()
    {
        numberText.text = GameConstan.GetNumberBoostServeFast().ToString();
    }

    public void ClickUse()
    {
        if (GameSetting._gameState != GameSetting.GameState.isPlaying || GameManage.instance == null)
        {
            return;
        }
        if (GameConstan.GetNumberBoostServeFast() <= 0)
        {
            popupBuy.SetActive(true);
            return;
        }
        if (GameManage.instance.ServeFirstCustomer())
        {
            GameConstan.SetNumberBoostServeFast(GameConstan.GetNumberBoostServeFast() - 1);
            SoundManager.instance.SoundBoostClick();
            Refresh();
        }
    }
}
