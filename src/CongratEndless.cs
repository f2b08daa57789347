/*
 * Pops this panel in with a scale tween when it starts; Closed scales it out, deactivates it and
 * shows EndlessControl's hand object.
 */
using UnityEngine;

public class CongratEndless : MonoBehaviour
{
	private void Start()
	{
		SoundManager.instance.SoundButtonClick();
		// Estimated time makes LeanTween run on real time, so the tween plays even while
		// Time.timeScale is 0.
		LeanTween.scale(base.gameObject, Vector3.one, 0.5f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeOutBack);
	}

	public void Closed()
	{
		LeanTween.scale(base.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(useEstimatedTime: true).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
		{
			base.gameObject.SetActive(value: false);
			EndlessControl.instance.handEndless.SetActive(value: true);
		});
	}
}
