// Stand-in for the Unity engine (a host, not rebuilt here): MonoBehaviour with its coroutines and
// timed calls on the simulated clock, and the built-in components that the scripts use. Nothing is
// drawn: a renderer or a camera only holds its settings.
using System.Collections;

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

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	// A running coroutine: it goes on once a frame, as each step yields null.
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal bool done;
		internal int frame;
		IEnumerator routine;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal void Advance() {
			frame = PlayerLoop.frame;
			try {
				done = !routine.MoveNext();
			} catch (System.Exception e) {
				Debug.LogError(e);
				done = true;
			}
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;

		public Material[] sharedMaterials {
			get { return sharedMaterial == null ? new Material[0] : new Material[] { sharedMaterial }; }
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
