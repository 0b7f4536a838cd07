/*
 * Lists the names of NativeAPI.moreApps.apps one per line, rebuilt each time the window opens so
 * later changes to the list show; any button closes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The maker's other apps, listed by name.
/// </summary>
public class mnuMoreApps : Window
{
	public UILabel txtApps;

	public static mnuMoreApps me;

	void Awake ()
	{
		me = this;
	}

	public override void OnOpen ()
	{
		List<string> names = new List<string> ();
		foreach (MoreApps_App app in NativeAPI.moreApps.apps)
		{
			names.Add (app.name);
		}
		txtApps.text = string.Join ("\n", names.ToArray ());
	}

	public override void OnTranslate (bool isLanguageChanged)
	{
		txtApps.bitmapFont = UIManager.selectedFont;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		Close ();
	}
}
