using UnityEngine;

/// <summary>
/// Customer tutorial. isTutorial is true while it runs; it ends when the object goes away.
/// </summary>
public class TutorialCustomer : MonoBehaviour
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
