using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward effect of a pack that gives both coins and gems: it pops in, shows both amounts, then
/// hands back to the screen that spawned it (UIStarterPack or UIIAPHandle), which removes it.
/// </summary>
public class UIEffectCoinGem : MonoBehaviour
{
    public Text txtCoinQuantity;
    public Text txtGemQuantity;
    public float timeShow = 2f;

    private void Start()
    {
        GameSupport.GameSupportUI.playingEffectIAP = true;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.5f).SetUpdate(true);
        DOVirtual.DelayedCall(timeShow, OnEffectDone, true);
    }

    public void onSetText(int coin, int gem)
    {
        txtCoinQuantity.text = coin.ToString();
        txtGemQuantity.text = gem.ToString();
    }

    private void OnEffectDone()
    {
        GameSupport.GameSupportUI.playingEffectIAP = false;
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
        UIStarterPack starterPack = GetComponentInParent<UIStarterPack>();
        if (starterPack)
        {
            starterPack.DesestroyEffect();
        }
        else if (UIIAPHandle.Instance)
        {
            UIIAPHandle.Instance.DesestroyEffect();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
