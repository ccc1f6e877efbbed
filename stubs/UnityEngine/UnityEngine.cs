// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts, the
// start (example/) and the tests call. Nothing is rendered; the host runs frames with Engine.Frame and
// sets the state of Input for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public enum KeyCode { Space }

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public class Object {
		public virtual string name { get; set; }

		// Copies the original's whole object tree, with its components and their field values.
		public static Transform Instantiate(Transform original) {
			return original.gameObject.Copy().transform;
		}
	}

	public class GameObject: Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		internal bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (!t.gameObject.activeSelf) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T: Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T: Component, new() { return Add(new T()); }

		T Add<T>(T component) where T: Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Calls the named method, private too, on each behaviour of this object.
		public void SendMessage(string method) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(method);
		}

		internal GameObject Copy() {
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.components.Clear();
			foreach (Component component in components) copy.Add(component.Clone());
			foreach (Transform child in transform) child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component: Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T: Component { return gameObject.GetComponent<T>(); }

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform: Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		// Setting it moves the object under the new parent, keeping its local values.
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		// The world rotation, its own plus its parents', read back in 0 to 360.
		public Vector3 eulerAngles {
			get {
				Vector3 angles = localEulerAngles;
				for (Transform t = parentTransform; t != null; t = t.parentTransform) angles = angles + t.localEulerAngles;
				return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
			}
			set {
				Vector3 above = parentTransform == null ? Vector3.zero : parentTransform.eulerAngles;
				localEulerAngles = new Vector3(value.x - above.x, value.y - above.y, value.z - above.z);
			}
		}

		static float Wrap(float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		// Looks among the direct children only.
		public Transform FindChild(string name) { return children.Find(t => t.name == name); }

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

		internal override Component Clone() {
			Transform copy = (Transform)base.Clone();
			copy.parentTransform = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	// A blank placeholder: one unit square, never drawn.
	public class Sprite: Object {
	}

	public class SpriteRenderer: Component {
		public Sprite sprite;

		// The sprite's unit square times the object's world scale, the local scales multiplied up the tree.
		public Bounds bounds {
			get {
				Vector3 size = new Vector3(1, 1, 0);
				for (Transform t = transform; t != null; t = t.parent) {
					size = new Vector3(size.x * t.localScale.x, size.y * t.localScale.y, 0);
				}
				return new Bounds { size = size };
			}
		}
	}

	// Plays nothing; it records that it played.
	public class AudioSource: Component {
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	// Answers the state that the host set for the frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode? keyDown;
		internal static bool heldBefore;

		public static bool GetMouseButtonDown(int button) { return mouseHeld && !heldBefore; }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && heldBefore; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
	}

	public class MonoBehaviour: Component {
		// Calls the named method once that much time has passed.
		public void Invoke(string method, float seconds) {
			Engine.invokes.Add((this, method, Engine.time + seconds));
		}

		// Runs the named IEnumerator method one step a frame.
		public void StartCoroutine(string method) {
			Engine.coroutines.Add((this, method, (IEnumerator)Call(method)));
		}

		public void StopCoroutine(string method) {
			Engine.coroutines.RemoveAll(c => c.behaviour == this && c.method == method);
		}

		internal object Call(string method) {
			MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return found == null ? null : found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	// The host's part of the engine: frames, the clock and the scene's end.
	public static class Engine {
		const float step = 1f / 32;
		public static float time;
		internal static List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour behaviour, string method, IEnumerator routine)> coroutines = new List<(MonoBehaviour, string, IEnumerator)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		// Start once on each new behaviour of an active object, then Update, then the Invokes that
		// are due and one step of each running coroutine; the clock then moves one step.
		public static void Frame() {
			List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live) {
				if (started.Add(behaviour)) behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in live) behaviour.Call("Update");
			foreach (var due in invokes.Where(i => i.due <= time).ToList()) {
				invokes.Remove(due);
				due.behaviour.Call(due.method);
			}
			foreach (var running in coroutines.ToList()) {
				if (!running.routine.MoveNext()) coroutines.Remove(running);
			}
			Input.heldBefore = Input.mouseHeld;
			Input.keyDown = null;
			time += step;
		}

		// Drops every object the engine runs, so that a scene loaded again starts clean.
		public static void Unload() {
			GameObject.scene.Clear();
			invokes.Clear();
			coroutines.Clear();
			started.Clear();
			time = 0;
			Input.mouseHeld = Input.heldBefore = false;
		}
	}
}
