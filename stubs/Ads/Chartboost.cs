// Stands in for the Chartboost Android plugin (ChartboostAndroid). Each call is recorded in ChartboostAndroid.Calls and printed; no ad ever shows.
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid {
	public static readonly List<string> Calls = new List<string>();
	static void Record(string call) { Calls.Add(call); Debug.Log("Chartboost: " + call); }

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { Record("init(" + appId + ", " + appSignature + ", " + shouldRequestInterstitialsInFirstSession + ")"); }
	public static void cacheInterstitial(string location) { Record("cacheInterstitial(" + location + ")"); }
	public static void showInterstitial(string location) { Record("showInterstitial(" + location + ")"); }
}
