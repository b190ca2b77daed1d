using UnityEngine;

/// <summary>
/// Goes on each letter box and circle of Syllables; only the circles keep an enabled collider, so
/// only they are dragged, and only along the row.
/// </summary>
public class DragSyllables : MonoBehaviour {

	/// <summary>
	/// The slot the object holds now. Syllables changes it when the object swaps places.
	/// </summary>
	public int rectId;

	/// <summary>
	/// The object's index in the word as first laid out; it never changes.
	/// </summary>
	public int sortNum;

	private Syllables syllables;

	void Start () {
		syllables = GameObject.Find ("GameManager").GetComponent (typeof(Syllables)) as Syllables;
	}

	void OnMouseDrag () {
		// Each move lets Syllables swap the circle past the neighbour it has crossed.
		float pointerX = Camera.main.ScreenToWorldPoint (Input.mousePosition).x;
		if (pointerX != transform.position.x) {
			transform.position = new Vector3 (pointerX, transform.position.y, transform.position.z);
			syllables.dragRect (rectId);
		}
	}

	// Syllables snaps the circle into its slot and checks the word.
	void OnMouseUp () {
		syllables.dropRect (rectId);
	}
}
