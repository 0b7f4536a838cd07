// The start: does the host's part and no more. It switches on the scene, runs the player loop and
// delivers each line of standard input: a KeyCode name presses that key, "click NAME" presses and
// clicks the active GameObject of that name.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scene.Build().SetActive(true);
		PlayerLoop.Run(6f);
		string line;
		while (!PlayerLoop.hasQuit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			KeyCode key;
			if (line.StartsWith("click "))
			{
				if (!PlayerLoop.Click(line.Substring(6).Trim()))
				{
					Console.WriteLine("No active object named " + line.Substring(6).Trim());
				}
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
		}
		if (!PlayerLoop.hasQuit)
		{
			PlayerLoop.Run(3f);
			PlayerLoop.Quit();
		}
		return 0;
	}
}
