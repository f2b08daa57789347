/*
 * Each time the object is enabled, it pulses to 1.05 scale and back to 1, taking 0.25 s each way.
 */
using UnityEngine;

public class ZoomImage : MonoBehaviour
{
	private void OnEnable()
	{
		LeanTween.scale(base.gameObject, new Vector3(1.05f, 1.05f, 1f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(delegate
		{
			LeanTween.scale(base.gameObject, Vector3.one, 0.25f).setEase(LeanTweenType.easeOutBack);
		});
	}

	private void Start()
	{
	}
}
