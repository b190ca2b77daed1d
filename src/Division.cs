/*
 * Builds and runs one whole-number division question with seven answer bubbles. SetupQuestion
 * picks an exactly divisible pair and chooses a question form. It places the answer in a random
 * slot among distractors, records that slot in answerVars2, queues the audio, and then calls
 * createQuestion and createButtons to spawn the text and bubbles. A touched bubble leads to
 * wrongAnswer or correctAnswer. The correct path animates, waits three seconds in
 * delayedDestroyObjects, removes everything and hands control to GameDecider, while destroyObjects
 * tears down and immediately builds a new question.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.ootii.Messages;
using TMPro;

public class Division : MonoBehaviour {

	/// <summary>
	/// Fetched from this same GameObject in Start and used only when a question ends, so Start must
	/// run before the first correct answer completes.
	/// </summary>
	private GameDecider gameDecider;
	private GameObject gameManager;
	private GameObject questionText;
	private QuestionManager questionManager;
	public AnswerVars answerVars2;

	public GameObject objects, objectText, choicesText;
	private GameObject instructionsText;


	private TextMeshPro instructionsTmp;
	private string question;
	private int randomQuestion;
	private int firstNum, secondNum, answer, finalAnswer;
	private string object2 = "marbles", changeVerb1, changeVerb2;
	private int positionOfAnswer;

	private int lowNumber = 1;
	private int highNumber = 500;
	public Sprite buttons;


	/// <summary>
	/// Parallel arrays: index i of bubble, bubbleText, bubbleTmp and choices all describe the same
	/// button, and i is the value given to that bubble's NewTouch.answerNumber.
	/// </summary>
	private GameObject[] bubble=new GameObject[7];
	private GameObject[] bubbleText=new GameObject[7];
	private TextMeshPro[] bubbleTmp=new TextMeshPro[7];
	private int[] choices=new int[7];


	void Start ()
	{
		gameDecider = gameObject.GetComponent<GameDecider>();

	}
	
	public void SetupQuestion()
	{
		// Randomly set the seed value.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		QuestionManager.setQuestionText ("Division");


		// Slot 0 to 6 for the correct choice; Range with int bounds excludes the maximum.
		positionOfAnswer = UnityEngine.Random.Range (0, 7);
		print (positionOfAnswer.ToString ());
		// Gives 0 to 5: 0, 1 and 2 are the three equation forms, and 3, 4 and 5 all give the word
		// problem.
		randomQuestion = UnityEngine.Random.Range (0, 6);


		// Redraws until firstNum divides exactly by secondNum with a quotient of at least 1. For
		// example, 84 and 12 pass (84 / 12 = 7, remainder 0), while 85 and 12 or 12 and 84 are
		// rejected. secondNum is never 0 because both draws start at lowNumber.
		do{
			firstNum = UnityEngine.Random.Range (lowNumber, highNumber);
			secondNum = UnityEngine.Random.Range (lowNumber, highNumber);

		}while(firstNum<secondNum || firstNum/secondNum<lowNumber || firstNum%secondNum>0);

		answer = firstNum / secondNum;

		// Each form hides a different number, so finalAnswer changes with it: for 84 / 12 = 7,
		// form 0 asks for 7, form 1 for 84, form 2 for 12, and the word problem for 7.
		if (randomQuestion == 0) {

			question = firstNum + " / " + secondNum + " = ? ";
			finalAnswer = answer;

		} else if (randomQuestion == 1) {

			question = "? / " + secondNum + " = " + answer;
			finalAnswer = firstNum;

		} else if (randomQuestion == 2) {

			question = firstNum  + " / ? = " + answer;
			finalAnswer = secondNum;

		} else if(randomQuestion==3 || randomQuestion==4 || randomQuestion==5 || randomQuestion==6) {

			question = "Lee bought " + firstNum + " " + object2 +". He shared them equally among his "+ secondNum + " friends. How many marbles did each friend receive?";
			finalAnswer = answer;

		}

		for (int i = 0; i < bubble.Length; i++) {

			if (positionOfAnswer == i) {

				choices [i] = finalAnswer;

			} else {

				// Distractors are any value from 1 to 499, redrawn until it differs from the
				// answer and from the bubbles before it.
				do {
					choices [i] = UnityEngine.Random.Range (lowNumber, highNumber);
				} while (choices [i] == finalAnswer || Array.IndexOf (choices, choices [i]) < i);

			}

		}

		// The slot index, not the numeric answer, is what gets stored as correct.
		answerVars2.correctAnswer = positionOfAnswer;

		QuestionAnswerAudio.queQuestion ("division", null, null,null,null);
		StartCoroutine (QuestionAnswerAudio.playQuestion ());






		// Both read question and choices, so they must run after those are filled above.
		createQuestion ();
		createButtons ();


	}

	private void createQuestion()
	{


		instructionsText = Instantiate (objectText, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro> ();
		instructionsTmp.text = question;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5f, 5.9f, 0f);



	}

	private void createButtons()
	{


		for (int i = 0; i < bubble.Length; i++) {


			bubble [i] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer sr = bubble [i].GetComponent<SpriteRenderer> ();
			sr.sprite = buttons;
			sr.sortingLayerName = "object";
			sr.sortingOrder = 1;
			if (i < 4) {

				// Four bubbles on the upper row, 2.25 apart: i = 0 sits at x 1.725 and i = 3 at x
				// 8.475.
				bubble [i].transform.position = new Vector3 (-0.525f + 2.25f * (i + 1), 4.05f, 0f);

			} else {

				// The remaining three go on the lower row, shifted right: i = 4 at x 2.95, i = 6
				// at x 7.45.
				bubble [i].transform.position = new Vector3 (0.7f + 2.25f * ((i-4) + 1), 2.17f, 0f);
			}
			// Enlarges the touch area to 1.5 times the RectTransform size.
			bubble [i].GetComponent<BoxCollider2D> ().size = new Vector3(bubble [i].GetComponent<RectTransform> ().rect.width*1.5f, bubble [i].GetComponent<RectTransform> ().rect.height*1.5f, -1f);
			bubble [i].AddComponent<NewTouch> ();
			NewTouch tempScript = bubble [i].GetComponent<NewTouch> ();
			tempScript.answerNumber = i;
			tempScript.currentGame = "division";
			bubbleText [i] = Instantiate (choicesText, new Vector3 (0f, 0f, 0f), Quaternion.identity);
			bubbleTmp [i] = bubbleText [i].GetComponent<TextMeshPro> ();
			bubbleTmp [i].text = choices [i].ToString ();
			bubbleTmp [i].fontSize = 4.5f;
			bubbleTmp [i].color = Color.black;
			bubbleTmp [i].sortingOrder = 1;
			bubbleText [i].transform.position = new Vector3 (bubble [i].transform.position.x, bubble [i].transform.position.y, -0.1f);
			// Parenting makes the label follow the bubble when iTween moves or scales it.
			bubbleText [i].transform.parent = bubble [i].transform;
		}

	}

	public void wrongAnswer(int num)
	{

		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0f);
		// Only the chosen bubble falls off screen; the question and other bubbles stay for another
		// try.
		iTween.MoveTo (bubble [num], iTween.Hash ("y", -5.17f, "time", 2f));

	}

	public void correctAnswer(int num)
	{


		MessageDispatcher.SendMessage (this, "CORRECTANSWER", 1, 0f);

		for (int i = 0; i < bubble.Length; i++) {


			if (i == num) {

				// The chosen bubble flies to (5, 3.55) and grows to 1.5 times its size while a
				// blast plays at that same point; the other bubbles fall away.
				iTween.MoveTo (bubble [i], iTween.Hash ("x", 5f, "y", 3.55f, "time", 1f, "easingType", "linear"));
				iTween.ScaleTo (bubble [i], iTween.Hash ("x", 1.5f, "y", 1.5f, "default", .1,"time", 1f));
				StartCoroutine(ParticleManager.playParticle("blast",new Vector3(5f, 3.55f, 0f),0));


			} else {

				iTween.MoveTo (bubble [i], iTween.Hash ("y", -5.17f, "time", 2f));
			}

		}


		// The three-second wait outlasts the two-second tweens above before the objects are
		// destroyed.
		StartCoroutine (delayedDestroyObjects());


	}

	/// <summary>
	/// Immediate teardown that starts the next division question directly, without sending
	/// QUESTIONOVER or calling GameDecider.
	/// </summary>
	public void destroyObjects()
	{
		Debug.Log ("Destroy fired");

		Destroy (instructionsText);
		Destroy (instructionsTmp);
		for (int i = 0; i < bubble.Length; i++) {
		
			Destroy (bubble [i]);
			Destroy (bubbleText [i]);
			Destroy (bubbleTmp [i]);

		}

		SetupQuestion ();


	}

	public IEnumerator delayedDestroyObjects()
	{
		yield return new WaitForSeconds (3);

		Debug.Log ("Destroy fired");

		Destroy (instructionsText);
		Destroy (instructionsTmp);
		for (int i = 0; i < bubble.Length; i++) {

			Destroy (bubble [i]);
			Destroy (bubbleText [i]);
			Destroy (bubbleTmp [i]);

		}

		// Announces the end of the question; finishQuestion and decideWhichGame then run in that
		// order.
		MessageDispatcher.SendMessage (this, "QUESTIONOVER", 1.5f, 0);

		gameDecider.finishQuestion ();
		gameDecider.decideWhichGame ();
	}
}
