// Stand-in for TextMesh Pro: text components that hold what the game sets on them. Nothing is
// drawn; the host lists their text.
using UnityEngine;

namespace TMPro {
	public enum FontStyles { Normal = 0, Bold = 1 }

	public enum TextAlignmentOptions { Left, Center, Right }

	public class TMP_Text : Behaviour {
		public string text;
		public float fontSize = 36;
		public Color color = Color.white;
		public FontStyles fontStyle;
		public TextAlignmentOptions alignment = TextAlignmentOptions.Center;
		public bool enableWordWrapping = true;
		public bool enableAutoSizing;
		public int sortingOrder;
	}

	/// <summary>Text in the world; as in Unity, its object also has a Renderer.</summary>
	[RequireComponent (typeof (Renderer))]
	public class TextMeshPro : TMP_Text {}

	/// <summary>Text on the UI canvas.</summary>
	public class TextMeshProUGUI : TMP_Text {}
}
