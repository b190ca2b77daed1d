using UnityEngine;

/// <summary>
/// Goes on each phrase button of SentenceJumble. The phrase follows the pointer while dragged, and
/// on release SentenceJumble checks whether it sits on its own blank.
/// </summary>
public class DragSentenceJumbled : MonoBehaviour {

	/// <summary>
	/// The phrase's index within the sentence, which is also the index of its blank.
	/// </summary>
	public int spriteNumber;

	private SentenceJumble sentenceJumble;

	void Start () {
		sentenceJumble = GameObject.Find ("GameManager").GetComponent (typeof(SentenceJumble)) as SentenceJumble;
	}

	void OnMouseDrag () {
		// The phrase keeps its own z, in front of the blanks.
		Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (pointer.x, pointer.y, transform.position.z);
	}

	void OnMouseUp () {
		sentenceJumble.checkPosition (spriteNumber);
	}
}
