// Plain stand-in for Unity's engine, not Unity: the frame loop, coroutines, messages, raycasts against box
// colliders, input and scene loading, as the scripts rely on them. The host calls Application.Step for a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName;
		public static Action<string> sceneBuilder; // stand-in only: the host builds the scene of a name
		static string next;

		// replaces the scene at the end of the frame
		public static void LoadLevel(string name) {
			next = name;
		}

		// stand-in only: one frame
		public static void Step() {
			Engine.time += Time.deltaTime;
			var objects = Engine.objects;
			for (int i = 0; i < objects.Count; i++) Engine.Each(objects[i], b => !b.started, b => { b.started = true; Engine.Invoke(b, "Start"); });
			int n = objects.Count;
			for (int i = 0; i < n; i++) Engine.Each(objects[i], b => b.started, b => Engine.Invoke(b, "Update"));
			Engine.Resume();
			foreach (var go in Engine.destroyed) Engine.Kill(go);
			Engine.destroyed.Clear();
			Input.clicked = false;
			Input.pressed = null;
			if (next == null) return;
			foreach (var go in objects) go.dead = true;
			objects.Clear();
			Engine.routines.Clear();
			loadedLevelName = next;
			next = null;
			sceneBuilder(loadedLevelName);
			foreach (var go in objects.ToArray()) Engine.Wake(go);
		}
	}

	public static class Time {
		public static readonly float deltaTime = 1f / 60;
	}

	public static class Screen {
		public static int width = 1024, height = 768;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool clicked; // stand-in only: the host holds the left button down for one frame
		public static string pressed; // stand-in only: the key the host presses for one frame

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && clicked;
		}

		public static bool GetKeyDown(string name) {
			return name == pressed;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		// the nearest active collider on the mask's layers: a box of the object's scale around its position
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			foreach (var go in Engine.objects) {
				if (!go.live || go.collider == null || (layerMask & (1 << go.layer)) == 0) continue;
				float t = Enter(origin, direction, go.transform.position, go.transform.localScale);
				if (t >= 0 && t <= distance) {
					distance = t;
					hitInfo.collider = go.collider;
				}
			}
			return hitInfo.collider != null;
		}

		// where the ray enters the box, or -1: a miss, or a ray that starts inside
		static float Enter(Vector3 o, Vector3 d, Vector3 c, Vector3 s) {
			float[] from = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, mid = { c.x, c.y, c.z }, size = { s.x, s.y, s.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float lo = mid[i] - size[i] / 2 - from[i], hi = mid[i] + size[i] / 2 - from[i];
				if (dir[i] == 0) {
					if (lo > 0 || hi < 0) return -1;
					continue;
				}
				float a = lo / dir[i], b = hi / dir[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	internal static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static double time;
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public bool done;
		}

		internal static void Log(string message) {
			Console.Error.WriteLine(message);
		}

		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out var m)) methods[(type, name)] = m = type.GetMethod(name, Any);
			return m;
		}

		// an exception in a script is logged and the frame goes on
		internal static void Call(Component c, MethodInfo m, object value) {
			try {
				var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			} catch (TargetInvocationException e) {
				Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Invoke(MonoBehaviour b, string name) {
			var m = Method(b.GetType(), name);
			if (m != null) Call(b, m, null);
		}

		internal static void Each(GameObject go, Func<MonoBehaviour, bool> which, Action<MonoBehaviour> act) {
			for (int i = 0; i < go.components.Count; i++) {
				if (go.live && go.components[i] is MonoBehaviour b && which(b)) act(b);
			}
		}

		// Awake, for an object and its children coming alive
		internal static void Wake(GameObject go) {
			Each(go, b => !b.awoken, b => { b.awoken = true; Invoke(b, "Awake"); });
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}

		internal static void Remap(MonoBehaviour b, Dictionary<Object, Object> map) {
			for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly)) {
					if (f.GetValue(b) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(b, copy);
				}
			}
		}

		internal static void Kill(GameObject go) {
			go.dead = true;
			objects.Remove(go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Transform child in go.transform) Kill(child.gameObject);
		}

		// runs to the first yield at once
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r) {
			try {
				if (!r.body.MoveNext()) r.done = true;
				else r.wake = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			} catch (Exception e) {
				r.done = true;
				Log(e.GetType().Name + ": " + e.Message);
			}
		}

		// resumes the coroutines whose wait is over
		internal static void Resume() {
			foreach (var r in routines.ToArray()) {
				if (!r.done && r.owner.gameObject.live && time >= r.wake) Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}
	}
}
