/*
 * Runs one round of a verb-tense quiz: a sentence is shown and the player taps Present, Past or
 * Future. SetupQuestion rebuilds a fixed table of 63 sentences, each paired with its tense tag,
 * and picks one at random. It turns the tag into a button index, stores it in answerVars2, and
 * then builds the prompt and three buttons. Because the button labels are in the same order as the
 * tag-to-index mapping, button i is correct exactly when the tag maps to i. Taps come back through
 * wrongAnswer and correctAnswer, and the correct path later clears the scene and returns control
 * to GameDecider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;
using TMPro;

public class TensesSentences : MonoBehaviour {

	/// <summary>
	/// Taken from this GameObject in Start; the delayed cleanup after a correct answer calls into
	/// it.
	/// </summary>
	GameDecider gameDecider;
	public AnswerVars answerVars2;

	//Game objects.
	public GameObject objects;
	public GameObject objectText;
	public GameObject choicesText;

	//Tools for the questions.
	GameObject instructionsText;
	TextMeshPro instructionsTmp;

	//Math stuff.
	int questionNum;

	//The button stuff.
	public Sprite buttonImage;
	/// <summary>
	/// Left unallocated here; SetupQuestion creates three-element arrays before createButtons runs.
	/// </summary>
	GameObject[] button;
	GameObject[] buttonText;
	TextMeshPro[] buttonTmp;

	//Sentences!
	int positionOfAnswer;
	/// <summary>
	/// Replaced by capitalised labels in SetupQuestion; the order Present, Past, Future has to
	/// match the indices 0, 1 and 2 given to the tags.
	/// </summary>
	string[] options = {
		"present",
		"past",
		"future"
	};

	/// <summary>
	/// The question index is drawn across the whole length, so every slot must be filled by
	/// createSentences, or a pick would land on a null row.
	/// </summary>
	string[][] sentences = new string[63][];

	/// <summary>
	/// Each row is {sentence text, tense tag}; the tag must be exactly "present", "past" or
	/// "future" for SetupQuestion to map it to a button.
	/// </summary>
	void createSentences() {
		//First, we form all the questions.
		//Present Time
		sentences[0] = new string[] {"London is in England.","present"};
		// Rows 0 to 20 are present tense (21 sentences).
		sentences[1] = new string[]{"London is not in France.","present"};
		sentences[2] = new string[] {"You can't live without water.","present"};
		sentences[3] = new string[] {"Sarah is a good girl.","present"};
		sentences[4] = new string[] {"When does it start snowing?","present"};
		sentences[5] = new string[] {"I speak French.","present"};
		sentences[6] = new string[]{"I don't speak Japanese.","present"};
		sentences[7] = new string[]{"Bill jogs everyday.","present"};
		sentences[8] = new string[]{"Bill never jogs.","present"};
		sentences[9] = new string[]{"Does Bill jog on Sundays?","present"};
		sentences[10] = new string[]{"Jane works hard.","present"};
		sentences[11] = new string[]{"Jane doesn't work hard at all!","present"};
		sentences[12] = new string[]{"Jim builds houses for a living.","present"};
		sentences[13] = new string[]{"What does Jim do for a living?","present"};
		sentences[14] = new string[]{"They play basketball every Sunday.","present"};
		sentences[15] = new string[]{"At what time do you usually eat dinner?","present"};
		sentences[16] = new string[]{"I am here now.","present"};
		sentences[17] = new string[]{"She is not here now.","present"};
		sentences[18] = new string[]{"He needs help right now.","present"};
		sentences[19] = new string[]{"He does not need help now.","present"};
		sentences[20] = new string[]{"He has his passport in his hand.","present"};

		//Past time.
		sentences[21] = new string[]{"We moved here in 1991.","past"};
		// Rows 21 to 40 are past tense (20 sentences).
		sentences[22] = new string[]{"Did you move here in 1991?","past"};
		sentences[23] = new string[]{"When did you move here?","past"};
		sentences[24] = new string[]{"Sophia and I met yesterday.","past"};
		sentences[25] = new string[]{"In the end, Sophia did not show up.","past"};
		sentences[26] = new string[]{"They were very pleased.","past"};
		sentences[27] = new string[]{"They were not pleased at all.","past"};
		sentences[28] = new string[]{"Who did you work for?","past"};

		sentences[29] = new string[]{"We looked at the new books.","past"};
		sentences[30] = new string[]{"The boy climbed the stairs.","past"};
		sentences[31] = new string[]{"We ate fresh strawberries.","past"};
		sentences[32] = new string[]{"Our team won the olympics.","past"};
		sentences[33] = new string[]{"Mom believed our story.","past"};
		sentences[34] = new string[]{"I met your mother at the office.","past"};
		sentences[35] = new string[]{"She sang a beautiful song.","past"};
		sentences[36] = new string[]{"My dog died.","past"};
		sentences[37] = new string[]{"Grandma baked pies.","past"};
		sentences[38] = new string[]{"Ashley fed the animals.","past"};
		sentences[39] = new string[]{"Jason rode a bike.","past"};
		sentences[40] = new string[]{"Rudy danced to the music.","past"};

		//Future time.
		sentences[41] = new string[]{"They will dance all night long.","future"};
		// Rows 41 to 62 are future tense (22 sentences), filling the table to its size of 63.
		sentences[42] = new string[]{"Next month he will be ten years old.","future"};
		sentences[43] = new string[]{"How old will he be next month?","future"};
		sentences[44] = new string[]{"It will be very cold in the winter.","future"};
		sentences[45] = new string[]{"This winter will not be so cold.","future"};
		sentences[46] = new string[]{"I hope you will have a successful trip.","future"};
		sentences[47] = new string[]{"I hope you will not be disappointed.","future"};
		sentences[48] = new string[]{"He won't be late again.","future"};
		sentences[49] = new string[]{"What time will he arrive?","future"};
		sentences[50] = new string[]{"She will be very happy when she finds out.","future"};
		sentences[51] = new string[]{"We will eat in ten minutes.","future"};
		sentences[52] = new string[]{"You will see him in a minute.","future"};
		sentences[53] = new string[]{"I believe it will be a very nice party.","future"};
		sentences[54] = new string[]{"I will alwyas help you.","future"};
		sentences[55] = new string[]{"We will win this match!","future"};
		sentences[56] = new string[]{"I will drop by later.","future"};
		sentences[57] = new string[]{"Will you come with us?","future"};
		sentences[58] = new string[]{"We will stay for dinner.","future"};
		sentences[59] = new string[]{"I won't give up.","future"};
		sentences[60] = new string[]{"I will do it tomorrow.","future"};
		sentences[61] = new string[]{"I will fix the car as soon as I can.","future"};
		sentences[62] = new string[]{"We won't tell anyone about it.","future"};
	}
	/// <summary>
	/// Start has to run before the first correct answer, since delayedDestroyObjects calls through
	/// gameDecider.
	/// </summary>
	void Start () {
		gameDecider = gameObject.GetComponent<GameDecider>();
	}

	/// <summary>
	/// Prepares a whole question; it is reached from outside or from destroyObjects for a repeat
	/// round.
	/// </summary>
	public void SetupQuestion() {
		// Reseeds from the clock so that each question draws a fresh random sequence.
		Random.seed = (int)System.DateTime.Now.Ticks;	

		//messaging
		QuestionManager.setQuestionText("Choose the answer"); 	 

		// Fresh arrays are made on every call, so the references from the previous round are
		// dropped after destroyObjects has destroyed their objects.
		button = new GameObject[3];
		buttonText = new GameObject[3];
		buttonTmp = new TextMeshPro[3];

		options = new string[] {
			"Present",
			"Past",
			"Future"
		};

		// The table is rebuilt on each call; this has to happen before questionNum indexes into
		// it.
		createSentences();

		// Draws 0..62 because the int upper bound is exclusive; for example, 30 selects a
		// past-tense row, so positionOfAnswer becomes 1.
		questionNum = Random.Range(0,sentences.Length);
		// A tag outside the three strings would leave positionOfAnswer at its previous value;
		// every row shown uses one of the three.
		if (sentences[questionNum][1] == "present") {
			positionOfAnswer = 0;
		}
		else if (sentences[questionNum][1] == "past") {
			positionOfAnswer = 1;
		}
		else if (sentences[questionNum][1] == "future") {
			positionOfAnswer = 2;
		}
		// The answer key is set before any button exists, so a tap can be checked as soon as the
		// buttons appear.
		answerVars2.correctAnswer = positionOfAnswer;



		//question and answer audio.
		QuestionAnswerAudio.queQuestion("tenses","tensesSentences",null,null,null);
		// Plays the queued question audio as a coroutine, so setup carries on without waiting for
		// it.
		StartCoroutine(QuestionAnswerAudio.playQuestion());

		//Starting the game.
		createQuestion();
		// createQuestion reads questionNum, and createButtons reads options and the arrays, so
		// both must come after the steps above.
		createButtons();
	}


	void createQuestion() {
		//Instructions text.
		instructionsText = Instantiate(objectText, new Vector3(0f,0f,0f), Quaternion.identity);
		instructionsTmp = instructionsText.GetComponent<TextMeshPro>(); 
		// The prompt shows column 0 of the chosen row; the tag in column 1 is never displayed.
		instructionsTmp.text = sentences[questionNum][0];
		instructionsTmp.fontSize = 8;
		instructionsTmp.color = Color.black;

		instructionsText.transform.position = new Vector3(5.1f,5f,0f);
	}

	/// <summary>
	/// Loops over button.Length, which is 3, giving one button per option.
	/// </summary>
	void createButtons() {
		for (var i = 0; i < button.Length; i++) {
			//The button itself.
			button[i] = Instantiate(objects, new Vector3(4.1f,4.6f,0f), Quaternion.identity);
			SpriteRenderer rendy = button[i].GetComponent<SpriteRenderer>();
			rendy.sprite = buttonImage;
			// The button sprite goes on the "object" sorting layer at order 1 so that it draws in
			// that layer.
			rendy.sortingLayerName = "object";
			rendy.sortingOrder = 1;

			// The tap area is twice the rect width by one rect height.
			button[i].GetComponent<BoxCollider2D>().size = new Vector3(button[i].GetComponent<RectTransform>().rect.width*2,button[i].GetComponent<RectTransform>().rect.height,-1);

			button[i].AddComponent<NewTouch>();
			NewTouch ourTouch = button[i].GetComponent<NewTouch>();
			ourTouch.answerNumber = i;
			ourTouch.currentGame = "tensesSentences";
			// Buttons are 2.9 units apart at y 2.2: x comes out as 2.375, 5.275 and 8.175.
			button[i].transform.position = new Vector3((-0.525f + 2.9f*(1+i)),2.2f,0f);

			//Text on the button.
			buttonText[i] = Instantiate(choicesText, new Vector3(0f,0f,0f), Quaternion.identity);
			buttonTmp[i] = buttonText[i].GetComponent<TextMeshPro>(); 
			// The label index equals answerNumber, which keeps each label tied to the tense index
			// the tag mapping produced.
			buttonTmp[i].text = options[i];
			buttonTmp[i].fontSize = 4;
			buttonTmp[i].sortingOrder = 1;
			buttonText[i].transform.position = new Vector3(button[i].transform.position.x,button[i].transform.position.y,-0.1f);
			// Parented so the label moves and scales with its button during the tweens.
			buttonText[i].transform.parent = button[i].transform;
		}
	}

	/// <summary>
	/// Drops only the tapped button, so the player can still choose among the rest.
	/// </summary>
	public void wrongAnswer(int num) {
		MessageDispatcher.SendMessage(this,"WRONGANSWER",1,0);
		iTween.MoveTo(button[num],iTween.Hash("y",-5.17f,"time",2f));
	}

	/// <summary>
	/// The other buttons fall away, while the correct one scales to 1.2 and slides to x 5 with a
	/// particle blast there.
	/// </summary>
	public void correctAnswer(int num) {
		MessageDispatcher.SendMessage(this,"CORRECTANSWER",1,0);
		for (int i=0;i<button.Length;i++) {
			if (i!=num){
				iTween.MoveTo(button[i],iTween.Hash("y",-5.17f,"time",2f));
			}
			else {
				iTween.ScaleTo(button[i],iTween.Hash("x",1.2f,"y",1.2f,"default",0.1,"time",1f));
				iTween.MoveTo(button[i],iTween.Hash("x",5f,"default",0.1,"time",1f));
				StartCoroutine(ParticleManager.playParticle("blast", new Vector3(5f,button[num].transform.position.y,0f), 0));			
			}
		}
		// Cleanup is deferred to a coroutine so that the one- and two-second animations can play
		// out first.
		StartCoroutine(delayedDestroyObjects());
	}

	/// <summary>
	/// Immediate teardown that starts a new tense question directly, with no QUESTIONOVER message
	/// and no call to GameDecider.
	/// </summary>
	public void destroyObjects() {
		Debug.Log("Destroy fired");
		Destroy(instructionsText);

		Destroy(instructionsTmp);

		for (int i=0;i<button.Length;i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);
		}
		SetupQuestion();
	}

	/// <summary>
	/// Waits three seconds, removes the prompt and buttons, announces that the question is over,
	/// then asks GameDecider for the next game.
	/// </summary>
	public IEnumerator delayedDestroyObjects() {
		yield return new WaitForSeconds(3);
		Debug.Log("Destroy fired");
		Destroy(instructionsText);

		Destroy(instructionsTmp);

		for (int i=0;i<button.Length;i++) {
			Destroy(button[i]);
			Destroy(buttonText[i]);
			Destroy(buttonTmp[i]);
		}
		MessageDispatcher.SendMessage(this,"QUESTIONOVER",1f,0);
		gameDecider.finishQuestion();
		// Runs after finishQuestion, so the current question is closed out before the next game is
		// picked.
		gameDecider.decideWhichGame();
	}
}
