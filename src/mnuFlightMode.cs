using UnityEngine;

/// <summary>
/// Flight mode toolbar, shown instead of the main toolbars while flying: the speed slider and the
/// way back to the orbit camera.
/// </summary>
public class mnuFlightMode : MonoBehaviour
{
	public GameObject sldSpeed;

	public static mnuFlightMode me;

	void Awake ()
	{
		me = this;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		UIManager.EnableFlightMode (false);
	}
}
