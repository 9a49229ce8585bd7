// Plain stand-in for the game engine's Transform hierarchy, written from the game's calls: local
// values are stored and world values are computed through the parents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// A root object gives 0 here, while Unity gives its index among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
		public void SetAsLastSibling() {
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Add(this);
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		public void DetachChildren() {
			foreach (Transform c in children.ToList()) c.SetParent(null, true);
		}

		public Vector3 position {
			get { return _parent is null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale {
			// The scales are multiplied axis by axis here, leaving parent rotations out, while
			// Unity takes lossyScale from the world matrix, so the two differ under rotated
			// parents with uneven scale.
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent is null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = _parent is null ? p : _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		// A direction into this object's space, scale included, so that distances along a ray keep
		// their parameter.
		internal Vector3 InverseTransformVector(Vector3 v) {
			return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);
		}

		// Turns about an axis in the object's own space.
		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		internal IEnumerable<GameObject> Tree() {
			yield return gameObject;
			foreach (Transform c in children.ToList())
				foreach (GameObject g in c.Tree()) yield return g;
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}

	// In this stand-in a RectTransform's anchored position is its local position.
	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
