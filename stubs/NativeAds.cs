// Stand-in for the ad service (the native ad network plug-in): no ad network here, so each call
// prints what it would do.
using UnityEngine;

public static class NativeAds {
	// An unpaid install shows ads.
	public static bool isAdsEnabled = true;

	public static void Init (System.Action onReady) {
		Debug.Log("NativeAds: start the ad network");
		onReady();
	}

	public static void CacheInterstitial () {
		Debug.Log("NativeAds: cache an interstitial ad");
	}
}
