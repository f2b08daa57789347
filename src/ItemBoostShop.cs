using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster row of the shop: the stock of its booster, and a sale tag while it is the rotating
/// sale item.
/// </summary>
public class ItemBoostShop : MonoBehaviour
{
    public KindBoost kindBoost;
    public Text txtNumber;
    public GameObject saleTag;

    private void OnEnable()
    {
        updateState();
    }

    /// <summary>
    /// Shows the stock of the row's booster.
    /// </summary>
    public void updateState()
    {
        txtNumber.text = GetStock(kindBoost).ToString();
    }

    public void OnSetSale(bool sale)
    {
        saleTag.SetActive(sale);
    }

    public static int GetStock(KindBoost kind)
    {
        switch (kind)
        {
            case KindBoost.Boost1: return GameConstan.GetNumberNotFire();
            case KindBoost.Boost2: return GameConstan.GetNumberDoubleCoin();
            case KindBoost.Boost3: return GameConstan.GetNumberFastCook();
            case KindBoost.BoostTimer:
            case KindBoost.BoostIce: return GameConstan.GetNumberBoostStopTime();
            case KindBoost.BoostServeFast: return GameConstan.GetNumberBoostServeFast();
            case KindBoost.BoostCake: return GameConstan.GetNumberCupcake();
            case KindBoost.BoostHeart: return GameConstan.GetHeart();
            case KindBoost.TicketEndless: return SupportEndless.GetTicketEndless();
            default: return 0;
        }
    }
}
