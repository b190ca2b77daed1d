/*
 * Plays spoken audio through one shared AudioSource. Single clips for numbers, letters, spelling
 * words and contractions play at once. A spoken question is first queued as up to eleven clips in
 * static slots, then played in order by a coroutine. Every clip is loaded with Resources.Load from
 * a path under audio/ built from the caller's string, and the static members let other scripts
 * call in without an instance. The order of calls is: Awake sets the shared source, queQuestion or
 * queAddSubtractQuestion fills the slots, resetStopCondition clears an earlier stop, and a
 * MonoBehaviour starts playQuestion with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestionAnswerAudio : MonoBehaviour {
	/// <summary>
	/// Shared by every static method; it is null until Awake runs on an object carrying an
	/// AudioSource, and if several such objects wake, the last one owns it.
	/// </summary>
	private static AudioSource audioPlayer=null;
	private static AudioClip negative;
	private static AudioClip positive;
	/// <summary>
	/// Reused by playCountNumber, playCountLetters and playSpellingLetters; each call overwrites it
	/// with the newly loaded clip.
	/// </summary>
	private static AudioClip countingNumber;
	private static AudioClip contractionStringWord;
	private static AudioClip spellingCount;
	private int randomPositive;
	private int randomNegative;

	// FOR QUESTIONS
	private static bool stopQ;
	/// <summary>
	/// Eleven slots played in order by playQuestion; the first null slot ends the chain, so each
	/// queue method nulls the slots past its last clip. Only the addDecimals case of queQuestion
	/// reaches slots 10 and 11.
	/// </summary>
	private static AudioClip questionPart1;
	private static AudioClip questionPart2;
	private static AudioClip questionPart3;
	private static AudioClip questionPart4;
	private static AudioClip questionPart5;
	private static AudioClip questionPart6;
	private static AudioClip questionPart7;
	private static AudioClip questionPart8;
	private static AudioClip questionPart9;
	private static AudioClip questionPart10;
	private static AudioClip questionPart11;
	public static string questionType;
	static Dictionary<string, int> eo;



	// Use this for initialization
	void Awake () {
		// Looks up the AudioSource on this same GameObject; until this has run, audioPlayer is
		// null and the static play methods cannot set a clip on it.
		audioPlayer = gameObject.GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// numberString is the clip name under audio/numbers, so "7" loads audio/numbers/7. Setting the
	/// clip and calling Play replaces whatever the shared source was playing, even a part of a
	/// running question; that coroutine still moves to its next part when its wait ends.
	/// </summary>
	public static void playCountNumber(string numberString){
		countingNumber = Resources.Load ("audio/numbers/"+numberString,typeof(AudioClip)) as AudioClip;
		audioPlayer.clip = countingNumber;
		audioPlayer.Play ();
	}

	/// <summary>
	/// Same as playCountNumber but reads from audio/letters; a name with no matching resource gives
	/// a null clip.
	/// </summary>
	public static void playCountLetters(string LetterString){
		countingNumber = Resources.Load ("audio/letters/"+LetterString,typeof(AudioClip)) as AudioClip;
		audioPlayer.clip = countingNumber;
		audioPlayer.Play ();
	}

	public static void playSpellingLetters(string LetterString, string typeString){
		// typeString picks the folder: "letters" reads audio/letters and "word" reads
		// audio/spelling, the folder the spelling case of queQuestion also uses. Any other value,
		// null included, falls to default and leaves current playback untouched.
		switch (typeString) {
		case("letters"):
			countingNumber = Resources.Load ("audio/letters/"+LetterString,typeof(AudioClip)) as AudioClip;
			audioPlayer.clip = countingNumber;
			audioPlayer.Play ();
			break;
		case("word"):
			countingNumber = Resources.Load ("audio/spelling/"+LetterString,typeof(AudioClip)) as AudioClip;
			audioPlayer.clip = countingNumber;
			audioPlayer.Play ();
			break;
		default:
			break;
		} 
	}

	/// <summary>
	/// Fills parts 1 to 4 and clears 5 to 11, so playQuestion ends after "equals".
	/// </summary>
	public static void queAddSubtractQuestion(string que1, string que2, string que3){
		// que1 and que3 are looked up under audio/numbers and que2 under audio/questions, so ("3",
		// x, "4") queues number 3, clip x, number 4, then equals.
		questionPart1 = Resources.Load ("audio/numbers/"+que1,typeof(AudioClip)) as AudioClip;
		questionPart2 = Resources.Load ("audio/questions/"+que2,typeof(AudioClip)) as AudioClip;
		questionPart3 = Resources.Load ("audio/numbers/"+que3,typeof(AudioClip)) as AudioClip;
		questionPart4 = Resources.Load ("audio/questions/equals",typeof(AudioClip)) as AudioClip;
		questionPart5 = null;
		questionPart6 = null;
		questionPart7 = null;
		questionPart8 = null;
		questionPart9 = null;
		questionPart10 = null;
		questionPart11 = null;
	}

	public static void contractionWords(string wordString){
		// Writes the word to the Unity console, then plays audio/contractions/ plus that word on
		// the shared source, cutting off any clip already playing.
		print (wordString);
		contractionStringWord = Resources.Load ("audio/contractions/"+wordString,typeof(AudioClip)) as AudioClip;
		audioPlayer.clip = contractionStringWord;
		audioPlayer.Play ();
	}

	/// <summary>
	/// Chooses the clips for one spoken question by questionType and writes them into the slots; it
	/// plays nothing. The questionType parameter hides the static field of the same name, so that
	/// field is left unchanged. The extra strings supply numbers or variants, and most cases read
	/// only objectType.
	/// </summary>
	public static void queQuestion(string questionType, string objectType, string objectType2 = null, string objectType3 = null, string objectType4 = null){
		// Cleared first because only addDecimals sets slots 10 and 11; the other cases stop at
		// slot 9, so an earlier longer question cannot leave its tail behind.
		questionPart10 = null;
		questionPart11 = null;

		// An unknown questionType reaches default, which leaves slots 1 to 9 from the previous
		// queue in place while 10 and 11 are already null.
		switch (questionType) {
		// objectType names a clip under audio/questions that is spoken right after the prompt;
		// fractionsToDecimals works the same way.
		case("decimalsLeastGreatest"):
			questionPart1 = Resources.Load ("audio/questions/which-decimal-is-the",typeof(AudioClip)) as AudioClip;
			questionPart2 = Resources.Load ("audio/questions/"+objectType,typeof(AudioClip)) as AudioClip;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		// Each decimal digit is read as its own number clip after "0" and "point". With objectType
		// "3", objectType3 "4" and the others null, the slots become what-is, 0, point, 3, plus 2,
		// 0, point, 4, equal-to: nine clips.
		case("addDecimals"):
			questionPart1 = Resources.Load ("audio/questions/what-is",typeof(AudioClip)) as AudioClip;
			questionPart2 = Resources.Load ("audio/numbers/0",typeof(AudioClip)) as AudioClip;
			questionPart3 = Resources.Load ("audio/questions/point",typeof(AudioClip)) as AudioClip;
			// objectType2 is a second digit for the first decimal; when it is given, every later
			// clip shifts one slot right.
			if(objectType2==null){
				questionPart4 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart5 = Resources.Load ("audio/questions/plus 2",typeof(AudioClip)) as AudioClip;
				questionPart6 = Resources.Load ("audio/numbers/0",typeof(AudioClip)) as AudioClip;
				questionPart7 = Resources.Load ("audio/questions/point",typeof(AudioClip)) as AudioClip;
			}else{
				questionPart4 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart5 = Resources.Load ("audio/numbers/"+objectType2,typeof(AudioClip)) as AudioClip;
				questionPart6 = Resources.Load ("audio/questions/plus 2",typeof(AudioClip)) as AudioClip;
				questionPart7 = Resources.Load ("audio/numbers/0",typeof(AudioClip)) as AudioClip;
				questionPart8 = Resources.Load ("audio/questions/point",typeof(AudioClip)) as AudioClip;
			}
			// The four branches cover every null/non-null mix of objectType2 and objectType4. With
			// "3", "5", "4", "2" all set, all eleven slots fill: what-is, 0, point, 3, 5, plus 2,
			// 0, point, 4, 2, equal-to.
			if(objectType4==null && objectType2==null){
				questionPart8 = Resources.Load ("audio/numbers/"+objectType3,typeof(AudioClip)) as AudioClip;
				questionPart9 = Resources.Load ("audio/questions/equal-to",typeof(AudioClip)) as AudioClip;
			}else if(objectType2!=null && objectType4!=null){
				questionPart9 = Resources.Load ("audio/numbers/"+objectType3,typeof(AudioClip)) as AudioClip;
				questionPart10 = Resources.Load ("audio/numbers/"+objectType4,typeof(AudioClip)) as AudioClip;
				questionPart11 = Resources.Load ("audio/questions/equal-to",typeof(AudioClip)) as AudioClip;
			}else if(objectType2==null && objectType4!=null){
				questionPart8 = Resources.Load ("audio/numbers/"+objectType3,typeof(AudioClip)) as AudioClip;
				questionPart9 = Resources.Load ("audio/numbers/"+objectType4,typeof(AudioClip)) as AudioClip;
				questionPart10 = Resources.Load ("audio/questions/equal-to",typeof(AudioClip)) as AudioClip;
			}else if(objectType4==null){
				questionPart9 = Resources.Load ("audio/numbers/"+objectType3,typeof(AudioClip)) as AudioClip;
				questionPart10 = Resources.Load ("audio/questions/equal-to",typeof(AudioClip)) as AudioClip;
			}
			break;
		case("fractionsToDecimals"):
			questionPart1 = Resources.Load ("audio/questions/which-decimal-is-the-same-as",typeof(AudioClip)) as AudioClip;
			questionPart2 = Resources.Load ("audio/questions/"+objectType,typeof(AudioClip)) as AudioClip;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("decimalsToFractions"):
			questionPart1 = Resources.Load ("audio/questions/which-fraction-is-the-same-as",typeof(AudioClip)) as AudioClip;
			questionPart2 = Resources.Load ("audio/numbers/0",typeof(AudioClip)) as AudioClip;
			questionPart3 = Resources.Load ("audio/questions/point",typeof(AudioClip)) as AudioClip;
			// objectType "5" queues four clips: which-fraction-is-the-same-as, 0, point, 5.
			questionPart4 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("multiplication"):
			questionPart1 = Resources.Load ("audio/questions/multiply-and-find-the-answer",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("division"):
			questionPart1 = Resources.Load ("audio/questions/divide-and-find-the-answers",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("perimeterSquare"):
			questionPart1 = Resources.Load ("audio/questions/what-is-the-perimeter-of-the",typeof(AudioClip)) as AudioClip;
			questionPart2 = Resources.Load ("audio/shapes/square",typeof(AudioClip)) as AudioClip;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("perimeterRectangle"):
			questionPart1 = Resources.Load ("audio/questions/what-is-the-perimeter-of-the",typeof(AudioClip)) as AudioClip;
			questionPart2 = Resources.Load ("audio/shapes/rectangle",typeof(AudioClip)) as AudioClip;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("areaShape"):
			questionPart1 = Resources.Load ("audio/questions/what-is-the-area-of-the-shape",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("smallestGreatest"):
			// Here objectType is the whole prompt clip name under audio/questions, not an operand.
			questionPart1 = Resources.Load ("audio/questions/"+objectType,typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("perimeterShape"):
			questionPart1 = Resources.Load ("audio/questions/what-is-the-perimeter-of-the-shape",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("identifyAngles"):
			questionPart1 = Resources.Load ("audio/questions/what-type-of-angle-is-shown-below",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		// objectType2 selects the wording: "negative" puts the negative clip before the number,
		// "above100" puts the 100 clip before it, and anything else, null included, speaks just
		// the number and unit. objectType "5" with "above100" queues which-thermometer-reads, 100,
		// 5, fahrenheit.
		case("fahrenheit"):
			questionPart1 = Resources.Load ("audio/questions/which-thermometer-reads",typeof(AudioClip)) as AudioClip;
			if (objectType2 == "negative") {
				questionPart2 = Resources.Load ("audio/questions/negative",typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart4 = Resources.Load ("audio/questions/fahrenheit",typeof(AudioClip)) as AudioClip;
			}else if(objectType2=="above100"){
				questionPart2 = Resources.Load ("audio/numbers/100",typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart4 = Resources.Load ("audio/questions/fahrenheit",typeof(AudioClip)) as AudioClip;
			}else{
				questionPart2 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/questions/fahrenheit",typeof(AudioClip)) as AudioClip;
				questionPart4 = null;
			}
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		// Like fahrenheit, but only the "negative" variant exists; "above100" falls to the
		// plain-number branch.
		case("celsius"):
			questionPart1 = Resources.Load ("audio/questions/which-thermometer-reads",typeof(AudioClip)) as AudioClip;
			if (objectType2 == "negative") {
				questionPart2 = Resources.Load ("audio/questions/negative",typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart4 = Resources.Load ("audio/questions/celcius",typeof(AudioClip)) as AudioClip;
			}else{
				questionPart2 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/questions/celcius",typeof(AudioClip)) as AudioClip;
				questionPart4 = null;
			}
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		// "point5" adds point and 5 after the number and uses cups-of-water, "one" uses the
		// cup-of-water clip, and anything else speaks the number with cups-of-water. "2" with
		// "point5" queues which-beaker-has, 2, point, 5, cups-of-water.
		case("volume"):
			questionPart1 = Resources.Load ("audio/questions/which-beaker-has",typeof(AudioClip)) as AudioClip;
			if (objectType2 == "point5") {
				questionPart2 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/questions/point",typeof(AudioClip)) as AudioClip;
				questionPart4 = Resources.Load ("audio/numbers/5",typeof(AudioClip)) as AudioClip;
				questionPart5 = Resources.Load ("audio/questions/cups-of-water",typeof(AudioClip)) as AudioClip;
			}else if(objectType2=="one"){
				questionPart2 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/questions/cup-of-water",typeof(AudioClip)) as AudioClip;
				questionPart4 = null;
				questionPart5 = null;
			}else{
				questionPart2 = Resources.Load ("audio/numbers/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart3 = Resources.Load ("audio/questions/cups-of-water",typeof(AudioClip)) as AudioClip;
				questionPart4 = null;
				questionPart5 = null;
			}
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("sentenceJumble"):
			questionPart1 = Resources.Load ("audio/questions/arrange-complete-sentence",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		// objectType picks one of five prompts; any other value leaves slot 1 as the previous
		// queue set it while slots 2 to 9 are cleared.
		case("partOfSpeech"):
			if(objectType=="noun"){
				questionPart1 = Resources.Load ("audio/questions/find-the-noun",typeof(AudioClip)) as AudioClip;
			}else if(objectType=="verb"){
				questionPart1 = Resources.Load ("audio/questions/find-the-verb",typeof(AudioClip)) as AudioClip;
			}else if(objectType=="adjective"){
				questionPart1 = Resources.Load ("audio/questions/find-the-adjective",typeof(AudioClip)) as AudioClip;
			}else if(objectType=="adverb"){
				questionPart1 = Resources.Load ("audio/questions/find-the-adverb",typeof(AudioClip)) as AudioClip;
			}else if(objectType=="preposition"){
				questionPart1 = Resources.Load ("audio/questions/find-the-preposition",typeof(AudioClip)) as AudioClip;
			}
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		case("syllables"):
			questionPart1 = Resources.Load ("audio/questions/separate-syllables-circles",typeof(AudioClip)) as AudioClip;
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
		// "tensesSentences" uses a fixed prompt and "tensesWords" uses objectType2 as the clip
		// name under audio/questions; any other objectType leaves slot 1 unchanged.
		case("tenses"):
			if(objectType=="tensesSentences"){
				questionPart1 = Resources.Load ("audio/questions/is-the-sentence-in-past-present-future-tense",typeof(AudioClip)) as AudioClip;
			}else if(objectType=="tensesWords"){
				questionPart1 = Resources.Load ("audio/questions/"+objectType2,typeof(AudioClip)) as AudioClip;
			}
			questionPart2 = null;
			questionPart3 = null;
			questionPart4 = null;
			questionPart5 = null;
			questionPart6 = null;
			questionPart7 = null;
			questionPart8 = null;
			questionPart9 = null;
			break;
	case("spelling"):
				// objectType is the word clip name under audio/spelling.
				questionPart1 = Resources.Load ("audio/questions/spell-the-word",typeof(AudioClip)) as AudioClip;
				questionPart2 = Resources.Load ("audio/spelling/"+objectType,typeof(AudioClip)) as AudioClip;
				questionPart3 = null;
				questionPart4 = null;
				questionPart5 = null;
				questionPart6 = null;
				questionPart7 = null;
				questionPart8 = null;
				questionPart9 = null;
				break;
		default:
			break;
		}
	}

	/// <summary>
	/// Stops the current clip at once and sets stopQ; a running playQuestion sees it after its
	/// current wait and ends without starting the next part. stopQ stays true until
	/// resetStopCondition.
	/// </summary>
	public static void stopQuestions(){
		audioPlayer.Stop ();
		stopQ = true;
	}

	/// <summary>
	/// Must be called before the next playQuestion: while stopQ is true, playQuestion still plays
	/// slot 1 but skips every wait and later part.
	/// </summary>
	public static void resetStopCondition(){
		stopQ = false;
	}

	/// <summary>
	/// A static iterator, so a MonoBehaviour has to run it with StartCoroutine. Slot 1 starts at
	/// once with no stopQ check, and each later slot starts after waiting the full length of the
	/// one before, in scaled time. If slot 1 lasts 1.5 s and slot 2 lasts 2 s, slot 3 starts about
	/// 3.5 s after the coroutine begins.
	/// </summary>
	public static IEnumerator playQuestion(){
		audioPlayer.clip = questionPart1;
		audioPlayer.Play ();
		// Unity's object-to-bool test is false for a null or unloaded slot, so the chain ends at
		// the first empty slot; since each test is nested in the previous one, nothing after that
		// slot plays even if set.
		if (questionPart2) {
			// stopQ is read before and after each wait, so a stop during a wait ends the chain
			// before the next clip starts.
			if (!stopQ) {
				yield return new WaitForSeconds (questionPart1.length);
				if (stopQ) yield break;
				audioPlayer.clip = questionPart2;
				audioPlayer.Play ();
			}
			// If stopQ was already true on entry, these nested tests still run but every wait and
			// Play is skipped, so the coroutine ends in the same frame.
			if (questionPart3) {
				if (!stopQ) {
					yield return new WaitForSeconds (questionPart2.length);
					if (stopQ) yield break;
					audioPlayer.clip = questionPart3;
					audioPlayer.Play ();
				}
				if (questionPart4) {
					if (!stopQ) {
						yield return new WaitForSeconds (questionPart3.length);
						if (stopQ) yield break;
						audioPlayer.clip = questionPart4;
						audioPlayer.Play ();
					}
					if (questionPart5) {
						if (!stopQ) {
							yield return new WaitForSeconds (questionPart4.length);
							if (stopQ) yield break;
							audioPlayer.clip = questionPart5;
							audioPlayer.Play ();
						}
						if (questionPart6) {
							if (!stopQ) {
								yield return new WaitForSeconds (questionPart5.length);
								if (stopQ) yield break;
								audioPlayer.clip = questionPart6;
								audioPlayer.Play ();
							}
							if (questionPart7) {
								if (!stopQ) {
									yield return new WaitForSeconds (questionPart6.length);
									if (stopQ) yield break;
									audioPlayer.clip = questionPart7;
									audioPlayer.Play ();
								}
								if (questionPart8) {
									if (!stopQ) {
										yield return new WaitForSeconds (questionPart7.length);
										if (stopQ) yield break;
										audioPlayer.clip = questionPart8;
										audioPlayer.Play ();
									}
									if (questionPart9) {
										if (!stopQ) {
											yield return new WaitForSeconds (questionPart8.length);
											if (stopQ) yield break;
											audioPlayer.clip = questionPart9;
											audioPlayer.Play ();
										}
										if (questionPart10) {
											if (!stopQ) {
												yield return new WaitForSeconds (questionPart9.length);
												if (stopQ) yield break;
												audioPlayer.clip = questionPart10;
												audioPlayer.Play ();
											}
											// Slot 11 is filled only by addDecimals when both
											// objectType2 and objectType4 are given.
											if (questionPart11) {
												if (!stopQ) {
													yield return new WaitForSeconds (questionPart10.length);
													if (stopQ) yield break;
													audioPlayer.clip = questionPart11;
													audioPlayer.Play ();
												}
											}
										}
									}
								}
							}
						}
					}

				}
			}
		}
	}
}
