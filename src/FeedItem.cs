/*
 * Fills one news row from a FeedData item and shows it; a click opens the stored link and logs the
 * heading as the click target.
 */
using UnityEngine;

public class FeedItem : MonoBehaviour {
	
	public UILabel lblRead;
	public UILabel txtBody;
	public UILabel txtHeading;
	public UISprite imgIcon;
	
	public string link;
	
	public void Set(FeedData data)
	{
		this.gameObject.SetActive(true);
		txtBody.text = data.description;
		txtHeading.text = data.title;
		link = data.link;
		Translate();
	}
	public void OnButtonClick(GameObject button)
	{
		Application.OpenURL(link);
		NativeAPI.LogClick("FeedItem",txtHeading.text);
	}
	
	public void Translate()
	{
		UIManager.Translate(lblRead);
	}
}
