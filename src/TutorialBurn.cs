using UnityEngine;

/// <summary>
/// Burnt-food tutorial, created by a cooking timer when food first burns. The pan's trash tap ends
/// it (DragButton saves "TutorialBurn" and destroys it).
/// </summary>
public class TutorialBurn : MonoBehaviour
{
    public static TutorialBurn intance;
    public static bool isTutorial;

    private void Awake()
    {
        intance = this;
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }
}
