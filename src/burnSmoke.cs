/*
 * Holds a particle system reference in abc; Start does nothing.
 */
using UnityEngine;

public class burnSmoke : MonoBehaviour
{
    public ParticleSystem abc;

    void Start()
    {
    }
}
