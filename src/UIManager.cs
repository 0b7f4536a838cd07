/*
 * Holds one scene-wide manager, reached through the static me, that opens and closes windows,
 * translates label text, builds the translated option lists for filters and classes, and switches
 * flight mode and paid unlocks. Awake must run before the static methods that read me, its fonts,
 * windows, sticks and panel list. Window.Open and Window.Close push and pop root panels on
 * activePanels, and IsTopmostWindow and CloseTopmostWindow treat its last entry as the top window.
 * SetLanguage picks the font and fills the static dictionaries from the enums. UpdateFlightMode
 * chooses the visible controls from GalaxyManager.state and the open menus.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The UIManager handles all windows and dialogs within the app.
/// </summary>
public class UIManager : MonoBehaviour
{
	public	Camera					      cam2D;
	/// <summary>
	/// Root panels of open windows, in the order they were opened, so the last entry is the top
	/// window. Window.Open gives each new window the depth count * 10 + 2: the third window opened
	/// gets 22, and the touch blocker gets 21 if that window is a dialog.
	/// </summary>
	public	List<UIPanel>			  activePanels = new List<UIPanel>();
	public	List<Window>			    windows;
	public	List<GameObject>		  toolbars;
	/// <summary>
	/// Window.Open and Window.Close keep this one depth below the top dialog, and hide it when the
	/// top window is not a dialog or no window is open.
	/// </summary>
	public	UIPanel				        touchBlocker;
	public	UIFont				        forgottenFuturist40;
	public	UIFont				        tuffy40;
	/// <summary>
	/// Filled in Awake. SetLanguage indexes it with the trimmed languagefont translation, so that
	/// text must be ForgottenFuturist or Tuffy, or the lookup throws KeyNotFoundException.
	/// </summary>
	public	Dictionary<string,UIFont>fonts = new Dictionary<string, UIFont>();
	/// <summary>
	/// Set by SetLanguage and assigned to every label that Translate touches. It stays null until
	/// SetLanguage has run.
	/// </summary>
	public	static UIFont	        selectedFont;
  public  string                urlFAQ;
  public  string                urlFeedback;

	/// <summary>
	/// Translation keys that had no entry, each recorded once. OnApplicationQuit logs them as an
	/// error.
	/// </summary>
	private static List<string> missing = new List<string> ();
	public static bool isPlanetsUnlocked = false;
	public static bool isUnlockedInEditor = false;
	public static bool isDropboxEnabled = true;
	/// <summary>
	/// flightMode is what was requested. flightModeControlsActive is whether the controls are
	/// actually shown, and UpdateFlightMode allows that only in GalaxyState.InSystem.
	/// </summary>
	public bool flightMode = false;
	public bool	flightModeControlsActive = false;
	public EasyJoystick leftStick;
	public EasyJoystick rightStick;

	/// <summary>
	/// Given as Color32 and stored as Color. The even-row colour and the selected-row colour are
	/// the same blue.
	/// </summary>
	public	Color	rowColourEven			= new Color32	(20, 61, 92, 255);
	public	Color	selectedRowColor		= new Color32	(20, 61, 92, 255);
	public	Color	defaultRowColour		= new Color32	(0, 0, 0, 0);
	public	Color	selectedTextColour	= new Color32	(255, 255, 255, 255);
	public	Color	defaultTextColour		= new Color32	(20, 61, 92, 255);
  public  string productIdUnlockPlanets;

  
  private System.Action<string> onFileSelected;
	public static bool	  isLandscape;
	public static Vector2	nguiDisplaySize;

  private static OnMsgButtonClicked onMsgButtonClicked;

	/// <summary>
	/// Current manager instance.
	/// </summary>
	public static UIManager me;

  /// <summary>
  /// Translated labels keyed by the int value of each enum member. SetLanguage rebuilds them, and
  /// they are empty until it first runs.
  /// </summary>
  public static Dictionary<int,string>  filterFor       = new Dictionary<int, string>();
  public static Dictionary<int, string> filterPresets   = new Dictionary<int, string>();
  public static Dictionary<int,string>	starClasses	      = new Dictionary<int, string>();
	/// <summary>
	/// Filled by SetLanguage from PlanetMassClass members.
	/// </summary>
	public static Dictionary<int,string>	planetClasses	      = new Dictionary<int, string>();
  public static Dictionary<int, string> planetFilterSort= new Dictionary<int, string>();
  public static Dictionary<int, string> starFilterSort  = new Dictionary<int, string>();
  public static Dictionary<int, string> tempClasses     = new Dictionary<int, string>();
  public static Dictionary<int, string> compClasses     = new Dictionary<int, string>();
  public static Dictionary<int, string> atmosClasses    = new Dictionary<int, string>();
  public static Dictionary<int, string> habClasses      = new Dictionary<int, string>();
  public static Dictionary<int, string> discMethods     = new Dictionary<int, string>();


	/// <summary>
	/// MonoBehaviour callback
	/// </summary>
	void Awake ()
	{
		// A second instance logs an error and leaves me pointing at the first, but still runs the
		// rest of Awake.
		if (me != null)
		{
			Debug.LogError (string.Format ("Instance {0} already Awake", name));
		}
		else
		{
			me = this;
		}

    // These keys are the names the languagefont translation must produce for SetLanguage.
    fonts.Add("ForgottenFuturist", forgottenFuturist40);
		fonts.Add("Tuffy", tuffy40);
		// Switching each toolbar and window off, on and off runs its activation callbacks, such as
		// Window.OnEnable, which translates its labels, and leaves it hidden.
		foreach (GameObject go in toolbars)
		{
			go.gameObject.SetActive (false);
			go.gameObject.SetActive (true);
			go.gameObject.SetActive (false);
		}

		foreach (Window window in windows)
		{
			window.gameObject.SetActive (false);
			window.gameObject.SetActive (true);
			window.gameObject.SetActive (false);
		}

		nguiDisplaySize = GetNGUIDisplaySize ();
		// Starts with the flight controls hidden, which also shows the main and tool-option menus
		// and disables both sticks.
		SetFlightMode (false);
	}
	/// <summary>
	/// Scales the screen so its height becomes UIRoot.activeHeight; the width uses the same height
	/// ratio, which keeps the aspect. For activeHeight 480 on a 1440 by 960 screen the ratio is
	/// 0.5, giving 720 by 480 and isLandscape true.
	/// </summary>
	private Vector2	GetNGUIDisplaySize ()
	{
		UIRoot root				= gameObject.GetComponent<UIRoot>	();
		float perfectWidth		= root.activeHeight;
		float perfectHeight		= root.activeHeight;
		float horzRatio			= perfectWidth / Screen.height;
		float vertRatio			= perfectHeight / Screen.height;
		float nguiDisplayWidth	= Mathf.Ceil (Screen.width * horzRatio);
		float nguiDisplayHeight	= Mathf.Ceil (Screen.height * vertRatio);

		isLandscape				= nguiDisplayWidth > nguiDisplayHeight;
		return new Vector2 (nguiDisplayWidth, nguiDisplayHeight);
	}

	void OnApplicationQuit ()
	{
		if (missing.Count > 0)
		{
			Debug.LogError ("Missing translations: " + string.Join (", ", missing.ToArray ()));
		}
		// PlayerPrefs are written at quit so values set during the session are stored.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// MonoBehaviour callback
	/// </summary>
	void Update ()
	{
	}

	public static void PlayButtonClick ()
	{
		SoundManager.PlaySFX ("ButtonTap", false);
	}

	public static void OpenWindow (Window window)
	{
		window.gameObject.SetActive (true);
	}

	public static void CloseWindow (Window window)
	{
		window.gameObject.SetActive (false);
	}



	public static void Translate (List<UILabel> labels)
	{
		foreach (UILabel label in labels)
		{
			Translate (label);
		}
	}

	/// <summary>
	/// Uses the label's GameObject name as the translation key. The font is assigned first whether
	/// or not the key exists, and a missing key shows as * name * and is recorded for the quit log.
	/// </summary>
	public static void Translate (UILabel label)
	{
		label.bitmapFont = selectedFont;
		if (!Language.Has (label.name))
		{
			if (!missing.Contains (label.name))
			{
				missing.Add (label.name);
			}
			label.text = "* " + label.name + " *";
		}
		else
		{
			label.text = Translate (label.name);
		}
	}
	/// <summary>
	/// For a key lblOK with no entry, the result is * lblOK *.
	/// </summary>
	public static string Translate (string text)
	{
    if (!Language.Has(text))
		{
			if (!missing.Contains (text))
			{
				missing.Add (text);
			}
			return "* " + text + " *";
		}
		return Language.Get (text);
	}

	/// <summary>
	/// False when no window is open. Otherwise it compares with the Window on the most recently
	/// opened root panel.
	/// </summary>
	public static bool IsTopmostWindow (Window window)
	{
    if (me.activePanels.Count > 0)
    {
      return window.Equals(me.activePanels[me.activePanels.Count - 1].GetComponent<Window>());
    }
    return false;
	}

	/// <summary>
	/// Only a dialog on top is closed. A non-dialog top window is left open, and nothing below it
	/// is tried.
	/// </summary>
	public static void CloseTopmostWindow ()
	{
    if (me.activePanels.Count > 0)
    {
      UIPanel panel = me.activePanels[me.activePanels.Count - 1];
      if (panel.GetComponent<Window>().isDialog)
      {
        panel.GetComponent<Window>().Close();
      }
    }
	}

	public static void SetLowRes (bool value)
	{
	}

	/// <summary>
	/// Switches Language first, so every Translate below reads the new language. Each dictionary is
	/// cleared, then refilled with one entry per enum member keyed by its int value and labelled
	/// with the key Enum.Member; for example, PlanetMassClass.Terran goes under 4. MaxValue members
	/// are skipped.
	/// </summary>
	public static void SetLanguage ()
	{
		NativeAPI.LogDebug ("UIManager.SetLanguage: " + Settings.language);
		Language.SwitchLanguage(Settings.language);
		string name = Language.Get ("languagefont").Trim ();
		selectedFont = UIManager.me.fonts[name];

    filterFor.Clear ();
    // FilterFor has no MaxValue, so Planet and Star both get entries.
    foreach (FilterFor filter in System.Enum.GetValues(typeof(FilterFor)))
    {
      filterFor.Add ((int)filter, Translate ("FilterFor." + filter.ToString ()));
    }
    
    starClasses.Clear ();
		foreach (StarClass sc in System.Enum.GetValues(typeof(StarClass)))
		{
			if (sc != StarClass.MaxValue)
			{
				starClasses.Add ((int)sc, Translate ("StarClass." + sc.ToString ()));
			}
		}
		
    planetClasses.Clear ();
		foreach (PlanetMassClass pmc in System.Enum.GetValues(typeof(PlanetMassClass)))
		{
			if (pmc != PlanetMassClass.MaxValue)
			{
        planetClasses.Add ((int)pmc, Translate ("PlanetMassClass." + pmc.ToString ()));
			}
		}
    
    planetFilterSort.Clear();
    foreach (PlanetFilterSort pfs in System.Enum.GetValues(typeof(PlanetFilterSort)))
    {
      planetFilterSort.Add ((int)pfs, Translate ("PlanetFilterSort." + pfs.ToString ()));
    }

    starFilterSort.Clear ();
    foreach (StarFilterSort sfs in System.Enum.GetValues(typeof (StarFilterSort)))
    {
      starFilterSort.Add ((int)sfs, Translate ("StarFilterSort." + sfs.ToString ()));
    }

    tempClasses.Clear();
    foreach (PlanetTempClass o in System.Enum.GetValues (typeof (PlanetTempClass)))
    {
      if (o != PlanetTempClass.MaxValue)
      {
        tempClasses.Add ((int)o, Translate("PlanetTempClass." + o.ToString()));
      }
    }

    compClasses.Clear();
    foreach (PlanetCompClass o in System.Enum.GetValues(typeof(PlanetCompClass)))
    {
      if (o != PlanetCompClass.MaxValue)
      {
        compClasses.Add((int)o, Translate("PlanetCompClass." + o.ToString()));
      }
    }

    atmosClasses.Clear();
    foreach (PlanetAtmosClass o in System.Enum.GetValues(typeof(PlanetAtmosClass)))
    {
      if (o != PlanetAtmosClass.MaxValue)
      {
        atmosClasses.Add((int)o, Translate("PlanetAtmosClass." + o.ToString()));
      }
    }

    habClasses.Clear();
    foreach (PlanetHabClass o in System.Enum.GetValues(typeof(PlanetHabClass)))
    {
      if (o != PlanetHabClass.MaxValue)
      {
        habClasses.Add((int)o, Translate("PlanetHabClass." + o.ToString()));
      }
    }

    discMethods.Clear();
    foreach (PlanetDiscMethod o in System.Enum.GetValues(typeof(PlanetDiscMethod)))
    {
      if (o != PlanetDiscMethod.MaxValue)
      {
        discMethods.Add((int)o, Translate("PlanetDiscMethod." + o.ToString()));
      }
    }

    filterPresets.Clear();
    foreach (FilterPreset fp in System.Enum.GetValues(typeof(FilterPreset)))
    {
      filterPresets.Add((int)fp, Translate("FilterPreset." + fp.ToString()));
    }


    // Only windows already shown are retranslated, with isLanguageChanged true. Hidden ones
    // translate in Window.OnEnable when next shown.
    foreach (Window window in me.windows)
		{
			if (window.gameObject.activeSelf)
			{
				window.Translate (true);
			}
		}
	}

	/// <summary>
	/// Opens the in-app list when more-apps data holds at least one app, and otherwise falls back
	/// to NativeAPI.GotoMoreApps. The click is logged either way.
	/// </summary>
	public static void ShowMoreApps (string source)
	{
		NativeAPI.LogClickMoreApps (source);
		if ((NativeAPI.moreApps != null) && (NativeAPI.moreApps.apps.Count > 0))
		{
			mnuMoreApps.me.Open ();
		}
		else
		{
			NativeAPI.GotoMoreApps (me.name);
		}
	}

	/// <summary>
	/// With no feed data, only a debug line is written and nothing opens.
	/// </summary>
	public static void ShowFeed (string source)
	{
		if (NativeAPI.spaceFeed.feedData.Count > 0)
		{
			mnuFeed.me.Open ();
		}
		else
		{
			NativeAPI.LogDebug ("UIManager.ShowFeed: no feed data");
		}
	}

	/// <summary>
	/// Confirms the quit option with the user.
	/// </summary>
	/// <param name="source">Which menu the confirmQuit originated from.</param>
	public static void ConfirmQuit (string source)
	{
		// Reused as the dialog title, so the title and the first button read the same.
		string title	= Translate ("lblQuit");

    // The first button mutes sound, logs and quits. The second logs, opens the rating page and
    // then quits, so both choices end the app.
    mnuMsg.Confirm(Translate("lblConfirmQuit"), Translate("lblQuit"), () =>
    {
      SoundManager.SetVolume(0f);
      NativeAPI.LogClickQuit(source);
      Application.Quit();
    }, Translate("lblRate"), () =>
     {
       NativeAPI.LogDebug ("UIManager.ConfirmQuit: quitting");
       NativeAPI.LogClickQuit(source);
       NativeAPI.RateApp(me.name);
       Application.Quit();
     }, TextAlignment.Center, title, true );
  }

	public static bool IsDialogOpen ()
	{
		foreach (Window window in me.windows)
		{
			if (window.isDialog && window.gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shares the app (uses a text message to provide a link in the google play store).
	/// </summary>
	/// <param name="source">Source menu from where the app was shared.</param>
	/// <param name="confirm">If set to <c>true</c> confirms the share request with the user first. </param>
	public static void ShareApp (string source, bool confirm = false)
	{
		// lblShareMsg is a legacy message - kept for backwards compatibility if no network connection or no moreapps data
		string message		= Translate ("lblShareMsg");
		// Searches the more-apps list for this app's own bundle id in lower case. The result is
		// null when no list is loaded or the app is not in it.
		MoreApps_App app	= (NativeAPI.moreApps == null) ? null : NativeAPI.moreApps.FindById (BundleInfo.bundleIdentifier.ToLower ());
		
		// The description replaces lblShareMsg only when it has text for the current language,
		// looked up by the lower-cased language code.
		if ((app != null) && app.description.ContainsKey (Settings.language.ToLower ()))
		{
			NativeAPI.LogDebug ("ShareApp: Sharing moreapps description for " + BundleInfo.bundleIdentifier);
			message = app.description [Settings.language.ToLower ()];
		}
		// With confirm, the share waits for the user's choice, and the later button does nothing.
		if (confirm)
		{
			mnuMsg.Confirm
				(Translate ("lblShareRequest"), Language.Get ("lblShare"),
				() => { NativeAPI.ShareApp	("Share with your friends!", source, message, Settings.language); },
				Translate ("lblLater"), () => { }, TextAlignment.Center, string.Empty, false );
		}
		else
		{
			NativeAPI.ShareApp	("Share with your friends!", source, message, Settings.language);
		}
  }
  
  public static void GotoFAQ(string source)
  {
    NativeAPI.LogClick("FAQ", source);
    Application.OpenURL(me.urlFAQ);
  }

  public static void GotoFeedback(string source)
  {
    NativeAPI.LogClick("Feedback", source);
    Application.OpenURL(me.urlFeedback);
  }

  public static void GotoTwitter(string source)
  {
    NativeAPI.LogClick("Twitter", source);
    Application.OpenURL(NativeAPI.urlSpaceTwitter);
  }

  /// <summary>
  /// onClicked, if given, runs after either button, so a caller continues whether the user rated or
  /// not.
  /// </summary>
  public static void RateApp (string source, OnMsgButtonClicked onClicked = null)
	{
    mnuMsg.Confirm
      (Translate("lblRateRequest"), Translate("lblRate"),
      () => { NativeAPI.RateApp(source); if (onClicked != null) { onClicked(); } },
      Translate("lblLater"), () => { if (onClicked != null) { onClicked(); } }, TextAlignment.Center, string.Empty, false);
  }

	/// <summary>
	/// Does nothing when the request matches the current flag. Otherwise it records the request and
	/// lets UpdateFlightMode decide whether the controls are shown.
	/// </summary>
	public static void EnableFlightMode (bool enable)
	{
		if (enable == me.flightMode)
		{
			return;
		}
		if (enable)
		{
			me.flightMode	= true;
			UpdateFlightMode ();
		}
		else
		{
			me.flightMode	= false;
			UpdateFlightMode ();
		}
	}

	public static void UpdateFlightMode ()
	{
		bool flightModeControlsActive = false;
		// Every state except InSystem hides the home button and asks for hidden controls.
		switch (GalaxyManager.state)
		{
		case GalaxyState.Starfield:
		case GalaxyState.TravellingToSystem:
		case GalaxyState.ArrivingAtSystem:
		case GalaxyState.ArrivedAtSystem:
		case GalaxyState.EnteringSystem:
		case GalaxyState.LeavingSystem:
		case GalaxyState.DepartingSystem:
			mnuMain.me.btnHome.gameObject.SetActive (false);
			flightModeControlsActive = false;
			break;
		case GalaxyState.InSystem:
			// Home is shown only when GalaxyManager has no queued actions.
			mnuMain.me.btnHome.gameObject.SetActive (GalaxyManager.actions.Count == 0);
			flightModeControlsActive = me.flightMode;
			break;
		}
		// SetFlightMode runs only on a change, so repeated calls do not switch the menus again.
		if (flightModeControlsActive != me.flightModeControlsActive)
		{
			SetFlightMode (flightModeControlsActive);
		}
		if (flightModeControlsActive)
		{
			// The right stick is off while the info, filter or stats window is open; the left
			// stick is off only for filter or stats; the speed slider follows the right stick.
			// With only mnuInfo2 open, the left stick works but the right stick and slider are
			// off.
			me.rightStick.enabled = ! (mnuInfo2.me.gameObject.activeSelf || mnuFilter.me.gameObject.activeSelf || mnuStats.me.gameObject.activeSelf);
			me.leftStick.enabled = ! (mnuFilter.me.gameObject.activeSelf || mnuStats.me.gameObject.activeSelf);
			mnuFlightMode.me.sldSpeed.gameObject.SetActive (me.rightStick.enabled);
		}
	}

	/// <summary>
	/// Shows either the flight menu with its sticks or the main and tool-option menus, sets both
	/// flags to match, then passes the mode to Spaceship. It does not check GalaxyManager.state.
	/// </summary>
	public static void SetFlightMode (bool enable)
	{
		if (enable)
		{
			if (mnuMain.me != null)
			{
				mnuMain.me.gameObject.SetActive (false);
			}
			if (mnuMain.me != null)
			{
				mnuToolOptions.me.gameObject.SetActive (false);
			}
			mnuFlightMode.me.gameObject.SetActive (true);
			me.flightModeControlsActive			= true;
			me.rightStick.enabled				= ! (mnuInfo2.me.gameObject.activeSelf || mnuFilter.me.gameObject.activeSelf || mnuStats.me.gameObject.activeSelf);
			me.leftStick.enabled				= ! (mnuFilter.me.gameObject.activeSelf || mnuStats.me.gameObject.activeSelf);
			mnuFlightMode.me.sldSpeed.gameObject.SetActive (me.rightStick.enabled);
			me.flightMode						= true;
		}
		else
		{
			if (mnuMain.me != null)
			{
				mnuMain.me.gameObject.SetActive (true);
			}
			if (mnuMain.me != null)
			{
				mnuToolOptions.me.gameObject.SetActive (true);
			}
			mnuFlightMode.me.gameObject.SetActive (false);
			me.flightModeControlsActive		= false;
			me.leftStick.enabled			= false;
			me.rightStick.enabled			= false;
			me.flightMode					= false;
		}
		Spaceship.EnableFlightMode (enable);
	}

	/// <summary>
	/// isPlanetsUnlocked is raised here for the Full version and never cleared. The unlock button,
	/// stats buttons, import button and HD textures checkbox are then shown or hidden to match;
	/// import also needs a target other than Amazon.
	/// </summary>
	public static void UpdateUnlocks ()
	{
		if (NativeAPI.me.versionType == NativeAPIVersionType.Full)
		{
			isPlanetsUnlocked					= true;
		}
		NativeAPI.LogDebug ("UIManager.UpdateUnlocks: " + isPlanetsUnlocked);

		mnuToolOptions.me.btnUnlock.gameObject.SetActive	(isPlanetsUnlocked == false);
		mnuStats.me.btnStars.SetActive						(isPlanetsUnlocked);
		mnuStats.me.btnPlanets.SetActive					(isPlanetsUnlocked);
		isDropboxEnabled									= NativeAPI.me.target != NativeAPITarget.Amazon;
		mnuMain.me.btnImport.SetActive						(isPlanetsUnlocked && isDropboxEnabled);
		mnuSettings.me.chkHDTextures.gameObject.SetActive	(isPlanetsUnlocked);
	}

	/// <summary>
	/// Unlocks the paid planets. Inside the Unity editor the unlock is applied directly.
	/// </summary>
	public static void UnlockSpacecraft (System.Action onComplete)
	{
		// In the editor, the unlock is marked and applied at once through DoUnlock.
		if (Application.isEditor)
		{
			isUnlockedInEditor	= true;
			DoUnlock	(onComplete);
		}
	}
	/// <summary>
	/// Refreshes the unlock buttons, turns HD textures on and saves settings, then reimports the
	/// bundled default CSV through GalaxyManager.ImportData. When the import completes, it shows
	/// the unlocked message, runs onComplete if given, and navigates to the solar system.
	/// </summary>
	private static void DoUnlock (System.Action onComplete)
	{
		UpdateUnlocks	();
		Settings.me.hdTextures			= true;
		Settings.me.Apply (false);
		Settings.Save	();
		
		List<string[]> data				= CSVReader.Import (GalaxyManager.me.defaultData.text);
		
		GalaxyManager.ImportData (data,
			() =>
			{
				mnuMsg.Info (Translate ("lblUnlocked"), Translate ("lblOK"), null, TextAlignment.Center);
				// The delegate is read into a local before the null test, so the test and the call
				// see the same value.
				System.Action localCopy = onComplete;
				if (localCopy != null)
					localCopy.Invoke();
        
        GalaxyManager.NavigateTo		(GalaxyManager.solSystem);
      });
	}
}
