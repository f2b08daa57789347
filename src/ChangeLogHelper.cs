/*
 * Keeps a static queue of ChangeLogItem entries, saves it as JSON with PlayerPrefs under
 * CHANGE_LOG_STORAGE and asks APIServerHandler to sync after each addition. AddChangeLog and
 * AddBoosterChangeLog drop a zero delta. AddChangeLogItem loads the stored queue when the
 * in-memory one is empty, appends the item, saves and starts the sync. ClearSent removes the sent
 * prefix and ClearAll empties the queue; both save afterwards so the stored copy matches memory.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChangeLogHelper
{
    private const string DEFAULT_LOCATION_KEY = "LOCATION";
    public const String LOCAL_DATA = "LOCAL_DATA";
    public const String SERVER_DATA = "SERVER_DATA";
    public const String CLOUD_SYNC_DATA = "CLOUD_SYNC_DATA";

    private static string CHANGE_LOG_STORAGE = "CHANGE_LOG_STORAGE";
    private static List<ChangeLogItem> listChangeLogItem = new List<ChangeLogItem>();

    public static void AddBoosterChangeLog(EVENT_NAME eventName, int delta, string desc, BUY_LOCATION buyLocation = BUY_LOCATION.UNKNOWN)
    {
        if (delta == 0)
        {
            return;
        }
        string log_message = string.Empty;
        // The buy location goes into detail as a one-key JSON object, for example
        // {"LOCATION":"UNKNOWN"}; if serialization fails, detail falls back to an empty object.
        Dictionary<string, object> extenData = new Dictionary<string, object>() { { DEFAULT_LOCATION_KEY, buyLocation.ToString() } };
        string param = "{}";
        try
        {
            param = JsonConvert.SerializeObject(extenData);
        }
        catch (Exception e)
        {
            param = "{}";
            Debug.LogError("AddBoosterChangeLog : " + e);
        }
        log_message = string.Format("{0} : {1}", eventName.ToString(), desc);
        ChangeLogItem item = new ChangeLogItem(eventName, delta, log_message, param);
        AddChangeLogItem(item);
    }

    public static void AddChangeLog(EVENT_NAME eventName, int delta, string desc = "", string detail = "")
    {
        if (delta == 0)
        {
            return;
        }
        string log_message = string.Empty;
        // Without a description the message stays empty rather than carrying only the event name.
        if (!string.IsNullOrEmpty(desc))
        {
            log_message = string.Format("{0} : {1}", eventName.ToString(), desc);
        }
        ChangeLogItem item = new ChangeLogItem(eventName, delta, log_message, detail);
        AddChangeLogItem(item);
    }

    /// <summary>
    /// Records the whisk and coin gaps between the two data sets as signed deltas.
    /// </summary>
    public static void AddChangeLogSyncDataSet(BasicData localData, BasicData serverData, string dataChoose, bool isServer = true)
    {
        int whisk1 = Mathf.Max(localData.Whisks, serverData.Whisks) - Mathf.Min(localData.Whisks, serverData.Whisks);
        int whisk2 = Mathf.Min(localData.Whisks, serverData.Whisks) - Mathf.Max(localData.Whisks, serverData.Whisks);
        int whisk = 0;
        // With isServer the delta is server minus local, otherwise local minus server. Local 10
        // and server 25 give 15 with isServer and -15 without; equal values give 0.
        if (isServer)
        {
            whisk = serverData.Whisks > localData.Whisks ? whisk1 : whisk2;
        }
        else
        {
            whisk = localData.Whisks > serverData.Whisks ? whisk1 : whisk2;
        }
        // A zero whisk delta is dropped by AddChangeLog but still reported to WhiskChange.
        AddChangeLog(EVENT_NAME.SYNC_DATA_SET, whisk, dataChoose);
        MyFirebaseTracking.WhiskChange(EVENT_NAME.SYNC_DATA_SET, dataChoose, null, whisk);
        int coin1 = Mathf.Max(localData.Coins, serverData.Coins) - Mathf.Min(localData.Coins, serverData.Coins);
        int coin2 = Mathf.Min(localData.Coins, serverData.Coins) - Mathf.Max(localData.Coins, serverData.Coins);
        int coin = 0;
        if (isServer)
        {
            coin = serverData.Coins > localData.Coins ? coin1 : coin2;
        }
        else
        {
            coin = localData.Coins > serverData.Coins ? coin1 : coin2;
        }
        // Coins go only to tracking; no change-log item is queued for them.
        MyFirebaseTracking.CoinChange(EVENT_COIN.SYNC_DATA_SET, dataChoose, null, coin);
    }

    public static void AddChangeLogItem(ChangeLogItem changeLogItem)
    {
        // Until the stored list is loaded the queue is empty: the stored items are kept under the new one.
        if (listChangeLogItem.Count == 0)
        {
            LoadChangeLogItem();
        }
        // The item is saved before the sync call, so it is already stored when the sync starts.
        listChangeLogItem.Add(changeLogItem);
        SaveChangeLogItem();
        SingletonPersistent<APIServerHandler>.Instance.DoSyncChangeLogItem();
    }

    public static void SaveChangeLogItem()
    {
        if (listChangeLogItem == null)
        {
            return;
        }
        string json = JsonConvert.SerializeObject(listChangeLogItem);
        PlayerPrefs.SetString(CHANGE_LOG_STORAGE, json);
    }

    public static string GetChangeLogItemJson()
    {
        if (listChangeLogItem == null)
        {
            return string.Empty;
        }
        string json = string.Empty;
        try
        {
            json = JsonConvert.SerializeObject(listChangeLogItem);
        }
        catch (Exception e)
        {
            // On a serialization error the entry is logged and an empty string is returned.
            Debug.LogError("GetChangeLogItemJson : " + e);
        }
        return json;
    }

    public static void ClearAll()
    {
        listChangeLogItem.Clear();
        SaveChangeLogItem();
    }

    /// <summary>
    /// Removes the first count items, those sent; the items queued since stay for the next push.
    /// </summary>
    public static void ClearSent(int count)
    {
        // Min caps the count at the queue length, so a count larger than the queue empties it
        // without throwing; a negative count throws.
        listChangeLogItem.RemoveRange(0, Mathf.Min(count, listChangeLogItem.Count));
        SaveChangeLogItem();
    }

    public static bool IsNeedSyc()
    {
        // Counts only the in-memory queue, which is filled from storage only by AddChangeLogItem,
        // so stored items not loaded yet are not counted.
        return listChangeLogItem.Count > 0;
    }

    public static void LoadChangeLogItem()
    {
        try
        {
            string json = LocalStorage.GetGlobalString(CHANGE_LOG_STORAGE);
            if (!string.IsNullOrEmpty(json))
            {
                // Assigns a new list rather than merging, which is why AddChangeLogItem loads only
                // while the queue is empty; an empty or missing stored string leaves the list as
                // it is.
                listChangeLogItem = JsonHelper.FromListJson<ChangeLogItem>(json);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("LoadChangeLogItem Ex : " + e);
        }
    }
}
