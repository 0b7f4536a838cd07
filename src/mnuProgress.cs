using UnityEngine;

/// <summary>
/// Progress dialog for an import: a bar, a caption and the messages reported so far.
/// </summary>
public class mnuProgress : Window
{
	public UIScrollBar barProgress;
	public UILabel txtCaption;
	public UILabel txtMessages;

	public static mnuProgress me;

	void Awake ()
	{
		me = this;
	}

	/// <summary>
	/// Opening the dialog empties the bar, the caption and the messages of the previous import.
	/// </summary>
	public static void Show ()
	{
		if (me.gameObject.activeSelf && !UIManager.me.activePanels.Contains (me.panels [0]))
		{
			// Still fading out after the previous import: Open would skip a window that is still
			// active.
			me.gameObject.SetActive (false);
		}
		if (!me.gameObject.activeSelf)
		{
			me.barProgress.value = 0f;
			me.txtCaption.text = string.Empty;
			me.txtMessages.text = string.Empty;
		}
		me.Open ();
	}

	public static void SetProgress (float value, string caption)
	{
		me.barProgress.value = value;
		me.txtCaption.text = caption;
	}

	public static void AddMessage (string text)
	{
		if (me.txtMessages.text.Length > 0)
		{
			me.txtMessages.text += "\n";
		}
		me.txtMessages.text += text;
	}

	public override void OnTranslate (bool isLanguageChanged)
	{
		txtCaption.bitmapFont = UIManager.selectedFont;
		txtMessages.bitmapFont = UIManager.selectedFont;
	}
}
