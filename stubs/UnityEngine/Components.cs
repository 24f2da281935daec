// Stand-in for the Unity engine (UnityEngine), written for this project from its callers: not Unity's code.
// The built-in components the game uses. Nothing is drawn and no sound is played.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// What an animator controller asset holds for one state: its clip and the methods its events call.
	public class AnimationClip {
		public string name;
		public float length = 1f;
		public bool isLooping;
		public AnimationEvent[] events = new AnimationEvent [0];
	}

	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public struct AnimatorStateInfo {
		public float normalizedTime;
	}

	// Plays clips[0] from the start; SetTrigger starts the clip of that name; events are sent with SendMessage
	// when their time is passed, on every loop.
	public class Animator : Behaviour {
		public AnimationClip[] clips = new AnimationClip [0];
		AnimationClip _clip;
		float _time;
		int _plays;
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool> ();

		public void SetTrigger (string name) {
			AnimationClip clip = Array.Find (clips, c => c.name == name);
			if (clip != null) {
				Play (clip);
			}
		}

		public void SetBool (string name, bool value) {
			_bools [name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			return new AnimatorStateInfo { normalizedTime = _clip == null ? 0f : _time / _clip.length };
		}

		public string currentClip {
			get { return _clip == null ? null : _clip.name; }
		}

		void Play (AnimationClip clip) {
			_clip = clip;
			_time = 0f;
			_plays++;
		}

		internal void Step (float deltaTime) {
			if (_clip == null && clips.Length > 0) {
				Play (clips [0]);
			}
			AnimationClip clip = _clip;
			if (clip == null) {
				return;
			}
			int plays = _plays;
			float from = _time;
			float to = clip.isLooping ? from + deltaTime : Mathf.Min (from + deltaTime, clip.length);
			_time = to;
			for (int loop = (int) (from / clip.length); loop * clip.length <= to; loop++) {
				foreach (AnimationEvent e in clip.events) {
					float at = loop * clip.length + e.time;
					if (at > from && at <= to) {
						gameObject.SendMessage (e.functionName);
					}
					// An event that starts another clip ends this one.
					if (plays != _plays) {
						return;
					}
				}
			}
		}
	}

	// There is no audio device here: it plays nothing.
	public class AudioSource : Behaviour {
		public void Play () {
		}
	}

	// Visible while its position lies in an enabled camera's view.
	public class Renderer : Behaviour {
		public bool isVisible { get; internal set; }
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		internal bool Sees (Vector3 point) {
			Vector3 c = transform.position;
			return Mathf.Abs (point.x - c.x) <= orthographicSize * aspect && Mathf.Abs (point.y - c.y) <= orthographicSize;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The world box around the collider's eight corners.
		public Bounds bounds {
			get {
				Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				for (int i = 0; i < 8; i++) {
					Vector3 corner = new Vector3 ((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
					Vector3 p = transform.TransformPoint (center + Vector3.Scale (size, corner));
					min = Vector3.Min (min, p);
					max = Vector3.Max (max, p);
				}
				return new Bounds ((min + max) / 2f, max - min);
			}
		}
	}
}
