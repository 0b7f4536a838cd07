// Stand-in for the Unity engine (a host, not rebuilt here): the player loop, which the start and the
// tests drive. A frame is 1/30 s on a simulated clock: Start for new behaviours, FixedUpdate for each
// due 0.02 s step, Update, then the due coroutines and timed calls, then the deferred destroys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		const double frameTime = 1.0 / 30.0;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> pendingStarts = new List<Behaviour>();
		internal static List<Behaviour> running = new List<Behaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static float scroll;
		static float scrollPressed;
		internal static int frame;
		static double fixedTime;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static bool hasQuit { get; private set; }

		public static void Reset() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingStarts.Clear();
			running.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			keysUp.Clear();
			keysPressed.Clear();
			scroll = scrollPressed = 0f;
			Resources.loaded.Clear();
			frame = 0;
			fixedTime = 0.0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			hasQuit = false;
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / frameTime);
			for (int i = 0; i < frames && !hasQuit; i++) Step();
		}

		public static void PressKey(KeyCode key) {
			keysPressed.Add(key);
		}

		public static void Scroll(float amount) {
			scrollPressed += amount;
		}

		public static void Step() {
			frame++;
			double now = frame * frameTime;
			Time.time = (float)now;
			keysUp = keysPressed;
			keysPressed = new HashSet<KeyCode>();
			scroll = scrollPressed;
			scrollPressed = 0f;
			while (pendingStarts.Count > 0) {
				List<Behaviour> starting = pendingStarts;
				pendingStarts = new List<Behaviour>();
				foreach (Behaviour b in starting) {
					if (b.live && !b.destroyed && !b.started) {
						b.started = true;
						Send(b, "Start");
					}
				}
			}
			while (fixedTime + Time.fixedDeltaTime <= now + 1e-6) {
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				SendToRunning("FixedUpdate");
			}
			Time.deltaTime = (float)frameTime;
			SendToRunning("Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.frame != frame && !c.done) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray()) {
				if (!i.owner) invokes.Remove(i);
				else if (i.due <= Time.time && i.owner.gameObject.activeInHierarchy && invokes.Contains(i)) {
					i.due += i.rate;
					Send(i.owner, i.method);
				}
			}
			while (destroyQueue.Count > 0) {
				List<Object> dying = destroyQueue;
				destroyQueue = new List<Object>();
				foreach (Object o in dying) DestroyNow(o);
			}
			keysUp.Clear();
			scroll = 0f;
		}

		// Every behaviour that is enabled, on an active object and started, in the order they were last
		// enabled: a window opened over another is updated after it.
		static void SendToRunning(string message) {
			foreach (Behaviour b in running.ToArray()) {
				if (b.live && b.started && !b.destroyed) Send(b, message);
			}
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = o as Component;
				if (c != null) {
					Behaviour b = c as Behaviour;
					if (b != null) b.Sleep();
					c.gameObject.components.Remove(c);
					if (b != null && b.awoken) Send(b, "OnDestroy");
				}
				o.destroyed = true;
				return;
			}
			if (go.activeInHierarchy) go.Deactivate();
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.transform.parentField = null;
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go) {
			foreach (Component c in go.components) {
				if (c is Behaviour && ((Behaviour)c).awoken) Send(c, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
		}

		// Presses and clicks the active object of that name (the last created), the way NGUI does.
		public static bool Click(string name) {
			GameObject target = null;
			foreach (GameObject go in objects) {
				if (go.name == name && go.activeInHierarchy) target = go;
			}
			if (target == null) return false;
			target.SendMessage("OnPress", true);
			target.SendMessage("OnPress", false);
			target.SendMessage("OnClick");
			return true;
		}

		public static void Quit() {
			if (hasQuit) return;
			hasQuit = true;
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) Send(c, "OnApplicationQuit");
			}
		}

		// A method of that name with at most one parameter, public or not, in the script or a base.
		static MethodInfo Find(Type type, string name) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != typeof(MonoBehaviour) && t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (found == null && m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) found = m;
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		// Calls a message on one component; an exception is logged and the loop goes on, as in Unity.
		internal static void Send(Component c, string message, object value = null) {
			MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), message) : null;
			if (m == null) return;
			try {
				m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogError(e);
			}
		}
	}
}
