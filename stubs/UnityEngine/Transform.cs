// Stand-in for the Unity engine (a host, not rebuilt here): Transform, a real hierarchy. World
// values go through the parents as scale, then rotation, then position (Unity's TRS).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }

		public Transform() {
			localRotation = Quaternion.identity;
			localScale = Vector3.one;
		}

		public Transform parent {
			get { return parentField; }
			set {
				for (Transform t = value; t != null; t = t.parentField) {
					if (t == this) return;
				}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				bool was = gameObject.activeInHierarchy;
				if (parentField != null) parentField.children.Remove(this);
				parentField = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
				bool now = gameObject.activeInHierarchy;
				if (now && !was) gameObject.Activate();
				else if (was && !now) gameObject.Deactivate();
			}
		}

		public Vector3 position {
			get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		/// <summary>
		/// Only a setter here; Unity's eulerAngles can also be read, so code that reads it does not
		/// compile against this class.
		/// </summary>
		public Vector3 eulerAngles {
			set { rotation = Quaternion.Euler(value); }
		}

		// Approximate, as in Unity: the scales multiplied, ignoring rotation.
		public Vector3 lossyScale {
			get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
		}

		/// <summary>
		/// Read-only here, unlike Unity, where setting forward turns the object.
		/// </summary>
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentField == null ? p : parentField.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 p = parentField == null ? point : parentField.InverseTransformPoint(point);
			return Vector3.Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		// The old form: about an axis through the object's own position, the angle in radians.
		public void RotateAround(Vector3 axis, float angle) {
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}
	}
}
