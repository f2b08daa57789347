using UnityEngine;

/// <summary>
/// A star-gate marker on the map: the stars needed to pass it.
/// </summary>
public class UnlockLevel : MonoBehaviour
{
    public int starUnlock;
}
