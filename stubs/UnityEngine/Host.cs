// Stand-in for the Unity engine's player loop and device (UnityEngine), not the engine: the frame step
// that Unity runs for every scene, the time, the screen, the input that the host passes on, and
// PlayerPrefs kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's part: frame steps, input setters and a reset that empties the scene.</summary>
	public static class Host
	{
		internal struct Due { public MonoBehaviour target; public string method; public float time; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Due> invokes = new List<Due>();

		/// <summary>One frame: Start once, then Update on active behaviours, then the Invoke calls that are due.</summary>
		public static void Step(float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] live = Live().ToArray();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live)
				if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Due due in invokes.Where(d => d.time <= Time.time).OrderBy(d => d.time).ToArray())
			{
				invokes.Remove(due);
				if (due.target) Call(due.target, due.method);
			}
			Input.down = Input.up = false;
			Input.touches = new Touch[0];
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
		}

		/// <summary>The mouse as the host sees it; a change of the button counts as down or up for one frame.</summary>
		public static void SetMouse(Vector2 position, bool held)
		{
			Input.down = held && !Input.held;
			Input.up = !held && Input.held;
			Input.held = held;
			Input.mousePosition = position;
		}

		/// <summary>The touches of the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Empties the scene, the time, the input and the kits' static events.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			invokes.Clear();
			Time.time = Time.deltaTime = 0;
			Input.held = Input.down = Input.up = false;
			Input.touches = new Touch[0];
			Input.mousePosition = Vector3.zero;
			FingerGestures.Clear();
			RiseSdk.Clear();
		}

		// Awake once a component is on an active object, then OnEnable.
		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled) Call(b, "OnEnable");
		}

		internal static void Activated(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Wake(c);
			foreach (Transform child in g.transform.children.ToArray()) Activated(child.gameObject);
		}

		/// <summary>Calls a method by name, with the value when the method takes one.</summary>
		internal static void Call(object target, string method, object value = null)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).ToArray();
				if (found.Length == 0) continue;
				MethodInfo m = found[0];
				try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
		public Touch(Vector2 position, TouchPhase phase, Vector2 deltaPosition = default(Vector2), int fingerId = 0)
		{
			this.position = position; this.phase = phase; this.deltaPosition = deltaPosition; this.fingerId = fingerId;
		}
	}

	public static class Input
	{
		internal static bool held, down, up;
		internal static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}
}
