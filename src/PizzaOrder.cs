using UnityEngine;

/// <summary>
/// Pizza picture in an order slot: numPizza (the pizza id of the order) picks which of the pizzas
/// is shown.
/// </summary>
public class PizzaOrder : MonoBehaviour
{
    public int numPizza;
    public GameObject[] pizzas;
    private int shown = -1;

    private void Update()
    {
        if (shown == numPizza || pizzas == null)
        {
            return;
        }
        shown = numPizza;
        for (int i = 0; i < pizzas.Length; i++)
        {
            if (pizzas[i])
            {
                pizzas[i].SetActive(i == numPizza - 1);
            }
        }
    }
}
