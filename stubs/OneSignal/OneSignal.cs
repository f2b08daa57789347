// Stands in for OneSignal's push SDK: tags are only logged (stand-in; see README).
using UnityEngine;

/// <summary>Push service; nothing leaves the machine.</summary>
public static class OneSignal
{
    public static void SendTag(string key, string value)
    {
        Debug.Log("OneSignal.SendTag " + key + "=" + value);
    }
}
