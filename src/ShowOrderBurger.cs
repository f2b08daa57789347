/*
 * Fills a customer's order card and records each item's id into the caller's idFood array. A
 * Food_ID from 1 to 7 chooses a fixed mix of burgers and drinks placed in slots 0 to 2. Burger
 * kinds are drawn at random, limited by per-kind caps in IndexFood, with tutorial overrides. When
 * IndexFood.isCall is set, every item also updates IndexFood counters, and the order type is
 * removed from IndexFood's pending pool. randomFoodBurger chooses the next order type from that
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowOrderBurger: MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static ShowOrderBurger instance;

    void Awake()
    {
        instance = this;
    }

    //tao khac hang order
    public void CreateOrderBurger(GameObject objInitFood ,int Food_ID, Transform MenuOrder, int[] idFood)
    {
        // Each case writes slots from 0 upward; for example, 6 fills burgers into slots 0 and 1
        // and a drink into slot 2. The idFood array and MenuOrder.listFood need room for up to
        // three slots, and any other Food_ID writes nothing.
        switch (Food_ID)
        {
            case 1:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0, idFood);
                break;
            case 2:
                OrderCocaBurger(objInitFood, 0, idFood);
                break;
            case 3:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderCocaBurger(objInitFood, 1, idFood);
                break;
            case 4:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomBurger(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 5:
                OrderCocaBurger(objInitFood, 0, idFood);
                OrderCocaBurger(objInitFood, 1, idFood);
                break;
            case 6:
                RandomBurger(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomBurger(GameSetting.FoodID1, objInitFood, 1, idFood);
                OrderCocaBurger(objInitFood, 2, idFood);
                break;
            case 7:
                OrderCocaBurger(objInitFood, 0, idFood);
                OrderCocaBurger(objInitFood, 1, idFood);
                RandomBurger(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
        }
        //reset danh sách orderFood
        if (IndexFood.isCall)
        {
            // Each order type is used once per pool. When the last one is taken, ResetRandom is
            // called on IndexFood.
            if (IndexFood.listOrderFood.Contains(Food_ID))
                IndexFood.listOrderFood.Remove(Food_ID);
            if (IndexFood.listOrderFood.Count == 0)
                IndexFood.instance.ResetRandom();

        }
    }

    //tao burger order
    private void RandomBurger(int id, GameObject obj ,int index, int[] idFood)
    {
        // id sets how many burger kinds can appear: 0 gives only kind 1, 1 gives kinds 1 to 2, and
        // so on up to 4, which gives kinds 1 to 5. Any other id leaves the slot untouched.
        switch (id)
        {
            case 0:
                idFood[index] = 1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[0];
                if (IndexFood.isCall)
                {
                    IndexFood.numBurger++;
                    IndexFood.numBurger1++;
                }
                break;
            case 1:
                // Random.Range with ints excludes the upper bound, so this yields 1 or 2.
                int temp = Random.Range(1, 3);
                if (IndexFood.isCall)
                {
                    List<int> listFood = new List<int>
                    {
                        1,2
                    };
                    // Kinds at their cap are dropped. For example, numBurger1 == maxBurger1 leaves
                    // {2}, so kind 2 is chosen.
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                        listFood.Remove(1);
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                        listFood.Remove(2);
                    int random = Random.Range(0, listFood.Count);
                    // If every kind is capped, temp keeps its uncapped random value and
                    // ResetRandom is called instead.
                    if (listFood.Count != 0)
                    {
                        temp = listFood[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    // Tutorial on level 1 always serves kind 2, overriding the capped draw.
                    if (TutorialController.isTutorial && GameSetting.Num_Levels == 1)
                    {
                        temp = 2;
                    }
                    if (temp == 1)
                        IndexFood.numBurger1++;
                    else if (temp == 2)
                        IndexFood.numBurger2++;
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[temp - 1];
                idFood[index] = temp;
                break;
            case 2:
                int temp3 = Random.Range(1, 4);
                if (IndexFood.isCall)
                {
                    List<int> listFood = new List<int>
                    {
                        1,2,3
                    };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                        listFood.Remove(1);
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                        listFood.Remove(2);
                    if (IndexFood.numBurger3 >= IndexFood.maxBurger3)
                        listFood.Remove(3);
                    int random = Random.Range(0, listFood.Count);
                    if (listFood.Count != 0)
                    {
                        temp3 = listFood[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    // On the first customer of tutorial level 3, the first burger is kind 1 and
                    // later ones are kind 2. The break skips the counter increments below, so
                    // these burgers do not count against the caps.
                    if (GameSetting.Num_Levels == 3 && TutorialController.isTutorial && GameManage.instance.CountCus == 1)
                    {
                        if (GameSetting.CountBurger == 0)
                        {
                            temp3 = 1;
                            GameSetting.CountBurger++;
                        }
                        else
                        {
                            temp3 = 2;
                        }
                        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[temp3 - 1];
                        idFood[index] = temp3;
                        break;
                    }

                    if (temp3 == 1)
                        IndexFood.numBurger1++;
                    else if (temp3 == 2)
                        IndexFood.numBurger2++;
                    else if (temp3 == 3)
                        IndexFood.numBurger3++;
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[temp3 - 1];
                idFood[index] = temp3;
                break;
            case 3:
                int temp4 = Random.Range(1, 5);
                if (IndexFood.isCall)
                {
                    List<int> listFood = new List<int>
                    {
                        1,2,3,4
                    };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                        listFood.Remove(1);
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                        listFood.Remove(2);
                    if (IndexFood.numBurger3 >= IndexFood.maxBurger3)
                        listFood.Remove(3);
                    if (IndexFood.numBurger4 >= IndexFood.maxBurger4)
                        listFood.Remove(4);
                    int random = Random.Range(0, listFood.Count);
                    if (listFood.Count != 0)
                    {
                        temp4 = listFood[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    if(GameSetting.Num_Levels == 8 && TutorialBoostGamePlay.isTutorial && GameManage.instance.CountCus == 1)
                    {
                        temp4 = 1;
                    }
                    // Checked after the level 8 override, so on level 5 with the first customer
                    // kind 4 wins.
                    if (PlayerPrefs.GetInt("Levels") == 5 && GameManage.instance.CountCus == 1)
                    {
                        temp4 = 4;
                    }
                    if (temp4 == 1)
                        IndexFood.numBurger1++;
                    else if (temp4 == 2)
                        IndexFood.numBurger2++;
                    else if (temp4 == 3)
                        IndexFood.numBurger3++;
                    else if (temp4 == 4)
                        IndexFood.numBurger4++;
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[temp4 - 1];
                idFood[index] = temp4;
                break;
            case 4:
                int temp5 = Random.Range(1, 6);
                if (IndexFood.isCall)
                {
                    List<int> listFood = new List<int>
                    {
                        1,2,3,4,5
                    };
                    if (IndexFood.numBurger1 >= IndexFood.maxBurger1)
                        listFood.Remove(1);
                    if (IndexFood.numBurger2 >= IndexFood.maxBurger2)
                        listFood.Remove(2);
                    if (IndexFood.numBurger3 >= IndexFood.maxBurger3)
                        listFood.Remove(3);
                    if (IndexFood.numBurger4 >= IndexFood.maxBurger4)
                        listFood.Remove(4);
                    if (IndexFood.numBurger5 >= IndexFood.maxBurger5)
                        listFood.Remove(5);
                    int random = Random.Range(0, listFood.Count);
                    if (listFood.Count != 0)
                    {
                        temp5 = listFood[random];
                    }
                    else
                    {
                        IndexFood.instance.ResetRandom();
                    }
                    if (temp5 == 1)
                        IndexFood.numBurger1++;
                    else if (temp5 == 2)
                        IndexFood.numBurger2++;
                    else if (temp5 == 3)
                        IndexFood.numBurger3++;
                    else if (temp5 == 4)
                        IndexFood.numBurger4++;
                    else if (temp5 == 5)
                        IndexFood.numBurger5++;
                    IndexFood.numBurger++;
                }
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.List_Burger[temp5 - 1];
                idFood[index] = temp5;
                break;
        }
    }

    //tạo coca
    private void OrderCocaBurger(GameObject obj,int index, int[] idFood)
    {
        idFood[index] = 8;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage.instance.imgCoca;
        if (IndexFood.isCall)
        {
            IndexFood.numCoca++;
        }
    }

    //random burger order
    public int randomFoodBurger()
    {
        if (IndexFood.listOrderFood.Count > 0)
        {
            int rand = Random.Range(0, IndexFood.listOrderFood.Count);

            if (GameSetting.Num_Levels == 10 && TutorialBoostGamePlay.HasTutorial("TutorialBoostHappyHour") && PlayerPrefs.GetInt("LevelUp10", 0) == 0)
            {
                if (TutorialBoostGamePlay.countCus == 0)
                {
                    // These are list positions, not food ids. The first three tutorial customers
                    // get entries 2, 3 and 4 of the pool, which therefore needs at least five
                    // entries.
                    rand = 2;
                }
                if (TutorialBoostGamePlay.countCus == 1)
                {
                    rand = 3;
                }
                if (TutorialBoostGamePlay.countCus == 2)
                {
                    rand = 4;
                }
                TutorialBoostGamePlay.countCus++;
            }
            return IndexFood.listOrderFood[rand];
        }
        return Random.Range(1, GameSetting.NUM_FOOD +1 );
    }
}
