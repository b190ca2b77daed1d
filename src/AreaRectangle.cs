/*
 * Builds and runs one multiple-choice question about the area of a rectangle, then clears it and
 * hands control back to the game flow. SetupQuestion draws two side lengths whose product is at
 * most 100, then fills four answer slots with that product and three distinct distractors. It then
 * calls createQuestion to draw the labelled shape and createButtons to build one tappable button
 * per slot. Touches reach wrongAnswer or correctAnswer by slot index. A correct answer animates
 * the buttons and, after three seconds, delayedDestroyObjects removes everything and asks
 * gameDecider for the next game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using com.ootii.Messages;

public class AreaRectangle : MonoBehaviour {
	/// <summary>
	/// Looked up on this same GameObject in Start, so Start must have run before
	/// delayedDestroyObjects reaches finishQuestion.
	/// </summary>
	GameDecider gameDecider;
	public AnswerVars answerVars2;
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;
	GameObject instructionsText;
	TextMeshPro instructionsTmp;
	/// <summary>
	/// firstNum labels the top and bottom edges and secondNum the left and right edges; answer
	/// holds their product.
	/// </summary>
	int firstNum, secondNum, answer, questionNum;
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so drawn values run from 1 to 99, while
	/// highNumber also caps the product at 100.
	/// </summary>
	int lowNumber = 1;
	int highNumber = 100;
	public Sprite buttonImage;
	public Sprite shapeImage;

	GameObject shape;
	GameObject value;
	GameObject value2;
	GameObject value3;
	GameObject value4;
	TextMeshPro valueTmp;
	TextMeshPro valueTmp2;
	TextMeshPro valueTmp3;
	TextMeshPro valueTmp4;

	/// <summary>
	/// These start at length 3, but SetupQuestion replaces them with four-element arrays before
	/// createButtons loops over button.Length, so four buttons are built.
	/// </summary>
	GameObject[] button = new GameObject[3];
	GameObject[] buttonText = new GameObject[3];
	TextMeshPro[] buttonTmp = new TextMeshPro[3];
	int positionOfAnswer;
	int[] choices = new int[4];

	void Start () {
        gameDecider = gameObject.GetComponent<GameDecider>();	
	}

	public void SetupQuestion(){
		
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

		QuestionManager.setQuestionText ("Tap the correct answer");
		button = new GameObject[4];
		buttonText = new GameObject[4];
		buttonTmp = new TextMeshPro[4];
		// -1 marks an unfilled slot; no drawn value can be negative, so the distractor loop's
		// comparison against all four slots is only against values already placed.
		choices = new int[]{-1,-1,-1,-1};

		// Redraws until firstNum is at least secondNum and the product stays within 100; for
		// example 12 and 8 gives 96 and is kept, while 8 and 12 is redrawn.
		do{
			firstNum = UnityEngine.Random.Range(lowNumber, highNumber);
			secondNum = UnityEngine.Random.Range(lowNumber, highNumber);
		}while(firstNum < secondNum || firstNum * secondNum > highNumber);

		answer = firstNum * secondNum;
		// Range(0, 4) yields 0 to 3, the index of the button that will carry the correct area.
		positionOfAnswer = UnityEngine.Random.Range(0, 4);

		for (int a = 0; a < 4; a++) {
			if (positionOfAnswer == a) {
				choices [a] = answer;
			} else {
				int rand;
				// Each distractor is redrawn until it differs from the answer and from every slot
				// already filled, so all four choices are distinct.
				do {
					rand = UnityEngine.Random.Range(lowNumber, highNumber);
				} while (rand == answer || rand == choices[0] || rand == choices[1]
					|| rand == choices[2] || rand == choices[3]);
				choices[a] = rand;
			}
		}
		// The stored index matches the answerNumber given to the button at the same position in
		// createButtons.
		answerVars2.correctAnswer = positionOfAnswer;

		QuestionAnswerAudio.queQuestion ("areaShape", null, null, null, null);
		StartCoroutine (QuestionAnswerAudio.playQuestion ());

		// createButtons reads choices, so both calls must follow the filling loop above.
		createQuestion ();
		createButtons ();
	}

	private void createQuestion(){
		print(firstNum);
		instructionsText = Instantiate (objectText, new Vector3 (0, 0, 0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro> ();
		instructionsTmp.text = "What is the area of the shape?";
		instructionsTmp.enableAutoSizing = false;
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5.1f, 6f, 0f);

		shape = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
		SpriteRenderer spriteRenderShape = shape.GetComponent<SpriteRenderer>();
		spriteRenderShape.sprite = shapeImage;
		spriteRenderShape.color = Color.blue;
		shape.transform.position = new Vector3 (5f, 4.4f, 0f);
		shape.transform.localScale = new Vector3(0.75f, 0.75f, 0f);

		value = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
		valueTmp = value.GetComponent<TextMeshPro> ();
		valueTmp.text = firstNum.ToString() + " cm";
		valueTmp.fontSize = 4f;
		valueTmp.color = Color.black;
		// The two firstNum labels sit 1.25 units above and below the shape, and the secondNum
		// labels 2.7 units to its left and right.
		value.transform.position = new Vector3 (5f, shape.transform.position.y+1.25f, 0f);

		value2 = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
		valueTmp2 = value2.GetComponent<TextMeshPro> ();
		valueTmp2.text = firstNum.ToString() + " cm";
		valueTmp2.fontSize = 4f;
		valueTmp2.color = Color.black;
		value2.transform.position = new Vector3 (5f, shape.transform.position.y-1.25f, 0f);

		value3 = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
		valueTmp3 = value3.GetComponent<TextMeshPro> ();
		valueTmp3.text = secondNum.ToString() + " cm";
		valueTmp3.fontSize = 4f;
		valueTmp3.color = Color.black;
        value3.transform.position = new Vector3(shape.transform.position.x-2.7f, shape.transform.position.y, 0f);


		value4 = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
		valueTmp4 = value4.GetComponent<TextMeshPro> ();
		valueTmp4.text = secondNum.ToString() + " cm";
		valueTmp4.fontSize = 4f;
		valueTmp4.color = Color.black;
        value4.transform.position = new Vector3(shape.transform.position.x + 2.7f, shape.transform.position.y, 0f);
	}

	private void createButtons(){
		for (int a = 0; a < button.Length; a++) {
			button [a] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer spriteRender = button [a].GetComponent<SpriteRenderer> ();
			spriteRender.sprite = buttonImage;
			// The collider is twice the RectTransform width, widening the tap area horizontally.
			button[a].GetComponent<BoxCollider2D>().size = new Vector3(button[a].GetComponent<RectTransform>().rect.width * 2
				,button[a].GetComponent<RectTransform>().rect.height, -1);

			button [a].AddComponent<NewTouch> ();
			NewTouch touch = button [a].GetComponent<NewTouch> ();
			touch.answerNumber = a;
			touch.currentGame = "areaRectangle";

			// Spaces the buttons 2.4 units apart: a = 0, 1, 2, 3 gives x = 1.5, 3.9, 6.3, 8.7, all
			// at y = 2.
			button [a].transform.position = new Vector3 ((-0.9f + (2.4f*(a+1))) ,2f , 0f);

			buttonText[a] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			buttonTmp[a] = buttonText[a].GetComponent<TextMeshPro> ();
			buttonTmp[a].text = choices[a].ToString()+" sq cm";
			buttonTmp [a].fontSize = 3.5f;
			buttonTmp [a].sortingOrder = 1;
			buttonText [a].transform.position = new Vector3 (button[a].transform.position.x, button[a].transform.position.y,-0.1f);
			// Parenting makes the label follow the button when it is moved or scaled.
			buttonText [a].transform.parent = button [a].transform;
		}
	}

	/// <summary>
	/// Drops only the tapped button below the view over two seconds, leaving the others available
	/// for another try.
	/// </summary>
	public void wrongAnswer(int num){
		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0);
		iTween.MoveTo(button[num], iTween.Hash("y", -5.17f, "time", 2f));
	}

	/// <summary>
	/// Every other button falls away, while the chosen one grows to 1.2 and slides to x = 5, where
	/// the particle burst plays at its current height.
	/// </summary>
	public void correctAnswer(int num){
		MessageDispatcher.SendMessage (this, "CORRECTANSWER", 1, 0);
		for(int a = 0; a < button.Length; a++){
			if (a != num) {
				iTween.MoveTo (button [a], iTween.Hash ("y", -5.17f, "time", 2f));
			}else{
				iTween.ScaleTo(button[a], iTween.Hash("x",1.2f, "y", 1.2f, "default", 0.1,"time", 1f));
				iTween.MoveTo(button[a], iTween.Hash("x", 5f, "default", 0.1, "time", 1f));
				StartCoroutine(ParticleManager.playParticle ("blast", new Vector3(5f, button[num].transform.position.y, 0f), 0));
			}
		}
		StartCoroutine(delayedDestroyObjects ());
	}

	/// <summary>
	/// Removes the question immediately and builds a fresh one in this same component, without
	/// going through gameDecider.
	/// </summary>
	public void destroyObjects(){
		Debug.Log("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		Destroy (shape);
		Destroy (shape);
		Destroy (value);
		Destroy (valueTmp);
		Destroy (value2);
		Destroy (valueTmp2);
		Destroy (value3);
		Destroy (valueTmp3);
		Destroy (value4);
		Destroy (valueTmp4);
		for (int a = 0; a < button.Length; a++) {
			Destroy (button [a]);
			Destroy (buttonText [a]);
			Destroy (buttonTmp [a]);
		}
		SetupQuestion();
	}

	/// <summary>
	/// The three-second wait lets the correctAnswer tweens and particles finish before the objects
	/// disappear; gameDecider then closes the question and chooses the next game.
	/// </summary>
	public IEnumerator delayedDestroyObjects(){
		yield return new WaitForSeconds (3f);
		Debug.Log("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		Destroy (shape);
		Destroy (shape);
		Destroy (value);
		Destroy (valueTmp);
		Destroy (value2);
		Destroy (valueTmp2);
		Destroy (value3);
		Destroy (valueTmp3);
		Destroy (value4);
		Destroy (valueTmp4);
		for (int a = 0; a < button.Length; a++) {
			Destroy (button [a]);
			Destroy (buttonText [a]);
			Destroy (buttonTmp [a]);
		}
		MessageDispatcher.SendMessage (this, "QUESTIONOVER", 1.5f, 0);
		gameDecider.finishQuestion();
		gameDecider.decideWhichGame();
	}
}
