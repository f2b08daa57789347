/*
 * Sets the glass image's sprite from whichever food manager singleton exists in the scene. The
 * managers are checked in a fixed order and the first one found wins; if none exists, the sprite
 * stays as set in the scene. The last manager supplies a tea sprite chosen by GameSetting.TeaUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlassControl : MonoBehaviour
{
    [SerializeField]private Image imageGlass;

    void OnEnable()
    {
    }
    void Start()
    {
        if (FoodManage.instance)
        {
            imageGlass.sprite = FoodManage.instance.imgCoca;
        }
        else if (FoodManager7.intance)
        {
            imageGlass.sprite = FoodManager7.intance.soda1;
        }
        else if (FoodManage1.instance)
        {
            imageGlass.sprite = FoodManage1.instance.imgSoda0;
        }
        else if (FoodManager8.intance)
        {
            imageGlass.sprite = FoodManager8.intance.cream1;
        }
        else if (FoodManage2.instance)
        {
            imageGlass.sprite = FoodManage2.instance.coffe1;
        }
        else if (FoodManager5.instance)
        {
            imageGlass.sprite = FoodManager5.instance.soda1;
        }
        else if (FoodManage4.instance)
        {
            imageGlass.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
        }
    }
}
