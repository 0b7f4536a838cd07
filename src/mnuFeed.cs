using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// News feed: one FeedItem for each entry of the space feed, cloned from an inactive template row.
/// </summary>
public class mnuFeed : Window
{
	public FeedItem template;
	public GameObject grid;

	private List<FeedItem> items = new List<FeedItem> ();

	public static mnuFeed me;

	void Awake ()
	{
		me = this;
	}

	/// <summary>
	/// The rows are made again on each opening. Each row's button is named "btnRead" and its index,
	/// so that every row can be told apart by name.
	/// </summary>
	public override void OnOpen ()
	{
		foreach (FeedItem item in items)
		{
			Destroy (item.gameObject);
		}
		items.Clear ();
		List<FeedData> feedData = NativeAPI.spaceFeed.feedData;
		UIWrapContent wrap = grid.GetComponent<UIWrapContent> ();
		wrap.minIndex = 1 - feedData.Count;
		for (int i = 0; i < feedData.Count; i++)
		{
			GameObject row = (GameObject)Instantiate (template.gameObject);
			row.name = "FeedItem" + i;
			row.transform.parent = grid.transform;
			row.transform.localPosition = new Vector3 (0f, -i * wrap.itemSize, 0f);
			FeedItem item = row.GetComponent<FeedItem> ();
			item.Set (feedData [i]);
			row.GetComponentInChildren<UIButtonMessage> ().gameObject.name = "btnRead" + i;
			items.Add (item);
		}
	}

	public override void OnTranslate (bool isLanguageChanged)
	{
		foreach (FeedItem item in items)
		{
			item.Translate ();
		}
	}

	void OnButtonClick (GameObject button)
	{
		UIManager.PlayButtonClick ();
		Close ();
	}
}
