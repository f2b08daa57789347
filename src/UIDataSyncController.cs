/*
 * Listens on NotificationCenter for HideUIEvent and RefreshUIEvent while enabled; both handlers
 * only write a log line.
 */
using UnityEngine;

public class UIDataSyncController : MonoBehaviour
{
    public static UIDataSyncController Instance { get; private set; }

    /// <summary>
    /// Observers are added in OnEnable and removed in both OnDisable and OnDestroy, so a re-enabled
    /// object subscribes again.
    /// </summary>
    private void OnEnable()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "HideUIEvent", HideUI);
        NotificationCenter.DefaultCenter.AddObserver(this, "RefreshUIEvent", RefreshUI);
    }

    private void OnDisable()
    {
        // Each lifecycle step writes an error-level log, so these calls stand out in the console.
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
        // The data array sent with the event is not read.
        Debug.LogError("RefreshUI");
    }
}
