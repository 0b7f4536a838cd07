/*
 * Fixed, read-only build identity strings: the version, the product name and the bundle
 * identifiers.
 */
using UnityEngine;

public static class BundleInfo {

	public static readonly string bundleVersion = "2.6.7";
	public static readonly string productName = "Exoplanet Explorer HD";
	public static readonly string bundleIdentifier = "org.ralvevel.exoplanetexplorer";
	public static readonly string iPhoneBundleIdentifier = "org.ralvevel.exoplanetexplorer";
}
