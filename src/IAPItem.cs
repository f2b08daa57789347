using UnityEngine;

/// <summary>
/// A pack of the shop: its button buys the pack's product. The static part is the pack table
/// (product id, coins, gems) and the follow-up offer: after a base pack is bought, its x3/x5
/// versions are offered (IAPPackAfter) once the reward effect ends.
/// </summary>
public class IAPItem : MonoBehaviour
{
    /// <summary>
    /// The pack last bought (IAPPackAfter reads it).
    /// </summary>
    public static IAPType typeIapCurrent;

    private static bool isShowIapAfter;

    public IAPType iapType;

    public void ClickBuy()
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            GameSetting.showNoInternetPopup();
            return;
        }
        IAPControler.instance.BuyProductID(GetProductId(iapType));
    }

    /// <summary>
    /// Marks a bought pack; a base pack (one with x3/x5 versions) gets the follow-up offer.
    /// </summary>
    public static void OnBought(IAPType type)
    {
        typeIapCurrent = type;
        isShowIapAfter = HasPackAfter(type);
    }

    /// <summary>
    /// Shows the follow-up offer of the pack just bought, once.
    /// </summary>
    public static void CheckShowIapAfter()
    {
        if (!isShowIapAfter)
        {
            return;
        }
        isShowIapAfter = false;
        GameObject prefab = Resources.Load("Prefab/IAPPackAfter") as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        if (prefab == null || canvas == null)
        {
            return;
        }
        GameObject popup = Instantiate(prefab);
        popup.transform.SetParent(canvas.transform);
        popup.transform.localScale = Vector3.one;
        popup.transform.localPosition = Vector3.zero;
    }

    private static bool HasPackAfter(IAPType type)
    {
        return type == IAPType.IAP_25_GEMS || type == IAPType.IAP_45_GEMS || type == IAPType.IAP_100_GEMS
            || type == IAPType.IAP_GEM_PACK1 || type == IAPType.IAP_GEM_PACK2 || type == IAPType.IAP_GEM_PACK3;
    }

    /// <summary>
    /// The store product of a pack ("" for a pack the store does not sell).
    /// </summary>
    public static string GetProductId(IAPType type)
    {
        switch (type)
        {
            case IAPType.IAP_25_GEMS: return GameConstan.IAP_25_GEMS;
            case IAPType.IAP_45_GEMS: return GameConstan.IAP_45_GEMS;
            case IAPType.IAP_100_GEMS: return GameConstan.IAP_100_GEMS;
            case IAPType.IAP_GEM_PACK1: return GameConstan.IAP_GEM_PACK1;
            case IAPType.IAP_GEM_PACK2: return GameConstan.IAP_GEM_PACK2;
            case IAPType.IAP_GEM_PACK3: return GameConstan.IAP_GEM_PACK3;
            case IAPType.IAP_GEM_PACK1_X3: return GameConstan.IAP_GEM_PACK1_X3;
            case IAPType.IAP_GEM_PACK1_X5: return GameConstan.IAP_GEM_PACK1_X5;
            case IAPType.IAP_GEM_PACK2_X3: return GameConstan.IAP_GEM_PACK2_X3;
            case IAPType.IAP_GEM_PACK2_X5: return GameConstan.IAP_GEM_PACK2_X5;
            case IAPType.IAP_GEM_PACK3_X3: return GameConstan.IAP_GEM_PACK3_X3;
            case IAPType.IAP_GEM_PACK3_X5: return GameConstan.IAP_GEM_PACK3_X5;
            case IAPType.IAP_GEM_COMBO1_X3: return GameConstan.IAP_GEM_COMBO1_X3;
            case IAPType.IAP_GEM_COMBO1_X5: return GameConstan.IAP_GEM_COMBO1_X5;
            case IAPType.IAP_GEM_COMBO2_X3: return GameConstan.IAP_GEM_COMBO2_X3;
            case IAPType.IAP_GEM_COMBO2_X5: return GameConstan.IAP_GEM_COMBO2_X5;
            case IAPType.IAP_GEM_COMBO3_X3: return GameConstan.IAP_GEM_COMBO3_X3;
            case IAPType.IAP_GEM_COMBO3_X5: return GameConstan.IAP_GEM_COMBO3_X5;
            case IAPType.STARTER_PACK: return GameConstan.STARTER_PACK;
            case IAPType.IAP_BUNDLES_1: return GameConstan.IAP_BUNDLES1;
            case IAPType.IAP_BUNDLES_2: return GameConstan.IAP_BUNDLES2;
            case IAPType.IAP_BUNDLES_3: return GameConstan.IAP_BUNDLES3;
            case IAPType.IAP_BUNDLES_4: return GameConstan.IAP_BUNDLES4;
            case IAPType.IAP_VIP1: return GameConstan.IAP_VIP1;
            case IAPType.IAP_VIP2: return GameConstan.IAP_VIP2;
            default: return "";
        }
    }

    /// <summary>
    /// The pack of a store product; false for products that are not coin/gem packs.
    /// </summary>
    public static bool TryGetPack(string productId, out IAPType type)
    {
        for (IAPType t = IAPType.IAP_25_GEMS; t <= IAPType.IAP_GEM_COMBO3_X5; t++)
        {
            if (GetProductId(t) == productId && productId != "" && t != IAPType.STARTER_PACK)
            {
                type = t;
                return true;
            }
        }
        type = IAPType.IAP_25_GEMS;
        return false;
    }

    /// <summary>
    /// Coins and gems of a pack: gem packs 1-3 (and their x3/x5), and coin+gem packs 4-6 (the
    /// "combo" x3/x5), as the shop and IAPPackAfter show them.
    /// </summary>
    public static void GetReward(IAPType type, out int coin, out int gem)
    {
        coin = 0;
        gem = 0;
        switch (type)
        {
            case IAPType.IAP_25_GEMS: gem = GameSetting.iapGem1; break;
            case IAPType.IAP_GEM_PACK1_X3: gem = GameSetting.iapGem1 * 3; break;
            case IAPType.IAP_GEM_PACK1_X5: gem = GameSetting.iapGem1 * 5; break;
            case IAPType.IAP_45_GEMS: gem = GameSetting.iapGem2; break;
            case IAPType.IAP_GEM_PACK2_X3: gem = GameSetting.iapGem2 * 3; break;
            case IAPType.IAP_GEM_PACK2_X5: gem = GameSetting.iapGem2 * 5; break;
            case IAPType.IAP_100_GEMS: gem = GameSetting.iapGem3; break;
            case IAPType.IAP_GEM_PACK3_X3: gem = GameSetting.iapGem3 * 3; break;
            case IAPType.IAP_GEM_PACK3_X5: gem = GameSetting.iapGem3 * 5; break;
            case IAPType.IAP_GEM_PACK1: coin = GameSetting.iapCoinPackGem1; gem = GameSetting.iapGemPackGem1; break;
            case IAPType.IAP_GEM_COMBO1_X3: coin = GameSetting.iapCoinPackGem1 * 3; gem = GameSetting.iapGemPackGem1 * 3; break;
            case IAPType.IAP_GEM_COMBO1_X5: coin = GameSetting.iapCoinPackGem1 * 5; gem = GameSetting.iapGemPackGem1 * 5; break;
            case IAPType.IAP_GEM_PACK2: coin = GameSetting.iapCoinPackGem2; gem = GameSetting.iapGemPackGem2; break;
            case IAPType.IAP_GEM_COMBO2_X3: coin = GameSetting.iapCoinPackGem2 * 3; gem = GameSetting.iapGemPackGem2 * 3; break;
            case IAPType.IAP_GEM_COMBO2_X5: coin = GameSetting.iapCoinPackGem2 * 5; gem = GameSetting.iapGemPackGem2 * 5; break;
            case IAPType.IAP_GEM_PACK3: coin = GameSetting.iapCoinPackGem3; gem = GameSetting.iapGemPackGem3; break;
            case IAPType.IAP_GEM_COMBO3_X3: coin = GameSetting.iapCoinPackGem3 * 3; gem = GameSetting.iapGemPackGem3 * 3; break;
            case IAPType.IAP_GEM_COMBO3_X5: coin = GameSetting.iapCoinPackGem3 * 5; gem = GameSetting.iapGemPackGem3 * 5; break;
        }
    }
}
