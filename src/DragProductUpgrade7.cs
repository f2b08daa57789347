/// <summary>
/// One tile of the subway restaurant's upgrade screen, for the item in _type and idProduct. It shows
/// the item's saved level, the next level's coin and gem price from the upgrade table, and whether
/// it is locked, affordable or recommended; a click opens the SetInforProduct7 popup.
/// </summary>
public class DragProductUpgrade7 : DragProductUpgradeTile
{
    SetInforProduct7 infoProduct;
    public Product_Type7 _type;

    public DragProductUpgrade7()
    {
        tableUpgrade = "UpgradeSubway";
    }

    /// <summary>
    /// The level that SetInforProduct7.Upgrade raises for each item, and the key it is saved under.
    /// </summary>
    protected override ref int Level(out string key)
    {
        switch (_type)
        {
            case Product_Type7.SubwayPan:
                key = "SubwayPan";
                return ref GameSetting.Round_Pan_Num;
            case Product_Type7.DonutPan:
                key = "DonutPan7";
                return ref GameSetting.Square_Pan_Num;
            case Product_Type7.SubwayDish:
                key = "SubwayDish";
                return ref GameSetting.Dish_Bugger_Num;
            case Product_Type7.DonutDish:
                key = "DishDonut7";
                return ref GameSetting.Dish_Hotdog_Num;
            case Product_Type7.Bun:
                key = "Bun7Up";
                return ref GameSetting.Bun7Up;
            case Product_Type7.Donut:
                key = "Donut7Up";
                return ref GameSetting.Donut7Up;
            case Product_Type7.Meat:
                key = "Meat7Up";
                return ref GameSetting.Meat7Up;
            case Product_Type7.Cola:
                key = "Soda7Up";
                return ref GameSetting.Soda7Up;
            case Product_Type7.ColaMachine:
                key = "MachineSoda7Up";
                return ref GameSetting.MachineSoda7Up;
            case Product_Type7.SoupMachine:
                key = "MachineSoup7Up";
                return ref GameSetting.MachineSoup7Up;
            case Product_Type7.Salad:
                key = "Salad7Up";
                return ref GameSetting.Salad7Up;
            case Product_Type7.Cheese:
                key = "Cheese7Up";
                return ref GameSetting.Cheese7Up;
            case Product_Type7.Tomato:
                key = "Tomato7Up";
                return ref GameSetting.Tomato7Up;
            case Product_Type7.Soup:
                key = "Soup7Up";
                return ref GameSetting.Soup7Up;
            default:
                key = string.Empty;
                return ref noLevel;
        }
    }

    protected override void OpenPopup(int valueNew)
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct7>();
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
