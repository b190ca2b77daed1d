/*
 * Runs one spelling question. SetupQuestion picks a random word from spellingWords, builds a row
 * of slot backgrounds and one draggable letter sprite per character scattered over ten fixed
 * spots, and queues the word's audio. Extra SpellingGame components go on the replay button and on
 * each letter to carry per-object data, and only one whose audiotype is "replay" reacts to clicks.
 * checkPosition takes a letter's index, snaps the letter into a matching empty slot or sends it
 * back, and counts placements. When every slot is filled, startCounting coroutines replay the
 * letters in slot order, and delayedDestroyObjects removes groupObject and hands control to
 * GameDecider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Messages;

public class SpellingGame : MonoBehaviour
{
    //references
    GameDecider gameDecider;
    GameObject questionText;
    /// <summary>
    /// Index 1 is the slot background sprite and index 2 the replay button sprite, so the list
    /// needs at least three entries.
    /// </summary>
    public List<Sprite> imageList = new List<Sprite>();
    /// <summary>
    /// Indexed by letterReturn, so it needs 26 sprites ordered a to z.
    /// </summary>
    public List<Sprite> lettersDragList = new List<Sprite>();
    QuestionManager questionManager;
    GameObject gameboard;

    // Objects
    int[] randomPos;
    /// <summary>
    /// Index into spellingWords of the current word, not a count; it is also handed to the replay
    /// button as audioNumber.
    /// </summary>
    int totalWord = 0;
    /// <summary>
    /// Every entry is lowercase, which letterReturn needs in order to pick the right sprite.
    /// </summary>
    string[] spellingWords = { "about", "above", "airplane", "almost", "along", "always", "around", "because", "been", "before", "began", "begin", "below", "best", "better", "between", "birthday", "body", "book", "both", "bring", "call", "carry", "children", "city", "clean", "close", "cloud", "cold", "color", "country", "crowd", "decimal", "desert", "division", "does", "done", "draw", "drink", "earth", "electric", "energy", "engine", "enough", "every", "everyone", "example", "face", "fall", "family", "fast", "father", "field", "first", "flower", "food", "found", "fraction", "free", "full", "gave", "giraffe", "girls", "goes", "ground", "group", "grow", "hard", "head", "hear", "hexagon", "hold", "however", "hurt", "idea", "jump", "keep", "kind", "last", "late", "laugh", "learn", "leave", "left", "life", "light", "list", "long", "machine", "made", "many", "might", "mile", "mist", "mountain", "much", "music", "myself", "natural", "near", "never", "next", "night", "often", "once", "only", "open", "paper", "pick", "plant", "position", "pull", "read", "real", "return", "right", "river", "rock", "round", "school", "seal", "second", "seen", "serve", "shall", "shouted", "show", "shut", "side", "sing", "sleep", "small", "someone", "song", "start", "state", "stop", "tell", "their", "these", "third", "those", "thought", "tiger", "today", "together", "took", "town", "turned", "until", "upon", "very", "walk", "warm", "wash", "watch", "weak", "week", "which", "while", "wish", "work", "world", "worth", "would", "write", "young", "your" };
    GameObject groupObject;
    GameObject replayBtn;
    /// <summary>
    /// One slot background per letter. A slot counts as empty while its Renderer is enabled, and
    /// checkPosition disables the Renderer when the slot is filled.
    /// </summary>
    GameObject[] letterBg;
    /// <summary>
    /// Letter objects in word order: toDragLetters[i] shows character i of the word, and
    /// randomPos[i] is its scatter spot.
    /// </summary>
    GameObject[] toDragLetters;
    GameObject[] passLetters;
    /// <summary>
    /// Maps each slot index to the index of the letter placed there. checkPosition fills it and the
    /// end-of-word replay reads it.
    /// </summary>
    int[] referenceNum;
    /// <summary>
    /// Scratch distances from the dropped letter to each slot, overwritten on every checkPosition
    /// call.
    /// </summary>
    float[] distance;
    int numLetters;
    /// <summary>
    /// Holds the word length; checkPosition treats the question as done once correctLetter reaches
    /// it.
    /// </summary>
    int totalLetterLength;
    int correctLetter;
    /// <summary>
    /// These three are set only on the helper SpellingGame components that SetupQuestion attaches
    /// to the replay button and to the letters; OnMouseDown reads audiotype.
    /// </summary>
    public string letterAudio;
    public int audioNumber;
    public string audiotype;
    /// <summary>
    /// Slot x positions. SetupQuestion replaces this default with a layout sized to the word, and
    /// checkPosition reads the same array to snap letters, so it must stay unchanged between setup
    /// and drops. For word lengths outside 3 to 10 this 7-entry default stays in use.
    /// </summary>
    float[] xPos = { 3f, 4.3f, 5.6f, 6.9f, 8.2f, 9.5f, 10.8f };
    /// <summary>
    /// Ten scatter spots for unplaced letters, paired by index with yPosRan. Because each letter
    /// needs its own spot, a word can have at most 10 letters.
    /// </summary>
    float[] xPosRan = { 0.63f, 1.24f, 2.55f, 3.94f, 3.83f, 5.21f, 6.56f, 6.67f, 7.95f, 9.29f };
    float[] yPosRan = { 3.36f, 2f, 2.95f, 3.26f, 2f, 2.19f, 3.34f, 2f, 3.14f, 2.25f };

  
    /// <summary>
    /// Maps a one-character lowercase string to its alphabet index, so "k" gives 10. Anything else,
    /// such as an uppercase letter or a longer string, falls through to 0, the same result as "a".
    /// </summary>
    public int letterReturn(string letter)
    {
        int letterPos = 0;

        if (letter == "a")
        {
            letterPos = 0;
        }
        else if (letter == "b")
        {
            letterPos = 1;
        }
        else if (letter == "c")
        {
            letterPos = 2;
        }
        else if (letter == "d")
        {
            letterPos = 3;
        }
        else if (letter == "e")
        {
            letterPos = 4;
        }
        else if (letter == "f")
        {
            letterPos = 5;
        }
        else if (letter == "g")
        {
            letterPos = 6;
        }
        else if (letter == "h")
        {
            letterPos = 7;
        }
        else if (letter == "i")
        {
            letterPos = 8;
        }
        else if (letter == "j")
        {
            letterPos = 9;
        }
        else if (letter == "k")
        {
            letterPos = 10;
        }
        else if (letter == "l")
        {
            letterPos = 11;
        }
        else if (letter == "m")
        {
            letterPos = 12;
        }
        else if (letter == "n")
        {
            letterPos = 13;
        }
        else if (letter == "o")
        {
            letterPos = 14;
        }
        else if (letter == "p")
        {
            letterPos = 15;
        }
        else if (letter == "q")
        {
            letterPos = 16;
        }
        else if (letter == "r")
        {
            letterPos = 17;
        }
        else if (letter == "s")
        {
            letterPos = 18;
        }
        else if (letter == "t")
        {
            letterPos = 19;
        }
        else if (letter == "u")
        {
            letterPos = 20;
        }
        else if (letter == "v")
        {
            letterPos = 21;
        }
        else if (letter == "w")
        {
            letterPos = 22;
        }
        else if (letter == "x")
        {
            letterPos = 23;
        }
        else if (letter == "y")
        {
            letterPos = 24;
        }
        else if (letter == "z")
        {
            letterPos = 25;
        }
        return letterPos;
    }

    void Start()
	{
		// GameDecider must sit on the same GameObject; checkPosition, destroyObjects and
		// delayedDestroyObjects all call it.
		gameDecider = this.gameObject.GetComponent<GameDecider>();
	}

	public void SetupQuestion()
	{
		// Reseeds Unity's generator from the clock's tick count, truncated to int, so the word and
		// the scatter differ from one question to the next.
		UnityEngine.Random.seed = (int) System.DateTime.Now.Ticks;   

		QuestionManager.setQuestionText("Spell the word ...");

        // Both counters are reset here, so a new question starts with no placed letters.
        totalLetterLength = 0;
        correctLetter = 0;

		// Parent for every object this question creates, so destroying this one object clears the
		// whole board.
		groupObject = new GameObject("groupObject");
		// The int overload of Range excludes its upper bound, so any index of spellingWords can be
		// drawn.
		totalWord = UnityEngine.Random.Range(0, spellingWords.Length);
        replayBtn = new GameObject("replaybtn");
        replayBtn.AddComponent<BoxCollider2D>();
        replayBtn.AddComponent<SpriteRenderer>();
        SpriteRenderer replaySprite = replayBtn.GetComponent<SpriteRenderer>();
        replaySprite.sprite = imageList[2];
        // The replay button gets its own SpellingGame so that its OnMouseDown, seeing audiotype
        // "replay", can play the question audio again. Its BoxCollider2D is what lets it receive
        // the click.
        replayBtn.AddComponent<SpellingGame>();
        SpellingGame replayGame = replayBtn.GetComponent<SpellingGame>();
        replayGame.audioNumber = totalWord;
        replayGame.audiotype = "replay";
        replayBtn.transform.position = new Vector3(.72f, 5.85f, -1f);
        replayBtn.transform.localScale = new Vector3(.6f, .6f, -1f);
        // The word length sizes every per-letter array below and picks the slot layout and scale.
        numLetters = spellingWords[totalWord].Length;
        replayBtn.transform.parent = groupObject.transform;
        letterBg = new GameObject[numLetters];
        toDragLetters = new GameObject[numLetters];
        totalLetterLength = numLetters;
        passLetters = new GameObject[numLetters];
        distance = new float[numLetters];
        referenceNum = new int[numLetters];
        // One entry per scatter spot. -1 never equals a Range result, so entries not yet filled
        // block nothing in the uniqueness check.
        randomPos = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };   
        //check randomness of the choices
        for (int addLetter = 0; addLetter < numLetters; addLetter++)
        {
            int randomPosAssign;
            do
            {
                // Redraws until it finds a spot no earlier letter holds. This always ends as long
                // as the word has at most 10 letters.
                randomPosAssign = UnityEngine.Random.Range(0, xPosRan.Length);
            }
            while (randomPosAssign == randomPos[0] || randomPosAssign == randomPos[1] || randomPosAssign == randomPos[2] || randomPosAssign == randomPos[3] || randomPosAssign == randomPos[4] || randomPosAssign == randomPos[5] || randomPosAssign == randomPos[6] || randomPosAssign == randomPos[7] || randomPosAssign == randomPos[8] || randomPosAssign == randomPos[9]);
            // randomPos[i] becomes letter i's scatter spot, and checkPosition reuses it to send
            // the letter back.
            randomPos[addLetter] = randomPosAssign;
        }
        // Queues the word for audio. The replay button's OnMouseDown replays this same queued
        // question without queuing it again.
        QuestionAnswerAudio.queQuestion("spelling", spellingWords[totalWord], null, null, null);
        print(spellingWords[totalWord]);
        StartCoroutine(QuestionAnswerAudio.playQuestion());
        // To set up background and letters
        for (int i = 0; i < numLetters; i++)
        {
            // The layout depends only on numLetters, so picking it inside the loop gives the same
            // array on every pass.
            if (numLetters == 3)
            {
                // Slots sit 1.27 apart for 3 to 6 letters and closer for longer words (1.14, 1.17,
                // 1.06, 0.99). Each row stays centred near x 5.1 to 5.2; for example, 5 letters
                // run from 2.58 to 7.66.
                xPos = new float[] { 3.85f, 5.12f, 6.39f};
            }
            else if (numLetters == 4)
            {
                xPos = new float[] { 3.3f, 4.57f, 5.84f, 7.11f };
            }
            else if (numLetters == 5)
            {
                xPos = new float[] { 2.58f, 3.85f, 5.12f, 6.39f, 7.66f };
            }
            else if (numLetters == 6)
            {
                xPos = new float[] { 2.03f, 3.3f, 4.57f, 5.84f, 7.11f, 8.38f };
            }
            else if (numLetters == 7)
            {
                xPos = new float[] { 1.72f, 2.84f, 3.98f, 5.12f, 6.26f, 7.4f, 8.54f };
            }
            else if (numLetters == 8)
            {
                xPos = new float[] { 1.09f, 2.26f, 3.43f, 4.6f, 5.77f, 6.94f, 8.11f, 9.28f };
            }
            else if (numLetters == 9)
            {
                xPos = new float[] { 0.98f, 2.04f, 3.1f, 4.16f, 5.22f, 6.28f, 7.34f, 8.4f, 9.46f };
            }
            else if (numLetters == 10)
            {
                xPos = new float[] { 0.71f, 1.7f, 2.69f, 3.68f, 4.67f, 5.66f, 6.65f, 7.64f, 8.63f, 9.62f };
            }
           
            letterBg[i] = new GameObject("letter bg" + i);
           letterBg[i].AddComponent<SpriteRenderer>();
           SpriteRenderer BGsprite = letterBg[i].GetComponent<SpriteRenderer>();
            BGsprite.sprite = imageList[1];
            // Every slot sits on the row y 4.6, where checkPosition also snaps placed letters.
            letterBg[i].transform.position = new Vector3(xPos[i], 4.6f, 0f);
            // Longer words get smaller slot backgrounds so the row fits, for example 0.75 for 9
            // letters.
            if (numLetters == 7 || numLetters == 8)
            {
                letterBg[i].transform.localScale = new Vector3(0.85f, 0.85f, 0f);
            }
            else if (numLetters == 9)
            {
                letterBg[i].transform.localScale = new Vector3(0.75f, 0.75f, 0f);
            }
            else if (numLetters == 10)
            {
                letterBg[i].transform.localScale = new Vector3(0.71f, 0.71f, 0f);
            }
            else
            {
                letterBg[i].transform.localScale = new Vector3(0.9f, 0.9f, 0f);
            }
            // The name carries the letter only for identification in the scene; the code finds
            // letters by array index.
            toDragLetters[i] = new GameObject("letter " + spellingWords[totalWord].Substring(i, 1));
            toDragLetters[i].AddComponent<BoxCollider2D>();
            
            // A helper SpellingGame on each letter stores its character in letterAudio.
            // OnMouseDown ignores audiotype "letter", so clicking a letter plays nothing from
            // here.
            toDragLetters[i].AddComponent<SpellingGame>();
            SpellingGame letterGame = toDragLetters[i].GetComponent<SpellingGame>();
            letterGame.letterAudio = spellingWords[totalWord].Substring(i, 1);
            letterGame.audiotype = "letter";
            
            toDragLetters[i].AddComponent<SpriteRenderer>();
            SpriteRenderer dragSprite = toDragLetters[i].GetComponent<SpriteRenderer>();
            // Sprite lookup goes through letterReturn, so a character outside a to z would show
            // the "a" sprite.
            dragSprite.sprite = lettersDragList[(letterReturn(spellingWords[totalWord].Substring(i, 1)))];
            // Each letter starts at its own scatter spot; z -1 matches the depth checkPosition
            // uses when it snaps the letter into place.
            toDragLetters[i].transform.position = new Vector3(xPosRan[randomPos[i]], yPosRan[randomPos[i]], -1f);
            toDragLetters[i].transform.localScale = new Vector3(1.1f, 1.1f, 0f);
            toDragLetters[i].AddComponent<DragSpelling>();
            DragSpelling drag = toDragLetters[i].GetComponent<DragSpelling>();
            // spriteNumber stores the letter's index i, the same index that toDragLetters,
            // randomPos and the word's characters use.
            drag.spriteNumber = i;
            passLetters[i] = toDragLetters[i];
            // Parenting both the slot and the letter to groupObject lets one Destroy remove them
            // all.
            letterBg[i].transform.parent = groupObject.transform;
            toDragLetters[i].transform.parent = groupObject.transform;
           
        }
	}

    /// <summary>
    /// Handles a letter dropped within 1 unit of a slot. An empty slot accepts any letter equal to
    /// the word's letter at that slot, so with a repeated letter, such as the two o's in "book",
    /// either copy fits either slot. A match hides the slot background, locks the letter and snaps
    /// it in place. If no slot in range takes it, it goes back to its own scatter spot.
    /// </summary>
    public void checkPosition(int letterNumber)
    {
        bool wrongSlot = false;
        // Slots are scanned from left to right, and slots about 1 to 1.27 apart can both lie
        // within 1 unit, so the first matching empty slot wins.
        for(int checkNearest = 0; checkNearest < numLetters; checkNearest++)
        {
            if (letterBg[checkNearest] != null)
            {
                distance[checkNearest] = Vector2.Distance(letterBg[checkNearest].transform.position, toDragLetters[letterNumber].transform.position);
                if (distance[checkNearest] < 1f)
                {
                //Check if par of spelling word
                    if (spellingWords[totalWord].Substring(checkNearest, 1) == spellingWords[totalWord].Substring(letterNumber, 1) && letterBg[checkNearest].GetComponent<Renderer>().enabled)
                    {
                        // The placed letter is scaled 0.1 above its slot background for the same
                        // word length: 0.95 over 0.85 for 7 or 8 letters, and 1 over 0.9 for short
                        // words.
                        if (numLetters == 7 || numLetters == 8)
                        {
                            toDragLetters[letterNumber].transform.localScale = new Vector3(0.95f, 0.95f, 0f);
                        }
                        else if (numLetters == 9)
                        {
                            toDragLetters[letterNumber].transform.localScale = new Vector3(0.85f, 0.85f, 0f);
                        }
                        else if (numLetters == 10)
                        {
                            toDragLetters[letterNumber].transform.localScale = new Vector3(0.81f, 0.81f, 0f);
                        }
                        else
                        {
                            toDragLetters[letterNumber].transform.localScale = new Vector3(1f, 1f, 0f);
                        }
                        AudioManager.playPopButton();
                        AudioFx.playCorrectAudio();
                        StartCoroutine(ParticleManager.playParticle("blast", letterBg[checkNearest].transform.position, 0));
                        // Hiding the background marks the slot as filled, so the Renderer check
                        // above turns away a second letter here.
                        letterBg[checkNearest].GetComponent<Renderer>().enabled = false;
                        correctLetter++;
                        BoxCollider2D letterCollider = toDragLetters[letterNumber].GetComponent<BoxCollider2D>();
                        // The disabled collider marks the letter as placed, and the
                        // return-to-scatter check below reads it to tell a placed letter from a
                        // loose one.
                        letterCollider.enabled = false;
                        // A time of 0 makes the move immediate, landing exactly on the slot's x at
                        // y 4.6.
                        iTween.MoveTo(toDragLetters[letterNumber], new Vector3(xPos[checkNearest], 4.6f, -1f), 0f);
                        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0f);
                        //remember some reference to the letter placed in correct position
                        referenceNum[checkNearest] = letterNumber;
                        break;
                    }
                    //if wrong letter or a filled slot, a later slot in range may still take it
                    else
                    {
                        wrongSlot = true;
                    }
                }
            }
        }
        //if no slot took it then go back to the place where it was
        if (wrongSlot && toDragLetters[letterNumber].GetComponent<BoxCollider2D>().enabled)
        {
            MessageDispatcher.SendMessage(this, "WRONGANSWER", 1, 0f);
            print(letterNumber);
            // The letter goes back to the scatter spot picked for it in SetupQuestion.
            toDragLetters[letterNumber].transform.position = new Vector3(xPosRan[randomPos[letterNumber]], yPosRan[randomPos[letterNumber]], -1f);
        }
        // Checked on every call, so for "book" the fourth correct drop makes correctLetter 4 and
        // starts the ending.
        if(totalLetterLength==correctLetter)
        {
            SoundEffectsAudio.playPositiveAudio();
            gameDecider.finishQuestion();
            // Runs numLetters + 1 times. Pass 0 does nothing in startCounting, and pass k animates
            // the letter in slot k-1. For "book" the letters bob at 4, 5, 6 and 7 s, the whole
            // word plays at 9 s, and the board is destroyed at 12 s.
            for (int letterCounting = 0; letterCounting <= numLetters; letterCounting++)
            {
                if (letterCounting == 0)
                {
                  // referenceNum[0] is passed only to fill the parameter; startCounting does
                  // nothing for num 0.
                  StartCoroutine(startCounting(toDragLetters[referenceNum[letterCounting]], letterCounting));
                }
                else
                {
                    
                    // referenceNum[k-1] is the letter placed in slot k-1, so letters bob in word
                    // order even when two copies of a repeated letter landed in swapped slots.
                    StartCoroutine(startCounting(toDragLetters[referenceNum[letterCounting-1]], letterCounting));
                }
                
            }
        }
    }

    /// <summary>
    /// Acts only on the helper component of the replay button; components with any other audiotype,
    /// including the main one, do nothing on click.
    /// </summary>
    void OnMouseDown()
    {
        // Check what audio we are playing
        // Let this be the replay
        if(audiotype == "replay")
        {
            StartCoroutine(QuestionAnswerAudio.playQuestion());
        }
        
    }

    /// <summary>
    /// num 0 is a no-op. For num 1..numLetters, waits num + 3 seconds, bobs the letter and speaks
    /// letter num-1; the last one then speaks the whole word and schedules teardown.
    /// </summary>
    IEnumerator startCounting(GameObject obj, int num)
    {
        if (num == 0)
        {
            
        }
       
        else if (num <= numLetters)
        {
            // For num 2 this waits 5 s from the moment checkPosition started the coroutines, which
            // spaces the letters one second apart.
            yield return new WaitForSeconds(1f*num+3f);
            // The first tween lifts the letter 0.3 over 0.5 s. The second reads the y before the
            // lift and, after a 0.5 s delay, brings the letter back to it.
            iTween.MoveTo(obj, iTween.Hash("y", obj.transform.position.y + 0.3f, "delay", 0, "time", 0.5f));
            iTween.MoveTo(obj, iTween.Hash("y", obj.transform.position.y, "delay", 0.5f, "time", 0.5f));
            // The spoken letter comes from the word at slot num-1, not from the object's
            // letterAudio.
            QuestionAnswerAudio.playSpellingLetters(spellingWords[totalWord].Substring(num-1, 1), "letters");
            if (num == numLetters)
            {
                yield return new WaitForSeconds(2f);
                QuestionAnswerAudio.playSpellingLetters(spellingWords[totalWord], "word");
                // Only the coroutine for the last letter schedules teardown, so it happens once
                // per word.
                StartCoroutine(delayedDestroyObjects());
            }
        }
    }
	/// <summary>
	/// Tears down at once and asks GameDecider for the next game, without the QUESTIONOVER message
	/// or finishQuestion call that delayedDestroyObjects makes.
	/// </summary>
	public void destroyObjects()
	{
		Debug.Log("Destroy fired");

		gameboard.SetActive(true);
		Destroy(groupObject);
		gameDecider.decideWhichGame();
	}
    // destroy the previous question
	public IEnumerator delayedDestroyObjects()
	{
		
		// After a 3 s pause, removes the whole board through groupObject, announces the end of the
		// question and lets GameDecider choose the next game.
		yield return new WaitForSeconds(3f);
		Destroy(groupObject);
        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1f, 0f);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
	}
}
