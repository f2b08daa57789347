using UnityEngine;

/// <summary>
/// VIP customer tutorial of endless mode, shown by GameManage when the first VIP customer comes;
/// cooking clocks stand still while it shows. Closing it (or FinishEndless) ends it.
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

    private void OnDisable()
    {
        isTutorial = false;
    }

    public void ClickClose()
    {
        DataSyncUtils.SetInt("TutorialVipEndless", 1);
        Destroy(gameObject);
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
