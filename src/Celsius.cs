/*
 * Runs one Celsius-reading round. SetupQuestion picks a target temperature and two distinct
 * distractors, queues the spoken question, then builds a prompt and three tappable thermometers
 * whose red columns are stretched to match each choice. The correct slot is written to
 * answerVars2, and each thermometer's touch component carries its own slot number, which comes
 * back as num in wrongAnswer or correctAnswer. A wrong tap drops only that thermometer. A correct
 * tap drops the rest and plays a blast; 3 seconds later delayedDestroyObjects clears the round and
 * hands control to GameDecider, while destroyObjects rebuilds a new round at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

using com.ootii.Messages;


public class Celsius : MonoBehaviour {
    /// <summary>
    /// Taken from this same GameObject in Start and used only when a round ends in
    /// delayedDestroyObjects.
    /// </summary>
    GameDecider gameDecider;
    public AnswerVars answerVars2;

    public GameObject objects;
    public GameObject objects2;
    public GameObject objectText;
    public GameObject choicesText;

    GameObject instructionsText;
    TextMeshPro instructionsTmp;

    int[] degrees;
    /// <summary>
    /// An index into degrees and positionDegrees, not a temperature.
    /// </summary>
    int degreesNum;
    float[] positionDegrees;

    public Sprite thermometerObject;
    public Sprite redObject;

    private GameObject[] mainObjects;
    private GameObject[] thermometer;
    private GameObject[] red;
    private GameObject[] empty;

    /// <summary>
    /// Indices into degrees, one per thermometer slot; -1 marks a slot not yet filled.
    /// </summary>
    int[] choices;
    /// <summary>
    /// Slot 0 to 2 of the thermometer that shows the target.
    /// </summary>
    int positionOfAnswer;

    void Start () {
        gameDecider = gameObject.GetComponent<GameDecider>();
    }

    public void SetupQuestion()
    {
        // Casting the tick count to int keeps only its low 32 bits.
        Random.seed = (int)System.DateTime.Now.Ticks; // for random purposes

        QuestionManager.setQuestionText("Tap the correct answer");

        // New arrays each round replace the old references, so the previous round's objects must
        // already be destroyed by this point.
        mainObjects = new GameObject[3];
        thermometer = new GameObject[3];
        red = new GameObject[3];
        empty = new GameObject[3];

        choices = new int[3] { -1, -1, -1 };

        degrees = new int[20] { -35, -30, -25, -20, -15, -10, -5, 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60 };
        positionDegrees = new float[20] { 0.06f, 0.12f, 0.19f, 0.25f, 0.32f, 0.38f, 0.45f, 0.51f, 0.575f, 0.64f, 0.705f, 0.77f, 0.84f, 0.895f, 0.965f, 1.025f, 1.085f, 1.155f, 1.22f, 1.285f };
        // Index 0 to 19, since integer Random.Range excludes the upper bound.
        degreesNum = Random.Range(0, degrees.Length);

        positionOfAnswer = Random.Range(0, 3);
        int tempNum = 0;

        // The answer slot takes degreesNum; every other slot redraws until its index differs from
        // each filled slot and from the target. The degreesNum check is needed because the answer
        // slot may come later. E.g. answer at slot 2, target index 7 (0°C): slot 0 rejects 7, and
        // slot 1 rejects 7 and slot 0's pick.
        for(int i = 0; i < choices.Length; i++)
        {
            if(positionOfAnswer == i)
            {
                choices[i] = degreesNum;
            }
            else
            {
                do
                {
                    tempNum = Random.Range(0, degrees.Length);
                } while(tempNum == choices[0] || tempNum == choices[1] || tempNum == choices[2] || tempNum == degreesNum);
                choices[i] = tempNum;
            }
        }
        // Stores the slot, not the temperature; it lines up with each thermometer's answerNumber.
        answerVars2.correctAnswer = positionOfAnswer;

        // A negative reading is queued as its magnitude plus "negative", so -15 becomes "15"; zero
        // and above are queued as they are.
        if (degrees[degreesNum] < 0)
        {
            QuestionAnswerAudio.queQuestion("celsius", (degrees[degreesNum] * -1).ToString(), "negative");
        }
        else
        {
            QuestionAnswerAudio.queQuestion("celsius", degrees[degreesNum].ToString());
        }

        StartCoroutine(QuestionAnswerAudio.playQuestion());

        createQuestion();
        // Slots 0 to 2 sit left to right at x 2.5, 5.25 and 8.
        createThermometer(2.5f, 3.7f, choices[0], 0);
        createThermometer(5.25f, 3.7f, choices[1], 1);
        createThermometer(8f, 3.7f, choices[2], 2);
    }

    void createQuestion()
    {
        instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
        instructionsTmp = instructionsText.GetComponent<TextMeshPro>();
        instructionsTmp.text = "Which thermometer reads " + degrees[degreesNum] + " degrees Celsius?";
        instructionsTmp.enableAutoSizing = false;
        instructionsTmp.fontSize = 3.25f;
        instructionsTmp.color = Color.black;
        instructionsText.transform.position = new Vector3(5.1f, 6f, 0f);
    }

    /// <summary>
    /// The degrees parameter hides the field of that name: it is a choices entry, used to index
    /// positionDegrees.
    /// </summary>
    void createThermometer(float posX, float posY, int degrees, int index)
    {
        // A root per slot holds the thermometer and the red column's pivot, so a single MoveTo or
        // Destroy on it acts on the whole thermometer.
        mainObjects[index] = new GameObject("thermometerObj");

        thermometer[index] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
        SpriteRenderer thermSprite = thermometer[index].GetComponent<SpriteRenderer>();
        thermSprite.sprite = thermometerObject;
        thermometer[index].transform.position = new Vector3(posX, posY, 0f);
        thermometer[index].transform.localScale = new Vector3(0.875f, 0.875f, 0f);
        thermometer[index].transform.parent = mainObjects[index].transform;

        // Tap area is 1.5 times the rect width and 5 times its height; the z of -1 is dropped when
        // this becomes a 2D size.
        thermometer[index].GetComponent<BoxCollider2D>().size = new Vector3(thermometer[index].GetComponent<RectTransform>().rect.width * 1.5f, thermometer[index].GetComponent<RectTransform>().rect.height * 5, -1);
        thermometer[index].AddComponent<NewTouch>();
        NewTouch thermTouch = thermometer[index].GetComponent<NewTouch>();
        thermTouch.answerNumber = index;
        thermTouch.currentGame = "celsius";

        empty[index] = new GameObject("empty");
        empty[index].transform.position = new Vector3(posX - 0.37f, posY - 1.67f, -1);

        red[index] = Instantiate(objects2, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
        SpriteRenderer redSprite = red[index].GetComponent<SpriteRenderer>();
        redSprite.sprite = redObject;
        red[index].transform.position = new Vector3(thermometer[index].transform.position.x - 0.38f, empty[index].transform.position.y, -1f);
        red[index].transform.localScale = new Vector3(0.2f, 1, 0);
        red[index].transform.parent = empty[index].transform;

        // With its collider off, the red column takes no hits and taps land on the thermometer.
        red[index].GetComponent<BoxCollider2D>().enabled = false;
        // The column is placed 1.2 above the pivot while the pivot is still at scale 1. The pivot
        // is scaled only afterwards, so the column's offset and height stretch together. E.g.
        // index 7 (0°C) gives 0.51, and index 19 (60°C) gives 1.285.
        red[index].transform.position = new Vector3(thermometer[index].transform.position.x - 0.415f, empty[index].transform.position.y + 1.2f, -1f);
        empty[index].transform.localScale = new Vector3(1f, positionDegrees[degrees], 0);
        empty[index].transform.parent = mainObjects[index].transform;

    }

    /// <summary>
    /// Drops the tapped thermometer to y -10.17 over 2 seconds; the round stays open.
    /// </summary>
    public void wrongAnswer(int num)
    {
        // Play audio feedback for wrong answer
        MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
        iTween.MoveTo(mainObjects[num], iTween.Hash("y", -10.17f, "time", 2f));
    }

    public void correctAnswer(int num)
    {
        // Play audio feedback for right answer
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);


        // Every thermometer except the tapped one falls away; the tapped one stays and gets a
        // blast at its position.
        for (int i = 0; i < mainObjects.Length; i++)
        {
            if (i != num)
            {
                iTween.MoveTo(mainObjects[i], iTween.Hash("y", -10.17f, "time", 2f));
            }
            else
            {
                StartCoroutine(ParticleManager.playParticle("blast", new Vector3(thermometer[num].transform.position.x, thermometer[num].transform.position.y, 0), 0));
            }
        }

        // Teardown is delayed so the tweens and the blast can play first.
        StartCoroutine(delayedDestroyObjects());
    }

    /// <summary>
    /// Clears the round and immediately builds a new one, without the QUESTIONOVER message or the
    /// GameDecider calls.
    /// </summary>
    public void destroyObjects()
    {

        Debug.Log("Destroy fired");

        Destroy(instructionsText);
        Destroy(instructionsTmp);

        for (int i = 0; i < mainObjects.Length; i++)
        {
            Destroy(mainObjects[i]);
        }

        SetupQuestion();
    }

    /// <summary>
    /// Waits 3 seconds, then destroys the prompt and each slot root along with its children. It
    /// then sends QUESTIONOVER and calls finishQuestion before decideWhichGame.
    /// </summary>
    public IEnumerator delayedDestroyObjects()
    {
        yield return new WaitForSeconds(3f);

        Debug.Log("Destroy fired");

        Destroy(instructionsText);
        Destroy(instructionsTmp);

        for (int i = 0; i < mainObjects.Length; i++)
        {
            Destroy(mainObjects[i]);
        }

        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1f, 0);

        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }


}
