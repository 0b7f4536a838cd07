using UnityEngine;

public delegate void OnMsgButtonClicked ();

/// <summary>
/// Message dialog with a title, a text and one or two buttons. Pressing a button closes the dialog
/// and then runs that button's callback.
/// </summary>
public class mnuMsg : Window
{
	public UILabel txtTitle;
	public UILabel txtText;
	public GameObject btnMsg1;
	public GameObject btnMsg2;
	public UILabel txtMsg1;
	public UILabel txtMsg2;

	private OnMsgButtonClicked onButton1;
	private OnMsgButtonClicked onButton2;

	public static mnuMsg me;

	void Awake ()
	{
		me = this;
	}

	/// <summary>
	/// The alignment is not applied: the labels keep the alignment the scene gives them.
	/// </summary>
	public static void Confirm (string text, string button1, OnMsgButtonClicked onButton1, string button2, OnMsgButtonClicked onButton2, TextAlignment alignment, string title, bool canCancel)
	{
		me.txtTitle.text = title;
		me.txtText.text = text;
		me.txtMsg1.text = button1;
		me.txtMsg2.text = button2;
		me.onButton1 = onButton1;
		me.onButton2 = onButton2;
		me.btnMsg2.SetActive (true);
		me.canCancel = canCancel;
		if (me.gameObject.activeSelf && !UIManager.me.activePanels.Contains (me.panels [0]))
		{
			// Still fading out after a button press, for example when a callback asks again:
			// Open would skip a window that is still active.
			me.gameObject.SetActive (false);
		}
		me.Open ();
	}

	public static void Info (string text, string button, OnMsgButtonClicked onButton, TextAlignment alignment)
	{
		Confirm (text, button, onButton, string.Empty, null, alignment, string.Empty, true);
		me.btnMsg2.SetActive (false);
	}

	public override void OnTranslate (bool isLanguageChanged)
	{
		txtTitle.bitmapFont = UIManager.selectedFont;
		txtText.bitmapFont = UIManager.selectedFont;
		txtMsg1.bitmapFont = UIManager.selectedFont;
		txtMsg2.bitmapFont = UIManager.selectedFont;
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		OnMsgButtonClicked onClicked = (button == btnMsg1) ? onButton1 : onButton2;
		onButton1 = null;
		onButton2 = null;
		Close ();
		if (onClicked != null)
		{
			onClicked ();
		}
	}
}
