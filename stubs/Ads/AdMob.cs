// Stands in for the AdMob Android plugin (AdMobAndroid, AdMobAndroidManager events, AdMobAdPlacement, AdMobAndroidAd).
// No network and no screen here: each call is recorded in AdMobAndroid.Calls and printed, and no ad ever shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { Smart, Medium }
public enum AdMobAdPlacement { TopCenter, Center }

public static class AdMobAndroid {
	public static readonly List<string> Calls = new List<string>();
	// Whether the last hideBanner call asked for the banner to be hidden (a new banner starts hidden until shown).
	public static bool BannerHidden = true;
	static void Record(string call) { Calls.Add(call); Debug.Log("AdMob: " + call); }
	// A banner load needs the network, so it fails at once.
	static void LoadFails() { AdMobAndroidManager.RaiseFailedToReceiveAd("no network"); }

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) { Record("createBanner(" + adUnitId + ", " + type + ", " + placement + ")"); LoadFails(); }
	public static void hideBanner(bool hide) { Record("hideBanner(" + hide + ")"); BannerHidden = hide; }
	public static void refreshAd() { Record("refreshAd()"); LoadFails(); }
	public static void requestInterstital(string adUnitId) { Record("requestInterstital(" + adUnitId + ")"); }
	public static void displayInterstital() { Record("displayInterstital()"); }
}

public static class AdMobAndroidManager {
	public static event Action receivedAdEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action interstitialDismissingScreenEvent;
	internal static void RaiseFailedToReceiveAd(string error) { if (failedToReceiveAdEvent != null) failedToReceiveAdEvent(error); }
}
