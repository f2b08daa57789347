using System;
using System.Threading.Tasks;
using Google;
using UnityEngine;

/// <summary>
/// Google sign-in for the cloud login: stores the account id, name and server auth code in
/// DataLoginUtils for APILoginByGoogle.
/// </summary>
public class GoogleManager : MonoBehaviour
{
    public void Init()
    {
        GoogleSignIn.Configuration = new GoogleSignInConfiguration
        {
            WebClientId = GameConstan.googleWebClientId,
            RequestAuthCode = true,
            RequestIdToken = true
        };
    }

    /// <summary>
    /// Calls back with true once signed in and the account stored, false when sign-in failed.
    /// </summary>
    public void OnSignIn(Action<bool> callBack)
    {
        if (GoogleSignIn.Configuration == null)
        {
            Init();
        }
        GoogleSignIn.DefaultInstance.SignIn().ContinueWith((Task<GoogleSignInUser> task) =>
        {
            bool success = task.Status == TaskStatus.RanToCompletion && task.Result != null;
            if (success)
            {
                DataLoginUtils.GoogleId = task.Result.UserId;
                DataLoginUtils.GoogleAuthCode = task.Result.AuthCode;
                DataLoginUtils.SyncGoogleName = task.Result.DisplayName;
            }
            else
            {
                Debug.LogError("Google sign-in failed : " + (task.Exception != null ? task.Exception.GetBaseException().Message : "cancelled"));
            }
            if (callBack != null)
            {
                callBack(success);
            }
        }, TaskContinuationOptions.ExecuteSynchronously);
    }

    public void OnSignOut(Action callBack)
    {
        GoogleSignIn.DefaultInstance.SignOut();
        if (callBack != null)
        {
            callBack();
        }
    }
}
