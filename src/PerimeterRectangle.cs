/*
 * Builds and runs one multiple-choice rectangle perimeter question. SetupQuestion draws a length
 * and a width, doubles their sum into the answer, and puts it at a random slot of a four-slot
 * choices array among three distinct distractors. It stores that slot on answerVars2 and queues
 * the audio. createQuestion then spawns the prompt, the rectangle and its four side labels, and
 * createButtons spawns four tappable buttons holding their slot index. A correct tap ends in
 * delayedDestroyObjects, which clears the scene and returns control to GameDecider; destroyObjects
 * clears it and sets up another rectangle question at once.
 */
using UnityEngine;
using System.Collections;
using System;
using com.ootii.Messages;

using Random=UnityEngine.Random;

public class PerimeterRectangle : MonoBehaviour {

	GameDecider gameDecider;

	public AnswerVars answerVars2;
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;

	GameObject instructionsText;
	TMPro.TextMeshPro instructionsTmp;

	/// <summary>
	/// Random.Range excludes highNumber, so sides and distractors come from 1 to 99; highNumber
	/// also caps the perimeter at 100.
	/// </summary>
	int lowNumber = 1;
	int highNumber = 100;

	int firstNum;
	int secondNum;

	/// <summary>
	/// Replaced by four-slot arrays in SetupQuestion before createButtons uses them.
	/// </summary>
	GameObject[] button = new GameObject[3]; 
	GameObject[] buttonText = new GameObject[3];
	TMPro.TextMeshPro[] buttonTmp = new TMPro.TextMeshPro[3];

	int answer;
	int[] choices = new int[4];

	int questionNum;

	public Sprite buttonImage;
	public Sprite shapeImage;
	GameObject shape;
	GameObject value;
	GameObject value2;
	GameObject value3;
	GameObject value4;

	TMPro.TextMeshPro valueTmp;
	TMPro.TextMeshPro valueTmp2;
	TMPro.TextMeshPro valueTmp3;
	TMPro.TextMeshPro valueTmp4;

	int positionOfAnswer;

	void Start () {
		gameDecider = gameObject.GetComponent<GameDecider>();
	}

	
	public void SetupQuestion (){
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		QuestionManager.setQuestionText("Tap the correct answer");

		button = new GameObject[4]; 
		buttonText = new GameObject[4];
		buttonTmp = new TMPro.TextMeshPro[4];
		// Distractors start at lowNumber, 1, so these -1 placeholders never equal a draw.
		choices = new int[]{-1,-1,-1,-1};

		// Redraws until firstNum is at least secondNum and 2 × (firstNum + secondNum) is at most
		// 100. The two sides then sum to at most 50, and the answer is an even number from 4 to
		// 100; for example, 20 and 13 give 66.
		do{
			firstNum = UnityEngine.Random.Range(lowNumber, highNumber);
			secondNum = UnityEngine.Random.Range(lowNumber, highNumber);
		}while(firstNum < secondNum || ((firstNum*2) + (secondNum*2)) > highNumber);

		answer = (firstNum*2) + (secondNum*2);


		positionOfAnswer = UnityEngine.Random.Range(0,4);

		for(int i = 0; i < 4; i++){
			int wrongAnswer;	

			if(positionOfAnswer == i){
				choices[i] = answer;
			}else{
				do{
					// Distractors come from the whole 1 to 99 range, not from near the answer. The
					// loop rejects the answer and any value already placed, so all four buttons
					// differ.
					wrongAnswer = UnityEngine.Random.Range(lowNumber, highNumber);
				}while(wrongAnswer == answer || wrongAnswer == choices[0] || wrongAnswer == choices[1] 
					|| wrongAnswer == choices[2] || wrongAnswer == choices[3]);
				choices[i] = wrongAnswer;
			}
			
		}

		//Give obj an int
		answerVars2.correctAnswer = positionOfAnswer;

		QuestionAnswerAudio.queQuestion("perimeterRectangle", null, null, null, null);
		StartCoroutine(QuestionAnswerAudio.playQuestion());

		createQuestion();
		createButtons();
	}
		


	/// <summary>
	/// Besides the prompt, builds the rectangle at 0.75 scale and its labels. firstNum goes above
	/// and below at y ± 1.25 and secondNum left and right at x ± 2.7 from the shape's centre, so
	/// the top and bottom show the larger side. The labels must follow the shape's move, since they
	/// read its position.
	/// </summary>
	void createQuestion (){
		print(firstNum);
		instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro>();
		instructionsTmp.text = "What is the perimeter of the rectangle?";
		instructionsTmp.enableAutoSizing = false;
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3(5.1f, 6f, 0f);

		//Rectangle

		shape = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
		SpriteRenderer shapeSprite = shape.GetComponent<SpriteRenderer>();
		shapeSprite.sprite = shapeImage;
		shapeSprite.color = Color.blue;
		shape.transform.position = new Vector3(5f, 4.4f , 0f);
		shape.transform.localScale = new Vector3(0.75f, 0.75f, 0f);

		value = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
		valueTmp = value.GetComponent<TMPro.TextMeshPro>();
		valueTmp.text = firstNum + " cm";	
		valueTmp.fontSize = 4f;
		valueTmp.color = Color.black;
		value.transform.position = new Vector3(5f, (shape.transform.position.y +1.25f), 0f);

		value2 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
		valueTmp2 = value2.GetComponent<TMPro.TextMeshPro>();
		valueTmp2.text = firstNum + " cm";	
		valueTmp2.fontSize = 4f;
		valueTmp2.color = Color.black;
		value2.transform.position = new Vector3(5f, (shape.transform.position.y -1.25f), 0f);

		value3 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
		valueTmp3 = value3.GetComponent<TMPro.TextMeshPro>();
		valueTmp3.text = secondNum + " cm";	
		valueTmp3.fontSize = 4f;
		valueTmp3.color = Color.black;
		value3.transform.position = new Vector3((shape.transform.position.x -2.7f), shape.transform.position.y, 0f);

		value4 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
		valueTmp4 = value4.GetComponent<TMPro.TextMeshPro>();
		valueTmp4.text = secondNum + " cm";	
		valueTmp4.fontSize = 4f;
		valueTmp4.color = Color.black;
		value4.transform.position = new Vector3((shape.transform.position.x + 2.7f), shape.transform.position.y, 0f);
	}



	/// <summary>
	/// Places four buttons at y = 2 and x = 1.5, 3.9, 6.3 and 8.7. Each NewTouch gets slot i,
	/// matching choices[i], and the game name; each label is parented to its button so it moves and
	/// is destroyed with it.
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
			answerMode.currentGame = "perimeterRectangle";
			button[i].transform.position = new Vector3(-0.9f + (2.4f * (i+1)), 2f , 0f);

			buttonText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
			buttonTmp[i] = buttonText[i].GetComponent<TMPro.TextMeshPro>();
			buttonTmp[i].text = choices[i].ToString() + " cm";
			buttonTmp[i].fontSize = 4f;
			buttonTmp[i].sortingOrder = 1;
			buttonText[i].transform.position = new Vector3(button[i].transform.position.x, button[i].transform.position.y, -0.1f);
			buttonText[i].transform.parent = button[i].transform;

		}
	}


	/// <summary>
	/// Sends WRONGANSWER and drops only the tapped button; the question stays open.
	/// </summary>
	public void wrongAnswer(int num){
		MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
		iTween.MoveTo(button[num], iTween.Hash("y", -5.17f,"time", 2f));
	}


	/// <summary>
	/// Drops the other buttons and enlarges and centres the tapped one. The three-second wait in
	/// delayedDestroyObjects lets these tweens finish before teardown.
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
	/// Destroys everything before SetupQuestion reuses the same fields for the next rectangle.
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

		for (int i = 0; i < button.Length; i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);

		}
		SetupQuestion();
	}


	/// <summary>
	/// Removes the same objects as destroyObjects, then sends QUESTIONOVER and leaves the choice of
	/// the next game to GameDecider.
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
