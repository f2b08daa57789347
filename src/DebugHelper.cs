using UnityEngine;

/// <summary>
/// Error logging wrapper over Debug.
/// </summary>
public static class DebugHelper
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogErrorFormat(format, args);
    }
}
