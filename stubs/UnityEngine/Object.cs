// Stand-in for the Unity engine (UnityEngine), written for this project from its callers: not Unity's code.
// Object, GameObject and the component classes; the player loop that drives them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			if (obj) {
				Player.Destroy (obj);
			}
		}

		/// <summary>
		/// Only a GameObject can be cloned here: any other Object fails the cast, whereas Unity
		/// also clones components and assets.
		/// </summary>
		public static Object Instantiate (Object original) {
			return Player.Instantiate ((GameObject) original, null, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Player.Instantiate ((GameObject) original, position, rotation);
		}

		// The first on an active object.
		public static T FindObjectOfType<T> () where T : Component {
			GameObject found = Player.objects.Find (go => go.activeInHierarchy && go.GetComponent<T> () != null);
			return found == null ? null : found.GetComponent<T> ();
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object obj) {
			return obj != null;
		}

		/// <summary>
		/// This is reference equality only: a destroyed object does not Equals null here, as it
		/// does in Unity.
		/// </summary>
		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = (Transform) Attach (new Transform ());
			Player.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == active) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Player.Changed (this, was);
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default (T);
		}

		// The active objects of the subtree only.
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () {
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found [0] : default (T);
		}

		static void Collect<T> (GameObject go, List<T> found) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is T t) {
					found.Add (t);
				}
			}
			foreach (Transform child in go.transform.children) {
				Collect (child.gameObject, found);
			}
		}

		// At run time an active object gets Awake and OnEnable at once.
		public T AddComponent<T> () where T : Component, new () {
			T c = (T) Attach (new T ());
			Player.Wake (this);
			return c;
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) {
				Player.Send (c, methodName, value);
			}
		}

		// Active objects only; "A/B" is an object B under an object A.
		public static GameObject Find (string name) {
			int slash = name.IndexOf ('/');
			string first = slash < 0 ? name : name.Substring (0, slash);
			foreach (GameObject go in Player.objects) {
				if (go.name != first || !go.activeInHierarchy) {
					continue;
				}
				if (slash < 0) {
					return go;
				}
				Transform t = go.transform.Find (name.Substring (slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) {
					return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Player.objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled != value) {
					_enabled = value;
					Player.Enabled (this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal bool notified;
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator> ();

		public static void print (object message) {
			Console.WriteLine (message);
		}

		// The routine runs to its first yield now, then one step a frame.
		public void StartCoroutine (string methodName, object value) {
			// Nothing checks that the object is active: Unity refuses to start a coroutine on an
			// inactive object, while this stub runs it.
			IEnumerator routine = (IEnumerator) Player.Method (GetType (), methodName).method.Invoke (this, new [] { value });
			if (routine.MoveNext ()) {
				coroutines.Add (routine);
			}
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}
}
