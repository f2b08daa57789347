/*
 * Shows the account popup where the player logs in or out with Facebook or Google. While enabled,
 * it listens to APIServerHandler.onLoginEvent, and each non-null login result refreshes the
 * buttons and the profile picture. A first cloud login grants a gift of 1000 coins and 3 ice
 * boosts before the popup closes, while any other login closes it at once. Button listeners are
 * attached in Start, and each button handler first checks for internet and shows the no-internet
 * popup when offline.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupFaceBook : MonoBehaviour
{
    public GameObject imgBlack;
    public GameObject panelObject;
    public Text txtConnect;
    public Button btnLoginFacebook;
    public Button btnFacebookLogOut;
    public Button btnLoginGoogle;
    public Button btnGoogleLogOut;

    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true));
        UpdateUI();
        // Subscribed on each enable and removed in OnDisable and OnDestroy, so a hidden popup
        // receives no login events and handlers do not pile up across openings.
        APIServerHandler.onLoginEvent += GameLoginEvent;
    }

    private void Start()
    {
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

    private void GameLoginEvent(APILoginCloudResult result, bool loginClooud)
    {
        // A null result leaves the popup unchanged.
        if (result == null) return;

        UpdateUI();
        UIMapHandle.Instance.LoadFacebookProfilePicture();

        // Only a value of exactly 1 shows the reward; any other value closes the popup.
        if (result.IsFirstLoginCloud == 1)
        {
            OnShowEffect();
        }
        else
        {
            ClosedPopup();
        }

        UIMapHandle.Instance.UpdateBtnLogin();
    }

    #region Button event
    private void OnSettingButtons()
    {
        btnLoginFacebook.onClick.AddListener(OnClickFacebookBtn);
        btnLoginGoogle.onClick.AddListener(OnClickGoogleBtn);
        btnFacebookLogOut.onClick.AddListener(OnClickFacebookLogOut);
        btnGoogleLogOut.onClick.AddListener(OnClickGoogleLogOut);
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        // Hiding the backdrop and playing the close sound happen at once; deactivation and the
        // LoadData hand-off wait for the scale tween to finish.
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
            // When LoadData.fromUgrade is set, closing goes on to the level screen.
            if (LoadData.fromUgrade)
            {
                LoadData.instance.CallLevelScreen();
            }
        });
        SoundManager.instance.SoundButtonClosed();
    }

    private void OnShowEffect()
    {
        ModelReward modelReward = new ModelReward();
        modelReward.coin = 1000;
        modelReward.boostIce = 3;

        // The delegate closes the popup and resets the login reward callback when the gift box
        // invokes it; the reset is also called right away below.
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, modelReward, 6, delegate
        {
            ClosedPopup();
            SingletonPersistent<APIServerHandler>.Instance.ResetLoginRewardCallBack();
        }, null, false, default(Vector3));

        SingletonPersistent<APIServerHandler>.Instance.ResetLoginRewardCallBack();
    }

    /// <summary>
    /// Grants the gift at most once, guarded by the isReward5GemFB key, which it writes after
    /// showing the gift.
    /// </summary>
    private void CheckShowReward()
    {
        if (!PlayerPrefs.HasKey("isReward5GemFB"))
        {
            OnShowEffect();
            DataSyncUtils.SetInt("isReward5GemFB", 1);
        }
    }

    /// <summary>
    /// A Facebook or Google login shows that provider's logout button and hides both login buttons;
    /// with neither, both login buttons show and both logout buttons hide.
    /// </summary>
    private void UpdateUI()
    {
        if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.FACEBOOK)
        {
            btnFacebookLogOut.gameObject.SetActive(true);
            btnLoginGoogle.gameObject.SetActive(false);
            btnLoginFacebook.gameObject.SetActive(false);
        }
        else if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.GOOGLE)
        {
            btnGoogleLogOut.gameObject.SetActive(true);
            btnLoginGoogle.gameObject.SetActive(false);
            btnLoginFacebook.gameObject.SetActive(false);
        }
        else
        {
            btnFacebookLogOut.gameObject.SetActive(false);
            btnGoogleLogOut.gameObject.SetActive(false);
            btnLoginGoogle.gameObject.SetActive(true);
            btnLoginFacebook.gameObject.SetActive(true);
        }
    }

    private void OnClickGoogleBtn()
    {
        if (!SkeletonIRVExample.HasInternet()) { GameSetting.showNoInternetPopup(); return; }

        SingletonPersistent<APIServerHandler>.Instance.LoginGoogleAccount();
    }

    private void OnClickFacebookBtn()
    {
        if (!SkeletonIRVExample.HasInternet()) { GameSetting.showNoInternetPopup(); return; }

        SingletonPersistent<APIServerHandler>.Instance.LoginByFacebook();
    }

    /// <summary>
    /// Both logout buttons end in the same DoLogOutAction call.
    /// </summary>
    private void OnClickFacebookLogOut()
    {
        if (!SkeletonIRVExample.HasInternet()) { GameSetting.showNoInternetPopup(); return; }

        SingletonPersistent<APIServerHandler>.Instance.DoLogOutAction();
    }

    private void OnClickGoogleLogOut()
    {
        if (!SkeletonIRVExample.HasInternet()) { GameSetting.showNoInternetPopup(); return; }

        SingletonPersistent<APIServerHandler>.Instance.DoLogOutAction();
    }
    #endregion
}
