// Plain stand-in for the engine's runtime: scene loading, the frame loop, time, input, the
// application, player prefs and the log. The host builds scenes in code and feeds input here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		internal static string pendingLevel;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>
		/// Each Frame advances exactly one 0.02 s step and runs FixedUpdate once. Unity has frames
		/// of varying length and a separate count of fixed steps.
		/// </summary>
		public const float FrameTime = 0.02f;
		public static readonly List<string> Lines = new List<string>();
		public static bool Echo = true;
		public static bool QuitRequested;

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		public static void Log(string message) {
			Lines.Add(message);
			if (Echo)
				Console.WriteLine(message);
		}

		// For the host: an object by its path from a root, through inactive objects too; of several
		// with that path, the first active one.
		public static GameObject Find(string path) {
			int slash = path.IndexOf('/');
			GameObject found = null;
			foreach (GameObject go in objects) {
				if (go.transform.parent != null || go.name != (slash < 0 ? path : path.Substring(0, slash)))
					continue;
				Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
				if (found == null && t != null)
					found = t.gameObject;
			}
			return found;
		}

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		// Builds the scene with Awake held back, then wakes every active component in order.
		public static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray()) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			loading = true;
			try {
				scenes[name]();
			} finally {
				loading = false;
			}
			Application.loadedLevelName = name;
			foreach (GameObject go in objects.ToArray()) {
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						awake(c);
			}
		}

		// Clears the scene, the log and the state between runs (tests).
		public static void Reset() {
			LoadScene("");
			Lines.Clear();
			QuitRequested = false;
			pendingLevel = null;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.reset();
			Social.Active = null;
			Application.platform = RuntimePlatform.WindowsEditor;
			Screen.width = 480;
			Screen.height = 800;
			GUI.lastLabel = null;
		}

		static Engine() {
			scenes[""] = () => { };
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		// One frame of one fixed step: due Starts, FixedUpdate and physics (not while time stands
		// still), due invokes, Update, LateUpdate, OnGUI, then pending destroys and level load.
		public static void Frame() {
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.beginFrame();
			runStarts();
			if (Time.timeScale > 0f) {
				broadcast("FixedUpdate");
				Physics.step(FrameTime);
			}
			foreach (Invocation inv in invokes.ToArray()) {
				if (inv.due > Time.time || !invokes.Contains(inv))
					continue;
				if (inv.repeat > 0f)
					inv.due += inv.repeat;
				else
					invokes.Remove(inv);
				if (inv.target.destroyed)
					invokes.Remove(inv);
				else
					call(inv.target, inv.method, null);
			}
			runStarts();
			broadcast("Update");
			broadcast("LateUpdate");
			broadcast("OnGUI");
			foreach (Object o in pendingDestroy.ToArray())
				destroy(o);
			pendingDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			Input.endFrame();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static bool runs(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void runStarts() {
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours[i];
				if (!b.started && b.awoken && runs(b)) {
					b.started = true;
					call(b, "Start", null);
				}
			}
		}

		static void broadcast(string method) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && runs(b))
					call(b, method, null);
			}
		}

		static void destroy(Object o) {
			GameObject go = o as GameObject;
			if (go == null) {
				o.destroyed = true;
				if (o is Component)
					((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			destroyTree(go);
		}

		static void destroyTree(GameObject go) {
			foreach (Transform child in go.transform)
				destroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => i.target.gameObject == go);
		}

		internal static void awake(Component c) {
			if (c.awoken)
				return;
			c.awoken = true;
			if (c is MonoBehaviour)
				call((MonoBehaviour)c, "Awake", null);
		}

		internal static void awakeTree(GameObject go) {
			foreach (Component c in go.components.ToArray())
				awake(c);
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf)
					awakeTree(child.gameObject);
			}
		}

		internal static Type findType(string name) {
			Type found;
			if (types.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type t in a.GetTypes()) {
					if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						found = t;
				}
			}
			types[name] = found;
			return found;
		}

		static MethodInfo findMethod(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name == name && mi.GetParameters().Length <= 1) {
						m = mi;
						break;
					}
				}
			}
			methods[key] = m;
			return m;
		}

		// Calls a script's method by name, private ones too; an exception is logged with the
		// script and method, and the loop goes on.
		internal static void call(MonoBehaviour b, string name, object arg) {
			MethodInfo m = findMethod(b.GetType(), name);
			if (m == null)
				return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException;
				Log("Exception in " + b.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message);
			}
		}
	}

	public class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// Read-only here and tied to FrameTime, whereas Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 by 800 unless code sets them. In Unity, Screen.width and height are
		/// read-only and give the real window.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public enum RuntimePlatform {
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android
	}

	public static class Application {
		/// <summary>
		/// Settable here, as the host does from its second argument; in Unity, platform is
		/// read-only.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		/// <summary>
		/// Unity ignores Quit in the editor. Here it stops Engine.Run and the host's read loop on
		/// any platform.
		/// </summary>
		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Only logs; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Log(message == null ? "Null" : message.ToString());
		}
	}

	public static class GUI {
		internal static string lastLabel;

		/// <summary>
		/// Nothing is drawn in this stub. A text is logged only when it differs from the last one,
		/// so a label repeated each frame is logged once.
		/// </summary>
		public static void Label(Rect position, string text) {
			if (text != lastLabel)
				Debug.Log("GUI.Label: " + text);
			lastLabel = text;
		}
	}

	// Missing art: a blank placeholder of the asked type.
	public static class Resources {
		/// <summary>
		/// Any path gives a new blank object of the type, never null. Unity returns null for an
		/// asset it cannot find.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			Object o = (Object)Activator.CreateInstance(systemTypeInstance, true);
			o.name = path;
			return o;
		}
	}

	// Kept in a file, one "key<TAB>value" a line, so values last from one run to the next.
	public static class PlayerPrefs {
		static string file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "playerprefs.txt");
		static Dictionary<string, int> values;

		public static string Path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> load() {
			if (values != null)
				return values;
			values = new Dictionary<string, int>();
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					string[] kv = line.Split('\t');
					values[kv[0]] = int.Parse(kv[1]);
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int v;
			return load().TryGetValue(key, out v) ? v : defaultValue;
		}

		/// <summary>
		/// Each SetInt rewrites the whole file at once. Unity keeps prefs in platform storage and
		/// writes them on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			load()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values)
				lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	// The app's Android activity (its ads, store links and exit) is not rebuilt: a call is logged.
	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		/// <summary>
		/// Only logs; no Java method is called.
		/// </summary>
		public void Call(string methodName, params object[] args) {
			Debug.Log("Android: " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}
}
