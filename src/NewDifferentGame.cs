/*
 * Declares inspector-set sprites, an example answer object and question state for a question
 * screen; Start, Update and SetupQuestion have empty bodies, so nothing in it acts at runtime.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewDifferentGame : MonoBehaviour
{
	public List<Sprite> spriteList = new List<Sprite>();

	public int randomAnswer;

	public GameObject exampleAnswer;

	private int image1;
	private int image2;
	private int answerNumber;

	private GameObject gText;
	private GameObject answer1;
	private GameObject answer2;
	private GameObject answer3;
	private GameObject answer4;

	private GameDecider gameDecider;

	// Use this for initialization
	void Start ()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
		    		
	}

	public void SetupQuestion ()
	{

	}
}
