// Plain stand-in for Unity's engine, not Unity: game objects and their components, as the scripts use them.
// No renderer, no audio, no physics simulation: a component only holds what the scripts set and read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps game objects as lists of components that Engine's frame loop, raycasts and finds
	/// filter by liveness; Instantiate copies components shallowly, then points the clone's fields
	/// at the clone wherever they pointed into the prefab.
	/// </summary>
	public class Object {
		public string name;

		// clones a prefab with its children and components; fields that point into the prefab point into the clone
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var clone = ((GameObject)original).Copy(map);
			clone.name = original.name + "(Clone)";
			foreach (var copy in map.Values) {
				if (copy is MonoBehaviour b) Engine.Remap(b, map);
			}
			clone.transform.position = position;
			Engine.Wake(clone);
			return clone;
		}

		// the live objects and components of a type, in creation order
		public static Object[] FindObjectsOfType(System.Type type) {
			var found = new List<Object>();
			foreach (var go in Engine.objects) {
				if (!go.live) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components) {
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			return found.ToArray();
		}

		// takes effect at the end of the frame
		public static void Destroy(Object obj) {
			// Only a GameObject can be destroyed in this stub, and this cast throws for a
			// component; Unity also accepts a component and removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public bool prefab; // stand-in only: set by the host; a prefab doesn't run, can't be hit or found
		internal bool dead;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool live { get { return active && !prefab && !dead; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value) {
			// A child stays live here when its parent is deactivated, unlike Unity, where an
			// inactive parent makes its whole hierarchy inactive.
			active = value;
		}

		public static GameObject Find(string name) {
			foreach (var o in Engine.objects) {
				if (o.live && o.name == name) return o;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (var c in components) {
				if (c is T t) return t;
			}
			return null;
		}

		// calls the method of that name on every component; an IEnumerator one runs as a coroutine
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var c in components.ToArray()) {
				var m = Engine.Method(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Call(c, m, value);
			}
			if (!received) Engine.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		internal GameObject Copy(Dictionary<Object, Object> map) {
			var go = new GameObject(name) { tag = tag, layer = layer, active = active };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.position = transform.position;
			go.transform.localScale = transform.localScale;
			foreach (var c in components) {
				if (c == transform) continue;
				var copy = c.Copy(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform) child.gameObject.Copy(map).transform.parent = go.transform;
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component Copy(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		internal override Component Copy(GameObject owner) {
			var b = (MonoBehaviour)base.Copy(owner);
			b.awoken = b.started = false;
			return b;
		}
	}

	// a child moves with its parent
	public class Transform : Component, IEnumerable {
		Vector3 pos;
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return pos; }
			set {
				var d = value - pos;
				pos = value;
				foreach (var c in children) c.position = c.position + d;
			}
		}

		public Transform parent {
			get { return up; }
			// This stub only adds the transform to the new parent's children and throws on null;
			// Unity also removes it from the old parent and takes null to unparent it.
			set { up = value; value.children.Add(this); }
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}

	public class Renderer : Component {
		public Material material;
		public bool enabled = true;

		internal override Component Copy(GameObject owner) {
			var r = (Renderer)base.Copy(owner);
			if (material != null) r.material = new Material(material.name) { mainTexture = material.mainTexture };
			return r;
		}
	}

	public class Collider : Component {
	}

	public class Material : Object {
		public Texture mainTexture;

		public Material(string name) {
			this.name = name;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
		}
	}

	public class GUIText : Component {
		public string text = "";
	}

	public class GUITexture : Component {
		public Texture texture;
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying = true; // plays on awake

		public void Stop() {
			isPlaying = false;
		}
	}

	// a plain orthographic camera looking along +z
	public class Camera : Component {
		public float depth;
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (var o in Engine.objects) {
					if (o.live && o.tag == "MainCamera" && o.camera != null) return o.camera;
				}
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			var c = transform.position;
			var origin = new Vector3(c.x + (s.x / Screen.width - 0.5f) * 2 * halfWidth, c.y + (s.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z);
			return new Ray(origin, Vector3.forward);
		}
	}
}
