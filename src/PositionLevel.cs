/*
 * Builds level buttons at start: for i = 1 and 2 it instantiates the Map/Level prefab under this
 * object, names it "level" + i, places it at positionLv[i - 1] and sets its
 * DragSelectLevel.idLevel to i.
 */
using System.Collections.Generic;
using UnityEngine;

public class PositionLevel : MonoBehaviour
{

    public static List<Vector2> positionLv = new List<Vector2>() {
        new Vector2(-15782f, -251f) ,
        new Vector2(-15692f, -198.6f) ,
    };

    public LoadData loadData;
    // Use this for initialization
    void Start()
    {
        for (int i = 1; i < 3; i++)
        {
            GameObject newLv = Instantiate(Resources.Load("Prefab/Map/Level") as GameObject);
            newLv.name = "level" + i;
            newLv.transform.SetParent(this.transform);
            newLv.transform.localPosition = positionLv[i - 1];
            newLv.transform.localScale = Vector3.one;
            DragSelectLevel newLevel = newLv.GetComponent<DragSelectLevel>();
            newLevel.idLevel = i;
        }
    }
}
