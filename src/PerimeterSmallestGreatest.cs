/*
 * Builds and runs one round of a perimeter quiz: four labelled polygons appear in a two-by-two
 * grid, and the player taps the one with the greatest or smallest perimeter. SetupQuestion picks
 * the question type and generates side lengths for each slot until all four perimeters are
 * distinct and at most 100. It then records the slot of the extreme perimeter in
 * answerVars2.correctAnswer, queues the spoken question, and calls createQuestion and createShape
 * four times. createShape reads the shared per-slot arrays at shapeCount, so it must run in slot
 * order after generation. wrongAnswer and correctAnswer animate the result, and the latter hands
 * control back to GameDecider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using com.ootii.Messages;

public class PerimeterSmallestGreatest : MonoBehaviour {
	/// <summary>
	/// Sibling component fetched in Start; delayedDestroyObjects uses it to close the question and
	/// pick the next game.
	/// </summary>
	GameDecider gameDecider;
	/// <summary>
	/// Receives the slot index, from 0 to 3, of the shape whose perimeter is the answer.
	/// </summary>
	public AnswerVars answerVars2;
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;
	GameObject instructionsText;
	TextMeshPro instructionsTmp;
	int questionNum;
	public Sprite shapeImage;
	public Sprite shapeImage2;
	public Sprite shapeImage3;
	public Sprite shapeImage4;
	/// <summary>
	/// Per-slot arrays, each of length 4 and indexed by grid slot; value to value5 hold up to five
	/// side labels, of which kinds 0 and 1 use four, kind 2 uses three and kind 3 uses five.
	/// </summary>
	GameObject[] shape;
	GameObject[] value;
	GameObject[] value2;
	GameObject[] value3;
	GameObject[] value4;
	GameObject[] value5;
	TextMeshPro[] valueTmp;
	TextMeshPro[] valueTmp2;
	TextMeshPro[] valueTmp3;
	TextMeshPro[] valueTmp4;
	TextMeshPro[] valueTmp5;
	/// <summary>
	/// Next slot createShape fills; reset to 0 in SetupQuestion and incremented once per call, so
	/// it also decides colours and NewTouch answer numbers.
	/// </summary>
	int shapeCount;
	/// <summary>
	/// Shape kind per slot, from 0 to 3; each kind draws and labels a different number of side
	/// values (4, 4, 3 and 5 labels).
	/// </summary>
	int[] kindShape;

	/// <summary>
	/// Side lengths per slot; sides a kind does not use are set to 0, and total holds the sum of
	/// the used ones.
	/// </summary>
	int[] firstNum;
	int[] secondNum;
	int[] thirdNum;
	int[] fourthNum;
	int[] fifthNum;
	int[] total;

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so each side is drawn from 1 to 99, while
	/// highNumber also caps every perimeter at 100.
	/// </summary>
	int lowNumber = 1;
	int highNumber = 100;
	/// <summary>
	/// Perimeters accepted so far; reset to -1 each question so the distinctness check in
	/// SetupQuestion cannot match an unfilled slot, since every total is at least 1.
	/// </summary>
	int[] choices = new int[4];

	/// <summary>
	/// Indexed by typeNum: 0 asks for the greatest perimeter, 1 for the smallest; the same index
	/// picks the audio clip.
	/// </summary>
	string[] type;
	int typeNum;
	int positionOfAnswer;

	// Use this for initialization
	void Start () {
		// GameDecider must sit on the same GameObject, or delayedDestroyObjects fails when it
		// reports the end of the question.
		gameDecider = this.gameObject.GetComponent<GameDecider>();
	}

	public void SetupQuestion(){
		// Reseeds from the clock each question; the cast keeps only the low 32 bits of the tick
		// count.
		Random.seed = (int)System.DateTime.Now.Ticks;
		QuestionManager.setQuestionText("Tap the correct answer");
		// Fresh arrays every question, so no slot keeps a reference from the previous round.
		choices = new int[4]{-1,-1,-1,-1,
		};
		shape = new GameObject[4];
		value = new GameObject[4];
		value2 = new GameObject[4];
		value3 = new GameObject[4];
		value4 = new GameObject[4];
		value5 = new GameObject[4];
		valueTmp = new TextMeshPro[4];
		valueTmp2 = new TextMeshPro[4];
		valueTmp3 = new TextMeshPro[4];
		valueTmp4 = new TextMeshPro[4];
		valueTmp5 = new TextMeshPro[4];
		firstNum = new int[4];
		secondNum = new int[4];
		thirdNum = new int[4];
		fourthNum = new int[4];
		fifthNum = new int[4];
		total = new int[4];
		kindShape = new int[4];

		type = new string[2] {"greatest","smallest"};

		typeNum = Random.Range(0,2);

		shapeCount = 0;

		// Each pass picks a kind, then rerolls that slot's sides until the perimeter is within the
		// cap and differs from earlier slots; choices[x] is written only after acceptance, giving
		// four distinct perimeters.
		for(int x = 0;x<4;x++){
			kindShape[x] = Random.Range(0,4);
			do{
				// Kind 0: one length, rerolled while four times it exceeds 100, so it ends between
				// 1 and 25.
				if(kindShape[x]==0){
					do{
						firstNum[x] = Random.Range(lowNumber,highNumber);
					}while(firstNum[x]*4>highNumber);
					secondNum[x] = 0;
					thirdNum[x] = 0;
					fourthNum[x] = 0;
					fifthNum[x] = 0;
					total[x] = firstNum[x]*4;
				}
				else if(kindShape[x] ==1){
					// Kind 1: the first length must be strictly longer than the second and twice
					// their sum at most 100, e.g. 30 and 15 give 90 and pass, while 30 and 25 give
					// 110 and are redrawn.
					do{
						firstNum[x] = Random.Range(lowNumber,highNumber);
						secondNum[x] = Random.Range(lowNumber,highNumber);
						total[x] = (firstNum[x]*2)+(secondNum[x]*2);
					}while(firstNum[x]==secondNum[x] || firstNum[x]<secondNum[x]|| total[x]>highNumber);
					thirdNum[x] = 0;
					fourthNum[x] = 0;
					fifthNum[x] = 0;
				}
				else if( kindShape[x] ==2){
					// Kind 2: three lengths in non-decreasing order, with the first no more than
					// half the second under integer division, e.g. 10, 20, 35 totals 65 and
					// passes, but 11, 20, 35 fails since 20/2 is 10.
					do{
						firstNum[x] = Random.Range(lowNumber,highNumber);
						secondNum[x] = Random.Range(lowNumber,highNumber);
						thirdNum[x] = Random.Range(lowNumber,highNumber);
						total[x] = firstNum[x]+secondNum[x]+thirdNum[x];
					}while(total[x]>highNumber
						|| firstNum[x]>secondNum[x]
						|| firstNum[x]>thirdNum[x]
						|| secondNum[x]<firstNum[x]
						|| secondNum[x]>thirdNum[x]
						|| firstNum[x]>secondNum[x]/2);
					fourthNum[x] = 0;
					fifthNum[x] = 0;
				}
				else{
					// Kind 3: the fifth must be at least every other side, the first at least the
					// fourth, the third at most the second, and the second at most half the first;
					// e.g. 20, 10, 8, 15, 30 sums to 83 and passes.
					do{
						firstNum[x] = Random.Range(lowNumber,highNumber);
						secondNum[x] = Random.Range(lowNumber,highNumber);
						thirdNum[x] = Random.Range(lowNumber,highNumber);
						fourthNum[x] = Random.Range(lowNumber,highNumber);
						fifthNum[x] = Random.Range(lowNumber,highNumber);
						total[x]= firstNum[x]+secondNum[x]+thirdNum[x]+fourthNum[x]+fifthNum[x];
					}while(total[x]>highNumber
						|| fifthNum[x]<firstNum[x]
						|| fifthNum[x]<secondNum[x]
						|| fifthNum[x]<thirdNum[x]
						|| fifthNum[x]<fourthNum[x]
						|| firstNum[x]<fourthNum[x]
						|| thirdNum[x]>secondNum[x]
						|| secondNum[x]>firstNum[x]/2);
				}
			}while(total[x]==choices[0] || total[x]==choices[1] || total[x]==choices[2] || total[x]==choices[3]);
			choices[x] = total[x];

		}
		// Logs the chosen kinds and perimeters to the Unity console.
		print (kindShape[0]+" "+kindShape[1]+" "+kindShape[2]+" "+kindShape[3]);
		print (total[0]+" "+total[1]+" "+total[2]+" "+total[3]);

		// Start value lies outside the range of perimeters (1 to 100): 0 so any total beats it
		// when seeking the greatest, 101 when seeking the smallest.
		int answer;
		if(typeNum==0){
			answer = 0;
		}else{
			answer = 101;
		}
		// Pairwise scan: a total replaces the answer only if it beats some other total and the
		// current best; with four distinct totals this lands on the extreme, e.g. totals 40, 36,
		// 60, 22 asking greatest give 60 at slot 2.
		for (int x = 0;x<4;x++){
			for(int y=0;y<4;y++){
				if (typeNum==0){
					if(choices[x]>choices[y] && answer < choices[x]){
						answer = choices[x];
						positionOfAnswer = x;
					}
				}else{
					if(choices[x]<choices[y] && answer > choices[x]){
						answer = choices[x];
						positionOfAnswer = x;
					}
				}
			}
		} 

		// Stored as a slot index, the same numbering createShape gives each shape's NewTouch
		// answerNumber.
		answerVars2.correctAnswer = positionOfAnswer;

		if (typeNum==0){
			QuestionAnswerAudio.queQuestion("smallestGreatest", "which-shape-has-the-greatest-perimeter", null, null, null);
		} else if (typeNum==1){
			QuestionAnswerAudio.queQuestion("smallestGreatest", "which-shape-has-the-smallest-perimeter", null, null, null);
		}
		// The audio coroutine runs alongside the rest of this method, so the shapes are built
		// while the question plays.
		StartCoroutine(QuestionAnswerAudio.playQuestion());
		createQuestion ();
		// Slots 0 to 3 fill top-left, top-right, bottom-left and bottom-right; the call order must
		// follow the array indices because createShape reads index shapeCount.
		createShape (kindShape[0],2.3f,4.9f);
		createShape (kindShape[1],7.9f,4.9f);
		createShape (kindShape[2],2.3f,2.38f);
		createShape (kindShape[3],7.9f,2.38f);

	}

	void createQuestion(){
		// Spawns the prompt text fresh each question; destroyObjects and delayedDestroyObjects
		// remove it.
		instructionsText = Instantiate (objectText, new Vector3 (0,0,0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro> ();
		instructionsTmp.text = "Which shape has the "+type[typeNum]+" perimeter?";
		instructionsTmp.enableAutoSizing = false;
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5.1f, 6f, 0);
	}



	/// <summary>
	/// Instantiates one shape sprite at (posX, posY), adds side labels as child objects so they
	/// follow its tweens, then makes it tappable. randomShape picks the sprite and label layout,
	/// but the numbers come from the arrays at shapeCount, so randomShape has to equal
	/// kindShape[shapeCount].
	/// </summary>
	void createShape(int randomShape, float posX, float posY){
		if (randomShape==0){
			shape[shapeCount] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
			SpriteRenderer src = shape[shapeCount].GetComponent<SpriteRenderer>();
			src.sprite = shapeImage2;
			src.color = Color.blue;
			shape[shapeCount].transform.position = new Vector3(posX,posY,0);
			// Kinds 0 and 1 take a colour by slot (blue, red, green, yellow); kinds 2 and 3 stay
			// blue.
			if (shapeCount==0){
				src.color = Color.blue;
			}
			else if(shapeCount==1){
				src.color = Color.red;
			}
			else if(shapeCount==2){
				src.color = Color.green;
			}
			else if(shapeCount==3){
				src.color = Color.yellow;
			}
			value[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp[shapeCount] = value[shapeCount].GetComponent<TextMeshPro>();
			// All four labels of kind 0 show the same single length.
			valueTmp[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp[shapeCount].fontSize = 4.5f;
			valueTmp[shapeCount].color = Color.black;
			value[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x,shape[shapeCount].transform.position.y + 1.65f, 0);
			value[shapeCount].transform.parent = shape[shapeCount].transform;

			value2[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp2[shapeCount] = value2[shapeCount].GetComponent<TextMeshPro>();
			valueTmp2[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp2[shapeCount].fontSize = 4.5f;
			valueTmp2[shapeCount].color = Color.black;
			value2[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x,shape[shapeCount].transform.position.y - 1.65f, 0);
			value2[shapeCount].transform.parent = shape[shapeCount].transform;

			value3[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp3[shapeCount] = value3[shapeCount].GetComponent<TextMeshPro>();
			valueTmp3[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp3[shapeCount].fontSize = 4.5f;
			valueTmp3[shapeCount].color = Color.black;
			value3[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x - 2,shape[shapeCount].transform.position.y, 0);
			value3[shapeCount].transform.parent = shape[shapeCount].transform;

			value4[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp4[shapeCount] = value4[shapeCount].GetComponent<TextMeshPro>();
			valueTmp4[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp4[shapeCount].fontSize = 4.5f;
			valueTmp4[shapeCount].color = Color.black;
			value4[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x + 2,shape[shapeCount].transform.position.y, 0);
			value4[shapeCount].transform.parent = shape[shapeCount].transform;
		}else if(randomShape==1){
			shape[shapeCount] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
			SpriteRenderer src = shape[shapeCount].GetComponent<SpriteRenderer>();
			src.sprite = shapeImage;
			src.color = Color.blue;
			shape[shapeCount].transform.position = new Vector3(posX,posY,0);
			if (shapeCount==0){
				src.color = Color.blue;
			}
			else if(shapeCount==1){
				src.color = Color.red;
			}
			else if(shapeCount==2){
				src.color = Color.green;
			}
			else if(shapeCount==3){
				src.color = Color.yellow;
			}

			value[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp[shapeCount] = value[shapeCount].GetComponent<TextMeshPro>();
			// Top and bottom labels show the first length and left and right the second, which the
			// generator keeps shorter.
			valueTmp[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp[shapeCount].fontSize = 4.5f;
			valueTmp[shapeCount].color = Color.black;
			value[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x,shape[shapeCount].transform.position.y + 1.65f, 0);
			value[shapeCount].transform.parent = shape[shapeCount].transform;

			value2[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp2[shapeCount] = value2[shapeCount].GetComponent<TextMeshPro>();
			valueTmp2[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp2[shapeCount].fontSize = 4.5f;
			valueTmp2[shapeCount].color = Color.black;
			value2[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x,shape[shapeCount].transform.position.y - 1.65f, 0);
			value2[shapeCount].transform.parent = shape[shapeCount].transform;

			value3[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp3[shapeCount] = value3[shapeCount].GetComponent<TextMeshPro>();
			valueTmp3[shapeCount].text = secondNum[shapeCount] + " cm";
			valueTmp3[shapeCount].fontSize = 4.5f;
			valueTmp3[shapeCount].color = Color.black;
			value3[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x - 2.75f,shape[shapeCount].transform.position.y, 0);
			value3[shapeCount].transform.parent = shape[shapeCount].transform;

			value4[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp4[shapeCount] = value4[shapeCount].GetComponent<TextMeshPro>();
			valueTmp4[shapeCount].text = secondNum[shapeCount] + " cm";
			valueTmp4[shapeCount].fontSize = 4.5f;
			valueTmp4[shapeCount].color = Color.black;
			value4[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x + 2.75f,shape[shapeCount].transform.position.y, 0);
			value4[shapeCount].transform.parent = shape[shapeCount].transform;
		}
		else if(randomShape==2){
			shape[shapeCount] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
			SpriteRenderer src = shape[shapeCount].GetComponent<SpriteRenderer>();
			src.sprite = shapeImage3;
			src.color = Color.blue;
			shape[shapeCount].transform.position = new Vector3(posX,posY,0);

			value[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp[shapeCount] = value[shapeCount].GetComponent<TextMeshPro>();
			valueTmp[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp[shapeCount].fontSize = 4f;
			valueTmp[shapeCount].color = Color.black;
			value[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x + 1.1f,shape[shapeCount].transform.position.y + 1.1f, 0);
			value[shapeCount].transform.parent = shape[shapeCount].transform;

			value2[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp2[shapeCount] = value2[shapeCount].GetComponent<TextMeshPro>();
			valueTmp2[shapeCount].text = secondNum[shapeCount] + " cm";
			valueTmp2[shapeCount].fontSize = 4f;
			valueTmp2[shapeCount].color = Color.black;
			value2[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x - 1.5f,shape[shapeCount].transform.position.y, 0);
			value2[shapeCount].transform.parent = shape[shapeCount].transform;

			value3[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp3[shapeCount] = value3[shapeCount].GetComponent<TextMeshPro>();
			valueTmp3[shapeCount].text = thirdNum[shapeCount] + " cm";
			valueTmp3[shapeCount].fontSize = 4f;
			valueTmp3[shapeCount].color = Color.black;
			value3[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x + .75f,shape[shapeCount].transform.position.y - .75f, 0);
			value3[shapeCount].transform.parent = shape[shapeCount].transform;
		}
		else {
			shape[shapeCount] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
			SpriteRenderer src = shape[shapeCount].GetComponent<SpriteRenderer>();
			src.sprite = shapeImage4;
			src.color = Color.blue;
			shape[shapeCount].transform.position = new Vector3(posX,posY,0);

			value[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp[shapeCount] = value[shapeCount].GetComponent<TextMeshPro>();
			valueTmp[shapeCount].text = firstNum[shapeCount] + " cm";
			valueTmp[shapeCount].fontSize = 4f;
			valueTmp[shapeCount].color = Color.black;
			value[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x + 1f,shape[shapeCount].transform.position.y + 1.1f, 0);
			value[shapeCount].transform.parent = shape[shapeCount].transform;

			value2[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp2[shapeCount] = value2[shapeCount].GetComponent<TextMeshPro>();
			valueTmp2[shapeCount].text = secondNum[shapeCount] + " cm";
			valueTmp2[shapeCount].fontSize = 4f;
			valueTmp2[shapeCount].color = Color.black;
			value2[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x+1.95f,shape[shapeCount].transform.position.y - .5f, 0);
			value2[shapeCount].transform.parent = shape[shapeCount].transform;

			value3[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp3[shapeCount] = value3[shapeCount].GetComponent<TextMeshPro>();
			valueTmp3[shapeCount].text = thirdNum[shapeCount] + " cm";
			valueTmp3[shapeCount].fontSize = 4f;
			valueTmp3[shapeCount].color = Color.black;
			value3[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x +1.4f,shape[shapeCount].transform.position.y -1.25f, 0);
			value3[shapeCount].transform.parent = shape[shapeCount].transform;

			value4[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp4[shapeCount] = value4[shapeCount].GetComponent<TextMeshPro>();
			valueTmp4[shapeCount].text = fourthNum[shapeCount] + " cm";
			valueTmp4[shapeCount].fontSize = 4f;
			valueTmp4[shapeCount].color = Color.black;
			value4[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x - .5f,shape[shapeCount].transform.position.y - 1.3f, 0);
			value4[shapeCount].transform.parent = shape[shapeCount].transform;

			value5[shapeCount] = Instantiate(choicesText, new Vector3(0,0,0), Quaternion.identity);
			valueTmp5[shapeCount] = value5[shapeCount].GetComponent<TextMeshPro>();
			valueTmp5[shapeCount].text = fifthNum[shapeCount] + " cm";
			valueTmp5[shapeCount].fontSize = 4f;
			valueTmp5[shapeCount].color = Color.black;
			value5[shapeCount].transform.position = new Vector3(shape[shapeCount].transform.position.x - 1.5f,shape[shapeCount].transform.position.y + .25f, 0);
			value5[shapeCount].transform.parent = shape[shapeCount].transform;
		}
		// Collider is three times the RectTransform size; the Vector3 converts to the Vector2
		// BoxCollider2D expects, dropping the z value.
		shape[shapeCount].GetComponent<BoxCollider2D>().size = new Vector3(shape[shapeCount].GetComponent<RectTransform>().rect.width*3,shape[shapeCount].GetComponent<RectTransform>().rect.height*3,-1);

		shape[shapeCount].AddComponent<NewTouch>();
		NewTouch newTouch = shape[shapeCount].GetComponent<NewTouch> ();
		// answerNumber is the slot index, matching the numbering of answerVars2.correctAnswer.
		newTouch.answerNumber = shapeCount;
		newTouch.currentGame = "perimeterSmallestGreatest";

		// Shapes grow to 0.6 scale over one second, and the child labels scale with them.
		iTween.ScaleTo (shape [shapeCount], iTween.Hash ("x", 0.6f, "y", 0.6f, "default", 0.1, "time", 1f));
		shapeCount++;
	}



	/// <summary>
	/// Called with the tapped slot; only that shape slides down out of view, leaving the others in
	/// play.
	/// </summary>
	public void wrongAnswer(int num){
		MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
		iTween.MoveTo(shape[num], iTween.Hash("y", -5.17f, "time",2f));
	}

	/// <summary>
	/// Every other shape slides away while the chosen one grows to 0.7 and plays a blast effect at
	/// its position; cleanup waits three seconds in delayedDestroyObjects so these tweens can run.
	/// </summary>
	public void correctAnswer(int num){

		MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);
		for (int x = 0;x<shape.Length;x++){
			if(x !=num){
				iTween.MoveTo(shape[x], iTween.Hash("y", -5.17f, "time",2f));
			}else{
				iTween.ScaleTo (shape [x], iTween.Hash ("x", 0.7f, "y", 0.7f, "default", 0.1, "time", 1f));
				StartCoroutine( ParticleManager.playParticle("blast",new Vector3 (shape[num].transform.position.x, shape[num].transform.position.y,0),0));
			}
		}
		StartCoroutine(delayedDestroyObjects());
	}

	/// <summary>
	/// Immediate teardown that starts a new question at once without notifying GameDecider, unlike
	/// delayedDestroyObjects.
	/// </summary>
	public void destroyObjects(){
		
		Debug.Log ("Destroy fired");
		Destroy (instructionsText);
		Destroy(instructionsTmp);

		for (int x = 0;x<shape.Length;x++){
			// Destroying a shape also destroys its parented labels; Unity's Destroy takes effect
			// at the end of the frame.
			Destroy (shape [x]);
			Destroy (value [x]);
			Destroy (valueTmp [x]);
			Destroy (value2 [x]);
			Destroy (valueTmp2 [x]);
			Destroy (value3 [x]);
			Destroy (valueTmp3 [x]);
			Destroy (value4 [x]);
			Destroy (valueTmp4 [x]);
		}
		SetupQuestion ();
	}

	/// <summary>
	/// After three seconds removes the round's objects, broadcasts QUESTIONOVER, and lets
	/// GameDecider close this question and pick the next game instead of calling SetupQuestion
	/// here.
	/// </summary>
	public IEnumerator delayedDestroyObjects(){
		yield return new WaitForSeconds(3);
		Debug.Log ("Destroy fired");
		Destroy (instructionsText);
		Destroy(instructionsTmp);

		for (int x = 0;x<shape.Length;x++){
			Destroy (shape [x]);
			Destroy (value [x]);
			Destroy (valueTmp [x]);
			Destroy (value2 [x]);
			Destroy (valueTmp2 [x]);
			Destroy (value3 [x]);
			Destroy (valueTmp3 [x]);
			Destroy (value4 [x]);
			Destroy (valueTmp4 [x]);
		}
		MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1.5f, 0);
		gameDecider.finishQuestion ();
		gameDecider.decideWhichGame ();
	}
}
