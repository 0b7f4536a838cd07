using System.Collections.Generic;

/// <summary>
/// The simulation speed: simulated seconds per real second, which SystemManager steps the orbits
/// by.
/// </summary>
public static class mnuSpeed {
	private static readonly Dictionary<SimSpeed, double> secsPerSecOf = new Dictionary<SimSpeed, double> {
		{ SimSpeed.Realtime, 1 },
	};

	public static double secsPerSec = 1;

	public static void SetSpeed(SimSpeed speed) {
		secsPerSec = secsPerSecOf[speed];
	}
}
