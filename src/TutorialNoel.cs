using UnityEngine;

/// <summary>
/// Event tutorial; cooking timers stand still while isTutorial is true. It ends when the object goes
/// away.
/// </summary>
public class TutorialNoel : MonoBehaviour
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
