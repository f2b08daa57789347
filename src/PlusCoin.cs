/*
 * Floats a coin text upward and fades it. The text grows from 0.9 to full scale in 0.2 s, rises 30
 * units over 0.8 s, fades to transparent over 0.2 s, and then destroys itself about 1.2 s after
 * Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlusCoin : MonoBehaviour
{
	private void Start()
	{
		Vector3 vector = base.transform.localPosition + new Vector3(0f, 30f, 0f);
		Color color = base.gameObject.GetComponent<Text>().color;
		base.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		LeanTween.scale(base.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutQuart).setOnComplete(delegate
		{
			LeanTween.moveLocal(base.gameObject, vector, 0.8f).setOnComplete(delegate
			{
				LeanTween.textColor(base.gameObject.GetComponent<RectTransform>(), new Color(1f, 1f, 0f, 0f), 0.2f).setOnComplete(delegate
				{
					UnityEngine.Object.Destroy(base.gameObject);
				});
			});
		});
	}

	public Text txtNUmber;
}
