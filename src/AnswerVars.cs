using UnityEngine;

/// <summary>
/// Sits on GameManager. Each game stores here the answerNumber of the button that holds the right
/// answer, and NewTouch compares the tapped button's number with it.
/// </summary>
public class AnswerVars : MonoBehaviour {

	public int correctAnswer;
}
