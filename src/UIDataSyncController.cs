using UnityEngine;

public class UIDataSyncController : MonoBehaviour
{
    public static UIDataSyncController Instance { get; private set; }

    /// <summary>
    /// Observers are added in Start but removed in both OnDisable and OnDestroy, so a re-enabled
    /// object stays unsubscribed.
    /// </summary>
    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "HideUIEvent", HideUI);
        NotificationCenter.DefaultCenter.AddObserver(this, "RefreshUIEvent", RefreshUI);
    }

    private void OnDisable()
    {
        Debug.LogError("OnDisable");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "HideUIEvent");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "RefreshUIEvent");
    }

    private void OnDestroy()
    {
        Debug.LogError("OnDestroy");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "HideUIEvent");
        NotificationCenter.DefaultCenter.RemoveObserver(this, "RefreshUIEvent");
    }

    private void HideUI()
    {
        Debug.LogError("HideUI");
    }

    private void RefreshUI(object[] data)
    {
        Debug.LogError("RefreshUI");
    }
}
