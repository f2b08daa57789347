using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the sushi restaurant, read from its atlas by name and upgrade level.
/// </summary>
public class FoodManage4 : MonoBehaviour
{
    public static FoodManage4 instance;
    public SpriteAtlas atlas;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>The sprite of an item at an upgrade level, e.g. ("tea", 2).</summary>
    public Sprite GetSPriteAtlas(string name, int level)
    {
        return LoadImage(level + name);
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
