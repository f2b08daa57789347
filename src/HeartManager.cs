/*
 * Returns the seconds left until 17:59:59 today while local time is from 16:59:59 up to then;
 * otherwise 0.
 */
using UnityEngine;
using System;
public class HeartManager : Singleton<HeartManager> {
	public  HeartManager(){
	}
	public double TotalSeconds(){
		DateTime start = DateTime.Parse( DateTime.Now.ToShortDateString() + " 16:59:59");
		DateTime end = DateTime.Parse( DateTime.Now.ToShortDateString() + " 17:59:59");
		if (DateTime.Compare (DateTime.Now, start) >= 0 && DateTime.Compare(DateTime.Now, end) < 0) {
			return (end - DateTime.Now).TotalSeconds;
		}
		return 0;
	}
}
