// The program's start: Unity's part for the menu scene. It loads the scene (the scripts, and one UI object for
// each name that their fields give), sends Start and then Update each frame, and turns each typed command into
// what the scene does: `Class.Method` taps the button bound to it, `type TEXT` types in the Nickname field and
// `Cancel` presses the back key.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scene {

	public readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> { new Opciones (), new ComprasYCopos (), new Rateapp (), new puntuaciones () };
	public readonly Dictionary<string, Behaviour> objects = new Dictionary<string, Behaviour> ();

	public Scene () {
		foreach (var script in scripts) {
			// Fields of the same name in different scripts share one object, so one script's
			// change shows in another. The first script naming the object picks its type.
			foreach (var field in script.GetType ().GetFields ().Where (f => typeof (Behaviour).IsAssignableFrom (f.FieldType))) {
				// the shop's copos count is the menu's copos Text
				var name = field.Name == "Tcopos" ? "copos" : field.Name;
				if (!objects.ContainsKey (name)) {
					objects[name] = (Behaviour) Activator.CreateInstance (field.FieldType);
				}
				field.SetValue (script, objects[name]);
			}
		}
		// Start runs only once every script is wired, so no Start meets an unset field.
		foreach (var script in scripts) {
			script.SendMessage ("Start");
		}
	}

	public void Command (string line) {
		if (line.StartsWith ("type ")) {
			((UnityEngine.UI.InputField) objects["Nickname"]).text = line.Substring (5);
		} else if (line == "Cancel") {
			Input.buttonDown = line;
		} else {
			// The method is what follows the first dot. A line naming no script, or a method the
			// script lacks, does nothing.
			scripts.Find (s => line.StartsWith (s.GetType ().Name + "."))?.SendMessage (line.Substring (line.IndexOf ('.') + 1));
		}
	}

	// Runs one frame; gives the enabled UI objects (a Text with its text) and whether the music plays.
	public string Frame () {
		foreach (var script in scripts) {
			script.SendMessage ("Update");
		}
		// Cleared after Update so that a Cancel press lasts one frame.
		Input.buttonDown = null;
		var shown = objects.Where (o => o.Value.enabled && !(o.Value is AudioSource)).Select (o => {
			var text = o.Value.GetType ().GetField ("text");
			return text == null ? o.Key : o.Key + "=\"" + text.GetValue (o.Value) + "\"";
		});
		return string.Join (" ", shown) + " | music " + (((AudioSource) objects["ASmusica"]).isPlaying ? "playing" : "paused");
	}

	static void Main () {
		var scene = new Scene ();
		Console.WriteLine (scene.Frame ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			scene.Command (line);
			Console.WriteLine (scene.Frame ());
		}
	}
}
