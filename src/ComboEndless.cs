/*
 * Shows a "+numGem" combo badge, pops the combo object up, floats the gem text upward, and
 * destroys the whole object after 2.5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ComboEndless : MonoBehaviour
{
	[SerializeField]
	private GameObject conbo;

	[SerializeField]
	private Text textGem;

	public int numGem;

	private void Start()
	{
		textGem.text = "+" + numGem;
		LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1f), 0.25f).setOnComplete(delegate
		{
			LeanTween.scale(conbo, new Vector3(1.3f, 1.3f, 1f), 2f).setOnComplete(delegate
			{
				LeanTween.scale(conbo, Vector3.zero, 5f);
			});
			LeanTween.moveLocalY(textGem.gameObject, 400f, 5.5f).setEase(LeanTweenType.easeOutBack);
		});
		StartCoroutine(DestroyObject());
	}

	private IEnumerator DestroyObject()
	{
		// Destruction at 2.5 s comes before the 5 s shrink and the 5.5 s text rise, which start at
		// 0.25 s, can end.
		yield return new WaitForSeconds(2.5f);
		Object.Destroy(base.gameObject);
	}
}
