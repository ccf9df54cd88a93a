// Stand-in for the Unity engine's objects and components: a scene of game objects with no renderer,
// physics engine or audio behind them. A child's position is its parent's plus its localPosition.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>Clones a game object with its components and children into the running scene.</summary>
		public static Object Instantiate(Object original) {
			return ((GameObject)original).Clone(null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The rotation argument is ignored here; Unity sets the clone's rotation from it.
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			return clone;
		}

		/// <summary>The object and its children leave the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			foreach (Transform t in ((GameObject)obj).GetComponentsInChildren<Transform>()) {
				t.gameObject.destroyed = true;
			}
		}

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>A new object joins the running scene.</summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		/// <summary>Calls the named method, private ones included, on every behaviour of the object.</summary>
		public void SendMessage(string methodName, params object[] args) {
			// Behaviours without the method are skipped silently; Unity by default logs an error
			// when no behaviour receives a message.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				behaviour.Call(methodName, args);
			}
		}

		internal GameObject Clone(Transform parent) {
			GameObject clone = new GameObject(parent == null ? name + "(Clone)" : name);
			clone.tag = tag;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localEulerAngles = transform.localEulerAngles;
			clone.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform))) {
				Component copy = component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag) {
			return gameObject.CompareTag(tag);
		}

		internal Component Copy() {
			// A shallow copy: references to objects of the original stay on them, whereas Unity
			// points references inside the cloned hierarchy at the copies.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;
		internal bool started;

		internal void Call(string methodName, object[] args) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(this, args);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				// Setting a parent keeps localPosition, so the world position moves; Unity's
				// parent setter keeps the world position instead.
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform FindChild(string name) {
			return children.Find(c => c.gameObject.name == name);
		}
	}

	/// <summary>Moves its object by velocity each frame; AddForce works on a mass of 1. No gravity or collisions.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;

		public void AddForce(Vector3 force) {
			velocity += force * Time.deltaTime;
		}
	}

	public class Collider : Component {
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material materialInstance;

		public Material material { get { return materialInstance ?? (materialInstance = new Material()); } }
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets[propertyName]; }
		public Vector2 GetTextureScale(string propertyName) { return scales[propertyName]; }
	}

	public class AudioSource : Behaviour {
		public float pitch = 1f;
	}

	public class Camera : Behaviour {
		public static Camera main {
			// The first camera on any object, whatever its tag or enabled flag; Unity's
			// Camera.main is the first enabled camera tagged MainCamera.
			get { return Application.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Texture : Object {
	}
}
