/*
 * On its first frame, grants 1000 coins (also reported to analytics) and 3 stop-time boosts;
 * closing plays a collect sound and destroys the popup.
 */
using UnityEngine;

public class RewardLoginFB : MonoBehaviour
{
    private void Start()
    {
        GameConstan.AddCoin(1000, true);
        UnityAnalyticsManager.Coin_earning(1000);
        GameConstan.AddNumberBoostStopTime(3);

        SoundManager.instance.SoundButtonClick();
    }

    public void ClosePopup()
    {
        SoundManager.instance.Sound_CollectGem();

        Destroy(this.gameObject);
    }

    private void Update()
    {

    }
}
