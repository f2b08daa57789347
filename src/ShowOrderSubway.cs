/*
 * Builds the contents of a customer order: CreateOrderSubway maps an order type Food_ID from 1 to
 * 21 to up to three slots. For each slot it writes a food code into idFood and sets the matching
 * picture on the MenuOrder of objInitFood. A slot holds a subway sandwich of variant 1 to 7, or
 * one of the fixed codes 8 (donut sprite), 9 (soda sprite) and 10 (soup sprite). While
 * IndexFood7.isCall is set, each pick is counted in IndexFood7's static counters and subway
 * variants that reached their maxSubway caps are skipped. Order types are drawn from
 * IndexFood7.listOrderFood and removed from it until it is empty, when ResetRandom is called.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShowOrderSubway : MonoBehaviour
{
    public static ShowOrderSubway instance;
    void Awake()
    {
        // Set in Awake, so the last instance to wake is the one other code reaches.
        instance = this;
    }

    /// <summary>
    /// idFood needs as many entries as the slots the case fills, and MenuOrder.listFood as many
    /// images; slot order follows the call order in each case. An unknown Food_ID fills no slot but
    /// still goes through the pool update below.
    /// </summary>
    public void CreateOrderSubway(GameObject objInitFood, int Food_ID, Transform MenuOrder, int[] idFood)
    {
        switch (Food_ID)
        {
            // Types 1 and 2 are single items; types 3, 4, 5, 8 and 11 to 14 fill two slots; the
            // rest fill three. Every subway slot uses GameSetting.FoodID1 as its tier.
            case 1:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0, idFood);
                break;
            case 2:
                OrderSoda7(objInitFood, 0, idFood);
                break;
            case 3:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 4:
                OrderSoda7(objInitFood, 0, idFood);
                OrderSoda7(objInitFood, 1, idFood);
                break;
            case 5:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderSoda7(objInitFood, 1, idFood);
                break;
            case 6:
                OrderSoda7(objInitFood, 0, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 7:
                OrderSoda7(objInitFood, 0, idFood);
                OrderSoda7(objInitFood, 1, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 8:
                OrderDonut7(objInitFood, 0, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 9:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderSoda7(objInitFood, 1, idFood);
                OrderDonut7(objInitFood, 2, idFood);
                break;
            case 10:
                OrderDonut7(objInitFood, 0, idFood);
                OrderDonut7(objInitFood, 1, idFood);
                OrderSoda7(objInitFood, 2, idFood);
                break;
            case 11:
                OrderSoup7(objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                break;
            case 12:
                RandomSubway(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                break;
            case 13:
                OrderSoda7(objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                break;
            case 14:
                OrderDonut7(objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                break;
            case 15:
                OrderSoda7(objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 16:
                OrderSoup7(objInitFood, 0, idFood);
                OrderDonut7(objInitFood, 1, idFood);
                OrderSoda7(objInitFood, 2, idFood);
                break;
            case 17:
                OrderSoup7(objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                OrderSoda7(objInitFood, 2, idFood);
                break;
            case 18:
                OrderSoda7(objInitFood, 0, idFood);
                OrderDonut7(objInitFood, 1, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 19:
                OrderSoup7(objInitFood, 0, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 1, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 20:
                OrderDonut7(objInitFood, 0, idFood);
                OrderDonut7(objInitFood, 1, idFood);
                OrderSoup7(objInitFood, 2, idFood);
                break;
            case 21:
                OrderSoup7(objInitFood, 0, idFood);
                OrderSoup7(objInitFood, 1, idFood);
                RandomSubway(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            default:
                break;
        }

        // Each served type is taken out of the pool so randomFoodSubway does not offer it again;
        // Remove drops only one occurrence, so a type listed twice can still come up once more.
        if (IndexFood7.isCall)
        {
            if (IndexFood7.listOrderFood.Contains(Food_ID))
            {
                IndexFood7.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood7.listOrderFood.Count == 0)
            {
                IndexFood7.ResetRandom();
            }
        }

    }
    /// <summary>
    /// id is the tier from GameSetting.FoodID1: tier 1 always gives variant 1, tier 2 picks from 1
    /// and 2, tier 3 from 1 to 4 and tier 4 from 1 to 7, since the int Random.Range excludes its
    /// upper bound. The result goes into idFood[index] and into the SubwayOrder on that slot.
    /// </summary>
    void RandomSubway(int id, GameObject obj, int index, int[] idFood)
    {
        switch (id)
        {
            case 1:
                idFood[index] = 1;
                if (IndexFood7.isCall)
                {
                    IndexFood7.numSubway1++;
                    IndexFood7.numSubway++;

                }

                break;
            case 2:

                // Fallback draw, used as is when isCall is off or when every variant is capped.
                int random2 = UnityEngine.Random.Range(1, 3);
                if (IndexFood7.isCall)
                {
                    // Variants whose counter has reached its max are dropped; for example, with
                    // numSubway1 at maxSubway1 only 2 remains, so the pick is 2.
                    List<int> numDonutList = new List<int>() { 1, 2 };
                    if (IndexFood7.numSubway1 >= IndexFood7.maxSubway1)
                    {
                        numDonutList.Remove(1);
                    }
                    if (IndexFood7.numSubway2 >= IndexFood7.maxSubway2)
                    {
                        numDonutList.Remove(2);
                    }

                    // The index is drawn before the emptiness check but is only read when the list
                    // has items.
                    int ranIndexDonut = UnityEngine.Random.Range(0, numDonutList.Count);
                    if (numDonutList.Count != 0)
                    {
                        random2 = numDonutList[ranIndexDonut];

                    }
                    else
                    {
                        // All variants capped: the pre-drawn random2 is kept and ResetRandom is
                        // called.
                        IndexFood7.ResetRandom();
                    }
                    // The tutorial forces variant 2 after the quota pick, and variant 2's counter
                    // is the one that is increased.
                    if (TutorialRes7.isTutorial)
                    {
                        random2 = 2;
                    }

                    if (random2 == 1)
                    {
                        IndexFood7.numSubway1++;
                    }
                    else if (random2 == 2)
                    {
                        IndexFood7.numSubway2++;
                    }
                    // numSubway counts every subway sandwich ordered, whatever its variant.
                    IndexFood7.numSubway++;
                }
                idFood[index] = random2;
                break;
            case 3:

                // Same quota scheme over variants 1 to 4, without the tutorial override.
                int random3 = UnityEngine.Random.Range(1, 5);
                if (IndexFood7.isCall)
                {
                    List<int> numDonutList = new List<int>() { 1, 2, 3, 4 };
                    if (IndexFood7.numSubway1 >= IndexFood7.maxSubway1)
                    {
                        numDonutList.Remove(1);
                    }
                    if (IndexFood7.numSubway2 >= IndexFood7.maxSubway2)
                    {
                        numDonutList.Remove(2);
                    }
                    if (IndexFood7.numSubway3 >= IndexFood7.maxSubway3)
                    {
                        numDonutList.Remove(3);
                    }
                    if (IndexFood7.numSubway4 >= IndexFood7.maxSubway4)
                    {
                        numDonutList.Remove(4);
                    }

                    int ranIndexDonut = UnityEngine.Random.Range(0, numDonutList.Count);
                    if (numDonutList.Count != 0)
                    {
                        random3 = numDonutList[ranIndexDonut];

                    }
                    else
                    {
                        IndexFood7.ResetRandom();
                    }

                    if (random3 == 1)
                    {
                        IndexFood7.numSubway1++;
                    }
                    else if (random3 == 2)
                    {
                        IndexFood7.numSubway2++;
                    }
                    else if (random3 == 3)
                    {
                        IndexFood7.numSubway3++;

                    }
                    else if (random3 == 4)
                    {
                        IndexFood7.numSubway4++;
                    }
                    IndexFood7.numSubway++;
                }
                idFood[index] = random3;
                break;
            case 4:
                // Tier 4 repeats the scheme over all seven variants, checking each numSubwayN
                // against its maxSubwayN.
                int random4 = UnityEngine.Random.Range(1, 8);
                if (IndexFood7.isCall)
                {
                    List<int> numDonutList = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };

                    if (IndexFood7.numSubway1 >= IndexFood7.maxSubway1)
                    {
                        numDonutList.Remove(1);
                    }
                    if (IndexFood7.numSubway2 >= IndexFood7.maxSubway2)
                    {
                        numDonutList.Remove(2);
                    }
                    if (IndexFood7.numSubway3 >= IndexFood7.maxSubway3)
                    {
                        numDonutList.Remove(3);
                    }
                    if (IndexFood7.numSubway4 >= IndexFood7.maxSubway4)
                    {
                        numDonutList.Remove(4);
                    }
                    if (IndexFood7.numSubway5 >= IndexFood7.maxSubway5)
                    {
                        numDonutList.Remove(5);
                    }
                    if (IndexFood7.numSubway6 >= IndexFood7.maxSubway6)
                    {
                        numDonutList.Remove(6);
                    }
                    if (IndexFood7.numSubway7 >= IndexFood7.maxSubway7)
                    {
                        numDonutList.Remove(7);
                    }
                    int ranIndexDonut = UnityEngine.Random.Range(0, numDonutList.Count);
                    if (numDonutList.Count != 0)
                    {
                        random4 = numDonutList[ranIndexDonut];

                    }
                    else
                    {
                        IndexFood7.ResetRandom();
                    }
                    if (random4 == 1)
                    {
                        IndexFood7.numSubway1++;
                    }
                    else if (random4 == 2)
                    {
                        IndexFood7.numSubway2++;
                    }
                    else if (random4 == 3)
                    {
                        IndexFood7.numSubway3++;

                    }
                    else if (random4 == 4)
                    {
                        IndexFood7.numSubway4++;
                    }
                    else if (random4 == 5)
                    {
                        IndexFood7.numSubway5++;
                    }
                    else if (random4 == 6)
                    {
                        IndexFood7.numSubway6++;
                    }
                    else if (random4 == 7)
                    {
                        IndexFood7.numSubway7++;
                    }
                    IndexFood7.numSubway++;
                }
                idFood[index] = random4;
                break;
            // Other tier values leave idFood[index] as it was, and that value is still copied to
            // the slot below.
            default:
                break;
        }
        // The slot's image must carry a SubwayOrder component; the number stored here decides
        // which layers it shows.
        obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<SubwayOrder>().numSubway = idFood[index];
    }
    /// <summary>
    /// Fixed items only swap the slot's sprite and write their code; each raises its own IndexFood7
    /// counter while isCall is set.
    /// </summary>
    void OrderDonut7(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 8;

        if (IndexFood7.isCall)
        {
            IndexFood7.numDonut++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager7.intance.donutDone;

    }

    /// <summary>
    /// Soda slot: code 9 with the soda1 sprite, counted in numCoca.
    /// </summary>
    void OrderSoda7(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 9;

        if (IndexFood7.isCall)
        {
            IndexFood7.numCoca++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager7.intance.soda1;

    }

    /// <summary>
    /// Soup slot: code 10 with the soup sprite, counted in numSoup.
    /// </summary>
    void OrderSoup7(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 10;

        if (IndexFood7.isCall)
        {
            IndexFood7.numSoup++;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager7.intance.soup;

    }

    /// <summary>
    /// Draws the next order type from the pool while it has entries; otherwise it picks uniformly
    /// from 1 to GameSetting.NUM_FOOD. The + 1 is needed because the int Random.Range excludes its
    /// maximum, so with NUM_FOOD 21 the fallback gives 1 to 21.
    /// </summary>
    public int randomFoodSubway()
    {
        if(IndexFood7.listOrderFood.Count > 0)
        {
            int ranInd = UnityEngine.Random.Range(0, IndexFood7.listOrderFood.Count);
            return IndexFood7.listOrderFood[ranInd];
        }
        return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD+1);
    }
}
