/*
 * Shows the current FilterDef, one line per part from filterForText to discMethodsText, in the
 * selected font; the text is rebuilt on open and on language change, a default FilterDef is made
 * when none is set, and any button closes the window.
 */
using UnityEngine;

/// <summary>
/// Filter window: describes the current filter in words.
/// </summary>
public class mnuFilter : Window
{
	public UILabel txtFilter;
	public FilterDef filter;

	public static mnuFilter me;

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
		if (filter == null)
		{
			filter = new FilterDef ();
		}
		txtFilter.bitmapFont = UIManager.selectedFont;
		txtFilter.text = string.Join ("\n", new string[] {
			filter.filterForText, filter.starClassesText, filter.planetClassesText, filter.tempClassesText,
			filter.atmosClassesText, filter.compClassesText, filter.habClassesText, filter.discMethodsText
		});
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		Close ();
	}
}
