/// <summary>
/// One tile of the sushi restaurant's upgrade screen, for the item in _type and idProduct. It shows
/// the item's saved level, the next level's coin and gem price from the upgrade table, and whether
/// it is locked, affordable or recommended; a click opens the SetInfoProduct4 popup.
/// </summary>
public class DragProductUpgrade4 : DragProductUpgradeTile
{
    SetInfoProduct4 infoProduct;
    public Product_Type4 _type;

    public DragProductUpgrade4()
    {
        tableUpgrade = "UpgradeSushi";
    }

    /// <summary>
    /// The level that SetInfoProduct4.Upgrade raises for each item, and the key it is saved under.
    /// </summary>
    protected override ref int Level(out string key)
    {
        switch (_type)
        {
            case Product_Type4.PanSushi:
                key = "PanSushiUp";
                return ref GameSetting.PanSushiUp;
            case Product_Type4.DishSushi:
                key = "DishSushiUp";
                return ref GameSetting.Dish_Bugger_Num;
            case Product_Type4.Rice:
                key = "RiceUp";
                return ref GameSetting.RiceUp;
            case Product_Type4.Seaweed:
                key = "SeaweedUp";
                return ref GameSetting.SeaweedUp;
            case Product_Type4.Tuna:
                key = "TunaUp";
                return ref GameSetting.TunaUp;
            case Product_Type4.Salmon:
                key = "SalmonUp";
                return ref GameSetting.SalmonUp;
            case Product_Type4.Avocado:
                key = "AvocadoUp";
                return ref GameSetting.AvocadoUp;
            case Product_Type4.Wasabi:
                key = "WasabiUp";
                return ref GameSetting.WasabiUp;
            case Product_Type4.Ginger:
                key = "GingerUp";
                return ref GameSetting.GingerUp;
            case Product_Type4.PanSoup:
                key = "PanSoupUp";
                return ref GameSetting.PanSoupUp;
            case Product_Type4.Soup:
                key = "SoupUp";
                return ref GameSetting.SoupUp;
            case Product_Type4.Onion:
                key = "OnionUp";
                return ref GameSetting.OnionUp;
            case Product_Type4.Tea:
                key = "TeaUp";
                return ref GameSetting.TeaUp;
            case Product_Type4.TeaMachine:
                key = "TeaMachineUp";
                return ref GameSetting.TeaMachineUp;
            default:
                key = string.Empty;
                return ref noLevel;
        }
    }

    protected override void OpenPopup(int valueNew)
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct4>();
        infoProduct.dragProduct = this;
        infoProduct._typeName = _type;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        infoProduct.setNew = valueNew;
    }

    protected override void UpgradeInPopup()
    {
        infoProduct.Upgrade();
    }
}
