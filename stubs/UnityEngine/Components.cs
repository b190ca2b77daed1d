// Stand-in for the Unity engine's built-in components and assets that the game touches: sound,
// sprites, colliders, rect sizes, the camera and the animator. Nothing is drawn or heard; a sound
// that plays prints its clip's name.
using System;

namespace UnityEngine {

	public class AudioClip : Object {
		internal AudioClip (string name) { this.name = name; }

		/// <summary>Every placeholder clip lasts one second.</summary>
		public float length { get { return 1f; } }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		public void Play () { Console.WriteLine ("sound: " + (clip ? clip.name : "none")); }

		public void Stop () {}
	}

	public class Sprite : Object {
		/// <summary>A blank sprite; its name says what it shows.</summary>
		public Sprite (string name) { this.name = name; }
	}

	public class Renderer : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size = new Vector2 (1, 1);
	}

	/// <summary>Every rect is sprite-sized, 1 x 1.</summary>
	public class RectTransform : Component {
		public Rect rect { get { return new Rect (-0.5f, -0.5f, 1, 1); } }
	}

	public class Animator : Behaviour {}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main { get { return Object.FindObjectOfType<Camera> (); } }

		/// <summary>100 screen pixels make one world unit, with the origin at the bottom left.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 (position.x / 100, position.y / 100, transform.position.z + position.z);
		}
	}
}
