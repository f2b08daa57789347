using Ads;
using UnityEngine;

/// <summary>
/// Interstitial ads: load one, then show it when ready (callers decide when, and skip it for
/// players who bought anything).
/// </summary>
public class ShowInterstitialScript : MonoBehaviour
{
    public static ShowInterstitialScript instance;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public bool hasInterstitialReady()
    {
        return AdsClient.IsInterstitialReady();
    }

    public void loadInterstitial()
    {
        AdsClient.LoadInterstitial();
    }

    public void showInterstitial()
    {
        AdsClient.ShowInterstitial(null);
    }
}
