/*
 * Runs the same looping 2-second fill bar, but on scaled Time.deltaTime, so it freezes when
 * timeScale is 0. The object hides itself after 15 seconds, and both counters reset on each
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingIapInit : MonoBehaviour
{
    private float timeLeft;
    private float timeCount;
    [SerializeField] Image LoadBar;
    private void OnEnable()
    {
        timeLeft = 0;
        timeCount = 0;
    }

    void Update()
    {
        if (timeLeft <= 2f)
        {
            timeLeft += Time.deltaTime;
            LoadBar.fillAmount = timeLeft / 2f;
        }
        else
        {
            timeLeft = 0;
        }

        timeCount += Time.deltaTime;
        if (timeCount >= 15f)
        {
            gameObject.SetActive(false);
        }
    }
}
