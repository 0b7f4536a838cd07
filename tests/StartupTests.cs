/*
 * Checks start-up and the app's services by reading App.log. Each test calls App.Start, often with
 * newUser or seconds set, then clicks buttons or runs the loop through PlayerLoop. It then looks
 * for expected log lines, window states and saved preferences. AssertInOrder and Count search the
 * whole log text. The last test repeats the start by hand around Program.Main, with console input
 * it supplies.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The start-up and the app's services (issue 6), and the start program itself (issue 2).
/// </summary>
public class StartupTests
{
	/// <summary>
	/// Log lines that every start must produce in this order, from the native layer being ready
	/// through the data import to the tags near Sol.
	/// </summary>
	static readonly string[] startUp =
	{
		"NativeAPI.Init: ready, 3 feed items, 2 apps", "Analytics: view Start", "GalaxyManager.OnReady: app ready",
		"UIManager.UpdateUnlocks: False", "PHLData.Import: Imported 13 systems", "NavigateTo(System): Sol",
		"GalaxyManager.RefreshTags: nearby stars to Sol"
	};

	static void AssertInOrder(string log, params string[] lines)
	{
		// Each line is searched for from just after the previous match, so order is enforced while
		// other lines may lie between. With a log of "a x b", the lines a, b pass and b, a fail.
		int at = 0;
		foreach (string line in lines)
		{
			int found = log.IndexOf(line, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "missing, or out of order: " + line);
			at = found + line.Length;
		}
	}

	static int Count(string text)
	{
		return Regex.Matches(App.log.ToString(), Regex.Escape(text)).Count;
	}

	[Fact]
	public void StartAsNewUserLogsStartUpInOrderThroughFirstFlightHidesSplashAndShowsFeedAndLanguage()
	{
		App.Start();
		AssertInOrder(App.log.ToString(), startUp);
		Assert.Equal(1, Count("app ready"));
		Assert.False(Splash.me.gameObject.activeSelf);
		Assert.True(mnuFeed.me.gameObject.activeSelf);
		Assert.True(mnuLanguage.me.gameObject.activeSelf);
		Assert.Equal("Sol", GalaxyManager.currentSystem.name);
		Assert.NotEmpty(SystemManager.bodies);

		// A user who chose a language gets the feed alone on the next start.
		PlayerLoop.Click("btnEN");
		App.Start(newUser: false);
		AssertInOrder(App.log.ToString(), startUp);
		Assert.True(mnuFeed.me.gameObject.activeSelf);
		Assert.False(mnuLanguage.me.gameObject.activeSelf);

		// A feed that cannot be read holds nothing up: the language window alone.
		App.Start(seconds: 0f);
		// The feed path is pointed at a file that is not there, after a start given zero seconds
		// and before eight seconds of loop. Start-up must still finish at Sol.
		NativeAPI.me.urlFeed = Path.Combine(Path.GetTempPath(), "no-such-feed.xml");
		PlayerLoop.Run(8f);
		Assert.True(App.Logged("GalaxyManager.OnReady: app ready"));
		Assert.Equal("Sol", GalaxyManager.currentSystem.name);
		Assert.False(mnuFeed.me.gameObject.activeSelf);
		Assert.True(mnuLanguage.me.gameObject.activeSelf);
	}

	[Fact]
	public void OnReadyWaitsForEachPartAndNamesThePendingOneAfterFiveSeconds()
	{
		var parts = new (string name, Action<bool> set)[]
		{
			("SystemManager", v => SystemManager.isReady = v), ("TagManager", v => TagManager.isReady = v),
			("NativeAPI", v => NativeAPI.isReady = v), ("mnuInfo2", v => mnuInfo2.isReady = v),
			("NativeAPI.spaceFeed", v => NativeAPI.spaceFeed.isReady = v)
		};
		foreach (var part in parts)
		{
			// Each pass starts afresh, runs half a second, then holds one part not ready for six
			// seconds. During that time there must be no app ready, the splash stays up, and every
			// Waiting line ends with that part's name.
			App.Start(seconds: 0.5f);
			part.set(false);
			PlayerLoop.Run(6f);
			Assert.False(App.Logged("app ready"), part.name);
			Assert.True(Splash.me.gameObject.activeSelf);
			string[] waits = App.log.ToString().Split('\n').Where(l => l.Contains("GalaxyManager.OnReady: Waiting")).ToArray();
			Assert.NotEmpty(waits);
			Assert.All(waits, l => Assert.EndsWith(": " + part.name, l.TrimEnd()));
			// The number after "Waiting" must exceed 5 in every such line, so waits are logged
			// only after five seconds.
			Assert.All(waits, l => Assert.True(float.Parse(Regex.Match(l, @"Waiting ([\d.]+)").Groups[1].Value) > 5f, l));

			part.set(true);
			PlayerLoop.Run(6f);
			// These counts of one over the whole log hold in every pass only if each App.Start
			// begins a new log. Once the part is ready, app ready and the import appear exactly
			// once.
			Assert.Equal(1, Count("app ready"));
			Assert.Equal(1, Count("PHLData.Import: Imported"));
			Assert.Equal("Sol", GalaxyManager.currentSystem.name);
		}
	}

	[Fact]
	public void UpdateUnlocksShowsEachButtonAsTheUnlockAndTheStoreAllow()
	{
		App.Start();
		// An unpaid install: the unlock button, no import, no HD textures, no star and planet lists.
		Assert.True(mnuToolOptions.me.btnUnlock.activeSelf);
		Assert.False(mnuMain.me.btnImport.activeSelf);
		Assert.False(mnuSettings.me.chkHDTextures.gameObject.activeSelf);
		Assert.False(mnuStats.me.btnPlanets.activeSelf);

		UIManager.isPlanetsUnlocked = true;
		// UpdateUnlocks reads isPlanetsUnlocked, the store target and the version type and sets
		// the buttons from them, so it is called again after each change.
		UIManager.UpdateUnlocks();
		Assert.False(mnuToolOptions.me.btnUnlock.activeSelf);
		Assert.True(mnuMain.me.btnImport.activeSelf);
		Assert.True(mnuSettings.me.chkHDTextures.gameObject.activeSelf);

		// Amazon allows no import, even unlocked.
		NativeAPI.me.target = NativeAPITarget.Amazon;
		UIManager.UpdateUnlocks();
		Assert.False(mnuMain.me.btnImport.activeSelf);

		// The Full version is unlocked whatever the flag said.
		UIManager.isPlanetsUnlocked = false;
		NativeAPI.me.target = NativeAPITarget.GooglePlay;
		NativeAPI.me.versionType = NativeAPIVersionType.Full;
		UIManager.UpdateUnlocks();
		Assert.True(UIManager.isPlanetsUnlocked);
		Assert.True(mnuMain.me.btnImport.activeSelf);
	}

	[Fact]
	public void UnlockOutsideTheEditorChangesNothing()
	{
		App.Start();
		// Takes the button path alone, with four seconds to run; no flag, setting, import, message
		// or button may change.
		Assert.True(PlayerLoop.Click("btnUnlock"));
		PlayerLoop.Run(4f);
		Assert.False(UIManager.isUnlockedInEditor);
		Assert.False(UIManager.isPlanetsUnlocked);
		Assert.False(Settings.me.hdTextures);
		Assert.Equal(1, Count("PHLData.Import: Imported"));
		Assert.False(mnuMsg.me.gameObject.activeSelf);
		Assert.True(mnuToolOptions.me.btnUnlock.activeSelf);
	}

	[Fact]
	public void TheUnlocksOwnPathTurnsOnHDTexturesSavesImportsAgainShowsTheMessageAndFliesHome()
	{
		App.Start();
		GalaxyManager.NavigateTo(GalaxyManager.systems.First(s => s.name != "Sol"));
		PlayerLoop.Run(8f);
		Assert.NotEqual("Sol", GalaxyManager.currentSystem.name);

		bool completed = false;
		// DoUnlock is private and static and takes an Action, so it is found by reflection;
		// renaming it or changing its parameters breaks the test at run time, not at compile time.
		typeof(UIManager).GetMethod("DoUnlock", BindingFlags.Static | BindingFlags.NonPublic)
			.Invoke(null, new object[] { (Action)(() => completed = true) });
		PlayerLoop.Run(12f);
		Assert.True(Settings.me.hdTextures);
		// Within twelve seconds the setting must be saved to PlayerPrefs as 1, the data imported a
		// second time and the callback run.
		Assert.Equal(1, PlayerPrefs.GetInt("hdTextures"));
		Assert.Equal(2, Count("PHLData.Import: Imported"));
		Assert.True(mnuMsg.me.gameObject.activeSelf);
		Assert.Equal("All planets are unlocked.", mnuMsg.me.txtText.text);
		Assert.True(completed);
		Assert.Equal("Sol", GalaxyManager.currentSystem.name);
		Assert.Equal(GalaxyState.ArrivedAtSystem, GalaxyManager.state);
	}

	[Fact]
	public void ShareAppSharesThisAppsDescriptionInTheLanguageOrElseTheDefaultMessage()
	{
		App.Start();
		PlayerLoop.Click("btnShare");
		Assert.True(mnuMsg.me.gameObject.activeSelf);
		PlayerLoop.Click("btnMsg1");
		Assert.True(App.Logged("Analytics: click Share from mnuToolOptions"));
		// The server lists only the maker's other apps.
		Assert.True(App.Logged("Share sheet (EN): Share with your friends! | Explore the planets found around other stars"));

		// An entry whose id is this app's bundle identifier supplies the text shared after the
		// greeting; its English description replaces the default message.
		MoreApps_App self = new MoreApps_App() { id = BundleInfo.bundleIdentifier, name = "This app" };
		self.description["en"] = "Fly to the planets of other stars in 3D.";
		NativeAPI.moreApps.apps.Add(self);
		UIManager.ShareApp("test");
		Assert.True(App.Logged("Share sheet (EN): Share with your friends! | Fly to the planets of other stars in 3D."));

		// It has no Spanish description.
		PlayerLoop.Click("btnES");
		// With Spanish selected and no "es" description, the Spanish default message is shared
		// instead.
		UIManager.ShareApp("test");
		Assert.True(App.Logged("Share sheet (ES): Share with your friends! | ¡Explora los planetas"));
	}

	[Fact]
	public void RateAppOpensThisAppsPageOfTheTargetStoreOnceConfirmed()
	{
		App.Start();
		PlayerLoop.Click("btnRate");
		Assert.False(App.Logged("OpenURL"));
		PlayerLoop.Click("btnMsg1");
		Assert.True(App.Logged("Analytics: click Rate from mnuToolOptions"));
		Assert.True(App.Logged("OpenURL: market://details?id=" + BundleInfo.bundleIdentifier));

		NativeAPI.me.target = NativeAPITarget.Amazon;
		PlayerLoop.Click("btnRate");
		PlayerLoop.Click("btnMsg1");
		Assert.True(App.Logged("OpenURL: amzn://apps/android?p=" + BundleInfo.bundleIdentifier));
	}

	[Fact]
	public void ShowMoreAppsOpensTheWindowWhenTheListHasAppsAndTheStorePageWhenNone()
	{
		App.Start();
		PlayerLoop.Click("btnMoreApps");
		Assert.True(App.Logged("Analytics: click MoreApps from mnuToolOptions"));
		Assert.True(mnuMoreApps.me.gameObject.activeSelf);
		Assert.Equal("Moon Atlas\nComet Tracker", mnuMoreApps.me.txtApps.text);
		PlayerLoop.Click("btnCloseMoreApps");
		PlayerLoop.Run(1f);

		NativeAPI.moreApps = new MoreApps();
		PlayerLoop.Click("btnMoreApps");
		Assert.False(mnuMoreApps.me.gameObject.activeSelf);
		// With an empty list the store's search page opens instead, using the second dot-separated
		// part of the bundle identifier: com.maker.app gives maker.
		Assert.True(App.Logged("OpenURL: market://search?q=pub:" + BundleInfo.bundleIdentifier.Split('.')[1]));
	}

	[Fact]
	public void ShowFeedOpensTheFeedWithItsThreeItemsAndNothingWithoutItems()
	{
		App.Start();
		PlayerLoop.Click("btnCloseFeed");
		PlayerLoop.Run(1f);
		Assert.False(mnuFeed.me.gameObject.activeSelf);

		PlayerLoop.Click("btnNews");
		Assert.True(mnuFeed.me.gameObject.activeSelf);
		PlayerLoop.Run(1f);
		Transform grid = mnuFeed.me.grid.transform;
		FeedItem[] items = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<FeedItem>()).ToArray();
		Assert.Equal(3, items.Length);
		Assert.Equal("A rocky planet in its star's habitable zone", items[0].txtHeading.text);
		Assert.Equal("https://example.org/space/five-thousand", items[2].link);
		PlayerLoop.Click("btnCloseFeed");
		PlayerLoop.Run(1f);

		NativeAPI.spaceFeed.feedData.Clear();
		PlayerLoop.Click("btnNews");
		Assert.False(mnuFeed.me.gameObject.activeSelf);
		Assert.True(App.Logged("UIManager.ShowFeed: no feed data"));
	}

	[Theory]
	[InlineData("")]
	[InlineData("Escape\n")]
	public void ProgramRunsTheStartUpThroughTheFirstFlightAndExitsZero(string input)
	{
		// Clears the statics, resets the loop, points preferences at a new temp file and makes a
		// fresh log the console output, all before Main runs.
		App.ResetStatics();
		PlayerLoop.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		App.log = new StringWriter();
		Console.SetOut(App.log);
		TextReader stdin = Console.In;
		// The test input replaces standard input, which is restored in finally even when Main
		// throws.
		Console.SetIn(new StringReader(input));
		try
		{
			Assert.Equal(0, Program.Main(new string[0]));
		}
		finally
		{
			Console.SetIn(stdin);
		}
		AssertInOrder(App.log.ToString(), startUp);
		Assert.True(PlayerLoop.hasQuit);
		Assert.False(App.Logged("Unknown input"));
		// Empty input leaves the language window open; an Escape line closes it. Either way the
		// loop must have quit and Main returned 0, so running out of input also ends the program.
		Assert.Equal(input.Length == 0, mnuLanguage.me.gameObject.activeSelf);
	}
}
