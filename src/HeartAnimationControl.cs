/*
 * Plays a one-time heart-leaving animation when another script set isHeartAnimation before this
 * object starts. FlyHeart clears the flag after a second, runs the map tutorial step if it hasn't
 * been seen, then slides the heart down, grows it and shrinks it away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HeartAnimationControl : MonoBehaviour {

	[SerializeField]
	private GameObject heartAnimation;
	public static bool isHeartAnimation = false;

	void Start () {
		if (isHeartAnimation) {
			heartAnimation.SetActive (true);
			int heart = GameConstan.GetHeart ();
			// Heart slots start at child 4, so 3 hearts uses child 7.
			heartAnimation.transform.localPosition = transform.GetChild (4 + heart).localPosition;
			StartCoroutine (FlyHeart ());
		}
	}
	IEnumerator FlyHeart(){
		yield return new WaitForSeconds (1f);
		isHeartAnimation = false;
		if (!PlayerPrefs.HasKey ("TutorialSubHeart")) {
			TutorialMap.instance.SetStep (0);
			LoadData.instance.buleBg.SetActive (false);
		}

		if (this.gameObject) {
			LeanTween.moveLocalY (heartAnimation, -150f, 0.6f);
			LeanTween.scale (heartAnimation, new Vector3 (2.0f, 2.0f, 2.0f), 0.4f).setOnComplete (() => {
				LeanTween.scale (heartAnimation, Vector3.zero, 0.4f);
			});
		}
	}
	/// <summary>
	/// After 1.2 s, puts the PopupHeartFree prefab at the center of the object named Canvas at unit
	/// scale.
	/// </summary>
	IEnumerator AddHeartFree(){
		yield return new WaitForSeconds (1.2f);
		GameObject coinsPopup = Instantiate (Resources.Load ("Prefab/PopupHeartFree")) as GameObject;
		coinsPopup.transform.parent = GameObject.Find ("Canvas").transform;
		coinsPopup.transform.localPosition = Vector3.zero;
		coinsPopup.transform.localScale = Vector3.one;
	}
}
