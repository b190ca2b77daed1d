/*
 * Runs one syllable question. setupWords picks a random scrambled row and its target order, and
 * SetupQuestion spawns one tile per entry: letters become fixed text tiles and "." entries become
 * draggable red circles. Arrays are stored right to left, since posX falls as the index rises, and
 * the first and last entries are blank tiles parked off screen at x 20 and -10. dragRect, given a
 * tile's slot, swaps the tile with a neighbour it has moved past so rectImage keeps its on-screen
 * order, and dropRect snaps the tile and compares the row with answerList. A full match runs
 * spinCorrect, which locks the tiles and later destroys rectGroup and hands control to
 * GameDecider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Messages;
using TMPro;

public class Syllables : MonoBehaviour {

    //references
    GameDecider gameDecider;
    GameObject gameboard;
    GameObject rectGroup;
    AnswerVars answerVars2;
    /// <summary>
    /// Tiles in current slot order: rectImage[k] is whichever tile now sits at posX[k], and
    /// dragRect swaps entries to keep this true.
    /// </summary>
    GameObject[] rectImage;

    /// <summary>
    /// wordList is the starting row and answerList the target, both right to left with a blank at
    /// each end, where "." stands for a circle. The two arrays of a pair always have the same
    /// length.
    /// </summary>
    string[] wordList; string[] answerList;
    int ranWordlist;
    /// <summary>
    /// x per slot index, chosen in setupWords to match wordList's length.
    /// </summary>
    float[] posX;
    public GameObject rectPrefabs;

    /// <summary>
    /// Rebuilt on every drop from the current rectImage order.
    /// </summary>
    DragSyllables[] storeOrder;
    public GameObject objects;
    public GameObject objectText;
    public GameObject circlePrefab;
    public Sprite circleObj;
    GameObject instructions;
    void Start()
    {
        // GameDecider must sit on the same GameObject; spinCorrect and both teardown methods call
        // it.
        gameDecider = this.gameObject.GetComponent<GameDecider>();
    }

    void setupWords()
    {
        // Draws 0 to 31. Both 0 (via else) and 31 give the same row, so that row comes up 2 times
        // in 32.
        ranWordlist = UnityEngine.Random.Range(0, 32);
        if (ranWordlist == 1)
        {
            wordList = new string[] { " ", ".", "L", "I", "V", "E", " " };
            answerList = new string[] { " ", "L", "I", "V", ".", "E", " " };
        }
        else if (ranWordlist == 2)
        {
            // Read right to left, this row shows P H O T O with the circle at its right end, and
            // the target P H O . T O places the circle between O and T.
            wordList = new string[] { " ", ".", "O", "T", "O", "H", "P", " " };
            answerList = new string[] { " ", "O", "T", ".", "O", "H", "P", " " };
        }
        else if (ranWordlist == 3)
        {
            wordList = new string[] { " ", ".", "N", "I", "A", "G", "A", " " };
            answerList = new string[] { " ", "N", "I", "A", "G", ".", "A", " " };
        }
        else if (ranWordlist == 4)
        {
            wordList = new string[] { " ", ".", "R", "E", "Y", "A", "L", "P", " " };
            answerList = new string[] { " ", "R", "E", ".", "Y", "A", "L", "P", " " };
        }
        else if (ranWordlist == 5)
        {
            wordList = new string[] { " ", ".", "R", "E", "P", "M", "A", "H", " " };
            answerList = new string[] { " ", "R", "E", "P", ".", "M", "A", "H", " " };
        }
        else if (ranWordlist == 6)
        {
            wordList = new string[] { " ", ".", "E", "L", "B", "R", "A", "M", " " };
            answerList = new string[] { " ", "E", "L", "B", ".", "R", "A", "M", " " };
        }
        else if (ranWordlist == 7)
        {
            wordList = new string[] { " ", ".", "T", "S", "E", "N", "O", "H", " " };
            answerList = new string[] { " ", "T", "S", "E", ".", "N", "O", "H", " " };
        }
        else if (ranWordlist == 8)
        {
            wordList = new string[] { " ", ".", "E", "M", "U", "T", "S", "O", "C", " " };
            answerList = new string[] { " ", "E", "M", "U", "T", ".", "S", "O", "C", " " };
        }
        else if (ranWordlist == 9)
        {
            wordList = new string[] { " ", ".", "D", "E", "R", "D", "N", "U", "H", " " };
            answerList = new string[] { " ", "D", "E", "R", "D", ".", "N", "U", "H", " " };
        }
        else if (ranWordlist == 10)
        {
            wordList = new string[] { " ", ".", "E", "C", "U", "T", "T", "E", "L", " " };
            answerList = new string[] { " ", "E", "C", "U", "T", ".", "T", "E", "L", " " };
        }
        else if (ranWordlist == 11)
        {
            wordList = new string[] { " ", ".", "E", "R", "U", "S", "A", "E", "M", " " };
            answerList = new string[] { " ", "E", "R", "U", ".", "S", "A", "E", "M", " " };
        }
        else if (ranWordlist == 12)
        {
            wordList = new string[] { " ", ".", "D", "E", "R", "I", "P", "S", "N", "I", " " };
            answerList = new string[] { " ", "D", "E", "R", "I", "P", "S", ".", "N", "I", " " };
        }
        else if (ranWordlist == 13)
        {
            wordList = new string[] { " ", ".", "D", "N", "A", "S", "U", "O", "H", "T", " " };
            answerList = new string[] { " ", "D", "N", "A", "S", ".", "U", "O", "H", "T", " " };
        }
        else if (ranWordlist == 14)
        {
            wordList = new string[] { " ", ".", ".", "Y", "R", "A", "R", "B", "I", "L", " " };
            answerList = new string[] { " ", "Y", ".", "R", "A", "R", "B", ".", "I", "L", " " };
        }
        else if (ranWordlist == 15)
        {
            wordList = new string[] { " ", ".", "S", "T", "F", "A", "R", "C", "R", "I", "A", " " };
            answerList = new string[] { " ", "S", "T", "F", "A", "R", "C", ".", "R", "I", "A", " " };
        }
        else if (ranWordlist == 16)
        {
            wordList = new string[] { " ", ".", ".", "R", "E", "H", "T", "E", "G", "O", "T", " " };
            answerList = new string[] { " ", "R", "E", "H", "T", ".", "E", "G", ".", "O", "T", " " };
        }
        else if (ranWordlist == 17)
        {
            wordList = new string[] { " ", ".", ".", "R", "E", "T", "U", "P", "M", "O", "C", " " };
            answerList = new string[] { " ", "R", "E", "T", ".", "U", "P", ".", "M", "O", "C", " " };
        }
        else if (ranWordlist == 18)
        {
            wordList = new string[] { " ", ".", ".", "E", "U", "N", "I", "T", "N", "O", "C", " " };
            answerList = new string[] { " ", "E", "U", ".", "N", "I", "T", ".", "N", "O", "C", " " };
        }
        else if (ranWordlist == 19)
        {
            wordList = new string[] { " ", ".", ".", "A", "L", "L", "E", "R", "B", "M", "U", " " };
            answerList = new string[] { " ", "A", "L", ".", "L", "E", "R", "B", ".", "M", "U", " " };
        }
        else if (ranWordlist == 20)
        {
            wordList = new string[] { " ", ".", ".", "R", "O", "I", "V", "A", "H", "E", "B", " " };
            answerList = new string[] { " ", "R", "O", "I", ".", "V", "A", "H", ".", "E", "B", " " };
        }
        else if (ranWordlist == 21)
        {
            wordList = new string[] { " ", ".", ".", "E", "N", "I", "L", "O", "S", "A", "G", " " };
            answerList = new string[] { " ", "E", "N", "I", "L", ".", "O", ".", "S", "A", "G", " " };
        }
        else if (ranWordlist == 22)
        {
            wordList = new string[] { " ", ".", ".", "Y", "L", "F", "R", "E", "T", "T", "U", "B", " " };
            answerList = new string[] { " ", "Y", "L", "F", ".", "R", "E", "T", ".", "T", "U", "B", " " };
        }
        else if (ranWordlist == 23)
        {
            wordList = new string[] { " ", ".", ".", ".", "Y", "R", "A", "U", "R", "B", "E", "F", " " };
            answerList = new string[] { " ", "Y", ".", "R", "A", ".", "U", "R", ".", "B", "E", "F", " " };
        }
        else if (ranWordlist == 24)
        {
            wordList = new string[] { " ", ".", ".", "R", "E", "P", "A", "P", "S", "W", "E", "N", " " };
            answerList = new string[] { " ", "R", "E", "P", ".", "A", "P", ".", "S", "W", "E", "N", " " };
        }
        else if (ranWordlist == 25)
        {
            wordList = new string[] { " ", ".", ".", "R", "E", "G", "N", "E", "S", "S", "A", "P", " " };
            answerList = new string[] { " ", "R", "E", "G", ".", "N", "E", "S", ".", "S", "A", "P", " " };
        }
        else if (ranWordlist == 26)
        {
            wordList = new string[] { " ", ".", ".", "N", "E", "E", "W", "O", "L", "L", "A", "H", " " };
            answerList = new string[] { " ", "N", "E", "E", ".", "W", "O", "L", ".", "L", "A", "H", " " };
        }
        else if (ranWordlist == 27)
        {
            wordList = new string[] { " ", ".", ".", ".", "R", "O", "T", "A", "G", "I", "L", "L", "A", " " };
            answerList = new string[] { " ", "R", "O", "T", ".", "A", "G", ".", "I", "L", ".", "L", "A", " " };
        }
        else if (ranWordlist == 28)
        {
            wordList = new string[] { " ", ".", ".", ".", "R", "E", "T", "P", "O", "C", "I", "L", "E", "H", " " };
            answerList = new string[] { " ", "R", "E", "T", ".", "P", "O", "C", ".", "I", ".", "L", "E", "H", " " };
        }
        else if (ranWordlist == 29)
        {
            wordList = new string[] { " ", ".", ".", ".", "N", "O", "L", "E", "M", "R", "E", "T", "A", "W", " " };
            answerList = new string[] { " ", "N", "O", "L", ".", "E", "M", ".", "R", "E", "T", ".", "A", "W", " " };
        }
        else if (ranWordlist == 30)
        {
            wordList = new string[] { " ", ".", ".", ".", "N", "O", "I", "S", "I", "V", "E", "L", "E", "T", " " };
            answerList = new string[] { " ", "N", "O", "I", "S", ".", "I", "V", ".", "E", ".", "L", "E", "T", " " };
        }
        else if (ranWordlist == 31)
        {
            wordList = new string[] { " ", ".", ".", ".", "T", "N", "E", "L", "A", "V", "I", "U", "Q", "E", " " };
            answerList = new string[] { " ", "T", "N", "E", "L", ".", "A", ".", "V", "I", "U", "Q", ".", "E", " " };
        }
        else
        {
            wordList = new string[] { " ", ".", ".", ".", "T", "N", "E", "L", "A", "V", "I", "U", "Q", "E", " " };
            answerList = new string[] { " ", "T", "N", "E", "L", ".", "A", ".", "V", "I", "U", "Q", ".", "E", " " };

        }

        // Every layout steps 0.75 from right to left; for length 8, index 1 sits at 7.25 and index
        // 6 at 3.5. Index 0 always goes to x 20 and the last index to -10, both off screen.
        if (wordList.Length == 7)
        {
            posX = new float[] { 20f, 6.5f, 5.75f, 5f, 4.25f, 3.5f, -10f };
        }
        else if (wordList.Length == 8)
        {
            posX = new float[] { 20f, 7.25f, 6.5f, 5.75f, 5f, 4.25f, 3.5f, -10f };
        }
        else if (wordList.Length == 9)
        {
            posX = new float[] { 20f, 7.5f, 6.75f, 6f, 5.25f, 4.5f, 3.75f, 3f, -10f };
        }
        else if (wordList.Length == 10)
        {
            posX = new float[] { 20f, 8f, 7.25f, 6.5f, 5.75f, 5f, 4.25f, 3.5f, 2.75f, -10f };
        }
        else if (wordList.Length == 11)
        {
            posX = new float[] { 20f, 8.25f, 7.5f, 6.75f, 6f, 5.25f, 4.5f, 3.75f, 3f, 2.25f, -10f };
        }
        else if (wordList.Length == 12)
        {
            posX = new float[] { 20f, 8.75f, 8f, 7.25f, 6.5f, 5.75f, 5f, 4.25f, 3.5f, 2.75f, 2f, -10f };
        }
        else if (wordList.Length == 13)
        {
            posX = new float[] { 20f, 9f, 8.25f, 7.5f, 6.75f, 6f, 5.25f, 4.5f, 3.75f, 3f, 2.25f, 1.5f, -10f };
        }
        else if (wordList.Length == 14)
        {
            posX = new float[] { 20f, 9.5f, 8.75f, 8f, 7.25f, 6.5f, 5.75f, 5f, 4.25f, 3.5f, 2.75f, 2f, 1.25f, -10f };
        }
        else if (wordList.Length == 15)
        {
            posX = new float[] { 20f, 9.7f, 8.95f, 8.2f, 7.45f, 6.7f, 5.95f, 5.2f, 4.45f, 3.7f, 2.95f, 2.2f, 1.45f, 0.7f, -10f };
        }

    }
    public void SetupQuestion()
    {
        // Reseeds Unity's generator from the clock's tick count, truncated to int, so a different
        // row tends to come up each time.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

        StartCoroutine(QuestionAnswerAudio.playQuestion());
        QuestionManager.setQuestionText("Syllables");

        // Parent for the instructions and every tile, so destroying it clears the question.
        rectGroup = new GameObject("rectGroup");
        instructions = Instantiate(objectText, new Vector3(0f, 0f, 0f), Quaternion.identity);
        TextMeshPro instrTextPro = instructions.GetComponent<TextMeshPro>();
        instrTextPro.text = "Separate the syllables with the circles";
        instrTextPro.fontSize = 5f;
        instrTextPro.color = Color.black;
        instructions.transform.position = new Vector3(5f, 6.25f, 0f);
        instructions.transform.parent = rectGroup.transform;
        // Must run before the loop below, which sizes rectImage from wordList and places tiles
        // with posX.
        setupWords();

        rectImage = new GameObject[wordList.Length];

        for (int i = 0; i < wordList.Length; i++)
        {
            if (wordList[i] == ".")
            {
                // Circles use the given sprite, tinted red and scaled to 0.75.
                rectImage[i] = Instantiate(circlePrefab, new Vector3(posX[i], 3.75f, 0f), Quaternion.identity);
                SpriteRenderer circleSprite = rectImage[i].GetComponent<SpriteRenderer>();
                circleSprite.sprite = circleObj;
                circleSprite.color = Color.red;
                rectImage[i].transform.localScale = new Vector3(.75f, .75f, 1f);
            }
            else
            {
                // Letter tiles and both blank end tiles come from rectPrefabs, with the text set
                // on the child TextMeshPro.
                rectImage[i] = Instantiate(rectPrefabs, new Vector3(posX[i], 3.75f, 0f), Quaternion.identity);
                TextMeshPro tmpText = rectImage[i].GetComponentInChildren<TextMeshPro>();
                tmpText.text = wordList[i];
                tmpText.color = Color.black;
                tmpText.fontSize = 5.5f;
            }

            rectImage[i].AddComponent<DragSyllables>();
            DragSyllables drag = rectImage[i].GetComponent<DragSyllables>();
            // rectId follows the tile's current slot as it is swapped, while sortNum keeps its
            // starting index so dropRect can look up its content in wordList.
            drag.rectId = i;
            drag.sortNum = i;
            rectImage[i].transform.parent = rectGroup.transform;
            // Only circles keep an enabled collider, so letters and the blank ends stay fixed and
            // only circles can move.
            if (wordList[i] != ".")
            {
                BoxCollider2D colli = rectImage[i].GetComponent<BoxCollider2D>();
                colli.enabled = false;
            }
        }
        // The question is queued here and then played; the earlier playQuestion call runs before
        // this queue step.
        QuestionAnswerAudio.queQuestion("syllables", null, null, null, null);
        StartCoroutine(QuestionAnswerAudio.playQuestion());
    }

    public void dropRect(int rectId)
    {
        storeOrder = new DragSyllables[wordList.Length];
        // Slides the released tile over 1 s to the x of whatever slot it now holds.
        iTween.MoveTo(rectImage[rectId], iTween.Hash("x", posX[rectId], "time", 1));

        for (int i = 0; i < wordList.Length; i++)
        {
            storeOrder[i] = rectImage[i].GetComponent<DragSyllables>();
        }

        //Cehck correct order
        int countMatching = 0;
        for (int i = 0; i < storeOrder.Length; i++)
        {
            // Compares content, not identity, so any circle fits any "." slot and repeated letters
            // are interchangeable. For PHOTO, moving the circle from slot 1 to slot 3 makes all 8
            // entries match.
            if (wordList[storeOrder[i].sortNum] == answerList[i])
            {
                countMatching++;
            }
        }

        // All entries, including the two blank ends, must match for the answer to count.
        if (countMatching == storeOrder.Length)
        {
            StartCoroutine(spinCorrect());
        }
        print(countMatching.ToString());

    }

    //drag the letters
    public void dragRect(int rectId)
    {
        // Lower indices sit further right, so rectId-1 is the right-hand neighbour, and passing
        // its x means the tile moved right past it. The blank tiles at both ends give every circle
        // a neighbour on each side. Each call makes at most one swap.
        if (rectImage[rectId].transform.position.x > rectImage[rectId - 1].transform.position.x)
        {
            iTween.MoveTo(rectImage[rectId - 1], iTween.Hash("x", posX[rectId], "time", 1));
            DragSyllables syl = rectImage[rectId].GetComponent<DragSyllables>();
            syl.rectId = rectId - 1;
            syl = rectImage[rectId - 1].GetComponent<DragSyllables>();
            syl.rectId = rectId;
            GameObject tempReference = rectImage[rectId];
            rectImage[rectId] = rectImage[rectId - 1];
            rectImage[rectId - 1] = tempReference;
        }
        else if (rectImage[rectId].transform.position.x < rectImage[rectId + 1].transform.position.x)
        {
            // The neighbour slides into the vacated posX[rectId], and both the rectIds and the
            // array entries swap. For PHOTO, dragging the circle in slot 1 (x 7.25) left of the O
            // at 6.5 moves the O to 7.25 and gives the circle slot 2.
            iTween.MoveTo(rectImage[rectId + 1], iTween.Hash("x", posX[rectId], "time", 1));
            DragSyllables syl = rectImage[rectId].GetComponent<DragSyllables>();
            syl.rectId = rectId + 1;
            syl = rectImage[rectId + 1].GetComponent<DragSyllables>();
            syl.rectId = rectId;
            GameObject tempReference = rectImage[rectId];
            rectImage[rectId] = rectImage[rectId + 1];
            rectImage[rectId + 1] = tempReference;
        }
    }

    public IEnumerator spinCorrect()
    {
        MessageDispatcher.SendMessage(this, "CORRECTANSWER", 1, 0f);
        SoundEffectsAudio.playPositiveAudio();
        // Disabling every collider stops any further drags once the word is solved; i is passed to
        // playParticle along with each tile's position.
        for (int i = 0; i < rectImage.Length; i++)
        {
            BoxCollider2D rectCollider = rectImage[i].GetComponent<BoxCollider2D>();
            rectCollider.enabled = false;
            StartCoroutine(ParticleManager.playParticle("blast", rectImage[i].transform.position, i));
        }

        // After one second the correct sound plays, then delayedDestroyObjects adds 3 s more, so
        // teardown comes about 4 s after the match.
        yield return new WaitForSeconds(1f);
        AudioFx.playCorrectAudio();
        gameDecider.finishQuestion();
        StartCoroutine(delayedDestroyObjects());
        
    }

	/// <summary>
	/// Tears down at once and asks GameDecider for the next game, without the QUESTIONOVER message
	/// or finishQuestion call that the delayed version makes.
	/// </summary>
	public void destroyObjects()
	{
		Debug.Log("Destroy fired");

		Destroy(rectGroup);
		gameDecider.decideWhichGame();
	}
	public IEnumerator delayedDestroyObjects()
	{
        
        // After a 3 s pause, removes every tile and the instructions through rectGroup, then
        // announces the end of the question before GameDecider picks the next game.
        yield return new WaitForSeconds(3f);
        Destroy(rectGroup);
        MessageDispatcher.SendMessage(this, "QUESTIONOVER", 1f, 0f);
        gameDecider.finishQuestion();
        gameDecider.decideWhichGame();
	}
}
