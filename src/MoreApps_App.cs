using System.Collections.Generic;

/// <summary>
/// One of the maker's apps; its description is keyed by lower-case language code.
/// </summary>
public class MoreApps_App {
	public string id;
	public string name;
	public Dictionary<string, string> description = new Dictionary<string, string>();
}
