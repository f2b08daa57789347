/*
 * Shows a menu panel and freezes game time while this object is held down by mouse or tap, then
 * undoes both on release.
 */
using UnityEngine;

public class TapMenuPizza : MonoBehaviour {

	public GameObject panelMenu;

	public static TapMenuPizza intance;
	
	// Use this for initialization
	void Start () {
		intance = this;
	}
	
	// Update is called once per frame
	void Update () {
		

	}

	void OnMouseDown(){
		if(GameSetting._gameState == GameSetting.GameState.isPause || GameSetting._gameState == GameSetting.GameState.isGameover){
			return;
		}
		panelMenu.SetActive(true);

		Time.timeScale = 0f;
	}

	/// <summary>
	/// This has no game-state check, so releasing while paused or at game over still hides the
	/// panel and sets time scale back to 1.
	/// </summary>
	void OnMouseUp(){
		panelMenu.SetActive(false);
		Time.timeScale = 1f;
	}
}
