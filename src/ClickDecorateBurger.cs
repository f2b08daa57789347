using UnityEngine;

/// <summary>
/// The car spot of the burger restaurant in decorate mode; the decorate tutorial taps it through
/// ClickCarTutorial, which opens the car's shop as a tap on the spot does and moves the tutorial on.
/// </summary>
public class ClickDecorateBurger : MonoBehaviour
{
    public static ClickDecorateBurger instance;

    void Awake()
    {
        instance = this;
    }

    public void ClickCarTutorial()
    {
        GetComponent<ClickDecorateControl>().OnPointerClick(null);
        TutorialDecorate.instance.SetStep(1);
    }
}
