using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup of the cookie restaurant; instance is the popup last opened and nameItem shows the
/// item being bought.
/// </summary>
public class SetInforProduct9 : MonoBehaviour
{
    public static SetInforProduct9 instance;

    public Text nameItem;

    void OnEnable()
    {
        instance = this;
    }
}
