using UnityEngine;

/// <summary>
/// Ads manager object; also holds the saved game read from the cloud (cloud_playerGameData,
/// isDataOnCloud) and the debug-info switch the menus check.
/// </summary>
public class AdsController : MonoBehaviour
{
    private static AdsController _instance;

    /// <summary>
    /// The saved game last read from the cloud; null until one is read.
    /// </summary>
    public static PlayerGameData cloud_playerGameData;

    /// <summary>
    /// 1 once a saved game was found in the cloud.
    /// </summary>
    public static int isDataOnCloud;

    /// <summary>
    /// Shows debug information in release builds when set in the Inspector.
    /// </summary>
    public bool GetDebugInfo;

    /// <summary>
    /// The scene's controller, or a new one when the scene has none.
    /// </summary>
    public static AdsController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AdsController").AddComponent<AdsController>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
}
