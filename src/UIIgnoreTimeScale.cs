/*
 * Steps the attached ParticleSystem by real elapsed time each frame, so it keeps playing while
 * Time.timeScale is 0.
 */
using UnityEngine;

public class UIIgnoreTimeScale : MonoBehaviour
{
    private double lastTime;
    private ParticleSystem particle;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Start () {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update () {
        float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        // restart is false, so the simulation continues from its current state.
        particle.Simulate(deltaTime, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
