// The scenes the game loads, built in code since Unity's scene files are not here: each builder
// makes the objects of its scene with the components and inspector values the scripts expect. The
// art is missing, so every sprite is a blank placeholder named for what it shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only static builders and the level names. Scenes are built in code with inspector values
/// set by hand, so register must run before the first scene is loaded, as Program does.
/// </summary>
public static class Scenes {

	/// <summary>What each level of the level map plays; level 0 mixes all the games.</summary>
	public static readonly string[] levels = { "All games", "Multiplication", "Division", "Tenses: sentences", "Tenses: words",
		"Least and greatest decimals", "Adding decimals", "Fractions to decimals", "Decimals to fractions", "Perimeter of a square",
		"Perimeter of a rectangle", "Area of a rectangle", "Area of a square", "Smallest and greatest area", "Perimeter of shapes",
		"Smallest and greatest perimeter", "Angles", "Fahrenheit", "Celsius", "Volume", "Parts of speech", "Sentence jumble",
		"Spelling", "Syllables" };

	/// <summary>
	/// Sets the invariant culture on the current thread and as the default for new threads, so that
	/// numbers turn into text with a dot (7.2, not 7,2) whatever the machine's locale. It then ties
	/// the three scene names that the scripts load to their builders.
	/// </summary>
	public static void register () {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.registerScene ("LevelScreenScene", levelScreen);
		Engine.registerScene ("ProgressScene", progress);
		Engine.registerScene ("GameScene", game);
	}

	/// <summary>
	/// x and y are world coordinates even when a parent is given. Children are therefore placed at
	/// absolute points: musicText sits at its button's own x and 0.6 below its y. Without a sprite
	/// name there is no SpriteRenderer, and look lists the object only if it has text or takes
	/// taps.
	/// </summary>
	static GameObject make (string name, float x, float y, string sprite = null, GameObject parent = null) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		if (parent != null) go.transform.parent = parent.transform;
		if (sprite != null) go.AddComponent<SpriteRenderer> ().sprite = new Sprite (sprite);
		return go;
	}

	/// <summary>
	/// The BoxCollider2D is what lets pointer events reach scripts with OnMouse handlers on this
	/// object.
	/// </summary>
	static GameObject tappable (string name, float x, float y, string sprite, GameObject parent = null) {
		GameObject go = make (name, x, y, sprite, parent);
		go.AddComponent<BoxCollider2D> ();
		return go;
	}

	static void label (GameObject go, string text) { go.AddComponent<TextMeshPro> ().text = text; }

	/// <summary>
	/// The AudioSource is added before T because the audio scripts fetch it in Awake, and
	/// AddComponent on an active object runs Awake at once. Added the other way round, their static
	/// player would be null.
	/// </summary>
	static void sounds<T> (string name) where T : Component {
		GameObject go = new GameObject (name);
		go.AddComponent<AudioSource> ();
		go.AddComponent<T> ();
	}

	/// <summary>
	/// With a half-height of 3.84 and its centre at (5.12, 3.84), the view spans 0 to 10.24 by 0 to
	/// 7.68. Camera.main finds this camera, and ScreenToWorldPoint maps pixel (512, 384) to (5.12,
	/// 3.84).
	/// </summary>
	static GameObject camera () {
		GameObject go = make ("Main Camera", 5.12f, 3.84f);
		go.AddComponent<Camera> ().orthographicSize = 3.84f;
		return go;
	}

	static void levelScreen () {
		camera ();
		GameObject music = new GameObject ("MusicManager");
		// The clip is set before MusicManager is added, so it is already in place when that script
		// wakes.
		music.AddComponent<AudioSource> ().clip = (AudioClip)Resources.Load ("audio/music/background", typeof (AudioClip));
		// Added last: a second MusicManager destroys its object in Awake.
		music.AddComponent<MusicManager> ();
		new GameObject ("MainAppManager").AddComponent<MainAppManager> ();
		new GameObject ("KeySettings").AddComponent<KeySettings> ();
		sounds<AudioManager> ("AudioManager");
		make ("background", 5.12f, 3.84f, "home-background");
		// Play takes taps through its collider. The settings button below takes them through a
		// Button whose onClick calls tapSettings.
		tappable ("PlayBtn", 5.12f, 3.2f, "play-button").AddComponent<PlayBtn> ();
		GameObject settings = make ("settings-btn", 9.6f, 7.1f, "settings-button");
		InfoScript info = settings.AddComponent<InfoScript> ();
		settings.AddComponent<Button> ().onClick.AddListener (() => info.tapSettings ("setting"));

		// The group sits at y -8, below the visible 0 to 7.68. The board is nested inside blackBg,
		// which is inside the group.
		GameObject group = make ("settingGroup", 0, -8);
		GameObject board = make ("gameboard", 5.12f, -4.16f, "settings-board", make ("blackBg", 5.12f, -4.16f, "black-background", group));
		string[] buttons = { "restore", "credits", "social", "more-apps", "musicon-off", "privacy", "rate", "contact" };
		for (int i = 0; i < buttons.Length; i++) {
			// The buttons form four columns and two rows. For example, i = 5 ("privacy") lands at
			// x = 2.12 + 2·1 = 4.12 and y = -3.4 - 1.6·1 = -5.0. Their btnNumber values run from 1
			// to 8, and only the fifth button, musicon-off, gets the "On" label.
			GameObject button = tappable (buttons[i] + "-btn", 2.12f + 2 * (i % 4), -3.4f - 1.6f * (i / 4), buttons[i] + "-button", board);
			if (i == 4) label (make ("musicText", button.transform.position.x, button.transform.position.y - 0.6f, null, button), "On");
			button.AddComponent<SettingBtnsTouch> ().btnNumber = i + 1;
		}

		// The credits start at x -10.5, left of the screen's 0 to 10.24.
		GameObject credits = make ("CreditGroup", -10.5f, 0);
		make ("credits", -5.38f, 3.84f, "credits", credits);
		GameObject close = make ("close-btn", -1.5f, 7.1f, "close-button", credits);
		// The close button gets no btnNumber, so that field keeps its default. It closes through
		// hideCredits.
		SettingBtnsTouch closer = close.AddComponent<SettingBtnsTouch> ();
		close.AddComponent<Button> ().onClick.AddListener (closer.hideCredits);

		// Built inactive so the inspector's values are in place before its scripts wake.
		GameObject ads = new GameObject ("SuperAwesomeKidoz");
		ads.SetActive (false);
		ads.AddComponent<AdManager> ();
		SuperAwesomeKidoz kidoz = ads.AddComponent<SuperAwesomeKidoz> ();
		kidoz.placementIdBanner = 30001;
		kidoz.placementIdInterstitial = 30002;
		kidoz.placementIdVideo = 30003;
		ads.SetActive (true);
	}

	/// <summary>
	/// The map lays out all 24 levels in rows of eight. For example, level 10 goes to x = 1.2 +
	/// 1.12·2 = 3.44 and y = 5.6 - 1.6·1 = 4.0. Its name label sits 0.5 lower.
	/// </summary>
	static void progress () {
		camera ();
		sounds<AudioManager> ("AudioManager");
		make ("background", 5.12f, 3.84f, "level-map");
		// levels[n] names the game that GameDecider's case n sets up. For example, index 1 is
		// "Multiplication" and index 23 is "Syllables".
		for (int level = 0; level < levels.Length; level++) {
			GameObject button = make ("level " + level, 1.2f + 1.12f * (level % 8), 5.6f - 1.6f * (level / 8), "level-button");
			ProgressBtnScript script = button.AddComponent<ProgressBtnScript> ();
			script.buttonNumber = level;
			// This is a per-pass copy. A lambda that captured the for variable itself would see 24
			// after the loop, in every button.
			int chosen = level;
			button.AddComponent<Button> ().onClick.AddListener (() => script.goToGame (chosen));
			label (make ("label", button.transform.position.x, button.transform.position.y - 0.5f, null, button), levels[level]);
		}
		// On the level map, home works through a Button and LoadScene. In GameScene it works
		// through a collider and HomeBtnPressed.
		GameObject home = make ("home-btn", 0.6f, 7.1f, "home-button");
		LoadScene loader = home.AddComponent<LoadScene> ();
		home.AddComponent<Button> ().onClick.AddListener (() => loader.LoadTheScene ("LevelScreenScene"));
	}

	/// <summary>
	/// Sprite prefabs also get a RectTransform, which reports a 1 x 1 rect. The collider flag makes
	/// copies tappable.
	/// </summary>
	static GameObject prefab (string name, bool sprite, bool collider, bool text) {
		GameObject go = Engine.prefab (name);
		if (sprite) {
			go.AddComponent<SpriteRenderer> ();
			go.AddComponent<RectTransform> ();
		}
		if (collider) go.AddComponent<BoxCollider2D> ();
		if (text) go.AddComponent<TextMeshPro> ();
		return go;
	}

	static void game () {
		GameObject view = camera ();
		view.AddComponent<ScreenScaler> ().camera = view;
		sounds<QuestionAnswerAudio> ("QuestionAnswerAudio");
		sounds<AudioFx> ("AudioFx");
		sounds<SoundEffectsAudio> ("SoundEffectsAudio");
		sounds<AudioManager> ("AudioManager");
		GameObject title = make ("QuestionTitle", 5.12f, 7.2f);
		title.AddComponent<TextMeshProUGUI> ();
		title.AddComponent<QuestionManager> ();
		GameObject score = make ("Score", 9.5f, 7.2f);
		score.AddComponent<TextMeshPro> ();
		score.AddComponent<ScoreManager> ();
		tappable ("home-btn", 0.6f, 7.1f, "home-button").AddComponent<HomeBtnPressed> ();

		// The keys here are the only prefab names wire can resolve. tapText is a text prefab with
		// a collider, and its object is named "text", as the plain text prefab is.
		Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		prefabs["button"] = prefab ("button", true, true, false);
		prefabs["sprite"] = prefab ("sprite", true, false, false);
		prefabs["text"] = prefab ("text", false, false, true);
		prefabs["tapText"] = prefab ("text", false, true, true);
		prefabs["letterBox"] = prefab ("letter-box", true, true, false);
		prefabs["letterBox"].GetComponent<SpriteRenderer> ().sprite = new Sprite ("letter-box");
		// The letter's text sits on a child of the box, not on the box itself.
		GameObject letter = new GameObject ("letter");
		letter.transform.parent = prefabs["letterBox"].transform;
		letter.AddComponent<TextMeshPro> ();

		// 'a' + i runs from letter-a to letter-z. These 26 names are joined with commas into one
		// list value.
		string[] letters = new string[26];
		for (int i = 0; i < 26; i++) letters[i] = "letter-" + (char)('a' + i);
		// This is one "field=list" value. wire splits it on the commas into six sprites.
		string circles = "circleList=circle-1-2,circle-1-3,circle-1-4,circle-2-3,circle-2-4,circle-3-4";
		// The drag scripts look this object up by the name "GameManager". GameDecider calls
		// GetComponent for each game, so all the games must sit on this one object. Every game
		// receives this same AnswerVars instance.
		GameObject manager = new GameObject ("GameManager");
		AnswerVars answers = manager.AddComponent<AnswerVars> ();
		manager.AddComponent<GameDecider> ();
		wire (manager.AddComponent<Multiplication> (), answers, prefabs, "buttons=bubble");
		wire (manager.AddComponent<Division> (), answers, prefabs, "buttons=bubble");
		wire (manager.AddComponent<TensesSentences> (), answers, prefabs, "buttonImage=answer-button");
		wire (manager.AddComponent<TensesWords> (), answers, prefabs, "buttonImage=answer-button");
		wire (manager.AddComponent<DecimalsLeastGreatest> (), answers, prefabs, "buttons=bubble");
		wire (manager.AddComponent<AddDecimals> (), answers, prefabs, "buttons=bubble");
		wire (manager.AddComponent<FractionsToDecimals> (), answers, prefabs, "buttons=bubble", circles);
		wire (manager.AddComponent<DecimalsToFractions> (), answers, prefabs, "buttons=bubble", circles);
		wire (manager.AddComponent<PerimeterSquare> (), answers, prefabs, "buttonImage=answer-button", "shapeImage=square");
		wire (manager.AddComponent<PerimeterRectangle> (), answers, prefabs, "buttonImage=answer-button", "shapeImage=rectangle");
		wire (manager.AddComponent<AreaRectangle> (), answers, prefabs, "buttonImage=answer-button", "shapeImage=rectangle");
		wire (manager.AddComponent<AreaSquare> (), answers, prefabs, "buttonImage=answer-button", "shapeImage=square");
		wire (manager.AddComponent<AreaSmallestGreatest> (), answers, prefabs, "shapeImage=rectangle", "shapeImage2=square");
		wire (manager.AddComponent<PerimeterIrregularShapes> (), answers, prefabs, "buttonImage=answer-button", "shapeImage=triangle", "shapeImage2=pentagon");
		wire (manager.AddComponent<PerimeterSmallestGreatest> (), answers, prefabs, "shapeImage=rectangle", "shapeImage2=square", "shapeImage3=triangle", "shapeImage4=pentagon");
		wire (manager.AddComponent<IdentifyAngles> (), answers, prefabs, "buttonImage=answer-button", "lineObject=line", "pointObject=point");
		wire (manager.AddComponent<Fahrenheit> (), answers, prefabs, "thermometerObject=thermometer", "redObject=thermometer-bar");
		wire (manager.AddComponent<Celsius> (), answers, prefabs, "thermometerObject=thermometer", "redObject=thermometer-bar");
		wire (manager.AddComponent<Volume> (), answers, prefabs, "buttonImage=answer-button", "spriteList=beaker,beaker-label,water,water-base");
		wire (manager.AddComponent<PartOfSpeech> (), answers, prefabs, "pauseImage=pause-button", "playImage=play-button", "choicesText=tapText");
		wire (manager.AddComponent<SentenceJumble> (), answers, prefabs, "buttonImage=phrase-button", "objects=sprite");
		wire (manager.AddComponent<SpellingGame> (), answers, prefabs, "imageList=spelling-board,letter-slot,replay-button", "lettersDragList=" + string.Join (",", letters));
		wire (manager.AddComponent<Syllables> (), answers, prefabs, "circleObj=circle");
	}

	/// <summary>
	/// Sets a game's public fields as Unity's inspector would: the AnswerVars, the prefabs (named
	/// in values, else a sprite button for objects, objects2 and circlePrefab, a letter box for
	/// rectPrefabs, and a text for the rest), and the sprites and sprite lists named in values as
	/// "field=name" or "field=name,name".
	/// </summary>
	static void wire (MonoBehaviour game, AnswerVars answers, Dictionary<string, GameObject> prefabs, params string[] values) {
		// Each value is split at its first '=' into a field name and a name. A field named twice
		// keeps the later value.
		Dictionary<string, string> named = new Dictionary<string, string> ();
		foreach (string value in values) named[value.Split ('=')[0]] = value.Split ('=')[1];
		// Only public instance fields are filled. Private fields and properties are left as they
		// are.
		foreach (FieldInfo field in game.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			string name;
			// An unnamed field leaves name as null.
			named.TryGetValue (field.Name, out name);
			if (field.FieldType == typeof (AnswerVars)) {
				field.SetValue (game, answers);
			} else if (field.FieldType == typeof (GameObject)) {
				// && binds tighter than ||, and ?: binds loosest. So "objects" and "objects2" get
				// the button prefab, a name like "objectsText" gets text, and circlePrefab gets
				// button. A name given in values wins: SentenceJumble's "objects=sprite" uses the
				// sprite prefab. The name must be a key of prefabs, or the lookup throws
				// KeyNotFoundException.
				if (name == null) name = field.Name == "rectPrefabs" ? "letterBox" : field.Name.StartsWith ("object") && !field.Name.EndsWith ("Text") || field.Name == "circlePrefab" ? "button" : "text";
				field.SetValue (game, prefabs[name]);
			} else if (field.FieldType == typeof (Sprite) && name != null) {
				// Sprite fields not named in values keep their current value.
				field.SetValue (game, new Sprite (name));
			} else if (field.FieldType == typeof (List<Sprite>) && name != null) {
				// This appends to the list the field already holds, so the field must hold a list
				// before wire runs. "spriteList=beaker,beaker-label,water,water-base" adds four
				// sprites in that order, after any already present.
				foreach (string sprite in name.Split (',')) ((List<Sprite>)field.GetValue (game)).Add (new Sprite (sprite));
			}
		}
	}
}
