using Ads;
using GameSupport;
using UnityEngine;

/// <summary>
/// Rewarded videos. When a video is watched to the end the reward of what asked for it is paid:
/// two hearts (BuyHeart), double win coins (AdGameWin), a wheel spin (WheelScene), or the named
/// method of the given object.
/// </summary>
public class ShowRewardedVideoScript : MonoBehaviour
{
    public static ShowRewardedVideoScript instance;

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

    public bool HasRewardedVideoReady()
    {
        return AdsClient.IsRewardedVideoAvailable();
    }

    public void LoadRewardedVideo()
    {
        AdsClient.LoadRewardedVideo();
    }

    public void ShowRewardedVideo(AdsRewardType rewardType)
    {
        AdsClient.ShowRewardedVideo(watched =>
        {
            if (!watched)
            {
                return;
            }
            switch (rewardType)
            {
                case AdsRewardType.Heart:
                    GameSetting.isNotCloseAds = true;
                    if (BuyHeart.intance)
                    {
                        BuyHeart.intance.RewardCallBack();
                    }
                    break;
                case AdsRewardType.X2:
                    GameSetting.isNotCloseAds = true;
                    AdGameWin adGameWin = FindObjectOfType<AdGameWin>();
                    if (adGameWin)
                    {
                        adGameWin.SendMessage("RewardForVideo");
                    }
                    break;
                case AdsRewardType.Spin:
                    GameSetting.isNotCloseAdsSpin = true;
                    if (WheelScene.instance)
                    {
                        WheelScene.instance.RewardGemForVideo();
                    }
                    break;
            }
        });
    }

    /// <summary>
    /// Calls methodName on gObject once the video is watched.
    /// </summary>
    public void ShowRewardedVideo(GameObject gObject, string methodName)
    {
        AdsClient.ShowRewardedVideo(watched =>
        {
            if (watched && gObject)
            {
                gObject.SendMessage(methodName);
            }
        });
    }
}
