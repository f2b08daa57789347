using DG.Tweening;
using GameSupport;
using UnityEngine;

/// <summary>
/// The starter-pack popup: it scales in (isScalePopup) or slides down from above, its button buys
/// the pack through the store, and it closes once the reward effect is over.
/// </summary>
public class StarterPackControler : MonoBehaviour
{
    public static StarterPackControler intance;

    /// <summary>
    /// Set by whoever opens the popup: true scales it in at the centre, false slides it down.
    /// </summary>
    public static bool isScalePopup;

    private void Awake()
    {
        intance = this;
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    private void Start()
    {
        if (isScalePopup)
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true);
        }
        else
        {
            transform.DOLocalMoveY(0f, 0.4f).SetEase(Ease.OutBack).SetUpdate(true);
        }
    }

    public void ClickBuy()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        IAPControler.instance.BuyProductID(GameConstan.STARTER_PACK);
    }

    public void closeStarterPack()
    {
        if (SoundManager.instance)
        {
            SoundManager.instance.SoundButtonClosed();
        }
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate
        {
            Destroy(gameObject);
        });
    }
}
