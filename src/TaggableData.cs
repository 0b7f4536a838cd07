using System.Collections.Generic;

/// <summary>
/// What TagManager can tag: a star, a planet or a system. names holds the aliases after the first
/// name, notes the remarks that the import adds.
/// </summary>
public class TaggableData
{
	public string name = string.Empty;
	public List<string> names = new List<string>();
	public List<string> notes = new List<string>();
}
