/*
 * Scene-level singleton for gameplay UI: shows a loading screen that loads another scene, builds
 * the shop popup hidden one frame after Start, opens it on a given tab, and shows a no-internet
 * popup. OnShowShop relies on shopManager, which is set only once OnInitShop has run at the end of
 * the first frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePlayHandle : MonoBehaviour
{
    public static UIGamePlayHandle Instance { get; private set; }

    public GameObject canvasParent;
    public GameObject canvasIAPScreen;

    [Header("Prefab")]
    public GameObject prefabLoading;
    public GameObject prefabIAPScreen;
    public GameObject prefabNoInternet;
    public GameObject PopupConfirmIAP;

    [HideInInspector]
    public ShopManager shopManager;

    void Awake()
    {
        // The first instance is kept; any later one destroys its own GameObject.
        if (Instance == null)
            Instance = this;
        else
            Destroy(gameObject);
    }

    void Start()
    {
        StartCoroutine(OnInitData());
    }

    public GameObject Combo;
    public void OnLoadSceneAsync(int sceneID)
    {
        IELoadScene(sceneID);
    }

    void IELoadScene(int sceneID)
    {
        GameObject objLoading = Instantiate(prefabLoading);
        // Parented to canvasParent, then reset to the parent's origin at unit scale.
        objLoading.transform.parent = canvasParent.transform;
        objLoading.transform.localPosition = Vector3.zero;
        objLoading.transform.localScale = Vector3.one;
        LoadingAnimation loadingAni = objLoading.GetComponentInChildren<LoadingAnimation>();
        loadingAni.LoadNextScene(sceneID);
    }

    IEnumerator OnInitData()
    {
        // Waits until the end of the first frame before building the shop.
        yield return new WaitForEndOfFrame();
        OnInitShop();
    }

    void OnInitShop()
    {
        GameObject objIAP = Instantiate(prefabIAPScreen);
        shopManager = objIAP.GetComponent<ShopManager>();
        objIAP.transform.parent = canvasIAPScreen.transform;
        objIAP.transform.localPosition = new Vector3(0f, 0f, 0f);
        // Kept at zero scale and inactive until OnShowShop opens it.
        objIAP.transform.localScale = new Vector3(0f, 0f, 0f);
        objIAP.SetActive(false);
    }

    public void OnShowShop(GameSupport.IAP_TAB tabIAP, System.Action callBack = null)
    {
        shopManager.gameObject.SetActive(true);
        shopManager.SetActiveLayout(tabIAP);
        shopManager.ActiveShop();
        shopManager.iapInfo.SetData();
    }

    public void OnShowNoInternet()
    {
        GameObject objIAP = Instantiate(prefabNoInternet);
        objIAP.transform.parent = canvasParent.transform;
        objIAP.transform.localPosition = new Vector3(0, 0f, 0f);
        objIAP.transform.localScale = new Vector3(1, 1, 1);
    }
}
