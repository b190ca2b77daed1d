/*
 * Runs a fill-in-the-verb round. Each question is a sentence with a blank and four verb forms, and
 * one form matches the row's tense. SetupQuestion fills the sentence table, picks a row, and
 * shuffles the four options across the buttons. It locates the button holding the answer text and
 * stores that slot in answerVars2, then queues tense audio and builds the prompt and a 2x2 grid of
 * buttons. Each button is tagged with its slot and "tensesWords", and taps return as wrongAnswer
 * or correctAnswer. A correct tap shows the finished sentence and enlarges the chosen button;
 * after 3 seconds delayedDestroyObjects clears the round and returns control to GameDecider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

using com.ootii.Messages;

public class TensesWords : MonoBehaviour
{
    GameDecider gameDecider;
    public AnswerVars answerVars2;

    public GameObject objects;
    public GameObject objectText;
    public GameObject choicesText;

    GameObject instructionsText;
    TextMeshPro instructionsTmp;

    private int questionNum;
    /// <summary>
    /// Each row holds: [0] the sentence with a blank, [1] to [4] the four options, [5] the correct
    /// option's text, and [6] the tense label.
    /// </summary>
    private string[][] sentences = new string[30][];

    // Array of complete sentence strings. For use in feedback for correct answer
    // So that in answers where the verb itself is an option, would show the complete sentence so the player could understand why a certain answer was correct
    string[] completeSentences = new string[30];

    public Sprite buttonImage;

    /// <summary>
    /// Four entries each, indexed by slot and reallocated every round.
    /// </summary>
    private GameObject[] button;
    private GameObject[] buttonText;
    private TextMeshPro[] buttonTmp;

    private string[] options;

    /// <summary>
    /// Slot i shows option column randomOrder[i] + 1; -1 marks a slot not yet assigned.
    /// </summary>
    int[] randomOrder;

    /// <summary>
    /// Slot 0 to 3 of the button whose text equals the row's [5].
    /// </summary>
    int positionOfAnswer;

    // sentence creation function
    void createSentences()
    {
        // Rows 0 to 9 are Present, 10 to 19 are Past and 20 to 29 are Future; in every row, column
        // [1] holds the same text as [5].
        sentences[0] = new string[] { "Tom _____ stamps.", "collects", "will collect", "collected", "had collected", "collects", "Present" };
        sentences[1] = new string[] { "I _____ songs while taking a shower in the bathroom.", "sing", "sings", "will sing", "sang", "sing", "Present" };
        sentences[2] = new string[] { "Julie _____ in the garden.", "is working", "worked", "will work", "work", "is working", "Present" };
        sentences[3] = new string[] { "Dean _____ on the couch.", "is sitting", "sit", "sat", "will sit", "is sitting", "Present" };
        sentences[4] = new string[] { "Tina _____ the door.", "is opening", "opened", "will open", "open", "is opening", "Present" };
        sentences[5] = new string[] { "Adam _____ French.", "speaks", "will speak", "spoke", "had spoken", "speaks", "Present" };
        sentences[6] = new string[] { "His sister _____ iced tea.", "is making", "make", "will make", "made", "is making", "Present" };
        sentences[7] = new string[] { "My brother _____ the car every week.", "cleans", "will clean", "cleaned", "had cleaned", "cleans", "Present" };
        sentences[8] = new string[] { "We _____ to music.", "are listening", "listens", "will listen", "listened", "are listening", "Present" };
        sentences[9] = new string[] { "Dan _____ in the pool.", "is swimming", "swam", "will swim", "swim", "is swimming", "Present" };

        sentences[10] = new string[] { "Jane _____ a movie with Kris.", "watched", "watches", "will watch", "watch", "watched", "Past" };
        sentences[11] = new string[] { "He _____ the box from the car.", "carried", "will carry", "carry", "carries", "carried", "Past" };
        sentences[12] = new string[] { "They _____ their dad build the tree house.", "helped", "will help", "helps", "help", "helped", "Past" };
        sentences[13] = new string[] { "I _____ to Amy on the phone earlier.", "talked", "talks", "talk", "will talk", "talked", "Past" };
        sentences[14] = new string[] { "I _____ to see Grandma.", "went", "will go", "go", "gone", "went", "Past" };
        sentences[15] = new string[] { "Susan _____ with Pete at the party.", "danced", "will dance", "dances", "dance", "danced", "Past" };
        sentences[16] = new string[] { "She _____ the vegetables before cooking.", "washed", "will wash", "washes", "wash", "washed", "Past" };
        sentences[17] = new string[] { "The car _____ at the traffic lights.", "stopped", "stops", "will stop", "stop", "stopped", "Past" };
        sentences[18] = new string[] { "I _____ mom's favorite dessert, apple pie.", "baked", "bakes", "bake", "will bake", "baked", "Past" };
        sentences[19] = new string[] { "My friends and I _____ a trip to Hong Kong.", "planned", "will plan", "plans", "plan", "planned", "Past" };

        sentences[20] = new string[] { "Josh _____ 12 next Monday.", "will turn", "turns", "turn", "turned", "will turn", "Future" };
        sentences[21] = new string[] { "It _____ tomorrow morning.", "will rain", "rains", "rain", "rained", "will rain", "Future" };
        sentences[22] = new string[] { "She _____ her boss on Monday.", "will contact", "contacted", "contact", "contacts", "will contact", "Future" };
        sentences[23] = new string[] { "The teacher _____ the exercise later on.", "will explain", "explains", "explain", "explained", "will explain", "Future" };
        sentences[24] = new string[] { "They _____ at about 6:00p.m.", "will arrive", "arrived", "arrives", "arrive", "will arrive", "Future" };
        sentences[25] = new string[] { "She _____ if you show her the spider.", "will scream", "screamed", "screams", "scream", "will scream", "Future" };
        sentences[26] = new string[] { "My mom thinks I _____ the exam.", "will pass", "passed", "pass", "passes", "will pass", "Future" };
        sentences[27] = new string[] { "There _____ a quiz next week.", "will be", "would be", "is", "was", "will be", "Future" };
        sentences[28] = new string[] { "I _____ to the market tonight.", "will go", "go", "went", "gone", "will go", "Future" };
        sentences[29] = new string[] { "I _____ you a bouquet of red roses tomorrow.", "will make", "made", "make", "makes", "will make", "Future" };

        // Initialize strings of complete sentences
        completeSentences[0] = "Tom collects stamps.";
        // Each entry is its row's prompt with the [5] text filled in; indices must stay aligned
        // with sentences, because correctAnswer looks up by questionNum.
        completeSentences[1] = "I sing songs while taking a shower in the bathroom.";
        completeSentences[2] = "Julie is working in the garden.";
        completeSentences[3] = "Dean is sitting on the couch.";
        completeSentences[4] = "Tina is opening the door.";
        completeSentences[5] = "Adam speaks French.";
        completeSentences[6] = "His sister is making iced tea.";
        completeSentences[7] = "My brother cleans the car every week.";
        completeSentences[8] = "We are listening to music.";
        completeSentences[9] = "Dan is swimming in the pool.";

        completeSentences[10] = "Jane watched a movie with Kris.";
        completeSentences[11] = "He carried the box from the car.";
        completeSentences[12] = "They helped their dad build the tree house.";
        completeSentences[13] = "I talked to Amy on the phone earlier.";
        completeSentences[14] = "I went to see Grandma.";
        completeSentences[15] = "Susan danced with Pete at the party.";
        completeSentences[16] = "She washed the vegetables before cooking.";
        completeSentences[17] = "The car stopped at the traffic lights.";
        completeSentences[18] = "I baked mom's favorite dessert, apple pie.";
        completeSentences[19] = "My friends and I planned a trip to Hong Kong.";

        completeSentences[20] = "Josh will turn 12 next Monday.";
        completeSentences[21] = "It will rain tomorrow morning.";
        completeSentences[22] = "She will contact her boss on Monday.";
        completeSentences[23] = "The teacher will explain the exercise later on.";
        completeSentences[24] = "They will arrive at about 6:00p.m.";
        completeSentences[25] = "She will scream if you show her the spider.";
        completeSentences[26] = "My mom thinks I will pass the exam.";
        completeSentences[27] = "There will be a quiz next week.";
        completeSentences[28] = "I will go to the market tonight.";
        completeSentences[29] = "I will make you a bouquet of red roses tomorrow.";

    }

    /// <summary>
    /// The GameDecider on this same GameObject, used only when a round ends.
    /// </summary>
    void Start () {
        gameDecider = gameObject.GetComponent<GameDecider>();
	}

    public void SetupQuestion()
    {
        // The cast keeps only the low 32 bits of the tick count.
        Random.seed = (int)System.DateTime.Now.Ticks; // for random purposes

        // These reallocations replace the previous round's references, so those objects must
        // already be destroyed.
        button = new GameObject[4];
        buttonText = new GameObject[4];
        buttonTmp = new TextMeshPro[4];
        options = new string[4];
        randomOrder = new int[4] { -1, -1, -1, -1 };

        // Refills the table with the same content each round; it must be filled before questionNum
        // indexes into it.
        createSentences();
        // Row 0 to 29.
        questionNum = Random.Range(0, sentences.Length);
        // A rejection shuffle: each slot redraws from 0 to 3 until it gets an unused value, which
        // gives a permutation such as {2, 0, 3, 1}. The last slot may take several draws, because
        // only one value is left.
        for (int i = 0; i < button.Length; i++)
        {
            
            int tempRandom;
            do
            {
                tempRandom = Random.Range(0, 4);
                
            } while (tempRandom == randomOrder[0] || tempRandom == randomOrder[1] || tempRandom == randomOrder[2] || tempRandom == randomOrder[3]);
            randomOrder[i] = tempRandom;

        }

        // Compares each shown option with [5]. With {2, 0, 3, 1}, slot 1 shows column 1, which
        // matches, so positionOfAnswer becomes 1. If two options shared that text, the last match
        // would win.
        for (int i = 0; i < button.Length; i++)
        {
            if (sentences[questionNum][randomOrder[i] + 1] == sentences[questionNum][5])
            {
                positionOfAnswer = i;
            }
        }

        // Stores the slot rather than the text; it is compared with each button's answerNumber.
        answerVars2.correctAnswer = positionOfAnswer;

        // Header such as "Past Tenses".
        QuestionManager.setQuestionText(sentences[questionNum][6] + " Tenses");

        // Chooses the audio clip by tense label; only these three labels queue audio, and the
        // table uses no others.
        if(sentences[questionNum][6] == "Past")
        {
            QuestionAnswerAudio.queQuestion("tenses", "tensesWords", "choose-past-tense");
        }
        else if (sentences[questionNum][6] == "Present")
        {
            QuestionAnswerAudio.queQuestion("tenses", "tensesWords", "choose-present-tense");
        }
        else if (sentences[questionNum][6] == "Future")
        {
            QuestionAnswerAudio.queQuestion("tenses", "tensesWords", "choose-future-tense");
        }

        // Starts the audio before the prompt and buttons exist.
        StartCoroutine(QuestionAnswerAudio.playQuestion());


        createQuestion();
        createButtons();
    }

	void createQuestion()
    {
        instructionsText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
        instructionsTmp = instructionsText.GetComponent<TextMeshPro>();
        // Shows the sentence with its blank, e.g. "Tom _____ stamps."
        instructionsTmp.text = sentences[questionNum][0];
        instructionsTmp.fontSize = 6;
        instructionsTmp.color = Color.black;
        instructionsText.transform.position = new Vector3(5.1f, 5.25f, 0f);
    }

    /// <summary>
    /// Creates the four buttons in slot order, each with a text child that shows its shuffled
    /// option.
    /// </summary>
    void createButtons()
    {
        for (int i = 0; i < button.Length; i++)
        {
            button[i] = Instantiate(objects, new Vector3(4.1f, 4.6f, 0f), Quaternion.identity);
            SpriteRenderer butSprite = button[i].GetComponent<SpriteRenderer>();

            butSprite.sprite = buttonImage;
            butSprite.sortingLayerName = "object";
            butSprite.sortingOrder = 1;

            // Tap area is twice the rect width and equal to the rect height; the third component
            // is dropped in the 2D size.
            button[i].GetComponent<BoxCollider2D>().size = new Vector3(button[i].GetComponent<RectTransform>().rect.width * 2, button[i].GetComponent<RectTransform>().rect.height, -1);
            button[i].AddComponent<NewTouch>();
            NewTouch buttonTouch = button[i].GetComponent<NewTouch>();
            buttonTouch.answerNumber = i;
            buttonTouch.currentGame = "tensesWords";

            //determining the positions of the buttons and the corresponding buttonText's values
            if (i < 2)
            {
                // Top row: slot 0 at x 3.175 and slot 1 at x 7.175, both at y 3.2.
                button[i].transform.position = new Vector3(-0.825f + 4 * (i + 1), 3.2f, 0f);
            }
            else
            {
                // The bottom row reuses those x values through i - 2: slot 2 at 3.175 and slot 3
                // at 7.175, both at y 2.
                button[i].transform.position = new Vector3(-0.825f + 4 * (i - 2 + 1), 2f, 0f);
            }

            // Button text creation
            buttonText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            buttonTmp[i] = buttonText[i].GetComponent<TextMeshPro>();
            // randomOrder[i] runs 0 to 3, so adding 1 skips the prompt in column 0 and reaches
            // options 1 to 4.
            buttonTmp[i].text = sentences[questionNum][randomOrder[i]+1];
            buttonTmp[i].enableAutoSizing = false;
            buttonTmp[i].fontSize = 3.5f;
            buttonTmp[i].color = Color.white;
            buttonTmp[i].sortingOrder = 1;

            // The text sits at z -0.1, in front of the button, and is parented to it so it follows
            // the button's tweens.
            buttonText[i].transform.position = new Vector3(button[i].transform.position.x, button[i].transform.position.y, -.1f);
            buttonText[i].transform.parent = button[i].transform;


        }
    }

    public void wrongAnswer(int num)
    {
        // Play audio feedback for wrong answer
        MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
        // Only the tapped button drops to y -5.17 over 2 seconds; the round stays open.
        iTween.MoveTo(button[num], iTween.Hash("y", -5.17f, "time", 2f));
    }

    public void correctAnswer(int num)
    {
        // Play audio feedback for right answer
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);

        // Change question text to complete sentence (for the sake of options where the verb itself is an option)
        instructionsTmp.text = completeSentences[questionNum];

        // The other buttons drop. The chosen one scales to 1.2 and moves to (5, 2.9) over 1
        // second, and the blast appears at x 5 and at the y the button has before its tween
        // starts.
        for (int i = 0; i < button.Length; i++)
        {
            if (i != num)
            {
                iTween.MoveTo(button[i], iTween.Hash("y", -5.17f, "time", 2f));
            }
            else
            {
                iTween.ScaleTo(button[i], iTween.Hash("x", 1.2f, "y", 1.2f, "default", 0.1, "time", 1f));
                iTween.MoveTo(button[i], iTween.Hash("x", 5f, "y", 2.9f, "default", 0.1, "time", 1f));
                StartCoroutine(ParticleManager.playParticle("blast", new Vector3(5, button[num].transform.position.y, 0), 0));
            }
        }

        // Teardown waits so the tweens and the blast can finish.
        StartCoroutine(delayedDestroyObjects());
    }

    /// <summary>
    /// Clears the round and builds another immediately, without QUESTIONOVER or the GameDecider
    /// calls.
    /// </summary>
    public void destroyObjects()
    {

        Debug.Log("Destroy fired");

        Destroy(instructionsText);
        Destroy(instructionsTmp);

        for (int i = 0; i < button.Length; i++)
        {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
        }

        SetupQuestion();
    }

    /// <summary>
    /// Waits 3 seconds, then removes the prompt and the buttons together with their text children.
    /// It then sends QUESTIONOVER and calls finishQuestion followed by decideWhichGame.
    /// </summary>
    public IEnumerator delayedDestroyObjects()
    {
        yield return new WaitForSeconds(3f);

        Debug.Log("Destroy fired");

        Destroy(instructionsText);
        Destroy(instructionsTmp);

        for (int i = 0; i < button.Length; i++)
        {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
        }

        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1f, 0);

        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }

}
