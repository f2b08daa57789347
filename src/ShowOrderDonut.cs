/*
 * Builds a customer order. CreateOrderDonut maps an order code from 1 to 19 onto one to three
 * slots, writing each item's food id into the caller's idFood array and its sprite into the
 * MenuOrder component on objInitFood. Food ids follow one scheme throughout: vanilla flavours are
 * 1 to 5, chocolate flavours 6 to 10 (flavour number plus 5), the donut hole is 11 and coffee is
 * 12. When IndexFood3.isCall is set, each pick also updates the shared IndexFood3 counters, so a
 * flavour stops being chosen once it reaches its cap. In that case the order code is also struck
 * from IndexFood3.listOrderFood, the pool that randomFoodDonut draws the next code from.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowOrderDonut : MonoBehaviour
{
    /// <summary>
    /// Holds the component that ran Awake last, so other scripts can call CreateOrderDonut and
    /// randomFoodDonut without a scene lookup.
    /// </summary>
    public static ShowOrderDonut instance;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Codes 1, 2, 6 and 9 fill slot 0 only, codes 14 to 19 fill slots 0 to 2, and the rest fill
    /// slots 0 and 1. idFood and MenuOrder.listFood must be at least that long. A code outside 1 to
    /// 19 changes no slot, but with tracking on it is still removed from the pool.
    /// </summary>
    public void CreateOrderDonut(GameObject objInitFood, int Food_ID, Transform MenuOrder, int[] idFood)
    {

        // Example: code 16 writes coffee 12 into slot 0, a chocolate id from 6 to 10 into slot 1
        // and hole id 11 into slot 2. The range a vanilla or chocolate slot can take depends on
        // GameSetting.FoodID1 or FoodID2, which is passed through as the id argument.
        switch (Food_ID)
        {
            case 1:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0, idFood);
                break;
            case 2:
                OrderCoffe(objInitFood, 0, idFood);
                break;
            case 3:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 4:
                OrderCoffe(objInitFood, 0, idFood);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 5:
                OrderCoffe(objInitFood, 0, idFood);
                OrderCoffe(objInitFood, 1, idFood);
                break;
            case 6:
                OrderDonutHole(objInitFood, 0, idFood);
                break;
            case 7:
                OrderDonutHole(objInitFood, 0, idFood);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 8:
                OrderDonutHole(objInitFood, 0, idFood);
                OrderDonutHole(objInitFood, 1, idFood);
                break;
            case 9:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0, idFood);
                break;
            case 10:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                break;
            case 11:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                break;
            case 12:
                OrderCoffe(objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                break;
            case 13:
                OrderDonutHole(objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                break;
            case 14:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                OrderCoffe(objInitFood, 2, idFood);
                break;
            case 15:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1, idFood);
                OrderDonutHole(objInitFood, 2, idFood);
                break;
            case 16:
                OrderCoffe(objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                OrderDonutHole(objInitFood, 2, idFood);
                break;
            case 17:
                OrderCoffe(objInitFood, 0, idFood);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 1, idFood);
                OrderDonutHole(objInitFood, 2, idFood);
                break;
            case 18:
                RandomVanilla(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                OrderDonutHole(objInitFood, 2, idFood);
                break;
            case 19:
                RandomChocolate(GameSetting.FoodID2, objInitFood, 0, idFood);
                RandomChocolate(GameSetting.FoodID2, objInitFood, 1, idFood);
                RandomVanilla(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;

            default:
                break;
        }

        // With tracking on, the code is consumed from the pool. List.Remove drops only its first
        // occurrence, so a code listed twice stays drawable once more. When the pool is empty,
        // IndexFood3.instance.ResetRandom is called; while the list stays empty, randomFoodDonut
        // falls back to a uniform pick over all codes.
        if (IndexFood3.isCall)
        {
            if (IndexFood3.listOrderFood.Contains(Food_ID))
            {
                IndexFood3.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood3.listOrderFood.Count == 0)
            {
                IndexFood3.instance.ResetRandom();
            }
        }
    }

    /// <summary>
    /// Chooses a vanilla flavour for one slot, with id selecting the rule. An id of 0 always gives
    /// flavour 1; 1 to 3 pick among flavours 1 to 5; 4 does the same when tracking is on, but
    /// otherwise limits the pick to 1, 4 or 5. Flavour n is stored as id n and shown as
    /// ListVanilla[n - 1]. ArrayNumVanilla keeps per-flavour counts at indexes 1 to 5 and the
    /// running total at index 0. Any other id leaves the slot untouched.
    /// </summary>
    private void RandomVanilla(int id, GameObject obj, int index, int[] idFood)
    {
        switch (id)
        {
            case 0:
                idFood[index] = 1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[0];
                if (IndexFood3.isCall)
                {
                    IndexFood3.ArrayNumVanilla[1]++;
                    IndexFood3.ArrayNumVanilla[0] += 1;
                }
                break;
            case 1:
                // Random.Range with int arguments excludes the upper bound, so this is 1 to 5. It
                // is kept when tracking is off, or when every flavour is capped.
                int randomDonut = Random.Range(1, 6);

                if (IndexFood3.isCall)
                {
                    List<int> listVanilla = new List<int>();
                    listVanilla.Add(1);
                    listVanilla.Add(2);
                    listVanilla.Add(3);
                    listVanilla.Add(4);
                    listVanilla.Add(5);

                    // Strike each flavour whose count has reached its ArrayMaxVanilla cap.
                    // Example: with ArrayNumVanilla {3, 2, 0, 1, 0, 0} and every cap 2, flavour 1
                    // is removed, leaving 2, 3, 4 and 5.
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                        {
                            listVanilla.Remove(i);
                        }
                    }

                    // r is drawn before the emptiness check but is used only when candidates
                    // remain. With none left, ResetRandom is called, and the unconstrained value
                    // from above is kept and counted below.
                    int r = Random.Range(0, listVanilla.Count);
                    if (listVanilla.Count != 0)
                    {
                        randomDonut = listVanilla[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    // On tutorial level 71 the flavour is forced to 1 after the cap filtering, and
                    // this forced flavour is the one that gets counted.
                    if (TutorialRes3.isTutorial)
                    {
                        if (GameSetting.Num_Levels == 71)
                        {
                            randomDonut = 1;
                        }
                    }

                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[randomDonut]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }

                // Flavour n maps straight to food id n; the sprite list is zero-based, hence n -
                // 1.
                idFood[index] = randomDonut;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[randomDonut - 1];
                break;
            case 2:
                // Same capped pick as case 1, without the tutorial override.
                int ranVanila = Random.Range(1, 6);

                if (IndexFood3.isCall)
                {
                    List<int> listVanilla = new List<int>();
                    listVanilla.Add(1);
                    listVanilla.Add(2);
                    listVanilla.Add(3);
                    listVanilla.Add(4);
                    listVanilla.Add(5);

                    if (IndexFood3.isCall)
                    {
                        for (int i = 1; i < 6; i++)
                        {
                            if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                            {
                                listVanilla.Remove(i);
                            }
                        }
                    }

                    int r = Random.Range(0, listVanilla.Count);
                    if (listVanilla.Count != 0)
                    {
                        ranVanila = listVanilla[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }

                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[ranVanila]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }

                idFood[index] = ranVanila;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[ranVanila - 1];
                break;
            case 3:
                // Same capped pick as case 2, with the candidate list built before the tracking
                // check.
                int ranVanila1 = Random.Range(1, 6);
                List<int> listVanilla1 = new List<int>();
                listVanilla1.Add(1);
                listVanilla1.Add(2);
                listVanilla1.Add(3);
                listVanilla1.Add(4);
                listVanilla1.Add(5);

                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                        {
                            listVanilla1.Remove(i);
                        }
                    }

                    int r = Random.Range(0, listVanilla1.Count);
                    if (listVanilla1.Count != 0)
                    {
                        ranVanila1 = listVanilla1[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }

                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[ranVanila1]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }

                idFood[index] = ranVanila1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[ranVanila1 - 1];
                break;

            case 4:
                int ranVanila2 = Random.Range(1, 6);
                List<int> listVanilla2 = new List<int>();
                listVanilla2.Add(1);
                listVanilla2.Add(2);
                listVanilla2.Add(3);
                listVanilla2.Add(4);
                listVanilla2.Add(5);
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumVanilla[i] >= IndexFood3.ArrayMaxVanilla[i])
                        {
                            listVanilla2.Remove(i);
                        }
                    }

                    int r = Random.Range(0, listVanilla2.Count);
                    if (listVanilla2.Count != 0)
                    {
                        ranVanila2 = listVanilla2[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }

                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumVanilla[ranVanila2]++;
                        IndexFood3.ArrayNumVanilla[0] += 1;
                    }
                }
                else
                {
                    // Without tracking, case 4 chooses evenly among flavours 1, 4 and 5 instead of
                    // all five.
                    List<int> listVani = new List<int>();
                    listVani.Add(1);
                    listVani.Add(4);
                    listVani.Add(5);
                    int ran2 = Random.Range(0, listVani.Count);
                    ranVanila2 = listVani[ran2];
                }

                idFood[index] = ranVanila2;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListVanilla[ranVanila2 - 1];
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Chocolate counterpart of RandomVanilla, using ArrayNumChocolate and ArrayMaxChocolate. The
    /// stored id is flavour plus 5, so chocolate ids run 6 to 10 and never clash with vanilla's 1
    /// to 5. An id of 1 limits flavours to 1 or 2, ids 2 and 3 allow 1 to 5, and 4 allows 1 to 5
    /// with tracking and 1 to 3 without. Other ids, 0 included, write nothing.
    /// </summary>
    private void RandomChocolate(int id, GameObject obj, int index, int[] idFood)
    {
        switch (id)
        {
            case 1:
                // Range(1, 3) yields 1 or 2, which gives food id 6 or 7.
                int randomDonut = Random.Range(1, 3);

                if (IndexFood3.isCall)
                {
                    List<int> listVanilla = new List<int>();
                    listVanilla.Add(1);
                    listVanilla.Add(2);

                    // Only the caps for flavours 1 and 2 are checked, matching this case's
                    // narrower range.
                    for (int i = 1; i < 3; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listVanilla.Remove(i);
                        }
                    }

                    int r = Random.Range(0, listVanilla.Count);
                    if (listVanilla.Count != 0)
                    {
                        randomDonut = listVanilla[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[randomDonut]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }

                // Example: flavour 2 stores id 7 and shows ListChocolate[1].
                idFood[index] = randomDonut + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[randomDonut - 1];
                break;

            case 2:
                // Same capped pick over chocolate flavours 1 to 5. When every flavour is capped,
                // the uncapped draw is kept and counted.
                int ranVanila = Random.Range(1, 6);

                if (IndexFood3.isCall)
                {
                    List<int> listVanilla = new List<int>();
                    listVanilla.Add(1);
                    listVanilla.Add(2);
                    listVanilla.Add(3);
                    listVanilla.Add(4);
                    listVanilla.Add(5);

                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listVanilla.Remove(i);
                        }
                    }

                    int r = Random.Range(0, listVanilla.Count);
                    if (listVanilla.Count != 0)
                    {
                        ranVanila = listVanilla[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }

                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[ranVanila]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }

                idFood[index] = ranVanila + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[ranVanila - 1];
                break;
            case 3:
                int ranVanila1 = Random.Range(1, 6);
                List<int> listVanilla1 = new List<int>();
                listVanilla1.Add(1);
                listVanilla1.Add(2);
                listVanilla1.Add(3);
                listVanilla1.Add(4);
                listVanilla1.Add(5);
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listVanilla1.Remove(i);
                        }
                    }

                    int r = Random.Range(0, listVanilla1.Count);
                    if (listVanilla1.Count != 0)
                    {
                        ranVanila1 = listVanilla1[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();
                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[ranVanila1]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }

                idFood[index] = ranVanila1 + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[ranVanila1 - 1];
                break;

            case 4:
                int ranVanila2 = Random.Range(1, 6);
                List<int> listVanilla2 = new List<int>();
                listVanilla2.Add(1);
                listVanilla2.Add(2);
                listVanilla2.Add(3);
                listVanilla2.Add(4);
                listVanilla2.Add(5);
                if (IndexFood3.isCall)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        if (IndexFood3.ArrayNumChocolate[i] >= IndexFood3.ArrayMaxChocolate[i])
                        {
                            listVanilla2.Remove(i);
                        }
                    }

                    int r = Random.Range(0, listVanilla2.Count);
                    if (listVanilla2.Count != 0)
                    {
                        ranVanila2 = listVanilla2[r];
                    }
                    else
                    {
                        IndexFood3.instance.ResetRandom();

                    }
                    if (IndexFood3.isCall)
                    {
                        IndexFood3.ArrayNumChocolate[ranVanila2]++;
                        IndexFood3.ArrayNumChocolate[0] += 1;
                    }
                }
                else
                {
                    // Without tracking, case 4 picks chocolate flavour 1, 2 or 3, which gives ids
                    // 6 to 8.
                    List<int> listVani = new List<int>();
                    listVani.Add(1);
                    listVani.Add(2);
                    listVani.Add(3);
                    int ran2 = Random.Range(0, listVani.Count);
                    ranVanila2 = listVani[ran2];
                }

                idFood[index] = ranVanila2 + 5;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.ListChocolate[ranVanila2 - 1];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Coffee has no variants: it is always id 12 with the coffe1 sprite. With tracking on it bumps
    /// numCoffe rather than a per-flavour array.
    /// </summary>
    private void OrderCoffe(GameObject obj,int index, int[] idFood)
    {
        idFood[index] = 12;
        if (IndexFood3.isCall)
        {
            IndexFood3.numCoffe++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.coffe1;
    }

    /// <summary>
    /// The donut hole is always id 11 with the donutHole sprite. With tracking on it is counted in
    /// numHole.
    /// </summary>
    private void OrderDonutHole(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 11;
        if (IndexFood3.isCall)
        {
            IndexFood3.numHole++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage2.instance.donutHole;
    }
    /// <summary>
    /// Picks the next order code. It draws uniformly from IndexFood3.listOrderFood while the list
    /// has entries; otherwise it draws from 1 to GameSetting.NUM_FOOD inclusive, because the int
    /// upper bound NUM_FOOD + 1 is exclusive. The pick is not removed here. CreateOrderDonut
    /// removes it when tracking is on, so two calls with no order built between them can return the
    /// same code.
    /// </summary>
    public int randomFoodDonut()
    {
        if (IndexFood3.listOrderFood.Count > 0)
        {
            int r = Random.Range(0, IndexFood3.listOrderFood.Count);
            return IndexFood3.listOrderFood[r];

        }
        else
        {
            return Random.Range(1, GameSetting.NUM_FOOD + 1);
        }
    }
}
