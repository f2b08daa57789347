using UnityEngine;

/// <summary>
/// A star-gate marker on the map (the map only holds references to it).
/// </summary>
public class UnlockLevel : MonoBehaviour
{
}
