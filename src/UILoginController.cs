/*
 * Login popup for Facebook and Google accounts that also offers log-out for the account in use.
 * Each time it is enabled, it animates in, rebuilds its buttons from DataLoginUtils.SyncLoginType
 * and subscribes to APIServerHandler.onLoginEvent. A login click locks the buttons and starts the
 * request. The login event unlocks them, refreshes the map UI and the FreeCoinGem connect button,
 * and then shows a first-login gift box or closes the popup. Closing scales the popup out, runs
 * the callback given to Init and hands the object to UIManager under UI_Login.
 */
using DG.Tweening;
using Facebook.Unity;
using GameSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;

public class UILoginController : MonoBehaviour
{
    /// <summary>
    /// This overlay trigger is disabled together with the buttons while a login request is pending.
    /// </summary>
    [SerializeField]
    private EventTrigger triggerOverlay;

    /// <summary>
    /// Set by Init and run after the close animation finishes, before the popup is handed back.
    /// </summary>
    private System.Action callBackClose;
    public static UILoginController Instance { get; private set; }
    public Image imgBlack;
    public GameObject panelObject;
    public Canvas canvas;
    public Button btnFacebook;
    public Button btnGoogle;
    public Button btnClose;
    public Text txtFacebook;
    public Text txtGoogle;

    public Text txtTitle;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        SoundManager.instance.SoundButtonClick();
        OnInit();
        // Subscribed here and removed in both OnDisable and OnDestroy, so a popup enabled again
        // subscribes again.
        APIServerHandler.onLoginEvent += GameLoginEvent;
    }

    private void Start()
    {
        // The close listener is added in Start, which runs once per object, so enabling the popup
        // again does not stack listeners.
        OnSettingButtons();
    }

    private void OnDisable()
    {
        APIServerHandler.onLoginEvent -= GameLoginEvent;
    }

    private void OnDestroy()
    {
        APIServerHandler.onLoginEvent -= GameLoginEvent;
    }

    public void Init(int orderInLayer, System.Action callBackClose)
    {
        // The gift box is drawn at this sorting order plus 2, above the popup.
        canvas.sortingOrder = orderInLayer;
        this.callBackClose = callBackClose;
    }

    private void GameLoginEvent(APILoginCloudResult result, bool loginCloud)
    {
        // The buttons are unlocked before the null check, so a null result leaves the popup usable
        // for another try.
        EnableBtnClose();
        if (result == null)
        {
            return;
        }
        // OnInit runs again so that the buttons follow the login type now stored.
        OnInit();
        UIMapHandle.Instance.LoadFacebookProfilePicture();
        if (FreeCoinGem.intance)
        {
            FreeCoinGem.intance.UpdateConnectBtnState();
        }
        UIMapHandle.Instance.UpdateBtnLogin();
        SetKey();
        // A first cloud login shows the gift box, which closes the popup when it is dismissed;
        // otherwise the popup closes at once.
        if (result.IsFirstLoginCloud == 1)
        {
            ShowGiftBox();
        }
        else
        {
            OnClickCloseBtn();
        }
    }

    private void OnInit()
    {
        // Listeners are cleared first because OnInit runs on every enable and on every login
        // event.
        btnFacebook.onClick.RemoveAllListeners();
        btnGoogle.onClick.RemoveAllListeners();
        int loginType = DataLoginUtils.SyncLoginType;
        string title;
        // Type 2 shows only the Google button and type 1 only the Facebook button, each wired to
        // log out; any other value shows both buttons wired to log in.
        if (loginType == 2)
        {
            btnGoogle.gameObject.SetActive(true);
            btnFacebook.gameObject.SetActive(false);
            title = txtGoogle.text = LocalizationText.GetText("ui_6");
            txtTitle.text = title;
            btnGoogle.onClick.AddListener(OnClickLogoutGoogle);
        }
        else if (loginType == 1)
        {
            btnGoogle.gameObject.SetActive(false);
            btnFacebook.gameObject.SetActive(true);
            title = txtFacebook.text = LocalizationText.GetText("ui_6");
            txtTitle.text = title;
            btnFacebook.onClick.AddListener(OnClickLogoutFacebook);
        }
        else
        {
            btnFacebook.gameObject.SetActive(true);
            btnGoogle.gameObject.SetActive(true);
            title = txtFacebook.text = LocalizationText.GetText("ui_5");
            txtTitle.text = title;
            title = txtGoogle.text = LocalizationText.GetText("ui_5");
            txtTitle.text = title;
            btnFacebook.onClick.AddListener(OnClickLoginFacebook);
            btnGoogle.onClick.AddListener(OnClickLoginGoogle);
        }
    }

    private void OnSettingButtons()
    {
        btnClose.onClick.AddListener(OnClickCloseBtn);
    }

    private void DisableBtnClose()
    {
        // Disabling the components stops their clicks, so no second login and no close can start
        // while the request runs.
        btnClose.enabled = false;
        triggerOverlay.enabled = false;
        btnFacebook.enabled = false;
        btnGoogle.enabled = false;
    }

    public void EnableBtnClose()
    {
        btnClose.enabled = true;
        triggerOverlay.enabled = true;
        btnFacebook.enabled = true;
        btnGoogle.enabled = true;
    }

    private void OnClickLoginFacebook()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }

        DisableBtnClose();
        // The result arrives later through onLoginEvent and is handled by GameLoginEvent.
        SingletonPersistent<APIServerHandler>.Instance.LoginByFacebook();
    }

    private void OnClickLoginGoogle()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }

        DisableBtnClose();
        SingletonPersistent<APIServerHandler>.Instance.LoginGoogleAccount();
    }

    private void OnClickLogoutFacebook()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        // Logout does not lock the buttons; it signs out of the provider and then takes the shared
        // logout path.
        FB.LogOut();
        DoActionLogout();
    }

    private void OnClickLogoutGoogle()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        SingletonPersistent<SocialManager>.Instance.googleInstance.OnSignOut(null);
        DoActionLogout();
    }

    private void DoActionLogout()
    {
        OnClickCloseBtn();
        SingletonPersistent<APIServerHandler>.Instance.DoLogOutAction();
    }

    public void OnClickCloseBtn()
    {
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            if (callBackClose != null)
            {
                callBackClose();
            }
            // Runs only after the scale-out tween completes, so the callback and the handover wait
            // for the animation.
            SingletonPersistent<UIManager>.Instance.DeleteUIPopupPool("UI_Login", gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    private void ShowGiftBox()
    {
        // The first-login reward is fixed at 1000 coins and 3 boostIce.
        ModelReward model = new ModelReward();
        model.coin = 1000;
        model.boostIce = 3;
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, model, canvas.sortingOrder + 2, () =>
       {
           OnClickCloseBtn();
           SingletonPersistent<APIServerHandler>.Instance.ResetLoginRewardCallBack();
       }, null, false);
        // ResetLoginRewardCallBack is called right away and again when the gift box is dismissed;
        // the coin reward is reported to analytics once, here.
        SingletonPersistent<APIServerHandler>.Instance.ResetLoginRewardCallBack();
        UnityAnalyticsManager.Coin_earning(model.coin);
        MyFirebaseTracking.CoinChange(EVENT_COIN.LOGIN_REWARD, null, null, model.coin);
    }

    private void SetKey()
    {
        // Sets both keys to 1 only when isReward5GemFB is absent from PlayerPrefs, so later logins
        // leave them unchanged.
        if (!PlayerPrefs.HasKey("isReward5GemFB"))
        {
            DataSyncUtils.SetInt("isReward5GemFB", 1);
            DataSyncUtils.SetInt("TutorialConnectFB", 1);
        }
    }
}
