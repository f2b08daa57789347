using UnityEngine;

/// <summary>
/// Internet checks before online actions (ads, downloads, login): both answer whether the device
/// has a network connection.
/// </summary>
public static class SkeletonIRVExample
{
    public static bool HasInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool isNetVerified()
    {
        return HasInternet();
    }
}
