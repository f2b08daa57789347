/*
 * Sets up the level map for one restaurant, picked by idRes. Start maps the restaurant to its
 * first global level and hides the endless button when that mode isn't available. It also hides
 * the download panel once the stored download status covers this restaurant. It then styles each
 * level button from lock state and saved stars, shows the next ingredient unlock and scrolls the
 * map to the current level. Update copies the shared download percentage into the bar, and the
 * click handlers open endless mode or decoration for this restaurant.
 */
using UnityEngine;
using UnityEngine.UI;
public class GridMapControl : MonoBehaviour {
	public static  GridMapControl instance;
	/// <summary>
	/// One button per level of this restaurant, in order; index i stands for global level
	/// levelStart + i.
	/// </summary>
	public DragSelectLevel[] dragLevel;
	/// <summary>
	/// Restaurant number, 1 to 9 in the switches below; endless and download calls take idRes - 1
	/// as a zero-based index.
	/// </summary>
	public int idRes = 0;
	/// <summary>
	/// Used as 0 = played with stars, 1 = unlocked with no stars, 2 = locked.
	/// </summary>
	public Sprite[] iconLevel;
	public GameObject iconUnlockRes;
	public GameObject avatarFB;
	public GameObject btnEnless;
	public ItemUnlockHandle[] itemUnlockHandle;//for add ingredient items in level 15
	public GameObject processABundle;
	public Image barProcessBundle;
	public Text txtProcessBundle;
	/// <summary>
	/// Percentage from 0 to 100, written from outside; Update divides it by 100 for the bar fill.
	/// </summary>
	public int processDownloadAsset = 0;
	/// <summary>
	/// Static so other scripts can read this map's first global level after Start.
	/// </summary>
	public static  int levelStart = 0;
	int numLevel =0;
	int levelOpen = 1;
	// Use this for initialization
	void Start () {
		instance = this;
		numLevel = dragLevel.Length;
		levelOpen = GameConstan.GetLevelOpen ();//1:chỉ đc chơi level 1, 2:được chơi đến level 2
		LoadData.instance.grid = this.gameObject;
		if (!SupportEndless.GetLevelRestaurant (idRes - 1)) {
			btnEnless.SetActive (false);
		}			
		// Count of finished bundle downloads: restaurant 2 needs 1, 3 needs 2, 4 needs 3, 5 needs
		// 4, 8 needs 5 and 9 needs 6; restaurants 1, 6 and 7 leave the panel as it is.
		int dowloadAb_Status = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		PlayerPrefs.SetInt ("idRestaurant", idRes);	
		// Example: idRes 3 gives levelStart 41, so dragLevel[0] is level 41.
		switch (idRes) {
		case 1:
			levelStart = 1;
			break;
		case 2:
			levelStart = 16;
			if (dowloadAb_Status >= 1) {
				processABundle.SetActive (false);
			}
			break;
		case 3:
			levelStart = 41;
			if (dowloadAb_Status >= 2) {
				processABundle.SetActive (false);
			}
			break;
		case 4:
			levelStart = 71;
			if (dowloadAb_Status >= 3) {
				processABundle.SetActive (false);
			}
			break;
		case 5:
			levelStart = 101;
			if (dowloadAb_Status >= 4) {
				processABundle.SetActive (false);
			}
			break;
		case 6:
			levelStart = 131;
			break;
		case 7:
			levelStart = 161;
			break;
		case 8:
			levelStart = 191;
			if (dowloadAb_Status >= 5) {
				processABundle.SetActive (false);
			}
			break;
		case 9:
			levelStart = 221;
			if (dowloadAb_Status >= 6) {
				processABundle.SetActive (false);
			}
			break;
		}
		// Buttons are styled first; FixPosition then rebuilds the layout and reads their
		// positions.
		LoadShowLevel ();
		OnCheckShowUnlockItem();
		UIMapHandle.Instance.OnSettingButtons ();
		MapController.instance.avatarPosition ();
		FixPosition ();
	}
	/// <summary>
	/// A button whose global level is above levelOpen is locked with idClass 1; otherwise its saved
	/// star count picks the sprite and idClass = stars + 1. Example: levelStart 16 and levelOpen 18
	/// lock i = 3 (level 19) and unlock i = 2 (level 18).
	/// </summary>
	private void LoadShowLevel(){
		for (int i = 0; i < numLevel; i++) {
			// All three stars are hidden first so only the one chosen below shows.
			dragLevel [i].gameObject.SetActive (true);
			dragLevel [i].star [0].SetActive (false);
			dragLevel [i].star [1].SetActive (false);
			dragLevel [i].star [2].SetActive (false);
			int n = 0;
			if (levelStart + i > levelOpen) {
				n = 0;
			} else {
				n = 1;
			}
			if (n == 0) {
				dragLevel [i].imageButton.sprite = iconLevel [2];
				dragLevel [i].unlock = false;
				dragLevel [i].objCard.SetActive (false);
				dragLevel [i].idClass = 1;//nil do mui ten tro
			} else {//finish level
				dragLevel [i].unlock = true;
				int starCount = PlayerPrefsX.GetInt ("LevelUp" + (levelStart + i).ToString (), 0);
				// A count k from 1 to 3 activates only star[k - 1]. A count outside 0 to 3 keeps
				// the current sprite but still gives idClass = count + 1.
				if (starCount == 0) {
					dragLevel [i].imageButton.sprite = iconLevel [1];
				}else if (starCount == 1) {
					dragLevel [i].imageButton.sprite = iconLevel [0];
					dragLevel [i].star [0].SetActive (true);
				}else if (starCount == 2) {
					dragLevel [i].imageButton.sprite = iconLevel [0];
					dragLevel [i].star [1].SetActive (true);
				}else if (starCount == 3) {
					dragLevel [i].imageButton.sprite = iconLevel [0];
					dragLevel [i].star [2].SetActive (true);
				}
				dragLevel [i].idClass = starCount + 1;
				dragLevel [i].objCard.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Reads the highest level reached and shows the ingredients of the first handler, in array
	/// order, whose unlockAtLevel is still above it. The break means at most one group shows.
	/// Example: level 12 with handlers at 15 and 30 shows only the group for 15. A level past every
	/// handler shows none.
	/// </summary>
	private void OnCheckShowUnlockItem()
	{		
		int level = PlayerPrefs.GetInt ("Levels", 1);
		for (int i = 0; i < itemUnlockHandle.Length; i++) {
			if (level < itemUnlockHandle [i].unlockAtLevel) {
				for (int j = 0; j < itemUnlockHandle [i].ingredientItem.Length; j++) {
					itemUnlockHandle [i].ingredientItem [j].SetActive (true);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Bundle index 1 to 4 matches restaurants 2 to 5, 5 matches 8 and 6 matches 9, as in Start.
	/// Only the map whose bundle is in progress moves its bar. Example: 45 gives fill 0.45 and text
	/// "45%".
	/// </summary>
	void Update(){
		if (DownloadAsset.isDownloading) {
			if(DownloadAsset.instance.indexDownload == 1 && idRes == 2){
				barProcessBundle.fillAmount = processDownloadAsset / 100f;
				txtProcessBundle.text = processDownloadAsset + "%";
			}
			else if(DownloadAsset.instance.indexDownload == 2 && idRes == 3){
				barProcessBundle.fillAmount = processDownloadAsset / 100f;
				txtProcessBundle.text = processDownloadAsset + "%";
			}
			else if(DownloadAsset.instance.indexDownload == 3 && idRes == 4){
				barProcessBundle.fillAmount = processDownloadAsset / 100f;
				txtProcessBundle.text = processDownloadAsset + "%";
			}
			else if(DownloadAsset.instance.indexDownload == 4 && idRes == 5){
				barProcessBundle.fillAmount = processDownloadAsset / 100f;
				txtProcessBundle.text = processDownloadAsset + "%";
			}
			else if(DownloadAsset.instance.indexDownload == 5 && idRes == 8){
				barProcessBundle.fillAmount = processDownloadAsset / 100f;
				txtProcessBundle.text = processDownloadAsset + "%";
			}
			else if(DownloadAsset.instance.indexDownload == 6 && idRes == 9){
				barProcessBundle.fillAmount = processDownloadAsset / 100f;
				txtProcessBundle.text = processDownloadAsset + "%";
			}
		}
	}
	/// <summary>
	/// Does nothing until the endless data for this restaurant is downloaded. Otherwise it stores
	/// the zero-based index on the popup and in SupportEndless, fills the text, shows the popup and
	/// rebinds Play.
	/// </summary>
	public void ClickEndlesBtn(){
		if (!EndlessMapControl.instance.CheckDownloadDone (idRes - 1))
			return;
		EndlessMapControl.instance.popupGoalEndless.indexRestaurant = idRes - 1;
		SupportEndless.indexRestaurant = idRes - 1;
		EndlessMapControl.instance.popupGoalEndless.SetTextInfor ();
		// The click still opens the popup when no SoundManager exists.
		if (SoundManager.instance)
			SoundManager.instance.SoundButtonClick ();
		EndlessMapControl.instance.popupGoalEndless.gameObject.SetActive (true);
		// Clearing first stops an earlier restaurant's Play handler from staying attached when the
		// popup is reused.
		EndlessMapControl.instance.popupGoalEndless.btnPlay.onClick.RemoveAllListeners ();
		EndlessMapControl.instance.popupGoalEndless.btnPlay.onClick.AddListener (() => {
			EndlessMapControl.instance.SetEventEndless (idRes - 1);
		});
	}
	/// <summary>
	/// One MapController loader per restaurant; an idRes outside 1 to 9 does nothing.
	/// </summary>
	public void ClickDecorate(){
		switch(idRes){
		case 1:
			MapController.instance.LoadDecorateBurger ();
			break;
		case 2:
			MapController.instance.LoadDecorateCake ();
			break;
		case 3:
			MapController.instance.LoadDecorateMexican ();
			break;
		case 4:
			MapController.instance.LoadDecorateDonut ();
			break;
		case 5:
			MapController.instance.LoadDecorateSubway ();
			break;
		case 6:
			MapController.instance.LoadDecorateSushi ();
			break;
		case 7:
			MapController.instance.LoadDecoratePizza ();
			break;
		case 8:
			MapController.instance.LoadDecorateSeafood ();
			break;
		case 9:
			MapController.instance.LoadDecorateCream ();
			break;
		}
	}
	/// <summary>
	/// Moves the grid by minus the sum of the target button's local x and its parent's local x, at
	/// fixed y 384.
	/// </summary>
	private void FixPosition(){
		// Forces the layout now so the positions read at the end are current this frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate (LoadData.instance.rectMap);
		// A zero target, or one past the highest level reached, falls back to that level.
		if (LoadData.levelScroll == 0 || LoadData.levelScroll > PlayerPrefsX.GetInt ("Levels", 1)) {
			LoadData.levelScroll = PlayerPrefsX.GetInt ("Levels", 1);
		}
		if (LoadData.levelScroll > 250) {
			LoadData.levelScroll = 250;
		}
		// Below each restaurant's lower bound the method returns and the map stays put; above the
		// upper bound the target is clamped. Example: idRes 2 with target 40 clamps to 36, while
		// 20 returns. Restaurant 3 also returns for 52 to 56.
		switch (idRes) {
		case 1:
			if (LoadData.levelScroll < 5)
				return;
			if (LoadData.levelScroll > 11) {
				LoadData.levelScroll = 11;
			}
			break;
		case 2:
			if (LoadData.levelScroll < 22)
				return;
			if (LoadData.levelScroll > 36) {
				LoadData.levelScroll = 36;
			}
			break;
		case 3:
			if (LoadData.levelScroll < 45 || (LoadData.levelScroll > 51 && LoadData.levelScroll < 57))
				return;
			if (LoadData.levelScroll > 63) {
				LoadData.levelScroll = 63;
			}
			break;
		case 4:
			if (LoadData.levelScroll < 77)
				return;
			if (LoadData.levelScroll > 99) {
				LoadData.levelScroll = 99;
			}
			break;
		case 5:
			if (LoadData.levelScroll < 105)
				return;
			if (LoadData.levelScroll > 125) {
				LoadData.levelScroll = 125;
			}
			break;
		case 6:
			if (LoadData.levelScroll < 136)
				return;
			if (LoadData.levelScroll > 157) {
				LoadData.levelScroll = 157;
			}
			break;
		case 7:
			if (LoadData.levelScroll < 165)
				return;
			if (LoadData.levelScroll > 185) {
				LoadData.levelScroll = 185;
			}
			break;
		case 8:
			if (LoadData.levelScroll < 196)
				return;
			if (LoadData.levelScroll > 216) {
				LoadData.levelScroll = 216;
			}
			break;
		case 9:
			if (LoadData.levelScroll < 228)
				return;
			if (LoadData.levelScroll > 247) {
				LoadData.levelScroll = 247;
			}
			break;
		}
		// Turns the global level into a button index, e.g. 36 - 16 = 20.
		int indexLvScroll = LoadData.levelScroll - levelStart;
		Debug.LogError ("indexLvScroll=" + indexLvScroll);
		var temp = dragLevel [indexLvScroll].transform.localPosition.x + dragLevel [indexLvScroll].transform.parent.localPosition.x;
		LoadData.instance.grid.transform.localPosition = new Vector3 (-temp, 384f, 0);//lùi nền map lại theo vị trí của level đang chọn
	}
}
