using UnityEngine;

/// <summary>
/// VIP customer tutorial of endless mode; cooking timers stand still while it runs. FinishEndless
/// ends it.
/// </summary>
public class TutorialVipEndless : MonoBehaviour
{
    public static TutorialVipEndless intance;
    public static bool isTutorial;

    private void Awake()
    {
        intance = this;
    }

    private void OnEnable()
    {
        isTutorial = true;
    }

    private void OnDestroy()
    {
        isTutorial = false;
        if (intance == this)
        {
            intance = null;
        }
    }
}
