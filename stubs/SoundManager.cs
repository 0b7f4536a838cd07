// Stand-in for the Sound Manager audio plug-in: there is no audio device here, so each call prints
// what it would play or set.
using UnityEngine;

public static class SoundManager {
	public static void PlaySFX (string clip, bool loop) {
		Debug.Log("SoundManager: play " + clip);
	}

	public static void PlayConnection (string levelName) {
		Debug.Log("SoundManager: play the music of level " + levelName);
	}

	public static void SetVolume (float volume) {
		Debug.Log("SoundManager: volume " + volume);
	}
}
