// Plain stand-in for the game engine's player loop and host services, written from the game's
// calls: scenes, frames, the lifecycle callbacks, Invoke and coroutines, time, input, the save and
// data folders, resources and the console. A host program (example/) registers the scenes, sets the
// input and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		internal class Pending {
			public MonoBehaviour owner;
			public string method;
			public float due;
			public IEnumerator routine;
		}

		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<Pending> routines = new List<Pending>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<GameObject> waking = new List<GameObject>();
		static int building;
		static string loading;
		internal static string activeScene = "";

		// Where Resources/ is read from and where the save file goes.
		public static string DataPath = Setting("GAME_DATA_PATH", "src");
		public static string PersistentDataPath = Setting("GAME_SAVE_PATH",
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rook-puzzle"));
		public static int Exceptions;
		public static TextWriter Out = Console.Out;

		static string Setting(string name, string fallback) {
			string v = Environment.GetEnvironmentVariable(name);
			return Path.GetFullPath(string.IsNullOrEmpty(v) ? fallback : v);
		}

		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		// Drops every object, scene and pending call, for a host that starts the game again.
		public static void Reset() {
			foreach (GameObject g in live) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			live.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear(); waking.Clear();
			loading = null;
			activeScene = "";
			Time.time = 0;
			Exceptions = 0;
			Input.EndFrame();
		}

		public static void LoadScene(string name) {
			if (!scenes.Any(s => s.name == name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
			loading = name;
		}
		internal static void LoadScene(int index) { LoadScene(scenes[index].name); }

		// Runs one frame of dt seconds of game time.
		public static void Frame(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (GameObject g in Live().ToList())
				if (g.activeInHierarchy) {
					var body = g.GetComponent<Rigidbody2D>();
					if (body != null) g.transform.position += (Vector3)(body.velocity * dt);
				}
			MouseOver();
			var behaviours = Behaviours();
			foreach (MonoBehaviour m in behaviours)
				if (!m.started && Running(m)) { m.started = true; Call(m, "Start"); }
			foreach (MonoBehaviour m in behaviours)
				if (m.started && Running(m)) Call(m, "Update");
			foreach (Pending p in invokes.ToList())
				if (p.due <= Time.time && invokes.Remove(p) && p.owner != null && p.owner.gameObject.activeInHierarchy)
					Call(p.owner, p.method);
			foreach (Pending p in routines.ToList())
				if (p.due <= Time.time && routines.Remove(p)) Step(p);
			EndFrame();
		}

		internal static void EndFrame() {
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject g) Kill(g);
				else if (o is Component c && !o.destroyed) {
					if (c is MonoBehaviour m && m.awake) Call(m, "OnDestroy");
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			if (loading != null) SwitchScene();
			Input.EndFrame();
		}

		// Opens build scene 0, as the built game starts.
		public static void Begin() {
			LoadScene(0);
			SwitchScene();
		}

		static void SwitchScene() {
			string name = loading;
			loading = null;
			foreach (GameObject g in live.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
			activeScene = name;
			building++;
			try { scenes.Find(s => s.name == name).build(); } finally { building--; }
			foreach (GameObject g in waking.ToList()) Activate(g);
			waking.Clear();
		}

		static void Kill(GameObject root) {
			if (root.destroyed) return;
			foreach (GameObject g in root.transform.Tree().ToList())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					if (m.awake) Call(m, "OnDestroy");
			foreach (GameObject g in root.transform.Tree().ToList()) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				live.Remove(g);
			}
			root.transform._parent?.children.Remove(root.transform);
			invokes.RemoveAll(p => p.owner.destroyed);
			routines.RemoveAll(p => p.owner.destroyed);
		}

		internal static void Register(GameObject go) {
			foreach (GameObject g in go.transform.Tree()) if (!live.Contains(g)) live.Add(g);
			Activate(go);
		}

		// A host's prefab: kept out of the scene, so it gets no callbacks and is found by no search.
		public static T Prefab<T>(T go) where T : GameObject {
			foreach (GameObject g in go.transform.Tree()) { live.Remove(g); waking.Remove(g); }
			return go;
		}

		internal static bool IsLive(GameObject g) { return live.Contains(g); }
		internal static IEnumerable<GameObject> Live() { return live.Where(g => !g.destroyed).ToList(); }

		// Awake the first time a component is active, OnEnable on each activation.
		internal static void Activate(GameObject go) {
			if (building > 0) { if (!waking.Contains(go)) waking.Add(go); return; }
			foreach (GameObject g in go.transform.Tree().ToList()) {
				if (!g.activeInHierarchy || !IsLive(g)) continue;
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!m.awake) { m.awake = true; Call(m, "Awake"); }
					if (m.enabled && !m.destroyed && g.activeInHierarchy) Call(m, "OnEnable");
				}
			}
		}
		internal static void Deactivate(GameObject g) {
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>())
				if (m.awake && m.enabled) Call(m, "OnDisable");
		}

		static List<MonoBehaviour> Behaviours() {
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Running(MonoBehaviour m) { return !m.destroyed && m.awake && m.enabled && m.gameObject.activeInHierarchy; }

		internal static MethodInfo Method(Type t, string name) {
			for (; t != null; t = t.BaseType) {
				MethodInfo mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (mi != null) return mi;
			}
			return null;
		}

		// An exception from a script is printed as the console prints it, and the frame goes on.
		internal static void Call(MonoBehaviour m, string name) {
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null) return;
			Guard(() => mi.Invoke(m, null));
		}
		internal static void Guard(Action a) {
			try { a(); }
			catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Exceptions++;
				Out.WriteLine(e.GetType().FullName + ": " + e.Message);
				Out.WriteLine(e.StackTrace);
			}
		}

		internal static void Step(Pending p) {
			bool more = false;
			Guard(() => more = p.routine.MoveNext());
			if (!more || p.owner.destroyed) return;
			p.due = p.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			routines.Add(p);
		}

		static void MouseOver() {
			Camera cam = Camera.main;
			if (cam == null || !Input.mousePresent) return;
			if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
				foreach (MonoBehaviour m in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (Running(m)) Call(m, "OnMouseOver");
		}

		// Pointer events go to the first object up the parent chain with an enabled handler.
		public static void Pointer(GameObject target, Vector2 screen, bool down) {
			var data = new PointerEventData { position = screen };
			if (down) Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			else {
				Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
				Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			}
		}
		static void Send<T>(GameObject target, Action<T> call) {
			for (Transform t = target.transform; t != null; t = t.parent) {
				var handlers = t.gameObject.components.OfType<T>().Where(h => ((Behaviour)(object)h).isActiveAndEnabled).ToList();
				if (handlers.Count == 0) continue;
				foreach (T h in handlers) Guard(() => call(h));
				return;
			}
		}

		// Every object of the open scenes, for a host that reads what the screen shows.
		public static IEnumerable<GameObject> Objects() { return Live().Where(g => g.activeInHierarchy); }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Application {
		public static string dataPath { get { return Engine.DataPath; } }
		// The engine's folder always exists; a new machine has none yet.
		public static string persistentDataPath { get { return Directory.CreateDirectory(Engine.PersistentDataPath).FullName; } }
		// Prints the address and opens nothing.
		public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Out.WriteLine(message); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources {
		// Reads dataPath/Resources/name.xml afresh each time.
		public static T Load<T>(string name) where T : Object {
			string path = Path.Combine(Application.dataPath, "Resources", name + ".xml");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(path)) return null;
			return (T)(Object)new TextAsset { name = name, text = File.ReadAllText(path) };
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
		public bool isLoaded { get { return name != null; } }
	}

	public static class SceneManager {
		// The scene changes at the end of the frame.
		public static void LoadScene(string name) { Engine.LoadScene(name); }
		public static void LoadScene(int index) { Engine.LoadScene(index); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
