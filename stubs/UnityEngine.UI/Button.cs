// Stand-in for Unity's UI Button and the UnityEvent behind its onClick: the host adds the
// listeners that Unity's inspector would, and a tap invokes them.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) { listeners.Add (call); }

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ()) call ();
		}
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}
