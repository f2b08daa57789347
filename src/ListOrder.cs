using UnityEngine;

/// <summary>
/// A customer place at the counter. checkCus is true while a customer (or the tip coin they left)
/// holds it; menuOrder shows the customer's order and coin is the tip left when they are served.
/// </summary>
public class ListOrder : MonoBehaviour
{
    public bool checkCus;
    public MenuOrder menuOrder;
    public CoinsEffect coin;
}
