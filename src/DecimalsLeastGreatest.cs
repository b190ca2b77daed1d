/*
 * Asks which of four two-place decimals is the greatest or the least, with one tappable bubble per
 * value. SetupQuestion picks the kind at random and draws four distinct hundredths. It finds the
 * slot of the largest or smallest, records it in answerVars2 and queues the spoken question;
 * createQuestion and createButtons then build the text and the 2x2 grid from that state.
 * wrongAnswer and correctAnswer take a bubble index matching its touch component's answerNumber. A
 * correct pick animates the bubbles, and delayedDestroyObjects clears them after three seconds
 * before handing over to GameDecider, while destroyObjects clears and builds a new question at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.ootii.Messages;

public class DecimalsLeastGreatest : MonoBehaviour
{

	GameDecider gameDecider;
	public AnswerVars answerVars2;

	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;
    public GameObject decimalsInstruction;

	GameObject instructionsText;
	TMPro.TextMeshPro instructionsTmp;
	private int firstNum;
	private int secondNum;
	private int positionOfAnswer;
	public Sprite buttons;
	int lowNumber = 1;
	int highNumber = 10000;

	GameObject[] bubble;
	GameObject[] bubbleText;
	TMPro.TextMeshPro[] bubbleTmp;
	float[] choices;
	/// <summary>
	/// Indexed by kindNum; the chosen word fills both the on-screen question and the audio.
	/// </summary>
	string[] kind = new string[2] {
		"greatest",
		"least"
	};

	int kindNum = 1;

	void Start ()
	{
		gameDecider = gameObject.GetComponent<GameDecider> ();
	}

	public void SetupQuestion ()
	{
		Random.seed = (int)System.DateTime.Now.Ticks;
		QuestionManager.setQuestionText ("Decimals and Fractions");
		bubble = new GameObject[4];
		bubbleText = new GameObject[4];
		bubbleTmp = new TMPro.TextMeshPro[4];
		choices = new float[4] {
			-1,
			-1,
			-1,
			-1
		};

		// The int overload excludes 2, so kindNum is 0 for greatest or 1 for least.
		kindNum = Random.Range (0, 2);

		for (int i = 0; i < 4; i++)
		{
			float numberBetween;
			do
			{
				// Whole values 1 to 99 in hundredths, redrawn until each differs from the others;
				// the -1 start values never collide with a draw.
				numberBetween = Random.Range(1, 100);
			} while (choices[0] == numberBetween ||
					choices[1] == numberBetween ||
					choices[2] == numberBetween ||
					choices[3] == numberBetween);
			choices[i] = numberBetween;
		}


		float comparingNum = 0f;
		if (kindNum == 0) // greatest
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					// With four distinct values the maximum is greater than at least one other, so
					// it passes this test and ends as comparingNum. For example, {12, 85, 40, 7}
					// gives 85 at slot 1.
					if (choices[i] > choices[j])
					{
						if (comparingNum < choices[i])
						{
							comparingNum = choices[i];
							positionOfAnswer = i;
						}
					}
				}
			}
		}
		else if (kindNum == 1) // least
		{
			// Starts above the largest possible value, 99, so the minimum always replaces it; {12,
			// 85, 40, 7} ends at 7, slot 3.
			comparingNum = 100;
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					if (choices[i] < choices[j])
					{
						if (comparingNum > choices[i])
						{
							comparingNum = choices[i];
							positionOfAnswer = i;
						}
					}
				}
			}
		}
		print (positionOfAnswer + " " + choices[positionOfAnswer]);
		// Publishes the slot of the right answer on the shared AnswerVars object.
		answerVars2.correctAnswer = positionOfAnswer;

        	// Only the kind word is sent; the other three audio arguments are null.
        	QuestionAnswerAudio.queQuestion ("decimalsLeastGreatest", kind[kindNum], null, null, null);
		StartCoroutine (QuestionAnswerAudio.playQuestion ());

		createQuestion ();
		createButtons ();

	}

	void createQuestion ()
	{
        	instructionsText = Instantiate (decimalsInstruction, new Vector3 (0, 0, 0), Quaternion.identity);
        	instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro> ();
        	instructionsTmp.text = "Which decimal is the " + kind[kindNum] + "?";
        	instructionsTmp.fontSize = 5.5f;
        	instructionsTmp.color = Color.black;
        	instructionsText.transform.position = new Vector3 (5.1f, 4f, 0);
	}

	void createButtons ()
	{
		for (int i = 0; i < 4; i++)
		{
			bubble[i] = Instantiate (objects, new Vector3 (4.1f, 4.6f, 0f), Quaternion.identity);
			SpriteRenderer bubbleRenderer = bubble[i].GetComponent<SpriteRenderer> ();
			bubbleRenderer.sprite = buttons;
			bubbleRenderer.sortingLayerName = "object";
			bubbleRenderer.sortingOrder = 1;

			if (i < 2)
			{
				// Same 2x2 grid: x 2.1 or 8.2, top row at y 5.32, bottom row at 2.53.
				bubble[i].transform.position = new Vector3 (-4 + 6.1f * (i + 1), 5.32f, 0);
			}
			else
			{
				bubble[i].transform.position = new Vector3 (-4 + 6.1f * ((i - 2) + 1), 2.53f, 0);
			}

			bubble[i].GetComponent<BoxCollider2D> ().size =
				new Vector3 (bubble[i].GetComponent<RectTransform> ().rect.width * 2f,
					bubble[i].GetComponent<RectTransform> ().rect.height * 2f, -1);

			bubble[i].AddComponent<NewTouch>();
			NewTouch curNewTouchScript = bubble[i].GetComponent<NewTouch> ();
			curNewTouchScript.answerNumber = i;
			curNewTouchScript.currentGame = "decimalsLeastGreatest";

			bubbleText[i] = Instantiate (choicesText, new Vector3 (0f, 0f, 0f), Quaternion.identity);
			bubbleTmp[i] = bubbleText[i].GetComponent<TMPro.TextMeshPro> ();
			// Multiples of ten get a "0" appended so 30 shows "0.30"; other values use plain
			// ToString, so 45 gives "0.45". No value reaches 100, so none shows 1.00.
			if (choices[i] == 10 || choices[i] == 20 || choices[i] == 30 || choices[i] == 40 || choices[i] == 50 || choices[i] == 60 || choices[i] == 70 || choices[i] == 80 || choices[i] == 90 )
			{
				
			        bubbleTmp[i].text = (choices[i]/100).ToString() + "0";

                	}
			else
			{	
				bubbleTmp[i].text = (choices[i]/100).ToString();

			}
			bubbleTmp[i].fontSize = 4.5f;
			bubbleTmp[i].color = Color.black;
			bubbleTmp[i].sortingOrder = 1;

			// Text sits just in front of its bubble and is parented so it follows the bubble's
			// tweens.
			bubbleText[i].transform.position = new Vector3 (bubble[i].transform.position.x, bubble[i].transform.position.y, -0.1f);
			bubbleText[i].transform.parent = bubble[i].transform;
		}

	}

	public void wrongAnswer (int num)
	{
		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0.0f);
		// Only the tapped bubble slides off over two seconds; the rest remain selectable.
		iTween.MoveTo (bubble[num], iTween.Hash ("y", -5.17f, "time", 2f));


	}

	public IEnumerator bubblePop (int num)
	{
		// The half-second delay lets the grow tween run before the chosen bubble is hidden and the
		// blast plays where it stood.
		yield return new WaitForSeconds (0.5f);
		bubble[num].SetActive (false);
		StartCoroutine (ParticleManager.playParticle ("blast", bubble[num].transform.position, 0));
		for (int i = 0; i < bubble.Length; i++)
		{
			if (i != num)
			{
				bubble[i].SetActive (false);
			}
		}
	}

	public void correctAnswer (int num)
	{
		for (int i = 0; i < bubble.Length; i++)
		{
			if (i == num)
			{
				iTween.ScaleTo (bubble[i], iTween.Hash ("x", 1.2f, "y", 1.2f, "default", 0.1, "time", 1f));
				StartCoroutine (bubblePop (num));
			}
			else
			{
				iTween.MoveTo (bubble[i], iTween.Hash ("y", -5.17f, "time", 2f));
			}

		}
		MessageDispatcher.SendMessage (this, "CORRECTANSWER", 1, 0.0f);
		StartCoroutine (delayedDestroyObjects ());

	}

	public void destroyObjects ()
	{

		// Clears and immediately builds another question of this kind, bypassing GameDecider.
		Debug.Log ("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		for (int i = 0; i < bubble.Length; i++)
		{
			Destroy (bubble[i]);
			Destroy (bubbleText[i]);
			Destroy (bubbleTmp[i]);
		}
		SetupQuestion ();

	}

	public IEnumerator delayedDestroyObjects ()
	{
		// Waits long enough for the two-second tweens to end, then clears, sends QUESTIONOVER and
		// lets GameDecider finish and pick the next game, in that order.
		yield return new WaitForSeconds (3f);
		Debug.Log ("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		for (int i = 0; i < bubble.Length; i++)
		{
			Destroy (bubble[i]);
			Destroy (bubbleText[i]);
			Destroy (bubbleTmp[i]);
		}
		MessageDispatcher.SendMessage (this, "QUESTIONOVER", 1f, 0);
		gameDecider.finishQuestion ();
		gameDecider.decideWhichGame ();

	}
}
