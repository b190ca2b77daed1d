/*
 * Runs one volume round: the player must pick which of four beakers holds a named number of cups,
 * from 1 to 5 in half-cup steps. SetupQuestion picks the target as an index into the cups table
 * and fills four choices with distinct indices, one of them the target at a random slot. It then
 * queues the spoken question and builds the text and the four beakers. Each beaker is a group
 * under one root object, and its water level is drawn from the matching positionWater entry. Taps
 * on a beaker's label reach wrongAnswer or correctAnswer. The correct path clears the round after
 * a delay and returns control to the GameDecider from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;

public class Volume : MonoBehaviour {

    GameDecider gameDecider;

    public AnswerVars answerVars2;

    public List<Sprite> spriteList = new List<Sprite>();

    public GameObject objects;
    public GameObject objects2;
    public GameObject objectText;
    public GameObject choicesText;

    GameObject instructionsText;
    TMPro.TextMeshPro instructionsTmp;

    /// <summary>
    /// cups and positionWater are parallel tables: index k is both a cup count and the vertical
    /// scale that shows that much water. For example, index 4 means 3 cups at scale 0.53.
    /// </summary>
    float[] cups;
    int cupsNum;
    float[] positionWater;

    GameObject[] containerObjects;
    GameObject[] container;
    GameObject[] containerLabel;

    GameObject[] water;
    GameObject[] waterBase;
    GameObject[] empty;

    int questionNum;

    public Sprite buttonImage;

    int[] choices;
    int positionOfAnswer;


    void Start() {
        gameDecider = gameObject.GetComponent<GameDecider>();
    }

    public void SetupQuestion() {
        Random.seed = (int)System.DateTime.Now.Ticks;
        QuestionManager.setQuestionText("Tap the correct answer");

        // Every array is recreated each round, so a new round never touches the previous round's
        // objects.
        containerObjects = new GameObject[4];
        container = new GameObject[4];
        containerLabel = new GameObject[4];

        water = new GameObject[4];
        waterBase = new GameObject[4];
        empty = new GameObject[4];

        // The -1 placeholders never match a drawn index, so slots not yet filled do not block any
        // value in the distinctness check below.
        choices = new int[4] { -1, -1, -1, -1 };

        cups = new float[] { 1, 1.5f, 2, 2.5f, 3, 3.5f, 4, 4.5f, 5 };
        positionWater = new float[] { 0.06f, 0.18f, 0.31f, 0.41f, 0.53f, 0.64f, 0.75f, 0.88f, 1.0f };
        cupsNum = Random.Range(0, cups.Length);

        //create answers
        positionOfAnswer = Random.Range(0, 4);

        for (int i = 0; i < choices.Length; i++) {
            if (positionOfAnswer == i) {
                choices[i] = cupsNum;
            } else {
                int randomNumber;
                // Each distractor index is redrawn until it differs from the target and from all
                // slots filled so far. With nine indices and three distractors needed, a free
                // value always remains.
                do {
                    randomNumber = Random.Range(0, cups.Length);
                } while (randomNumber == choices[0] || randomNumber == choices[1] || randomNumber == choices[2] || randomNumber == choices[3] || randomNumber == cupsNum);
                choices[i] = randomNumber;
            }
        }


        answerVars2.correctAnswer = positionOfAnswer;

        // Odd indices are half values, so the whole part and a separate "point5" clip are queued.
        // For example, index 3 (2.5 cups) queues "2" then "point5". Index 0 queues "1" with the
        // extra "one" key, and the rest queue the whole number alone.
        if (cupsNum == 1 || cupsNum == 3 || cupsNum == 5 || cupsNum == 7) {
            QuestionAnswerAudio.queQuestion("volume", cups[cupsNum - 1].ToString(), "point5", null, null);
        } else if (cupsNum == 0) {
            QuestionAnswerAudio.queQuestion("volume", cups[cupsNum].ToString(), "one", null, null);
        } else {
            QuestionAnswerAudio.queQuestion("volume", cups[cupsNum].ToString(), null, null, null);
        }
        StartCoroutine(QuestionAnswerAudio.playQuestion());


        // The containers read choices, so they are built only after the choices loop has filled
        // it.
        createQuestion();

        createContainer(2.28f, 5.1f, 0);
        createContainer(7.31f, 5.1f, 1);
        createContainer(2.28f, 2.5f, 2);
        createContainer(7.31f, 2.5f, 3);
    }

    void createQuestion() {
        instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
        instructionsTmp = instructionsText.GetComponent<TMPro.TextMeshPro>();

        // The singular "cup" is used only when the amount is exactly 1.
        if (cups[cupsNum] == 1) {
            instructionsTmp.text = "Which beaker has " + cups[cupsNum] + " cup of water?";
        } else {
            instructionsTmp.text = "Which beaker has " + cups[cupsNum] + " cups of water?";
        }

        instructionsTmp.enableAutoSizing = false;
        instructionsTmp.fontSize = 4.25f;
        instructionsTmp.color = Color.black;
        instructionsText.transform.position = new Vector3(5.1f, 6.25f, 0);
    }

    /// <summary>
    /// Builds one beaker under its own root object so that moving or destroying the root handles
    /// the beaker, label, base and water together. The water is parented to a separate pivot, which
    /// is scaled by the level for this slot's choice.
    /// </summary>
    void createContainer(float posX, float posY, int index) {
        containerObjects[index] = new GameObject("containerObjects");

        container[index] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
        SpriteRenderer containerSpriteRenderer = container[index].GetComponent<SpriteRenderer>();
        containerSpriteRenderer.sprite = spriteList[0];
        container[index].transform.position = new Vector3(posX, posY, 0f);
        container[index].transform.localScale = new Vector3(0.85f, 0.85f, 0f);
        container[index].transform.parent = containerObjects[index].transform;
        // Only the label's collider stays enabled, so taps on the beaker area register on the
        // label alone.
        container[index].GetComponent<BoxCollider2D>().enabled = false;

        containerLabel[index] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
        SpriteRenderer labelSpriteRenderer = containerLabel[index].GetComponent<SpriteRenderer>();
        labelSpriteRenderer.sprite = spriteList[1];
        // The label sits at z -1, in front of the beaker.
        containerLabel[index].transform.position = new Vector3(container[index].transform.position.x, container[index].transform.position.y, -1.0f);
        containerLabel[index].transform.localScale = new Vector3(0.85f, 0.85f, 0f);
        containerLabel[index].transform.parent = containerObjects[index].transform;
        containerLabel[index].AddComponent<NewTouch>();
        // The label's tap area is doubled to twice its rect.
        containerLabel[index].GetComponent<BoxCollider2D>().size = (Vector2)new Vector3(containerLabel[index].GetComponent<RectTransform>().rect.width * 2, containerLabel[index].GetComponent<RectTransform>().rect.height * 2, -1);
        NewTouch labelTouch = containerLabel[index].GetComponent<NewTouch>();
        labelTouch.answerNumber = index;
        labelTouch.currentGame = "volume";

        // The pivot sits one unit below the beaker's centre, so scaling it vertically shrinks the
        // water toward the bottom rather than toward its middle.
        empty[index] = new GameObject("empty");
        empty[index].transform.position = new Vector3(container[index].transform.position.x, container[index].transform.position.y - 1f, 0);

        water[index] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
        SpriteRenderer waterSpriteRenderer = water[index].GetComponent<SpriteRenderer>();
        waterSpriteRenderer.sprite = spriteList[2];
        water[index].transform.position = new Vector3(container[index].transform.position.x + 0.1f, container[index].transform.position.y - 0.150f, 0);
        water[index].transform.localScale = new Vector3(0.8f, 1.55f, 0f);
        // The water must become a child of the pivot before the pivot is scaled, so the scale
        // applies to it.
        water[index].transform.parent = empty[index].transform;
        water[index].GetComponent<BoxCollider2D>().enabled = false;

        waterBase[index] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
        SpriteRenderer waterBaseSpriteRenderer = waterBase[index].GetComponent<SpriteRenderer>();
        waterBaseSpriteRenderer.sprite = spriteList[3];
        waterBase[index].transform.position = new Vector3(container[index].transform.position.x + 0.1f, container[index].transform.position.y - 1.017f, 0);
        waterBase[index].transform.localScale = new Vector3(0.725f, 1f, 0f);
        waterBase[index].transform.parent = containerObjects[index].transform;
        waterBase[index].GetComponent<BoxCollider2D>().enabled = false;

        // The level uses this slot's choice, not the target. For example, choice 0 gives scale
        // 0.06, a nearly empty beaker.
        empty[index].transform.localScale = new Vector3(1, positionWater[choices[index]], 0f);
        empty[index].transform.parent = containerObjects[index].transform;
    }

    /// <summary>
    /// Drops only the tapped beaker group, leaving the others available.
    /// </summary>
    public void wrongAnswer(int num) {
        MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0f);
        iTween.MoveTo(containerObjects[num], iTween.Hash("y", -10.17f, "time", 2f));
    }

    /// <summary>
    /// Every other beaker drops, and a burst plays on the chosen one. The groups are cleared three
    /// seconds later.
    /// </summary>
    public void correctAnswer(int num) {
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0f);
        for (int i = 0; i < containerObjects.Length; i++) {
            if (i != num) {
                iTween.MoveTo(containerObjects[i], iTween.Hash("y", -10.17f, "time", 2f));
            } else {
                StartCoroutine(ParticleManager.playParticle("blast", new Vector3(container[num].transform.position.x, container[num].transform.position.y, 0), 0));
            }
        }
        StartCoroutine(delayedDestroyObjects());
    }

    /// <summary>
    /// Clears the round and immediately sets up the next one, bypassing gameDecider.
    /// </summary>
    public void destroyObjects() {
        Debug.Log("Destroy fired");

        Destroy(instructionsText);
        Destroy(instructionsTmp);

        for (int i = 0; i < containerObjects.Length; i++) {
            Destroy(containerObjects[i]);
        }
        SetupQuestion();
    }

    /// <summary>
    /// Destroying each root removes the whole beaker group, including the water pivot.
    /// </summary>
    public IEnumerator delayedDestroyObjects() {
        yield return new WaitForSeconds(3);
        Debug.Log("Destroy fired");

        Destroy(instructionsText);
        Destroy(instructionsTmp);

        for (int i = 0; i < containerObjects.Length; i++) {
            Destroy(containerObjects[i]);

        }

        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1f, 0f);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }
}
