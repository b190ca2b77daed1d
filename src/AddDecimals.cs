/*
 * Builds and runs one decimal-addition question with four tappable answer bubbles. SetupQuestion
 * draws two whole numbers of hundredths and places their sum at a random slot among three distinct
 * distractors. It records that slot in answerVars2, queues the spoken question, then calls
 * createQuestion and createButtons, which read the state it has just filled. wrongAnswer and
 * correctAnswer take a bubble index matching the answerNumber on that bubble's touch component. A
 * correct pick animates the bubbles, and delayedDestroyObjects clears them after three seconds and
 * hands over to GameDecider, while destroyObjects clears and builds a fresh question at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.ootii.Messages;

public class AddDecimals : MonoBehaviour
{

	/// <summary>
	/// Taken from the same GameObject in Start; delayedDestroyObjects calls it, so it must be set
	/// before a question ends.
	/// </summary>
	GameDecider gameDecider;
	public AnswerVars answerVars2;

	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;
    public GameObject decimalsInstructions;

	GameObject instructionsText;
	TMPro.TextMeshPro instructionsTmp;
	/// <summary>
	/// Operands are whole numbers of hundredths and are divided by 100 only for display and audio,
	/// so 47 shows as 0.47.
	/// </summary>
	private float firstNum;
	private float secondNum;
	private int positionOfAnswer;
	public Sprite buttons;

	GameObject[] bubble;
	GameObject[] bubbleText;
	TMPro.TextMeshPro[] bubbleTmp;
	float[] choices;
	float answer;
	int lowNumber = 1;
	int highNumber = 100;

	void Start ()
	{
		gameDecider = gameObject.GetComponent<GameDecider> ();
	}

	public void SetupQuestion ()
	{
		// Reseeds from the clock ticks, truncated to int, each time a question is built.
		Random.seed = (int)System.DateTime.Now.Ticks;
		QuestionManager.setQuestionText ("Decimals and Fractions");
		bubble = new GameObject[4];
		bubbleText = new GameObject[4];
		bubbleTmp = new TMPro.TextMeshPro[4];
		// The -1 start values never match a drawn number, so the uniqueness check below ignores
		// slots not yet filled.
		choices = new float[4] {
			-1,
			-1,
			-1,
			-1
		};
		// The int overload of Random.Range excludes the upper bound, so each operand is 1 to 99
		// and the sum is 2 to 198.
		firstNum = Random.Range (lowNumber, highNumber);
		secondNum = Random.Range (lowNumber, highNumber);
		answer = firstNum + secondNum;
		positionOfAnswer = Random.Range (0, 4);

		for (int i = 0; i < 4; i++)
		{
			if (positionOfAnswer == i)
			{
				choices[i] = answer;
			}
			else
			{
				int numberBetween;
				do
				{
					// Distractors are 1 to 149, redrawn until they differ from every filled choice
					// and from the sum, so all four buttons show different values.
					numberBetween = Random.Range(1, 150);
				} while (choices[0] == numberBetween ||
						choices[1] == numberBetween ||
						choices[2] == numberBetween ||
						choices[3] == numberBetween ||
						numberBetween == answer);
				choices[i] = numberBetween;
			}
		}
		
		answerVars2.correctAnswer = positionOfAnswer;

        string aDec = string.Empty;
        string bDec = string.Empty;
        string cDec = string.Empty;
        string dDec = string.Empty;
        
        // Operands below 10 are sent as two digits: 7 gives 7/100 printed as "0.07", so characters
        // 2 and 3 are "0" and "7". From 10 up the whole number goes out as one string, such as
        // "47", and the second digit is null.
        if ((firstNum/100)<0.1) {
            print ((firstNum/100).ToString ().Substring (2, 1) + " first");
            print ((firstNum/100).ToString().Substring(3,1) + " first");
            aDec = (firstNum/100).ToString ().Substring (2, 1);
            bDec = (firstNum/100).ToString().Substring(3,1);
        } else {
            aDec = firstNum.ToString();
            bDec = null;
        }

        if ((secondNum/100)<0.1) {
            print ((secondNum/100).ToString ().Substring (2, 1) + " second");
            print ((secondNum/100).ToString().Substring(3,1) + " second");
            cDec =(secondNum/100).ToString ().Substring (2, 1);
             dDec = (secondNum/100).ToString().Substring(3,1);
        } else {
            cDec = secondNum.ToString();
             dDec = null;
        }




        QuestionAnswerAudio.queQuestion ("addDecimals", aDec, bDec, cDec, dDec);
		StartCoroutine (QuestionAnswerAudio.playQuestion ());

		// Both builders read firstNum, secondNum and choices, so they must run after those are
		// set.
		createQuestion ();
		createButtons ();

	}

	void createQuestion ()
	{
        instructionsText = Instantiate (decimalsInstructions, new Vector3 (0, 0, 0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro> ();
		// F2 forces two places, so 5 and 40 read "0.05" and "0.40".
		instructionsTmp.text = "What is " + (firstNum / 100).ToString ("F2") + " + " + (secondNum / 100).ToString ("F2") + " equals to?";
		instructionsTmp.fontSize = 5.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5.1f, 3.75f, 0);
	}

	private void createButtons ()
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
				// Lays out a 2x2 grid: x is 2.1 for i 0 and 2 and 8.2 for i 1 and 3; the top row
				// sits at y 5.32 and the bottom at 2.53.
				bubble[i].transform.position = new Vector3 (-4 + 6.1f * (i + 1), 5.32f, 0);
			}
			else
			{
				bubble[i].transform.position = new Vector3 (-4 + 6.1f * ((i - 2) + 1), 2.53f, 0);
			}

			// The collider is twice the RectTransform rect each way; the Vector3's z is dropped
			// when it becomes the 2D size.
			bubble[i].GetComponent<BoxCollider2D> ().size =
				new Vector3 (bubble[i].GetComponent<RectTransform> ().rect.width * 2f,
					bubble[i].GetComponent<RectTransform> ().rect.height * 2f, -1);

			bubble[i].AddComponent<NewTouch>();
			NewTouch curNewTouchScript = bubble[i].GetComponent<NewTouch> ();
			// Ties the touch to slot i, the same index used in choices and answerVars2.
			curNewTouchScript.answerNumber = i;
			curNewTouchScript.currentGame = "addDecimals";

			bubbleText[i] = Instantiate (choicesText, new Vector3 (0f, 0f, 0f), Quaternion.identity);
			bubbleTmp[i] = bubbleText[i].GetComponent<TMPro.TextMeshPro> ();


                	// Float ToString drops a trailing zero (30 gives "0.3"), so multiples of ten
                	// get "0" appended to read "0.30". F2 gives the rest two places, so 100 reads
                	// "1.00".
                	if (choices[i] == 10 || choices[i] == 20 || choices[i] == 30 || choices[i] == 40 || choices[i] == 50 || choices[i] == 60 || choices[i] == 70 || choices[i] == 80 || choices[i] == 90 )
			{
				
			        bubbleTmp[i].text = (choices[i]/100).ToString() + "0";

                	}
			else
			{	
				bubbleTmp[i].text = (choices[i]/100).ToString("F2");

			}




			bubbleTmp[i].fontSize = 4.5f;
			bubbleTmp[i].color = Color.black;
			bubbleTmp[i].sortingOrder = 1;

			// Text sits at z -0.1, in front of its bubble, and is parented so it moves and scales
			// with it.
			bubbleText[i].transform.position = new Vector3 (bubble[i].transform.position.x, bubble[i].transform.position.y, -0.1f);
			bubbleText[i].transform.parent = bubble[i].transform;
		}

	}

	public void wrongAnswer (int num)
	{
		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0.0f);
		// Only the tapped bubble slides down to y -5.17 over two seconds; the others stay for
		// another try.
		iTween.MoveTo (bubble[num], iTween.Hash ("y", -5.17f, "time", 2f));
		
	}

	/// <summary>
	/// Waits half a second so part of the grow tween shows, then hides the chosen bubble, plays the
	/// blast at its position and hides the rest.
	/// </summary>
	public IEnumerator bubblePop (int num)
	{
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

	/// <summary>
	/// Clears the current question and builds a new one in this same game at once, without going
	/// through GameDecider.
	/// </summary>
	public void destroyObjects ()
	{
		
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

	/// <summary>
	/// The three-second wait outlasts the two-second tweens and the half-second pop. After that,
	/// QUESTIONOVER is sent and GameDecider finishes the question and then chooses the next game.
	/// </summary>
	public IEnumerator delayedDestroyObjects ()
	{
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
