/*
 * Animates a radial fill spinner in 2s cycles and, after 15s of running, calls the given callback
 * and deactivates itself; Init sets its sorting order and callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingIndicator : MonoBehaviour
{
    private float timeLeft;
    private float timeCount;

    public Image imgSpin;
    [SerializeField]
    private Canvas canvas;

    private System.Action callBack;

    public void Init(int orderInLayer, System.Action callBack = null)
    {
        canvas.sortingOrder = orderInLayer;
        this.callBack = callBack;
    }

    void Update()
    {
        if (timeLeft <= 2.0f)
        {
            timeLeft += Time.deltaTime;
            // For example, 1s into a cycle the fill is 0.5; once timeLeft passes 2 it resets to 0
            // on the next frame.
            imgSpin.fillAmount = timeLeft / 2.0f;
        }
        else
        {
            timeLeft = 0.0f;
        }

        timeCount += Time.deltaTime;
        if (timeCount >= 15.0f)
        {
            if (callBack != null) callBack();

            if (gameObject)
            {
                gameObject.SetActive(false);
            }
        }
    }

}
