using UnityEngine;

/// <summary>
/// Art of the gameplay scene shared by its scripts: the cooking clock sprites (1 cooking, 2 burning,
/// 3 fast cooking), the done mark of an order, and the coin-bonus and cupcake prefabs.
/// </summary>
public class UIGamePlay : MonoBehaviour
{
    public static UIGamePlay instance;

    public Sprite clock1, clock1_empty, clock1_full;
    public Sprite clock2, clock2_empty, clock2_full;
    public Sprite clock3, clock3_empty, clock3_full;
    public Sprite order_done;
    public GameObject coin_bonus;
    public GameObject food_cupcake;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
