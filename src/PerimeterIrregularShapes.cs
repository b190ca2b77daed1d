/*
 * Builds and runs one multiple-choice perimeter question. SetupQuestion draws side lengths and
 * sums them into the answer. It puts that answer at a random slot of a four-slot choices array,
 * fills the other slots with distinct distractors, records the slot on answerVars2 and queues the
 * audio. It then calls createQuestion, createShape and createButtons, which spawn the prompt, the
 * labelled shape and four tappable buttons from the shared fields. After a correct tap,
 * delayedDestroyObjects clears the scene and hands control to GameDecider, while destroyObjects
 * clears it and sets up a new question of this kind at once.
 */
using UnityEngine;
using System.Collections;
using System;
using com.ootii.Messages;

using Random=UnityEngine.Random;

public class PerimeterIrregularShapes : MonoBehaviour {

	/// <summary>
	/// Fetched from this same GameObject in Start; delayedDestroyObjects calls it to end the
	/// question, so Start must have run before a correct answer finishes.
	/// </summary>
	GameDecider gameDecider;

	public AnswerVars answerVars2;
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;

	GameObject instructionsText;
	TMPro.TextMeshPro instructionsTmp;

	/// <summary>
	/// Bounds for firstNum; the int form of Random.Range excludes the upper bound, so firstNum
	/// falls from 25 to 79.
	/// </summary>
	int lowNumber = 25;
	int highNumber = 80;

	int firstNum;
	int secondNum;
	int thirdNum;
	int fourthNum;
	int fifthNum;

	/// <summary>
	/// Sized 3 here, but SetupQuestion replaces all three arrays with four slots, one per choice,
	/// before createButtons loops over button.Length.
	/// </summary>
	GameObject[] button = new GameObject[3]; 
	GameObject[] buttonText = new GameObject[3];
	TMPro.TextMeshPro[] buttonTmp = new TMPro.TextMeshPro[3];

	int answer;
	/// <summary>
	/// Slot i holds the value shown on button i, so the answer's index here is the one stored in
	/// answerVars2.correctAnswer.
	/// </summary>
	int[] choices = new int[4];

	int questionNum;

	public Sprite buttonImage;
	public Sprite shapeImage;
	public Sprite shapeImage2;
	GameObject shape;
	GameObject value;
	GameObject value2;
	GameObject value3;
	GameObject value4;
	GameObject value5;

	TMPro.TextMeshPro valueTmp;
	TMPro.TextMeshPro valueTmp2;
	TMPro.TextMeshPro valueTmp3;
	TMPro.TextMeshPro valueTmp4;
	TMPro.TextMeshPro valueTmp5;

	int shapeKind;

	int positionOfAnswer;

	void Start () {
		gameDecider = gameObject.GetComponent<GameDecider>();
	}

	
	public void SetupQuestion (){
		// Reseeds from the clock before each question; the cast to int keeps only the low 32 bits
		// of the tick count.
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		QuestionManager.setQuestionText("Tap the correct answer");

		button = new GameObject[4]; 
		buttonText = new GameObject[4];
		buttonTmp = new TMPro.TextMeshPro[4];
		// -1 marks an unfilled slot. Distractors are never negative, so the duplicate check
		// cannot match an empty slot.
		choices = new int[]{-1,-1,-1,-1};

		// Chooses the layout: 0 is a three-sided shape drawn with shapeImage, 1 a five-sided one
		// drawn with shapeImage2. This method and createShape both branch on it, and it is set to
		// 1 here, so each question takes the five-value branch.
		shapeKind = 1;

		if (shapeKind == 0){

			// The range for thirdNum holds a single value, so thirdNum is always firstNum + 4 and
			// the loop repeats only when secondNum also lands there. For example, 30, 36 and 34
			// give a perimeter of 100.
			do{
				firstNum = UnityEngine.Random.Range(lowNumber, highNumber);
				secondNum = UnityEngine.Random.Range(firstNum + 3, firstNum + 10);
				thirdNum = UnityEngine.Random.Range(firstNum + 4, firstNum + 5);

				answer = firstNum + secondNum + thirdNum;
			}while(firstNum == secondNum || firstNum == thirdNum || secondNum == thirdNum);



		} else {

			// thirdNum is always below secondNum and fifthNum never below firstNum, so some pairs
			// cannot collide. Pairs that can, such as fourthNum equal to secondNum, force a
			// redraw, so in effect fourthNum and fifthNum land 1 to 9 above their base.
			do{
				// secondNum is below firstNum and thirdNum is below secondNum. fourthNum starts at
				// secondNum and fifthNum starts at firstNum, each at most 9 higher. For example,
				// 40, 35, 28, 39 and 45 give a perimeter of 187.
				firstNum = UnityEngine.Random.Range(lowNumber, highNumber);
				secondNum = UnityEngine.Random.Range(firstNum - 10, firstNum);
				thirdNum = UnityEngine.Random.Range(secondNum - 10, secondNum);
				fourthNum = UnityEngine.Random.Range(secondNum, secondNum + 10);
				fifthNum = UnityEngine.Random.Range(firstNum, firstNum + 10);

				answer = firstNum + secondNum + thirdNum + fourthNum + fifthNum;
			}while(firstNum == secondNum || firstNum == thirdNum || firstNum == fourthNum || firstNum == fifthNum 
				|| secondNum == thirdNum || secondNum == fourthNum || secondNum == fifthNum || thirdNum == fourthNum 
				|| thirdNum == fifthNum || fourthNum == fifthNum);

		}

		// Gives 0 to 3, one slot per button.
		positionOfAnswer = UnityEngine.Random.Range(0,4);

		// The answer slot may come after a distractor, so the answer is checked separately.
		// Checking the filled slots keeps all four values different. Distractors lie within 20 of
		// the answer, so it is not the only large value.
		for(int i = 0; i < 4; i++){
			int wrongAnswer;	

			if(positionOfAnswer == i){
				choices[i] = answer;
			}else{
				do{
					// The upper bound is exclusive, so each distractor falls from answer - 20 to
					// answer + 20; with an answer of 187 that is 167 to 207.
					wrongAnswer = UnityEngine.Random.Range(answer - 20, answer + 21);
				}while(wrongAnswer == answer || wrongAnswer == choices[0] || wrongAnswer == choices[1] 
					|| wrongAnswer == choices[2] || wrongAnswer == choices[3]);
				choices[i] = wrongAnswer;
			}
			
		}

		//Give obj an int
		answerVars2.correctAnswer = positionOfAnswer;

		// The audio is queued by key and run as a coroutine owned by this component, so it stops
		// if this component is disabled or destroyed.
		QuestionAnswerAudio.queQuestion("perimeterShape", null, null, null, null);
		StartCoroutine(QuestionAnswerAudio.playQuestion());

		// createShape reads the side values and shapeKind and createButtons reads choices, so
		// these calls must come after the drawing above.
		createQuestion();
		createShape();
		createButtons();

	}


	/// <summary>
	/// Spawns the prompt from the objectText prefab and then moves it above the shape; auto sizing
	/// is turned off so the fixed 4.5 font size holds.
	/// </summary>
	void createQuestion (){
		instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro>();
		instructionsTmp.text = "What is the perimeter of the shape?";
		instructionsTmp.enableAutoSizing = false;
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3(5.1f, 6f, 0f);
	}


	/// <summary>
	/// Spawns the shape sprite and one label per side value. The shape is moved to (5, 4.5) before
	/// any label is made, because every label position is an offset from the shape's final
	/// position. The labels shown must match the values SetupQuestion drew for the same shapeKind.
	/// </summary>
	void createShape(){
		if(shapeKind == 0){
			shape = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer shapeSprite = shape.GetComponent<SpriteRenderer>();
			shapeSprite.sprite = shapeImage;
			shapeSprite.color = Color.blue;
			shape.transform.position = new Vector3(5f, 4.5f , 0f);

			value = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp = value.GetComponent<TMPro.TextMeshPro>();
			valueTmp.text = firstNum + " cm";	
			valueTmp.fontSize = 4f;
			valueTmp.color = Color.black;
			value.transform.position = new Vector3(shape.transform.position.x + 1.1f, (shape.transform.position.y +1.1f), 0f);

			value2 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp2 = value2.GetComponent<TMPro.TextMeshPro>();
			valueTmp2.text = secondNum + " cm";	
			valueTmp2.fontSize = 4f;
			valueTmp2.color = Color.black;
			value2.transform.position = new Vector3(shape.transform.position.x - 1.5f, shape.transform.position.y, 0f);

			value3 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp3 = value3.GetComponent<TMPro.TextMeshPro>();
			valueTmp3.text = thirdNum + " cm";	
			valueTmp3.fontSize = 4f;
			valueTmp3.color = Color.black;
			value3.transform.position = new Vector3(shape.transform.position.x + 0.75f, (shape.transform.position.y - 0.75f), 0f);
			
		}

		// Five labels, one per side of the shapeImage2 outline; value4 and value5 are only filled
		// in this branch.
		if(shapeKind == 1){
			shape = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer shapeSprite = shape.GetComponent<SpriteRenderer>();
			shapeSprite.sprite = shapeImage2;
			shapeSprite.color = Color.blue;
			shape.transform.position = new Vector3(5f, 4.5f , 0f);

			value = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp = value.GetComponent<TMPro.TextMeshPro>();
			valueTmp.text = firstNum + " cm";	
			valueTmp.fontSize = 4f;
			valueTmp.color = Color.black;
			value.transform.position = new Vector3(shape.transform.position.x + 1f, (shape.transform.position.y + 1.1f), 0f);

			value2 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp2 = value2.GetComponent<TMPro.TextMeshPro>();
			valueTmp2.text = secondNum + " cm";	
			valueTmp2.fontSize = 4f;
			valueTmp2.color = Color.black;
			value2.transform.position = new Vector3(shape.transform.position.x + 1.95f, (shape.transform.position.y - 0.5f), 0f);

			value3 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp3 = value3.GetComponent<TMPro.TextMeshPro>();
			valueTmp3.text = thirdNum + " cm";	
			valueTmp3.fontSize = 4f;
			valueTmp3.color = Color.black;
			value3.transform.position = new Vector3(shape.transform.position.x + 1.4f, (shape.transform.position.y - 1.25f), 0f);

			value4 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp4 = value4.GetComponent<TMPro.TextMeshPro>();
			valueTmp4.text = fourthNum + " cm";	
			valueTmp4.fontSize = 4f;
			valueTmp4.color = Color.black;
			value4.transform.position = new Vector3(shape.transform.position.x - 0.5f, (shape.transform.position.y - 1.3f), 0f);

			value5 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			valueTmp5 = value5.GetComponent<TMPro.TextMeshPro>();
			valueTmp5.text = fifthNum + " cm";	
			valueTmp5.fontSize = 4f;
			valueTmp5.color = Color.black;
			value5.transform.position = new Vector3(shape.transform.position.x - 1.5f, (shape.transform.position.y + 0.25f), 0f);
			
		}

	}



	/// <summary>
	/// Places the buttons in a row at y = 2 with x = -0.9 + 2.4 * (i + 1), so slots 0 to 3 sit at
	/// 1.5, 3.9, 6.3 and 8.7. Each collider is twice as wide as the rect and as tall. NewTouch gets
	/// slot i, which lines up with choices[i] and with answerVars2.correctAnswer.
	/// </summary>
	void createButtons (){
		for (int i = 0; i < button.Length; i++) {
			button [i] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer buttonSprite = button [i].GetComponent<SpriteRenderer> ();
			buttonSprite.sprite = buttonImage;
			button[i].GetComponent<BoxCollider2D>().size = new Vector3(button[i].GetComponent<RectTransform>().rect.width * 2, button[i].GetComponent<RectTransform>().rect.height, -1f);
			button[i].AddComponent<NewTouch>();
			NewTouch answerMode = button[i].GetComponent<NewTouch>();
			answerMode.answerNumber = i;
			answerMode.currentGame = "perimeterIrregularShapes";
			button[i].transform.position = new Vector3(-0.9f + (2.4f * (i+1)), 2f , 0f);

			buttonText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			buttonTmp[i] = buttonText[i].GetComponent<TMPro.TextMeshPro>();
			buttonTmp[i].text = choices[i].ToString() + " cm";
			buttonTmp[i].fontSize = 4f;
			buttonTmp[i].sortingOrder = 1;
			// The label sits slightly in front of the button and draws at sorting order 1 so it
			// shows above the sprite. Parenting it to the button makes it follow the tweens and go
			// with the button when that is destroyed.
			buttonText[i].transform.position = new Vector3(button[i].transform.position.x, button[i].transform.position.y, -0.1f);
			buttonText[i].transform.parent = button[i].transform;

		}
	}


	/// <summary>
	/// Sends WRONGANSWER and drops only the tapped button to y -5.17 over two seconds; the other
	/// buttons stay where they are.
	/// </summary>
	public void wrongAnswer(int num){
		MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
		iTween.MoveTo(button[num], iTween.Hash("y", -5.17f,"time", 2f));
	}


	/// <summary>
	/// Sends CORRECTANSWER, drops every other button, enlarges the tapped one to 1.2 and slides it
	/// to x = 5, where a particle blast plays. It then starts delayedDestroyObjects, whose
	/// three-second wait outlasts the two-second and one-second tweens.
	/// </summary>
	public void correctAnswer(int num){

		MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);
		for(int i = 0; i < button.Length; i++){
			if(i != num){
				iTween.MoveTo(button[i], iTween.Hash("y", -5.17f,"time", 2f)); 
			}else{
				iTween.ScaleTo(button[i], iTween.Hash("x", 1.20f, "y", 1.2f, "default", 0.1, "time", 1f));
				iTween.MoveTo(button[i], iTween.Hash("x", 5f, "default", 0.1, "time", 1f));
				StartCoroutine(ParticleManager.playParticle("blast", new Vector3(5f, button[num].transform.position.y, 0), 0));
			}
		
		}
		
		StartCoroutine(delayedDestroyObjects());
	}


	/// <summary>
	/// Clears every spawned object and then calls SetupQuestion, so a new question of this kind
	/// follows without going through GameDecider. The Destroy calls must come first, because
	/// SetupQuestion overwrites these fields with new objects and the old ones could no longer be
	/// reached.
	/// </summary>
	public void destroyObjects(){
		Debug.Log ("Destroy fired");
		Destroy(instructionsText);
		Destroy(instructionsTmp);
		Destroy(shape);
		Destroy(shape);
		Destroy(value);
		Destroy(valueTmp);
		Destroy(value2);
		Destroy(valueTmp2);
		Destroy(value3);
		Destroy(valueTmp3);
		Destroy(value4);
		Destroy(valueTmp4);
		Destroy(value5);
		Destroy(valueTmp5);

		for (int i = 0; i < button.Length; i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);

		}
		SetupQuestion();
	}


	/// <summary>
	/// Waits three seconds, then removes the same objects as destroyObjects. It sends QUESTIONOVER
	/// and lets GameDecider close this question and pick the next game; nothing here spawns a new
	/// question itself.
	/// </summary>
	public IEnumerator delayedDestroyObjects(){
		
		yield return new WaitForSeconds(3f);	
		Debug.Log ("Destroy fired");
		Destroy(instructionsText);
		Destroy(instructionsTmp);
		Destroy(shape);
		Destroy(shape);
		Destroy(value);
		Destroy(valueTmp);
		Destroy(value2);
		Destroy(valueTmp2);
		Destroy(value3);
		Destroy(valueTmp3);
		Destroy(value4);
		Destroy(valueTmp4);
		Destroy(value5);
		Destroy(valueTmp5);

		for (int i = 0; i < button.Length; i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);

		}
		MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1.5f, 0);
		gameDecider.finishQuestion();
		gameDecider.decideWhichGame();
	}

	
}
