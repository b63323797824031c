// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): plain, written from the scripts' calls, so the scripts run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Acts at once: a GameObject leaves the scene and its parent, a component its GameObject.
		/// As in the engine, the enabled behaviours of a removed GameObject and its children get OnDisable first.</summary>
		public static void Destroy(Object obj) {
			// Unity defers the removal until after the current Update loop and sends OnDestroy;
			// neither happens here, and a lone component gets no OnDisable either.
			if (IsNull(obj)) return;
			var go = obj as GameObject;
			if (go != null) {
				foreach (Transform t in go.transform.SelfAndDescendants())
					foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
						if (b.enabled && t.gameObject.activeInHierarchy) Engine.Call(b, "OnDisable");
				go.transform.parent = null;
				foreach (Transform t in go.transform.SelfAndDescendants()) {
					t.gameObject.destroyed = true;
					Engine.objects.Remove(t.gameObject);
					foreach (Component c in t.gameObject.components) c.destroyed = true;
				}
				return;
			}
			var comp = obj as Component;
			if (comp != null) comp.gameObject.components.Remove(comp);
			obj.destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object {
			var go = original as GameObject;
			// Anything but a GameObject comes back as the same instance; Unity clones it, copying
			// a component together with its whole GameObject.
			return go != null ? (T)(Object)Clone(go, go.transform.position, go.transform.rotation) : original;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)(Object)Clone((GameObject)(Object)original, position, rotation);
		}

		/// <summary>Clones a GameObject with its children and components; references into the cloned
		/// hierarchy point into the clone, and list, array and [Serializable] class fields are copied.</summary>
		static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			// No Awake or OnEnable runs on the clone here; Unity calls them on active clones
			// before Instantiate returns.
			GameObject copy = CloneTree(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map) {
				var from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
			}
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				var b = c as Behaviour;
				if (b != null) ((Behaviour)cc).enabled = b.enabled;
				copy.components.Add(cc);
				map[c] = cc;
			}
			for (int i = 0; i < original.transform.childCount; i++)
				CloneTree(original.transform.GetChild(i).gameObject, copy.transform, map);
			return copy;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			var o = value as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			var array = value as Array;
			if (array != null) {
				var a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				var l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) l.Add(CopyValue(item, map));
				return l;
			}
			Type type = value == null ? null : value.GetType();
			if (type != null && type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false)) {
				object copy = Activator.CreateInstance(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			// Other class values stay shared with the original; Unity leaves fields it does not
			// serialize at their initial values in the clone.
			return value;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		/// <summary>Active objects of the scene, and the enabled and disabled components on them.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			var found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (go is T) found.Add((T)(Object)go);
				found.AddRange(go.components.OfType<T>());
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes, here and in Behaviour.enabled; Unity sends OnEnable or OnDisable
		/// on either change.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			// Unity runs Awake and OnEnable on the new component before AddComponent returns;
			// nothing is called here.
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive children count here; Unity's overloads without includeInactive skip inactive
		/// GameObjects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() { return transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray(); }

		public static GameObject Find(string name) {
			// Matches the bare name only; Unity also treats a name containing '/' as a path down
			// the hierarchy.
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		/// <summary>Calls the method, public or not, on every component of this object that has it.</summary>
		public void SendMessage(string methodName, params object[] args) {
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, args);
		}
	}

	public class Component : Object {
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public new string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, params object[] args) { owner.SendMessage(methodName, args); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { owner = this, routine = routine };
			if (c.MoveNext()) Engine.coroutines.Add(c);
			return c;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;

		internal bool MoveNext() {
			if (!routine.MoveNext()) return false;
			waitingFor = routine.Current;
			var wait = waitingFor as WaitForSeconds;
			if (wait != null) resumeAt = Time.time + wait.seconds;
			return true;
		}

		internal bool Ready {
			get {
				if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
				var www = waitingFor as WWW;
				return www == null || www.isDone;
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}
}
