/*
 * Builds and runs a question that shows four labelled shapes and asks which has the greatest or
 * the smallest area. SetupQuestion picks the direction, then draws four side-length pairs. Each
 * pair has either equal sides or unequal sides with the first longer. All four areas are distinct
 * and at most 100. It then scans the areas for the extreme one and stores its index as the correct
 * answer. createShape is called four times in order and draws one shape with its four edge labels
 * on each call, using shapeCount as the running index. Taps arrive as wrongAnswer or correctAnswer
 * with the shape index; a correct answer animates, and after three seconds delayedDestroyObjects
 * clears everything and returns control to gameDecider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using com.ootii.Messages;

public class AreaSmallestGreatest : MonoBehaviour {
	GameDecider gameDecider;
	public AnswerVars answerVars2;
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;
	GameObject instructionsText;
	TextMeshPro instructionsTmp;
	/// <summary>
	/// Holds the two question directions; typeNum indexes it, with 0 meaning greatest and 1 meaning
	/// smallest.
	/// </summary>
	string[] type;
	int typeNum;
	/// <summary>
	/// shapeCount is the index createShape writes into and advances by one per call; SetupQuestion
	/// resets it to 0 before the four calls.
	/// </summary>
	int questionNum, shapeCount;
	int[] firstNum, secondNum, total;
	/// <summary>
	/// Per-shape kind: 0 gives equal sides drawn with shapeImage2, 1 gives unequal sides drawn with
	/// shapeImage.
	/// </summary>
	int[] kindShape;
	int lowNumber = 1;
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so side lengths are drawn from 1 to 99,
	/// while areas are capped at 100.
	/// </summary>
	int highNumber = 100;
	public Sprite shapeImage;
	public Sprite shapeImage2;

	GameObject[] shape;
	GameObject[] value;
	GameObject[] value2;
	GameObject[] value3;
	GameObject[] value4;
	TextMeshPro[] valueTmp;
	TextMeshPro[] valueTmp2;
	TextMeshPro[] valueTmp3;
	TextMeshPro[] valueTmp4;

	int positionOfAnswer;
	int[] choices = new int[4];

	void Start () {
        gameDecider = gameObject.GetComponent<GameDecider>();
    }

	public void SetupQuestion(){
		
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;

		QuestionManager.setQuestionText ("Tap the correct answer");

		// -1 marks unfilled slots, so the uniqueness check below compares only against areas
		// already accepted.
		choices = new int[]{-1,-1,-1,-1};

		// Reallocated on every question, so destroyObjects can clear arrays that createShape fills
		// by shapeCount.
		shape = new GameObject[4];
		value = new GameObject[4];
		value2 = new GameObject[4];
		value3 = new GameObject[4];
		value4 = new GameObject[4];
		valueTmp = new TextMeshPro[4];
		valueTmp2 = new TextMeshPro[4];
		valueTmp3 = new TextMeshPro[4];
		valueTmp4 = new TextMeshPro[4];

		type = new string[2] {"greatest", "smallest"};
		// Range(0, 2) yields 0 or 1.
		typeNum = UnityEngine.Random.Range (0, 2);

		shapeCount = 0;

		firstNum = new int[4];
		secondNum = new int[4];
		total = new int[4];
		kindShape = new int[4];

		for (int a = 0; a < 4; a++) {
			kindShape[a] = UnityEngine.Random.Range (0, 2);

			do{
				if (kindShape[a] == 0) {
					// For equal sides, 10 is the largest side accepted, since 11 × 11 = 121
					// exceeds 100.
					do {
						firstNum [a] = UnityEngine.Random.Range (lowNumber, highNumber);
						secondNum [a] = firstNum [a];
					} while (firstNum [a] * secondNum [a] > highNumber);
					total [a] = firstNum [a] * secondNum [a];

				} else {
					// Requires the first side to be strictly longer and the area to stay within
					// 100; for example 20 and 5 gives 100 and is kept, while 5 and 20 or 7 and 7
					// is redrawn.
					do {
						firstNum [a] = UnityEngine.Random.Range (lowNumber, highNumber);
						secondNum [a] = UnityEngine.Random.Range (lowNumber, highNumber);
						total [a] = firstNum [a] * secondNum [a];
					} while (firstNum [a] == secondNum [a] || firstNum [a] < secondNum [a] || total [a] > highNumber);
				}
			}while(total[a] == choices[0] || total[a] == choices[1] || total[a] == choices[2] || total[a] == choices[3]);

			// choices therefore mirrors total, with four distinct areas that the extreme-value
			// scan below relies on.
			choices[	a] = total [a];
		}
		print (kindShape [0] + " " + kindShape [1] + " " + kindShape [2] + " " + kindShape [3]);
		print (total [0] + " " + total [1] + " " + total [2] + " " + total [3]);

		// Starts below any area for greatest and above any area for smallest, so the first
		// qualifying area always replaces it.
		int temp;
		if (typeNum == 0) {
			temp = 0;
		} else {
			temp = 101;
		}

		// An area replaces temp only if it beats some other area and improves on temp, so the
		// maximum or minimum wins. With areas 12, 45, 8, 30 and greatest, temp becomes 12 at index
		// 0, then 45 at index 1, and 30 does not beat 45, so the answer is index 1.
		for (int a = 0; a < 4; a++) {	
			for (int b = 0; b < 4; b++) {
				if (typeNum == 0) {
					if (choices [a] > choices [b] && temp < choices [a]) {
						temp = choices [a];
						positionOfAnswer = a;
					}
				} else if(choices [a] < choices [b] && temp > choices [a]){
						temp = choices [a];
						positionOfAnswer = a;
				}
			}
		}
		print ("temp "+temp+" "+positionOfAnswer);
		// The stored index matches the answerNumber createShape gives to the shape at the same
		// position.
		answerVars2.correctAnswer = positionOfAnswer;

		if (typeNum == 0) {
			QuestionAnswerAudio.queQuestion ("smallestGreatest", "which-shape-has-the-greatest-area", null, null, null);
		} else if (typeNum == 1) {
			QuestionAnswerAudio.queQuestion ("smallestGreatest", "which-shape-has-the-smallest-area", null, null, null);
		}
		StartCoroutine (QuestionAnswerAudio.playQuestion ());

		createQuestion ();

		// Calls run in index order because createShape reads kindShape, firstNum and secondNum at
		// shapeCount, so position k shows shape k's data.
		createShape(kindShape[0], 2.3f, 4.96f);
		createShape(kindShape[1], 7.8f, 4.96f);
		createShape(kindShape[2], 2.3f, 2.38f);
		createShape(kindShape[3], 7.8f, 2.38f);

	}

	private void createQuestion(){
		instructionsText = Instantiate (objectText, new Vector3 (0, 0, 0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro> ();
		instructionsTmp.text = "Which shape has the "+type[typeNum]+" area?";
		instructionsTmp.enableAutoSizing = false;
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5.1f, 6f, 0f);
	}

	/// <summary>
	/// randomShape selects the sprite and labels, and posX and posY set the centre; all arrays are
	/// written at shapeCount, which the method increments at its end.
	/// </summary>
	private void createShape(int randomShape, float posX, float posY){
		

		if (randomShape == 0) {
			shape [shapeCount] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer spriteRender = shape[shapeCount].GetComponent<SpriteRenderer> ();
			spriteRender.sprite = shapeImage2;
			spriteRender.color = Color.blue;
			shape [shapeCount].transform.position = new Vector3 (posX, posY, 0f);

			// Overrides the blue set above with a fixed colour per position: blue, red, green,
			// yellow for indices 0 to 3.
			if (shapeCount == 0) {
				spriteRender.color = Color.blue;
			} else if (shapeCount == 1) {
				spriteRender.color = Color.red;
			} else if (shapeCount == 2) {
				spriteRender.color = Color.green;
			} else if (shapeCount == 3) {
				spriteRender.color = Color.yellow;
			}

				value [shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp[shapeCount] = value [shapeCount].GetComponent<TextMeshPro> ();
			// For equal sides, all four labels show firstNum; the top and bottom labels sit 1.65
			// units away, and the side labels sit 2 units away.
			valueTmp [shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp [shapeCount].fontSize = 4.5f;
			valueTmp [shapeCount].color = Color.black;
			value [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x, shape[shapeCount].transform.position.y + 1.65f, 0f);
			// Parenting makes each label move and scale with its shape, so the tweens below carry
			// the labels too.
			value[shapeCount].transform.parent = shape[shapeCount].transform;

			value2 [shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp2[shapeCount] = value2 [shapeCount].GetComponent<TextMeshPro> ();
			valueTmp2 [shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp2 [shapeCount].fontSize = 4.5f;
			valueTmp2 [shapeCount].color = Color.black;
			value2 [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x, shape[shapeCount].transform.position.y - 1.65f, 0f);
			value2[shapeCount].transform.parent = shape[shapeCount].transform;

			value3 [shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp3[shapeCount] = value3 [shapeCount].GetComponent<TextMeshPro> ();
			valueTmp3 [shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp3 [shapeCount].fontSize = 4.5f;
			valueTmp3 [shapeCount].color = Color.black;
			value3 [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x - 2f, shape[shapeCount].transform.position.y, 0f);
			value3[shapeCount].transform.parent = shape[shapeCount].transform;


			value4[shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp4[shapeCount] = value4 [shapeCount].GetComponent<TextMeshPro> ();
			valueTmp4 [shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp4 [shapeCount].fontSize = 4.5f;
			valueTmp4 [shapeCount].color = Color.black;
			value4 [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x + 2f, shape[shapeCount].transform.position.y, 0f);
			value4[shapeCount].transform.parent = shape[shapeCount].transform;
		} else {
			shape[shapeCount] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer spriteRender = shape[shapeCount].GetComponent<SpriteRenderer> ();
			spriteRender.sprite = shapeImage;
			spriteRender.color = Color.blue;
			shape [shapeCount].transform.position = new Vector3 (posX, posY, 0f);

			if (shapeCount == 0) {
				spriteRender.color = Color.blue;
			} else if (shapeCount == 1) {
				spriteRender.color = Color.red;
			} else if (shapeCount == 2) {
				spriteRender.color = Color.green;
			} else if (shapeCount == 3) {
				spriteRender.color = Color.yellow;
			}

				value [shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp[shapeCount] = value [shapeCount].GetComponent<TextMeshPro> ();
			valueTmp [shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp [shapeCount].fontSize = 4.5f;
			valueTmp [shapeCount].color = Color.black;
			value [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x, shape[shapeCount].transform.position.y + 1.65f, 0f);
			value[shapeCount].transform.parent = shape[shapeCount].transform;

			value2 [shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp2[shapeCount] = value2 [shapeCount].GetComponent<TextMeshPro> ();
			valueTmp2 [shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp2 [shapeCount].fontSize = 4.5f;
			valueTmp2 [shapeCount].color = Color.black;
			value2 [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x, shape[shapeCount].transform.position.y - 1.65f, 0f);
			value2[shapeCount].transform.parent = shape[shapeCount].transform;

			value3 [shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp3[shapeCount] = value3 [shapeCount].GetComponent<TextMeshPro> ();
			// For unequal sides, the left and right labels show secondNum and sit 2.75 units out,
			// while the top and bottom labels show firstNum.
			valueTmp3 [shapeCount].text = secondNum[shapeCount] + " cm";
			valueTmp3 [shapeCount].fontSize = 4.5f;
			valueTmp3 [shapeCount].color = Color.black;
			value3 [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x - 2.75f, shape[shapeCount].transform.position.y, 0f);
			value3[shapeCount].transform.parent = shape[shapeCount].transform;


			value4[shapeCount] = Instantiate (choicesText, new Vector3 (0, 0, 0), Quaternion.identity);
			valueTmp4[shapeCount] = value4 [shapeCount].GetComponent<TextMeshPro> ();
			valueTmp4 [shapeCount].text = secondNum[shapeCount] + " cm";
			valueTmp4 [shapeCount].fontSize = 4.5f;
			valueTmp4 [shapeCount].color = Color.black;
			value4 [shapeCount].transform.position = new Vector3 (shape[shapeCount].transform.position.x + 2.75f, shape[shapeCount].transform.position.y, 0f);
			value4[shapeCount].transform.parent = shape[shapeCount].transform;
		}

		// The collider is three times the rect in both directions.
		shape[shapeCount].GetComponent<BoxCollider2D>().size = new Vector3(shape[shapeCount].GetComponent<RectTransform>().rect.width * 3
			,shape[shapeCount].GetComponent<RectTransform>().rect.height * 3, -1);

		shape [shapeCount].AddComponent<NewTouch> ();
		NewTouch touch = shape [shapeCount].GetComponent<NewTouch> ();
		touch.answerNumber = shapeCount;
		touch.currentGame = "areaSmallestGreatest";
		// Each shape is then tweened to a scale of 0.6 over one second.
		iTween.ScaleTo(shape[shapeCount], iTween.Hash("x",0.6f, "y", 0.6f, "default", 0.1,"time", 1f));
		shapeCount += 1;
	}

	/// <summary>
	/// Drops only the tapped shape, and its labels, below the view over two seconds.
	/// </summary>
	public void wrongAnswer(int num){
		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0);
		iTween.MoveTo(shape[num], iTween.Hash("y", -5.17f, "time", 2f));
	}

	/// <summary>
	/// The other shapes fall away, while the chosen one grows to 0.7 and gets a particle burst at
	/// its own position.
	/// </summary>
	public void correctAnswer(int num){
		MessageDispatcher.SendMessage (this, "CORRECTANSWER", 1, 0);
		for(int a = 0; a < shape.Length; a++){
			if (a != num) {
				iTween.MoveTo (shape [a], iTween.Hash ("y", -5.17f, "time", 2f));
			}else{
				iTween.ScaleTo(shape[a], iTween.Hash("x",0.7f, "y", 0.7f, "default", 0.1,"time", 1f));
				StartCoroutine(ParticleManager.playParticle ("blast", new Vector3(shape[num].transform.position.x, shape[num].transform.position.y, 0f), 0));
			}
		}
		StartCoroutine(delayedDestroyObjects ());
	}

	/// <summary>
	/// Clears the current shapes and labels, then immediately builds a new question in this
	/// component without involving gameDecider.
	/// </summary>
	public void destroyObjects(){
		Debug.Log("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		for (int a = 0; a < shape.Length; a++) {
			Destroy (shape [a]);
			Destroy (value [a]);
			Destroy (valueTmp [a]);
			Destroy (value2 [a]);
			Destroy (valueTmp2 [a]);
			Destroy (value3 [a]);
			Destroy (valueTmp3 [a]);
			Destroy (value4 [a]);
			Destroy (valueTmp4 [a]);
		}
		SetupQuestion();
	}

	/// <summary>
	/// Waits three seconds so the correctAnswer animations can play out, then clears the scene and
	/// lets gameDecider finish the question and choose the next game; gameDecider is set in Start.
	/// </summary>
	public IEnumerator delayedDestroyObjects(){
		yield return new WaitForSeconds (3f);
		Debug.Log("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		for (int a = 0; a < shape.Length; a++) {
			Destroy (shape [a]);
			Destroy (value [a]);
			Destroy (valueTmp [a]);
			Destroy (value2 [a]);
			Destroy (valueTmp2 [a]);
			Destroy (value3 [a]);
			Destroy (valueTmp3 [a]);
			Destroy (value4 [a]);
			Destroy (valueTmp4 [a]);
		}
		MessageDispatcher.SendMessage (this, "QUESTIONOVER", 1.5f, 0);
		gameDecider.finishQuestion();
		gameDecider.decideWhichGame();
	}
}
