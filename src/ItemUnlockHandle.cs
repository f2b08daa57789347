using UnityEngine;

/// <summary>
/// Map ingredients that show while the player is below the level that unlocks them.
/// </summary>
public class ItemUnlockHandle : MonoBehaviour
{
    public int unlockAtLevel;

    public GameObject[] ingredientItem;
}
