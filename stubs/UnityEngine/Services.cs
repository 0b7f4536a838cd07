// Stand-in for the Unity engine (a host, not rebuilt here): the clock, the console log, the
// application, the saved preferences, the screen and the keyboard. The host is the player loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.Out.WriteLine("Error: " + message);
		}
	}

	public static class Application {
		public static bool isEditor {
			get { return false; }
		}

		public static string loadedLevelName {
			get { return "Main"; }
		}

		// No browser here: the address is printed.
		public static void OpenURL(string url) {
			Console.Out.WriteLine("OpenURL: " + url);
		}

		public static void Quit() {
			PlayerLoop.Quit();
		}
	}

	// Kept in a text file, one "type<TAB>key<TAB>value" line per key.
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static string loadedPath;
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs() {
			if (prefs != null && loadedPath == path) return prefs;
			prefs = new Dictionary<string, object>();
			loadedPath = path;
			if (!File.Exists(path)) return prefs;
			foreach (string line in File.ReadAllLines(path)) {
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), value = Unescape(f[2]);
				if (f[0] == "i") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else prefs[key] = value;
			}
			return prefs;
		}

		static T Get<T>(string key, T defaultValue) {
			object value;
			return Prefs().TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Prefs()[key] = value; }
		public static void SetString(string key, string value) { Prefs()[key] = value; }

		public static void Save() {
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Prefs()) {
				string type = pair.Value is int ? "i" : "s";
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s) {
			StringBuilder r = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				r.Append(c);
			}
			return r.ToString();
		}
	}

	public static class Screen {
		public static int width {
			get { return 1280; }
		}

		public static int height {
			get { return 720; }
		}
	}

	public static class Input {
		// True in the frame after the host delivered the key.
		public static bool GetKeyUp(KeyCode key) {
			return PlayerLoop.keysUp.Contains(key);
		}

		// The scroll wheel's move that the host delivered for this frame; no other axis is read.
		public static float GetAxis(string axisName) {
			return axisName == "Mouse ScrollWheel" ? PlayerLoop.scroll : 0f;
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public enum TextAlignment {
		Center
	}
}
