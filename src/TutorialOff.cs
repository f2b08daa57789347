/*
 * Ends the tutorial whose step is set on this object. It maps steps 12–18 to their completion key
 * and lets the controller hide itself and save that key.
 */
using UnityEngine;

public class TutorialOff : MonoBehaviour
{
	private void Start()
	{
	}

	private void OffTutorial()
	{
		// For any other step, styleStep keeps its last value (null on first use) and that value is
		// passed on unchanged.
		switch (this.step)
		{
		case 12:
			this.styleStep = "TutorialDay2";
			break;
		case 13:
			this.styleStep = "TutorialTimer";
			break;
		case 14:
			this.styleStep = "TutorialHeart";
			break;
		case 15:
			this.styleStep = "TutorialGem";
			break;
		case 16:
			this.styleStep = "TutorialCustomerHungry";
			break;
		case 17:
			this.styleStep = "TutorialItemBurn";
			break;
		case 18:
			this.styleStep = "TutorialBin";
			break;
		}
		TutorialController.instance.FinishTutorial(this.styleStep);
	}

	public int step;

	private string styleStep;
}
