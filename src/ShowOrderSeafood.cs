/*
 * Fills a customer's order card with dish icons and records the matching dish ids, optionally
 * keeping per-kind counters in IndexFood1 so that random picks respect their caps.
 * CreateOrderSeafood maps a combo number to one, two or three slot fills. Each slot helper writes
 * a dish id into idFood at the slot index and sets the matching sprite from FoodManager5 on the
 * card's MenuOrder component. Ids 1–4 are fish, 5–8 lobster, 9 soda and 10 soup. randomFoodSeafood
 * draws the next combo number from IndexFood1.listOrderFood, and CreateOrderSeafood removes the
 * number it served, resetting the pool once it is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowOrderSeafood : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake most recently.
    /// </summary>
    public static ShowOrderSeafood instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Fills the slots of objInitFood's MenuOrder for combo Food_ID and writes the dish ids into
    /// idFood at the same indexes. idFood and listFood therefore need three entries for combos 10
    /// to 13, two for most other combos, and one for combos 1, 2, 6 and 18. For example, combo 9
    /// puts a fish in slot 0 and a lobster in slot 1. A Food_ID outside 1 to 18 fills nothing but
    /// still goes through the pool bookkeeping below.
    /// </summary>
    public void CreateOrderSeafood(GameObject objInitFood, int Food_ID, Transform MenuOrder, int[] idFood)
    {

        switch (Food_ID)
        {
            case 1:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);

                break;

            case 2:

                OrderCoca(objInitFood, 0, idFood);

                break;

            case 3:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderCoca(objInitFood, 1, idFood);

                break;

            case 4:

                OrderCoca(objInitFood, 0, idFood);
                OrderCoca(objInitFood, 1, idFood);

                break;

            case 5:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomFish(GameSetting.FoodID1, objInitFood, 1, idFood);

                break;

            case 6:

                RandomShrimp(GameSetting.FoodID2, objInitFood, 0, idFood);


                break;

            case 7:
                OrderCoca(objInitFood, 0, idFood);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1, idFood);
               

                break;

            case 8:

                RandomShrimp(GameSetting.FoodID2, objInitFood, 0, idFood);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1, idFood);

                break;

            case 9:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1, idFood);

                break;

            case 10:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);
                RandomShrimp(GameSetting.FoodID2, objInitFood, 1, idFood);
                OrderCoca(objInitFood, 2, idFood);

                break;

            case 11:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderSoup(objInitFood, 1, idFood);
                OrderCoca(objInitFood, 2, idFood);

                break;
            case 12:

                RandomShrimp(GameSetting.FoodID2, objInitFood, 0, idFood);
                OrderSoup(objInitFood, 1, idFood);
                OrderCoca(objInitFood, 2, idFood);



                break;
            case 13:

                RandomShrimp(GameSetting.FoodID2, objInitFood, 0, idFood);
                OrderSoup(objInitFood, 1, idFood);
                RandomFish(GameSetting.FoodID1, objInitFood, 2, idFood);

                break;
            case 14:

                RandomShrimp(GameSetting.FoodID2, objInitFood, 0, idFood);
                OrderSoup(objInitFood, 1, idFood);

                break;
            case 15:

                RandomFish(GameSetting.FoodID1, objInitFood, 0, idFood);
                OrderSoup(objInitFood, 1, idFood);
                break;

            case 16:

                OrderCoca(objInitFood, 0, idFood);

                OrderSoup(objInitFood, 1, idFood);

                break;

            case 17:

                OrderSoup(objInitFood, 0, idFood);
                OrderSoup(objInitFood, 1, idFood);

                break;

            case 18:

                OrderSoup(objInitFood, 0, idFood);

                break;
        }

        // This bookkeeping runs only while IndexFood1.isCall is set. The served combo leaves the
        // pending list (List.Remove drops a single occurrence), and once no combos remain
        // ResetRandom is called.
        if (IndexFood1.isCall)
        {
            if (IndexFood1.listOrderFood.Contains(Food_ID))
            {
                IndexFood1.listOrderFood.Remove(Food_ID);
            }

            if (IndexFood1.listOrderFood.Count == 0)
            {
                IndexFood1.ResetRandom();
            }

        }

    }

    /// <summary>
    /// Fills slot index with a fish whose variety depends on id (GameSetting.FoodID1): 0 always
    /// gives fish 1, 1 picks fish 1 or 2, and 2 picks among fish 1 to 4. Any other value leaves the
    /// slot and idFood untouched. The sprite is ListFoodFish[fish id − 1].
    /// </summary>
    void RandomFish(int id, GameObject obj, int index, int[] idFood)
    {

        switch (id)
        {
            case 0:

                if (IndexFood1.isCall)
                {
                    IndexFood1.numFish++;

                    IndexFood1.numFish1++;

                    
                }

                idFood[index] = 1;
                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodFish[0];



                break;

            case 1:

                
                // Unity's integer Random.Range excludes its upper bound, so this yields 1 or 2.
                int check = Random.Range(1, 3);

                // With counting on, a capped kind forces the other: if fish 1 has reached maxFish1
                // the pick becomes 2, otherwise a capped fish 2 makes it 1. When both are capped
                // the first test wins and fish 2 is served. Example: numFish1 = 3 and maxFish1 = 3
                // give check = 2, and numFish2 rises by one.
                if (IndexFood1.isCall)
                {
                    if (IndexFood1.numFish1 >= IndexFood1.maxFish1)
                    {
                        check = 2;
                    }

                    else if (IndexFood1.numFish2 >= IndexFood1.maxFish2)
                    {
                        check = 1;
                    }

                    if (check == 1)
                    {
                        IndexFood1.numFish1++;


                    }

                    else
                    {
                        IndexFood1.numFish2++;


                    }

                    IndexFood1.numFish++;

                }

                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodFish[check - 1];

                idFood[index] = check;

                break;

            case 2:

                // This random pick from fish 1 to 4 is kept as the result when counting is off or
                // when every kind is capped.
                int check1 = Random.Range(1, 5);

                if (IndexFood1.isCall)
                {
					// The candidates are the fish kinds still below their caps, and one is chosen
					// uniformly. Example: with fish 1 and 3 capped the list is {2, 4}, and r of 0
					// or 1 picks between them.
					List<int> listTemp = new List<int>() { 1, 2, 3, 4 };
					if (IndexFood1.numFish1 >= IndexFood1.maxFish1)
					{
						listTemp.Remove(1);
					}
					if (IndexFood1.numFish2 >= IndexFood1.maxFish2)
					{
						listTemp.Remove(2);
					}
					if (IndexFood1.numFish3 >= IndexFood1.maxFish3)
					{
						listTemp.Remove(3);
					}
					if (IndexFood1.numFish4 >= IndexFood1.maxFish4)
					{
						listTemp.Remove(4);
					}
					int r = Random.Range(0, listTemp.Count);
					if (listTemp.Count != 0)
					{
						check1 = listTemp[r];
					}
					else
					{
						// When all four kinds are capped, ResetRandom runs and the unrestricted
						// pick from above is served.
						IndexFood1.ResetRandom();
					}
					if (check1 == 1)
					{
						IndexFood1.numFish1++;
					}
					else if (check1 == 2)
					{
						IndexFood1.numFish2++;
					}
					else if (check1 == 3)
					{
						IndexFood1.numFish3++;
					}
					else if (check1 == 4)
					{
						IndexFood1.numFish4++;
					}

					IndexFood1.numFish++;
                }

                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodFish[check1 - 1];

                idFood[index] = check1;


                break;
        }

    }

    /// <summary>
    /// Uses the same scheme as RandomFish for lobster: id (GameSetting.FoodID2) 1 gives lobster 5,
    /// 2 picks 5 or 6, and 3 picks among 5 to 8. Any other value, including 0, leaves the slot
    /// untouched. Sprites come from ListFoodLobster[id − 5].
    /// </summary>
    void RandomShrimp(int id, GameObject obj, int index, int[] idFood)
    {

        switch (id)
        {


            case 1:

                idFood[index] = 5;

                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodLobster[0];
                if (IndexFood1.isCall)
                {

                    IndexFood1.numShrimp++;

                    IndexFood1.numShrimp1++;


                }

                break;

            case 2:


                int check = Random.Range(5, 7);

                if (IndexFood1.isCall)
                {
                    // If lobster 5 is capped the pick becomes 6; otherwise a capped lobster 6
                    // makes it 5. When both are capped, 6 is served.
                    if (IndexFood1.numShrimp1 >= IndexFood1.maxShrimp1)
                    {
                        check = 6;

                    }
                    else if (IndexFood1.numShrimp2 >= IndexFood1.maxShrimp2)
                    {
                        check = 5;
                    }

                    if (check == 5)
                    {

                        IndexFood1.numShrimp1++;


                    }

                    else
                    {
                        IndexFood1.numShrimp2++;


                    }

                    IndexFood1.numShrimp++;
                }

                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodLobster[check - 5];

                idFood[index] = check;


                break;

            case 3:

                int check2 = Random.Range(5, 9);

                if (IndexFood1.isCall)
                {
                    
					// The lobster kinds below their caps form the candidate list. When the list is
					// empty, ResetRandom runs and the unrestricted 5-to-8 pick is kept.
					List<int> listTemp = new List<int>() { 5, 6, 7, 8 };
					if (IndexFood1.numShrimp1 >= IndexFood1.maxShrimp1)
					{
						listTemp.Remove(5);
					}
					if (IndexFood1.numShrimp2 >= IndexFood1.maxShrimp2)
					{
						listTemp.Remove(6);
					}
					if (IndexFood1.numShrimp3 >= IndexFood1.maxShrimp3)
					{
						listTemp.Remove(7);
					}
					if (IndexFood1.numShrimp4 >= IndexFood1.maxShrimp4)
					{
						listTemp.Remove(8);
					}
					int r = Random.Range(0, listTemp.Count);
					if (listTemp.Count != 0)
					{
						check2 = listTemp[r];
					}
					else
					{
						IndexFood1.ResetRandom();
					}
					if (check2 == 5)
					{
						IndexFood1.numShrimp1++;
					}
					else if (check2 == 6)
					{
						IndexFood1.numShrimp2++;
					}
					else if (check2 == 7)
					{
						IndexFood1.numShrimp3++;
					}
					else if (check2 == 8)
					{
						IndexFood1.numShrimp4++;
					}

					IndexFood1.numShrimp++;
                }

                obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.ListFoodLobster[check2 - 5];

                idFood[index] = check2;

                break;
        }

    }

    /// <summary>
    /// Soup takes id 10 and the soup sprite, and numSoup counts it only while isCall is on.
    /// </summary>
    void OrderSoup(GameObject obj, int index, int[] idFood)
    {

        idFood[index] = 10;

        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.soup;

        if (IndexFood1.isCall)
        {

            IndexFood1.numSoup++;

        }
    }

    /// <summary>
    /// Soda takes id 9 and the soda1 sprite, and numCoca counts it only while isCall is on.
    /// </summary>
    void OrderCoca(GameObject obj, int index, int[] idFood)
    {
        idFood[index] = 9;
        obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager5.instance.soda1;
        if (IndexFood1.isCall)
        {

            IndexFood1.numCoca++;

        }
    }

    /// <summary>
    /// Returns the next combo number as a uniform pick from IndexFood1.listOrderFood, without
    /// removing it from the list. When that list is empty, it returns a uniform value from 1 to
    /// GameSetting.NUM_FOOD; the +1 is needed because the upper bound is exclusive.
    /// </summary>
    public int randomFoodSeafood()
    {

        if (IndexFood1.listOrderFood.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, IndexFood1.listOrderFood.Count);
            return IndexFood1.listOrderFood[index];
        }

        return Random.Range(1, GameSetting.NUM_FOOD + 1);


    }
}
