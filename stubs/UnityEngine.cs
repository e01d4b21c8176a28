// Stand-in for Unity's engine (UnityEngine and UnityEngine.UI), which no registry serves: only the members
// that the menu scripts call, doing their work plainly so that the scripts run without Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Behaviour {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Calls the script's method of that name, private ones too, as Unity does for Start, Update and a scene's buttons.
		public void SendMessage (string methodName) {
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	// The scene's music source: it plays from the start, as on awake.
	public class AudioSource : Behaviour {
		public bool isPlaying = true;

		public void Play () {
			isPlaying = true;
		}

		public void Pause () {
			isPlaying = false;
		}
	}

	public enum RuntimePlatform { WP8Player }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WP8Player;
		public static string loadedLevelName = string.Empty;
		public static bool quitRequested;

		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Console.WriteLine ("level loaded: " + name);
		}

		public static void Quit () {
			quitRequested = true;
		}
	}

	public static class Input {
		// The button that the host pressed in this frame.
		public static string buttonDown;

		public static bool GetButtonDown (string buttonName) {
			return buttonName == buttonDown;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// The phone's saved data: PlayerPrefs.txt in the working directory, one key=value a line, read at first use.
	public static class PlayerPrefs {
		private const string path = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values () {
			if (values == null) {
				values = new Dictionary<string, string> ();
				if (File.Exists (path)) {
					foreach (var line in File.ReadAllLines (path)) {
						var at = line.IndexOf ('=');
						if (at > 0) {
							values[line.Substring (0, at)] = line.Substring (at + 1);
						}
					}
				}
			}
			return values;
		}

		public static string GetString (string key) {
			return Values ().TryGetValue (key, out var value) ? value : string.Empty;
		}

		public static int GetInt (string key) {
			// Parses whatever SetString stored, so a number saved as text reads back as an int.
			// Unity keeps the two types apart, and there GetInt of a string key gives 0.
			int.TryParse (GetString (key), out var value);
			return value;
		}

		public static void SetString (string key, string value) {
			Values ()[key] = value;
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static void Save () {
			File.WriteAllLines (path, Values ().Select (pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll () {
			values = new Dictionary<string, string> ();
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
	}

	public class Text : Behaviour {
		public string text = string.Empty;
	}

	public class InputField : Behaviour {
		public string text = string.Empty;
	}
}
