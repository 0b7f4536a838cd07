// The host's part for the interface: assembles the 2D camera, the UI root with its UIManager, the
// windows, the toolbars, the settings and the splash screen, as the scene file holds them.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Builds everything under root in a fixed order: Settings, the UI root and its UIManager, the
	/// splash, then the toolbars and windows, which are parented directly to uiRoot, so uiRoot must
	/// be set before those two calls.
	/// </summary>
	static void BuildUI()
	{
		// Settings wakes before the UI root, so its values are loaded before any window reads them.
		Add<Settings>("Settings", root);

		uiRoot = New("UI Root", root);
		uiRoot.AddComponent<UIRoot>().activeHeight = 720;
		UIManager ui = uiRoot.AddComponent<UIManager>();
		// The 2D camera sits under the UI root and is shared both through UIManager and through
		// the cam2D field of this partial class.
		cam2D = Add<Camera>("Camera2D", uiRoot);
		ui.cam2D = cam2D;
		ui.urlFAQ = "https://example.org/faq";
		ui.urlFeedback = "https://example.org/feedback";
		ui.forgottenFuturist40 = Add<UIFont>("ForgottenFuturist", prefabs);
		ui.tuffy40 = Add<UIFont>("Tuffy", prefabs);
		ui.leftStick = Add<EasyJoystick>("LeftStick", uiRoot);
		ui.rightStick = Add<EasyJoystick>("RightStick", uiRoot);
		ui.touchBlocker = Add<UIPanel>("TouchBlocker", uiRoot);
		// The sprite is added before the blocker is deactivated, so the blocker is saved inactive
		// with its sprite inside.
		Add<UISprite>("sprTouchBlocker", ui.touchBlocker.gameObject);
		ui.touchBlocker.gameObject.SetActive(false);

		// The splash is a panel directly under the UI root; unlike the toolbars and windows it
		// stays active and is not registered with UIManager.
		GameObject splash = New("Splash", uiRoot);
		splash.AddComponent<UIPanel>();
		splash.AddComponent<Splash>();
		Add<UISprite>("sprSplash", splash);

		// Both lists must exist before the calls below, since BuildUIToolbar and BuildUIWindow add
		// every item to them and would throw on a null list.
		ui.toolbars = new List<GameObject>();
		ui.windows = new List<Window>();
		BuildUIToolbars(ui);
		BuildUIWindows(ui);
	}

	static void BuildUIToolbars(UIManager ui)
	{
		// Toolbars enter ui.toolbars in build order: mnuMain, mnuToolOptions, mnuFlightMode.
		mnuMain main = BuildUIToolbar<mnuMain>("mnuMain", ui);
		// Only buttons a toolbar script keeps a field for are stored; the rest are told apart by
		// name when pressed, so each name must equal a case its toolbar tests, as mnuToolOptions
		// does for btnSettings and the others.
		main.btnHome = BuildUIButton("btnHome", main.gameObject, null);
		main.btnImport = BuildUIButton("btnImport", main.gameObject, null);
		foreach (string name in new string[] { "btnInfo", "btnStats", "btnFilter", "btnFlight", "btnQuit" })
		{
			BuildUIButton(name, main.gameObject, null);
		}

		mnuToolOptions options = BuildUIToolbar<mnuToolOptions>("mnuToolOptions", ui);
		options.btnUnlock = BuildUIButton("btnUnlock", options.gameObject, null);
		foreach (string name in new string[] { "btnSettings", "btnNews", "btnMoreApps", "btnShare", "btnRate" })
		{
			BuildUIButton(name, options.gameObject, null);
		}

		mnuFlightMode flight = BuildUIToolbar<mnuFlightMode>("mnuFlightMode", ui);
		flight.sldSpeed = New("sldSpeed", flight.gameObject);
		BuildUIButton("btnExitFlight", flight.gameObject, null);
	}

	static void BuildUIWindows(UIManager ui)
	{
		// Windows enter ui.windows in build order; mnuInfo2 is the only one built with isDialog
		// false.
		mnuMsg msg = BuildUIWindow<mnuMsg>("mnuMsg", ui, true);
		msg.txtTitle = Add<UILabel>("txtTitle", msg.gameObject);
		msg.txtText = Add<UILabel>("txtText", msg.gameObject);
		msg.btnMsg1 = BuildUIButton("btnMsg1", msg.gameObject, null);
		// Each message button's caption is its child but is not added to msg.labels, since it has
		// no translation key.
		msg.txtMsg1 = Add<UILabel>("txtMsg1", msg.btnMsg1);
		msg.btnMsg2 = BuildUIButton("btnMsg2", msg.gameObject, null);
		msg.txtMsg2 = Add<UILabel>("txtMsg2", msg.btnMsg2);

		mnuProgress progress = BuildUIWindow<mnuProgress>("mnuProgress", ui, true, "lblImporting");
		progress.barProgress = Add<UIScrollBar>("barProgress", progress.gameObject);
		progress.txtCaption = Add<UILabel>("txtCaption", progress.gameObject);
		progress.txtMessages = Add<UILabel>("txtMessages", progress.gameObject);

		mnuInfo2 info = BuildUIWindow<mnuInfo2>("mnuInfo2", ui, false, "lblStars", "lblPlanets");
		info.txtSystem = Add<UILabel>("txtSystem", info.gameObject);
		info.txtStars = Add<UILabel>("txtStars", info.gameObject);
		info.txtPlanets = Add<UILabel>("txtPlanets", info.gameObject);
		// info.labels ends up as lblStars, lblPlanets, lblClose: the window's keys first, then
		// each button caption in build order.
		BuildUIButton("btnCloseInfo", info.gameObject, info.labels, "lblClose");

		mnuLanguage language = BuildUIWindow<mnuLanguage>("mnuLanguage", ui, true, "lblChooseLanguage");
		BuildUIButton("btnEN", language.gameObject, language.labels, "lblEnglish");
		BuildUIButton("btnES", language.gameObject, language.labels, "lblSpanish");

		mnuFeed feed = BuildUIWindow<mnuFeed>("mnuFeed", ui, true, "lblNews");
		UIPanel list = Add<UIPanel>("FeedList", feed.gameObject);
		// The list panel becomes panels[1], after the root panel that BuildUIWindow placed first.
		feed.panels.Add(list);
		feed.grid = New("Grid", list.gameObject);
		CustomUIWrapContent wrap = feed.grid.AddComponent<CustomUIWrapContent>();
		wrap.itemSize = 120;
		// The scroll bar is a child of the window, not of the list panel, and is handed to the
		// wrap content directly.
		wrap.mScrollBar = Add<UIScrollBar>("barFeed", feed.gameObject);
		feed.template = Add<FeedItem>("FeedItem", feed.gameObject);
		GameObject row = feed.template.gameObject;
		feed.template.txtHeading = Add<UILabel>("txtHeading", row);
		feed.template.txtBody = Add<UILabel>("txtBody", row);
		feed.template.imgIcon = Add<UISprite>("imgIcon", row);
		// btnRead's target is the row, so its press reaches the FeedItem rather than mnuFeed, and
		// its caption goes to lblRead instead of feed.labels.
		feed.template.lblRead = Add<UILabel>("lblRead", BuildUIButton("btnRead", row, null));
		row.SetActive(false);
		BuildUIButton("btnCloseFeed", feed.gameObject, feed.labels, "lblClose");

		mnuMoreApps moreApps = BuildUIWindow<mnuMoreApps>("mnuMoreApps", ui, true, "lblMoreApps");
		moreApps.txtApps = Add<UILabel>("txtApps", moreApps.gameObject);
		BuildUIButton("btnCloseMoreApps", moreApps.gameObject, moreApps.labels, "lblClose");

		mnuStats stats = BuildUIWindow<mnuStats>("mnuStats", ui, true, "lblStatistics");
		stats.txtStats = Add<UILabel>("txtStats", stats.gameObject);
		stats.btnStars = BuildUIButton("btnStars", stats.gameObject, stats.labels, "lblStars");
		stats.btnPlanets = BuildUIButton("btnPlanets", stats.gameObject, stats.labels, "lblPlanets");
		BuildUIButton("btnCloseStats", stats.gameObject, stats.labels, "lblClose");

		mnuSettings settings = BuildUIWindow<mnuSettings>("mnuSettings", ui, true, "lblSettings");
		settings.chkHDTextures = BuildUICheck("chkHDTextures", settings.gameObject, settings.labels, "lblHDTextures");
		settings.chkHabZone = BuildUICheck("chkHabZone", settings.gameObject, settings.labels, "lblHabZone");
		BuildUIButton("btnLanguage", settings.gameObject, settings.labels, "lblLanguage");
		BuildUIButton("btnFAQ", settings.gameObject, settings.labels, "lblFAQ");
		BuildUIButton("btnFeedback", settings.gameObject, settings.labels, "lblFeedback");
		BuildUIButton("btnTwitter", settings.gameObject, settings.labels, "lblTwitter");
		BuildUIButton("btnCloseSettings", settings.gameObject, settings.labels, "lblClose");

		mnuFilter filter = BuildUIWindow<mnuFilter>("mnuFilter", ui, true, "lblFilter");
		filter.txtFilter = Add<UILabel>("txtFilter", filter.gameObject);
		BuildUIButton("btnCloseFilter", filter.gameObject, filter.labels, "lblClose");

		// The popup window gets no labels or children here and its result is not kept, yet it is
		// still registered in ui.windows.
		BuildUIWindow<mnuPopupSelect>("mnuPopupSelect", ui, true);
	}

	/// <summary>
	/// A toolbar saved inactive: UIManager wakes it and SetFlightMode shows it.
	/// </summary>
	static T BuildUIToolbar<T>(string name, UIManager ui) where T : Component
	{
		T toolbar = Add<T>(name, uiRoot);
		toolbar.gameObject.SetActive(false);
		ui.toolbars.Add(toolbar.gameObject);
		return toolbar;
	}

	/// <summary>
	/// A window saved inactive, its root UIPanel as panels[0] and a UILabel named after each
	/// translation key in labels.
	/// </summary>
	static T BuildUIWindow<T>(string name, UIManager ui, bool isDialog, params string[] labelKeys) where T : Window
	{
		GameObject go = New(name, uiRoot);
		UIPanel panel = go.AddComponent<UIPanel>();
		// The window needs its panels and labels lists to exist already, as both are added to
		// without a check.
		T window = go.AddComponent<T>();
		window.panels.Add(panel);
		window.isDialog = isDialog;
		foreach (string key in labelKeys)
		{
			window.labels.Add(Add<UILabel>(key, go));
		}
		// Deactivation comes after every child is added, so the window is saved inactive with all
		// of them.
		go.SetActive(false);
		ui.windows.Add(window);
		return window;
	}

	/// <summary>
	/// A button whose press reaches OnButtonClick of its parent (a window, a toolbar or a feed
	/// row), with a caption label named after its translation key when labelKey is given.
	/// </summary>
	static GameObject BuildUIButton(string name, GameObject parent, List<UILabel> labels, string labelKey = null)
	{
		GameObject button = New(name, parent);
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		// The target is always the parent, so where a button is built decides which OnButtonClick
		// receives it.
		message.target = parent;
		message.functionName = "OnButtonClick";
		// labels is read only when labelKey is given, so null may be passed for a button without a
		// caption.
		if (labelKey != null)
		{
			labels.Add(Add<UILabel>(labelKey, button));
		}
		return button;
	}

	/// <summary>
	/// A CheckItem under parent with a check sprite and a caption; the caption always joins labels,
	/// so labels must not be null, and no UIButtonMessage is added here.
	/// </summary>
	static CheckItem BuildUICheck(string name, GameObject parent, List<UILabel> labels, string labelKey)
	{
		CheckItem check = Add<CheckItem>(name, parent);
		check.sprCheck = Add<UISprite>("sprCheck", check.gameObject);
		labels.Add(Add<UILabel>(labelKey, check.gameObject));
		return check;
	}
}
