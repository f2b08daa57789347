/*
 * Singleton for upgrade-scene UI. At the end of the first frame it builds the shop from its prefab
 * under canvasParent, hidden, and keeps its ShopManager so OnShowShop can open it on a tab. It
 * also spawns the loading screen for async scene loads and the no-internet popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIUpgradeHandle : MonoBehaviour
{
	[SerializeField]
	private GameObject canvasParent;

	[SerializeField]
	private GameObject prefabLoading;

	[SerializeField]
	private GameObject prefabIAPScreen;

	[SerializeField]
	public GameObject prefabNoInternet;

	[HideInInspector]
	public ShopManager shopManager;

	public GameObject FxUpgradeItem;

	public SetInforUpgradeControl upgradeControl;

	public UIPopupNotEnough uiPopupNotEnough;

	public string TableUpgrade = string.Empty;

	public static UIUpgradeHandle Instance
	{
		get;
		private set;
	}

	private void Awake()
	{
		// A second instance destroys its own GameObject, and Instance keeps the first one.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
		StartCoroutine(OnInitData());
	}

	public void OnLoadSceneAsync(int sceneID)
	{
		StartCoroutine(IELoadScene(sceneID));
	}

	private IEnumerator IELoadScene(int sceneID)
	{
		// Waiting one frame delays creating the loading screen until the next frame.
		yield return null;
		GameObject loading = UnityEngine.Object.Instantiate(prefabLoading);
		// Setting transform.parent keeps the world position, so local position and scale are set
		// afterwards to place the object inside the canvas.
		loading.transform.parent = canvasParent.transform;
		loading.transform.localPosition = Vector3.zero;
		loading.transform.localScale = Vector3.one;
		LoadingAnimation _loadingAnimation = loading.GetComponentInChildren<LoadingAnimation>();
		_loadingAnimation.LoadNextScene(sceneID);
	}

	private IEnumerator OnInitData()
	{
		// shopManager is null until this frame ends, so OnShowShop called before then would throw.
		yield return new WaitForEndOfFrame();
		OnInitShop();
	}

	private void OnInitShop()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(prefabIAPScreen);
		shopManager = gameObject.GetComponent<ShopManager>();
		gameObject.transform.parent = canvasParent.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		// The shop starts at zero scale and inactive until OnShowShop opens it.
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
		gameObject.SetActive(false);
	}

	public void OnShowShop(GameSupport.IAP_TAB tabIAP, Action callBack = null)
	{
		// The shop is activated first so the layout and data calls run on an active object.
		shopManager.gameObject.SetActive(true);
		shopManager.SetActiveLayout(tabIAP);
		shopManager.ActiveShop();
		shopManager.iapInfo.SetData();
	}

	public void OnShowNoInternet()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(prefabNoInternet);
		gameObject.transform.parent = canvasParent.transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
