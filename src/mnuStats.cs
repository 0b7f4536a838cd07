using UnityEngine;

/// <summary>
/// Counts of the loaded catalogue. The star and planet list buttons show only once unlocked.
/// </summary>
public class mnuStats : Window
{
	public GameObject btnStars;
	public GameObject btnPlanets;
	public UILabel txtStats;

	public static mnuStats me;

	void Awake ()
	{
		me = this;
	}

	public override void OnOpen ()
	{
		OnTranslate (false);
	}

	public override void OnTranslate (bool isLanguageChanged)
	{
		txtStats.bitmapFont = UIManager.selectedFont;
		txtStats.text = UIManager.Translate ("lblSystems") + ": " + GalaxyManager.systems.Count
			+ "\n" + UIManager.Translate ("lblStars") + ": " + GalaxyManager.stars.Count
			+ "\n" + UIManager.Translate ("lblPlanets") + ": " + GalaxyManager.planets.Count;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		if (button.name == "btnCloseStats")
		{
			Close ();
		}
	}
}
