/*
 * Shows a "Loading" label whose dots cycle through one, two and three while the object is active,
 * and hides the object again after about 15 seconds. Start stores the static instance and
 * deactivates the object, and each later enable resets the counters and starts a repeating
 * UpdateText call.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAssetBundle : MonoBehaviour
{
    public static LoadingAssetBundle intance;
    private float timeCount;
    private int timeLeft;
    public Text txtLoadingAsset;
    private void OnEnable()
    {
        this.timeLeft = 0;
        this.timeCount = 0f;
        base.transform.localScale = Vector3.one;
        // The first update comes after 0.5 seconds, then one every 0.4 seconds.
        base.InvokeRepeating("UpdateText", 0.5f, 0.4f);
    }
    private void Start()
    {
        LoadingAssetBundle.intance = this;
        base.transform.localScale = Vector3.one;
        this.gameObject.SetActive(false);
    }
    private void UpdateText()
    {
        this.timeCount += 0.4f;
        // After about 38 calls (38 × 0.4 = 15.2) the repeating call stops and the object hides;
        // the label is still set once on that final call.
        if (this.timeCount >= 15f)
        {
            CancelInvoke();
            this.gameObject.SetActive(false);
        }
        // Since 0.4 × 2.5 = 1, this is roughly the call count mod 3: call 1 gives 1 ("Loading."),
        // call 2 gives 2, call 3 gives 0 (three dots).
        this.timeLeft = (int)(this.timeCount * 2.5f) % 3;
        if (this.timeLeft == 1)
        {
            this.txtLoadingAsset.text = "Loading.";
        }
        else
        {
            if (this.timeLeft == 2)
            {
                this.txtLoadingAsset.text = "Loading. .";
            }
            else
            {
                this.txtLoadingAsset.text = "Loading. . .";
            }
        }
    }
}
