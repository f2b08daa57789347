/*
 * Plays the same heart-leaving animation as the map version, but clears isHeartAnimation at once
 * in Start. Heart slots start at child 3. The tutorial step runs without hiding any backdrop, and
 * the tween runs only while heartAnimation still exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeartController : MonoBehaviour {

	[SerializeField]
	private GameObject heartAnimation;
	public static bool isHeartAnimation = false;

	void Start () {
		if (isHeartAnimation) {
			heartAnimation.SetActive(true);
			int heart = GameConstan.GetHeart ();
			heartAnimation.transform.localPosition = transform.GetChild(3 + heart).localPosition;
			isHeartAnimation = false;
			StartCoroutine (FlyHeart ());
		}
	}
	IEnumerator FlyHeart(){
		yield return new WaitForSeconds (1f);
		if (!PlayerPrefs.HasKey ("TutorialSubHeart")) {
			TutorialMap.instance.SetStep (0);
		}
		if (heartAnimation) {
			LeanTween.moveLocalY (heartAnimation, -150f, 0.6f);
			LeanTween.scale (heartAnimation, new Vector3 (2.0f, 2.0f, 2.0f), 0.4f).setOnComplete (() => {
				LeanTween.scale (heartAnimation, Vector3.zero, 0.4f);
			});
		}
	}
	/// <summary>
	/// After 1.2 s, puts the PopupHeartFree prefab at the center of the object named Canvas.
	/// </summary>
	IEnumerator AddHeartFree(){
		yield return new WaitForSeconds (1.2f);
		GameObject coinsPopup = Instantiate (Resources.Load ("Prefab/PopupHeartFree")) as GameObject;
		coinsPopup.transform.parent = GameObject.Find ("Canvas").transform;
		coinsPopup.transform.localPosition = Vector3.zero;
		coinsPopup.transform.localScale = Vector3.one;
	}
}
