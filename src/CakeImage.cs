using UnityEngine;

/// <summary>
/// Cake picture in an order slot: numCake (the cake id of the order) picks which of the cakes is
/// shown.
/// </summary>
public class CakeImage : MonoBehaviour
{
    public int numCake;
    public GameObject[] cakes;
    private int shown = -1;

    private void Update()
    {
        if (shown == numCake || cakes == null)
        {
            return;
        }
        shown = numCake;
        for (int i = 0; i < cakes.Length; i++)
        {
            if (cakes[i])
            {
                cakes[i].SetActive(i == numCake - 1);
            }
        }
    }
}
