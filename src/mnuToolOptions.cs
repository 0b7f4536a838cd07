/*
 * Routes each press of the options toolbar by the pressed button's name; a name without a case
 * only plays the click.
 */
using UnityEngine;

/// <summary>
/// Options toolbar: unlock, settings, news feed, more apps, share and rate.
/// </summary>
public class mnuToolOptions : MonoBehaviour
{
	public GameObject btnUnlock;

	public static mnuToolOptions me;

	void Awake ()
	{
		me = this;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		switch (button.name)
		{
		case "btnUnlock":
			UIManager.UnlockSpacecraft (null);
			break;
		case "btnSettings":
			mnuSettings.me.Open ();
			break;
		case "btnNews":
			// name here is the toolbar's own object name, not the button's, as in the three calls
			// below.
			UIManager.ShowFeed (name);
			break;
		case "btnMoreApps":
			UIManager.ShowMoreApps (name);
			break;
		case "btnShare":
			UIManager.ShareApp (name, true);
			break;
		case "btnRate":
			UIManager.RateApp (name);
			break;
		}
	}
}
