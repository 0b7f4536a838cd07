using UnityEngine;

/// <summary>
/// Language choice: one button for each language, named "btn" and the language's code.
/// </summary>
public class mnuLanguage : Window
{
	public static mnuLanguage me;

	void Awake ()
	{
		me = this;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		Settings.language = button.name.Substring (3);
		Settings.me.isLanguageSet = true;
		Settings.Save ();
		UIManager.SetLanguage ();
		Close ();
	}
}
