/*
 * Fills the food slots of a customer order card. CreateOrderPizza maps an order type from 1 to 15
 * to a fixed mix of up to three soda, chicken and pizza slots. It writes each slot's food id into
 * the caller's idFood array and updates the matching image or PizzaOrder on the card's MenuOrder.
 * Soda is always id 13 and chicken 14, while pizza ids 1 to 12 are drawn by RandomPizza from a
 * pool whose size follows GameSetting.FoodID1. When IndexFood6.isCall is set, the static counters
 * and caps in IndexFood6 steer the draws toward variants not yet used up, and used order types are
 * removed from IndexFood6.listOrderFood, which randomFoodPizza draws from.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowOrderPizza : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the last instance that woke.
    /// </summary>
    public static ShowOrderPizza instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// One-food types fill slot 0, two-food types fill slots 0 and 1, and three-food types fill 0
    /// to 2. For example, type 10 puts soda in slot 0, chicken in slot 1 and a random pizza in slot
    /// 2, giving idFood {13, 14, n}. Any other type fills nothing. idFood and the card's listFood
    /// must have room for the highest slot used.
    /// </summary>
    public void CreateOrderPizza(GameObject objInitFood, int Food_ID, Transform MenuOrder, int[] idFood)
    {
        switch (Food_ID)
        {
            case 1:
                OrderSodaPizza(objInitFood, 0, idFood);
                break;
            case 2:
                RandomPizza(GameSetting.FoodID1, objInitFood, 0, idFood);
                break;
            case 3:
                OrderSodaPizza(objInitFood, 0, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 4:
                OrderSodaPizza(objInitFood, 0, idFood);
                OrderSodaPizza(objInitFood, 1, idFood);
                break;
            case 5:
                OrderChicken(objInitFood, 0, idFood);
                break;
            case 6:
                OrderChicken(objInitFood, 0, idFood);
                OrderChicken(objInitFood, 1, idFood);
                break;
            case 7:
                OrderSodaPizza(objInitFood, 0, idFood);
                OrderChicken(objInitFood, 1, idFood);
                break;
            case 8:
                RandomPizza(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 9:
                OrderChicken(objInitFood, 0, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1, idFood);
                break;
            case 10:
                OrderSodaPizza(objInitFood, 0, idFood);
                OrderChicken(objInitFood, 1, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 11:
                OrderChicken(objInitFood, 0, idFood);
                OrderChicken(objInitFood, 1, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 12:
                OrderSodaPizza(objInitFood, 0, idFood);
                OrderSodaPizza(objInitFood, 1, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 13:
                OrderSodaPizza(objInitFood, 0, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 14:
                OrderChicken(objInitFood, 0, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 1, idFood);
                RandomPizza(GameSetting.FoodID1, objInitFood, 2, idFood);
                break;
            case 15:
                OrderSodaPizza(objInitFood, 0, idFood);
                OrderChicken(objInitFood, 1, idFood);
                OrderChicken(objInitFood, 2, idFood);
                break;
            default:
                break;
        }

        // This bookkeeping runs only under IndexFood6.isCall. List.Remove drops just the first
        // occurrence of the type, so a duplicated type stays listed for its other copies.
        // ResetRandom is called only once the list is empty.
        if (IndexFood6.isCall)
        {
            if (IndexFood6.listOrderFood.Contains(Food_ID))
            {
                IndexFood6.listOrderFood.Remove(Food_ID);
            }
            if (IndexFood6.listOrderFood.Count == 0)
            {
                IndexFood6.ResetRandom();
            }
        }

    }

    /// <summary>
    /// Picks a pizza variant for one slot and stores it in both idFood and the slot's PizzaOrder.
    /// The pool size is set by id: 1 always gives variant 1, 2 gives 1 to 3, 3 gives 1 to 5, 4
    /// gives 1 to 8 and 5 gives 1 to 12. Any other id leaves idFood[index] as it was.
    /// </summary>
    void RandomPizza(int id, GameObject obj, int index, int[] idFood)
    {
        switch (id)
        {
            case 1:
                // Only one variant exists here, and it is counted without checking maxPizza1.
                idFood[index] = 1;

                if (IndexFood6.isCall)
                {
                    IndexFood6.numPizza1 += 1;
                    IndexFood6.numPizza += 1;
                }
                break;
            case 2:
                // Random.Range with int arguments excludes its upper bound, so Range(1, 4) yields
                // 1, 2 or 3. This value is kept when isCall is off, or when every variant has
                // reached its cap.
                int number = Random.Range(1, 4);
                if (IndexFood6.isCall)
                {
                    // Candidate variants; each one whose counter has reached its max is dropped.
                    // For example, numPizza1 equal to maxPizza1 leaves {2, 3}, and an index of 1
                    // drawn from Range(0, 2) picks variant 3.
                    List<int> ListList = new List<int> { 1, 2, 3 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        ListList.Remove(1);
                    }

                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        ListList.Remove(2);
                    }

                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        ListList.Remove(3);
                    }

                    // The index is drawn before the empty check but is only read when the list
                    // still has entries.
                    int index_1 = Random.Range(0, ListList.Count);
                    if (ListList.Count != 0)
                    {
                        number = ListList[index_1];
                    }
                    else
                    {
                        // With every variant capped, ResetRandom is called and the earlier
                        // unrestricted pick is used; that pick is still counted just below.
                        IndexFood6.ResetRandom();
                    }

                    if (number == 1)
                    {
                        IndexFood6.numPizza1 += 1;
                    }
                    else if (number == 2)
                    {
                        IndexFood6.numPizza2 += 1;
                    }
                    else if (number == 3)
                    {
                        IndexFood6.numPizza3 += 1;
                    }
                    // numPizza counts every pizza drawn under isCall, across all variants.
                    IndexFood6.numPizza += 1;
                }
                idFood[index] = number;
                break;
            case 3:
                // Same scheme as the previous case over five variants; Range(1, 6) yields 1 to 5.
                int number2 = Random.Range(1, 6);
                if (IndexFood6.isCall)
                {
                    List<int> ListList = new List<int> { 1, 2, 3, 4, 5 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        ListList.Remove(1);
                    }

                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        ListList.Remove(2);
                    }

                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        ListList.Remove(3);
                    }

                    if (IndexFood6.numPizza4 >= IndexFood6.maxPizza4)
                    {
                        ListList.Remove(4);
                    }

                    if (IndexFood6.numPizza5 >= IndexFood6.maxPizza5)
                    {
                        ListList.Remove(5);
                    }

                    int index_1 = Random.Range(0, ListList.Count);
                    if (ListList.Count != 0)
                    {
                        number2 = ListList[index_1];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }
                    if (number2 == 1)
                    {
                        IndexFood6.numPizza1 += 1;
                    }
                    else if (number2 == 2)
                    {
                        IndexFood6.numPizza2 += 1;
                    }
                    else if (number2 == 3)
                    {
                        IndexFood6.numPizza3 += 1;
                    }
                    else if (number2 == 4)
                    {
                        IndexFood6.numPizza4 += 1;
                    }
                    else if (number2 == 5)
                    {
                        IndexFood6.numPizza5 += 1;
                    }

                    IndexFood6.numPizza += 1;
                }
                idFood[index] = number2;
                break;
            case 4:
                // Same scheme over eight variants; Range(1, 9) yields 1 to 8.
                int number3 = Random.Range(1, 9);
                if (IndexFood6.isCall)
                {
                    List<int> ListList = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        ListList.Remove(1);
                    }

                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        ListList.Remove(2);
                    }

                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        ListList.Remove(3);
                    }

                    if (IndexFood6.numPizza4 >= IndexFood6.maxPizza4)
                    {
                        ListList.Remove(4);
                    }

                    if (IndexFood6.numPizza5 >= IndexFood6.maxPizza5)
                    {
                        ListList.Remove(5);
                    }

                    if (IndexFood6.numPizza6 >= IndexFood6.maxPizza6)
                    {
                        ListList.Remove(6);
                    }

                    if (IndexFood6.numPizza7 >= IndexFood6.maxPizza7)
                    {
                        ListList.Remove(7);
                    }

                    if (IndexFood6.numPizza8 >= IndexFood6.maxPizza8)
                    {
                        ListList.Remove(8);
                    }

                    int index_1 = Random.Range(0, ListList.Count);
                    if (ListList.Count != 0)
                    {
                        number3 = ListList[index_1];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }
                    if (number3 == 1)
                    {
                        IndexFood6.numPizza1 += 1;
                    }
                    else if (number3 == 2)
                    {
                        IndexFood6.numPizza2 += 1;
                    }
                    else if (number3 == 3)
                    {
                        IndexFood6.numPizza3 += 1;
                    }
                    else if (number3 == 4)
                    {
                        IndexFood6.numPizza4 += 1;
                    }
                    else if (number3 == 5)
                    {
                        IndexFood6.numPizza5 += 1;
                    }
                    else if (number3 == 6)
                    {
                        IndexFood6.numPizza6 += 1;
                    }
                    else if (number3 == 7)
                    {
                        IndexFood6.numPizza7 += 1;
                    }
                    else if (number3 == 8)
                    {
                        IndexFood6.numPizza8 += 1;
                    }

                    IndexFood6.numPizza += 1;
                }
                idFood[index] = number3;
                break;
            case 5:
                // Same scheme over twelve variants; Range(1, 13) yields 1 to 12, and each counter
                // and cap name follows its variant number.
                int number4 = Random.Range(1, 13);
                if (IndexFood6.isCall)
                {
                    List<int> ListList = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
                    if (IndexFood6.numPizza1 >= IndexFood6.maxPizza1)
                    {
                        ListList.Remove(1);
                    }

                    if (IndexFood6.numPizza2 >= IndexFood6.maxPizza2)
                    {
                        ListList.Remove(2);
                    }

                    if (IndexFood6.numPizza3 >= IndexFood6.maxPizza3)
                    {
                        ListList.Remove(3);
                    }

                    if (IndexFood6.numPizza4 >= IndexFood6.maxPizza4)
                    {
                        ListList.Remove(4);
                    }

                    if (IndexFood6.numPizza5 >= IndexFood6.maxPizza5)
                    {
                        ListList.Remove(5);
                    }

                    if (IndexFood6.numPizza6 >= IndexFood6.maxPizza6)
                    {
                        ListList.Remove(6);
                    }

                    if (IndexFood6.numPizza7 >= IndexFood6.maxPizza7)
                    {
                        ListList.Remove(7);
                    }

                    if (IndexFood6.numPizza8 >= IndexFood6.maxPizza8)
                    {
                        ListList.Remove(8);
                    }

                    if (IndexFood6.numPizza9 >= IndexFood6.maxPizza9)
                    {
                        ListList.Remove(9);
                    }

                    if (IndexFood6.numPizza10 >= IndexFood6.maxPizza10)
                    {
                        ListList.Remove(10);
                    }

                    if (IndexFood6.numPizza11 >= IndexFood6.maxPizza11)
                    {
                        ListList.Remove(11);
                    }

                    if (IndexFood6.numPizza12 >= IndexFood6.maxPizza12)
                    {
                        ListList.Remove(12);
                    }

                    int index_1 = Random.Range(0, ListList.Count);
                    if (ListList.Count != 0)
                    {
                        number4 = ListList[index_1];
                    }
                    else
                    {
                        IndexFood6.ResetRandom();
                    }

                    if (number4 == 1)
                    {
                        IndexFood6.numPizza1 += 1;
                    }
                    else if (number4 == 2)
                    {
                        IndexFood6.numPizza2 += 1;
                    }
                    else if (number4 == 3)
                    {
                        IndexFood6.numPizza3 += 1;
                    }
                    else if (number4 == 4)
                    {
                        IndexFood6.numPizza4 += 1;
                    }
                    else if (number4 == 5)
                    {
                        IndexFood6.numPizza5 += 1;
                    }
                    else if (number4 == 6)
                    {
                        IndexFood6.numPizza6 += 1;
                    }
                    else if (number4 == 7)
                    {
                        IndexFood6.numPizza7 += 1;
                    }
                    else if (number4 == 8)
                    {
                        IndexFood6.numPizza8 += 1;
                    }
                    else if (number4 == 9)
                    {
                        IndexFood6.numPizza9 += 1;
                    }
                    else if (number4 == 10)
                    {
                        IndexFood6.numPizza10 += 1;
                    }
                    else if (number4 == 11)
                    {
                        IndexFood6.numPizza11 += 1;
                    }
                    else if (number4 == 12)
                    {
                        IndexFood6.numPizza12 += 1;
                    }

                    IndexFood6.numPizza += 1;
                }
                idFood[index] = number4;
                break;
            default:
                break;
        }
        // Runs for every id, writing the chosen number to the PizzaOrder on the slot, whereas soda
        // and chicken slots get a sprite instead. obj must carry a MenuOrder whose listFood has at
        // least index + 1 entries.
        obj.GetComponent<MenuOrder>().listFood[index].GetComponent<PizzaOrder>().numPizza = idFood[index];
    }

    /// <summary>
    /// Chicken slot: id 14, counted in numChicken under isCall, and shown with FoodManager6's
    /// _orderChicken sprite.
    /// </summary>
    void OrderChicken(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 14;
        if (IndexFood6.isCall)
        {
            IndexFood6.numChicken += 1;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager6.instance._orderChicken;
    }
    /// <summary>
    /// Soda slot: id 13, counted in numCoca under isCall, and shown with FoodManager6's _soda
    /// sprite.
    /// </summary>
    void OrderSodaPizza(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 13;
        if (IndexFood6.isCall)
        {
            IndexFood6.numCoca += 1;
        }
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager6.instance._soda;
    }

    /// <summary>
    /// Returns a random order type from listOrderFood while it has entries, so each type comes up
    /// in proportion to how often it is listed. Once the list is empty, it falls back to a uniform
    /// pick from 1 to NUM_FOOD; the + 1 is needed because the upper bound is exclusive. The type is
    /// not removed here, since CreateOrderPizza does that under isCall.
    /// </summary>
    public int randomFoodPizza()
    {
        if (IndexFood6.listOrderFood.Count > 0)
        {
            int index = Random.Range(0, IndexFood6.listOrderFood.Count);
            return IndexFood6.listOrderFood[index];
        }
        return Random.Range(1, GameSetting.NUM_FOOD + 1);
    }

}
