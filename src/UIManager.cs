/*
 * Persistent singleton that creates popups from prefabs and tracks them in uiPool under a fixed
 * key per kind. Only the first object per key is tracked; later ones of the same kind are created
 * but not recorded. DeleteUIPopupPool and ClearAllUIPopup destroy tracked entries, and
 * DeleteUIPopupPool also destroys an untracked object passed to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : SingletonPersistent<UIManager>
{
    public GameObject uiMessageBox;
    public GameObject uiEffectHandle;
    public GameObject uiLoadIndicator;
    public GameObject uiEmailBox;
    public GameObject uiLogin;
    public GameObject uiShop;
    /// <summary>
    /// Maps each popup kind's key to its one tracked object.
    /// </summary>
    private Dictionary<string, GameObject> uiPool = new Dictionary<string, GameObject>();

    void Awake()
    {
        // Calls the base Awake that this method hides, so the base class's Awake logic still runs.
        base.Awake();
    }

    /// <summary>
    /// Giftbox
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="orderInLayer"></param>
    /// <param name="autoOpening"></param>
    /// <param name="onClaim"></param>
    /// <param name="onInit"></param>
    public void CreateGiftBoxAutoDestroy(Transform parent, ModelReward modelReward, int orderInLayer, System.Action onClaim, System.Action onInit = null, bool autoOpening = false, Vector3 position = new Vector3())
    {

        UIEffectHandle giftbox = CreateGiftBox(parent, position);

        // Claiming deletes this gift box.
        System.Action callBack = () =>
        {
            if (onClaim != null) onClaim();
            DeleteUIPopupPool("UI_Effect_Handle", giftbox.gameObject);
        };

        giftbox.callBackClaim = callBack;
        // The claim callback is assigned before OnStartEffect runs.
        giftbox.OnStartEffect(modelReward, orderInLayer, onInit, autoOpening);
    }

    public UIEffectHandle CreateGiftBox(Transform parent, Vector3 position)
    {
        GameObject prefab = GameObject_Instantiate.Instantiate(uiEffectHandle, parent, position, Vector3.one);
        UIEffectHandle uiGift = prefab.GetComponent<UIEffectHandle>();
        uiGift.gameObject.SetActive(true);
        // Every gift box shares this key, so only the first live one is tracked.
        AddUIPopupPool("UI_Effect_Handle", prefab);
        return uiGift;
    }

    public EmailController CreateUIEmailBox(Transform parent)
    {
        GameObject prefab = GameObject_Instantiate.Instantiate(uiEmailBox, parent, Vector3.zero, Vector3.one);
        EmailController uiEmail = prefab.GetComponent<EmailController>();
        prefab.gameObject.SetActive(true);
        AddUIPopupPool("UI_Email", prefab);
        return uiEmail;
    }

    public UIMessageBox CreateUIMsgBox(Transform parent)
    {
        GameObject prefab = GameObject_Instantiate.Instantiate(this.uiMessageBox, parent, Vector3.zero, Vector3.one);
        UIMessageBox uiMessageBox = prefab.GetComponent<UIMessageBox>();
        prefab.gameObject.SetActive(true);
        AddUIPopupPool("UI_Message_Box", prefab);
        return uiMessageBox;
    }

    public UILoginController CreateUILogin(Transform parent, int orderInLayer, System.Action callBack)
    {
        GameObject prefab = GameObject_Instantiate.Instantiate(this.uiLogin, parent, Vector3.zero, Vector3.one);
        UILoginController uiLogin = prefab.GetComponent<UILoginController>();
        uiLogin.Init(orderInLayer, callBack);
        prefab.gameObject.SetActive(true);
        AddUIPopupPool("UI_Login", prefab);
        return uiLogin;
    }

    public UILoadingIndicator CreateLoadIndicator(Transform parent, int orderInLayer, System.Action callBack = null)
    {
        GameObject prefab = GameObject_Instantiate.Instantiate(uiLoadIndicator, parent, Vector3.zero, Vector3.one);
        UILoadingIndicator _uiloadIndicator = prefab.GetComponent<UILoadingIndicator>();
        // On the indicator's 15s timeout, the caller's callback runs, then the indicator is
        // removed and destroyed through the pool.
        _uiloadIndicator.Init(orderInLayer, () => {
            if (callBack != null) callBack();
            HideLoadIndicator(_uiloadIndicator.gameObject);
        });
        prefab.gameObject.SetActive(true);
        AddUIPopupPool("UI_Load_Indicator", prefab);
        return _uiloadIndicator;
    }

    /// <summary>
    /// With no argument, destroys the tracked indicator.
    /// </summary>
    public void HideLoadIndicator(GameObject obj = null)
    {
        DeleteUIPopupPool("UI_Load_Indicator", obj);
    }
    // UI Pool

    void AddUIPopupPool(string name, GameObject ui)
    {
        // A second object under an existing key is not recorded, and the first stays tracked.
        if (!uiPool.ContainsKey(name))
        {
            uiPool.Add(name, ui);
        }
    }

    public void DeleteUIPopupPool(string uiName, GameObject obj = null)
    {
        // With no obj, or obj being the tracked entry, the tracked one is destroyed; otherwise obj is.
        if (uiPool.ContainsKey(uiName) && (obj == null || uiPool[uiName] == obj))
        {
            GameObject eventObj = uiPool[uiName];
            uiPool.Remove(uiName);
            // The tracked object may already be destroyed, in which case only the key is removed.
            if (eventObj != null) Destroy(eventObj);
        }
        else if (obj != null)
        {
            // Reached for untracked objects: with gift boxes A then B, A is tracked, so claiming B
            // destroys B here and A stays in the pool.
            Destroy(obj);
        }
    }
    public void ClearAllUIPopup()
    {
        // Only tracked objects are destroyed; untracked duplicates survive the clear.
        foreach (KeyValuePair<string, GameObject> pair in uiPool)
        {
            if (pair.Value != null) Destroy(pair.Value);
        }
        uiPool.Clear();
    }
}
