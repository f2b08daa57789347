/*
 * Each enable plays a tutorial sound, fills this Image radially over about half a second and shows
 * the optional hand 0.5 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleTutorial : MonoBehaviour
{
    private float countTime;

    private Image ImageCircle;

    [SerializeField]
    private GameObject hand;

    private void OnEnable()
    {
        ImageCircle = base.gameObject.GetComponent<Image>();
        countTime = 0f;
        SoundManager.instance.Sound_CircleTutorial();
        if ((bool)hand)
        {
            Invoke("ShowHandAnimation", 0.5f);
        }
    }

    private void Update()
    {
        if (countTime <= 0.5f)
        {
            countTime += Time.deltaTime;
            // Fill is twice the elapsed time, so 0.25 s gives 0.5; Unity clamps any overshoot to
            // 1.
            ImageCircle.fillAmount = 2f * countTime;
        }
    }

    private void ShowHandAnimation()
    {
        hand.SetActive(value: true);
    }
}
