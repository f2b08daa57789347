using UnityEngine;

/// <summary>
/// In-level booster tutorial (happy hour on level 10). countCus counts the customers given a fixed
/// order while it runs.
/// </summary>
public class TutorialBoostGamePlay : MonoBehaviour
{
    public static bool isTutorial;
    public static int countCus;

    private void OnEnable()
    {
        isTutorial = true;
        countCus = 0;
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
