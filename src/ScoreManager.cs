/*
 * Singleton that counts questions and shows the count as "n/5" on its own TextMeshPro; the sixth
 * increase loads ProgressScene.
 */
using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour {
	private TextMeshPro tmp;

	private static ScoreManager _instance;
	public static ScoreManager Instance { get{return _instance;} }

	private int questionNumber;

	void Awake(){
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		} 
		questionNumber = 0;
		tmp = gameObject.GetComponent<TextMeshPro>();
	}

	public void increaseQuestionNumber(){ 
		questionNumber++;

		if (questionNumber > 5) {
			Application.LoadLevel ("ProgressScene"); 
		}

		tmp.text = questionNumber + "/5";
	}

	public void resetQuestionNumber(){
		questionNumber = 0;
	}
}
