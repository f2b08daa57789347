/*
 * Shows one cookie order icon. Start picks sprites from FoodManager9 based on idFood, and OnEnable
 * first hides the topping so only the ids that need one show it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookieOrder : MonoBehaviour
{
	public int idFood;

	[SerializeField]
	private Image cookie;

	[SerializeField]
	private Image topping;

	public CookieOrder()
	{
	}

	private void OnEnable()
	{
		// The topping is hidden on every enable, and SetStatusCookie turns it back on only for ids
		// 5 and 6, so id 4 shows the bare cookie.
		this.topping.gameObject.SetActive(false);
	}

	private void SetStatusCookie()
	{
		// Ids 4 to 6 all share the same base cookie sprite: 5 adds chocolate and 6 adds sprinkles.
		// Any other id leaves the sprites unchanged and logs an error.
		switch (this.idFood)
		{
			case 4:
			{
				this.cookie.sprite = FoodManager9.instance.top_cookie;
				return;
			}
			case 5:
			{
				this.cookie.sprite = FoodManager9.instance.top_cookie;
				this.topping.sprite = FoodManager9.instance.top_chocolate;
				this.topping.gameObject.SetActive(true);
				return;
			}
			case 6:
			{
				this.cookie.sprite = FoodManager9.instance.top_cookie;
				this.topping.sprite = FoodManager9.instance.top_sprinkes;
				this.topping.gameObject.SetActive(true);
				return;
			}
		}
		Debug.LogError(string.Concat("none case cookie ", this.idFood));
	}

	private void Start()
	{
		// This runs once, after OnEnable, so idFood must be set before the first frame. A later
		// change to idFood is not redrawn.
		this.SetStatusCookie();
	}
}
