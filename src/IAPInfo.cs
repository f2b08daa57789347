using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The price panel of the shop's packs: each label shows the store price of its product slot
/// (GameSetting.localPriceArray, filled by IAPControler).
/// </summary>
public class IAPInfo : MonoBehaviour
{
    public Text[] txtPrices = new Text[0];
    public int[] priceIndexes = new int[0];

    public void SetData()
    {
        if (IAPControler.isInitDone && IAPControler.instance)
        {
            IAPControler.instance.OnInitializedAgain();
        }
        for (int i = 0; i < txtPrices.Length && i < priceIndexes.Length; i++)
        {
            int index = priceIndexes[i];
            if (index >= 0 && index < GameSetting.localPriceArray.Count)
            {
                txtPrices[i].text = GameSetting.localPriceArray[index];
            }
        }
    }
}
