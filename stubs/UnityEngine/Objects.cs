// Plain stand-in for the engine's object model (4.x scripting API): objects, the scene tree and
// components. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool isNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !isNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (isNull(a) || isNull(b))
				return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return (o == null || o is Object) && this == (Object)o;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			// Gives the bare name. Unity's ToString adds the type in parentheses after the name.
			return name;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (!isNull(obj))
				Engine.pendingDestroy.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			// Position and rotation are set only after Instantiate(original) has already run
			// Awake, so Awake sees the original's placement. Unity places the copy before Awake.
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		// Copies the object with its children and components, field values copied and references
		// inside the copied tree pointed at the copies.
		public static Object Instantiate(Object original) {
			GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = cloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform))
					copyFields(pair.Key, pair.Value, map);
			}
			copy.name = src.name + "(Clone)";
			if (copy.activeInHierarchy)
				Engine.awakeTree(copy);
			return map[original];
		}

		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.active = src.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component c2 = (Component)Activator.CreateInstance(c.GetType(), true);
				go.attach(c2);
				map[c] = c2;
			}
			foreach (Transform child in src.transform)
				cloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void copyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				// Every instance field is copied, private and unserialized ones included. Unity
				// copies only serialized fields and leaves the rest at their defaults.
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(from);
					Object mapped;
					if (v is Object && map.TryGetValue((Object)v, out mapped))
						v = mapped;
					f.SetValue(to, v);
				}
			}
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws on a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		Transform t;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			t = new Transform();
			attach(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
		}

		// An object that becomes active gets the Awake it missed while inactive.
		public void SetActive(bool value) {
			if (active == value)
				return;
			active = value;
			if (activeInHierarchy)
				Engine.awakeTree(this);
		}

		internal void attach(Component c) {
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Engine.behaviours.Add((MonoBehaviour)c);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			attach(c);
			if (!Engine.loading && activeInHierarchy)
				Engine.awake(c);
			return c;
		}

		// The name resolves across the loaded assemblies, the scripts' and the engine's.
		public Component AddComponent(string className) {
			Type type = Engine.findType(className);
			if (type == null) {
				Debug.Log("AddComponent: no component named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(string type) {
			foreach (Component c in components) {
				if (!c.destroyed && c.GetType().Name == type)
					return c;
			}
			return null;
		}

		// The object itself and its active children.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		void collect<T>(List<T> found) where T : Component {
			if (!activeInHierarchy)
				return;
			foreach (Component c in components) {
				if (!c.destroyed && c is T)
					found.Add((T)c);
			}
			foreach (Transform child in t)
				child.gameObject.collect(found);
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed)
					Engine.call((MonoBehaviour)c, methodName, value);
			}
		}

		// A name or a path ("HUDRoot/HUD"); active objects only.
		public static GameObject Find(string path) {
			string[] parts = path.Split('/');
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.name != parts[0] || !go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < parts.Length; i++) {
					t = t.Find(parts[i]);
					if (t != null && !t.gameObject.activeInHierarchy)
						t = null;
				}
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain flag in this stub: turning it off or on calls no OnDisable or OnEnable, unlike
		/// Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() {
			Engine.invokes.RemoveAll(i => i.target == this);
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		public bool IsInvoking(string methodName) {
			return Engine.invokes.Exists(i => i.target == this && i.method == methodName);
		}
	}

	// World position is the parent's world position plus localPosition; rotation and scale are
	// the object's own.
	public class Transform : Component, IEnumerable {
		Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			// Unity turns and scales the local offset by the parent's rotation and scale. Here the
			// offset is added as it stands, so a child of a rotated or scaled parent ends up
			// elsewhere than in Unity.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Quaternion rotation {
			// Unity's world rotation includes every parent's rotation. Here it is the object's
			// local rotation alone, and the setter writes that rotation directly.
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 forward { get { return localRotation * Vector3.forward; } }

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 world = position;
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		// A child path; inactive children are found too.
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) {
					if (c.name == part) {
						next = c;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) {
			return Find(path);
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void LookAt(Transform target) {
			LookAt(target.position);
		}

		public void Translate(Vector3 translation) {
			position += localRotation * translation;
		}
	}
}
