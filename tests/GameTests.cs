/*
 * Plays each level through the game's real scenes, driving it with the Engine's taps, drags and
 * timed frames and checking the score text, the logged sound and scene lines, and object
 * positions. Each test starts from enter, or from the play button and level map, and waits between
 * taps so the game's coroutines and tweens can finish. Private game state such as word lists and
 * slot positions is read through field to pick the right and wrong moves.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The round of questions, the narration, and each mini-game played through.</summary>
public class GameTests : Play {

	[Fact]
	public void a_round_is_five_questions_then_the_level_map () {
		// The score reads "n/5" before the nth answer. After the fifth right answer the level map
		// loads and shows its first level button.
		enter (2);
		for (int question = 1; question <= 5; question++) {
			Assert.Equal (question + "/5", text ("Score"));
			tap (right.gameObject);
			wait (3.2f);
		}
		Assert.Contains ("scene: ProgressScene", said);
		Assert.NotNull (named ("level 0"));
	}

	[Fact]
	public void the_narration_plays_in_order_stops_on_an_answer_and_plays_whole_for_the_next_question () {
		enter (6);
		wait (2.1f);
		// said is searched as one string of newline-ended lines, so each IndexOf starts after the
		// last match to prove the order: what-is, then 0, then point.
		int whatIs = said.IndexOf ("sound: audio/questions/what-is\n");
		int zero = said.IndexOf ("sound: audio/numbers/0\n", whatIs + 1);
		Assert.True (whatIs >= 0 && zero > whatIs && said.IndexOf ("sound: audio/questions/point\n", zero) > zero);
		tap (right.gameObject);
		// After a right answer, equal-to must not have played within 8 s; it is expected only once
		// the next question's narration has had time to run whole.
		wait (8);
		Assert.DoesNotContain ("audio/questions/equal-to", said);
		wait (10);
		Assert.Contains ("sound: audio/questions/equal-to", said);
	}

	[Theory]
	[InlineData (1, "Multiplication", "multiply-and-find-the-answer")]
	[InlineData (2, "Division", "divide-and-find-the-answers")]
	[InlineData (3, "Choose the answer", "is-the-sentence-in-past-present-future-tense")]
	[InlineData (4, " Tenses", "choose-")]
	[InlineData (5, "Decimals and Fractions", "which-decimal-is-the")]
	[InlineData (6, "Decimals and Fractions", "what-is")]
	[InlineData (7, "Decimals and Fractions", "which-decimal-is-the-same-as")]
	[InlineData (8, "Decimals and Fractions", "which-fraction-is-the-same-as")]
	[InlineData (9, "Tap the correct answer", "what-is-the-perimeter-of-the")]
	[InlineData (10, "Tap the correct answer", "what-is-the-perimeter-of-the")]
	[InlineData (11, "Tap the correct answer", "what-is-the-area-of-the-shape")]
	[InlineData (12, "Tap the correct answer", "what-is-the-area-of-the-shape")]
	[InlineData (13, "Tap the correct answer", "which-shape-has-the-")]
	[InlineData (14, "Tap the correct answer", "what-is-the-perimeter-of-the-shape")]
	[InlineData (15, "Tap the correct answer", "which-shape-has-the-")]
	[InlineData (16, "Choose the answer", "what-type-of-angle-is-shown-below")]
	[InlineData (17, "Tap the correct answer", "which-thermometer-reads")]
	[InlineData (18, "Tap the correct answer", "which-thermometer-reads")]
	[InlineData (19, "Tap the correct answer", "which-beaker-has")]
	public void a_wrong_tap_drops_only_that_answer_and_a_right_one_moves_on (int level, string title, string narration) {
		enter (level);
		Assert.Contains (title, text ("QuestionTitle"));
		Assert.Contains ("sound: audio/questions/" + narration, said);
		List<NewTouch> buttons = answers;
		Assert.True (buttons.Count >= 3);
		// The wrong answer is the first button that is not the right one. Positions are saved so
		// the test can check that only it moves.
		NewTouch good = right, wrong = buttons.First (button => button != good);
		Dictionary<NewTouch, Vector3> places = buttons.ToDictionary (button => button, button => button.transform.position);
		tap (wrong.gameObject);
		wait (2.1f);
		Assert.Contains ("sound: audio/fx/wrong", said);
		// A wrong answer is dropped off screen, below y = -4, and every other button must stay
		// exactly where it was.
		Assert.True (wrong.transform.position.y < -4);
		foreach (NewTouch button in buttons.Where (button => button != wrong)) Assert.Equal (places[button], button.transform.position);
		tap (good.gameObject);
		Assert.Contains ("sound: audio/fx/correct", said);
		Assert.Contains ("sound: audio/effects/positive", said);
		wait (0.6f);
		// Instantiate names a clone "name(Clone)" and Resources names a prefab by its path, so
		// this is the clone of the prefab loaded from that path. It must be gone 2.6 s later.
		Assert.NotNull (named ("Prefabs/Confetti2DBlastGreen(Mobile)(Clone)"));
		wait (2.6f);
		Assert.DoesNotContain (shown, go => go.name == "Prefabs/Confetti2DBlastGreen(Mobile)(Clone)");
		Assert.Equal ("2/5", text ("Score"));
		Assert.NotEmpty (answers);
	}

	[Fact]
	public void part_of_speech_scores_right_and_wrong_taps_and_pauses () {
		enter (20);
		PartOfSpeech game = game<PartOfSpeech> ();
		// Maps each word to its kind from wordList entries of the form {word, kind}. For a word
		// listed twice, the first entry's kind wins.
		Dictionary<string, string> kinds = field<string[][]> (game, "wordList").GroupBy (word => word[0]).ToDictionary (words => words.Key, words => words.First ()[1]);
		List<NewTouch> words = answers;
		// word(true) finds a shown word whose kind matches the third word of the title, so "Tap a
		// Noun word" gives "Noun". word(false) finds one that does not match, or null when none is
		// shown.
		System.Func<bool, NewTouch> word = match => words.FirstOrDefault (touch => (kinds[text (touch.gameObject)] == text ("QuestionTitle").Split (' ')[2]) == match);
		Assert.Matches ("^Tap an? [A-Z][a-z]+ word$", text ("QuestionTitle"));
		Assert.Contains ("sound: audio/questions/find-the-", said);
		int score = 0;
		// Right taps add 100 each and continue until a wrong word is showing. One wrong tap then
		// takes off 50.
		do {
			tap (word (true).gameObject);
			score += 100;
			Assert.Equal ("Score: " + score, text (shown.First (go => text (go) != null && text (go).StartsWith ("Score"))));
		} while (word (false) == null);
		tap (word (false).gameObject);
		Assert.Equal ("Score: " + (score - 50), field<TextMeshPro> (game, "scoreTmp").text);

		wait (1.5f);
		// While paused, the words must not move and a right tap must not change the score. After
		// play is pressed again they move once more.
		pressPausePlay ();
		Vector3 place = words[0].transform.position;
		wait (1);
		Assert.Equal (place, words[0].transform.position);
		tap (word (true).gameObject);
		Assert.Equal ("Score: " + (score - 50), field<TextMeshPro> (game, "scoreTmp").text);
		pressPausePlay ();
		wait (1);
		Assert.NotEqual (place, words[0].transform.position);
	}

	/// <summary>Taps whichever of PartOfSpeech's pause and play buttons is showing.</summary>
	static void pressPausePlay () { tap (shown.First (go => go.GetComponent<PausePlay> () != null)); }

	[Fact]
	public void part_of_speech_in_the_mixed_level_ends_after_sixty_seconds () {
		tap ("PlayBtn");
		int seed = 0;
		// Range(1, 24) draws from 1 to 23. This finds the first seed whose first draw is 20, then
		// reseeds with it so the next such draw repeats 20, which is the level enter(20) opens for
		// PartOfSpeech.
		do {
			UnityEngine.Random.seed = ++seed;
		} while (UnityEngine.Random.Range (1, 24) != 20);
		UnityEngine.Random.seed = seed;
		tap ("level 0");
		Assert.StartsWith ("Tap a", text ("QuestionTitle"));
		pressPausePlay ();
		// The 5 s spent paused must leave the timer at 60. About 64.5 s of play must then pass
		// before the second question.
		wait (5);
		Assert.Contains (shown, go => text (go) == "Time: 60");
		pressPausePlay ();
		wait (59);
		Assert.Equal ("1/5", text ("Score"));
		wait (5.5f);
		Assert.Equal ("2/5", text ("Score"));
	}

	[Fact]
	public void sentence_jumble_is_solved_by_dragging_each_phrase_onto_its_blank () {
		enter (21);
		Assert.Equal ("Sentences", text ("QuestionTitle"));
		Assert.Contains ("sound: audio/questions/arrange-complete-sentence", said);
		wait (0.6f);
		SentenceJumble game = game<SentenceJumble> ();
		GameObject[] phrases = field<GameObject[]> (game, "button"), blanks = field<GameObject[]> (game, "blankButton");
		Vector3 start = phrases[0].transform.position;
		// A phrase dropped on the wrong blank plays the wrong sound and returns to within 0.2 of
		// its start.
		drag (phrases[0], blanks[1].transform.position);
		Assert.Contains ("sound: audio/fx/wrong", said);
		Assert.True (Vector2.Distance (start, phrases[0].transform.position) < 0.2f);
		for (int i = 0; i < phrases.Length; i++) {
			drag (phrases[i], blanks[i].transform.position);
			// A phrase dropped on its own blank stops taking taps, so it can no longer be dragged.
			Assert.False (Engine.takesTaps (phrases[i]));
		}
		Assert.Contains ("sound: audio/effects/positive", said);
		wait (3.2f);
		Assert.Equal ("2/5", text ("Score"));
	}

	[Fact]
	public void spelling_is_solved_by_dragging_each_letter_onto_its_slot () {
		enter (22);
		Assert.Equal ("Spell the word ...", text ("QuestionTitle"));
		string word = spelt ();
		wait (1.1f);
		Assert.Contains ("sound: audio/questions/spell-the-word\nsound: audio/spelling/" + word + "\n", said);
		GameObject first = named ("letter " + word[0]);
		Vector3 start = first.transform.position;
		// Drags the first letter onto the slot of the first letter that differs from it. It must
		// come back exactly to its start.
		drag (first, named ("letter bg" + word.IndexOf (word.First (letter => letter != word[0]))).transform.position);
		Assert.Equal (start, first.transform.position);
		for (int i = 0; i < word.Length; i++)
			drag (shown.First (go => go.name == "letter " + word[i] && Engine.takesTaps (go)), named ("letter bg" + i).transform.position);
		Assert.Contains ("sound: audio/effects/positive", said);
		wait (word.Length + 9);
		Assert.Contains ("sound: audio/letters/" + word[word.Length - 1] + "\n", said);
		Assert.Equal ("2/5", text ("Score"));
	}

	[Fact]
	public void a_spelling_letter_goes_only_to_an_empty_slot_in_reach_that_holds_it () {
		enter (22);
		// Re-enters the level until the word repeats a letter. The repeated letter is needed to
		// test a second copy against a filled slot.
		while (spelt ().Distinct ().Count () == spelt ().Length) {
			tap ("home-btn");
			enter (22);
		}
		string word = spelt ();
		// second is the first index whose letter already appeared, and first is where it appeared:
		// "apple" gives second 2 and first 1.
		int second = Enumerable.Range (0, word.Length).First (i => word.IndexOf (word[i]) != i), first = word.IndexOf (word[second]);
		drag (shown.First (go => go.name == "letter " + word[first] && Engine.takesTaps (go)), named ("letter bg" + first).transform.position);
		// After the first copy fills its slot, the other copy of that letter is the one still
		// taking taps. Dropped on the same slot, it must return and stay draggable.
		GameObject copy = shown.First (go => go.name == "letter " + word[first] && Engine.takesTaps (go));
		Vector3 start = copy.transform.position;
		drag (copy, named ("letter bg" + first).transform.position);
		Assert.Equal (start, copy.transform.position);
		Assert.True (Engine.takesTaps (copy));
		// Dropped between a slot that doesn't hold the letter and one that does.
		int slot = Enumerable.Range (1, word.Length - 1).First (i => word[i] != word[i - 1] && i != first);
		GameObject letter = shown.First (go => go.name == "letter " + word[slot] && Engine.takesTaps (go));
		Vector3 holds = named ("letter bg" + slot).transform.position;
		drag (letter, new Vector3 ((named ("letter bg" + (slot - 1)).transform.position.x + holds.x) / 2, holds.y, 0));
		Assert.False (Engine.takesTaps (letter));
		Assert.Equal (holds.x, letter.transform.position.x, 3);
	}

	/// <summary>
	/// The word being spelt is spellingWords at index totalWord.
	/// </summary>
	static string spelt () {
		SpellingGame game = game<SpellingGame> ();
		return field<string[]> (game, "spellingWords")[field<int> (game, "totalWord")];
	}

	[Fact]
	public void syllables_are_separated_by_dragging_the_circles_along_the_row () {
		enter (23);
		Assert.Equal ("Syllables", text ("QuestionTitle"));
		Assert.Contains ("sound: audio/questions/separate-syllables-circles", said);
		Syllables game = game<Syllables> ();
		string[] answer = field<string[]> (game, "answerList");
		float[] slots = field<float[]> (game, "posX");
		GameObject circle = field<GameObject[]> (game, "rectImage")[1];
		// The circle is dropped 0.3 short of slot 1 and is expected to settle on that slot's x
		// within 3 decimals.
		drag (circle, new Vector3 (slots[1] - 0.3f, 3.75f, 0));
		wait (1.1f);
		Assert.Equal (slots[1], circle.transform.position.x, 3);
		List<int> targets = Enumerable.Range (0, answer.Length).Where (i => answer[i] == ".").ToList ();
		// Circles go from the last "." in the answer back to the first. Circle k + 1 goes just
		// left of that target slot's x.
		for (int k = targets.Count - 1; k >= 0; k--) {
			drag (field<GameObject[]> (game, "rectImage")[k + 1], new Vector3 (slots[targets[k]] - 0.05f, 3.75f, 0));
			wait (1.2f);
		}
		// Reads the row back as "." for each box showing the circle sprite and as its text
		// otherwise. It must equal answerList.
		Assert.Equal (answer, field<GameObject[]> (game, "rectImage").Select (box => box.GetComponent<SpriteRenderer> ().sprite.name == "circle" ? "." : text (box)));
		Assert.Contains ("sound: audio/effects/positive", said);
		wait (3.2f);
		Assert.Equal ("2/5", text ("Score"));
	}
}
