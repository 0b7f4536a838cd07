// Stand-in for the NGUI user-interface plug-in: the widgets hold their values and draw nothing; the
// alpha tween runs on the engine's simulated clock and button messages reach their target.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
	public int depth;
}

public class UILabel : MonoBehaviour {
	public string text = "";
	public UIFont bitmapFont;
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
}

public class UIFont : MonoBehaviour {
}

public class UIRoot : MonoBehaviour {
	public int activeHeight;
}

public class UIScrollBar : MonoBehaviour {
	public float value;
}

public class UIDragScrollView : MonoBehaviour {
}

/// <summary>Reports each move of the panel above it (a drag scrolls it) to OnMove, as NGUI's clip move does.</summary>
public class UIWrapContent : MonoBehaviour {
	public int itemSize;
	public int minIndex;
	UIPanel mPanel;
	Vector3 mLast;

	void Start () {
		for (Transform t = transform; mPanel == null; t = t.parent) mPanel = t.GetComponent<UIPanel>();
		mLast = mPanel.transform.localPosition;
	}

	void Update () {
		if (mPanel.transform.localPosition == mLast) return;
		mLast = mPanel.transform.localPosition;
		OnMove(mPanel);
	}

	protected virtual void OnMove (UIPanel panel) {
	}
}

/// <summary>Sends functionName to target with the clicked object, as the scene's buttons do.</summary>
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		target.SendMessage(functionName, gameObject);
	}
}

/// <summary>
/// Fades the alpha of its object's UIPanel (or, without one, of its UISprite's colour) while the object
/// is active, then disables itself and calls onFinished. Begin keeps onFinished, as NGUI does.
/// </summary>
public class TweenAlpha : MonoBehaviour {
	public List<Action> onFinished = new List<Action>();
	float from, to, duration, elapsed;

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		tween.from = tween.value;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	public void SetOnFinished (Action callback) {
		onFinished.Clear();
		onFinished.Add(callback);
	}

	float value {
		get {
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null) return panel.alpha;
			UISprite sprite = GetComponent<UISprite>();
			return sprite != null ? sprite.color.a : 1f;
		}
		set {
			UIPanel panel = GetComponent<UIPanel>();
			UISprite sprite = GetComponent<UISprite>();
			if (panel != null) panel.alpha = value;
			else if (sprite != null) sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, value);
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		// A small tolerance so that a whole number of frames ends the fade on time despite rounding.
		bool done = elapsed >= duration - 0.0001f;
		value = done ? to : Mathf.Lerp(from, to, elapsed / duration);
		if (!done) return;
		enabled = false;
		foreach (Action callback in onFinished.ToArray()) callback();
	}
}
