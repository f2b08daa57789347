using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offer shown when coins are short for a decoration: txtCoin holds the coins that will be spent
/// and txtGem the gems that cover the rest. The buying screen wires the confirm button.
/// </summary>
public class ConvertDecorate : MonoBehaviour
{
    public Text txtCoin;
    public Text txtGem;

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
