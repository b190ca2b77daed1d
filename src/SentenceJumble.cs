/*
 * Runs a sentence-ordering puzzle. One of 34 sentences, stored as 3 to 5 phrases, is shown as
 * black blank slots in reading order, with one draggable phrase button per phrase placed below the
 * slots in shuffled order. SetupQuestion picks the sentence and the shuffle; createQuestion then
 * lays out the slots and records their centres in xPos and yPos, which createButtons and
 * checkPosition reuse. checkPosition(i) judges a drop of phrase i against slot i, either snapping
 * it in or sending it back, and counts placed phrases. Once every phrase is placed it celebrates,
 * then after 3 s removes the objects and hands control to GameDecider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using com.ootii.Messages;

public class SentenceJumble : MonoBehaviour {

    private GameDecider gameDecider;

    public GameObject objects;
    public GameObject objectText;
    public GameObject choicesText;
    private GameObject instructionsText;
    private TextMeshPro instructionsTmp;

    private int questionNum;

    public Sprite buttonImage;

    /// <summary>
    /// Slot objects, phrase buttons, their text objects and text components, all indexed by phrase
    /// number: button i shows sentences[sentenceNum][i] and belongs in blankButton[i].
    /// </summary>
    private GameObject[] blankButton;
    private GameObject[] button;
    private GameObject[] buttonText;
    private TextMeshPro[] buttonTmp;

    /// <summary>
    /// positionOfAnswer[i] is the slot that phrase i starts under. It has five entries, and any
    /// entry beyond numPhrases stays -1.
    /// </summary>
    private static int[] positionOfAnswer;
    /// <summary>
    /// Slot centres recorded by createQuestion.
    /// </summary>
    private static float[] xPos;
    private static float[] yPos;
    /// <summary>
    /// numPhrases is the chosen sentence's length and numTotal the number of phrases placed so far.
    /// Both are static and shared by every instance.
    /// </summary>
    private static int numPhrases, numTotal;

    //Add the sentences here as such...
    //          sentence[0] = new string[] {"This", "is", "how", "it's", "done."}
    //We can have upto 5 phrases in a single sentence, but we can have as many sentences as we want.
    private int sentenceNum;
    /// <summary>
    /// Every slot must be filled, since any index from 0 to 33 can be picked.
    /// </summary>
    string[][] sentences = new string[34][];

    /// <summary>
    /// Rewrites every slot on each SetupQuestion call. Each entry has 3 to 5 phrases, which matches
    /// the three layouts in createQuestion and the five entries of positionOfAnswer.
    /// </summary>
    void createSentences() {

        sentences[0] = new string[] { "The small boy", "helped", "his mother", "carry", "the bags." };
        sentences[1] = new string[] { "The earth", "is", "a planet." };
        sentences[2] = new string[] { "I", "love", "to read", "mystery books." };
        sentences[3] = new string[] { "The boy", "climbed", "the stairs." };
        sentences[4] = new string[] { "Oranges", "grow", "on trees." };
        sentences[5] = new string[] { "I wish", "we", "had", "a pie", "more often." };
        sentences[6] = new string[] { "He", "is reading", "a book." };
        sentences[7] = new string[] { "Samantha", "eats", "ice cream", "for dessert." };
        sentences[8] = new string[] { "Ben", "likes", "to draw", "pictures", "of dolphins." };
        sentences[9] = new string[] { "The children", "played", "in the mud." };
        sentences[10] = new string[] { "The", "bicycle", "needs", "new tires." };
        sentences[11] = new string[] { "Mina and", "Jojo", "went", "bowling." };
        sentences[12] = new string[] { "Mei", "bought", "a new", "pair", "of sneakers." };
        sentences[13] = new string[] { "Mei", "bought", "a new", "pair", "of sneakers." };
        sentences[14] = new string[] { "The weather", "was", "hot." };
        sentences[15] = new string[] { "The", "flowers", "smell", "nice." };
        sentences[16] = new string[] { "Tina", "and I", "are", "going", "to the library." };
        sentences[33] = new string[] { "She", "bought", "a pair of", "red", "shoes." };
        sentences[17] = new string[] { "The girl", "has", "curly hair." };
        sentences[18] = new string[] { "The", "cave", "was dark." };
        sentences[19] = new string[] { "Ben", "played", "at the big", "park", "today." };
        sentences[20] = new string[] { "Our team", "won", "the olympics!" };
        sentences[21] = new string[] { "We", "went", "to the lake", "for a week", "last year." };
        sentences[22] = new string[] { "The", "students", "brought", "their books", "home." };
        sentences[23] = new string[] { "The brilliant", "student", "received", "an award", "of excellence."  };
        sentences[24] = new string[] { "Rudy", "danced","to the music." };
        sentences[25] = new string[] { "Mary", "bought","some","new shoes." };
        sentences[26] = new string[] { "The", "cat", "licked","himself." };
        sentences[27] = new string[] { "I", "met","your mother","at the office." };
        sentences[28] = new string[] { "Kelly","sorted","the socks","for her brother." };
        sentences[29] = new string[] { "A big", "storm", "is", "coming." };
        sentences[30] = new string[] { "She", "snapped", "some", "photos", "of the parade." };
        sentences[31] = new string[] { "A", "colorful", "rainbow", "appeared", "today." };
        sentences[32] = new string[] { "The brown", "kangaroo", "hops." };


    }


    // Use this for initialization
    void Start() {
        gameDecider = GetComponent<GameDecider>();
    }

    public void SetupQuestion() {
        // Seeds Unity's generator from the low 32 bits of the clock ticks.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks; //randomize random

        QuestionManager.setQuestionText("Sentences");

        createSentences();

        // The int overload of Range excludes its upper bound, so the index runs from 0 to 33.
        sentenceNum = UnityEngine.Random.Range(0, sentences.Length);
        numPhrases = sentences[sentenceNum].Length;
        numTotal = 0;
        // Cleared to -1 so the shuffle below can reject slots already used; -1 is never drawn. For
        // three phrases it might end as [2, 0, 1, -1, -1], meaning phrase 0 starts under slot 2.
        positionOfAnswer = new int[] { -1, -1, -1, -1, -1 };
        blankButton = new GameObject[numPhrases];
        button = new GameObject[numPhrases];
        buttonText = new GameObject[numPhrases];
        buttonTmp = new TextMeshPro[numPhrases];
        xPos = new float[numPhrases];
        yPos = new float[numPhrases];
        int randPos = 0;
        // Builds a random permutation of 0 to numPhrases-1. The last phrase has only one slot
        // left, so it may take several draws, but the loop always ends.
        for (int j = 0; j < numPhrases; j++) {
            do {
                randPos = UnityEngine.Random.Range(0, numPhrases);
            } while (randPos == positionOfAnswer[0] || randPos == positionOfAnswer[1] || randPos == positionOfAnswer[2] || randPos == positionOfAnswer[3] || randPos == positionOfAnswer[4]);

            positionOfAnswer[j] = randPos;
        }
        QuestionAnswerAudio.queQuestion("sentenceJumble", null, null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());

        // createQuestion must run first, because createButtons reads the xPos and yPos it fills.
        createQuestion();
        createButtons();
    }

    void createQuestion() {
        for (int i = 0; i < numPhrases; i++) {
            blankButton[i] = GameObject.Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
            SpriteRenderer spriteRenderer1 = blankButton[i].GetComponent<SpriteRenderer>();
            spriteRenderer1.sprite = buttonImage;
            spriteRenderer1.color = Color.black;
            // This placeholder position is always overwritten by one of the branches below.
            blankButton[i].transform.position = new Vector3(5f, 5f, 0f);

            // Five phrases: a top row at y 6 with x 2, 5.25 and 8.5, and a bottom row at y 4.9
            // with x 3.6 and 6.85. Four phrases: two rows of two, at x 3.6 and 6.85. Three
            // phrases: one row at y 5.5 with x 2, 5.25 and 8.5.
            if (numPhrases == 5) {
                if (i < 3) {
                    blankButton[i].transform.position = new Vector3(-1.25f + 3.25f * (i + 1), 6f, 0f);
                }
                else {
                    blankButton[i].transform.position = new Vector3(0.35f + 3.25f * (i - 3 + 1), 4.9f, 0f);
                }

            }
            else if (numPhrases == 4) {
                if (i < 2) {
                    blankButton[i].transform.position = new Vector3(0.35f + 3.25f * (i + 1), 6f, 0f);
                }
                else {
                    blankButton[i].transform.position = new Vector3(0.35f + 3.25f * (i - 2 + 1), 4.9f, 0f);
                }

            }
            else {
                blankButton[i].transform.position = new Vector3(-1.25f + 3.25f * (i + 1), 5.5f, 0f);
            }

            // Saved so createButtons can place phrases and a missed drop can be sent back.
            xPos[i] = blankButton[i].transform.position.x;
            yPos[i] = blankButton[i].transform.position.y;

            blankButton[i].transform.localScale = new Vector3(1.3f, 1.1f, 0f);
        }
    }

    void createButtons() {
        for (int i = 0; i < numPhrases; i++) {
            button[i] = GameObject.Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
            SpriteRenderer spriteRenderer1 = button[i].GetComponent<SpriteRenderer>();
            spriteRenderer1.sprite = buttonImage;

            // Phrase i starts 2.85 units below the slot given by positionOfAnswer[i], at z -1.
            // With three phrases and positionOfAnswer[0] = 2, phrase 0 starts at (8.5, 2.65, -1).
            button[i].transform.position = new Vector3(xPos[positionOfAnswer[i]], yPos[positionOfAnswer[i]] - 2.85f, -1f);

            button[i].AddComponent<BoxCollider2D>();

            button[i].AddComponent<DragSentenceJumbled>();
            DragSentenceJumbled script = button[i].GetComponent<DragSentenceJumbled>();
            // spriteNumber is i, the same index checkPosition takes.
            script.spriteNumber = i;

            // Grows to the slot's 1.3 × 1.1 scale over 0.5 s.
            iTween.ScaleTo(button[i], iTween.Hash("x", 1.3f, "y", 1.1f, "default", 0.1, "time", 0.5f));

            buttonText[i] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            buttonTmp[i] = buttonText[i].GetComponent<TextMeshPro>();
            buttonTmp[i].text = sentences[sentenceNum][i];
            buttonTmp[i].enableAutoSizing = false;
            buttonTmp[i].enableWordWrapping = false;
            buttonTmp[i].fontSize = 2.8f;
            buttonTmp[i].color = Color.white;
            buttonText[i].transform.position = new Vector3(button[i].transform.position.x, button[i].transform.position.y, -0.1f);
            // Parenting makes the text follow the button and be destroyed along with it.
            buttonText[i].transform.parent = button[i].transform;
        }
    }

    public void checkPosition(int letterNumber) {

        // Phrase i is always measured against the slot with the same index. The Vector3 positions
        // are converted to Vector2, so z is ignored. For example, a drop at (5.6, 5.9) for the
        // slot at (5.25, 6) is about 0.36 away and is accepted.
        float distance = Vector2.Distance(blankButton[letterNumber].transform.position, button[letterNumber].transform.position);

        if (distance < 1.0f) {
            AudioManager.playPopButton();
            AudioFx.playCorrectAudio();
            StartCoroutine(ParticleManager.playParticle("blast", button[letterNumber].transform.position, 0));

            BoxCollider2D phraseCollider = button[letterNumber].GetComponent<BoxCollider2D>();
            phraseCollider.enabled = false;

            // The snap target uses the same formulas as createQuestion, with z -1 and a time of 0.
            if (numPhrases == 5) {
                if (letterNumber < 3) {
                    iTween.MoveTo(button[letterNumber], new Vector3(-1.25f + 3.25f * (letterNumber + 1), 6f, -1f), 0);
                }
                else {
                    iTween.MoveTo(button[letterNumber], new Vector3(0.35f + 3.25f * (letterNumber - 3 + 1), 4.9f, -1f), 0);
                }
            }
            else if (numPhrases == 4) {
                if (letterNumber < 2) {
                    iTween.MoveTo(button[letterNumber], new Vector3(0.35f + 3.25f * (letterNumber + 1), 6f, -1f), 0);
                }
                else {
                    iTween.MoveTo(button[letterNumber], new Vector3(0.35f + 3.25f * (letterNumber - 2 + 1), 4.9f, -1f), 0);
                }

            }
            else {
                iTween.MoveTo(button[letterNumber], new Vector3(-1.25f + 3.25f * (letterNumber + 1), 5.5f, -1f), 0);
            }

            // Counts accepted drops; the round is complete when this reaches numPhrases.
            numTotal++;
        }
        else {
            MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
            AudioFx.playWrongAudio();
            SoundEffectsAudio.playNegativeAudio();
            // On a miss, the phrase is moved back under its starting slot, 3 units down, which is
            // close to the 2.85 used when it was created.
            iTween.MoveTo(button[letterNumber], new Vector3(xPos[positionOfAnswer[letterNumber]], yPos[positionOfAnswer[letterNumber]] - 3f, -1f), 0);

        }

        // Checked after both branches, but it can only be true right after the last accepted drop.
        if (numTotal == numPhrases) {
            MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);
            SoundEffectsAudio.playPositiveAudio();
            for (int i = 0; i < numPhrases; i++) {
                StartCoroutine(ParticleManager.playParticle("blast", new Vector3(blankButton[i].transform.position.x, blankButton[i].transform.position.y, 0), i));
            }
            StartCoroutine(delayedDestroyObjects());
        }


    }

    /// <summary>
    /// Destroys the current round's objects, then builds a new round.
    /// </summary>
    public void destroyObjects() {

        Debug.Log("Destroy fired");
        for (int i = 0; i < button.Length; i++) {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
            Destroy(blankButton[i]);
        }

        SetupQuestion();
    }

    /// <summary>
    /// The 3 s wait lets the celebration play before the objects are removed. It then sends
    /// QUESTIONOVER and tells GameDecider to finish the question and choose the next game.
    /// </summary>
    public IEnumerator delayedDestroyObjects() {
        yield return new WaitForSeconds(3f);
        Debug.Log("Destroy fired");
        for (int i = 0; i < button.Length; i++) {
            Destroy(button[i]);
            Destroy(buttonText[i]);
            Destroy(buttonTmp[i]);
            Destroy(blankButton[i]);
        }
        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1.5f, 0);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }
}
