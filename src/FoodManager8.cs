using Spine.Unity;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the cake shop: cannoli and cream pictures and the cake animations.
/// </summary>
public class FoodManager8 : MonoBehaviour
{
    public static FoodManager8 intance;
    public SpriteAtlas atlas;
    public Sprite canolli, cream1;
    public SkeletonGraphic[] cakeSpine;

    private void Awake()
    {
        intance = this;
        canolli = LoadImage("canolli");
        cream1 = LoadImage("cream1");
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
