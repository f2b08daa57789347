/// <summary>
/// One tile of the Mexican restaurant's upgrade screen, for the item in _type and idProduct. It shows
/// the item's saved level, the next level's coin and gem price from the upgrade table, and whether
/// it is locked, affordable or recommended; a click opens the SetInfoProduct1 popup.
/// </summary>
public class DragProductUpgrade1 : DragProductUpgradeTile
{
    SetInfoProduct1 infoProduct;
    public Product_Type1 _type;

    public DragProductUpgrade1()
    {
        tableUpgrade = "UpgradeMexican";
    }

    /// <summary>
    /// The level that SetInfoProduct1.Upgrade raises for each item, and the key it is saved under.
    /// </summary>
    protected override ref int Level(out string key)
    {
        switch (_type)
        {
            case Product_Type1.Pan_Burrito:
                key = "MexicanPanBurrito";
                return ref GameSetting.Round_Pan_Num;
            case Product_Type1.Pan_Taco:
                key = "MexicanPanTaco";
                return ref GameSetting.Square_Pan_Num;
            case Product_Type1.Dish_Burrito:
                key = "MexicanDishBurrito";
                return ref GameSetting.Dish_Bugger_Num;
            case Product_Type1.Dish_Taco:
                key = "MexicanDishTaco";
                return ref GameSetting.Dish_Hotdog_Num;
            case Product_Type1.Burrito:
                key = "MexicanBurritoUp";
                return ref MexicanData.BurritoUp;
            case Product_Type1.Taco:
                key = "MexicanTacoUp";
                return ref MexicanData.TacoUp;
            case Product_Type1.Cheese:
                key = "MexicanCheeseUp";
                return ref MexicanData.CheeseUp;
            case Product_Type1.Tomato:
                key = "MexicanTomatoUp";
                return ref MexicanData.TomatoUp;
            case Product_Type1.MeatTaco:
                key = "MexicanMeatTacoUp";
                return ref MexicanData.MeatTacoUp;
            case Product_Type1.MeatBurrito:
                key = "MexicanMeatBurritoUp";
                return ref MexicanData.MeatBurritoUp;
            case Product_Type1.GuacamoleMachine:
                key = "MexicanGuacamolMachineUp";
                return ref MexicanData.GuacamolMachineUp;
            case Product_Type1.Salad:
                key = "MexicanSaladUp";
                return ref MexicanData.SaladUp;
            case Product_Type1.Guacamole:
                key = "MexicanGuacamolUp";
                return ref MexicanData.GuacamolUp;
            case Product_Type1.Soda:
                key = "MexicanSodaUp";
                return ref MexicanData.SodaUp;
            case Product_Type1.SodaMachine:
                key = "MexicanSodaMachineUp";
                return ref MexicanData.SodaMachineUp;
            case Product_Type1.Rice:
                key = "MexicanRiceUp";
                return ref MexicanData.RiceUp;
            default:
                key = string.Empty;
                return ref noLevel;
        }
    }

    protected override void OpenPopup(int valueNew)
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct1>();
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
