// Stands in for the localisation library: the project's language files, read as "key=value" lines.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translations of the current language, read through Resources.Load("Languages/" + code). Lines
/// are "key=value"; blank lines and lines starting with '#' are skipped; "\n" in a value is a line
/// break. English is loaded on first use; an unknown code keeps the current language.
/// </summary>
public static class Language
{
	private static Dictionary<string, string> strings;

	public static string Get (string key)
	{
		Load ();
		string value;
		return strings.TryGetValue (key, out value) ? value : key;
	}

	public static bool Has (string key)
	{
		Load ();
		return strings.ContainsKey (key);
	}

	public static void SwitchLanguage (string code)
	{
		TextAsset file = Resources.Load ("Languages/" + code) as TextAsset;
		if (file == null)
		{
			Debug.LogError ("Language.SwitchLanguage: no language file for " + code);
			if (strings == null)
			{
				strings = new Dictionary<string, string> ();
			}
			return;
		}
		strings = new Dictionary<string, string> ();
		foreach (string rawLine in file.text.Split ('\n'))
		{
			string line = rawLine.TrimEnd ('\r');
			int equals = line.IndexOf ('=');
			if (line.StartsWith ("#") || equals < 0)
			{
				continue;
			}
			strings [line.Substring (0, equals).Trim ()] = line.Substring (equals + 1).Replace ("\\n", "\n");
		}
	}

	private static void Load ()
	{
		if (strings == null)
		{
			SwitchLanguage ("EN");
		}
	}
}
