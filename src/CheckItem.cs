/*
 * Checkbox: a press flips the state and fades the check sprite, and the release sends
 * OnCheckChange upward when the popup toggles or is inactive.
 */
using UnityEngine;

public class CheckItem : MonoBehaviour
{
	public UISprite sprCheck;
	bool _isChecked = false;
	public bool isChecked
	{
		get
		{
			return _isChecked;
		}
		set 
		{
			SetSelected(value);
		}
	}
	void OnPress (bool isDown) 
	{
		if(isDown)
		{
			UIManager.PlayButtonClick();
			SetSelected(!isChecked);
		}
		else if(mnuPopupSelect.me.isToggle || !mnuPopupSelect.me.gameObject.activeSelf)SendMessageUpwards("OnCheckChange",this);
	}
	
	public void SetSelected(bool value)
	{
		// Unchecked fades to 0.1 alpha rather than zero, leaving a faint mark.
		if(value)TweenAlpha.Begin(sprCheck.gameObject, 0.2f, 1f);
		else 	 TweenAlpha.Begin(sprCheck.gameObject, 0.2f, 0.1f);
		_isChecked = value;
	}
}
