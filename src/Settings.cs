using UnityEngine;

/// <summary>
/// The user's settings, kept in PlayerPrefs. They are loaded when the component wakes and put in
/// force once every object is awake.
/// </summary>
public class Settings : MonoBehaviour
{
	public bool showHabZone = true;
	public bool hdTextures = false;
	public bool isLanguageSet = false;
	public static string language = "EN";

	public static Settings me;

	void Awake ()
	{
		me = this;
		showHabZone = PlayerPrefs.GetInt ("showHabZone", showHabZone ? 1 : 0) == 1;
		hdTextures = PlayerPrefs.GetInt ("hdTextures", hdTextures ? 1 : 0) == 1;
		isLanguageSet = PlayerPrefs.GetInt ("isLanguageSet", 0) == 1;
		language = PlayerPrefs.GetString ("language", "EN");
	}

	void Start ()
	{
		Apply (true);
	}

	/// <summary>
	/// Puts the settings in force on every body built so far. The language, its font and every
	/// open window's labels are switched only when setLanguage is true.
	/// </summary>
	public void Apply (bool setLanguage)
	{
		if (setLanguage)
		{
			UIManager.SetLanguage ();
		}
		foreach (Body body in SystemManager.bodies)
		{
			body.UpdateSettings ();
		}
	}

	public static void Save ()
	{
		PlayerPrefs.SetInt ("showHabZone", me.showHabZone ? 1 : 0);
		PlayerPrefs.SetInt ("hdTextures", me.hdTextures ? 1 : 0);
		PlayerPrefs.SetInt ("isLanguageSet", me.isLanguageSet ? 1 : 0);
		PlayerPrefs.SetString ("language", language);
		PlayerPrefs.Save ();
	}
}
