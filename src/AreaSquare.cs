/*
 * Runs one "area of a square" question: SetupQuestion picks a side length and four answer choices,
 * then createQuestion draws the square with its side labels and createButtons lays out one
 * tappable button per choice. After a tap, wrongAnswer or correctAnswer animates the buttons.
 * correctAnswer then waits for delayedDestroyObjects to clear the scene and pass control back to
 * the GameDecider on the same GameObject. destroyObjects clears the scene and builds a new
 * question right away instead. All created objects are kept in fields so that either teardown can
 * find them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using com.ootii.Messages;

public class AreaSquare : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start from the same GameObject, so a GameDecider must sit beside this component
    /// before a question ends.
    /// </summary>
    GameDecider gameDecider;
    public AnswerVars answerVars2;
    public GameObject objects;
    public GameObject objectText;
    public GameObject choicesText;
    GameObject instructionsText;
    TextMeshPro instructionsTmp;
    int firstNum;
    int answer;
    int questionNum;

    public Sprite buttonImage;
    public Sprite shapeImage;

    /// <summary>
    /// Sized three here, but SetupQuestion replaces all three button arrays with four-element ones
    /// before any button is built, so each question shows four buttons.
    /// </summary>
    GameObject[] button = new GameObject[3];

    GameObject[] buttonText = new GameObject[3];

    TextMeshPro[] buttonTmp = new TextMeshPro[3];

    GameObject shape;

    int[] choices = new int[4];

    GameObject value;
    GameObject value2;
    GameObject value3;
    GameObject value4;

    TextMeshPro valueTmp;
    TextMeshPro valueTmp2;
    TextMeshPro valueTmp3;
    TextMeshPro valueTmp4;

    /// <summary>
    /// Used with the int overload of Random.Range, whose upper bound is exclusive, so draws fall in
    /// 1..99.
    /// </summary>
    int lowNumber = 1;
    int highNumber = 100;
    int positionOfAnswer;

    // Use this for initialization
    void Start()
    {
        gameDecider = gameObject.GetComponent<GameDecider>();
    }

    public void SetupQuestion()
    {
        // Reseeds from the clock on every question; the cast keeps only the low 32 bits of the
        // tick count.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

		QuestionManager.setQuestionText ("Tap the correct answer");

        button = new GameObject[4];

        buttonText = new GameObject[4];

        buttonTmp = new TextMeshPro[4];

        // -1 marks an unfilled slot; since every draw is at least 1, an empty slot can never
        // reject a candidate distractor.
        choices = new int[] { -1, -1, -1, -1 };

        // Redraws until the square fits within highNumber, which leaves side lengths 1..10: 7
        // gives 49 and is kept, while 11 gives 121 and is redrawn.
        do
        {
            firstNum = UnityEngine.Random.Range(lowNumber, highNumber);
        }

        while (firstNum * firstNum > highNumber);

        answer = firstNum * firstNum;

        // Range(0, 4) yields 0..3, one index per button.
        positionOfAnswer = UnityEngine.Random.Range(0, 4);

        for (int i = 0; i < 4; i++)
        {
            
            if (positionOfAnswer == i)
            {
                choices[i] = answer;
            }

            else
            {
                int distractor;
                // Redraws until the value differs from the answer and from every slot filled so
                // far. For example, with answer 49 and choices {-1, 49, -1, -1}, a draw of 49 is
                // rejected.
                do
                {
                    distractor = UnityEngine.Random.Range(lowNumber, highNumber);
                }

                while (distractor == answer || distractor == choices[0] || distractor == choices[1] || distractor == choices[2] || distractor == choices[3]);

                choices[i] = distractor;
            }
        }

        // Stored as a button index, matching the answerNumber that createButtons gives the button
        // at that position.
        answerVars2.correctAnswer = positionOfAnswer;
        QuestionAnswerAudio.queQuestion("areaShape", null, null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());

        // Both builders read firstNum and choices, so they must run after those are filled.
        createQuestion();
        createButtons();
    }

    void createQuestion()
    {
        print(firstNum);
        instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
        instructionsTmp = instructionsText.GetComponent<TextMeshPro>();
        instructionsTmp.text = "What is the area of the shape?";
        instructionsTmp.enableAutoSizing = false;
        instructionsTmp.fontSize = 4.5f;
        instructionsTmp.color = Color.black;
        instructionsText.transform.position = new Vector3(5.1f, 6, 0);


        shape = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
        SpriteRenderer temp3 = shape.GetComponent<SpriteRenderer>();
        temp3.sprite = shapeImage;
        temp3.color = Color.blue;

        shape.transform.position = new Vector3(5, 4.4f, 0);
        shape.transform.localScale = new Vector3(0.75f, 0.75f, 0f);

        // Four identical labels sit above and below the shape (±1.25 in y) and left and right of
        // it (±1.8 in x), one per side, each showing the same firstNum length.
        value = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
        valueTmp = value.GetComponent<TextMeshPro>();
        valueTmp.text = firstNum + " cm";
        valueTmp.fontSize = 4f;
        valueTmp.color = Color.black;


        value.transform.position = new Vector3(5, shape.transform.position.y + 1.25f, 0);

        value2 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
        valueTmp2 = value2.GetComponent<TextMeshPro>();
        valueTmp2.text = firstNum + " cm";
        valueTmp2.fontSize = 4f;
        valueTmp2.color = Color.black;

        value2.transform.position = new Vector3(5, shape.transform.position.y - 1.25f, 0);

        value3 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
        valueTmp3 = value3.GetComponent<TextMeshPro>();
        valueTmp3.text = firstNum + " cm";
        valueTmp3.fontSize = 4f;
        valueTmp3.color = Color.black;


        value3.transform.position = new Vector3(shape.transform.position.x - 1.8f, shape.transform.position.y, 0);

        value4 = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
        valueTmp4 = value4.GetComponent<TextMeshPro>();
        valueTmp4.text = firstNum + " cm";
        valueTmp4.fontSize = 4f;
        valueTmp4.color = Color.black;

        value4.transform.position = new Vector3(shape.transform.position.x + 1.8f, shape.transform.position.y, 0);
    }

    void createButtons()
    {
        for (int i = 0; i < button.Length; i++)
        {
            button[i] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
            SpriteRenderer temp = button[i].GetComponent<SpriteRenderer>();
            temp.sprite = buttonImage;
            // The collider is twice the RectTransform's width and equal to its height.
            button[i].GetComponent<BoxCollider2D>().size = new Vector3(button[i].GetComponent<RectTransform>().rect.width * 2f, button[i].GetComponent<RectTransform>().rect.height, -1f);
            button[i].AddComponent<NewTouch>();
            NewTouch temp2 = button[i].GetComponent<NewTouch>();
            temp2.answerNumber = i;
            temp2.currentGame = "areaSquare";
            // Spaced 2.4 apart on y = 2, so x is 1.5, 3.9, 6.3 and 8.7 for i = 0..3.
            button[i].transform.position = new Vector3(-0.9f + (2.4f * (i + 1)), 2f, 0f);

            buttonText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            buttonTmp[i] = buttonText[i].GetComponent<TextMeshPro>();
            buttonTmp[i].text = choices[i].ToString() + " sq cm";
            buttonTmp[i].fontSize = 3.5f;
			buttonTmp[i].sortingOrder = 1;
            buttonText[i].transform.position = new Vector3(button[i].transform.position.x, button[i].transform.position.y, -0.1f);
            // Parenting makes the label follow its button through the iTween moves and scales.
            buttonText[i].transform.parent = button[i].transform;
        }
    }

    /// <summary>
    /// Only the tapped button drops to y = -5.17 over 2 s. The rest stay and the scene is not torn
    /// down, so the player can try again.
    /// </summary>
    public void wrongAnswer(int num)
    {
        MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);

        iTween.MoveTo(button[num], iTween.Hash("y", -5.17f, "time", 2f));
    }

    public void correctAnswer(int num)
    {
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);

        // Every other button drops away, while the tapped one grows to 1.2 scale and slides to x =
        // 5, with a blast effect at its height.
        for (int i = 0; i < button.Length; i++)
        {
            if (i != num)
                iTween.MoveTo(button[i], iTween.Hash("y", -5.17f, "time", 2f));

            else
            {
                iTween.ScaleTo(button[i], iTween.Hash("x", 1.2f, "y", 1.2f, "default", .1, "time", 1f));
                iTween.MoveTo(button[i], iTween.Hash("x", 5f, "default", .1, "time", 1f));
                StartCoroutine(ParticleManager.playParticle("blast", new Vector3(5, button[num].transform.position.y, 0), 0));
            }
        }

        // The 3 s wait inside the coroutine lets these 1–2 s animations finish before their
        // objects are destroyed.
        StartCoroutine(delayedDestroyObjects());
    }

    /// <summary>
    /// Tears down immediately and rebuilds a new square question in this component, without going
    /// through gameDecider.
    /// </summary>
    public void destroyObjects()
    {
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

        for (int i = 0; i < button.Length; i++)
        {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
        }

        SetupQuestion();
    }

    /// <summary>
    /// After the wait, removes the same objects as destroyObjects, then sends QUESTIONOVER and
    /// calls finishQuestion before decideWhichGame.
    /// </summary>
    public IEnumerator delayedDestroyObjects()
    {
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

        for (int i = 0; i < button.Length; i++)
        {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
        }

        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1.5f, 0);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }
}
