using UnityEngine;

/// <summary>
/// Subway restaurant tutorial. isTutorial is true while it runs; HasTutorial tells whether a tutorial
/// key is still unseen.
/// </summary>
public class TutorialRes7 : MonoBehaviour
{
    public static bool isTutorial;

    private void OnEnable()
    {
        isTutorial = true;
    }

    private void OnDisable()
    {
        isTutorial = false;
    }

    /// <summary>
    /// True while the tutorial saved under that key has not been seen.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        return !PlayerPrefs.HasKey(style);
    }
}
