using UnityEngine;

/// <summary>
/// Writes of synced progress: a real change (a new value or a removed key) goes to PlayerPrefs,
/// is queued in the change log for the server sync, and both are saved at once.
/// </summary>
public static class DataSyncUtils
{
    public static void SetInt(string key, int value)
    {
        bool hadKey = PlayerPrefs.HasKey(key);
        int oldValue = PlayerPrefs.GetInt(key, 0);
        PlayerPrefs.SetInt(key, value);
        if (!hadKey || oldValue != value)
        {
            QueueChange(key, value - oldValue, value.ToString());
        }
    }

    public static void SetString(string key, string value)
    {
        bool hadKey = PlayerPrefs.HasKey(key);
        string oldValue = PlayerPrefs.GetString(key, string.Empty);
        PlayerPrefs.SetString(key, value);
        if (!hadKey || oldValue != value)
        {
            QueueChange(key, 0, value);
        }
    }

    public static void DeleteKey(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return;
        }
        PlayerPrefs.DeleteKey(key);
        QueueChange(key, 0, string.Empty);
    }

    /// <summary>
    /// The item names the key (desc) and its new value (detail; empty when deleted); value holds
    /// the change of an int.
    /// </summary>
    static void QueueChange(string key, int delta, string newValue)
    {
        try
        {
            ChangeLogItem item = new ChangeLogItem(EVENT_NAME.UNKNOW, delta, key, newValue);
            ChangeLogHelper.AddChangeLogItem(item);
        }
        finally
        {
            // Saved after the queue, so the value and its queued change are on disk together.
            PlayerPrefs.Save();
        }
    }
}
