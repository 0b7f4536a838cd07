using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Window represents a window within the user interface
/// There are many windows, used for menus and dialogs in varying layouts.
/// </summary>
public class Window : MonoBehaviour
{
  public bool showInterstitialOnClose = true;
	public List<UIPanel> panels = new List<UIPanel> ();
	public List<UILabel> labels = new List<UILabel> ();
	public bool isDialog = true;
	public bool canCancel = true;

	/// <summary>
	/// Open this instance. Calls OnOpen when the window is opened.
	/// </summary>
	public virtual void Open (bool fade = true)
	{
		// An already active window is not stacked again. This also applies while its close fade is
		// still running, because the object is still active.
		if (gameObject.activeSelf)
		{
			return;
		}

		// panels must not be empty, and panels[0] is the root panel tracked in activePanels.
		UIPanel rootPanel = panels [0];

		if (UIManager.isPlanetsUnlocked)
		{
			if (transform.localPosition.y == -42f)
			{
				transform.localPosition = Vector3.zero;
			}
		}

		// fail-safe: ensure that root panel is hidden before assigning depths
		rootPanel.alpha = 0f;

		// fail-safe: ensure that no tween is fading the window away
		TweenAlpha.Begin (gameObject, 0.2f, 1f).onFinished.Clear();
		gameObject.SetActive (true);
		if (!UIManager.me.activePanels.Contains (rootPanel))
		{
			// Each open window gets a band of 10 depths, with the touch blocker directly below it.
			// With two windows open, the new root gets depth 22, the blocker 21 and the panels 22,
			// 23 and so on. More than nine panels would reach the next window's blocker.
			int depth = UIManager.me.activePanels.Count * 10 + 2;
			if (isDialog)
			{
				UIManager.me.touchBlocker.gameObject.SetActive (true);
				UIManager.me.touchBlocker.depth = depth - 1;
				if (fade)
				{
					// Alpha 180 dims the background. Alpha 1 is nearly invisible but still catches
					// touches.
					UIManager.me.touchBlocker.GetComponentInChildren<UISprite>().color = new Color32(0, 0, 0, 180);
				}
				else
				{
					UIManager.me.touchBlocker.GetComponentInChildren<UISprite>().color = new Color32(0, 0, 0, 1);
				}
			}
			UIManager.me.activePanels.Add (rootPanel);
			rootPanel.depth = depth;
			foreach (UIPanel panel in panels)
			{
				panel.depth = depth++;
			}
			// OnOpen runs only when the root panel is newly added.
			OnOpen ();

		}
	}

	/// <summary>
	/// Close this window.
	/// Calls OnClose when the window is closed (after the closing animation completes)
	/// </summary>
	public void Close ()
	{
		UIPanel rootPanel = panels [0];
		if (UIManager.me.activePanels.Contains (rootPanel))
		{
			// The window leaves the stack immediately, while deactivation and OnClose wait for the
			// 0.2 s fade. Calling Close again is a no-op.
			UIManager.me.activePanels.Remove (rootPanel);
			rootPanel.alpha = 1f;

			TweenAlpha.Begin (gameObject, 0.2f, 0f).SetOnFinished (()
				=>
			{
				gameObject.SetActive (false);
				OnClose ();
			});
			// The touch blocker follows the new top window: it is shown just below a dialog, and
			// hidden otherwise or when the stack is empty.
			if (UIManager.me.activePanels.Count > 0)
			{
				rootPanel = UIManager.me.activePanels [UIManager.me.activePanels.Count - 1];
				if (! rootPanel.GetComponent<Window>().isDialog)
				{
					UIManager.me.touchBlocker.gameObject.SetActive (false);
				}
				else
				{
					UIManager.me.touchBlocker.gameObject.SetActive (true);
					UIManager.me.touchBlocker.depth = UIManager.me.activePanels [UIManager.me.activePanels.Count - 1].depth - 1;
				}
			}
			else
			{
				UIManager.me.touchBlocker.gameObject.SetActive (false);
			}
		}
	}

	public virtual void OnOpen ()
	{

	}

	public virtual void OnClose ()
	{

	}

	void OnEnable ()
	{
		Translate (false);
	}
	
	public virtual void Translate (bool isLanguageChanged)
	{
		UIManager.Translate (labels);
		
		OnTranslate (isLanguageChanged);
	}
	
	public virtual void OnTranslate (bool isLanguageChanged)
	{
	}

	void Update ()
	{
		// Escape closes only the topmost cancellable dialog, so one key press closes one dialog.
		if (isDialog && Input.GetKeyUp (KeyCode.Escape) && canCancel && UIManager.IsTopmostWindow (this))
			Close ();
	}
}
