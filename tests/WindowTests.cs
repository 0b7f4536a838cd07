/*
 * Drives the windows, dialogs and settings through clicks, Escape and loop time. It checks label
 * texts, panel depths, the touch blocker and saved preferences. Start and Escape each end with 0.3
 * seconds of loop, so a closed window has finished fading before the next step. Escape first gives
 * the key press one step of its own.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The windows, dialogs, settings and translations, driven through the started app.
/// </summary>
public class WindowTests
{
	static UILabel Label(Window window, string key)
	{
		return window.labels.First(l => l.name == key);
	}

	/// <summary>
	/// A new user who answers the language question with English: the news feed stays open.
	/// </summary>
	static void Start()
	{
		App.Start();
		PlayerLoop.Click("btnEN");
		PlayerLoop.Run(0.3f);
	}

	static void Escape()
	{
		PlayerLoop.PressKey(KeyCode.Escape);
		PlayerLoop.Step();
		PlayerLoop.Run(0.3f);
	}

	[Fact]
	public void LanguageIsAskedOnceAndSwitchesEveryOpenWindow()
	{
		App.Start();
		Assert.True(mnuLanguage.me.gameObject.activeSelf);
		Assert.Equal("Space news", Label(mnuFeed.me, "lblNews").text);
		Assert.True(PlayerLoop.Click("btnES"));
		Assert.Equal("Noticias del espacio", Label(mnuFeed.me, "lblNews").text);
		Assert.Equal("Elige un idioma", Label(mnuLanguage.me, "lblChooseLanguage").text);
		// Choosing Spanish also switches the selected font, and labels in open windows take it at
		// once.
		Assert.Same(UIManager.me.tuffy40, UIManager.selectedFont);
		Assert.Same(UIManager.me.tuffy40, Label(mnuFeed.me, "lblClose").bitmapFont);
		PlayerLoop.Run(0.3f);
		Assert.False(mnuLanguage.me.gameObject.activeSelf);

		App.Start(newUser: false);
		Assert.False(mnuLanguage.me.gameObject.activeSelf);
		Assert.Equal("ES", Settings.language);
		Assert.Equal("Cerrar", Label(mnuFeed.me, "lblClose").text);
		// Both language files hold every key that the start and the quit dialog ask for.
		PlayerLoop.Click("btnQuit");
		PlayerLoop.Click("btnMsg1");
		// No Missing translations line after quitting in Spanish, so the Spanish file lacks none
		// of the keys used up to that point.
		Assert.False(App.Logged("Missing translations"));
	}

	[Fact]
	public void DialogsStackInBandsOfTenAndEscapeClosesOnlyTheTopCancellableOne()
	{
		App.Start();
		UIPanel blocker = UIManager.me.touchBlocker;
		Assert.Equal(2, mnuFeed.me.panels[0].depth);
		Assert.Equal(12, mnuLanguage.me.panels[0].depth);
		// Windows take depths in bands of ten: the feed at 2 and the language window over it at
		// 12. The blocker sits one below the top dialog, at 11.
		Assert.Equal(11, blocker.depth);
		// The language window, made before the feed, stands over it: one Escape closes it alone.
		Escape();
		Assert.False(mnuLanguage.me.gameObject.activeSelf);
		Assert.True(mnuFeed.me.gameObject.activeSelf);
		// With the language window gone, the blocker moves to 1, just under the feed at 2.
		Assert.Equal(1, blocker.depth);
		PlayerLoop.Click("btnStats");
		Assert.Equal(12, mnuStats.me.panels[0].depth);
		Assert.Equal(11, blocker.depth);

		PlayerLoop.PressKey(KeyCode.Escape);
		PlayerLoop.Step();
		// The window leaves the stack at once and fades out before it is switched off.
		Assert.True(mnuStats.me.gameObject.activeSelf);
		Assert.Equal(1, blocker.depth);
		PlayerLoop.Run(0.3f);
		Assert.False(mnuStats.me.gameObject.activeSelf);
		Assert.True(mnuFeed.me.gameObject.activeSelf);

		Escape();
		Assert.False(mnuFeed.me.gameObject.activeSelf);
		// With no window left open, the blocker is hidden.
		Assert.False(blocker.gameObject.activeSelf);

		// The rating question cannot be cancelled.
		PlayerLoop.Click("btnRate");
		Escape();
		Assert.True(mnuMsg.me.gameObject.activeSelf);
		Assert.True(blocker.gameObject.activeSelf);
	}

	[Fact]
	public void TheBlockerIsHiddenWhenTheWindowLeftOnTopIsNoDialog()
	{
		Start();
		PlayerLoop.Click("btnCloseFeed");
		PlayerLoop.Click("btnInfo");
		// The info window is no dialog, so the blocker stays hidden over it; the stats window
		// brings it back.
		Assert.False(UIManager.me.touchBlocker.gameObject.activeSelf);
		PlayerLoop.Click("btnStats");
		Assert.True(UIManager.me.touchBlocker.gameObject.activeSelf);
		Escape();
		Assert.False(UIManager.me.touchBlocker.gameObject.activeSelf);
		// Escape leaves a window that is no dialog open.
		Escape();
		Assert.True(mnuInfo2.me.gameObject.activeSelf);

		// A dialog left on top when the window over it closes gets the blocker back.
		PlayerLoop.Click("btnInfo");
		PlayerLoop.Run(0.3f);
		PlayerLoop.Click("btnStats");
		PlayerLoop.Click("btnInfo");
		PlayerLoop.Click("btnFilter");
		Escape();
		Assert.False(UIManager.me.touchBlocker.gameObject.activeSelf);
		PlayerLoop.Click("btnInfo");
		Assert.True(UIManager.me.touchBlocker.gameObject.activeSelf);
		// After this sequence the blocker must sit one depth below the stats panel, which is then
		// the dialog on top.
		Assert.Equal(mnuStats.me.panels[0].depth - 1, UIManager.me.touchBlocker.depth);
	}

	[Fact]
	public void ConfirmQuitShowsTranslatedTextsAndQuitSilencesAndEndsAndRateOpensTheRatingPageAndEnds()
	{
		Start();
		PlayerLoop.Click("btnQuit");
		Assert.Equal("Quit", mnuMsg.me.txtTitle.text);
		Assert.Equal("Do you want to quit?", mnuMsg.me.txtText.text);
		Assert.Equal("Quit", mnuMsg.me.txtMsg1.text);
		Assert.Equal("Rate", mnuMsg.me.txtMsg2.text);
		Assert.False(PlayerLoop.hasQuit);
		PlayerLoop.Click("btnMsg1");
		Assert.True(App.Logged("SoundManager: volume 0"));
		// The first button mutes the sound and quits. In the next start, the second button opens
		// the rating page and quits as well.
		Assert.True(PlayerLoop.hasQuit);

		Start();
		PlayerLoop.Click("btnQuit");
		PlayerLoop.Click("btnMsg2");
		Assert.True(App.Logged("OpenURL: market://details?id=" + BundleInfo.bundleIdentifier));
		Assert.True(PlayerLoop.hasQuit);
	}

	[Fact]
	public void RateAppRunsItsCallbackAfterEitherButton()
	{
		Start();
		int calls = 0;
		UIManager.RateApp("test", () => calls++);
		PlayerLoop.Click("btnMsg1");
		Assert.Equal(1, calls);
		// The first answer opens the rating page; the second question's button 2 declines, so the
		// log holds just one store address.
		Assert.True(App.Logged("OpenURL: market://details?id="));
		// Asked again while the dialog still fades out: the fade must not close the new question.
		UIManager.RateApp("test", () => calls++);
		PlayerLoop.Run(0.3f);
		Assert.True(PlayerLoop.Click("btnMsg2"));
		Assert.Equal(2, calls);
		Assert.Single(Regex.Matches(App.log.ToString(), "OpenURL: market"));
	}

	[Fact]
	public void AMissingKeyShowsItsNameInStarsAndIsReportedOnceAtQuit()
	{
		Start();
		UILabel label = Scene.Add<UILabel>("lblNoSuchKey", mnuStats.me.gameObject);
		// The added label is registered with the stats window, so opening it translates a key that
		// no language file holds.
		mnuStats.me.labels.Add(label);
		// Shown twice, asked for once more by its name.
		PlayerLoop.Click("btnStats");
		Escape();
		PlayerLoop.Click("btnStats");
		Assert.Equal("* lblNoSuchKey *", label.text);
		Assert.Equal("* lblNoSuchKey *", UIManager.Translate("lblNoSuchKey"));
		PlayerLoop.Quit();
		// Only one match in the whole log: the key is reported once at quit, though it was asked
		// for three times.
		Assert.Single(Regex.Matches(App.log.ToString(), "lblNoSuchKey"));
		// Every window's labels were translated when the UI woke: English lacks no other key.
		Assert.True(App.Logged("Error: Missing translations: lblNoSuchKey\n"));
	}

	[Fact]
	public void FilterSaysAllForEveryClassAndListsTheClassesSet()
	{
		Start();
		PlayerLoop.Click("btnCloseFeed");
		PlayerLoop.Click("btnFilter");
		// With no filter set, the text is the planets heading followed by All for each of seven
		// classes.
		Assert.Equal("Planets\nAll\nAll\nAll\nAll\nAll\nAll\nAll", mnuFilter.me.txtFilter.text);
		FilterDef filter = new FilterDef();
		filter.starClasses = StarClass.G | StarClass.K;
		filter.discMethods = PlanetDiscMethod.Transit | PlanetDiscMethod.Imaging;
		// The flags' text lists each set flag by name, joined by a comma and a space.
		Assert.Equal("G, K", filter.starClassesText);
		Assert.Equal("Transit, Imaging", filter.discMethodsText);
	}

	[Fact]
	public void TheHDTexturesCheckTogglesAndSavesTheSetting()
	{
		App.Start();
		PlayerLoop.Click("btnSettings");
		// An unpaid install hides the check.
		mnuSettings.me.chkHDTextures.gameObject.SetActive(true);
		Assert.True(PlayerLoop.Click("chkHDTextures"));
		Assert.True(Settings.me.hdTextures);
		// The default passed to GetInt is the opposite of the expected value, so the assert fails
		// if the key was never written.
		Assert.Equal(1, PlayerPrefs.GetInt("hdTextures", 0));
		App.Start(newUser: false);
		Assert.True(Settings.me.hdTextures);
		PlayerLoop.Click("btnSettings");
		Assert.True(mnuSettings.me.chkHDTextures.isChecked);
		mnuSettings.me.chkHDTextures.gameObject.SetActive(true);
		PlayerLoop.Click("chkHDTextures");
		Assert.False(Settings.me.hdTextures);
		Assert.Equal(0, PlayerPrefs.GetInt("hdTextures", 1));
	}

	[Fact]
	public void ACheckReportsItsChangeOnlyWhenThePopupIsAToggleOrHidden()
	{
		Start();
		PlayerLoop.Click("btnSettings");
		CheckItem check = mnuSettings.me.chkHabZone;
		mnuPopupSelect.me.Open();
		PlayerLoop.Click("chkHabZone");
		// Clicked while the popup is open and not a toggle, the check flips to unchecked but the
		// setting stays on.
		Assert.False(check.isChecked);
		Assert.True(Settings.me.showHabZone);
		mnuPopupSelect.me.isToggle = true;
		PlayerLoop.Click("chkHabZone");
		PlayerLoop.Click("chkHabZone");
		// As a toggle, two clicks go checked and then unchecked, and each reaches the setting,
		// leaving it off.
		Assert.False(Settings.me.showHabZone);
		mnuPopupSelect.me.isToggle = false;
		mnuPopupSelect.me.Close();
		PlayerLoop.Run(0.3f);
		PlayerLoop.Click("chkHabZone");
		Assert.True(check.isChecked);
		// With the popup closed and faded, the fourth click checks the box again; the setting is
		// reported and saved as 1.
		Assert.True(Settings.me.showHabZone);
		Assert.Equal(1, PlayerPrefs.GetInt("showHabZone", 0));
	}

	[Fact]
	public void AFeedItemsClickOpensItsLink()
	{
		Start();
		Assert.True(PlayerLoop.Click("btnRead1"));
		Assert.True(App.Logged("OpenURL: https://example.org/space/five-planets"));
		// The page opened is that of the item with button 1, not that of the first item.
		Assert.False(App.Logged("OpenURL: https://example.org/space/rocky-planet"));
	}

	[Fact]
	public void TheFeedsScrollbarFollowsTheTopRowOfItsList()
	{
		Start();
		UIScrollBar bar = mnuFeed.me.GetComponentInChildren<UIScrollBar>();
		Transform list = mnuFeed.me.grid.transform.parent;
		list.localPosition = new Vector3(0f, 130f, 0f);
		PlayerLoop.Step();
		// The bar follows the list's vertical offset: 130 gives 0.5, 250 gives 1, and -40 gives 0
		// rather than a negative value. Each offset takes one step to show.
		Assert.Equal(0.5f, bar.value);
		list.localPosition = new Vector3(0f, 250f, 0f);
		PlayerLoop.Step();
		Assert.Equal(1f, bar.value);
		list.localPosition = new Vector3(0f, -40f, 0f);
		PlayerLoop.Step();
		Assert.Equal(0f, bar.value);
	}

	[Fact]
	public void TheSettingsButtonsOpenTheirPages()
	{
		Start();
		PlayerLoop.Click("btnSettings");
		PlayerLoop.Click("btnFAQ");
		PlayerLoop.Click("btnFeedback");
		PlayerLoop.Click("btnTwitter");
		Assert.True(App.Logged("OpenURL: https://example.org/faq"));
		Assert.True(App.Logged("OpenURL: https://example.org/feedback"));
		Assert.True(App.Logged("OpenURL: https://twitter.com/"));
	}
}
