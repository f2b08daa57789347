/*
 * Chooses which sprite dictionary to use from GameSetting.Num_Levels. The tests run in ascending
 * order, so the first upper bound the level count stays under wins; for example, 15 returns
 * listBurger, 16 returns listCake and 221 or more returns listCream.
 */
using UnityEngine;
using System.Collections.Generic;

public class SupportLoadBundle : MonoBehaviour
{

    public static Dictionary<string, Sprite> CheckLoadAssetBundle()
    {
        Dictionary<string, Sprite> _list = new Dictionary<string, Sprite>();
        if (GameSetting.Num_Levels < 16)
        {
            return GameSetting.listBurger;

        }
        else if (GameSetting.Num_Levels < 41)
        {
            return GameSetting.listCake;

        }
        else if (GameSetting.Num_Levels < 71)
        {
            return GameSetting.listMexican;

        }
        else if (GameSetting.Num_Levels < 101)
        {
            return GameSetting.listDonut;

        }
        else if (GameSetting.Num_Levels < 131)
        {
            return GameSetting.listSubway;

        }
        else if (GameSetting.Num_Levels < 161)
        {
            return GameSetting.listSushi;

        }
        else if (GameSetting.Num_Levels < 191)
        {
            return GameSetting.listPizza;

        }
        else if (GameSetting.Num_Levels < 221)
        {
            return GameSetting.listSeafood;

        }
        else
        {
            return GameSetting.listCream;

        }

    }
}
