/*
 * Runs the settings popup: it opens and closes with scale tweens, shows login or logout buttons
 * for the current account type, switches the game language among ten codes, and builds a feedback
 * email. Language changes flow through ChooseLanguage, which stores the index, swaps the flag
 * sprite and then refreshes this popup and several other screens' singletons. Facebook login and
 * logout keep the "isLoginFB" flag and the avatar in step with the SDK state. When the popup
 * closes, it may start a short retry loop that loads and shows an interstitial ad, and OnEnable
 * resets that loop's counter on each opening.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System;
using DG.Tweening.Plugins.Core.PathCore;
using System.Linq;
using DG.Tweening;

/// <summary>
/// Exposes itself through the static intance field, set in Awake, so other screens can reach the
/// open settings panel.
/// </summary>
public class SettingControler : MonoBehaviour
{

    public UIPopupMoreLanguage uiPoupMoreLanguage;

    public Button btnLogin;
    public Button btnFacebookLogOut;
    public Button btnGoogleLogOut;

    public GameObject btnFacebook, commingSoon, btnRestore, btnSuppot;
    public Text Label_fb;


    public Text txtUserId, txtOffSound, txtOnSound, txtOffMusic, txtOnMusic;
    [SerializeField]
    AudioSource audio;
    List<string> readPermission = new List<string>() { "public_profile", "user_friends" };
    List<string> publishPermission = new List<string>() { "publish_actions" };
    public static SettingControler intance;

    [SerializeField]
    Text txtSetting, txtLanguage, txtSound, txtConnect, txtRestore, txtSupport, txtMembership, txtMembershipCollect;

    [SerializeField]
    Image iconFlag;
    [SerializeField]
    Sprite[] spriteFlag;
    public Sprite[] spriteFlagDeselected;

    /// <summary>
    /// Index 0 to 9 of the current language in ChooseLanguage order; OnClickNextButton parks it at
    /// -1 after the last language so the next press wraps to 0.
    /// </summary>
    int idLanguage;
    AutoTranslate autoTranslate;
    AutoTranslate _txtLanguageTranslate;
    AutoTranslate _txtSoundTranslate;
    [SerializeField] AutoTranslate[] componentTranslate;

    public GameObject iconGift;

    public Image imgBlack;
    public GameObject panelObject;
    /// <summary>
    /// Counts interstitial load attempts since the popup was last enabled, capping the retry loop
    /// in LoadAndShowInterstitialScript.
    /// </summary>
    int coutNumberLoadAds;

    private void Awake()
    {
        intance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs once per component, unlike OnEnable, so the button listeners are added only
        // once however often the popup is reopened.
        OnInitBtnEvents();
    }

    private void OnEnable()
    {
        // On first run, with no stored language, English and index 0 are set as defaults before
        // anything reads the language.
        if (!PlayerPrefs.HasKey("DEFAULT_LANGUAGE"))
        {
            LocalizationText.SetLanguage("EN");
            DataSyncUtils.SetInt("IdCountry", 0);
        }
        LocalizationText.GetLanguage();

        autoTranslate = txtSetting.gameObject.GetComponent<AutoTranslate>();
        _txtLanguageTranslate = txtLanguage.gameObject.GetComponent<AutoTranslate>();
        _txtSoundTranslate = txtSound.gameObject.GetComponent<AutoTranslate>();

        // Applies the saved sound volume, defaulting to full volume (1) when nothing is saved.
        audio.volume = PlayerPrefs.GetFloat(GameConstan.valeSound, 1f);

        SoundManager.instance.SoundButtonClick();

        // The root scale is reset because ClosedPopup shrinks this transform to endScale; without
        // this a reopened popup would stay shrunk.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // The panel grows from zero to startScale and then settles at realScale; SetUpdate(true)
        // makes DOTween ignore Time.timeScale, so the animation plays even while the game is
        // paused.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.InOutQuart).SetUpdate(true).OnComplete(() => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });

        // Hides the restore button once any of these three purchase-related keys exists.
        if (PlayerPrefs.HasKey("RestoreHeart") || PlayerPrefs.HasKey("RestoreSP") || PlayerPrefs.HasKey("is_buy_starter_pack"))
        {
            if (btnRestore)
            {
                btnRestore.SetActive(false);
            }

        }

        idLanguage = PlayerPrefsX.GetInt("IdCountry", 0);
        TranslateAll();

        iconFlag.sprite = OnGetFlagSelected(PlayerPrefs.GetString("DEFAULT_LANGUAGE"));

        UnityAnalyticsManager.Settings_clicked_on_map_UI();

        // The gift icon stays visible until the Facebook reward key exists, which LoginCallback
        // records on the first successful login.
        if (!PlayerPrefs.HasKey("isReward5GemFB")) {
            iconGift.SetActive (true);
        } else {
            iconGift.SetActive (false);
        }

        UpdateUI();

        txtUserId.text = "UserId : " + DataLoginUtils.SyncUserId;

        coutNumberLoadAds = 0;
    }

    /// <summary>
    /// Both the stored flag and the live SDK state count as logged in, so the label reads ui_6 if
    /// either is true and ui_5 otherwise.
    /// </summary>
    void OnSetLoginButton()
    {
        if (PlayerPrefs.HasKey("isLoginFB") || FB.IsLoggedIn)
        {
            Label_fb.text = LocalizationText.GetText("ui_6");
        }
        else
        {
            Label_fb.text = LocalizationText.GetText("ui_5");
        }
    }

    public void ClosedPopup()
    {
        // The dim background is hidden right away, while the popup itself only deactivates once
        // the closing tween finishes.
        imgBlack.gameObject.SetActive(false);

        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
            // The interstitial check runs after deactivation, so the ad appears once the popup is
            // gone.
            if(GameSetting.ShowAdIntertitial(LocationAds.ClosedSetting))
            {
                LoadAndShowInterstitialScript();
            }            
        });

        SoundManager.instance.SoundButtonClosed();
    }

    public void LogoutFB()
    {

        // Logging out needs a connection; without one the no-internet popup shows and nothing
        // changes.
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }

        if (PlayerPrefs.HasKey("isLoginFB") || FB.IsLoggedIn)
        {
            // Besides the SDK logout, this clears the stored flag, resets isLoadComplete, relabels
            // the button and puts the empty avatar back, so the UI no longer looks logged in.
            FB.LogOut();
            GameSetting.isLoadComplete = false;
            PlayerPrefs.DeleteKey("isLoginFB");
            Label_fb.text = LocalizationText.GetText("ui_5");
            AvatarFB.instance.avatar.sprite = AvatarFB.instance.avaNone;
        }
        else
        {

        }
    }


    /// <summary>
    /// Handles the Facebook login result. The Graph API calls are asynchronous, so their callbacks
    /// fill userID and the profile prefs later, after this method has already returned.
    /// </summary>
    void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            string id = string.Empty;
            string gender = string.Empty;
            string email = string.Empty;
            DataSyncUtils.SetInt("isLoginFB", 1);
            Label_fb.text = LocalizationText.GetText("ui_6");

            // First successful login branch: the profile request also asks for the name. The
            // reward marker is written right away without waiting for that request, so the branch
            // runs only once.
            if (!PlayerPrefs.HasKey("isReward5GemFB"))
            {
                FB.API("me?fields=gender,id,name", HttpMethod.GET, (IGraphResult apiResult) =>
                {

                    if (string.IsNullOrEmpty(apiResult.Error))
                    {
                        id = apiResult.ResultDictionary["id"].ToString();
                        gender = apiResult.ResultDictionary["gender"].ToString();
                        GameSetting.userID = id;
                        PlayerPrefs.SetString("username", apiResult.ResultDictionary["name"].ToString());
                        PlayerPrefs.SetString("email", email);
                        PlayerPrefs.SetString("gender", gender);
                    }
                });
                if (TopBarMap.instance) { TopBarMap.instance.updateCoinGem(); }
                DataSyncUtils.SetInt("isReward5GemFB", 1);
            }
            else
            {
                // Later logins fetch only gender and id, to refresh GameSetting.userID.
                FB.API("me?fields=gender,id", HttpMethod.GET, (IGraphResult apiResult) =>
                {

                    if (string.IsNullOrEmpty(apiResult.Error))
                    {
                        id = apiResult.ResultDictionary["id"].ToString();
                        gender = apiResult.ResultDictionary["gender"].ToString();
                        GameSetting.userID = id;
                    }
                });
            }


        }
        else
        {
            print("login fail");
        }
    }

    public void GetPublishPermission()
    {
        FB.LogInWithPublishPermissions(publishPermission, loginResult =>
        {
            // The post goes out only if the current access token really holds publish_actions and
            // the login had no error and was not cancelled.
            if (AccessToken.CurrentAccessToken.Permissions.Contains(publishPermission[0]))
            {
                if (string.IsNullOrEmpty(loginResult.Error) && !loginResult.Cancelled)
                {
                    PostOnlyIfPermitted();
                }
            }
            else
            {

            }
        });
    }

    void PostOnlyIfPermitted()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // Posts a fixed score value of "7" to the player's Graph scores endpoint.
        dic.Add("score", "7");
        FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult r) {
            if (!r.Cancelled && r.Error == null)
            {

            }
        }, dic);
    }

    //Languge
    public void OnClickLanguageButton()
    {
        // Re-applies the current index, which refreshes every dependent screen without changing
        // the language.
        ChooseLanguage(idLanguage);
        TranslateAll();
    }

    public void OnClickNextButton()
    {
        // Example: at 9 (RU) the index becomes 10, is clamped back to 9, RU is applied, and then
        // the index is parked at -1, so the next press gives 0 (EN).
        idLanguage++;
        if (idLanguage == 10)
        {
            idLanguage = 9;
        }
        ChooseLanguage(idLanguage);
        TranslateAll();

        if (idLanguage >= 9)
        {
            idLanguage = -1;
        }

        SoundManager.instance.SoundButtonClick();
    }

    public void OnClickPreviousButton()
    {
        // Example: at 0, or at -1 after Next wrapped, the index is raised to 10 and then
        // decremented to 9, so Previous wraps from EN to RU.
        if (idLanguage <= 0)
        {
            idLanguage = 10;
        }
        idLanguage--;
        ChooseLanguage(idLanguage);

        TranslateAll();
        // Brings any negative index left after ChooseLanguage reloads it back to 9.
        if (idLanguage < 0)
        {
            idLanguage = 9;
        }

        SoundManager.instance.SoundButtonClick();
    }

    public void OnSettingFlagButton(int id)
    {
        ChooseLanguage(id);
        TranslateAll();

        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// The case order here (EN, DE, CN, ES, FR, IT, JA, KO, PT, RU) must match OnGetFlagSelected,
    /// OnGetFlagDeSelected and OnGetLanguageID. Any other Id changes no language, but the Id is
    /// still stored.
    /// </summary>
    public void ChooseLanguage(int Id)
    {
        switch (Id)
        {
            case 0:
                LocalizationText.SetLanguage("EN");
                break;
            case 1:
                LocalizationText.SetLanguage("DE");
                break;
            case 2:
                LocalizationText.SetLanguage("CN");
                break;
            case 3:
                LocalizationText.SetLanguage("ES");
                break;
            case 4:
                LocalizationText.SetLanguage("FR");
                break;
            case 5:
                LocalizationText.SetLanguage("IT");
                break;
            case 6:
                LocalizationText.SetLanguage("JA");
                break;
            case 7:
                LocalizationText.SetLanguage("KO");
                break;
            case 8:
                LocalizationText.SetLanguage("PT");
                break;
            case 9:
                LocalizationText.SetLanguage("RU");
                break;
        }
        DataSyncUtils.SetInt("IdCountry", Id);
        // idLanguage is re-read from PlayerPrefs right after the Id is stored, so the field
        // follows whatever value the prefs hold.
        idLanguage = PlayerPrefs.GetInt("IdCountry");
        // The flag is chosen from the DEFAULT_LANGUAGE pref, the same key OnEnable reads, rather
        // than from Id.
        iconFlag.sprite = OnGetFlagSelected(PlayerPrefs.GetString("DEFAULT_LANGUAGE"));

        uiPoupMoreLanguage.OnRefreshFlagPopup();

        // Refesh trong Setting
        ResourceMapHandle.Instance.OnSetButton();
        // These singletons are used without null checks, so each must exist whenever a language is
        // chosen.
        AchievementControl.intance.TranslateAllName();
        DailyTaskControl.intance.TranslateAllName();
        TopBarMap.instance.OnUpdateInfiniteHeart();
        OnRefreshButton();
    }

    public void OnClosePoupMoreLanguage()
    {
        SoundManager.instance.SoundButtonClosed();
        // Shrinks the language popup to zero over 0.3 seconds with an ease-in-back and deactivates
        // it only when the tween ends.
        LeanTween.scale(uiPoupMoreLanguage.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => uiPoupMoreLanguage.gameObject.SetActive(false));
    }

    /// <summary>
    /// Maps a language code to its flag through the same 0 to 9 order; spriteFlag needs at least
    /// ten entries, and an unknown code returns null.
    /// </summary>
    public Sprite OnGetFlagSelected(string language)
    {
        switch (language)
        {
            case "EN":
                return spriteFlag[0];
            case "DE":
                return spriteFlag[1];
            case "CN":
                return spriteFlag[2];
            case "ES":
                return spriteFlag[3];
            case "FR":
                return spriteFlag[4];
            case "IT":
                return spriteFlag[5];
            case "JA":
                return spriteFlag[6];
            case "KO":
                return spriteFlag[7];
            case "PT":
                return spriteFlag[8];
            case "RU":
                return spriteFlag[9];
        }
        return null;
    }

    /// <summary>
    /// Same mapping as OnGetFlagSelected, but into spriteFlagDeselected, which also needs ten
    /// entries.
    /// </summary>
    public Sprite OnGetFlagDeSelected(string language)
    {
        switch (language)
        {
            case "EN":
                return spriteFlagDeselected[0];
            case "DE":
                return spriteFlagDeselected[1];
            case "CN":
                return spriteFlagDeselected[2];
            case "ES":
                return spriteFlagDeselected[3];
            case "FR":
                return spriteFlagDeselected[4];
            case "IT":
                return spriteFlagDeselected[5];
            case "JA":
                return spriteFlagDeselected[6];
            case "KO":
                return spriteFlagDeselected[7];
            case "PT":
                return spriteFlagDeselected[8];
            case "RU":
                return spriteFlagDeselected[9];
        }
        return null;
    }

    /// <summary>
    /// Reapplies the localized strings through Translate; the off labels share key 836 and the on
    /// labels share key 835.
    /// </summary>
    private void TranslateAll()
    {
        Translate.SetTextItem(txtSetting, "556");
        Translate.SetTextItem(txtRestore, "561");
        Translate.SetTextItem(txtSupport, "560");
        Translate.SetTextItem(txtOffMusic, "836");
        Translate.SetTextItem(txtOffSound, "836");
        Translate.SetTextItem(txtOnMusic, "835");
        Translate.SetTextItem(txtOnSound, "835");
        Translate.SetTextItem(txtMembership, "ui_235");
        Translate.SetTextItem(txtMembershipCollect, "1007");
    }

    public void showComingSoon()
    {
        SoundManager.instance.SoundButtonClick();
        if (commingSoon)
        {
            commingSoon.SetActive(true);
        }
    }

    public void hideComingSoon()
    {
        SoundManager.instance.SoundButtonClosed();
        if (commingSoon)
        {
            // Shrinks the coming-soon panel to zero before deactivating it.
            LeanTween.scale(commingSoon, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => commingSoon.SetActive(false));
        }
    }
    public void SendEmail()
	{
	    // Called before the body is built, which reads the TypeCustomer preference.
	    IAPControler.instance.GetTypeCustomer();
	    string em = "support@gamestudio.example";
	    string subject = MyEscapeURL("Feedback " + Application.productName);
	    string typeGame;
        string device = SystemInfo.deviceUniqueIdentifier;
	    // With an empty device identifier, a stored KeyPromocode is reused; otherwise one is made
	    // from "AD" and three random numbers from 1 to 999999 joined by hyphens, such as
	    // "AD12-345-6789", and saved so it stays the same.
	    if (device == string.Empty)
            {
                if (PlayerPrefs.HasKey("KeyPromocode"))
                {
                    device = PlayerPrefs.GetString("KeyPromocode");
                }
                else
                {
                    string str = string.Empty;
                    str = "AD";
                    int num1 = UnityEngine.Random.Range(1, 1000000);
                    int num2 = UnityEngine.Random.Range(1, 1000000);
                    int num3 = UnityEngine.Random.Range(1, 1000000);
                    device = str + num1.ToString() + "-" + num2.ToString() + "-" + num3.ToString();
                    PlayerPrefs.SetString("KeyPromocode", device);
                }
            }
	    typeGame = "Android";
	    // The body appends device type, name, model, OS, customer type, app version, the highest
	    // level from "Levels", the device id and the user id, so a report can be matched to a
	    // player.
	    string body = MyEscapeURL("\n \n \n \n \n \n \n \n \n \n \n please tell us what we can improve in the game? \n \n ".Replace("\n", "\n") + "Sent from "+ typeGame + " : " + SystemInfo.deviceType + "-" + SystemInfo.deviceName + "-" + SystemInfo.deviceModel + "-" + SystemInfo.operatingSystem + " " + PlayerPrefs.GetString("TypeCustomer") + "- Version : " + Application.version + "(111000)" + "   Highest level:" + PlayerPrefs.GetInt("Levels") + " idDevice=" + DataLoginUtils.GetDeviceID() + " UserId=" + DataLoginUtils.SyncUserId);
	    ;
	    // Subject and body are escaped separately, because the raw values would break the mailto
	    // query string.
	    Application.OpenURL("mailto:" + em + "?subject=" + subject + "&body=" + body);
	}

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void RestoreButton()
    {
    }


    /// <summary>
    /// Makes the AutoTranslate components redraw in the new language; every componentTranslate
    /// entry must be assigned.
    /// </summary>
    private void OnRefreshButton()
    {
        _txtLanguageTranslate.SetText();
        _txtSoundTranslate.SetText();
        autoTranslate.SetText();
        for (int i = 0; i < componentTranslate.Length; i++)
        {
            componentTranslate[i].SetText();
        }
    }

    /// <summary>
    /// Gives the index for a language code, the inverse of the ChooseLanguage switch, and -1 for an
    /// unrecognised code.
    /// </summary>
    public static int OnGetLanguageID(string _language)
    {
        switch (_language)
        {
            case "EN":
                return 0;
            case "DE":
                return 1;
            case "CN":
                return 2;
            case "ES":
                return 3;
            case "FR":
                return 4;
            case "IT":
                return 5;
            case "JA":
                return 6;
            case "KO":
                return 7;
            case "PT":
                return 8;
            case "RU":
                return 9;
        }
        return -1;
    }

    private void OnInitBtnEvents()
    {
        btnLogin.onClick.AddListener(OnClickLoginBtn);
        btnFacebookLogOut.onClick.AddListener(OnClickLogOutBtn);
        // Facebook and Google logout share one handler, because the server logout does not depend
        // on the provider.
        btnGoogleLogOut.onClick.AddListener(OnClickLogOutBtn);
    }

    private void OnClickLoginBtn()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        // The login UI is created under this popup, and its completion callback runs UpdateUI so
        // the buttons reflect the new login type.
        SingletonPersistent<UIManager>.Instance.CreateUILogin(this.transform, 6, () =>
        {
            UpdateUI();
        });
    }

    private void OnClickLogOutBtn()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }

        var newMsgBox = SingletonPersistent<UIManager>.Instance.CreateUIMsgBox(this.transform);
        UIMessageBox.MsgBoxData msgBoxData = new UIMessageBox.MsgBoxData();
        msgBoxData.msg = "Are you sure you want to logout ?";
        msgBoxData.txtYes = LocalizationText.GetText("960");
        msgBoxData.txtNo = LocalizationText.GetText("961");
        msgBoxData.chooseYes = () =>
        {

            // The connection is checked again on Yes, since it may have dropped while the box was
            // open; No just closes the box.
            if (!SkeletonIRVExample.HasInternet())
            {
                GameSetting.showNoInternetPopup();
                return;
            }
            SingletonPersistent<APIServerHandler>.Instance.DoLogOutAction();
        };
        msgBoxData.chooseNo = () =>
        {
        };
        newMsgBox.Init(msgBoxData, true, 6);
    }

    /// <summary>
    /// Exactly one of the three account buttons is shown: a logout button for a Facebook or Google
    /// login, or the login button otherwise.
    /// </summary>
    private void UpdateUI()
    {
        if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.FACEBOOK)
        {
            btnFacebookLogOut.gameObject.SetActive(true);
            btnGoogleLogOut.gameObject.SetActive(false);
            btnLogin.gameObject.SetActive(false);
        }
        else if (DataLoginUtils.GetLoginTypeEnum() == LOGIN_TYPE.GOOGLE)
        {
            btnFacebookLogOut.gameObject.SetActive(false);
            btnGoogleLogOut.gameObject.SetActive(true);
            btnLogin.gameObject.SetActive(false);
        }
        else
        {
            btnFacebookLogOut.gameObject.SetActive(false);
            btnGoogleLogOut.gameObject.SetActive(false);
            btnLogin.gameObject.SetActive(true);
        }
    }
    #region interstital script
    /// <summary>
    /// Each call adds one to the counter first; while no ad is ready, the load is retried every 0.2
    /// seconds until the counter reaches 10, so there are at most ten attempts, about 1.8 seconds
    /// apart in total.
    /// </summary>
    void LoadAndShowInterstitialScript()
    {
        coutNumberLoadAds ++;
        // Debug builds never show ads, and losing the connection ends the retry chain, because no
        // further Invoke is scheduled.
        if(!Debug.isDebugBuild)
        {
            if(SkeletonIRVExample.HasInternet())
            {
                if(ShowInterstitialScript.instance.hasInterstitialReady())
                {
                    ShowInterstitialScript.instance.showInterstitial();
                }
                else
                {
                    if(coutNumberLoadAds<10)
                    {
                        ShowInterstitialScript.instance.loadInterstitial();
                        Invoke("LoadAndShowInterstitialScript",0.2f);
                    }                 
                }
            }
        }
    }
    #endregion
}
