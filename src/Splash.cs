using UnityEngine;

/// <summary>
/// Splash screen shown while the app starts. Hide fades it out and then turns it off.
/// </summary>
public class Splash : MonoBehaviour
{
	public static Splash me;

	void Awake ()
	{
		me = this;
	}

	public static void Hide ()
	{
		if (me == null || !me.gameObject.activeSelf)
		{
			return;
		}
		GameObject go = me.gameObject;
		TweenAlpha.Begin (go, 0.5f, 0f).SetOnFinished (() => go.SetActive (false));
	}
}
