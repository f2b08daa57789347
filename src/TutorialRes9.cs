using UnityEngine;

/// <summary>
/// Ice-cream restaurant tutorial. isTutorial is true while it runs; it ends when the object goes away.
/// </summary>
public class TutorialRes9 : MonoBehaviour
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
}
