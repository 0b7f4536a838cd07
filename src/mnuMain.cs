using UnityEngine;

/// <summary>
/// Main toolbar: home, import, the info, stats and filter windows, flight mode and quit.
/// </summary>
public class mnuMain : MonoBehaviour
{
	public GameObject btnHome;
	public GameObject btnImport;

	public static mnuMain me;

	void Awake ()
	{
		me = this;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		switch (button.name)
		{
		case "btnHome":
			GalaxyManager.NavigateOut ();
			break;
		case "btnInfo":
			if (mnuInfo2.me.gameObject.activeSelf)
			{
				mnuInfo2.me.Close ();
			}
			else
			{
				mnuInfo2.me.Open ();
			}
			break;
		case "btnStats":
			mnuStats.me.Open ();
			break;
		case "btnFilter":
			mnuFilter.me.Open ();
			break;
		case "btnFlight":
			// Flight mode replaces the orbit camera, which must finish any flight between systems.
			if (GalaxyManager.state == GalaxyState.InSystem)
			{
				UIManager.EnableFlightMode (true);
			}
			break;
		case "btnQuit":
			UIManager.ConfirmQuit (name);
			break;
		}
	}
}
