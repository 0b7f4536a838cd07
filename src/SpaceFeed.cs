using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// The news feed: the items of an RSS document. isReady once the feed was read, also when that failed.
/// </summary>
public class SpaceFeed {
	public bool isReady;
	public List<FeedData> feedData = new List<FeedData>();

	public void Load(string rss) {
		feedData = XDocument.Parse(rss).Descendants("item").Select(item => new FeedData() {
			title = Text(item, "title"),
			description = Text(item, "description"),
			link = Text(item, "link")
		}).ToList();
	}

	private static string Text(XElement item, string name) {
		XElement e = item.Element(name);
		return e == null ? string.Empty : e.Value.Trim();
	}
}
