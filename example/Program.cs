// The start: does the host's part and no more. It switches on the scene, runs the player loop and
// delivers each line of standard input: a KeyCode name presses that key, "click NAME" presses and
// clicks the active GameObject of that name, "scroll N" turns the scroll wheel by N. Nothing is
// drawn: the open windows are printed instead.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scene.Build().SetActive(true);
		PlayerLoop.Run(6f);
		ShowWindows();
		string line;
		while (!PlayerLoop.hasQuit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			KeyCode key;
			float amount;
			if (line.StartsWith("click "))
			{
				if (!PlayerLoop.Click(line.Substring(6).Trim()))
				{
					Console.WriteLine("No active object named " + line.Substring(6).Trim());
				}
			}
			else if (line.StartsWith("scroll ") && float.TryParse(line.Substring(7), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out amount))
			{
				PlayerLoop.Scroll(amount);
			}
			else if (Enum.TryParse(line, out key))
			{
				PlayerLoop.PressKey(key);
			}
			else if (line.Length > 0)
			{
				Console.WriteLine("Unknown input: " + line);
			}
			PlayerLoop.Run(3f);
			ShowWindows();
		}
		if (!PlayerLoop.hasQuit)
		{
			PlayerLoop.Run(3f);
			PlayerLoop.Quit();
		}
		return 0;
	}

	static string shown = string.Empty;

	// What the player would see: the open windows, bottom to top, printed when they change.
	static void ShowWindows()
	{
		List<string> names = new List<string>();
		foreach (UIPanel panel in UIManager.me.activePanels)
		{
			names.Add(panel.name);
		}
		string open = names.Count > 0 ? string.Join(", ", names) : "none";
		if (open != shown)
		{
			Console.WriteLine("Windows open: " + open);
		}
		shown = open;
	}
}
