// Stands in for Unity's UnityEngine: objects, the scene, the scripts' life cycle and the frame loop
// that does the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The base of every object. A destroyed one compares equal to null and tests false.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }
		public static bool operator ==(Object a, Object b) { return (bool)a || (bool)b ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		internal static IEnumerable<T> Live<T>() {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();
		}

		public static T FindObjectOfType<T>() where T : Object { return Live<T>().FirstOrDefault(); }

		public static void Destroy(GameObject obj) {
			if (obj) {
				obj.Remove();
			}
		}

		/// <summary>
		/// Copies the object with its children and its components' fields; references into the
		/// copied hierarchy point at the copies.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = original.Copy(null, map);
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object m)) {
							f.SetValue(c, m);
						}
					}
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(original.activeSelf);
			return copy;
		}
	}

	/// <summary>
	/// An object of the scene with its transform and components. It wakes and enables its scripts
	/// as it becomes active, and disables them as it stops being active.
	/// </summary>
	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(r.type.IsInstanceOfType)) {
					AddComponent(r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour m) {
				m.Activate(true);
			}
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) {
			if (value == activeSelf) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Changed(value);
			}
		}

		void Changed(bool on) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour m) {
					m.Activate(on);
				}
			}
			foreach (Transform t in transform.children.ToArray()) {
				if (t.gameObject.activeSelf) {
					t.gameObject.Changed(on);
				}
			}
		}

		/// <summary>
		/// Calls the method of that name on every script of this object, private ones too.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour m) {
					m.Call(methodName, value);
				}
			}
		}

		internal void Remove() {
			if (activeInHierarchy) {
				Changed(false);
			}
			Drop();
			if (transform.parent) {
				transform.parent.children.Remove(transform);
			}
		}

		void Drop() {
			foreach (Component c in components) {
				if (c is MonoBehaviour m && m.awake) {
					m.Call("OnDestroy");
				}
				c.destroyed = true;
			}
			foreach (Transform t in transform.children) {
				t.gameObject.Drop();
			}
			destroyed = transform.destroyed = true;
			all.Remove(this);
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(name) { tag = tag, layer = layer, activeSelf = parent && activeSelf };
			g.transform.SetParent(parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			map[this] = g;
			map[transform] = g.transform;
			foreach (Component c in components) {
				Component k = (Component)c.Clone();
				if (k is MonoBehaviour m) {
					m.awake = m.started = false;
				}
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in transform.children) {
				t.gameObject.Copy(g.transform, map);
			}
			return g;
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>() {
			T c = GetComponent<T>();
			return c != null || !transform.parent ? c : transform.parent.GetComponentInParent<T>();
		}

		public T GetComponentInChildren<T>() {
			T c = GetComponent<T>();
			foreach (Transform t in transform.children) {
				if (c == null) {
					c = t.GetComponentInChildren<T>();
				}
			}
			return c;
		}
	}

	/// <summary>
	/// A component that can be switched off.
	/// </summary>
	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// A script. The engine calls its messages (Awake, OnEnable, Start, Update and so on) by name,
	/// private ones too.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		internal void Call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			}
		}

		internal void Activate(bool on) {
			if (on && !awake) {
				awake = true;
				Call("Awake");
			}
			if (enabled) {
				Call(on ? "OnEnable" : "OnDisable");
			}
		}
	}

	/// <summary>
	/// Does the engine's part: runs one frame at a time, and clears the scene.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// Runs Start once for each behaviour not yet started, then FixedUpdate, then Update, on the
		/// behaviours active and enabled when the frame began.
		/// </summary>
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = Object.Live<MonoBehaviour>().Where(m => m.enabled).ToList();
			foreach (string message in new[] { "Start", "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour m in live) {
					if (m && m.enabled && m.gameObject.activeInHierarchy && (message != "Start" || !m.started)) {
						m.started |= message == "Start";
						m.Call(message);
					}
				}
			}
		}

		/// <summary>
		/// Destroys every object: a new, empty scene.
		/// </summary>
		public static void Clear() {
			foreach (GameObject g in GameObject.all.ToArray()) {
				Object.Destroy(g);
			}
		}
	}
}
