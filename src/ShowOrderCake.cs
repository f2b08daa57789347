/*
 * Fills the food slots of an order for a requested combination. CreateOrderCake maps Food_ID 1 to
 * 16 onto up to three slots and calls RandomCake, OrderCream or OrderCanolli for each slot index.
 * Each helper writes an id into idFood[index] and updates the matching listFood entry of the
 * MenuOrder on the passed object. When IndexFood8.isCall is set, the helpers also update counters
 * in IndexFood8, and the served Food_ID is removed from listOrderFood, which randomFoodCake draws
 * from to pick the next combination.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowOrderCake : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so callers reach whichever instance woke last.
	/// </summary>
	public static ShowOrderCake instance;

	public ShowOrderCake()
	{
	}

	private void Awake()
	{
		ShowOrderCake.instance = this;
	}

	/// <summary>
	/// Slot order matters because idFood[index] and listFood[index] are paired. idFood needs at
	/// least as many entries as the slots a case fills, which is three for cases 10 to 16. An
	/// unknown Food_ID fills nothing but still reaches the list bookkeeping below.
	/// </summary>
	public void CreateOrderCake(GameObject objInitFood, int Food_ID, Transform MenuOrder, int[] idFood)
	{
		switch (Food_ID)
		{
			// Every cake slot passes GameSetting.FoodID1 as the level of cake choice. For example,
			// Food_ID 3 gives slot 0 a cake and slot 1 cream with id 14.
			case 1:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				break;
			}
			case 2:
			{
				this.OrderCream(objInitFood, 0, idFood);
				break;
			}
			case 3:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				this.OrderCream(objInitFood, 1, idFood);
				break;
			}
			case 4:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 1, idFood);
				break;
			}
			case 5:
			{
				this.OrderCream(objInitFood, 0, idFood);
				this.OrderCream(objInitFood, 1, idFood);
				break;
			}
			case 6:
			{
				this.OrderCanolli(objInitFood, 0, idFood);
				break;
			}
			case 7:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				this.OrderCanolli(objInitFood, 1, idFood);
				break;
			}
			case 8:
			{
				this.OrderCream(objInitFood, 0, idFood);
				this.OrderCanolli(objInitFood, 1, idFood);
				break;
			}
			case 9:
			{
				this.OrderCanolli(objInitFood, 0, idFood);
				this.OrderCanolli(objInitFood, 1, idFood);
				break;
			}
			case 10:
			{
				this.OrderCream(objInitFood, 0, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 1, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 2, idFood);
				break;
			}
			case 11:
			{
				this.OrderCream(objInitFood, 0, idFood);
				this.OrderCanolli(objInitFood, 1, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 2, idFood);
				break;
			}
			case 12:
			{
				this.OrderCream(objInitFood, 0, idFood);
				this.OrderCream(objInitFood, 1, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 2, idFood);
				break;
			}
			case 13:
			{
				this.OrderCream(objInitFood, 0, idFood);
				this.OrderCream(objInitFood, 1, idFood);
				this.OrderCanolli(objInitFood, 2, idFood);
				break;
			}
			case 14:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 1, idFood);
				this.OrderCanolli(objInitFood, 2, idFood);
				break;
			}
			case 15:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				this.OrderCanolli(objInitFood, 1, idFood);
				this.OrderCanolli(objInitFood, 2, idFood);
				break;
			}
			case 16:
			{
				this.RandomCake(GameSetting.FoodID1, objInitFood, 0, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 1, idFood);
				this.RandomCake(GameSetting.FoodID1, objInitFood, 2, idFood);
				break;
			}
			default:
			{
				break;
			}
		}
		// Only in isCall mode: the served combination leaves listOrderFood, so randomFoodCake
		// cannot offer it again. When the last entry is removed, ResetRandom is called.
		if (IndexFood8.isCall)
		{
			if (IndexFood8.listOrderFood.Contains(Food_ID))
			{
				IndexFood8.listOrderFood.Remove(Food_ID);
			}
			if (IndexFood8.listOrderFood.Count == 0)
			{
				IndexFood8.ResetRandom();
			}
		}
	}

	/// <summary>
	/// id widens the pool of candidate cakes: 0 gives {11}, 1 gives {3,11}, 2 adds 10, 3 adds 2, 4
	/// adds 12 and 5 adds 9. In isCall mode, any candidate whose ArrayNumCake count has reached its
	/// ArrayMaxCake is dropped, one of the rest is chosen at random, and its count is raised. An id
	/// outside 0 to 5 leaves idFood[index] as it was, but the value is still pushed to the
	/// CakeImage.
	/// </summary>
	private void RandomCake(int id, GameObject obj, int index, int[] idFood)
	{
		switch (id)
		{
			case 0:
			{
				// Outside isCall mode this case leaves cake at 0.
				int cake = 0;
				if (IndexFood8.isCall)
				{
					List<int> listCake = new List<int>()
					{
						11
					};
					if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
					{
						listCake.Remove(11);
					}
					// The int overload of Random.Range excludes its maximum, so random falls in
					// [0, Count). It is drawn before the empty check, and on an empty list it is
					// simply unused.
					int random = UnityEngine.Random.Range(0, listCake.Count);
					// When every candidate is capped, for example ArrayNumCake[11] is 3 with a max
					// of 3, ResetRandom is called and cake stays 0.
					if (listCake.Count <= 0)
					{
						IndexFood8.ResetRandom();
					}
					else
					{
						cake = listCake[random];
					}
					// During the tutorial, cake is forced to 11 even if 11 is capped, and its
					// count still rises.
					if (TutorialRes8.isTutorial)
					{
						cake = 11;
					}
					if (cake == 11)
					{
						IndexFood8.ArrayNumCake[11] += 1;
					}
					// This total counts every pick, including the case where no candidate remained
					// and cake is 0.
					IndexFood8.ArrayNumCake[0] += 1;
				}
				idFood[index] = cake;
				break;
			}
			case 1:
			{
				int cake = 0;
				if (IndexFood8.isCall)
				{
					List<int> listCake = new List<int>()
					{
						3,
						11
					};
					if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
					{
						listCake.Remove(11);
					}
					if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
					{
						listCake.Remove(3);
					}
					int random = UnityEngine.Random.Range(0, listCake.Count);
					if (listCake.Count <= 0)
					{
						IndexFood8.ResetRandom();
					}
					else
					{
						cake = listCake[random];
					}
					if (cake == 11)
					{
						IndexFood8.ArrayNumCake[11] += 1;
					}
					else if (cake == 3)
					{
						IndexFood8.ArrayNumCake[3] += 1;
					}
					IndexFood8.ArrayNumCake[0] += 1;
				}
				idFood[index] = cake;
				break;
			}
			case 2:
			{
				int cake = 0;
				if (IndexFood8.isCall)
				{
					List<int> listCake = new List<int>()
					{
						3,
						11,
						10
					};
					if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
					{
						listCake.Remove(11);
					}
					if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
					{
						listCake.Remove(3);
					}
					if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
					{
						listCake.Remove(10);
					}
					int random = UnityEngine.Random.Range(0, listCake.Count);
					if (listCake.Count <= 0)
					{
						IndexFood8.ResetRandom();
					}
					else
					{
						cake = listCake[random];
					}
					// Only the chosen cake's own counter grows, so each cap applies to its own
					// cake. Index 0 counts all picks.
					if (cake == 10)
					{
						IndexFood8.ArrayNumCake[10] += 1;
					}
					else if (cake == 11)
					{
						IndexFood8.ArrayNumCake[11] += 1;
					}
					else if (cake == 3)
					{
						IndexFood8.ArrayNumCake[3] += 1;
					}
					IndexFood8.ArrayNumCake[0] += 1;
				}
				idFood[index] = cake;
				break;
			}
			case 3:
			{
				int cake = 0;
				if (IndexFood8.isCall)
				{
					List<int> listCake = new List<int>()
					{
						3,
						11,
						10,
						2
					};
					if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
					{
						listCake.Remove(11);
					}
					if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
					{
						listCake.Remove(3);
					}
					if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
					{
						listCake.Remove(10);
					}
					if (IndexFood8.ArrayNumCake[2] >= IndexFood8.ArrayMaxCake[2])
					{
						listCake.Remove(2);
					}
					int random = UnityEngine.Random.Range(0, listCake.Count);
					if (listCake.Count <= 0)
					{
						IndexFood8.ResetRandom();
					}
					else
					{
						cake = listCake[random];
					}
					if (cake == 10)
					{
						IndexFood8.ArrayNumCake[10] += 1;
					}
					else if (cake == 11)
					{
						IndexFood8.ArrayNumCake[11] += 1;
					}
					else if (cake == 3)
					{
						IndexFood8.ArrayNumCake[3] += 1;
					}
					else if (cake == 2)
					{
						IndexFood8.ArrayNumCake[2] += 1;
					}
					IndexFood8.ArrayNumCake[0] += 1;
				}
				idFood[index] = cake;
				break;
			}
			case 4:
			{
				int cake = 0;
				if (IndexFood8.isCall)
				{
					List<int> listCake = new List<int>()
					{
						3,
						11,
						10,
						2,
						12
					};
					if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
					{
						listCake.Remove(11);
					}
					if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
					{
						listCake.Remove(3);
					}
					if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
					{
						listCake.Remove(10);
					}
					if (IndexFood8.ArrayNumCake[2] >= IndexFood8.ArrayMaxCake[2])
					{
						listCake.Remove(2);
					}
					if (IndexFood8.ArrayNumCake[12] >= IndexFood8.ArrayMaxCake[12])
					{
						listCake.Remove(12);
					}
					int random = UnityEngine.Random.Range(0, listCake.Count);
					if (listCake.Count <= 0)
					{
						IndexFood8.ResetRandom();
					}
					else
					{
						cake = listCake[random];
					}
					if (cake == 10)
					{
						IndexFood8.ArrayNumCake[10] += 1;
					}
					else if (cake == 11)
					{
						IndexFood8.ArrayNumCake[11] += 1;
					}
					else if (cake == 3)
					{
						IndexFood8.ArrayNumCake[3] += 1;
					}
					else if (cake == 2)
					{
						IndexFood8.ArrayNumCake[2] += 1;
					}
					else if (cake == 12)
					{
						IndexFood8.ArrayNumCake[12] += 1;
					}
					IndexFood8.ArrayNumCake[0] += 1;
				}
				idFood[index] = cake;
				break;
			}
			case 5:
			{
				int cake = 0;
				if (IndexFood8.isCall)
				{
					List<int> listCake = new List<int>()
					{
						3,
						11,
						10,
						2,
						12,
						9
					};
					if (IndexFood8.ArrayNumCake[11] >= IndexFood8.ArrayMaxCake[11])
					{
						listCake.Remove(11);
					}
					if (IndexFood8.ArrayNumCake[3] >= IndexFood8.ArrayMaxCake[3])
					{
						listCake.Remove(3);
					}
					if (IndexFood8.ArrayNumCake[10] >= IndexFood8.ArrayMaxCake[10])
					{
						listCake.Remove(10);
					}
					if (IndexFood8.ArrayNumCake[2] >= IndexFood8.ArrayMaxCake[2])
					{
						listCake.Remove(2);
					}
					if (IndexFood8.ArrayNumCake[12] >= IndexFood8.ArrayMaxCake[12])
					{
						listCake.Remove(12);
					}
					if (IndexFood8.ArrayNumCake[9] >= IndexFood8.ArrayMaxCake[9])
					{
						listCake.Remove(9);
					}
					int random = UnityEngine.Random.Range(0, listCake.Count);
					if (listCake.Count <= 0)
					{
						IndexFood8.ResetRandom();
					}
					else
					{
						cake = listCake[random];
					}
					if (cake == 10)
					{
						IndexFood8.ArrayNumCake[10] += 1;
					}
					else if (cake == 11)
					{
						IndexFood8.ArrayNumCake[11] += 1;
					}
					else if (cake == 3)
					{
						IndexFood8.ArrayNumCake[3] += 1;
					}
					else if (cake == 2)
					{
						IndexFood8.ArrayNumCake[2] += 1;
					}
					else if (cake == 12)
					{
						IndexFood8.ArrayNumCake[12] += 1;
					}
					else if (cake == 9)
					{
						IndexFood8.ArrayNumCake[9] += 1;
					}
					IndexFood8.ArrayNumCake[0] += 1;
				}
				else
				{
					// Only FoodID1 5 picks a cake when isCall is off. It uses all six candidates
					// with no cap checks, while lower ids leave 0 in that mode.
					List<int> listCake = new List<int>()
					{
						3,
						11,
						10,
						2,
						12,
						9
					};
					int random = UnityEngine.Random.Range(0, listCake.Count);
					cake = listCake[random];
				}
				idFood[index] = cake;
				break;
			}
		}
		// Copies the chosen id to the CakeImage in the same slot. The object must carry a
		// MenuOrder whose listFood reaches this index and has a CakeImage.
		obj.GetComponent<MenuOrder>().listFood[index].gameObject.GetComponent<CakeImage>().numCake = idFood[index];
	}

	/// <summary>
	/// A canolli slot always gets id 13. Only in isCall mode is it counted in numCanolli, and the
	/// slot sprite is set directly rather than through CakeImage.
	/// </summary>
	private void OrderCanolli(GameObject obj, int index, int[] idFood)
	{
		idFood[index] = 13;
		if (IndexFood8.isCall)
		{
			IndexFood8.numCanolli++;
		}
		obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager8.intance.canolli;
	}

	/// <summary>
	/// Works like OrderCanolli but uses id 14, the numCream counter and the cream1 sprite.
	/// </summary>
	private void OrderCream(GameObject obj, int index, int[] idFood)
	{
		idFood[index] = 14;
		if (IndexFood8.isCall)
		{
			IndexFood8.numCream++;
		}
		obj.GetComponent<MenuOrder>().listFood[index].sprite = FoodManager8.intance.cream1;
	}

	/// <summary>
	/// With an empty list it picks uniformly from 1 to NUM_FOOD inclusive (the +1 offsets the
	/// exclusive maximum), so NUM_FOOD 16 gives 1 to 16. Otherwise it picks a remaining entry
	/// without removing it; CreateOrderCake does the removal.
	/// </summary>
	public int randomFoodCake()
	{
		if (IndexFood8.listOrderFood.Count <= 0)
		{
			return UnityEngine.Random.Range(1, GameSetting.NUM_FOOD + 1);
		}
		int random = UnityEngine.Random.Range(0, IndexFood8.listOrderFood.Count);
		return IndexFood8.listOrderFood[random];
	}
}
