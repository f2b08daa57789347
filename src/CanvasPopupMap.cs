/*
 * Opens map-screen popups on this canvas and is reachable through the static intance set on
 * enable. Most Show methods clone a prefab, parent it here, and reset its local scale to one and
 * its position to the origin before activating it. The VIP variants do this only with an internet
 * connection and otherwise show the no-internet popup. The 15-level and Facebook popups are
 * existing objects that are simply activated. ClickUnlockRes raises the level cap and loads the
 * next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPopupMap : MonoBehaviour {
	public static CanvasPopupMap intance;
	public GameObject popupRating;
	public GameObject popupCommingSoon;
	public GameObject popupWhatNew;
	public GameObject popupUnlockRes;
    public GameObject notJob;
    public GameObject popupComplete15level;
    public GameObject popupFB;
    public GameObject setting;
    public GameObject achievement;
    public GameObject popupChangeRestaurant;
	public GameObject popupVipIAP;
	public GameObject popupVipIAPIOS;
	public GameObject popupBuyIAPVip;
	public GameObject PopupUpgradeLolipop;
	public GameObject PopupBuyPopupLolipop;
	public GameObject PopupWarningLolipop;
	public GameObject PopupLimitLolipop;
	public Text txtNumberLolipop;
	void OnEnable(){
		intance = this;
	}
	public void ShowPopupRating(){
		RatingPopup.fromRate = false;
		SoundManager.instance.SoundButtonClick ();
		GameObject tempObj = Instantiate (popupRating, Vector3.one, Quaternion.identity)as GameObject;
		// Assigning transform.parent keeps the world position set by Instantiate, so local scale
		// and position are reset afterwards to centre the popup at unit scale; each call creates a
		// new copy.
		tempObj.transform.parent = this.transform;
		tempObj.transform.localScale = Vector3.one;
		tempObj.transform.localPosition = Vector3.zero;
        tempObj.SetActive(true);
    }
	public void ShowPopupCommingSoon(){
        SoundManager.instance.SoundButtonClick();
		GameObject tempObj = Instantiate (popupCommingSoon, Vector3.one, Quaternion.identity)as GameObject;
		tempObj.transform.parent = this.transform;
		tempObj.transform.localScale = Vector3.one;
		tempObj.transform.localPosition = Vector3.zero;
        tempObj.SetActive(true);
    }
	public void ShowPopupWhatNew(){
		SoundManager.instance.SoundButtonClick ();
		GameObject tempObj = Instantiate (popupWhatNew, Vector3.one, Quaternion.identity)as GameObject;
		tempObj.transform.parent = this.transform;
		tempObj.transform.localScale = Vector3.one;
		tempObj.transform.localPosition = Vector3.zero;
        tempObj.SetActive(true);
    }
	public void ShowUnlockRes(){
		SoundManager.instance.SoundButtonClick ();
		GameObject tempObj = Instantiate (popupUnlockRes, Vector3.one, Quaternion.identity)as GameObject;
		tempObj.transform.parent = this.transform;
		tempObj.transform.localScale = Vector3.one;
		tempObj.transform.localPosition = Vector3.zero;
        tempObj.SetActive(true);
    }
	/// <summary>
	/// The unlock popup's button: opens the restaurant chosen before the popup (GameSetting.idRestaurant) by
	/// raising the unlock cap to its last level, the cap LoadData.ShowUnlockRes reads next (restaurant 2 up
	/// to 40, 3 up to 70, and so on to 250), then shows its map.
	/// </summary>
	public void ClickUnlockRes(){
		SoundManager.instance.SoundButtonClick ();
		// Example: idRestaurant 4 stores 4 * 30 - 20 = 100 as the unlock level before
		// OnLoadNextScene(2) runs.
		GameConstan.SetLevelUnlock (GameSetting.idRestaurant * 30 - 20);
		GameSupport.GameSupportUI.OnLoadNextScene (2);
	}
    public void ShowComplete15level()
    {
        SoundManager.instance.SoundButtonClick();
        // Reuses a scene object, so repeated calls show the same popup rather than new copies.
        popupComplete15level.SetActive(true);
    }
    public void ShowPopupFB()
    {
        SoundManager.instance.SoundButtonClick();
        popupFB.SetActive(true);
    }
    public void ShowPopupChangeRestaurant()
    {
        // This clone goes under the canvas's parent instead of this object, and only its scale is
        // reset, so it keeps the position it was cloned with.
        GameObject tempObj = Instantiate(popupChangeRestaurant);
        tempObj.transform.parent = this.transform.parent;
        tempObj.transform.localScale = Vector3.one;
        tempObj.SetActive(true);
    }
	public void ShowVip(){
		if (SkeletonIRVExample.HasInternet()) {
			GameObject tempObj = Instantiate (popupVipIAP, Vector3.one, Quaternion.identity)as GameObject;
			tempObj.transform.parent = this.transform;
			tempObj.transform.localScale = Vector3.one;
			tempObj.transform.localPosition = Vector3.zero;
			tempObj.SetActive(true);
		}
		else{
			GameSetting.showNoInternetPopup ();
		}
		// The click sound plays after the check, on both the popup branch and the no-internet
		// branch.
		SoundManager.instance.SoundButtonClick ();

    }
	public void ShowVipIOS(){
		if (SkeletonIRVExample.HasInternet()) {
			GameObject tempObj = Instantiate (popupVipIAPIOS, Vector3.one, Quaternion.identity)as GameObject;
			tempObj.transform.parent = this.transform;
			tempObj.transform.localScale = Vector3.one;
			tempObj.transform.localPosition = Vector3.zero;
			tempObj.SetActive(true);
		}
		else{
			GameSetting.showNoInternetPopup ();
		}
		SoundManager.instance.SoundButtonClick ();

    }
	public void ShowBuyIAPVip(){
		if (SkeletonIRVExample.HasInternet()) {
			GameObject tempObj = Instantiate (popupBuyIAPVip, Vector3.one, Quaternion.identity)as GameObject;
			tempObj.transform.parent = this.transform;
			tempObj.transform.localScale = Vector3.one;
			tempObj.transform.localPosition = Vector3.zero;
			tempObj.SetActive(true);
		}
		else{
			GameSetting.showNoInternetPopup ();
		}
		SoundManager.instance.SoundButtonClick ();

	}

}
