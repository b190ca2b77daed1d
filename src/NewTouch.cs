/*
 * Handles a tap on an answer button. It compares this button's answerNumber with the correctAnswer
 * held by AnswerVars on the GameManager object, plays positive or negative sounds, and passes the
 * result to the game component that currentGame names. The parts-of-speech game instead gets the
 * raw answer and judges it itself. Every game component is looked up once in Start from that
 * GameManager object, so the object must exist and carry the active game's component.
 */
using UnityEngine;


public class NewTouch : MonoBehaviour
{
 
	private GameObject particleFX;

	/// <summary>
	/// The index this button stands for; it is compared with AnswerVars.correctAnswer and passed to
	/// the game component on both right and wrong taps.
	/// </summary>
	public int answerNumber;
	private int correctAnswer;

  public int numberBtn;

	/// <summary>
	/// Picks the game by exact, case-sensitive match. "partsOfSpeech" takes its own path in
	/// OnMouseDown, and the other keys appear in spinCorrect and wrongAnswer. Any other value still
	/// gets the sounds and the collider switch-off, but no game callback.
	/// </summary>
	public string currentGame;


	/// <summary>
	/// Found by name in Start and reused on each tap to fetch AnswerVars.
	/// </summary>
	private GameObject gameManager;
	private AnswerVars answerVars2;
	private Multiplication multiplication;
	private Division division;
	private TensesSentences tensesSentences;
	private TensesWords tensesWords;
	private DecimalsLeastGreatest decimalsLeastGreatest;
	private AddDecimals addDecimals;
	private FractionsToDecimals fractionsToDecimals;
	private DecimalsToFractions decimalsToFractions;
	private PerimeterSquare perimeterSquare;
	private PerimeterRectangle perimeterRectangle;
	private AreaRectangle areaRectangle;
	private AreaSquare areaSquare;
	private AreaSmallestGreatest areaSmallestGreatest;
	private PerimeterIrregularShapes perimeterIrregularShapes;
	private PerimeterSmallestGreatest perimeterSmallestGreatest;
	private IdentifyAngles identifyAngles;
	private Fahrenheit fahrenheit;
	private Celsius celsius;
	private Volume volume;
	private PartOfSpeech partOfSpeech;



	// Use this for initialization
	void Start ()
	{
		// Every game type is fetched, and any type not attached to GameManager comes back null.
		// Only the component that matches currentGame is ever called, so only that one must be
		// present.
		gameManager = GameObject.Find ("GameManager");
		multiplication = gameManager.GetComponent (typeof(Multiplication)) as Multiplication;
		division = gameManager.GetComponent (typeof(Division)) as Division;
		tensesSentences = gameManager.GetComponent (typeof(TensesSentences)) as TensesSentences;
		tensesWords = gameManager.GetComponent (typeof(TensesWords)) as TensesWords;
		decimalsLeastGreatest = gameManager.GetComponent (typeof(DecimalsLeastGreatest)) as DecimalsLeastGreatest;
		addDecimals = gameManager.GetComponent (typeof(AddDecimals)) as AddDecimals;
		fractionsToDecimals = gameManager.GetComponent (typeof(FractionsToDecimals)) as FractionsToDecimals;
		decimalsToFractions = gameManager.GetComponent (typeof(DecimalsToFractions)) as DecimalsToFractions;
		perimeterSquare = gameManager.GetComponent (typeof(PerimeterSquare)) as PerimeterSquare;
		perimeterRectangle = gameManager.GetComponent (typeof(PerimeterRectangle)) as PerimeterRectangle;
		areaRectangle = gameManager.GetComponent (typeof(AreaRectangle)) as AreaRectangle;
		areaSquare = gameManager.GetComponent (typeof(AreaSquare)) as AreaSquare;
		areaSmallestGreatest = gameManager.GetComponent (typeof(AreaSmallestGreatest)) as AreaSmallestGreatest;
		perimeterIrregularShapes = gameManager.GetComponent (typeof(PerimeterIrregularShapes)) as PerimeterIrregularShapes;
		perimeterSmallestGreatest = gameManager.GetComponent (typeof(PerimeterSmallestGreatest)) as PerimeterSmallestGreatest;
		identifyAngles = gameManager.GetComponent (typeof(IdentifyAngles)) as IdentifyAngles;
		fahrenheit = gameManager.GetComponent (typeof(Fahrenheit)) as Fahrenheit;
		celsius = gameManager.GetComponent (typeof(Celsius)) as Celsius;
		volume = gameManager.GetComponent (typeof(Volume)) as Volume;
		partOfSpeech = gameManager.GetComponent (typeof(PartOfSpeech)) as PartOfSpeech;

	}

	void OnMouseDown ()
	{
		if (currentGame != "partsOfSpeech")
		{
			// With the collider off, this button gets no more OnMouseDown calls, so each answer
			// button is scored only once; nothing here turns it back on.
			BoxCollider2D col = gameObject.GetComponent<BoxCollider2D> ();
			col.enabled = false;

			// Read at tap time, not cached in Start, so it matches the question shown now.
			// Example: answerNumber 2 with correctAnswer 2 takes the correct branch, and
			// answerNumber 3 takes the wrong one.
			answerVars2 = gameManager.GetComponent (typeof(AnswerVars)) as AnswerVars;
			correctAnswer = answerVars2.correctAnswer;
		
			print (answerNumber + " " + correctAnswer);

			// Stops any question audio still playing before the feedback sounds start.
			QuestionAnswerAudio.stopQuestions ();


			if (answerNumber == correctAnswer)
			{
				// Here the game callback runs before the feedback sounds, while the wrong branch
				// plays the sounds first.
				spinCorrect ();
				SoundEffectsAudio.playPositiveAudio ();
				AudioFx.playCorrectAudio ();


			} else
			{
				SoundEffectsAudio.playNegativeAudio ();
				AudioFx.playWrongAudio ();
				wrongAnswer ();

			}
		} else
		{
			// Parts of speech skips the collider, sound and comparison steps above; the button
			// stays tappable, and the game component decides correctness from answerNumber alone.
			partOfSpeech.checkAnswer (answerNumber);

		}






	}

	/// <summary>
	/// Passes the chosen index to the active game's correctAnswer handler. No partsOfSpeech case is
	/// needed because that game never gets here, and an unmatched currentGame falls through with no
	/// call.
	/// </summary>
	private void spinCorrect ()
	{
		if (currentGame == "multiplication")
		{
			multiplication.correctAnswer (answerNumber);

		} else if (currentGame == "division")
		{
			division.correctAnswer (answerNumber);

		} else if (currentGame == "tensesSentences")
		{
			tensesSentences.correctAnswer (answerNumber);

		} else if (currentGame == "tensesWords")
		{
			tensesWords.correctAnswer (answerNumber);

		} else if (currentGame == "decimalsLeastGreatest")
		{
			decimalsLeastGreatest.correctAnswer (answerNumber);

		} else if (currentGame == "addDecimals")
		{

			addDecimals.correctAnswer (answerNumber);

		} else if (currentGame == "fractionsToDecimals")
		{

			fractionsToDecimals.correctAnswer (answerNumber);
		} else if (currentGame == "decimalsToFractions")
		{

			decimalsToFractions.correctAnswer (answerNumber);

		} else if (currentGame == "perimeterSquare")
		{

			perimeterSquare.correctAnswer (answerNumber);
		} else if (currentGame == "perimeterRectangle")
		{

			perimeterRectangle.correctAnswer (answerNumber);
		} else if (currentGame == "areaRectangle")
		{

			areaRectangle.correctAnswer (answerNumber);
		} else if (currentGame == "areaSquare")
		{

			areaSquare.correctAnswer (answerNumber);
		} else if (currentGame == "perimeterIrregularShapes")
		{

			perimeterIrregularShapes.correctAnswer (answerNumber);
		} else if (currentGame == "areaSmallestGreatest")
		{

			areaSmallestGreatest.correctAnswer (answerNumber);
		} else if (currentGame == "perimeterSmallestGreatest")
		{

			perimeterSmallestGreatest.correctAnswer (answerNumber);
		} else if (currentGame == "identifyAngles")
		{

			identifyAngles.correctAnswer (answerNumber);
		} else if (currentGame == "fahrenheit")
		{

			fahrenheit.correctAnswer (answerNumber);
		} else if (currentGame == "celsius")
		{

			celsius.correctAnswer (answerNumber);
		} else if (currentGame == "volume")
		{

			volume.correctAnswer (answerNumber);

		}


	}

	/// <summary>
	/// Mirrors spinCorrect for a miss, with the same keys in the same order; a key added to one
	/// chain needs adding to the other and a matching lookup in Start.
	/// </summary>
	private void wrongAnswer ()
	{
		if (currentGame == "multiplication")
		{
			multiplication.wrongAnswer (answerNumber);

		} else if (currentGame == "division")
		{
			division.wrongAnswer (answerNumber);

		} else if (currentGame == "tensesSentences")
		{
			tensesSentences.wrongAnswer (answerNumber);

		} else if (currentGame == "tensesWords")
		{
			tensesWords.wrongAnswer (answerNumber);

		} else if (currentGame == "decimalsLeastGreatest")
		{
			decimalsLeastGreatest.wrongAnswer (answerNumber);

		} else if (currentGame == "addDecimals")
		{

			addDecimals.wrongAnswer (answerNumber);

		} else if (currentGame == "fractionsToDecimals")
		{

			fractionsToDecimals.wrongAnswer (answerNumber);
		} else if (currentGame == "decimalsToFractions")
		{

			decimalsToFractions.wrongAnswer (answerNumber);

		} else if (currentGame == "perimeterSquare")
		{

			perimeterSquare.wrongAnswer (answerNumber);
		} else if (currentGame == "perimeterRectangle")
		{

			perimeterRectangle.wrongAnswer (answerNumber);
		} else if (currentGame == "areaRectangle")
		{

			areaRectangle.wrongAnswer (answerNumber);
		} else if (currentGame == "areaSquare")
		{

			areaSquare.wrongAnswer (answerNumber);
		} else if (currentGame == "perimeterIrregularShapes")
		{

			perimeterIrregularShapes.wrongAnswer (answerNumber);
		} else if (currentGame == "areaSmallestGreatest")
		{

			areaSmallestGreatest.wrongAnswer (answerNumber);
		} else if (currentGame == "perimeterSmallestGreatest")
		{

			perimeterSmallestGreatest.wrongAnswer (answerNumber);
		} else if (currentGame == "identifyAngles")
		{

			identifyAngles.wrongAnswer (answerNumber);
		} else if (currentGame == "fahrenheit")
		{

			fahrenheit.wrongAnswer (answerNumber);
		} else if (currentGame == "celsius")
		{

			celsius.wrongAnswer (answerNumber);
		} else if (currentGame == "volume")
		{

			volume.wrongAnswer (answerNumber);

		}


	}
}
