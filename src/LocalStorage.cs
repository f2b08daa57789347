using UnityEngine;

/// <summary>
/// Reads of values stored for the whole device (not per profile) in PlayerPrefs.
/// </summary>
public static class LocalStorage
{
    /// <summary>
    /// The stored string, or an empty string when the key is missing.
    /// </summary>
    public static string GetGlobalString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }
}
