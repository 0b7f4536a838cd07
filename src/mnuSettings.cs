using UnityEngine;

/// <summary>
/// Settings window: the checks for HD textures and the habitable zone, the language, and the FAQ,
/// feedback and Twitter pages.
/// </summary>
public class mnuSettings : Window
{
	public CheckItem chkHDTextures;
	public CheckItem chkHabZone;

	public static mnuSettings me;

	void Awake ()
	{
		me = this;
	}

	public override void OnOpen ()
	{
		chkHDTextures.SetSelected (Settings.me.hdTextures);
		chkHabZone.SetSelected (Settings.me.showHabZone);
	}

	void OnCheckChange (CheckItem item)
	{
		if (item == chkHDTextures)
		{
			Settings.me.hdTextures = item.isChecked;
		}
		else if (item == chkHabZone)
		{
			Settings.me.showHabZone = item.isChecked;
		}
		Settings.me.Apply (false);
		Settings.Save ();
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		switch (button.name)
		{
		case "btnLanguage":
			mnuLanguage.me.Open ();
			break;
		case "btnFAQ":
			UIManager.GotoFAQ (name);
			break;
		case "btnFeedback":
			UIManager.GotoFeedback (name);
			break;
		case "btnTwitter":
			UIManager.GotoTwitter (name);
			break;
		case "btnCloseSettings":
			Close ();
			break;
		}
	}
}
