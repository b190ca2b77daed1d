/*
 * Runs one "classify the angle" question. SetupQuestion first picks the category (acute, right or
 * obtuse), then draws a matching angle. It then builds the instruction text, a two-line angle
 * figure and three labelled buttons. Taps go to wrongAnswer or correctAnswer. correctAnswer waits
 * for delayedDestroyObjects to remove every created object and hand control back to the
 * GameDecider on the same GameObject. destroyObjects removes them and starts a new question at
 * once.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using com.ootii.Messages;

public class IdentifyAngles : MonoBehaviour
{
    GameDecider gameDecider;

    public AnswerVars answerVars2;

    public GameObject objects;

    public GameObject objectText;

    public GameObject choicesText;

    GameObject instructionsText;

    TextMeshPro instructionsTmp;

    public Sprite lineObject;

    public Sprite pointObject;

    GameObject line;

    GameObject line2;

    GameObject point;

    int questionNum;

    float angle;

    public Sprite buttonImage;

    /// <summary>
    /// Left at three elements, one per entry in options, so button i shows options[i].
    /// </summary>
    GameObject[] button = new GameObject[3];

    GameObject[] buttonText = new GameObject[3];

    TextMeshPro[] buttonTmp = new TextMeshPro[3];

    /// <summary>
    /// The order matches the positionOfAnswer values in SetupQuestion: 0 is acute, 1 is right, 2 is
    /// obtuse.
    /// </summary>
    string[] options = new string[] { "acute", "right", "obtuse" };
    string[][] sentences = new string[63][];

    int positionOfAnswer;

    // Use this for initialization
    void Start()
    {
        gameDecider = gameObject.GetComponent<GameDecider>();
    }

    public void SetupQuestion()
    {
        // Reseeds from the clock each question; the cast keeps only the low 32 bits of the tick
        // count.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

		QuestionManager.setQuestionText ("Choose the answer");

        // Range(0, 3) yields 0..2. Choosing the category first guarantees the drawn angle fits the
        // answer stored below.
        positionOfAnswer = UnityEngine.Random.Range(0, 3);

        // acute
        if (positionOfAnswer == 0)
        {
            // The int overload excludes the upper bound, so acute angles are 15..79 degrees,
            // stored as a float.
            angle = UnityEngine.Random.Range(15, 80);
        }

        // right
        else if (positionOfAnswer == 1)
        {
            angle = 90f;
        }

        // obtuse
        else if (positionOfAnswer == 2)
        {
            // Obtuse angles fall in 100..169 degrees, well clear of 90.
            angle = UnityEngine.Random.Range(100, 170);
        }

        answerVars2.correctAnswer = positionOfAnswer;
        QuestionAnswerAudio.queQuestion("identifyAngles", null, null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());

        createQuestion();
        createAngle();
        createButtons();
    }

    void createQuestion()
    {
        instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
        instructionsTmp = instructionsText.GetComponent<TextMeshPro>();
        instructionsTmp.text = "What type of angle is shown below?";
        instructionsTmp.enableAutoSizing = false;
        instructionsTmp.fontSize = 4.5f;
        instructionsTmp.color = Color.black;
        instructionsText.transform.position = new Vector3(5.1f, 6, 0);
    }

    void createButtons()
    {
        for (int i = 0; i < button.Length; i++)
        {
            button[i] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
            SpriteRenderer temp = button[i].GetComponent<SpriteRenderer>();
            temp.sprite = buttonImage;
            temp.sortingLayerName = "object";
            temp.sortingOrder = 1;
            // The collider is twice the RectTransform's width and equal to its height.
            button[i].GetComponent<BoxCollider2D>().size = new Vector3(button[i].GetComponent<RectTransform>().rect.width * 2f, button[i].GetComponent<RectTransform>().rect.height, -1f);
            button[i].AddComponent<NewTouch>();
            NewTouch temp2 = button[i].GetComponent<NewTouch>();
            temp2.answerNumber = i;
            temp2.currentGame = "identifyAngles";
            // Spaced 2.9 apart on y = 2, so x is 2.375, 5.275 and 8.175 for i = 0..2.
            button[i].transform.position = new Vector3(-0.525f + (2.9f * (i + 1)), 2f, 0f);

            buttonText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            buttonTmp[i] = buttonText[i].GetComponent<TextMeshPro>();
            buttonTmp[i].text = options[i];
            buttonTmp[i].fontSize = 4.5f;
			buttonTmp[i].sortingOrder = 1;
            buttonText[i].transform.position = new Vector3(button[i].transform.position.x, button[i].transform.position.y, -0.1f);
            // Parenting makes the label follow its button through the iTween animations.
            buttonText[i].transform.parent = button[i].transform;
        }
    }

    void createAngle()
    {
        // The point sprite marks the vertex that line2 will pivot around.
        point = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
        SpriteRenderer temp = point.GetComponent<SpriteRenderer>();
        temp.sprite = pointObject;

        line = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
        SpriteRenderer temp2 = line.GetComponent<SpriteRenderer>();
        temp2.sprite = lineObject;
        temp2.color = Color.black;
        line.transform.position = new Vector3(6, 3.25f, 0);
        // Sits 1.22 left of the black line's centre, at x = 4.78.
        point.transform.position = new Vector3(line.transform.position.x - 1.22f, 3.25f, 0);

        line2 = Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
        SpriteRenderer temp3 = line2.GetComponent<SpriteRenderer>();
        temp3.sprite = lineObject;
        temp3.color = Color.red;
        // The red line starts exactly over the black one and is then parented to the point.
        // Rotating the point therefore turns only the red line about the vertex, while the black
        // line stays level.
        line2.transform.position = new Vector3(line.transform.position.x, line.transform.position.y, 0);
        line2.transform.parent = point.transform;

        // Must come after the parenting above; it rotates the point, and with it line2, by angle
        // degrees about z.
        point.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
    }

    public void wrongAnswer(int num)
    {
        MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);

        // Only the tapped button drops away, so the remaining choices stay available.
        iTween.MoveTo(button[num], iTween.Hash("y", -5.17f, "time", 2f));
    }

    public void correctAnswer(int num)
    {
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);

        // Other buttons drop to y = -5.17, while the tapped one grows to 1.2 scale and slides to x
        // = 5 with a blast effect.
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

        // Teardown waits 3 s so these animations can play out.
        StartCoroutine(delayedDestroyObjects());
    }

    /// <summary>
    /// Removes everything immediately and builds a new angle question in this component, without
    /// calling gameDecider.
    /// </summary>
    public void destroyObjects()
    {
        Debug.Log("Destroy fired");
        Destroy(instructionsText);
        Destroy(instructionsTmp);
        Destroy(line);
        Destroy(line2);
        Destroy(point);

        for (int i = 0; i < button.Length; i++)
        {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
        }

        SetupQuestion();
    }

    /// <summary>
    /// After 3 s, removes the figure, text and buttons, then sends QUESTIONOVER and calls
    /// finishQuestion before decideWhichGame.
    /// </summary>
    public IEnumerator delayedDestroyObjects()
    {
        yield return new WaitForSeconds(3);

        Debug.Log("Destroy fired");
        Destroy(instructionsText);
        Destroy(instructionsTmp);
        Destroy(line);
        Destroy(line2);
        Destroy(point);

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
