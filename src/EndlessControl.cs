/*
 * Runs a cooldown for endless mode stored in PlayerPrefs. saveTimeReloadEndless saves start and
 * end times as OLE Automation dates in string prefs and sets a flag key. While that flag exists,
 * Update shows the remaining time, disables the buttons, and once time is up deletes all three
 * keys and re-enables them. Start deactivates this object, so Update runs only after something
 * else activates it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EndlessControl : MonoBehaviour
{
	public static EndlessControl instance;

	[SerializeField]
	private GameObject endlessActive;

	[SerializeField]
	private GameObject endlessDeActive;

	public GameObject handEndless;

	/// <summary>
	/// Set only by saveTimeReloadEndless; Update reads the saved prefs rather than this field.
	/// </summary>
	public static DateTime timeToReloadEndless;

	public Button BtnEndlessLevel;

	private double timeLeftReloadEndless;

	public Text TimeReloadEndless;

	private void Start()
	{
		base.gameObject.SetActive(value: false);
	}

	private void Update()
	{
		if (PlayerPrefs.HasKey("Reload Endless Level"))
		{
			DateTime dateTime = DateTime.FromOADate(GetDouble("startsaveTimeReloadEndless"));
			DateTime dateTime2 = DateTime.FromOADate(GetDouble("reactivatesaveTimeReloadEndless"));
			DateTime d = DateTime.FromOADate(DateTime.Now.ToOADate());
			TimeSpan timeSpan = d.Subtract(dateTime);
			TimeSpan timeSpan2 = dateTime2.Subtract(dateTime);
			// (end − start) − (now − start) equals end − now. Example: start 10:00, end 12:00, now
			// 11:15 gives 2700 s, shown as "0:45:00".
			timeLeftReloadEndless = (timeSpan2 - timeSpan).TotalSeconds;
			TimeReloadEndless.text = $"{(timeSpan2 - timeSpan).Hours:0}" + ":" + $"{(timeSpan2 - timeSpan).Minutes:00}" + ":" + $"{(timeSpan2 - timeSpan).Seconds:00}";
			TimeReloadEndless.gameObject.SetActive(value: true);
			BtnEndlessLevel.gameObject.SetActive(value: true);
			BtnEndlessLevel.enabled = false;
			if ((bool)base.gameObject)
			{
				base.gameObject.GetComponent<Button>().enabled = false;
			}
			// Zero or negative time left ends the cooldown and clears every saved key, so Update
			// does nothing until the next save.
			if (!(timeLeftReloadEndless > 0.0))
			{
				DeleTeFileSave("Reload Endless Level");
				DeleTeFileSave("startsaveTimeReloadEndless");
				DeleTeFileSave("reactivatesaveTimeReloadEndless");
				TimeReloadEndless.gameObject.SetActive(value: false);
				BtnEndlessLevel.enabled = true;
				base.gameObject.GetComponent<Button>().enabled = true;
				BtnEndlessLevel.gameObject.SetActive(value: false);
			}
		}
	}

	public static void saveTimeReloadEndless()
	{
		float minutes = 0f;
		if (!GameConstan._isTestMode)
		{
			// Two hours normally, about 36 seconds in test mode.
			minutes = 120f;
		}
		else
		{
			minutes = 0.59999996f;
		}
		timeToReloadEndless = DateTime.Now.AddMinutes(minutes);
		SetDouble("startsaveTimeReloadEndless", DateTime.Now.ToOADate());
		SetDouble("reactivatesaveTimeReloadEndless", timeToReloadEndless.ToOADate());
		PlayerPrefs.SetInt("Reload Endless Level", 1);
	}

	public static double StringToDouble(string target)
	{
		if (string.IsNullOrEmpty(target))
		{
			return 0.0;
		}
		return double.Parse(target);
	}

	private static string DoubleToString(double target)
	{
		// The "R" round-trip format lets StringToDouble parse back the same double, so OLE dates
		// keep their full precision.
		return target.ToString("R");
	}

	public static double GetDouble(string key)
	{
		return GetDouble(key, 0.0);
	}

	public static double GetDouble(string key, double defaultValue)
	{
		string s = DoubleToString(defaultValue);
		// A missing key returns the default's string form, which is parsed back, and an empty
		// stored string gives 0.
		return StringToDouble(PlayerPrefs.GetString(key, s));
	}

	public static void SetDouble(string key, double value)
	{
		PlayerPrefs.SetString(key, DoubleToString(value));
	}

	public static void DeleTeFileSave(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	private void DisableButton(Button button)
	{
		// The Image is fetched from the button's own GameObject, so this hides the whole button as
		// well as disabling it; EnableButton reverses both.
		button.GetComponent<Image>().gameObject.SetActive(value: false);
		button.enabled = false;
	}

	private void EnableButton(Button button)
	{
		button.GetComponent<Image>().gameObject.SetActive(value: true);
		button.enabled = true;
	}
}
