using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the subway restaurant (sandwich parts, donut, soup, soda), loaded from its atlas by
/// upgrade level.
/// </summary>
public class FoodManager7 : MonoBehaviour
{
    public static FoodManager7 intance;
    public SpriteAtlas atlas;
    public Sprite subway, topSW, meat, salad, cheese, tomato, dishSubway, donutDone, soup, soda1;

    private void Awake()
    {
        intance = this;
        subway = LoadImage(GameSetting.Bun7Up + "subway");
        topSW = LoadImage(GameSetting.Bun7Up + "subway-top");
        meat = LoadImage(GameSetting.Meat7Up + "meat");
        salad = LoadImage(GameSetting.Salad7Up + "salad");
        cheese = LoadImage(GameSetting.Cheese7Up + "cheese");
        tomato = LoadImage(GameSetting.Tomato7Up + "tomato");
        dishSubway = LoadImage("dish-subway");
        donutDone = LoadImage(GameSetting.Donut7Up + "donut");
        soup = LoadImage(GameSetting.Soup7Up + "soup");
        soda1 = LoadImage(GameSetting.Soda7Up + "soda");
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
