// Plain stand-in for the game engine's objects: Object, GameObject, Component, Behaviour and
// MonoBehaviour, written from the game's calls. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) { if (o != null) Engine.destroyQueue.Add(o); }

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// Marks the root of any child's tree here; the engine applies DontDestroyOnLoad only
			// to root objects and warns otherwise.
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)).ToArray<Object>();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Engine.Register(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0], false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			map[src] = go;
			map[s] = t;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponentQuiet(c.GetType());
			foreach (Transform child in s.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		// The engine's own components keep all their state; a script keeps what the engine's
		// serialiser keeps: public fields and those marked SerializeField.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			bool own = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored here; in the engine, adding a component with this attribute also
		/// adds the required component.
		/// </summary>
		public RequireComponent(Type t) { }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		/// <summary>
		/// Any string is accepted here; the engine throws when a tag that is not defined is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, components, true) { }
		internal GameObject(string name, Type[] types, bool register) {
			this.name = name;
			activeSelf = true;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			foreach (Type t in types)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponentQuiet(t);
			if (register) Engine.Register(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			var before = transform.Tree().Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			if (value) Engine.Activate(this);
			else foreach (GameObject g in before) Engine.Deactivate(g);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = AddComponentQuiet(type);
			if (Engine.IsLive(this)) Engine.Activate(this);
			return c;
		}
		internal Component AddComponentQuiet(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			// Public lists and arrays start empty, as the engine's serialiser leaves them.
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (f.GetValue(c) != null) continue;
					if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
			components.Add(c);
			return c;
		}

		// Active objects only.
		public static GameObject Find(string name) {
			return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject.activeInHierarchy && Engine.IsLive(gameObject) && this is MonoBehaviour m && m.awake)
					Engine.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	/// <summary>
	/// A coroutine that yields one of these is resumed by Engine.Step without waiting; in the
	/// engine it waits until that coroutine finishes.
	/// </summary>
	public class Coroutine : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		// Finds the method by name, private ones too.
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
		}
		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
		}
		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}
		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.Step(new Engine.Pending { owner = this, routine = routine });
			return new Coroutine();
		}
	}
}
