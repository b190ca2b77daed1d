// Plays the game as the host joins it: each test starts on the home screen with its own data
// folder, taps and drags as a player would, and reads what the game shows and says.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;
	readonly string data = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));

	protected Play () {
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", data);
		Console.SetOut (output);
		// A new process starts with these statics cleared.
		InfoScript.showCredit = 0;
		QuestionAnswerAudio.resetStopCondition ();
		Engine.reset ();
		Scenes.register ();
		start ();
	}

	public void Dispose () {
		// Unity would only have logged these; here they fail the test.
		Assert.Empty (Engine.errors);
		Engine.reset ();
		Console.SetOut (console);
		Directory.Delete (data, true);
	}

	/// <summary>Starts the game afresh, as a new run of the host does.</summary>
	protected void start () {
		Engine.reset ();
		Application.LoadLevel ("LevelScreenScene");
		Engine.frame ();
	}

	protected string said { get { return output.ToString (); } }

	protected void forget () { output.GetStringBuilder ().Clear (); }

	protected static void wait (float seconds) { Engine.run (seconds); }

	protected static IEnumerable<GameObject> shown { get { return Engine.all.Where (go => go.activeInHierarchy); } }

	protected static GameObject named (string name) { return shown.First (go => go.name == name); }

	protected static string text (GameObject go) {
		TMP_Text tmp = go.GetComponentInChildren<TMP_Text> ();
		return tmp == null ? null : tmp.text;
	}

	protected static string text (string name) { return text (named (name)); }

	protected static void tap (GameObject go) { Program.tap (go); }

	protected static void tap (string name) { tap (named (name)); }

	protected static void drag (GameObject go, Vector3 to) { Program.drag (go, to.x, to.y); }

	protected static T field<T> (object owner, string name) {
		return (T)owner.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue (owner);
	}

	/// <summary>The texts under an object, in the order they were made.</summary>
	protected static List<string> labels (GameObject go) {
		return shown.Where (child => child.transform.parent == go.transform && child.GetComponent<TMP_Text> () != null)
			.Select (child => child.GetComponent<TMP_Text> ().text).ToList ();
	}

	/// <summary>The texts a game made that stand on their own: its question, then any labels.</summary>
	protected static List<string> texts {
		get { return shown.Where (go => go.transform.parent == null && go.name == "text(Clone)").Select (go => text (go)).ToList (); }
	}

	protected static T game<T> () where T : Component { return named ("GameManager").GetComponent<T> (); }

	/// <summary>Home, Play, then the level's button on the level map.</summary>
	protected void enter (int level) {
		tap ("PlayBtn");
		tap ("level " + level);
	}

	protected static List<NewTouch> answers {
		get {
			return shown.Where (go => Engine.takesTaps (go) && go.GetComponent<NewTouch> () != null && go.GetComponent<NewTouch> ().currentGame != "fraction")
				.Select (go => go.GetComponent<NewTouch> ()).OrderBy (touch => touch.answerNumber).ToList ();
		}
	}

	protected static NewTouch right { get { return answers.First (touch => touch.answerNumber == game<AnswerVars> ().correctAnswer); } }
}
