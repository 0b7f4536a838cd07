/*
 * Wrap content that also tracks the top visible row and moves an optional scroll bar to match.
 */
using UnityEngine;

public class CustomUIWrapContent : UIWrapContent
{
	public int topIndex;
	public UIScrollBar mScrollBar;

	protected override void OnMove (UIPanel panel) {

		base.OnMove(panel);

		UpdateScrollbar(panel);
	}

	public void UpdateScrollbar(UIPanel panel)
	{
		// Example: with y = 275 and itemSize = 50, topIndex is 5, and with minIndex = -20 the bar
		// value is 0.25.
		topIndex = Mathf.FloorToInt(Mathf.Max(0, panel.transform.localPosition.y) / itemSize);
		if (mScrollBar != null) {
			mScrollBar.value = (float)topIndex / -minIndex;
		}
	}

	public void SetPosition(int index)
	{
	}
}
