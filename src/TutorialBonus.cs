using UnityEngine;

/// <summary>
/// The bonus tutorial overlay; while it shows, the wheel and what's-new popups stay hidden.
/// </summary>
public class TutorialBonus : MonoBehaviour
{
    public static TutorialBonus intance;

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
