/*
 * Draws one subway sandwich in an order: Start skins every layer and the dish background with
 * sprites from FoodManager7.intance, then SetImageSubway switches on the layers that numSubway,
 * from 1 to 7, calls for.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubwayOrder : MonoBehaviour
{
	public int numSubway;

	public Image meat1;
	public Image meat2;
	public Image salad;
	public Image tomato;
	public Image cheese;
	public Image topSW;
	public Image subway;

	// Use this for initialization
	void Start ()
	{
		meat1.sprite = FoodManager7.intance.meat;
		meat2.sprite = FoodManager7.intance.meat;
		salad.sprite = FoodManager7.intance.salad;
		cheese.sprite = FoodManager7.intance.cheese;
		tomato.sprite = FoodManager7.intance.tomato;
		subway.sprite = FoodManager7.intance.subway;
		topSW.sprite = FoodManager7.intance.topSW;

		this.gameObject.GetComponent<Image>().sprite = FoodManager7.intance.dishSubway;
		SetImageSubway ();
	}

	// Update is called once per frame
	void Update ()
	{
	}
	/// <summary>
	/// Only switches layers on, so a layer not listed for the value keeps its state from the
	/// prefab; a value outside 1 to 7 changes nothing. Start calls this once, so a numSubway set
	/// after Start needs another call.
	/// </summary>
	public void SetImageSubway()
	{
		switch (numSubway) {
		case 1:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			break;
		case 2:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			salad.gameObject.SetActive (true);
			break;
		case 3:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			cheese.gameObject.SetActive (true);
			break;
		case 4:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			cheese.gameObject.SetActive (true);
			salad.gameObject.SetActive (true);
			break;
		case 5:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			cheese.gameObject.SetActive (true);
			tomato.gameObject.SetActive (true);
			break;
		case 6:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			salad.gameObject.SetActive (true);
			tomato.gameObject.SetActive (true);
			break;
		case 7:
			meat1.gameObject.SetActive (true);
			meat2.gameObject.SetActive (true);
			salad.gameObject.SetActive (true);
			cheese.gameObject.SetActive (true);
			tomato.gameObject.SetActive (true);
			break;
		default:
			break;
		}
	}
}
