using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Food art of the mexican restaurant (burritos, tacos, guacamole, soda), loaded from its atlas.
/// </summary>
public class FoodManage1 : MonoBehaviour
{
    public static FoodManage1 instance;
    public SpriteAtlas atlas;
    public Sprite burrito1, burrito2, imgGuacamol, imgSoda0, imgSoda1;
    public Sprite[] listTaco = new Sprite[8];

    private void Awake()
    {
        instance = this;
        burrito1 = LoadImage("burrito1");
        burrito2 = LoadImage("burrito2");
        imgGuacamol = LoadImage("guacamol");
        imgSoda0 = LoadImage("soda0");
        imgSoda1 = LoadImage("soda1");
        for (int i = 0; i < listTaco.Length; i++)
        {
            listTaco[i] = LoadImage("taco" + (i + 1));
        }
    }

    /// <summary>The picture of taco id (1 to 8).</summary>
    public Sprite CheckIdTaco(int id)
    {
        return id >= 1 && id <= listTaco.Length ? listTaco[id - 1] : null;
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
