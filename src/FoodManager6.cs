using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the pizza restaurant (toppings, chicken, soda), loaded from its atlas by upgrade
/// level.
/// </summary>
public class FoodManager6 : MonoBehaviour
{
    public static FoodManager6 instance;
    public SpriteAtlas atlas;
    public Sprite _sauce, _pepperoni, _mozarella, _mushroom, _peppers, _orderChicken, _soda;

    private void Awake()
    {
        instance = this;
        _sauce = LoadImage(GameSetting.SauceUp + "sauce");
        _pepperoni = LoadImage(GameSetting.PepperoniUp + "pepperoni");
        _mozarella = LoadImage(GameSetting.MozarellaUp + "mozarella");
        _mushroom = LoadImage(GameSetting.MushroomsUp + "mushroom");
        _peppers = LoadImage(GameSetting.PeppersUp + "peppers");
        _orderChicken = LoadImage(GameSetting.ChickenUp + "chicken");
        _soda = LoadImage(GameSetting.SodaPizzaUp + "soda");
    }

    /// <summary>A sprite of the restaurant's atlas by name; null when the atlas has none.</summary>
    public Sprite LoadImage(string name)
    {
        Sprite sprite = atlas ? atlas.GetSprite(name) : null;
        if (sprite != null)
        {
            sprite.name = name;
        }
        return sprite;
    }
}
