/*
 * Reports whether a saved timer in PlayerPrefs has run out, treating a missing key as already
 * finished.
 */
using System;
using UnityEngine;

public class SupportDecorate : MonoBehaviour
{
	private void Start()
	{
	}

	public static bool CheckFinishTimeDecorate(string nameKey)
	{
		if (PlayerPrefs.HasKey(nameKey))
		{
			DateTime d = DateTime.Parse(PlayerPrefs.GetString(nameKey));
			if ((DateTime.Now - d).TotalMinutes >= 0.0)
			{
				return true;
			}
			return false;
		}
		return true;
	}
}
