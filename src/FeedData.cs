/// <summary>
/// One item of the news feed.
/// </summary>
public class FeedData {
	public string title;
	public string description;
	public string link;
}
