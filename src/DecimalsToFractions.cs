/*
 * Shows a decimal and asks which of four fractions equals it, each bubble holding a fraction label
 * and a matching circle sprite. SetupQuestion draws a proper fraction with parts from 1 to 4,
 * rounds its value to two places, and fills three other slots with fractions of different rounded
 * value. It records the answer slot in answerVars2 and queues audio. createButtons lays out the
 * grid and calls createFraction per slot, which picks the sprite from circleList by the fraction's
 * parts and parents it to that slot's bubble. wrongAnswer and correctAnswer take a bubble index; a
 * correct pick ends in delayedDestroyObjects, which clears after three seconds and hands over to
 * GameDecider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.ootii.Messages;

public class DecimalsToFractions : MonoBehaviour
{

	GameDecider gameDecider;
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;
	public GameObject decimalsInstruction;
	public AnswerVars answerVars2;
	/// <summary>
	/// createFraction reads this list by index: 0 for 1/2, 1 for 1/3, 2 for 1/4, 3 for 2/3, 4 for
	/// 2/4 and 5 for 3/4, so it needs at least six entries in that order.
	/// </summary>
	public List<Sprite> circleList = new List<Sprite> ();
	public List<string> circleTextList = new List<string> ();

	GameObject[] fraction;
	SpriteRenderer[] fractionRenderer;
	public Sprite buttons;

	GameObject[] bubble;
	GameObject[] bubbleText;
	TMPro.TextMeshPro[] bubbleTmp;
	float[] choices;
	float answer;

	GameObject instructionsText;
	TMPro.TextMeshPro instructionsTmp;
	private float firstNum;
	private float secondNum;
	private float finalAnswer;
	int positionOfAnswer;
	/// <summary>
	/// Numerator and denominator per slot, kept beside choices so each label and sprite matches the
	/// value it stands for.
	/// </summary>
	float[] num;
	float[] num2;

	float totalNum;
	int lowNumber = 1;
	int highNumber = 100;

	void Start ()
	{
		gameDecider = gameObject.GetComponent<GameDecider> ();
	}

	public void SetupQuestion ()
	{
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Rebuilt each question; createFraction fills one circle per slot.
		fraction = new GameObject[4];
		fractionRenderer = new SpriteRenderer[4];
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
		num = new float[4];
		num2 = new float[4];

		do
		{
			// Random.Range(1, 5) gives 1 to 4, and the loop keeps only proper fractions, leaving
			// 1/2, 1/3, 1/4, 2/3, 2/4 and 3/4.
			firstNum = Random.Range (1, 5);
			secondNum = Random.Range (1, 5);

		} while (firstNum > secondNum || firstNum == secondNum);
		answer = (firstNum / secondNum);
		// Rounds to hundredths: 2/3 is 0.666..., times 100 rounds to 67, giving 0.67; 1/4 stays
		// 0.25.
		finalAnswer = Mathf.Round (answer * 100f) / 100f;

		positionOfAnswer = Random.Range (0, 4);

		for (int i = 0; i < 4; i++)
		{
			if (positionOfAnswer == i)
			{
				choices[i] = finalAnswer;
				num[i] = firstNum;
				num2[i] = secondNum;
			}
			else
			{
				do
				{
					num[i] = Random.Range (1, 5);
					num2[i] = Random.Range (1, 5);

					// Distractors are compared by rounded value, so 2/4 and 1/2 count as the same.
					// The six fractions give five distinct values, so three distractors different
					// from the answer and each other always exist.
					totalNum = Mathf.Round (num[i] / num2[i] * 100) / 100;
				} while (num[i] > num2[i] || num[i] == num2[i] ||
					choices[0] == totalNum ||
					choices[1] == totalNum ||
					choices[2] == totalNum ||
					choices[3] == totalNum ||
					totalNum == finalAnswer);
				choices[i] = totalNum;
			}
		}

		answerVars2.correctAnswer = positionOfAnswer;

        // The value goes to audio as whole hundredths, so 0.5 becomes "50".
        QuestionAnswerAudio.queQuestion ("decimalsToFractions", (finalAnswer*100).ToString(), null, null, null);
		StartCoroutine (QuestionAnswerAudio.playQuestion ());

		createQuestion ();
		createButtons ();
	}

	void createFraction (int i, float numerator, float denominator, float posX, float posY)
	{
		// This local shadows the num field; a pair not listed below keeps sprite index 0.
		int num = 0;
		print (numerator + " " + denominator);
		if (numerator == 1 && denominator == 2)
		{
			num = 0;
		}
		else if (numerator == 1 && denominator == 3)
		{
			num = 1;
		}
		else if (numerator == 2 && denominator == 3)
		{
			num = 3;
		}
		else if (numerator == 1 && denominator == 4)
		{
			num = 2;
		}
		else if (numerator == 2 && denominator == 4)
		{
			num = 4;
		}
		else if (numerator == 3 && denominator == 4)
		{
			num = 5;
		}

		fraction[i] = Instantiate (objects, new Vector3 (0, 0, 0), Quaternion.identity);
		fractionRenderer[i] = fraction[i].GetComponent<SpriteRenderer> ();
		fractionRenderer[i].sprite = circleList[num];
		fractionRenderer[i].sortingOrder = 1;
		// Sits 0.25 below the bubble centre at z -1, in front of it. It is parented to bubble[i],
		// so bubble[i] must exist before this call, and the circle moves, hides and is destroyed
		// with its bubble.
		fraction[i].transform.position = new Vector3 (posX, posY - 0.25f, -1);
		fraction[i].transform.localScale = new Vector3 (0.8f, 0.8f, 0f);
		fraction[i].transform.parent = bubble[i].transform;

		fraction[i].GetComponent<BoxCollider2D> ().enabled = false;

		fraction[i].AddComponent<NewTouch>();
		NewTouch curNewTouchScript = fraction[i].GetComponent<NewTouch> ();
		// Carries the same slot index as its bubble.
		curNewTouchScript.answerNumber = i;
		curNewTouchScript.currentGame = "decimalsToFractions";

		// Picks a random tint for the circle.
		int randomTemp = Random.Range (1, 4);
		if (randomTemp == 1) //red
		{
			fractionRenderer[i].color = new Color (1, 0, 0, 1);
		}
		else if (randomTemp == 2) //green
		{
			
			fractionRenderer[i].color = new Color (0, 1, 0, 1);
		}
		else if (randomTemp == 3) //blue
		{
			
			fractionRenderer[i].color = new Color (0, 0, 1, 1);
		}
		else if (randomTemp == 4) //pink
		{

			fractionRenderer[i].color = new Color (1, 0, 1, 1);

		}
	}

	void createQuestion ()
	{
        instructionsText = Instantiate (decimalsInstruction, new Vector3 (0, 0, 0), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro> ();
        // Shows the rounded value to two places, such as 0.33 for 1/3.
        instructionsTmp.text = "Which fraction is the same as " + finalAnswer.ToString ("f2") + "?";
		instructionsTmp.fontSize = 4.5f;
		instructionsTmp.color = Color.black;
		instructionsText.transform.position = new Vector3 (5.1f, 4f, 0);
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
			curNewTouchScript.currentGame = "decimalsToFractions";

			bubbleText[i] = Instantiate (choicesText, new Vector3 (0f, 0f, 0f), Quaternion.identity);
			bubbleTmp[i] = bubbleText[i].GetComponent<TMPro.TextMeshPro> ();
			// The label reads like "2/3" and sits 0.5 above the bubble centre, above the circle.
			bubbleTmp[i].text = num[i] + "/" + num2[i];
			bubbleTmp[i].fontSize = 4;
			bubbleTmp[i].color = Color.black;
			bubbleTmp[i].sortingOrder = 1;

			bubbleText[i].transform.position = new Vector3 (bubble[i].transform.position.x, bubble[i].transform.position.y + 0.5f, -0.1f);
			bubbleText[i].transform.parent = bubble[i].transform;


			// Must follow the bubble's creation because the circle is parented to it.
			createFraction (i, num[i], num2[i], bubble[i].transform.position.x, bubble[i].transform.position.y);

		
		}

	}

	public void wrongAnswer (int num)
	{
		MessageDispatcher.SendMessage (this, "WRONGANSWER", 1, 0.0f);
		// Only the tapped bubble, with its label and circle as children, slides off over two
		// seconds.
		iTween.MoveTo (bubble[num], iTween.Hash ("y", -5.17f, "time", 2f));
		
	}

	public IEnumerator bubblePop (int num)
	{
		// The half-second delay lets the grow tween show before the chosen bubble hides and the
		// blast plays at its position.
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
		
		// Clears and immediately builds another fraction question, bypassing GameDecider; circles
		// go with their parent bubbles.
		Debug.Log ("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		Destroy (fraction[0]);
		Destroy (fractionRenderer[0]);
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
		// Waits for the two-second tweens to end before destroying anything. Each circle is a
		// child of its bubble, so destroying the bubbles removes them too. Then QUESTIONOVER is
		// sent and GameDecider finishes the question and picks the next game.
		yield return new WaitForSeconds (3f);
		Debug.Log ("Destroy fired");
		Destroy (instructionsText);
		Destroy (instructionsTmp);
		Destroy (fraction[0]);
		Destroy (fractionRenderer[0]);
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
