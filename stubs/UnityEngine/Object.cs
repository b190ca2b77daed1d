// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour,
// GameObject and Transform, with the life cycle Unity gives them (see Engine.cs). No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		string own;

		/// <summary>A component's name is its GameObject's.</summary>
		public string name {
			get { return this is Component ? ((Component)this).gameObject.name : own; }
			set { own = value; }
		}

		public int GetInstanceID () { return id; }

		// A destroyed object compares equal to null and tests false, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return id; }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		internal void renew () { id = ++lastId; }

		/// <summary>
		/// Clones a GameObject with its children and components into the scene, named
		/// "name(Clone)", at the given world position.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = ((GameObject)(Object)original).copy (null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.refresh ();
			return (T)(Object)copy;
		}

		public static void Destroy (Object obj) {
			if (!obj) return;
			if (obj is GameObject) ((GameObject)obj).destroy ();
			else ((Component)obj).destroy ();
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) return (T)(Object)c;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }

		internal virtual Component copy (GameObject to) {
			Component c = (Component)MemberwiseClone ();
			c.renew ();
			c.owner = to;
			return c;
		}

		internal virtual void destroy () {
			destroyed = true;
			owner.components.Remove (this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class MonoBehaviour : Behaviour {
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal bool awoken, live, started;

		public static void print (object message) { Debug.Log (message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.start (this, routine); }

		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine ((IEnumerator)find (GetType (), methodName).Invoke (this, null));
		}

		static MethodInfo find (Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>
		/// Calls a Unity message such as Awake or OnMouseDown if the script has it. An exception is
		/// logged and the game goes on, as in Unity.
		/// </summary>
		internal void message (string name) {
			MethodInfo m = find (GetType (), name);
			if (m == null) return;
			try {
				m.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Engine.error (e.InnerException);
			}
		}

		internal void wake () {
			if (!awoken) {
				awoken = true;
				message ("Awake");
			}
			if (enabled && !live && !destroyed && owner.activeInHierarchy) {
				live = true;
				message ("OnEnable");
			}
		}

		internal void sleep () {
			if (live) {
				live = false;
				message ("OnDisable");
			}
		}

		internal override Component copy (GameObject to) {
			MonoBehaviour c = (MonoBehaviour)base.copy (to);
			c.awoken = c.live = c.started = false;
			return c;
		}

		internal override void destroy () {
			sleep ();
			base.destroy ();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true, prefab, kept;
		Transform own;

		public GameObject (string name) {
			this.name = name;
			own = new Transform ();
			own.owner = this;
			components.Add (own);
			Engine.objects.Add (this);
		}

		public Transform transform { get { return own; } }

		/// <summary>
		/// False for prefabs, which are not in the scene, and for anything under an inactive parent.
		/// </summary>
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (own.parent == null ? !prefab : own.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			refresh ();
		}

		/// <summary>
		/// Wakes or puts to sleep the scripts here and below to match activeInHierarchy.
		/// </summary>
		internal void refresh () {
			bool active = activeInHierarchy;
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || destroyed) continue;
				if (active) mb.wake ();
				else mb.sleep ();
			}
			foreach (Transform child in own.children.ToArray ()) child.gameObject.refresh ();
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default (T);
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType (c)) return c;
			return null;
		}

		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in own.children)
				if (found == null && child.gameObject.activeInHierarchy) found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public T AddComponent<T> () where T : Component {
			foreach (RequireComponent need in typeof (T).GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (need.type) == null) add ((Component)Activator.CreateInstance (need.type));
			return (T)add ((Component)Activator.CreateInstance (typeof (T)));
		}

		Component add (Component c) {
			c.owner = this;
			components.Add (c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) mb.wake ();
			return c;
		}

		/// <summary>
		/// Finds an active object by name, or by a path of names such as "a/b/c".
		/// </summary>
		public static GameObject Find (string name) {
			string[] path = name.Split ('/');
			foreach (GameObject go in Engine.objects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.own;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == path[i]) {
					t = t.parent;
					i--;
				}
				if (i < 0) return go;
			}
			return null;
		}

		/// <summary>
		/// Calls the named method on every script of this object that has one.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour) ((MonoBehaviour)c).message (methodName);
		}

		internal GameObject copy (Transform parent) {
			GameObject go = new GameObject (name);
			go.activeSelf = activeSelf;
			go.own.local = own.local;
			go.own.scale = own.scale;
			go.own.localRotation = own.localRotation;
			if (parent != null) {
				go.own.up = parent;
				parent.children.Add (go.own);
			}
			foreach (Component c in components)
				if (!(c is Transform)) go.components.Add (c.copy (go));
			foreach (Transform child in own.children) child.gameObject.copy (go.own);
			return go;
		}

		internal void destroy () {
			if (destroyed) return;
			foreach (Transform child in own.children.ToArray ()) child.gameObject.destroy ();
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) ((MonoBehaviour)c).sleep ();
				c.destroyed = true;
			}
			destroyed = true;
			if (own.parent != null) own.parent.children.Remove (own);
			Engine.objects.Remove (this);
		}
	}

	/// <summary>
	/// Position and scale in a parent chain, without rotation: a child's world position is its
	/// parent's position plus its local position scaled by the parent's world scale.
	/// </summary>
	public class Transform : Component {
		internal Vector3 local, scale = new Vector3 (1, 1, 1);
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Quaternion localRotation = Quaternion.identity;

		internal Vector3 worldScale {
			get { return up == null ? scale : Vector3.Scale (up.worldScale, scale); }
		}

		public Vector3 position {
			get { return up == null ? local : up.position + Vector3.Scale (up.worldScale, local); }
			set { local = up == null ? value : Vector3.Unscale (value - up.position, up.worldScale); }
		}

		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// Setting the parent keeps the world position and scale, as Unity does.
		/// </summary>
		public Transform parent {
			get { return up; }
			set {
				Vector3 where = position, size = worldScale;
				if (up != null) up.children.Remove (this);
				up = value;
				if (up != null) up.children.Add (this);
				scale = up == null ? size : Vector3.Unscale (size, up.worldScale);
				position = where;
			}
		}
	}
}
