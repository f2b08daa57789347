using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the cake restaurant; instance is the popup last opened and nameItem shows the
/// item being bought.
/// </summary>
public class SetInforProduct8 : MonoBehaviour
{
    public static SetInforProduct8 instance;

    public Text nameItem;

    void OnEnable()
    {
        instance = this;
    }
}
