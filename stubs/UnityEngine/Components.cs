// Plain stand-in for the game engine's built-in components and input, written from the game's
// calls. Cameras, rays and colliders compute for real; what only draws or plays (renderers,
// particles, audio, animators) keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material : Object { }
	public class Sprite : Object { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}
	public class TrailRenderer : Renderer {
		/// <summary>
		/// Does nothing in this stub; in the engine it removes every point of the trail.
		/// </summary>
		public void Clear() { }
	}

	/// <summary>
	/// Only velocity moves the body here, with no gravity or collisions, unlike the engine's
	/// Rigidbody2D.
	/// </summary>
	public class Rigidbody2D : Component {
		// Moves the object each frame.
		public Vector2 velocity;
	}

	public class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}
	public class AudioSource : Behaviour {
		public AudioClip clip;
		bool playing;
		float end;
		// A clip stops when its length has passed since Play; a source without a clip plays on.
		public bool isPlaying { get { return playing && (clip == null || Time.time < end); } }
		public void Play() { playing = true; end = Time.time + (clip == null ? 0f : clip.length); }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component {
		public float duration = 5f;
		public bool loop = true;
		public bool isPlaying { get; private set; }
		internal Vector3 box = Vector3.one;
		public struct ShapeModule {
			internal ParticleSystem system;
			public Vector3 box { get { return system.box; } set { system.box = value; } }
		}
		public ShapeModule shape { get { return new ShapeModule { system = this }; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Clear and Simulate do nothing here; in the engine Clear removes live particles and
		/// Simulate advances the system.
		/// </summary>
		public void Clear() { }
		public void Simulate(float t) { }
	}

	public class Animator : Behaviour {
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public static int StringToHash(string name) {
			int h = 17;
			foreach (char c in name) h = h * 31 + c;
			return h;
		}
		public void SetBool(int id, bool v) { parameters[id] = v; }
		public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && (bool)v; }
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) ? (float)v : 0f; }
		/// <summary>
		/// The trigger stays set until the id is set again; in the engine a transition that uses it
		/// resets it.
		/// </summary>
		public void SetTrigger(int id) { parameters[id] = true; }
	}

	public class Canvas : Behaviour {
		public int sortingOrder;
		public Camera worldCamera;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public float distance { get; internal set; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics {
		// The nearest box along the ray, tested in the box's own space.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float best = float.MaxValue;
			// Only enabled BoxColliders on active objects are tested here, with no layer mask or
			// distance limit; the engine's Raycast hits every kind of 3D collider.
			foreach (GameObject g in Engine.Objects())
				foreach (BoxCollider b in g.components.OfType<BoxCollider>()) {
					if (!b.enabled) continue;
					Transform t = b.transform;
					Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformVector(ray.direction);
					float near = 0f, far = float.MaxValue;
					if (Slab(o.x, d.x, b.center.x, b.size.x, ref near, ref far) && Slab(o.y, d.y, b.center.y, b.size.y, ref near, ref far)
						&& Slab(o.z, d.z, b.center.z, b.size.z, ref near, ref far) && near < best) {
						best = near;
						hit.collider = b;
						hit.distance = near * ray.direction.magnitude;
					}
				}
			return hit.collider != null;
		}
		static bool Slab(float o, float d, float c, float s, ref float near, ref float far) {
			float lo = c - s / 2f, hi = c + s / 2f;
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		float? _aspect;
		public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }

		public static Camera main {
			get {
				return Engine.Objects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>())
					.FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// A point of the camera's own space at depth 1 (perspective) for a viewport point.
		Vector3 Local(float vx, float vy, float depth) {
			float sx = vx * 2f - 1f, sy = vy * 2f - 1f;
			if (orthographic) return new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, depth);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3(sx * h * aspect * depth, sy * h * depth, depth);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 a = ScreenToWorldPoint(new Vector3(p.x, p.y, orthographic ? 0f : 1f));
			if (orthographic) return new Ray(a, transform.forward);
			Vector3 d = a - transform.position;
			return new Ray(transform.position, d / d.magnitude);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Vector3 ViewportToWorldPoint(Vector3 p) {
			return transform.position + transform.rotation * Local(p.x, p.y, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float sx, sy;
			if (orthographic) { sx = l.x / (orthographicSize * aspect); sy = l.y / orthographicSize; }
			else {
				float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
				sx = l.x / (l.z * h * aspect);
				sy = l.y / (l.z * h);
			}
			return new Vector3((sx + 1f) / 2f * Screen.width, (sy + 1f) / 2f * Screen.height, l.z);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host for each frame.
	public static class Input {
		static Touch[] _touches = new Touch[0];
		static readonly bool[] down = new bool[3];
		public static Vector3 mousePosition { get; private set; }
		internal static bool mousePresent;
		/// <summary>
		/// Always zero in this stub; the engine reports the wheel's movement this frame.
		/// </summary>
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static Touch GetTouch(int i) { return _touches[i]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }

		public static void SetTouches(params Touch[] t) { _touches = t; }
		public static void SetMouse(Vector3 position, int buttonDown) {
			mousePresent = true;
			mousePosition = position;
			if (buttonDown >= 0) down[buttonDown] = true;
		}
		internal static void EndFrame() {
			Array.Clear(down, 0, down.Length);
			_touches = new Touch[0];
		}
	}
}
