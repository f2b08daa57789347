/*
 * Adjusts the gameplay HUD for iPad screens: scales it to 0.8 and moves the boost item, pause
 * button and top bar into place.
 */
using UnityEngine;

public class ScaleController : MonoBehaviour
{
	private void Start()
	{
		if (GameSetting.ScreenIpad())
		{
			base.transform.localScale = Vector3.one * 0.8f;
			// With offsetMin equal to offsetMax, the rect keeps the size of its anchor area and is
			// shifted by (126, 105).
			this.boostItem.GetComponent<RectTransform>().offsetMin = new Vector2(126f, 105f);
			this.boostItem.GetComponent<RectTransform>().offsetMax = new Vector2(126f, 105f);
			this.btnPause.localScale = new Vector3(0.8f, 0.8f, 1f);
			this.topbar.localPosition = new Vector3(-46f, 100f, 0f);
		}
		else
		{
			base.transform.localScale = Vector3.one;
		}
	}

	public Transform boostItem;

	public Transform topbar;

	public Transform btnPause;
}
