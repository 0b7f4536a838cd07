// The services' part of the scene: the NativeAPI object with its settings, an unpaid in-app-purchase
// install on the Google Play store, reading the stand-in servers' files.
using System;
using System.IO;
using UnityEngine;

public static partial class Scene
{
	static void BuildServices()
	{
		NativeAPI api = Add<NativeAPI>("NativeAPI", root);
		api.versionType = NativeAPIVersionType.IAP;
		api.target = NativeAPITarget.GooglePlay;
		api.urlFeed = Path.Combine(AppContext.BaseDirectory, "Servers", "feed.xml");
		api.urlMoreApps = Path.Combine(AppContext.BaseDirectory, "Servers", "moreapps.xml");
	}
}
