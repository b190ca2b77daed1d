/*
 * Runs one question asking which decimal equals a proper fraction with a denominator up to 4,
 * shown both as text and as a tinted circle picture, with four answer bubbles. SetupQuestion
 * allocates fresh arrays, picks the fraction and rounds it to two places. It fills the other slots
 * with the decimals of other such fractions, stores the answer slot in answerVars2, queues audio,
 * and then calls createQuestion, createButtons and createFraction. correctAnswer and wrongAnswer
 * react to a touched bubble. The correct path pops the bubble, waits three seconds, destroys
 * everything and returns to GameDecider, while destroyObjects rebuilds a question at once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.ootii.Messages;
using TMPro;

public class FractionsToDecimals : MonoBehaviour {


	private GameDecider gameDecider;


	/// <summary>
	/// decimalsInstruction is the prefab for the question text; objects is shared by the answer
	/// bubbles and the fraction picture.
	/// </summary>
	public GameObject objects, objectText, choicesText, decimalsInstruction;
	public AnswerVars answerVars2;

	/// <summary>
	/// Sized 4, but only slot 0 is filled, holding the single fraction picture.
	/// </summary>
	private GameObject[] fraction;
	private SpriteRenderer[] fractionRenderer;


	/// <summary>
	/// Must hold six fraction pictures in the order createFraction indexes them.
	/// </summary>
	public List<Sprite> circleList = new List<Sprite>();
	public List<string> circleTextList = new List<string>();
	private GameObject character;

	private Animator anim;

	public Sprite buttons;

	private GameObject[] bubble;
	private GameObject[] bubbleText;
	private TextMeshPro[] bubbleTmp;
	private float[] choices;

	private float answer;

	private GameObject instructionsText;
	private TextMeshPro instructionsTmp;
	private int lowNumber = 1;
	private int highNumber = 100;

	private float firstNum;
	private float secondNum;
	private float finalAnswer;
	private int positionOfAnswer;

	private float num, num2;
	private float totalNum;



	void Start ()
	{


		gameDecider = gameObject.GetComponent<GameDecider>();

	}
	
	public void SetupQuestion()
	{
		// Randomly set the seed value.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

		// All arrays are reallocated every question, so nothing carries over from the previous
		// one.
		fraction = new GameObject[4]; 
		fractionRenderer = new SpriteRenderer[4]; 

		QuestionManager.setQuestionText ("Decimals and Fractions");

		bubble = new GameObject[4];
		bubbleText = new GameObject[4];
		bubbleTmp = new TextMeshPro[4];
		// -1 marks an unfilled slot; no fraction value here is negative, so the duplicate check
		// below never matches an empty slot.
		choices = new float[]{ -1, -1, -1, -1 };

		// Both numbers are 1 to 4; keeping only firstNum < secondNum leaves 1/2, 1/3, 2/3, 1/4,
		// 2/4 and 3/4.
		do {
			
			firstNum = UnityEngine.Random.Range (1, 5);
			secondNum = UnityEngine.Random.Range (1, 5);

		} while (firstNum > secondNum || firstNum==secondNum);



		answer = firstNum/secondNum;

		// Rounds to two places: 2/3 = 0.6667 becomes 0.67, 1/3 becomes 0.33, and 1/2 and 2/4 both
		// become 0.5.
		finalAnswer = Mathf.Round (answer * 100) / 100f;



		positionOfAnswer = UnityEngine.Random.Range (0, 4);

		for (int i = 0; i < 4; i++) {

			if (positionOfAnswer == i) {
			
				choices [i] = finalAnswer;

			} else {
				
				// Draws from the same six fractions until the rounded value differs from the
				// answer and from every filled slot. The six fractions give five distinct values,
				// so four remain beside any answer, enough for the three distractors.
				do {

					num = UnityEngine.Random.Range (1, 5);

					num2 = UnityEngine.Random.Range (1, 5);
				
					totalNum = UnityEngine.Mathf.Round ((num/num2)*100)/100f;

				} while (num > num2 || num==num2 || choices[0]==totalNum || choices[1]==totalNum || choices[2]==totalNum || choices[3]==totalNum || totalNum==finalAnswer);

				choices [i] = totalNum;

			}

		}

		// Stores the slot index, which createButtons also gives to that bubble's
		// NewTouch.answerNumber.
		answerVars2.correctAnswer = positionOfAnswer;

		// Index into audios for the spoken fraction, ordered 1/2, 1/3, 2/3, 1/4, 2/4, 3/4.
		int num3 = 0;
		string[] audios = new string[]{ "one-half", "one-third", "two-thirds", "one-fourth", "two-fourths", "three-fourths" };


		if (firstNum == 1 && secondNum == 2) {

			num3 = 0;


		} else if (firstNum == 1 && secondNum == 3) {

			num3 = 1;

		
		} else if (firstNum == 2 && secondNum == 3) {

			num3 = 2;


		} else if (firstNum == 1 && secondNum == 4) {

			num3 = 3;


		} else if (firstNum == 2 && secondNum == 4) {

			num3 = 4;


		} else if (firstNum == 3 && secondNum == 4) {

			num3 = 5;


		}
		print (num.ToString () + " " + num2.ToString ());

		QuestionAnswerAudio.queQuestion ("fractionsToDecimals", audios [num3], null, null, null);
		StartCoroutine (QuestionAnswerAudio.playQuestion ());





		createQuestion ();
		createButtons ();
		createFraction (firstNum, secondNum);

       
	}

	private void createFraction(float numerator, float denominator)
	{
		// Maps the fraction to a circleList index. This order differs from the audio list: 1/4 is
		// at 2 and 2/3 is at 3.
		int fractionNumber = 0;
		print (numerator+" "+denominator);
		if (numerator == 1 && denominator == 2) {
		
			fractionNumber = 0;

		} else if (numerator == 1 && denominator == 3) {
		
			fractionNumber = 1;

		} else if (numerator == 2 && denominator == 3) {

			fractionNumber = 3;

		} else if (numerator == 1 && denominator == 4) {

			fractionNumber = 2;

		} else if (numerator == 2 && denominator == 4) {

			fractionNumber = 4;


		} else if (numerator == 3 && denominator == 4) {

			fractionNumber = 5;


		}

		int i = 0;

		fraction [i] = Instantiate (objects, new Vector3 (0, 0, 0), Quaternion.identity);
		fractionRenderer [i] = fraction [i].GetComponent<SpriteRenderer> ();
		fractionRenderer [i].sprite = circleList [fractionNumber];
		fraction [i].transform.position = new Vector3 (5.1f, 2.5f, 0f);
		fraction [i].AddComponent<BoxCollider2D> ();

		// Makes the picture touchable too, reporting button 0 under the game name "fraction".
		fraction [i].AddComponent<NewTouch> ();
			NewTouch fractionTouch = fraction [i].GetComponent<NewTouch> ();
			fractionTouch.numberBtn = i;
			fractionTouch.currentGame = "fraction";

		// Range(1, 4) returns 1 to 3, so the picture is tinted red, green or blue.
		int num=UnityEngine.Random.Range(1,4);
		if (num == 1) {

			fractionRenderer [i].color = new Color (1f, 0f, 0f, 1f);
		
		} else if (num == 2) {

			fractionRenderer [i].color = new Color (0f, 1f, 0f, 1f);

		} else if (num == 3) {

			fractionRenderer [i].color = new Color (0f, 0f, 1f, 1f);

		} else if (num == 4) {

			fractionRenderer [i].color = new Color (1f, 0f, 1f, 1f);

		}

	}

	private void createQuestion()
	{


		instructionsText = Instantiate (decimalsInstruction, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro> ();
		// firstNum and secondNum hold whole values, so the text reads, for example, 3/4.
		instructionsTmp.text = "Which decimal is the same as " + firstNum.ToString () + "/" + secondNum.ToString () + "?";
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5.1f, 4.5f, 0f);




	}

	private void createButtons()
	{


		for (int i = 0; i < 4; i++) {

	
			bubble [i] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer sr = bubble [i].GetComponent<SpriteRenderer> ();
			sr.sprite = buttons;
			sr.sortingLayerName = "object";
			sr.sortingOrder = 1;
			if (i < 2) {
			
				// Two rows of two, 6.1 apart: the first column sits at x 2.1 and the second at x
				// 8.2, with the upper row at y 5.32 and the lower row at 2.53.
				bubble [i].transform.position = new Vector3 (-4f + 6.1f * (i + 1), 5.32f, 0f);

			} else {
			
				bubble [i].transform.position = new Vector3 (-4f + 6.1f * ((i-2) + 1), 2.53f, 0f);
			}
		
			// Doubles the touch area relative to the RectTransform size.
			bubble [i].GetComponent<BoxCollider2D> ().size = new Vector3(bubble [i].GetComponent<RectTransform> ().rect.width*2, bubble [i].GetComponent<RectTransform> ().rect.height*2, -1f);
			bubble [i].AddComponent<NewTouch> ();
			NewTouch tempScript = bubble [i].GetComponent<NewTouch> ();
			tempScript.answerNumber = i;
			tempScript.currentGame = "fractionsToDecimals";
			bubbleText [i] = Instantiate (choicesText, new Vector3 (0f, 0f, 0f), Quaternion.identity);
			bubbleTmp [i] = bubbleText [i].GetComponent<TextMeshPro> ();
		
				// Pads one-decimal values to two places. Of the values this game produces, only
				// 0.5 matches and shows as 0.50; values such as 0.25 or 0.33 print unchanged.
				if (choices [i] == 0.1f || choices [i] == 0.2f || choices [i] == 0.3f || choices [i] == 0.4f || choices [i] == 0.5f || choices [i] == 0.6f || choices [i] == 0.7f || choices [i] == 0.8f || choices [i] == 0.9f) {
				
					bubbleTmp [i].text = choices [i].ToString () + "0" ;

				} else {

					bubbleTmp [i].text = choices [i].ToString ();

				}
			
			bubbleTmp [i].fontSize = 4.5f;
			bubbleTmp [i].color = Color.black;
			bubbleTmp [i].sortingOrder = 1;
			bubbleText [i].transform.position = new Vector3 (bubble [i].transform.position.x, bubble [i].transform.position.y, -0.1f);
			bubbleText [i].transform.parent = bubble [i].transform;
		}

	}

	public void wrongAnswer(int num)
	{
	
		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0f);
		iTween.MoveTo (bubble [num], iTween.Hash ("y", -5.17f, "time", 2f));

	}


	/// <summary>
	/// Half a second into the one-second enlarge tween, hides the chosen bubble, plays a blast
	/// where it stands, and hides the others, which are still falling.
	/// </summary>
	public IEnumerator bubblePop(int num){

		yield return new WaitForSeconds (0.5f);
		bubble [num].SetActive (false);
		StartCoroutine(ParticleManager.playParticle("blast",bubble [num].transform.position,0));
		for (int i = 0; i < bubble.Length; i++) {


			if (i != num) {

				bubble [i].SetActive(false);	

			}

		}


	}

	public void correctAnswer(int num)
	{

		for (int i = 0; i < bubble.Length; i++) {


			if (i == num) {

				// The chosen bubble grows to 1.2 times its size while the others fall; bubblePop
				// later hides all four.
				iTween.ScaleTo (bubble [i], iTween.Hash ("x", 1.2f, "y", 1.2f, "default", .1,"time", 1f));
				StartCoroutine (bubblePop (num));


			} else {

				iTween.MoveTo (bubble [i], iTween.Hash ("y", -5.17f, "time", 2f));
			}

		}


		MessageDispatcher.SendMessage (this, "CORRECTANSWER", 1, 0f);

		// Runs three seconds later, after the falls and the pop have finished.
		StartCoroutine (delayedDestroyObjects());


	}

	/// <summary>
	/// Immediate teardown, including the fraction picture, followed at once by a new question,
	/// without sending QUESTIONOVER or calling GameDecider.
	/// </summary>
	public void destroyObjects()
	{
		Debug.Log ("Destroy fired");

		Destroy (instructionsText);
		Destroy (instructionsTmp);
		Destroy (fraction [0]);
		Destroy (fractionRenderer [0]);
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
		Destroy (fraction [0]);
		Destroy (fractionRenderer [0]);
		for (int i = 0; i < bubble.Length; i++) {

			Destroy (bubble [i]);
			Destroy (bubbleText [i]);
			Destroy (bubbleTmp [i]);

		}

		// Announces the end of the question; finishQuestion and decideWhichGame then run in that
		// order.
		MessageDispatcher.SendMessage (this, "QUESTIONOVER", 1f, 0);

		gameDecider.finishQuestion ();
		gameDecider.decideWhichGame ();
	}
}
