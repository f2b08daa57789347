using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-level stop-time (happy hour) booster button: one use stops the customers' patience for
/// GameSetting.timeStopBoost seconds. With none left it opens the buy popup.
/// </summary>
public class BoostStopTime : MonoBehaviour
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
        numberText.text = GameConstan.GetNumberBoostStopTime().ToString();
    }

    public void ClickUse()
    {
        if (GameSetting._gameState != GameSetting.GameState.isPlaying || GameManage.instance == null)
        {
            return;
        }
        if (GameConstan.GetNumberBoostStopTime() <= 0)
        {
            popupBuy.SetActive(true);
            return;
        }
        if (StopTime())
        {
            GameConstan.SetNumberBoostStopTime(GameConstan.GetNumberBoostStopTime() - 1);
            SoundManager.instance.SoundBoostClick();
            Refresh();
        }
    }

    private bool StopTime()
    {
        GameManage.instance.StopTime(GameSetting.timeStopBoost);
        return true;
    }
}
