/*
 * Runs the purchase reward presentation: OnPlayEffect dims the screen with the bottom overlay and,
 * 0.8s later, spawns a coin, gem or combined effect under parentEffect. The spawned effects call
 * onSetAlphaPlay and onSetAlphaCompleted to fade the overlays during their own sequences.
 * DesestroyEffect ends a presentation early: it clears the busy flag, resumes music, resets camera
 * and top bar, and destroys the first spawned effect. The pending spawn delay is held in tween so
 * it can be ended on disable or abort.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class UIIAPHandle : MonoBehaviour
{
    public static UIIAPHandle Instance = null;
    [SerializeField]
    private GameObject prefabUIEffectHandle;
    [SerializeField]
    private Image overlayTop;
    [SerializeField]
    private Image overlayBottom;
    [SerializeField]
    private GameObject prefabEffectGem;
    [SerializeField]
    private GameObject prefabEffectCoin;
    [SerializeField]
    private GameObject prefabEffectCoinGem;
    [SerializeField]
    private GameObject parentEffect;

    /// <summary>
    /// References to the last spawned effect of each kind; each is overwritten on the next spawn.
    /// </summary>
    private UIEffectGem uiEffectGem;
    private UIEffectCoinIAP uiEffectCoinIAP;
    private UIEffectCoinGem uiEFfectCoinGem;
    Tween tween;

    void Awake()
    {

        // The first instance registers itself; later ones stay alive but are not registered.
        if (Instance == null)
        {
            Instance = this;
        }


    }

    void Start()
    {
        overlayBottom.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // complete is true, so the pending delay is completed before it is killed.
        tween.Kill(true);
    }

    public void OnPlayEffect(int coin, int gem)
    {
        GameSupport.GameSupportUI.playingEffectIAP = true;
        overlayBottom.gameObject.SetActive(true);
        // Alpha is set by GameConstan.OnSetAlpha with 0 before fading to 0.8 over 1s on unscaled
        // time.
        GameConstan.OnSetAlpha(overlayBottom,0);
        overlayBottom.DOFade(0.8f, 1.0f).SetUpdate(true).OnComplete(() =>
        {
            
        });

        tween = DOVirtual.DelayedCall(0.8f, () =>
        {
            OnCreateEffectGem(coin, gem);
        }, true);
    }

    public void onSetAlphaPlay()
    {
        overlayBottom.DOFade(0.0f, 0.5f).SetUpdate(true).OnComplete(() =>
        {

        });
        overlayTop.DOFade(0.0f, 0.5f).SetUpdate(true).OnComplete(() =>
        {


        });
    }

    public void onSetAlphaCompleted()
    {
        // After a 1s delay the top overlay fades back to 0.8, and only then is the bottom overlay
        // turned off.
        overlayTop.DOFade(0.8f, 0.5f).SetDelay(1.0f).SetUpdate(true).OnComplete(() =>
        {
            overlayBottom.gameObject.SetActive(false);
        });
    }

    void OnCreateEffectGem(int coin,int gem = 0)
    {
        GameObject objTemp = null;
        // Chosen by which amount is zero: (0, 30) or (0, 0) gives the gem effect, (500, 0) the
        // coin effect, and (500, 30) the combined one.
        if (coin == 0)
        {
            objTemp = Instantiate(prefabEffectGem, Vector3.one, Quaternion.identity, parentEffect.transform);
            uiEffectGem = objTemp.GetComponent<UIEffectGem>();
            uiEffectGem.onSetText(gem);
        }
        else if (gem == 0)
        {
            objTemp = Instantiate(prefabEffectCoin, Vector3.one, Quaternion.identity, parentEffect.transform);
            uiEffectCoinIAP = objTemp.GetComponent<UIEffectCoinIAP>();
            uiEffectCoinIAP.onSetText(coin);
        }
        else
        {
            objTemp = Instantiate(prefabEffectCoinGem, Vector3.one, Quaternion.identity, parentEffect.transform);
            uiEFfectCoinGem = objTemp.GetComponent<UIEffectCoinGem>();
            uiEFfectCoinGem.onSetText(coin,gem);
        }
        objTemp.transform.localScale = Vector3.one;
        objTemp.transform.localPosition = Vector3.zero;
    }

    public void DesestroyEffect()
    {
        GameSupport.GameSupportUI.playingEffectIAP = false;
        if (MapController.instance)
        {
            TopBarMap.instance.updateCoinGem();
            if(!MapController.instance.audioMap.isPlaying)
            MapController.instance.audioMap.UnPause();
        }
        else if (UpgradeManage.intance)
        {
            UpgradeManage.intance.OnPlayUpgradeBGSound();
            TopBarMap.instance.updateCoinGem();
        }
        if (GameManage.instance)
        {
            GameManage.instance.OnSetActiveTopbarMap(false);
        }
        if (UICameraHandle.Instance)
        {
            UICameraHandle.Instance.OnSetSizeCamera(true);
        }
        tween.Kill(true);
        // Only the first child under parentEffect is destroyed.
        if (parentEffect.transform.childCount>0)
        {
            Destroy(parentEffect.transform.GetChild(0).gameObject);
        }
       
        overlayBottom.gameObject.SetActive(false);
        IAPItem.CheckShowIapAfter();
    }

    public void OnPlayEffectGiftBox(ModelReward modelReward)
    {
        // Delegates to UIManager, parented here with sorting order 7, no claim or init callback,
        // and auto-opening on.
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, modelReward, 7, null, null, true);
    }

}
