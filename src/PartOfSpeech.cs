/*
 * Runs a part-of-speech game in which four words fall down the screen in fixed columns and the
 * player taps one whose part of speech matches the label at the top right. SetupQuestion builds a
 * round: it fills the word table, picks four different table indices and the target slot, then
 * creates the pause and play buttons, the label, the falling words and the score. Each falling
 * word restarts its own fall through an onComplete callback. checkAnswer scores each tap and, on a
 * hit, swaps that word and redraws the label. In level 0 a 60-second countdown ends the round
 * through delayedDestroyObjects; in other levels every eighth hit sends QUESTIONOVER.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using com.ootii.Messages;
using DG.Tweening;

public class PartOfSpeech : MonoBehaviour {

    /// <summary>
    /// Fetched in Start from the same GameObject and used only when a timed round ends, to finish
    /// the question and pick the next game.
    /// </summary>
    private GameDecider gameDecider;

    public GameObject objects;
    public GameObject objectText;
    public GameObject choicesText;
    private GameObject instructionsText;
    private TextMeshPro instructionsTmp;

    private int questionNum;

    public Sprite pauseImage;
    public Sprite playImage;

    private GameObject pauseBtn;
    private GameObject playBtn;

    private GameObject wordType;
    private TextMeshPro wordTypeTmp;

    /// <summary>
    /// The four falling word objects, indexed by slot 0–3, the same slot index used by wordsTmp,
    /// chosenWords and posX.
    /// </summary>
    private GameObject[] wordsText;
    private TextMeshPro[] wordsTmp;
    /// <summary>
    /// wordList indices shown in the four slots; -1 marks a slot not yet filled while chooseWords
    /// runs. Being static, it is shared by every PartOfSpeech instance.
    /// </summary>
    private static int[] chosenWords;
    /// <summary>
    /// Slot whose part of speech becomes the target label, so the label always matches at least the
    /// word in that slot.
    /// </summary>
    private static int chosenNumber;

    /// <summary>
    /// Set by pausePlayFunction; while true, taps are ignored in checkAnswer and SetGuard stops
    /// counting down.
    /// </summary>
    private bool gamePaused;

    private GameObject scoreText;
    private TextMeshPro scoreTmp;

    private GameObject timerText;
    private TextMeshPro timerTmp;

    private GameObject goodJobText;
    private TextMeshPro goodJobTmp;

    /// <summary>
    /// Counts correct answers outside level 0; the eighth one sends QUESTIONOVER and resets the
    /// count to 0.
    /// </summary>
    private int forAds;
    /// <summary>
    /// Reset to 0 by SetupQuestion, raised by 100 per hit and lowered by 50 per miss, so it can go
    /// negative: a miss on the first tap shows "Score: -50".
    /// </summary>
    private int score;
    /// <summary>
    /// Seconds left in the round; set to 60 only in level 0.
    /// </summary>
    private int numTime;

    /// <summary>
    /// X positions of the four columns, one per slot; each word starts at y 6.74 and falls to y
    /// 1.5.
    /// </summary>
    float[] posX = { 2f, 4.19f, 6.44f, 8.8f };
    /// <summary>
    /// Fifty rows of {word, part-of-speech label}. The label is shown as the target, compared in
    /// checkAnswer and lowercased as the audio key. createListWords fills every index from 0 to 49,
    /// which matters because any index in that range can be drawn.
    /// </summary>
    string[][] wordList = new string[50][];

    /// <summary>
    /// Entries are assigned out of index order, grouped by label; the whole table is rewritten on
    /// each SetupQuestion call.
    /// </summary>
    void createListWords() {
        //Enter the following Adjective, Adverb, Noun, or Verb in the format of...
        //           "wordList[x] = new string[] {\"word\", \"partOfSpeech\"};

        //Prepositions...

        wordList[0] = new string[] { "down", "Preposition" };
        wordList[18] = new string[] { "above", "Preposition"};
        wordList[19] = new string[] { "under", "Preposition"};
        wordList[20] = new string[] { "below", "Preposition"};
        wordList[6] = new string[] { "below", "Preposition"};
        wordList[31] = new string[] { "with", "Preposition"};
        wordList[32] = new string[] { "to", "Preposition"};
        wordList[33] = new string[] { "around", "Preposition"};
        wordList[34] = new string[] { "between", "Preposition"};

        //Nouns...

        wordList[1] = new string[] { "flower", "Noun"};
        wordList[4] = new string[] { "tree", "Noun"};
        wordList[10] = new string[] { "water", "Noun"};
        wordList[11] = new string[] { "dress", "Noun"};
        wordList[21] = new string[] { "cat", "Noun"};
        wordList[25] = new string[] { "shoes", "Noun"};
        wordList[26] = new string[] { "apple", "Noun"};
        wordList[35] = new string[] { "bicycle", "Noun"};
        wordList[36] = new string[] { "planet", "Noun"};
        wordList[37] = new string[] { "mother", "Noun"};
        wordList[38] = new string[] { "bear", "Noun"};
        wordList[39] = new string[] { "foot", "Noun"};

        //Verbs...

        wordList[2] = new string[] { "walk", "Verb"};
        wordList[5] = new string[] { "drink", "Verb"};
        wordList[12] = new string[] { "bark", "Verb"};
        wordList[13] = new string[] { "sleeps", "Verb"};
        wordList[23] = new string[] { "leave", "Verb"};
        wordList[27] = new string[] { "eat", "Verb"};
        wordList[44] = new string[] { "was", "Verb"};
        wordList[45] = new string[] { "stop", "Verb"};
        wordList[46] = new string[] { "wash", "Verb"};
        wordList[47] = new string[] { "jump", "Verb"};
        wordList[48] = new string[] { "read", "Verb"};
        wordList[49] = new string[] { "watch", "Verb"};

        //Adjectives...

        wordList[3] = new string[] { "pretty", "Adjective"};
        wordList[7] = new string[] { "little", "Adjective"};
        wordList[14] = new string[] { "fresh", "Adjective"};
        wordList[15] = new string[] { "fluffy", "Adjective"};
        wordList[22] = new string[] { "red", "Adjective"};
        wordList[24] = new string[] { "tiny", "Adjective"};
        wordList[40] = new string[] { "dry", "Adjective"};
        wordList[41] = new string[] { "nice", "Adjective"};
        wordList[42] = new string[] { "happy", "Adjective"};
        wordList[43] = new string[] { "long", "Adjective"};

        //Adverbs...

        wordList[8] = new string[] { "often", "Adverb"};
        wordList[9] = new string[] { "quickly", "Adverb"};
        wordList[16] = new string[] { "today", "Adverb"};
        wordList[17] = new string[] { "later", "Adverb"};
        wordList[28] = new string[] { "always", "Adverb"};
        wordList[29] = new string[] { "never", "Adverb"};
        wordList[30] = new string[] { "usually", "Adverb"};
    }

    // Use this for initialization
    void Start() {
        gameDecider = GetComponent<GameDecider>();
    }

    public void SetupQuestion() {
        // Seeds Unity's generator from the clock; the long tick count is cast to int, keeping only
        // its low 32 bits.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks; //randomize random

        wordsText = new GameObject[4];
        wordsTmp = new TextMeshPro[4];
        // Must be reset to -1 before chooseWords, which rejects any index already present; -1 can
        // never be drawn, so no slot blocks a draw.
        chosenWords = new int[] { -1, -1, -1, -1 };
        gamePaused = false;
        forAds = 0;
        // The int overload of Range excludes its upper bound, giving a slot from 0 to 3.
        chosenNumber = UnityEngine.Random.Range(0, 4);

        score = 0;

        // The order matters: the table must be filled before createInstructions and createWords
        // read it, and chosenWords and chosenNumber must be set before the label and words are
        // built.
        createListWords();
        chooseWords();
        createPauseBtn();
        createInstructions();
        createWords();
        createScoreAndTimer();
    }

    void chooseWords() {
        int randomWords;

        // For each slot, draws indices from 0 to 49 until one is not already in any slot. For
        // example, if slots 0 and 1 hold 12 and 40, a draw of 12 for slot 2 is thrown away and
        // redrawn. The loop ends because 50 indices are far more than the four slots.
        for (int h = 0; h < 4; h++) {
            do {
                randomWords = UnityEngine.Random.Range(0, wordList.Length);
            } while (randomWords == chosenWords[0] || randomWords == chosenWords[1] || randomWords == chosenWords[2] || randomWords == chosenWords[3]);

            chosenWords[h] = randomWords;
        }
    }

    void sayInstructions() {

    }

    void createInstructions() {
        // The label is built from the choicesText prefab, right-aligned at (9, 2), and shows the
        // target slot's part of speech.
        wordType = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
        wordTypeTmp = wordType.GetComponent<TextMeshPro>();
        wordTypeTmp.text = wordList[chosenWords[chosenNumber]][1];
        wordTypeTmp.fontStyle = FontStyles.Bold;
        wordTypeTmp.color = Color.black;
        wordTypeTmp.alignment = TextAlignmentOptions.Right;
        wordType.transform.position = new Vector3(9f, 2f, 0f);

        // "an" is used for the labels that start with a vowel, Adverb and Adjective, while Noun,
        // Verb and Preposition keep "a", giving for example "Tap an Adverb word". replaceWord
        // repeats the same rule.
        string a = "Tap a ";
        if (wordTypeTmp.text == "Adverb" || wordTypeTmp.text == "Adjective") {
            a = "Tap an ";
        }

        QuestionManager.setQuestionText(a + wordTypeTmp.text + " word");
        // The question audio is keyed on "partOfSpeech" plus the lowercased label, for example
        // "adjective".
        QuestionAnswerAudio.queQuestion("partOfSpeech", wordTypeTmp.text.ToLower(), null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());
    }

    void createWords() {

        for (int k = 0; k < 4; k++) {
            // Each word spawns at its column posX[k] at height 6.74 and is named after its slot
            // number.
            wordsText[k] = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            wordsTmp[k] = wordsText[k].GetComponent<TextMeshPro>();
            wordsTmp[k].text = wordList[chosenWords[k]][0];
            wordsTmp[k].color = Color.black;
            wordsText[k].name = k.ToString();
            wordsText[k].transform.position = new Vector3(posX[k], 6.74f, 0f);
            // Two scale tweens run in turn: x is squashed to 0 and y stretched to 1.5 almost at
            // once, then after 0.5 s the word grows back to 1 by 1 over 2 s, so it appears to
            // unfold.
            iTween.ScaleTo(wordsText[k], iTween.Hash("x", 0.0, "y", 1.5f, "default", 0.1, "time", 0.01f));
            iTween.ScaleTo(wordsText[k], iTween.Hash("x", 1.0, "y", 1f, "default", 0.1, "time", 2f, "delay", 0.5f));

            // The four branches differ only in the callback name, one per slot, so each word's
            // restart moves only its own slot. The fall lasts 10 × Random.Range(1f, 4f), which is
            // 10 to 40 s; a draw of 2.5 gives a 25-second fall from 6.74 to 1.5, after a 1 s
            // delay.
            if (k == 0) {
                iTween.MoveTo(wordsText[k], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "delay", 1f, "onComplete", "wordOne", "onCompleteTarget", gameObject));
            }
            else if (k == 1) {
                iTween.MoveTo(wordsText[k], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "delay", 1f, "onComplete", "wordTwo", "onCompleteTarget", gameObject));
            }
            else if (k == 2) {
                iTween.MoveTo(wordsText[k], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "delay", 1f, "onComplete", "wordThree", "onCompleteTarget", gameObject));
            }
            else if (k == 3) {
                iTween.MoveTo(wordsText[k], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "delay", 1f, "onComplete", "wordFour", "onCompleteTarget", gameObject));
            }

            // The touch component gets slot k, the same index checkAnswer takes, together with the
            // game name.
            wordsText[k].AddComponent<NewTouch>();
            NewTouch script = wordsText[k].GetComponent<NewTouch>();
            script.answerNumber = k;
            script.currentGame = "partsOfSpeech";
        }
    }

    /// <summary>
    /// Called after a correct tap. It gives slot num a new random entry and redraws the target from
    /// all four slots, then announces the new question again. Only the text changes: the word keeps
    /// falling from where it was.
    /// </summary>
    void replaceWord(int num) {

        chosenWords[num] = UnityEngine.Random.Range(0, wordList.Length);

        wordsTmp[num].text = wordList[chosenWords[num]][0];

        // The new target can come from any slot, not only the one just replaced, so the label may
        // stay the same.
        chosenNumber = UnityEngine.Random.Range(0, 4);
        wordTypeTmp.text = wordList[chosenWords[chosenNumber]][1];

        string a = "Tap a ";
        if (wordTypeTmp.text == "Adverb" || wordTypeTmp.text == "Adjective") {
            a = "Tap an ";
        }

        QuestionManager.setQuestionText(a + wordTypeTmp.text + " word");
        QuestionAnswerAudio.queQuestion("partOfSpeech", wordTypeTmp.text.ToLower(), null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());
    }

    /// <summary>
    /// The score text is always created; the timer, the hidden "Good Job!" text and the countdown
    /// exist only in level 0.
    /// </summary>
    void createScoreAndTimer() {
        scoreText = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
        scoreTmp = scoreText.GetComponent<TextMeshPro>();
        scoreTmp.text = "Score: " + score.ToString();
        scoreTmp.enableWordWrapping = false;
        scoreTmp.alignment = TextAlignmentOptions.Left;
        scoreTmp.color = Color.black;
        scoreTmp.fontStyle = FontStyles.Bold;
        scoreText.transform.position = new Vector3(1.2f, 6.32f, 0f);

        // Level 0 is the timed mode, where SetGuard ends the round after 60 s; other levels have
        // no timer, and checkAnswer's forAds count sends QUESTIONOVER instead.
        if (MainAppManager.Instance.getLevel() == 0) {
            numTime = 60;

            timerText = Instantiate(choicesText, new Vector3(0, 0, 0), Quaternion.identity);
            timerTmp = timerText.GetComponent<TextMeshPro>();
            timerTmp.text = "Time: " + numTime.ToString();
            timerTmp.alignment = TextAlignmentOptions.Left;
            timerTmp.color = Color.black;
            timerTmp.fontStyle = FontStyles.Bold;
            timerText.transform.position = new Vector3(1.2f, 1.66f, 0f);

            goodJobText = Instantiate(objectText, new Vector3(0, 0, 0), Quaternion.identity);
            goodJobTmp = goodJobText.GetComponent<TextMeshPro>();
            goodJobTmp.text = "Good Job!";
            goodJobTmp.enableAutoSizing = false;
            goodJobTmp.fontSize = 13f;
            goodJobTmp.color = Color.black;
            goodJobTmp.fontStyle = FontStyles.Bold;
            goodJobText.transform.position = new Vector3(5f, 4f, 0f);
            // Created hidden; delayedDestroyObjects turns its renderer on when the time runs out.
            goodJobText.GetComponent<Renderer>().enabled = false;
            StartCoroutine("SetGuard");
        }
    }

    void createPauseBtn() {

        // Play and pause are two sprite objects placed at the same spot (0.5, 5.65), and only one
        // of them is active at a time. Play starts hidden because a round starts unpaused.
        playBtn = GameObject.Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
        SpriteRenderer spriteRenderer1 = playBtn.GetComponent<SpriteRenderer>();
        spriteRenderer1.sprite = playImage;
        playBtn.transform.position = new Vector3(0.5f, 5.65f, 0);
        playBtn.transform.localScale = new Vector3(0.55f, 0.55f, 0);
        playBtn.SetActive(false);
        // The collider is set to 1.5 times the RectTransform rect, so the tap area is larger than
        // the sprite; the Vector3 is converted to a Vector2, dropping the -1.
        playBtn.GetComponent<BoxCollider2D>().size = new Vector3(playBtn.GetComponent<RectTransform>().rect.width * 1.5f, playBtn.GetComponent<RectTransform>().rect.height * 1.5f, -1);
        playBtn.AddComponent<PausePlay>();


        pauseBtn = GameObject.Instantiate(objects, new Vector3(4.1f, 4.6f, 0), Quaternion.identity);
        SpriteRenderer spriteRenderer2 = pauseBtn.GetComponent<SpriteRenderer>();
        spriteRenderer2.sprite = pauseImage;
        pauseBtn.transform.position = new Vector3(0.5f, 5.65f, 0);
        pauseBtn.transform.localScale = new Vector3(0.55f, 0.55f, 0);
        pauseBtn.GetComponent<BoxCollider2D>().size = new Vector3(pauseBtn.GetComponent<RectTransform>().rect.width * 1.5f, pauseBtn.GetComponent<RectTransform>().rect.height * 1.5f, -1);
        pauseBtn.AddComponent<PausePlay>();
    }

    /// <summary>
    /// Uses which button is visible as the pause state: a visible play button means the game is
    /// paused. Pausing freezes the four word tweens and sets gamePaused; resuming undoes both and
    /// swaps the buttons back.
    /// </summary>
    public void pausePlayFunction() {

        if (playBtn.activeInHierarchy) {
            gamePaused = false;
            iTween.Resume(wordsText[0]);
            iTween.Resume(wordsText[1]);
            iTween.Resume(wordsText[2]);
            iTween.Resume(wordsText[3]);

            playBtn.SetActive(false);
            pauseBtn.SetActive(true);
        } else {
            gamePaused = true;
            iTween.Pause(wordsText[0]);
            iTween.Pause(wordsText[1]);
            iTween.Pause(wordsText[2]);
            iTween.Pause(wordsText[3]);

            playBtn.SetActive(true);
            pauseBtn.SetActive(false);
        }
    }

    /// <summary>
    /// When slot 0 reaches y 1.5, it jumps back to the top of its column and starts a new fall with
    /// a fresh random time and no 1 s delay. Naming itself as the next callback makes this loop
    /// repeat until the object is destroyed. wordTwo, wordThree and wordFour do the same for slots
    /// 1 to 3.
    /// </summary>
    void wordOne() {
        wordsText[0].transform.position = new Vector3(posX[0], 6.74f, 0f);
        iTween.MoveTo(wordsText[0], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "onComplete", "wordOne", "onCompleteTarget", gameObject));
    }

    void wordTwo() {
        wordsText[1].transform.position = new Vector3(posX[1], 6.74f, 0f);
        iTween.MoveTo(wordsText[1], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "onComplete", "wordTwo", "onCompleteTarget", gameObject));
    }

    void wordThree() {
        wordsText[2].transform.position = new Vector3(posX[2], 6.74f, 0f);
        iTween.MoveTo(wordsText[2], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "onComplete", "wordThree", "onCompleteTarget", gameObject));
    }

    void wordFour() {
        wordsText[3].transform.position = new Vector3(posX[3], 6.74f, 0f);
        iTween.MoveTo(wordsText[3], iTween.Hash("y", 1.5f, "default", 0.1, "easetype", "linear", "time", 10f * UnityEngine.Random.Range(1f, 4f), "onComplete", "wordFour", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// num is the tapped slot index; taps are ignored while paused.
    /// </summary>
    public void checkAnswer(int num) {

        if (!gamePaused) {
            // The tapped word is compared with the label text, not with chosenNumber, so any word
            // on screen with the same part of speech counts as correct.
            if (wordTypeTmp.text == wordList[chosenWords[num]][1]) {
                MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0);

                // replaceWord runs first; the particle still appears at the tapped word because
                // replaceWord only changes its text, not its position.
                replaceWord(num);
                score += 100;
                scoreTmp.text = "Score: " + score.ToString();

                AudioFx.playCorrectAudio();
                StartCoroutine(ParticleManager.playParticle("blast", wordsText[num].transform.position, 0));

                if (MainAppManager.Instance.getLevel() != 0) {
                    forAds++;
                    print("it went here sa forads");
                    // On the eighth hit, QUESTIONOVER is sent with 5.0f and the count resets, so
                    // the ninth hit starts a new count of eight.
                    if (forAds == 8) {
                        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 5.0f, 0);
                        forAds = 0;
                    }
                }
            }
            else {
                MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0);
                score -= 50;
                scoreTmp.text = "Score: " + score.ToString();

                AudioFx.playWrongAudio();
            }
        }
    }

    /// <summary>
    /// Counts down one second per call, except while paused, and restarts itself until numTime
    /// reaches 0. It is started only in level 0, where timerTmp and goodJobText exist.
    /// </summary>
    IEnumerator SetGuard() {
        yield return new WaitForSeconds(1f);
        if (!gamePaused) {
            numTime--;
        }
        // The timer text is refreshed even while paused, but then it shows the same value.
        timerTmp.text = "Time: " + numTime.ToString();
        // numTime falls by at most one per second, so from 60 it reaches exactly 0 after 60
        // unpaused seconds. At that point no further SetGuard is started.
        if (numTime == 0) {
            StartCoroutine(delayedDestroyObjects());
        }
        else {
            StartCoroutine(SetGuard());
        }
    }

    /// <summary>
    /// Only logs and calls SetupQuestion, which builds a new round.
    /// </summary>
    public void destroyObjects() {

        Debug.Log("Destroy fired");
        SetupQuestion();
    }

    /// <summary>
    /// Ends a timed round. After 1 s it shows "Good Job!", removes the buttons, the label and the
    /// words, and plays the celebration. After 3 more seconds it removes the remaining texts, sends
    /// QUESTIONOVER and tells GameDecider to finish and choose the next game. The score stays
    /// visible until that point.
    /// </summary>
    public IEnumerator delayedDestroyObjects() {
        yield return new WaitForSeconds(1f);
        goodJobText.GetComponent<Renderer>().enabled = true;

        Destroy(pauseBtn);
        Destroy(playBtn);
        Destroy(wordType);
        for (int i = 0; i < wordsText.Length; i++) {
            iTween.Pause(wordsText[i]);
            Destroy(wordsText[i]);
        }

        AudioFx.playCorrectAudio();
        SoundEffectsAudio.playPositiveAudio();
        StartCoroutine(ParticleManager.playParticle("blast", goodJobText.transform.position, 0));

        yield return new WaitForSeconds(3f);
        Destroy(goodJobText);
        Destroy(scoreText);
        Destroy(timerText);

        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1.0f, 0);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
    }
}
