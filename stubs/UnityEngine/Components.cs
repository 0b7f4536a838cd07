// Stand-in for the Unity engine (a host, not rebuilt here): MonoBehaviour with its coroutines and
// timed calls on the simulated clock, and the built-in components that the scripts use. Nothing is
// drawn: a renderer or a camera only holds its settings.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in PlayerLoop.coroutines) {
				if (c.owner == this) c.done = true;
			}
		}

		public void Invoke(string methodName, float time) {
			PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// A running coroutine: a stack of enumerators, so that a yielded IEnumerator runs nested.
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float resumeAt;
		Coroutine waitFor, waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool due {
			get { return !done && Time.time >= resumeAt && (waitFor == null || waitFor.done); }
		}

		internal void Advance() {
			frame = PlayerLoop.frame;
			waitFor = null;
			while (!done) {
				bool moved;
				try {
					moved = stack.Peek().MoveNext();
				} catch (System.Exception e) {
					Debug.LogError(e);
					done = true;
					return;
				}
				if (!moved) {
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				object yielded = stack.Peek().Current;
				if (yielded is IEnumerator) {
					stack.Push((IEnumerator)yielded);
					continue;
				}
				if (yielded is Coroutine) {
					if (((Coroutine)yielded).done) continue;
					waitFor = (Coroutine)yielded;
					waitFor.waiter = this;
				}
				if (yielded is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)yielded).seconds;
				return;
			}
			// The one waiting on this coroutine goes on at once, as in Unity.
			if (waiter != null && waiter.due) waiter.Advance();
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] materials = new Material[0];
		Material instance;

		public Material sharedMaterial {
			get { return materials.Length > 0 ? materials[0] : null; }
			set {
				if (materials.Length == 0) materials = new Material[1];
				materials[0] = value;
			}
		}

		public Material[] sharedMaterials {
			get { return (Material[])materials.Clone(); }
			set { materials = (Material[])value.Clone(); }
		}

		// The first access copies the shared material, so that the renderer owns the one it changes.
		public Material material {
			get {
				if (sharedMaterial != null && !ReferenceEquals(sharedMaterial, instance)) {
					instance = new Material(sharedMaterial);
					instance.name = sharedMaterial.name + " (Instance)";
					sharedMaterial = instance;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		// The first enabled camera on an active object, in creation order.
		public static Camera main {
			get {
				foreach (GameObject go in PlayerLoop.objects) {
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.activeInHierarchy) return camera;
				}
				return null;
			}
		}
	}
}
