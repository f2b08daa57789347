using Spine.Unity;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the donut restaurant: donut pictures, coffee and donut holes, and the cooking
/// animations of its pans and hole machine.
/// </summary>
public class FoodManage2 : MonoBehaviour
{
    public static FoodManage2 instance;
    public SpriteAtlas atlas;
    public Sprite coffe1, donutHole;
    public Sprite[] ListVanilla = new Sprite[6];
    public Sprite[] ListChocolate = new Sprite[6];
    public SkeletonGraphic[] SpineVanillaCook;
    public SkeletonGraphic[] SpineSocolaCook;
    public SkeletonGraphic SpineHoles;

    private void Awake()
    {
        instance = this;
        coffe1 = LoadImage(GameSetting.CoffeUp + "coffe");
        donutHole = LoadImage("donut-hole");
        for (int i = 0; i < ListVanilla.Length; i++)
        {
            ListVanilla[i] = LoadImage("vanilla" + (i + 1));
            ListChocolate[i] = LoadImage("chocolate" + (i + 1));
        }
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
