/*
 * Runs one round of a "perimeter of a square" quiz on a Unity scene, building a blue square with
 * the same side length shown on all four edges and four tappable answer buttons. SetupQuestion
 * picks the side length, places the correct perimeter at a random button slot among three distinct
 * distractors, and records that slot in answerVars2 before it builds the visuals. A NewTouch
 * component on each button carries its slot index back to this script. After a tap, wrongAnswer
 * drops the tapped button, while correctAnswer animates all buttons and, three seconds later,
 * clears the scene and hands control back to GameDecider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;
using TMPro;

public class PerimeterSquare : MonoBehaviour {

	/// <summary>
	/// Fetched in Start from this same GameObject, so GameDecider must sit beside this component;
	/// only the delayed cleanup path uses it.
	/// </summary>
	GameDecider gameDecider;
	public AnswerVars answerVars2;

	//Game objects.
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;

	//Tools for the questions.
	GameObject instructionsText;
	TextMeshPro instructionsTmp;

	//Math stuff.
	int lowNumber = 1;
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so draws from these bounds land in 1..99.
	/// </summary>
	int highNumber = 100;
	int firstNum;
	int answer;
	int questionNum;

	//The button stuff.
	public Sprite buttonImage;
	/// <summary>
	/// Sized 3 here, but SetupQuestion replaces these arrays with 4-element ones before any button
	/// is built.
	/// </summary>
	GameObject[] button = new GameObject[3];
	GameObject[] buttonText = new GameObject[3];
	TextMeshPro[] buttonTmp = new TextMeshPro[3];

	//Shape stuff.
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
	int positionOfAnswer;
	/// <summary>
	/// choices[i] is the number printed on button i, so a slot index in choices is also a button
	/// index.
	/// </summary>
	int[] choices = new int[4];


	void Start () {
		gameDecider = gameObject.GetComponent<GameDecider>();
	}

	public void SetupQuestion() {
		// Reseeds Unity's generator from the clock on every question so that repeated rounds do
		// not replay one sequence.
		Random.seed = (int)System.DateTime.Now.Ticks;	

		//message
		QuestionManager.setQuestionText("Tap the correct answer"); 	  

		//array stuff.
		button = new GameObject[4];
		buttonText = new GameObject[4];
		buttonTmp = new TextMeshPro[4];
		// Unfilled slots hold -1, which the distractor loop can never draw, so they never block a
		// candidate.
		choices = new int[]{-1,-1,-1,-1};

		//Getting a question and answer.
		do {
			// Redraws until four sides fit under highNumber, so the side is 1..25 and the
			// perimeter is 4..100; for example, a side of 7 gives 28.
			firstNum = Random.Range(lowNumber,highNumber);
		} while (firstNum*4>highNumber);

		answer = firstNum*4;

		//Randomizing where the answer will be.
		positionOfAnswer = Random.Range(0,4);

		//Setting the answer choices.
		int choiceHolder = 0;
		// Three slots get random distractors in 1..99 and the fourth gets the answer, so the four
		// button values are always distinct.
		for (int i=0;i<4;i++) {
			if (positionOfAnswer == i) {
				choices[i] = answer;
			}
			else {
				// A candidate is rejected if it equals the answer or any value already placed,
				// even when the answer lands in a later slot.
				do {
					choiceHolder = Random.Range(lowNumber,highNumber);
				} while (choiceHolder==answer ||
					     choiceHolder==choices[0] ||
					     choiceHolder==choices[1] ||
					     choiceHolder==choices[2] ||
					     choiceHolder==choices[3]);
				choices[i] = choiceHolder;
			}
		}

		//The answer key, now that the answer has been set.
		answerVars2.correctAnswer = positionOfAnswer;


		//question and answer audio.
		QuestionAnswerAudio.queQuestion("perimeterSquare",null,null,null,null);
		// Audio is queued before it plays; the key passed in is the same game name the buttons
		// report.
		StartCoroutine(QuestionAnswerAudio.playQuestion());

		//Starting the game.
		createQuestion();
		// Must follow the filling of choices and the array resize above, because each button's
		// label is read from choices[i].
		createButtons();
	}	

	/// <summary>
	/// Builds the prompt, the square sprite and four side labels, all positioned in world space
	/// from fixed coordinates.
	/// </summary>
	void createQuestion() {
		print(firstNum);
		//Instructions text.
		instructionsText = Instantiate(objectText, new Vector3(0f,0f,0f), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro>(); 
		instructionsTmp.text = "What is the perimeter of the square?";

		instructionsTmp.enableAutoSizing = false;
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;

		instructionsText.transform.position = new Vector3(5.1f,6f,0f);

		//Making the shape.
		shape = Instantiate(objects, new Vector3(4.1f,4.6f,0f), Quaternion.identity);
		SpriteRenderer rendyShape = shape.GetComponent<SpriteRenderer>();
		rendyShape.sprite = shapeImage;
		rendyShape.color = Color.blue;

		shape.transform.position = new Vector3(5f,4.4f,0f);
		shape.transform.localScale = new Vector3(0.75f,0.75f,0f);

		//Making the lengths around the shape.
		//Top value.
		value = Instantiate(choicesText, new Vector3(0f,0f,0f), Quaternion.identity);
		valueTmp = value.GetComponent<TextMeshPro>();

		// All four labels show the same side length, because a square's perimeter is four times
		// one side.
		valueTmp.text = firstNum+" cm";
		valueTmp.color = Color.black;

		// Top and bottom labels sit 1.25 units from the square's centre, and left and right labels
		// sit 1.8 units from it.
		value.transform.position = new Vector3(5f,shape.transform.position.y + 1.25f,0f);

		//Bottom value.
		value2 = Instantiate(choicesText, new Vector3(0f,0f,0f), Quaternion.identity);
		valueTmp2 = value2.GetComponent<TextMeshPro>();

		valueTmp2.text = firstNum+" cm";
		valueTmp2.color = Color.black;

		value2.transform.position = new Vector3(5f,shape.transform.position.y - 1.25f,0f);

		//Left value.
		value3 = Instantiate(choicesText, new Vector3(0f,0f,0f), Quaternion.identity);
		valueTmp3 = value3.GetComponent<TextMeshPro>();

		valueTmp3.text = firstNum+" cm";
		valueTmp3.color = Color.black;

		value3.transform.position = new Vector3(shape.transform.position.x - 1.8f,shape.transform.position.y,0f);

		//Right value.
		value4 = Instantiate(choicesText, new Vector3(0f,0f,0f), Quaternion.identity);
		valueTmp4 = value4.GetComponent<TextMeshPro>();

		valueTmp4.text = firstNum+" cm";
		valueTmp4.color = Color.black;

		value4.transform.position = new Vector3(shape.transform.position.x + 1.8f,shape.transform.position.y,0f);
	}

	/// <summary>
	/// Each NewTouch gets its loop index as answerNumber, which is compared against the slot stored
	/// in answerVars2.correctAnswer.
	/// </summary>
	void createButtons() {
		for (var i = 0; i < button.Length; i++) {
			//The button itself.
			button[i] = Instantiate(objects, new Vector3(4.1f,4.6f,0f), Quaternion.identity);
			SpriteRenderer rendy = button[i].GetComponent<SpriteRenderer>();
			rendy.sprite = buttonImage;

			// The collider is twice the rect width and one rect height, so the tap area spans the
			// button's sprite.
			button[i].GetComponent<BoxCollider2D>().size = new Vector3(button[i].GetComponent<RectTransform>().rect.width*2,button[i].GetComponent<RectTransform>().rect.height,-1);

			button[i].AddComponent<NewTouch>();
			NewTouch ourTouch = button[i].GetComponent<NewTouch>();
			ourTouch.answerNumber = i;
			ourTouch.currentGame = "perimeterSquare";
			// Buttons are spaced 2.4 units apart along y 2: i=0 gives x 1.5, then 3.9, 6.3 and
			// 8.7.
			button[i].transform.position = new Vector3(-0.9f + 2.4f*(1+i),2f,0f);

			//Text on the button.
			buttonText[i] = Instantiate(choicesText, new Vector3(0f,0f,0f), Quaternion.identity);
			buttonTmp[i] = buttonText[i].GetComponent<TextMeshPro>(); 
			buttonTmp[i].text = (choices[i].ToString() + " cm");
			buttonTmp[i].sortingOrder = 1;
			buttonText[i].transform.position = new Vector3(button[i].transform.position.x,button[i].transform.position.y,-0.1f);
			// Parenting the label makes it follow the button during the iTween moves and scaling
			// below.
			buttonText[i].transform.parent = button[i].transform;
		}
	}

	/// <summary>
	/// Only the tapped button falls off-screen; the others stay tappable for another try.
	/// </summary>
	public void wrongAnswer(int num) {
		MessageDispatcher.SendMessage(this,"WRONGANSWER",1,0);
		iTween.MoveTo(button[num],iTween.Hash("y",-5.17f,"time",2f));
	}

	/// <summary>
	/// Every other button drops away, while the chosen one grows to 1.2 scale and slides to x 5,
	/// the centre column of the square.
	/// </summary>
	public void correctAnswer(int num) {
		MessageDispatcher.SendMessage(this,"CORRECTANSWER",1,0);
		for (int i=0;i<button.Length;i++) {
			if (i!=num){
				iTween.MoveTo(button[i],iTween.Hash("y",-5.17f,"time",2f));
			}
			else {
				iTween.ScaleTo(button[i],iTween.Hash("x",1.2f,"y",1.2f,"default",0.1,"time",1f));
				iTween.MoveTo(button[i],iTween.Hash("x",5f,"default",0.1,"time",1f));
				// The blast appears at the chosen button's y as read at this moment, at the x
				// where the button is heading.
				StartCoroutine(ParticleManager.playParticle("blast", new Vector3(5f,button[num].transform.position.y,0f), 0));			
			}
		}
		StartCoroutine(delayedDestroyObjects());
	}

	/// <summary>
	/// Clears the round without sending QUESTIONOVER or involving GameDecider, then starts a fresh
	/// perimeter question straight away.
	/// </summary>
	public void destroyObjects() {
		Debug.Log("Destroy fired");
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

		for (int i=0;i<button.Length;i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);
		}
		SetupQuestion();
	}

	/// <summary>
	/// The three-second wait lets the one- and two-second tweens from correctAnswer finish before
	/// their objects are destroyed.
	/// </summary>
	public IEnumerator delayedDestroyObjects() {
		yield return new WaitForSeconds(3);
		Debug.Log("Destroy fired");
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

		for (int i=0;i<button.Length;i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);
		}
		MessageDispatcher.SendMessage(this,"QUESTIONOVER",1.5f,0);
		// finishQuestion runs before decideWhichGame, so the current question is closed before the
		// next game is chosen.
		gameDecider.finishQuestion();
		gameDecider.decideWhichGame();
	}
}
