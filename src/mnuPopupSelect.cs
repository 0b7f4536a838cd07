using UnityEngine;

/// <summary>
/// Popup list of options. While it is shown as a single choice (isToggle false), a CheckItem in it
/// reports no change on release.
/// </summary>
public class mnuPopupSelect : Window
{
	public bool isToggle = false;

	public static mnuPopupSelect me;

	void Awake ()
	{
		me = this;
	}
}
