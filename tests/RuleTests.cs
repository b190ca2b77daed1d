/*
 * Plays each maths level through a round of five questions and recomputes each answer from the
 * numbers parsed out of the shown texts. The question comes from texts, the choices from the
 * answer buttons, and the right index from AnswerVars. Other tests reach into the game directly:
 * they read its choices array or call destroyObjects to draw a fresh question hundreds of times,
 * which checks rules a single round would rarely hit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the games rest on: over a round of five questions, the button that AnswerVars names
/// holds the answer that the question shows, and the buttons are distinct where the game draws
/// them so.
/// </summary>
public class RuleTests : Play {

	/// <summary>
	/// Matches unsigned integers and decimals, so "3.5 cm by 12" gives [3.5, 12]; the invariant
	/// culture keeps '.' as the decimal point on any locale.
	/// </summary>
	static List<float> numbers (string text) {
		return Regex.Matches (text, @"\d+(\.\d+)?").Select (m => float.Parse (m.Value, CultureInfo.InvariantCulture)).ToList ();
	}

	/// <summary>
	/// NaN when the text holds no digits.
	/// </summary>
	static float number (string text) { return numbers (text).DefaultIfEmpty (float.NaN).First (); }

	/// <summary>
	/// Ties resolve to the first index, so [4, 9, 9] with "greatest" gives 1.
	/// </summary>
	static int extreme (string question, List<float> values) {
		float best = question.Contains ("greatest") ? values.Max () : values.Min ();
		return values.IndexOf (best);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (5)]
	[InlineData (6)]
	[InlineData (7)]
	[InlineData (8)]
	[InlineData (9)]
	[InlineData (10)]
	[InlineData (11)]
	[InlineData (12)]
	[InlineData (13)]
	[InlineData (14)]
	[InlineData (15)]
	[InlineData (16)]
	public void the_named_button_holds_the_answer_to_the_question (int level) {
		enter (level);
		int largest = 0;
		for (int question = 0; question < 5; question++) {
			string asked = texts[0];
			List<float> sides = texts.Skip (1).Select (number).ToList ();
			List<string> choices = answers.Select (button => text (button.gameObject)).ToList ();
			int named = game<AnswerVars> ().correctAnswer;
			string shown = choices[named];
			// A fraction such as "3/4" becomes 0.75; a missing label is read as "" and so becomes
			// NaN.
			List<float> asNumbers = choices.Select (choice => choice != null && choice.Contains ("/") ? numbers (choice)[0] / numbers (choice)[1] : number (choice ?? "")).ToList ();
			List<float> n = numbers (asked);
			switch (level) {
			case 1:
				// A leading "?" or "x ?" asks for a missing factor: "? x 4 = 20" gives n = [4, 20]
				// and answer 5; otherwise the product.
				Assert.Equal (asked.StartsWith ("?") || asked.Contains ("x ?") ? n[1] / n[0] : n[0] * n[1], number (shown));
				break;
			case 2:
				// "? ÷ 4 = 5" gives n = [4, 5] and answer 20; otherwise n[0] / n[1].
				Assert.Equal (asked.StartsWith ("?") ? n[0] * n[1] : n[0] / n[1], number (shown));
				break;
			case 5:
				Assert.Equal (extreme (asked, asNumbers), named);
				break;
			case 6:
				Assert.Equal (n[0] + n[1], number (shown), 3);
				break;
			case 7:
				Assert.Equal (Math.Round (n[0] / n[1], 2), number (shown), 3);
				break;
			case 8:
				Assert.Equal (n[0], Math.Round (asNumbers[named], 2), 3);
				break;
			case 9:
			case 10:
			case 14:
				// The perimeter is the sum of the side labels; largest counts the questions whose
				// answer was also the biggest choice.
				Assert.Equal (sides.Sum (), number (shown));
				if (asNumbers[named] == asNumbers.Max ()) largest++;
				break;
			case 11:
			case 12:
				// The area uses the first and third side labels.
				Assert.Equal (sides[0] * sides[2], number (shown));
				break;
			case 13:
			case 15:
				// Here each choice is a shape, valued by the product of its first and third edge
				// labels for level 13, or by its edge sum for level 15.
				asNumbers = answers.Select (shape => labels (shape.gameObject).Select (number).ToList ())
					.Select (edges => level == 13 ? edges[0] * edges[2] : edges.Sum ()).ToList ();
				Assert.Equal (extreme (asked, asNumbers), named);
				break;
			case 16:
				// The angle as the player sees it: the turn that look shows on the point and its red line.
				List<string> rows = Program.look ();
				string angle = Regex.Match (rows.First (row => row.Contains ("[point]")), @"turned (\d+)").Groups[1].Value;
				Assert.Contains (rows, row => row.Contains (" turned " + angle + " [line]"));
				Assert.Equal (int.Parse (angle) < 90 ? "acute" : angle == "90" ? "right" : "obtuse", shown);
				break;
			}
			// Levels 1, 2 and 16 are left out of this distinctness check.
			if (level != 1 && level != 2 && level != 16) Assert.Equal (asNumbers.Count, asNumbers.Distinct ().Count ());
			tap (answers.First (button => button.answerNumber == named).gameObject);
			// The wait lets the next question replace this one.
			wait (3.2f);
		}
		// The irregular shape's answer is not always told by being the largest choice.
		if (level == 14) Assert.True (largest < 5);
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	public void no_two_of_the_seven_bubbles_show_the_same_number (int level) {
		enter (level);
		Component game = level == 1 ? game<Multiplication> () : game<Division> ();
		// destroyObjects draws a new question on each pass, so 300 draws are checked for seven
		// distinct choices.
		for (int question = 0; question < 300; question++) {
			Assert.Equal (7, field<int[]> (game, "choices").Distinct ().Count ());
			game.GetType ().GetMethod ("destroyObjects").Invoke (game, null);
		}
	}

	[Fact]
	public void a_shelf_with_one_book_reads_in_the_singular () {
		enter (1);
		Multiplication multiplication = game<Multiplication> ();
		// Redraws up to 3000 times until a question mentions a single book.
		for (int tries = 0; tries < 3000 && !texts[0].Contains (" 1 book"); tries++) multiplication.destroyObjects ();
		Assert.EndsWith (". On each shelf there is 1 book. How many books are there altogether?", texts[0]);
	}

	[Fact]
	public void a_blast_may_take_any_slot_up_to_the_longest_syllable_row () {
		enter (23);
		game<Syllables> ().StartCoroutine (ParticleManager.playParticle ("blast", new Vector3 (1, 1, 0), 14));
		Assert.Contains (shown, go => go.name == "Prefabs/Confetti2DBlastGreen(Mobile)(Clone)");
	}
}
