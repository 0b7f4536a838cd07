using UnityEngine;
using System;
using System.IO;
using System.Net.Http;

/// <summary>
/// The app's link to its services: the news feed, the list of the maker's other apps, the store pages,
/// the share sheet and the analytics log. versionType, target and the addresses are settings of the scene.
/// </summary>
public class NativeAPI : MonoBehaviour {
	public static NativeAPI me;
	public NativeAPIVersionType versionType = NativeAPIVersionType.IAP;
	public NativeAPITarget target = NativeAPITarget.GooglePlay;
	// A local path, a file:// URL or an http(s) URL.
	public string urlFeed;
	public string urlMoreApps;

	public static bool isReady;
	public static event Action onReady;
	public static SpaceFeed spaceFeed = new SpaceFeed();
	public static MoreApps moreApps = new MoreApps();
	public static string urlSpaceTwitter = "https://twitter.com/search?q=exoplanets";

	private static readonly HttpClient http = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) };

	void Awake() {
		me = this;
	}

	public static void Init() {
		spaceFeed = new SpaceFeed();
		try {
			spaceFeed.Load(Read(me.urlFeed));
		}
		catch (Exception e) {
			Debug.LogWarning("NativeAPI.Init: no feed from " + me.urlFeed + ": " + e.Message);
		}
		spaceFeed.isReady = true;

		moreApps = new MoreApps();
		UpdateMoreApps();

		isReady = true;
		LogDebug("NativeAPI.Init: ready, " + spaceFeed.feedData.Count + " feed items, " + moreApps.apps.Count + " apps");
		if (onReady != null) {
			onReady();
		}
	}

	/// <summary>
	/// Reads the list again; a failed read keeps the list there was.
	/// </summary>
	public static void UpdateMoreApps() {
		try {
			MoreApps apps = new MoreApps();
			apps.Load(Read(me.urlMoreApps));
			moreApps = apps;
		}
		catch (Exception e) {
			Debug.LogWarning("NativeAPI.UpdateMoreApps: no apps from " + me.urlMoreApps + ": " + e.Message);
		}
	}

	private static string Read(string address) {
		if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
			return http.GetStringAsync(address).GetAwaiter().GetResult();
		}
		if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
			address = new Uri(address).LocalPath;
		}
		return File.ReadAllText(address);
	}

	public static void LogDebug(string msg) {
		Debug.Log(msg);
	}

	public static void LogView(string name) {
		Debug.Log("Analytics: view " + name);
	}

	public static void LogClick(string name, string source) {
		Debug.Log("Analytics: click " + name + " from " + source);
	}

	public static void LogClickMoreApps(string source) {
		LogClick("MoreApps", source);
	}

	public static void LogClickQuit(string source) {
		LogClick("Quit", source);
	}

	public static void RateApp(string source) {
		LogClick("Rate", source);
		if (me.target == NativeAPITarget.Amazon) {
			Application.OpenURL("amzn://apps/android?p=" + BundleInfo.bundleIdentifier);
		}
		else {
			Application.OpenURL("market://details?id=" + BundleInfo.bundleIdentifier);
		}
	}

	/// <summary>
	/// Opens the store's list of the maker's apps: Amazon lists all apps of this app's developer,
	/// Google Play searches the publisher named by the bundle id's organisation part.
	/// </summary>
	public static void GotoMoreApps(string source) {
		if (me.target == NativeAPITarget.Amazon) {
			Application.OpenURL("amzn://apps/android?p=" + BundleInfo.bundleIdentifier + "&showAll=1");
		}
		else {
			string[] parts = BundleInfo.bundleIdentifier.Split('.');
			string maker = parts.Length > 1 ? parts[1] : parts[0];
			Application.OpenURL("market://search?q=pub:" + maker);
		}
	}

	/// <summary>
	/// Hands title and message to the device's share sheet; there is no device here, so it prints them.
	/// </summary>
	public static void ShareApp(string title, string source, string message, string language) {
		LogClick("Share", source);
		Debug.Log("Share sheet (" + language + "): " + title + " | " + message);
	}
}
