using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info popup of the upgrade screen, opened on an item that is still locked; txtTitle shows the
/// item's name.
/// </summary>
public class PopupInfoUpgrade : MonoBehaviour
{
    public Text txtTitle;

    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void Close()
    {
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
