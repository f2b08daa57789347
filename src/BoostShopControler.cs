using System;
using UnityEngine;

/// <summary>
/// The boosters tab of the shop: its rows, and the sale tag on the rotating sale item
/// ("ITEM_SALE_BOOST").
/// </summary>
public class BoostShopControler : MonoBehaviour
{
    public ItemBoostShop[] items = new ItemBoostShop[0];

    /// <summary>
    /// Refreshes every row; the stored sale item, if any, keeps its tag.
    /// </summary>
    public void OnInitDataItem()
    {
        KindBoost sale = KindBoost.None;
        if (PlayerPrefs.HasKey("ITEM_SALE_BOOST"))
        {
            Enum.TryParse(PlayerPrefs.GetString("ITEM_SALE_BOOST"), out sale);
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].updateState();
            items[i].OnSetSale(sale != KindBoost.None && items[i].kindBoost == sale);
        }
    }

    public void OnShowSales(KindBoost kindBoost)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].OnSetSale(items[i].kindBoost == kindBoost);
        }
    }
}
