using UnityEngine;

/// <summary>
/// Goes on each letter of SpellingGame. The letter follows the pointer while dragged, and on release
/// SpellingGame checks where it landed.
/// </summary>
public class DragSpelling : MonoBehaviour {

	/// <summary>
	/// The letter's index within the word.
	/// </summary>
	public int spriteNumber;

	private SpellingGame spellingGame;

	void Start () {
		spellingGame = GameObject.Find ("GameManager").GetComponent (typeof(SpellingGame)) as SpellingGame;
	}

	void OnMouseDrag () {
		// The letter keeps its own z, in front of the slots.
		Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (pointer.x, pointer.y, transform.position.z);
	}

	void OnMouseUp () {
		spellingGame.checkPosition (spriteNumber);
	}
}
