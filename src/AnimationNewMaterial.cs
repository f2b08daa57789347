/*
 * Pulses this object up and back after a delay, then attaches a star effect to it as a child.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

public class AnimationNewMaterial : MonoBehaviour {
    void Start() {
        DragButton managerHasMaterialNew = this.gameObject.GetComponent<DragButton>();
    }

    /// <summary>
    /// Waits 5.5 s, then scales to 1.2 with easeInBack on estimated time, so time scale does not
    /// slow it, and then back to normal over 0.3 s before spawning the effect.
    /// </summary>
    IEnumerator AnimationStart() {
        yield return new WaitForSeconds(5.5f);
        LeanTween.scale(this.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
            LeanTween.scale(this.gameObject, Vector3.one, 0.3f).setOnComplete(() => {
                GameObject newStars = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
                // Setting the parent keeps the world position, so local position and scale are
                // reset to center the effect on this object.
                newStars.transform.parent = this.transform;
                newStars.transform.localScale = Vector3.one;
                newStars.transform.localPosition = Vector3.zero;
                newStars.SetActive(true);
            });
        });
    }
}
