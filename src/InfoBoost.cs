/*
 * Boost info popup: enabling it shows the dark backdrop, pops the panel from zero with a back
 * ease, then settles it to realScale. ClosedInfo shrinks the whole popup and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InfoBoost : MonoBehaviour {

	public static InfoBoost instance;

	public Image icon;
	public Text title;
	public Text textContent;
	public Image imgBlack;
	public GameObject panelObject;

	void OnEnable(){		
		instance = this;
		// Resets the root scale, which ClosedInfo left at endScale.
		transform.localScale = Vector3.one;
		panelObject.transform.localScale = Vector3.zero;
		imgBlack.gameObject.SetActive (true);
		// SetUpdate(true) runs the tweens on unscaled time, so they play while timeScale is 0.
		panelObject.transform.DOScale (GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
			.SetUpdate(true).SetEase(Ease.OutBack).OnComplete (() => {
				panelObject.transform.DOScale (GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
			});
	}

	void Start () {
	}
	public void ClosedInfo(){
		SoundManager.instance.SoundButtonClosed ();
		imgBlack.gameObject.SetActive (false);
		transform.DOScale (GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(()=>{
			this.gameObject.SetActive(false);
		});
	}
}
