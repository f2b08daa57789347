/*
 * A floating gem label. numReward must be set before Start, as ClickBtnClaim does right after
 * Instantiate. The label rises to local y 150 over 0.7 seconds, then hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardGemAchi : MonoBehaviour
{
    public Text txtReward;
    public int numReward;
    void Start()
    {
        txtReward.text = "x" + numReward;

        LeanTween.moveLocalY(gameObject, 150, 0.7f).
                 setEase(LeanTweenType.easeOutQuad).
                 setOnComplete(() =>
                 {
                     gameObject.SetActive(false);
                 });
    }
    void DestroyObj()
    {
        gameObject.SetActive(false);
    }

}
