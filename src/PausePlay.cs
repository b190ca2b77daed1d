/*
 * Passes a tap on this object to pausePlayFunction on the PartOfSpeech component, which Start
 * finds on GameManager.
 */
using UnityEngine;

public class PausePlay : MonoBehaviour {

	private GameObject gameManager;
	private PartOfSpeech partOfSpeech;

	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.Find ("GameManager");
		partOfSpeech = gameManager.GetComponent (typeof(PartOfSpeech)) as PartOfSpeech;
	}
		
	void OnMouseDown()
	{
		partOfSpeech.pausePlayFunction ();

	}
}
