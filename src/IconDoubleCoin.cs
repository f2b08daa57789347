using UnityEngine;

/// <summary>
/// The icon is kept only when the game starts paused, with a time scale of 0.
/// </summary>
public class IconDoubleCoin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Time.timeScale > 0) {
			Destroy (this.gameObject);
		}
	}
}
