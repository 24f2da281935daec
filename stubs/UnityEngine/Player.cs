// Stand-in for the Unity engine (UnityEngine), written for this project from its callers: not Unity's code.
// The host side: scenes registered by name, the player loop and the engine messages. One frame runs the
// pending Starts, the host's input, the Updates, the Starts of what they made or showed, the coroutines, the
// animators, the trigger contacts, the visibility, the destroys of the frame and then a pending LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public const float frameTime = 1f / 30f;
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static string levelToLoad;
		static readonly HashSet<KeyCode> _keysPressed = new HashSet<KeyCode> ();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action> ();
		static readonly List<Object> _toDestroy = new List<Object> ();
		static readonly HashSet<(BoxCollider, BoxCollider)> _contacts = new HashSet<(BoxCollider, BoxCollider)> ();
		static readonly Dictionary<(Type, string), (MethodInfo, int)> _methods = new Dictionary<(Type, string), (MethodInfo, int)> ();
		static bool _building;

		// The live objects of the loaded scene, in creation order.
		public static IReadOnlyList<GameObject> Objects {
			get { return objects; }
		}

		// build creates the scene's objects, as a scene file would hold them.
		public static void RegisterScene (string name, Action build) {
			_scenes [name] = build;
		}

		// Every object is destroyed and the scene is built anew; its objects then get Awake and OnEnable in
		// creation order, as if deserialised.
		public static void LoadScene (string name) {
			foreach (GameObject go in objects.ToArray ()) {
				Kill (go);
			}
			_toDestroy.Clear ();
			_contacts.Clear ();
			_building = true;
			try {
				_scenes [name] ();
			} finally {
				_building = false;
			}
			foreach (GameObject go in objects.ToArray ()) {
				WakeOne (go);
			}
		}

		public static void PressKey (KeyCode key) {
			_keysPressed.Add (key);
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / frameTime) && !quit; i++) {
				Frame ();
			}
		}

		// input, when given, is the host's touch or click: it comes after the pending Starts, before the Updates.
		public static void Frame (Action input = null) {
			keysDown.Clear ();
			keysDown.UnionWith (_keysPressed);
			_keysPressed.Clear ();
			List<MonoBehaviour> behaviours = Live<MonoBehaviour> (false);
			StartAll (behaviours);
			if (input != null) {
				input ();
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.started && Runs (mb)) {
					Send (mb, "Update");
				}
			}
			// What was made or shown during the Updates starts now; its first Update is the next frame's.
			StartAll (Live<MonoBehaviour> (false));
			foreach (MonoBehaviour mb in behaviours) {
				foreach (IEnumerator routine in mb.coroutines.ToArray ()) {
					if (Runs (mb) && !routine.MoveNext ()) {
						mb.coroutines.Remove (routine);
					}
				}
			}
			foreach (Animator animator in Live<Animator> (true)) {
				animator.Step (Time.deltaTime);
			}
			Contacts ();
			Visibility ();
			Flush ();
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				LoadScene (name);
			}
		}

		static void StartAll (List<MonoBehaviour> behaviours) {
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.started && Runs (mb)) {
					mb.started = true;
					Send (mb, "Start");
				}
			}
		}

		static bool Runs (Behaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static List<T> Live<T> (bool running) where T : Behaviour {
			List<T> found = new List<T> ();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is T t && (!running || Runs (t))) {
						found.Add (t);
					}
				}
			}
			return found;
		}

		// Both objects get OnTriggerEnter when two colliders, one of them a trigger, begin to overlap.
		static void Contacts () {
			List<BoxCollider> colliders = Live<BoxCollider> (true);
			Bounds[] bounds = colliders.Select (c => c.bounds).ToArray ();
			_contacts.RemoveWhere (p => !Runs (p.Item1) || !Runs (p.Item2));
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider a = colliders [i], b = colliders [j];
					if (!a.isTrigger && !b.isTrigger) {
						continue;
					}
					if (!bounds [i].Intersects (bounds [j])) {
						_contacts.Remove ((a, b));
					} else if (_contacts.Add ((a, b))) {
						a.gameObject.SendMessage ("OnTriggerEnter", b);
						b.gameObject.SendMessage ("OnTriggerEnter", a);
					}
				}
			}
		}

		static void Visibility () {
			List<Camera> cameras = Live<Camera> (true);
			foreach (Renderer r in Live<Renderer> (true)) {
				bool visible = cameras.Exists (c => c.Sees (r.transform.position));
				if (r.isVisible && !visible) {
					r.gameObject.SendMessage ("OnBecameInvisible");
				}
				r.isVisible = visible;
			}
		}

		internal static void Add (GameObject go) {
			objects.Add (go);
		}

		internal static void Destroy (Object obj) {
			_toDestroy.Add (obj);
		}

		static void Flush () {
			for (int i = 0; i < _toDestroy.Count; i++) {
				Object obj = _toDestroy [i];
				if (obj.destroyed) {
					continue;
				}
				if (obj is GameObject go) {
					if (go.activeInHierarchy) {
						Sleep (go);
					}
					Kill (go);
					go.transform.SetParent (null);
				} else if (obj is Component c) {
					if (c is MonoBehaviour mb && mb.notified) {
						mb.notified = false;
						Send (mb, "OnDisable");
					}
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
			_toDestroy.Clear ();
		}

		static void Kill (GameObject go) {
			go.destroyed = true;
			objects.Remove (go);
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children) {
				Kill (child.gameObject);
			}
		}

		// Copies the subtree, then wakes it: names, tags, layers, activeSelf, local transforms and each
		// component's public fields; a reference into the subtree points to its copy.
		internal static GameObject Instantiate (GameObject original, Vector3? position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, copies);
			copy.name = original.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component from && !(from is Transform)) {
					foreach (FieldInfo f in from.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
						f.SetValue (pair.Value, Remap (f.GetValue (from), copies));
					}
					if (from is Behaviour b) {
						((Behaviour) pair.Value).enabled = b.enabled;
					}
				}
			}
			Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject go = new GameObject (original.name) { tag = original.tag, layer = original.layer, active = original.active };
			Transform t = go.transform, from = original.transform;
			t.localPosition = from.localPosition;
			t.localRotation = from.localRotation;
			t.localScale = from.localScale;
			t.SetParent (parent);
			copies [original] = go;
			copies [from] = t;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					copies [c] = go.Attach ((Component) Activator.CreateInstance (c.GetType ()));
				}
			}
			foreach (Transform child in from.children) {
				Copy (child.gameObject, t, copies);
			}
			return go;
		}

		static object Remap (object value, Dictionary<Object, Object> copies) {
			if (value is Object obj && copies.TryGetValue (obj, out Object copy)) {
				return copy;
			}
			if (value is Object[] array) {
				Array mapped = (Array) array.Clone ();
				for (int i = 0; i < array.Length; i++) {
					mapped.SetValue (Remap (array [i], copies), i);
				}
				return mapped;
			}
			return value;
		}

		internal static void Changed (GameObject go, bool wasActive) {
			bool active = go.activeInHierarchy;
			if (active && !wasActive) {
				Wake (go);
			} else if (wasActive && !active) {
				Sleep (go);
			}
		}

		// Awake once, when first active in hierarchy; OnEnable on each change of enabled-and-active.
		internal static void Wake (GameObject go) {
			WakeOne (go);
			foreach (Transform child in go.transform.children.ToArray ()) {
				Wake (child.gameObject);
			}
		}

		static void WakeOne (GameObject go) {
			foreach (Component c in go.components.ToArray ()) {
				if (_building || !go.activeInHierarchy) {
					return;
				}
				if (c is MonoBehaviour mb && !mb.destroyed) {
					if (!mb.awoken) {
						mb.awoken = true;
						Send (mb, "Awake");
					}
					if (mb.enabled && !mb.notified && go.activeInHierarchy) {
						mb.notified = true;
						Send (mb, "OnEnable");
					}
				}
			}
		}

		static void Sleep (GameObject go) {
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour mb && mb.notified) {
					mb.notified = false;
					Send (mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Sleep (child.gameObject);
			}
		}

		internal static void Enabled (Behaviour b) {
			if (_building || !(b is MonoBehaviour mb) || !mb.awoken || !b.gameObject.activeInHierarchy) {
				return;
			}
			if (b.enabled && !mb.notified) {
				mb.notified = true;
				Send (mb, "OnEnable");
			} else if (!b.enabled && mb.notified) {
				mb.notified = false;
				Send (mb, "OnDisable");
			}
		}

		// Calls the method of that name, found on the most derived type first, private methods of base
		// classes included; an exception is printed and the frame goes on.
		internal static void Send (Component c, string name, object value = null) {
			if (!(c is MonoBehaviour) || c.destroyed) {
				return;
			}
			(MethodInfo method, int parameters) = Method (c.GetType (), name);
			try {
				method?.Invoke (c, parameters == 1 ? new [] { value } : null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		internal static (MethodInfo method, int parameters) Method (Type type, string name) {
			if (!_methods.TryGetValue ((type, name), out (MethodInfo, int) found)) {
				for (Type t = type; found.Item1 == null && t != null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters ().Length <= 1) {
							found = (m, m.GetParameters ().Length);
							break;
						}
					}
				}
				_methods [(type, name)] = found;
			}
			return found;
		}
	}
}
