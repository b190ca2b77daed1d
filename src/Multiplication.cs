/*
 * Runs one multiplication round at a time: SetupQuestion picks two factors whose product is at
 * most 500, chooses one of six question forms, and puts the correct value into one of seven answer
 * bubbles among six distinct distractors. createQuestion and createButtons then build the question
 * text and the bubbles from the fields SetupQuestion filled, so they must run after it. A tapped
 * bubble is routed to wrongAnswer or correctAnswer. The correct path animates, waits, tears
 * everything down and hands control back to the GameDecider found in Start. destroyObjects
 * rebuilds immediately instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;

public class Multiplication : MonoBehaviour {

    GameDecider gameDecider;

    /// <summary>
    /// Receives the bubble index that holds the right value, which is the same index each bubble's
    /// NewTouch carries as answerNumber.
    /// </summary>
    public AnswerVars answerVars2;

    public GameObject objects;
    public GameObject objectText;
    public GameObject choicesText;

    GameObject instructionsText;
    TMPro.TextMeshPro instructionsTmp;

    /// <summary>
    /// These three arrays are parallel: slot i holds the bubble, its text object and that text's
    /// component.
    /// </summary>
    GameObject[] bubble = new GameObject[7];
    GameObject[] bubbleText = new GameObject[7];
    TMPro.TextMeshPro[] bubbleTmp = new TMPro.TextMeshPro[7];

    string question;
    int randomQuestion;

    /// <summary>
    /// Random.Range on ints excludes the upper bound, so factors and distractors are drawn from
    /// 1-499, while highNumber also caps the product at 500.
    /// </summary>
    int lowNumber = 1;
    int highNumber = 500;

    int firstNum;
    int secondNum;
    int answer;
    int finalAnswer;
    string object1;
    string object2;
    string object3;
    string changeVerb1;
    string changeVerb2;

    int[] choices = new int[7];
    int positionOfAnswer;

    public Sprite buttons;

    // Use this for initialization
    void Start() {
        gameDecider = gameObject.GetComponent<GameDecider>();
    }

    public void SetupQuestion() {
        // The generator is reseeded from the clock before each question.
        Random.seed = (int)System.DateTime.Now.Ticks;
        QuestionManager.setQuestionText("Multiplication");

        positionOfAnswer = Random.Range(0, 7);
        print(positionOfAnswer.ToString());

        // The range yields 0 to 5: forms 0-2 are equations with a different hidden term, and 3-5
        // all become the shelves-and-books word problem.
        randomQuestion = Random.Range(0, 6);
        // Factors are redrawn until the product fits, e.g. 12 and 30 give 360 and are kept, while
        // 40 and 20 give 800 and are redrawn.
        do {
        firstNum = Random.Range(lowNumber, highNumber);
        secondNum = Random.Range(lowNumber, highNumber);
        answer = firstNum * secondNum;
        } while (answer > highNumber);

        if (randomQuestion == 0) {
            question = firstNum + " x " + secondNum + " = ?";
            finalAnswer = answer;
        } else if (randomQuestion == 1) {
            question = "? x " + secondNum + " = " + answer;
            finalAnswer = firstNum;
        } else if (randomQuestion == 2) {
            question = firstNum + " x ? = " + answer;
            finalAnswer = secondNum;
        } else if (randomQuestion == 3 || randomQuestion == 4 || randomQuestion == 5 || randomQuestion == 6) {
            // The verb and noun are chosen separately for each count, so a factor of 1 reads
            // "There is 1 shelf".
            if (firstNum == 1) {
                changeVerb1 = "is";
                object1 = "shelf";
            } else {
                changeVerb1 = "are";
                object1 = "shelves";
            }
            if (secondNum == 1) {
                changeVerb2 = "is";
                object2 = "book";
            } else {
                changeVerb2 = "are";
                object2 = "books";
            }
            question = "There " + changeVerb1 + " " + firstNum + " " + object1 + ". On each shelf there " + changeVerb2 + " " + secondNum + " " + object2 + ". How many books are there altogether?";
            finalAnswer = answer;
        }


        // The other six are draws from 1-499, redrawn until each differs from the answer and
        // from the bubbles before it.
        for (int i = 0; i < bubble.Length; i++) {
            if (positionOfAnswer == i) {
                choices[i] = finalAnswer;
            } else {
                // The array keeps last question's values, but IndexOf returns the lowest match,
                // which is at most i once slot i is written, so stale later slots never force a
                // redraw.
                do {
                    choices[i] = Random.Range(lowNumber, highNumber);
                } while (choices[i] == finalAnswer || System.Array.IndexOf(choices, choices[i]) < i);
            }
        }

        answerVars2.correctAnswer = positionOfAnswer;

        // The question audio is queued before it is played.
        QuestionAnswerAudio.queQuestion("multiplication", null, null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());

        createQuestion();
        createButtons();

    }

    void createQuestion() {
        instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
        instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro>();
        instructionsTmp.text = question;
        // The long word problem gets the smaller font so it fits above the bubbles.
        if (randomQuestion == 3 || randomQuestion == 4 || randomQuestion == 5 || randomQuestion == 6) {
            instructionsTmp.fontSize = 4;
        } else {
            instructionsTmp.fontSize = 7.5f;
        }
        instructionsTmp.color = Color.black;
        
        instructionsText.transform.position = new Vector3(5.0f, 5.9f, 0);
    }

    void createButtons() {
        for (int i = 0; i < bubble.Length; i++) {
            bubble[i] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
            SpriteRenderer spriteRenderer = bubble[i].GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = buttons;
            spriteRenderer.sortingLayerName = "object";
            spriteRenderer.sortingOrder = 1;
            // Bubbles 0-3 form a top row at x 1.725, 3.975, 6.225 and 8.475. Bubbles 4-6 form a
            // lower row offset by half a step, at x 2.95, 5.2 and 7.45.
            if (i < 4) {
                bubble[i].transform.position = new Vector3(-0.525f + (2.25f * (i + 1)), 4.05f, 0);
            } else {
                bubble[i].transform.position = new Vector3(0.7f + (2.25f * ((i - 4) + 1)), 2.17f, 0);
            }
            // The tap area is enlarged to 1.5 times the bubble's rect.
            bubble[i].GetComponent<BoxCollider2D>().size = (Vector2)new Vector3(bubble[i].GetComponent<RectTransform>().rect.width * 1.5f, bubble[i].GetComponent<RectTransform>().rect.height * 1.5f, -1);
            bubble[i].AddComponent<NewTouch>();
            NewTouch newTouch = bubble[i].GetComponent<NewTouch>();
            newTouch.answerNumber = i;
            newTouch.currentGame = "multiplication";


            bubbleText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            bubbleTmp[i] = bubbleText[i].GetComponent<TMPro.TextMeshPro>();
            bubbleTmp[i].text = choices[i].ToString();
            bubbleTmp[i].color = Color.black;
            bubbleTmp[i].sortingOrder = 1;

            // The label sits slightly in front of its bubble and is parented to it, so tweens on
            // the bubble carry the number along.
            bubbleText[i].transform.position = new Vector3(bubble[i].transform.position.x, bubble[i].transform.position.y, -0.1f);
            bubbleText[i].transform.parent = bubble[i].transform;



        }
    }

    /// <summary>
    /// Only the tapped bubble drops off screen, and the round continues.
    /// </summary>
    public void wrongAnswer(int num) {
        MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0f);
        iTween.MoveTo(bubble[num], iTween.Hash("y", -5.17f, "time", 2f));
    }

    /// <summary>
    /// The chosen bubble moves to the centre and grows while the rest drop away. The teardown is
    /// delayed so these one- and two-second tweens can play out.
    /// </summary>
    public void correctAnswer(int num) {
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0f);
        for (int i = 0; i < bubble.Length; i++) {
            if (i == num) {
                iTween.MoveTo(bubble[i], iTween.Hash("x", 5f, "y", 3.55f, "time", 1f, "easingType", "linear"));
                iTween.ScaleTo(bubble[i], iTween.Hash("x", 1.5f, "y", 1.5f, "default", .1, "time", 1f));
                StartCoroutine(ParticleManager.playParticle("blast", new Vector3(5f, 3.55f, 0), 0));
            } else {
                iTween.MoveTo(bubble[i], iTween.Hash("y", -5.17f, "time", 2f));
            }
        }
        StartCoroutine(delayedDestroyObjects());
    }

    /// <summary>
    /// Clears the current question and builds a new one at once, without notifying gameDecider.
    /// </summary>
    public void destroyObjects() {
        Debug.Log("Destroy fired");
        Destroy(instructionsText);
        Destroy(instructionsTmp);
        for (int i = 0; i < bubble.Length; i++) {
            Destroy(bubble[i]);
            Destroy(bubbleText[i]);
            Destroy(bubbleTmp[i]);
        }
        SetupQuestion();
    }

    /// <summary>
    /// Needs gameDecider, which Start assigns, and runs three seconds after a correct tap before
    /// passing control on.
    /// </summary>
    public IEnumerator delayedDestroyObjects() {
        yield return new WaitForSeconds(3);
        Debug.Log("Destroy fired");
        Destroy(instructionsText);
        Destroy(instructionsTmp);
        for (int i = 0; i < bubble.Length; i++) {
            Destroy(bubble[i]);
            Destroy(bubbleText[i]);
            Destroy(bubbleTmp[i]);
        }
        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1.5f, 0f);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }
}
