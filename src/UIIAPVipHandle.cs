/*
 * Registers itself as the shared instance on its first enable if none is set, and spawns gift box
 * effects under its own transform. Each box starts with sorting order 7, no init callback and
 * auto-opening, and is destroyed when claimed; unlike UIManager's gift boxes, it is not tracked in
 * a pool.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class UIIAPVipHandle : MonoBehaviour
{
    public static UIIAPVipHandle Instance = null;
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

    private UIEffectGem uiEffectGem;
    private UIEffectCoinIAP uiEffectCoinIAP;
    private UIEffectCoinGem uiEFfectCoinGem;
    Tween tween;

    void OnEnable()
    {

        if (Instance == null)
        {
            Instance = this;
        }


    }

    void Start()
    {
    }

    public void OnPlayEffectGiftBox(ModelReward modelReward)
    {
        GameObject obj = Instantiate(prefabUIEffectHandle, transform);
        UIEffectHandle uiEffectHandle = obj.GetComponent<UIEffectHandle>();
        uiEffectHandle.transform.localPosition = Vector3.zero;
        uiEffectHandle.transform.localRotation = Quaternion.identity;
        uiEffectHandle.transform.localScale = Vector3.one;
        uiEffectHandle.gameObject.SetActive(true);
        

        uiEffectHandle.OnStartEffect(modelReward, 7, null, true);

        // Assigned after OnStartEffect has been called; claiming destroys just this spawned
        // handle.
        uiEffectHandle.callBackClaim = () => {
            Destroy(uiEffectHandle.gameObject);
        };
    }

}
