// The start: does Unity's part for the game on the stand-in engine. It builds the home screen,
// then reads commands from standard input, one a line, until "quit" or the end of input:
//   look               one line for each object that shows something or takes taps
//                      (with "turned DEGREES" after the position where it is turned about z)
//   tap ID             taps object #ID
//   drag ID X Y        drags object #ID to world point (X, Y); the screen is 10.24 x 7.68 units
//   wait SECONDS       runs the game for that long, at 30 frames a second
// What the game prints, the sounds it plays, the addresses it opens and the scenes it loads are
// printed as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;

public static class Program {

	public static void Main () {
		Scenes.register ();
		Console.WriteLine ("commands: look, tap ID, drag ID X Y, wait SECONDS, quit");
		Application.LoadLevel ("LevelScreenScene");
		Engine.frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine ("> " + line.Trim ());
			try {
				if (words[0] == "quit") return;
				else if (words[0] == "look") foreach (string row in look ()) Console.WriteLine (row);
				else if (words[0] == "tap") tap (find (words[1]));
				else if (words[0] == "drag") drag (find (words[1]), number (words[2]), number (words[3]));
				else if (words[0] == "wait") Engine.run (number (words[1]));
				else Console.WriteLine ("commands: look, tap ID, drag ID X Y, wait SECONDS, quit");
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException) {
				Console.WriteLine ("? " + e.Message);
			}
		}
	}

	static float number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	static GameObject find (string id) {
		foreach (GameObject go in Engine.all)
			if ("#" + go.GetInstanceID () == id || go.GetInstanceID ().ToString () == id) return go;
		throw new KeyNotFoundException ("no object " + id);
	}

	/// <summary>A tap, then the frame that shows its effect, such as a scene it loads.</summary>
	public static void tap (GameObject go) {
		Engine.tap (go);
		Engine.frame ();
	}

	/// <summary>A drag, then the frame that shows its effect.</summary>
	public static void drag (GameObject go, float x, float y) {
		Engine.drag (go, x, y);
		Engine.frame ();
	}

	/// <summary>
	/// "#id name (x, y) turned DEGREES "text" [sprite] tap" for each active object that shows a
	/// sprite or a text, or takes taps; the turn is its own plus its parents', and shown if not 0.
	/// </summary>
	public static List<string> look () {
		List<string> rows = new List<string> ();
		foreach (GameObject go in Engine.all) {
			if (!go.activeInHierarchy) continue;
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
			TMP_Text text = go.GetComponent<TMP_Text> ();
			Renderer renderer = go.GetComponent<Renderer> ();
			bool shown = renderer == null || renderer.enabled;
			string row = "";
			if (text != null && shown && !string.IsNullOrEmpty (text.text)) row += " \"" + text.text + "\"";
			if (sprite != null && shown && sprite.sprite != null) row += " [" + sprite.sprite.name + "]";
			if (Engine.takesTaps (go) || go.GetComponent<UnityEngine.UI.Button> () != null) row += " tap";
			float turn = 0;
			for (Transform t = go.transform; t != null; t = t.parent) turn += t.localRotation.eulerAngles.z;
			if (turn != 0 && row != "") row = " turned " + turn.ToString ("0.##") + row;
			if (row != "") rows.Add ("#" + go.GetInstanceID () + " " + go.name + " " + go.transform.position + row);
		}
		return rows;
	}
}
