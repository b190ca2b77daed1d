using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class QuestionManager : MonoBehaviour {
	private static TextMeshProUGUI tmp;

	// Use this for initialization
	void Awake () {
		tmp = gameObject.GetComponent<TextMeshProUGUI>();		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Needs an awake instance; the last one to wake owns the static text.
	/// </summary>
	public static void setQuestionText(string question){
		print(tmp);
		tmp.text = question;
	}

}
