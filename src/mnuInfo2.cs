/*
 * Fills three labels from GalaxyManager.currentSystem: the system's name, its star names and its
 * planet names, one per line. Reload is static and works through me, so it needs Awake to have
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Side panel describing the current system: its name, its stars and its planets.
/// </summary>
public class mnuInfo2 : Window
{
	public UILabel txtSystem;
	public UILabel txtStars;
	public UILabel txtPlanets;
	public InfoPage page = InfoPage.System;

	public static bool isReady = false;
	public static mnuInfo2 me;

	void Awake ()
	{
		me = this;
		isReady = true;
	}

	public static void Reload ()
	{
		// Reloads with the page last used.
		Reload (me.page);
	}

	public static void Reload (InfoPage page)
	{
		me.page = page;
		SystemData system = GalaxyManager.currentSystem;
		// Without a current system all three labels are emptied.
		if (system == null)
		{
			me.txtSystem.text = string.Empty;
			me.txtStars.text = string.Empty;
			me.txtPlanets.text = string.Empty;
			return;
		}
		List<string> names = new List<string> ();
		foreach (StarData star in system.stars)
		{
			names.Add (star.name);
		}
		me.txtSystem.text = system.name;
		me.txtStars.text = string.Join ("\n", names.ToArray ());
		// The list is reused for the planets after the star text is joined.
		names.Clear ();
		foreach (PlanetData planet in system.planets)
		{
			names.Add (planet.name);
		}
		me.txtPlanets.text = string.Join ("\n", names.ToArray ());
	}

	public override void OnTranslate (bool isLanguageChanged)
	{
		txtSystem.bitmapFont = UIManager.selectedFont;
		txtStars.bitmapFont = UIManager.selectedFont;
		txtPlanets.bitmapFont = UIManager.selectedFont;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		Close ();
	}
}
