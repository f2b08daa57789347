/*
 * Builds the food icons of one customer order. CreateOrderMexican turns an order type from 1 to 19
 * into up to three slots. Each slot is filled by a burrito, taco, soda or guacamole helper, which
 * sets the slot's sprite on the MenuOrder component and writes a food id into idFood. The burrito
 * and taco helpers pick a variant from the tier given by GameSetting.FoodID1 or FoodID2. While
 * IndexFood2.isCall is true, each pick is counted in IndexFood2's static counters, capped variants
 * are steered away from, and used order types leave IndexFood2.listOrderFood, the pool that
 * randomFoodMexican draws from; an empty pool or a tier with every variant capped calls
 * IndexFood2.instance.ResetRandom.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowOrderMexican : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static ShowOrderMexican instance;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Slots run from index 0 to 2. idFood and the MenuOrder listFood array need as many entries as
	/// the order type uses: three for types 10 to 14 and 19. The ids written are 1 or 2 for
	/// burritos, 3 to 9 for tacos, 12 for soda and 13 for guacamole.
	/// </summary>
	public void CreateOrderMexican(GameObject objInitFood, int Food_ID, Transform MenuOrder, int[] idFood)
	{
		switch (Food_ID)
		{
			case 1:
				RandomBurrito(GameSetting.FoodID1, objInitFood, 0, idFood);
				break;
			case 2:
				OrderCocaMexican(objInitFood, 0, idFood);
				break;
			// For example, type 3 puts a burrito in slot 0 and a soda in slot 1.
			case 3:
				RandomBurrito(GameSetting.FoodID1, objInitFood, 0, idFood);
				OrderCocaMexican(objInitFood, 1, idFood);
				break;
			case 4:
				RandomBurrito(GameSetting.FoodID1, objInitFood, 0, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 1, idFood);
				break;
			case 5:
				OrderCocaMexican(objInitFood, 0, idFood);
				OrderCocaMexican(objInitFood, 1, idFood);
				break;
			case 6:
				RandomTaco(GameSetting.FoodID2, objInitFood, 0, idFood);
				break;
			case 7:
				OrderCocaMexican(objInitFood, 0, idFood);
				RandomTaco(GameSetting.FoodID2, objInitFood, 1, idFood);
				break;
			case 8:
				RandomTaco(GameSetting.FoodID2, objInitFood, 0, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 1, idFood);
				break;
			case 9:
				RandomTaco(GameSetting.FoodID2, objInitFood, 0, idFood);
				RandomTaco(GameSetting.FoodID2, objInitFood, 1, idFood);
				break;
			case 10:
				RandomTaco(GameSetting.FoodID2, objInitFood, 0, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 1, idFood);
				OrderCocaMexican(objInitFood, 2, idFood);
				break;
			case 11:
				OrderCocaMexican(objInitFood, 0, idFood);
				RandomTaco(GameSetting.FoodID2, objInitFood, 1, idFood);
				RandomTaco(GameSetting.FoodID2, objInitFood, 2, idFood);
				break;
			case 12:
				OrderCocaMexican(objInitFood, 0, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 1, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 2, idFood);
				break;
			case 13:
				RandomTaco(GameSetting.FoodID2, objInitFood, 0, idFood);
				OrderCocaMexican(objInitFood, 1, idFood);
				OrderCocaMexican(objInitFood, 2, idFood);
				break;
			case 14:
				RandomBurrito(GameSetting.FoodID1, objInitFood, 0, idFood);
				OrderCocaMexican(objInitFood, 1, idFood);
				OrderCocaMexican(objInitFood, 2, idFood);
				break;
			case 15:
				OrderGuacamole(objInitFood, 0, idFood);
				break;
			case 16:
				OrderGuacamole(objInitFood, 0, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 1, idFood);
				break;
			case 17:
				OrderGuacamole(objInitFood, 0, idFood);
				RandomTaco(GameSetting.FoodID2, objInitFood, 1, idFood);
				break;
			case 18:
				OrderGuacamole(objInitFood, 0, idFood);
				OrderGuacamole(objInitFood, 1, idFood);
				break;
			case 19:
				// Type 19 fills slots 1 and 2 first and puts the guacamole in slot 0. A type
				// outside 1 to 19 fills no slot but still runs the pool bookkeeping below.
				RandomTaco(GameSetting.FoodID2, objInitFood, 1, idFood);
				RandomBurrito(GameSetting.FoodID1, objInitFood, 2, idFood);
				OrderGuacamole(objInitFood, 0, idFood);
				break;
		}

		// With counting on, the order type just built leaves the pool, and an empty pool triggers
		// ResetRandom.
		if (IndexFood2.isCall)
		{
			if (IndexFood2.listOrderFood.Contains(Food_ID))
				IndexFood2.listOrderFood.Remove(Food_ID);

			if (IndexFood2.listOrderFood.Count == 0)
				IndexFood2.instance.ResetRandom();
		}
	}

	/// <summary>
	/// id is the burrito tier: 1 always gives variant 1, and 2 picks variant 1 or 2. Any other id
	/// leaves the slot and idFood unchanged.
	/// </summary>
	private void RandomBurrito(int id, GameObject obj, int index, int[] idFood)
	{
		switch (id)
		{
			case 1:
				// Tier 1 has a single variant. With counting on, both its own counter and the
				// burrito total go up.
				int random = 1;
				if (IndexFood2.isCall)
				{
					IndexFood2.numBurrito1++;
					IndexFood2.numBurrito++;
				}
				obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.burrito1;
				idFood[index] = random;
				break;
			case 2:
				// Random.Range with int bounds excludes the max, so this gives 1 or 2.
				int randomCase = Random.Range(1, 3);
				if (IndexFood2.isCall)
				{
					List<int> list = new List<int>() { 1, 2 };

					if (IndexFood2.numBurrito1 >= IndexFood2.maxBurrito1)
						list.Remove(1);
					if (IndexFood2.numBurrito2 >= IndexFood2.maxBurrito2)
						list.Remove(2);

					// index1 is drawn before the empty check but used only when the list has
					// entries. With no variant left, ResetRandom runs and the earlier roll is kept
					// and still counted.
					int index1 = Random.Range(0, list.Count);
					if (list.Count != 0)
						randomCase = list[index1];
					else
						IndexFood2.instance.ResetRandom();

					if (randomCase == 1)
						IndexFood2.numBurrito1++;
					else if (randomCase == 2)
						IndexFood2.numBurrito2++;

					IndexFood2.numBurrito++;
				}

				if (randomCase == 1)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.burrito1;
				}
				else if (randomCase == 2)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.burrito2;
				}
				idFood[index] = randomCase;
				break;
		}
	}

	/// <summary>
	/// id is the taco tier, and any other id leaves the slot unchanged. Taco ids map to CheckIdTaco
	/// arguments by a fixed table: 3 to 1, 4 to 3, 5 to 6, 6 to 5, 7 to 4, 8 to 7 and 9 to 8. They
	/// map to counters numTaco1 to numTaco7 in order.
	/// </summary>
	private void RandomTaco(int id, GameObject obj, int index, int[] idFood)
	{
		switch (id)
		{
			case 1:
				obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
				// Tier 1 always yields id 3.
				idFood[index] = 3;

				if (IndexFood2.isCall)
				{
					IndexFood2.numTaco1++;
					IndexFood2.numTaco++;
				}

				break;
			case 2:
				// This gives 3 or 4. With counting on, a capped taco1 forces 4; otherwise a capped
				// taco2 forces 3. When both are capped, 4 is used and numTaco2 is still raised.
				int random = Random.Range(3, 5);
				if (IndexFood2.isCall)
				{
					if (IndexFood2.numTaco1 >= IndexFood2.maxTaco1)
						random = 4;
					else if (IndexFood2.numTaco2 >= IndexFood2.maxTaco2)
						random = 3;

					if (random == 3)
						IndexFood2.numTaco1++;
					else
						IndexFood2.numTaco2++;

					IndexFood2.numTaco++;
				}

				if (random == 3)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
				}
				else if (random == 4)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(3);
				}
				idFood[index] = random;
				break;
			case 3:
				// Starts as a random tier 3 id; used as is when not counting, or when every
				// variant is capped.
				int randomCase = new int[] { 3, 4, 5, 8 }[Random.Range(0, 4)];
				if (IndexFood2.isCall)
				{
					List<int> list = new List<int>() { 3, 4, 5, 8 };

					if (IndexFood2.numTaco1 >= IndexFood2.maxTaco1)
						list.Remove(3);
					if (IndexFood2.numTaco2 >= IndexFood2.maxTaco2)
						list.Remove(4);
					if (IndexFood2.numTaco3 >= IndexFood2.maxTaco3)
						list.Remove(5);
					if (IndexFood2.numTaco6 >= IndexFood2.maxTaco6)
						list.Remove(8);

					int index1 = Random.Range(0, list.Count);
					if (list.Count != 0)
						randomCase = list[index1];
					else
						IndexFood2.instance.ResetRandom();

					if (randomCase == 3)
					{
						IndexFood2.numTaco1++;
					}
					else if (randomCase == 4)
					{
						IndexFood2.numTaco2++;
					}
					else if (randomCase == 5)
					{
						IndexFood2.numTaco3++;
					}
					else if (randomCase == 8)
					{
						IndexFood2.numTaco6++;
					}
					IndexFood2.numTaco++;
				}

				if (randomCase == 3)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
				}
				else if (randomCase == 4)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(3);
				}
				else if (randomCase == 5)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(6);
				}
				else if (randomCase == 8)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(7);
				}
				idFood[index] = randomCase;
				break;
			case 4:
				// Random.Range(3, 10) gives 3 to 9, so all seven variants are possible.
				int randomNumber = Random.Range(3, 10);
				if (IndexFood2.isCall)
				{
					List<int> list = new List<int>() { 3, 4, 5, 6, 7, 8, 9 };

					if (IndexFood2.numTaco1 >= IndexFood2.maxTaco1)
						list.Remove(3);
					if (IndexFood2.numTaco2 >= IndexFood2.maxTaco2)
						list.Remove(4);
					if (IndexFood2.numTaco3 >= IndexFood2.maxTaco3)
						list.Remove(5);
					if (IndexFood2.numTaco4 >= IndexFood2.maxTaco4)
						list.Remove(6);
					if (IndexFood2.numTaco5 >= IndexFood2.maxTaco5)
						list.Remove(7);
					if (IndexFood2.numTaco6 >= IndexFood2.maxTaco6)
						list.Remove(8);
					if (IndexFood2.numTaco7 >= IndexFood2.maxTaco7)
						list.Remove(9);

					// This uses the same fallback as the burrito tier: with every variant capped,
					// ResetRandom runs and the first roll is kept and counted.
					int index1 = Random.Range(0, list.Count);
					if (list.Count != 0)
						randomNumber = list[index1];
					else
						IndexFood2.instance.ResetRandom();

					if (randomNumber == 3)
					{
						IndexFood2.numTaco1++;
					}
					else if (randomNumber == 4)
					{
						IndexFood2.numTaco2++;
					}
					else if (randomNumber == 5)
					{
						IndexFood2.numTaco3++;
					}
					else if (randomNumber == 6)
					{
						IndexFood2.numTaco4++;
					}
					else if (randomNumber == 7)
					{
						IndexFood2.numTaco5++;
					}
					else if (randomNumber == 8)
					{
						IndexFood2.numTaco6++;
					}
					else if (randomNumber == 9)
					{
						IndexFood2.numTaco7++;
					}
					IndexFood2.numTaco++;
				}

				if (randomNumber == 3)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(1);
				}
				else if (randomNumber == 4)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(3);
				}
				else if (randomNumber == 5)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(6);
				}
				else if (randomNumber == 6)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(5);
				}
				else if (randomNumber == 7)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(4);
				}
				else if (randomNumber == 8)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(7);
				}
				else if (randomNumber == 9)
				{
					obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.CheckIdTaco(8);
				}
				idFood[index] = randomNumber;
				break;
		}
	}

	private void OrderGuacamole(GameObject obj, int index, int[] idFood)
	{
		// Guacamole and soda each have a single variant, ids 13 and 12, and only a total counter.
		idFood[index] = 13;
		obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.imgGuacamol;
		if (IndexFood2.isCall)
			IndexFood2.numGuacamol++;
	}

	private void OrderCocaMexican(GameObject obj, int index, int[] idFood)
	{
		idFood[index] = 12;
		obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManage1.instance.imgSoda1;
		if (IndexFood2.isCall)
			IndexFood2.numCoca++;
	}

	/// <summary>
	/// Returns a random entry of the pool while it has any, otherwise a uniform value from 1 to
	/// NUM_FOOD inclusive, since the int max is exclusive. Drawing doesn't remove the entry;
	/// CreateOrderMexican does that when counting is on.
	/// </summary>
	public int randomFoodMexican()
	{
		if (IndexFood2.listOrderFood.Count > 0)
		{
			var index = UnityEngine.Random.Range(0, IndexFood2.listOrderFood.Count);
			return IndexFood2.listOrderFood[index];
		}
		else
		{
			return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);
		}
	}
}
