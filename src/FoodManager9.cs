using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the ice-cream restaurant: the cookie and its toppings.
/// </summary>
public class FoodManager9 : MonoBehaviour
{
    public static FoodManager9 instance;
    public SpriteAtlas atlas;
    public Sprite top_cookie, top_chocolate, top_sprinkes;

    private void Awake()
    {
        instance = this;
        top_cookie = LoadImage("top-cookie");
        top_chocolate = LoadImage("top-chocolate");
        top_sprinkes = LoadImage("top-sprinkes");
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
