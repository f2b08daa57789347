/*
 * Handles login through the FB SDK and loads the signed-in player's picture and name. If the
 * player is already logged in, LoginFB acts at once: it closes any settings popup, shows the
 * high-score text, writes reward and tutorial keys and logs an event. Otherwise it starts a
 * read-permission login, and LoginCallback does the follow-up work. The picture flows from
 * LoadPlayerPic's Graph request, through the GetProfilePicRoutine download, to LoadOrSavePicture.
 * That last step turns the texture into a sprite and hands it to GameSetting.AvataMe and any
 * AvatarFB instance.
 */
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class FBController : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so it points at whichever FBController was enabled most recently.
    /// </summary>
    public static FBController intance;
    public Button btnLogin;

    public GameObject textHighScore;
    public GameObject bubble5Gem;
    public GameObject gridLeader;
    public Text txtScoreMe;


    List<string> readPermission = new List<string> { "public_profile" };
    List<string> publishPermission = new List<string> { "publish_actions" };
    string getLeaderboardString = "app/scores";
    string getInvitableFriendsString = "me/invitable_friends?limit=150";
    string getUserPicString = "me?fields=picture.height(256)";
    string getNameString = "me";
    string getAllScoresString = "me/scores?fields=application,score";
    string getFriendsInfoString = "me/friends";
    static string namePlayer;

    readonly string FILE_NAME = "userpic.jpg";

    private void OnEnable()
    {
        intance = this;
    }
    /// <summary>
    /// Re-runs OnEnable so that intance points back at this component.
    /// </summary>
    public void CallRefesh()
    {
        OnEnable();
    }
    /// <summary>
    /// Both branches log the same analytics event. Only the not-logged-in branch sets
    /// GameSetting.isLoginFBLoad and relies on LoginCallback for the rest.
    /// </summary>
    public void LoginFB()
    {
        if (FB.IsLoggedIn)
        {
            if (SettingControler.intance)
                SettingControler.intance.ClosedPopup();
            textHighScore.SetActive(true);

            if (!GameSetting.isLoadComplete)
            {
                LoadLeaderbroad();
            }

            // The key is written only when absent, so an existing stored value is left as it is.
            if (!PlayerPrefs.HasKey("isReward5GemFB"))
            {
                DataSyncUtils.SetInt("isReward5GemFB", 1);
            }
            DataSyncUtils.SetInt("TutorialConnectFB", 1);
            GameSetting.LogEvent("Login_facebook", 1f);
            return;
        }
        GameSetting.isLoginFBLoad = true;
        FB.LogInWithReadPermissions(readPermission, LoginCallback);
        GameSetting.LogEvent("Login_facebook", 1f);
    }

    /// <summary>
    /// Acts only when FB.IsLoggedIn is true after the attempt, so a cancelled or failed login
    /// changes no stored keys.
    /// </summary>
    void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            string accessToken = string.Empty;
            string userId = string.Empty;
            string permissions = string.Empty;
            string permissionsRejected = string.Empty;

            // Uses the default needToSave of false, so the picture is shown but not written to
            // disk.
            LoadPlayerPic();

            if (!PlayerPrefs.HasKey("isReward5GemFB"))
            {
                DataSyncUtils.SetInt("isReward5GemFB", 1);
            }

            // This is the flag that LogoutFB deletes.
            DataSyncUtils.SetInt("isLoginFB", 1);
            if (SettingControler.intance != null)
            {
                SettingControler.intance.Label_fb.text = LocalizationText.GetText("904");
            }
        }
    }



    public void LoadLeaderbroad()
    {
    }
    public void LogoutFB()
    {
        FB.LogOut();
        DataSyncUtils.DeleteKey("isLoginFB");
    }
    #region PROFILE







    /// <summary>
    /// Asks the Graph API for "me" with a 256-pixel picture field. On success it walks picture,
    /// then data, then url in the result and starts the download coroutine. Results that carry an
    /// error or were cancelled are dropped without feedback.
    /// </summary>
    public void LoadPlayerPic(bool needToSave = false)
    {
        FB.API(getUserPicString, HttpMethod.GET, result =>
        {
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
            {
                IDictionary dict = result.ResultDictionary["picture"] as IDictionary;
                IDictionary dataDict = dict["data"] as IDictionary;
                string url = dataDict["url"] as string;
                StartCoroutine(GetProfilePicRoutine(url, needToSave));
            }
        });
    }

    IEnumerator GetProfilePicRoutine(string url, bool needToSave = false)
    {
        WWW www = new WWW(url);
        yield return www;
        LoadOrSavePicture(www.texture, needToSave);
    }
    /// <summary>
    /// The sprite covers the whole texture with a centred pivot. When needToSave is true, the JPG
    /// bytes replace any earlier userpic.jpg in persistentDataPath.
    /// </summary>
    void LoadOrSavePicture(Texture2D tex, bool needToSave)
    {
        Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        GameSetting.AvataMe = spr;
        if (AvatarFB.instance)
        {
            AvatarFB.instance.avatar.sprite = spr;
        }
        if (needToSave)
        {
            byte[] bytes = tex.EncodeToJPG();
            File.WriteAllBytes(GetPath(FILE_NAME), bytes);
        }
    }

    string GetPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    /// <summary>
    /// Stores the result in the static namePlayer, which all instances share.
    /// </summary>
    void LoadPlayerName()
    {
        FB.API(getNameString, HttpMethod.GET, result =>
        {
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
            {
                namePlayer = result.ResultDictionary["name"] as string;
            }
        });
    }
    #endregion
}
