using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the donut restaurant; instance is the popup last opened and nameItem shows the
/// item being bought.
/// </summary>
public class SetInfoProduct2 : MonoBehaviour
{
    public static SetInfoProduct2 instance;

    public Text nameItem;

    void OnEnable()
    {
        instance = this;
    }
}
