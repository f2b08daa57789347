using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the number of cupcakes owned; callers that give cupcakes ask it to refresh.
/// </summary>
public class CupcakeManage : MonoBehaviour
{
    public static CupcakeManage intance;

    public Text txtNumber;

    private void Awake()
    {
        intance = this;
    }

    private void OnEnable()
    {
        UpdateCupcake();
    }

    private void OnDestroy()
    {
        if (intance == this)
        {
            intance = null;
        }
    }

    public void UpdateCupcake()
    {
        if (txtNumber != null)
        {
            txtNumber.text = GameConstan.GetNumberCupcake().ToString();
        }
    }
}
