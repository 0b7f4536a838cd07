// Stand-in for the Unity engine (a host, not rebuilt here): the object model. Objects, GameObjects and
// their components, activation with the Awake/OnEnable messages, deferred Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override bool Equals(object other) {
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static void Destroy(Object obj) {
			if (obj && !(obj is Transform)) PlayerLoop.destroyQueue.Add(obj);
		}

		// A GameObject, or a component's GameObject, with its children and components.
		public static Object Instantiate(Object original) {
			// Only a GameObject or a Component can be cloned here: any other Object fails the cast
			// to Component with an InvalidCastException, while Unity also instantiates other
			// objects such as a ScriptableObject.
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (object copy in new List<object>(map.Values)) {
				if (copy is Component && !(copy is Transform)) CopyFields(copy, map, 0);
			}
			if (clone.activeSelf) clone.Activate();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			go.activeSelfField = source.activeSelf;
			go.layer = source.layer;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				// The copy starts as a MemberwiseClone, so every field carries over, private and
				// NonSerialized ones included; Unity copies only serialized fields, so there a
				// private field without SerializeField starts at its initial value in the clone.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				Behaviour b = copy as Behaviour;
				if (b != null) b.awoken = b.live = b.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentField = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// The way the engine serialises a clone: references into the original point at the copy,
		// lists, arrays and [Serializable] classes are copied.
		static void CopyFields(object obj, Dictionary<object, object> map, int depth) {
			for (Type t = obj.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && f.FieldType != typeof(string)) f.SetValue(obj, Copy(f.GetValue(obj), map, depth));
				}
			}
		}

		static object Copy(object value, Dictionary<object, object> map, int depth) {
			if (value == null || depth > 7) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (value is Array) {
				Array copy = (Array)((Array)value).Clone();
				if (!t.GetElementType().IsValueType) {
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(copy.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(Copy(item, map, depth + 1));
				return copy;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"))) {
				object copy = memberwiseClone.Invoke(value, null);
				CopyFields(copy, map, depth + 1);
				return copy;
			}
			// Any other reference, a Dictionary for one, is shared between original and clone;
			// Unity does not serialise dictionaries, so there the clone gets its own from the
			// field initialiser, or null.
			return value;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return activeSelfField; }
		}

		public bool activeInHierarchy {
			get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public void SetActive(bool value) {
			if (value == activeSelfField) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			bool now = activeInHierarchy;
			if (now && !was) Activate();
			else if (was && !now) Deactivate();
		}

		// Parents first, then the children in order; the components in the order they were added.
		internal void Activate() {
			foreach (Component c in components.ToArray()) {
				if (!activeInHierarchy) return;
				if (c is Behaviour) ((Behaviour)c).Wake();
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (!activeInHierarchy) return;
				if (child.gameObject.activeSelf) child.gameObject.Activate();
			}
		}

		internal void Deactivate() {
			foreach (Component c in components.ToArray()) {
				if (c is Behaviour) ((Behaviour)c).Sleep();
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className) {
			Type type = typeof(Object).Assembly.GetType("UnityEngine." + className);
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				if (type == null) type = assembly.GetType(className);
			}
			if (type == null || !typeof(Component).IsAssignableFrom(type)) {
				Debug.LogError("AddComponent: no component type named " + className);
				return null;
			}
			return AddComponent(type);
		}

		Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour && activeInHierarchy) ((Behaviour)c).Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		// Depth first, this object first; only objects active in the hierarchy, as in Unity 4.
		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) PlayerLoop.Send(c, methodName, value);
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

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessageUpwards(string methodName, object value = null) {
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		bool enabledField = true;
		internal bool awoken, live, started;

		public bool enabled {
			get { return enabledField; }
			set {
				if (value == enabledField) return;
				enabledField = value;
				if (value && gameObject.activeInHierarchy) Wake();
				else if (!value) Sleep();
			}
		}

		internal void Wake() {
			if (!awoken) {
				awoken = true;
				PlayerLoop.Send(this, "Awake");
			}
			if (enabledField && !live && !destroyed && gameObject.activeInHierarchy) {
				live = true;
				PlayerLoop.running.Add(this);
				PlayerLoop.Send(this, "OnEnable");
				if (!started) PlayerLoop.pendingStarts.Add(this);
			}
		}

		internal void Sleep() {
			if (!live) return;
			live = false;
			PlayerLoop.running.Remove(this);
			PlayerLoop.Send(this, "OnDisable");
		}
	}
}
