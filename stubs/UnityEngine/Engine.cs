// Stand-in for the game engine's player loop: the one thing this stand-in adds for the host.
// Engine.Step(dt) is a frame; Engine.Reset() is a fresh start of the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Repeat> invokes = new List<Repeat>();
		static readonly List<Action> nextFrame = new List<Action>();
		/// <summary>Stateful stand-ins clear themselves here on a fresh start.</summary>
		internal static event Action OnReset;

		internal class Repeat {
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float rate;
		}

		/// <summary>A fresh start: an empty scene, the clock at zero, saved data read anew from its file.</summary>
		public static void Reset() {
			ClearScene();
			Time.time = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Screen.SetResolution(1024, 768, true);
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			nextFrame.Clear();
			if (OnReset != null) OnReset();
		}

		internal static void ClearScene() {
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
		}

		/// <summary>Takes an object and its children out of the scene, as an asset to instantiate.</summary>
		public static GameObject Prefab(GameObject go) {
			foreach (Transform t in go.transform.SelfAndDescendants()) objects.Remove(t.gameObject);
			return go;
		}

		internal static void Later(Action action) { nextFrame.Add(action); }

		/// <summary>One frame: the clock moves by dt (scaled), then Awake, OnEnable and Start for new
		/// behaviours, FixedUpdate, Update, due invokes and coroutines, LateUpdate.</summary>
		public static void Step(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in answers) a();
			MonoBehaviour[] fresh = Behaviours().Where(b => Alive(b) && !b.started).ToArray();
			foreach (MonoBehaviour b in fresh)
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); Call(b, "OnEnable"); }
			foreach (MonoBehaviour b in fresh)
				if (Alive(b) && !b.started) { b.started = true; Call(b, "Start"); }
			MonoBehaviour[] started = Behaviours().Where(b => b.started).ToArray();
			foreach (MonoBehaviour b in started) if (Running(b)) Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in started) if (Running(b)) Call(b, "Update");
			foreach (Repeat r in invokes.ToArray())
				while (Running(r.owner) && r.due <= Time.time && invokes.Contains(r)) {
					r.due += Math.Max(r.rate, 0.0001f);
					Call(r.owner, r.method);
				}
			foreach (Coroutine c in coroutines.ToArray())
				if (Running(c.owner) && c.Ready && !c.MoveNext()) coroutines.Remove(c);
			foreach (MonoBehaviour b in started) if (Running(b)) Call(b, "LateUpdate");
		}

		/// <summary>The behaviours of the scene's objects; each phase checks that they still run.</summary>
		static MonoBehaviour[] Behaviours() {
			return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).ToArray();
		}

		static bool Alive(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
		static bool Running(MonoBehaviour b) { return Alive(b) && b.started; }

		/// <summary>Sends a message to every behaviour of the scene's active objects.</summary>
		public static void Broadcast(string methodName, params object[] args) {
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) go.SendMessage(methodName, args);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Calls a method by name, public or not, if the object has one taking these arguments
		/// (or none); exceptions reach the host unwrapped.</summary>
		internal static void Call(object target, string methodName, params object[] args) {
			string key = target.GetType().FullName + ":" + methodName + ":" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == methodName && (x.GetParameters().Length == args.Length || x.GetParameters().Length == 0))
						.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
