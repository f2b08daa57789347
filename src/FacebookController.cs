using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook sign-in for the cloud login: stores the user id, access token and name in
/// DataLoginUtils for APILoginByFacebook, and loads the profile picture.
/// </summary>
public class FacebookController : MonoBehaviour
{
    private readonly List<string> readPermission = new List<string> { "public_profile" };

    public void Init()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(() =>
            {
                if (MenuController.intance != null)
                {
                    // The menu's init step activates the app and fetches the deferred deep link.
                    MenuController.intance.SendMessage("OnInitComplete");
                }
                else if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
            });
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Logs in; when logged in, stores the account (and the name from the Graph API) before
    /// calling back. The callback gets the login result in every case.
    /// </summary>
    public void OnSignIn(Action<ILoginResult> callBack)
    {
        FB.LogInWithReadPermissions(readPermission, (ILoginResult result) =>
        {
            if (!FB.IsLoggedIn)
            {
                if (callBack != null) callBack(result);
                return;
            }
            DataLoginUtils.FacebookId = AccessToken.CurrentAccessToken.UserId;
            DataLoginUtils.FacebookAccessToken = AccessToken.CurrentAccessToken.TokenString;
            FB.API("me?fields=id,name", HttpMethod.GET, (IGraphResult graphResult) =>
            {
                object name;
                if (string.IsNullOrEmpty(graphResult.Error) && graphResult.ResultDictionary != null && graphResult.ResultDictionary.TryGetValue("name", out name))
                {
                    DataLoginUtils.SyncFacebookName = name as string;
                    DataLoginUtils.SyncFullName = name as string;
                }
                if (callBack != null) callBack(result);
            });
        });
    }

    /// <summary>
    /// Calls back with the picture as a sprite, or null when not logged in or it cannot be loaded.
    /// With needToSave the picture is also kept in persistentDataPath.
    /// </summary>
    public void LoadFacebookProfilePicture(bool needToSave, Action<Sprite> callBack)
    {
        if (!FB.IsLoggedIn)
        {
            callBack(null);
            return;
        }
        FB.API("me?fields=picture.height(256)", HttpMethod.GET, (IGraphResult result) =>
        {
            string url = null;
            try
            {
                IDictionary picture = result.ResultDictionary["picture"] as IDictionary;
                url = (picture["data"] as IDictionary)["url"] as string;
            }
            catch (Exception)
            {
            }
            if (!string.IsNullOrEmpty(result.Error) || string.IsNullOrEmpty(url))
            {
                callBack(null);
                return;
            }
            StartCoroutine(IELoadPicture(url, needToSave, callBack));
        });
    }

    private IEnumerator IELoadPicture(string url, bool needToSave, Action<Sprite> callBack)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            callBack(null);
            yield break;
        }
        Texture2D texture = www.texture;
        if (needToSave)
        {
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(Application.persistentDataPath, "userpic.jpg"), www.bytes);
        }
        callBack(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
    }
}
