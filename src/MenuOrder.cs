/*
 * Plays the completion effect for one order slot: the food icon pulses, becomes the order_done
 * sprite filling from left to right, and then its parent slot is hidden and the icon's child
 * objects are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuOrder : MonoBehaviour {
    public Image[] listFood;

    public void SetDone(int id) {
		if (listFood != null) {
			// id must be a valid index into listFood. The two pulse tweens use unscaled time, but
			// the fill tween at the end uses scaled time, so the fill only advances while the time
			// scale is above 0.
			listFood [id].gameObject.transform.DOScale (new Vector3 (1.4f, 1.4f, 1), 0.2f).SetUpdate(true).OnComplete (() => {
				listFood [id].gameObject.transform.DOScale (new Vector3 (0.5f, 0.5f, 1), 0.1f).SetUpdate(true).OnComplete (() => {
					for (int i = 0; i < listFood [id].transform.childCount; i++) {
						listFood [id].transform.GetChild (i).gameObject.SetActive (false);
					}
					listFood [id].gameObject.transform.localScale = Vector3.one;
                    // Setting a horizontal fill at 0 lets the fill tween reveal the done sprite
                    // from left to right.
                    listFood[id].type = Image.Type.Filled;
                    listFood[id].fillAmount = 0;
                    listFood[id].fillMethod = Image.FillMethod.Horizontal;
                    listFood[id].sprite = UIGamePlay.instance.order_done;
                    listFood[id].SetNativeSize();
                    listFood[id].DOFillAmount(1, 0.4f).OnComplete(()=> {
                        if (listFood[id])
                        {
                            listFood[id].transform.parent.gameObject.SetActive(false);

                        }
                        if (listFood[id].transform.childCount > 0)
                        {
                            foreach (Transform child in listFood[id].transform)
                            {
                                Destroy(child.gameObject);
                            }
                        }
                    });
                });
            });
        }
    }
}
