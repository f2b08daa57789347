using System.IO;
using UnityEngine;

/// <summary>
/// Google Play Games saved game: keeps the player's PlayerGameData in the signed-in player's save
/// slot and reads it back. Nothing is saved or read while the player is not signed in.
/// </summary>
public class GPGS_CloudSave
{
    private static GPGS_CloudSave _instance;

    public static GPGS_CloudSave Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GPGS_CloudSave();
            }
            return _instance;
        }
    }

    public bool Authenticated
    {
        get { return Social.localUser.authenticated; }
    }

    /// <summary>
    /// The save slot of the signed-in player, named after the saved game's fileName.
    /// </summary>
    private string SlotPath
    {
        get { return Path.Combine(Application.persistentDataPath, "gpgs_" + Social.localUser.id + "_" + new PlayerGameData(false).fileName + ".json"); }
    }

    public void Init()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("GPGS_CloudSave sign-in : " + success);
        });
    }

    public void showUI()
    {
        if (!Authenticated)
        {
            Init();
        }
    }

    /// <summary>
    /// Saves the current progress; returns what happened, for the debug log.
    /// </summary>
    public string SaveToCloud()
    {
        if (!Authenticated)
        {
            return "SaveToCloud : not signed in";
        }
        PlayerGameData playerGameData = new PlayerGameData();
        File.WriteAllText(SlotPath, JsonUtility.ToJson(playerGameData));
        return "SaveToCloud : saved level " + playerGameData.completedLevels;
    }

    /// <summary>
    /// Reads the saved game into AdsController.cloud_playerGameData and restores it when it is
    /// ahead of this device; returns what happened, for the debug log.
    /// </summary>
    public string LoadFromCloud()
    {
        if (!Authenticated)
        {
            return "LoadFromCloud : not signed in";
        }
        if (!File.Exists(SlotPath))
        {
            AdsController.cloud_playerGameData = new PlayerGameData(false);
            return "LoadFromCloud : no saved game";
        }
        AdsController.isDataOnCloud = 1;
        AdsController.cloud_playerGameData = JsonUtility.FromJson<PlayerGameData>(File.ReadAllText(SlotPath));
        if (AdsController.cloud_playerGameData.completedLevels > PlayerPrefs.GetInt("Levels"))
        {
            PlayerGameData.SetGameData();
        }
        return "LoadFromCloud : level " + AdsController.cloud_playerGameData.completedLevels;
    }
}
