/*
 * Fills a loading bar over 2 seconds of unscaled time and then restarts it. The object hides
 * itself after 7 seconds, so the bar keeps running while the game is paused; both counters reset
 * on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingIAP : MonoBehaviour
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
            timeLeft += Time.unscaledDeltaTime;
            LoadBar.fillAmount = timeLeft / 2f;
        }
        else
        {
            timeLeft = 0;
        }

        timeCount += Time.unscaledDeltaTime;
        if (timeCount >= 7f)
        {
            gameObject.SetActive(false);
        }
    }
}
