using UnityEngine;

/// <summary>
/// Sits on GameManager beside the game components and starts each question of the round. The level
/// picked on the level map names the game: level n is the nth game in decideWhichGame, and level 0
/// draws one of them for every question.
/// </summary>
public class GameDecider : MonoBehaviour {

	// The first question appears when GameScene opens.
	void Start () {
		decideWhichGame ();
	}

	/// <summary>
	/// Moves the score on to the next question, then sets that question up. The sixth call, after
	/// five questions, makes ScoreManager return to the level map.
	/// </summary>
	public void decideWhichGame () {
		ScoreManager.Instance.increaseQuestionNumber ();

		int level = MainAppManager.Instance.getLevel ();
		if (level == 0) {
			// The int overload excludes its max, so this gives 1 to 23.
			level = Random.Range (1, 24);
		}

		switch (level) {
		case 1: GetComponent<Multiplication> ().SetupQuestion (); break;
		case 2: GetComponent<Division> ().SetupQuestion (); break;
		case 3: GetComponent<TensesSentences> ().SetupQuestion (); break;
		case 4: GetComponent<TensesWords> ().SetupQuestion (); break;
		case 5: GetComponent<DecimalsLeastGreatest> ().SetupQuestion (); break;
		case 6: GetComponent<AddDecimals> ().SetupQuestion (); break;
		case 7: GetComponent<FractionsToDecimals> ().SetupQuestion (); break;
		case 8: GetComponent<DecimalsToFractions> ().SetupQuestion (); break;
		case 9: GetComponent<PerimeterSquare> ().SetupQuestion (); break;
		case 10: GetComponent<PerimeterRectangle> ().SetupQuestion (); break;
		case 11: GetComponent<AreaRectangle> ().SetupQuestion (); break;
		case 12: GetComponent<AreaSquare> ().SetupQuestion (); break;
		case 13: GetComponent<AreaSmallestGreatest> ().SetupQuestion (); break;
		case 14: GetComponent<PerimeterIrregularShapes> ().SetupQuestion (); break;
		case 15: GetComponent<PerimeterSmallestGreatest> ().SetupQuestion (); break;
		case 16: GetComponent<IdentifyAngles> ().SetupQuestion (); break;
		case 17: GetComponent<Fahrenheit> ().SetupQuestion (); break;
		case 18: GetComponent<Celsius> ().SetupQuestion (); break;
		case 19: GetComponent<Volume> ().SetupQuestion (); break;
		case 20: GetComponent<PartOfSpeech> ().SetupQuestion (); break;
		case 21: GetComponent<SentenceJumble> ().SetupQuestion (); break;
		case 22: GetComponent<SpellingGame> ().SetupQuestion (); break;
		case 23: GetComponent<Syllables> ().SetupQuestion (); break;
		}
	}

	/// <summary>
	/// A tap on an answer stops the narration for the rest of the question; this lets the next
	/// question's narration play whole. Calling it twice does no harm.
	/// </summary>
	public void finishQuestion () {
		QuestionAnswerAudio.resetStopCondition ();
	}
}
