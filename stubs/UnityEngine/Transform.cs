// Stand-in for the Unity engine (UnityEngine), written for this project from its callers: not Unity's code.
// Transform: local position, rotation and scale under a parent chain; world values go through the whole chain,
// so a parent with a negative scale mirrors its children.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint (localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				SetParent (value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		internal void SetParent (Transform value) {
			bool was = gameObject.activeInHierarchy;
			if (_parent != null) {
				_parent.children.Remove (this);
			}
			_parent = value;
			if (value != null) {
				value.children.Add (this);
			}
			Player.Changed (gameObject, was);
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		// A path of child names, inactive children included.
		public Transform Find (string path) {
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public void SetSiblingIndex (int index) {
			if (_parent != null) {
				_parent.children.Remove (this);
				_parent.children.Insert (Mathf.Min (Mathf.Max (index, 0), _parent.children.Count), this);
			}
		}

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 p = localPosition + localRotation * Vector3.Scale (localScale, point);
			return _parent == null ? p : _parent.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 p = Quaternion.Inverse (localRotation) * ((_parent == null ? point : _parent.InverseTransformPoint (point)) - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}
}
