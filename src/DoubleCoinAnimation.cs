/*
 * Shows a pop-in for the double-coin indicator when double coins are on outside decorate mode and
 * the boost was not used from pause; otherwise it hides the object or leaves it silent.
 */
using System.Collections;
using UnityEngine;

public class DoubleCoinAnimation : MonoBehaviour
{
    public AudioSource audioSource;

    private void OnEnable()
    {
        // Volume starts at 0 on every enable, and only StartAnimation raises it to the saved sound
        // setting.
        audioSource.volume = 0f;
    }

    private void Start()
    {
        if (!GameSetting.isDecorate)
        {
            if (!GameConstan.doubleCoin)
            {
                base.gameObject.SetActive(value: false);
            }
            else if (!BoostDoubleCoin.isUsedFromPause)
            {
                StartCoroutine(StartAnimation());
            }
        }
        else
        {
            base.gameObject.SetActive(value: false);
        }
    }

    private IEnumerator StartAnimation()
    {
        base.transform.localScale = Vector3.zero;
        // Scale stays at zero for the rest of the first frame before the pop-in begins.
        yield return new WaitForEndOfFrame();
        audioSource.volume = PlayerPrefsX.GetFloat(GameConstan.valeSound, 1f);
        base.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        GameObject starUpgrade = Object.Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
        starUpgrade.transform.parent = base.transform;
        starUpgrade.transform.localScale = Vector3.one;
        starUpgrade.transform.localPosition = Vector3.zero;
        starUpgrade.SetActive(value: true);
        // The chained scales, 1.1 then 0.9 then 1 over 0.5, 0.5 and 0.2 s, use estimated time and
        // so play even with timeScale 0.
        LeanTween.scale(base.gameObject, new Vector3(1.1f, 1.1f, 1f), 0.5f).setUseEstimatedTime(useEstimatedTime: true).setOnComplete((System.Action)delegate
        {
            LeanTween.scale(base.gameObject, new Vector3(0.9f, 0.9f, 1f), 0.5f).setUseEstimatedTime(useEstimatedTime: true).setOnComplete((System.Action)delegate
            {
                LeanTween.scale(base.gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(useEstimatedTime: true).setOnComplete((System.Action)delegate
                {
                });
            });
        });
    }
}
