// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): a plain world of game objects
// and components with the members the game's scripts call, and Engine, the small entry a host
// uses to build scenes and run frames. It renders nothing; art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>The host's part: runs frames and is told which scene to build.</summary>
	public static class Engine {
		public static Action<string> BuildScene = name => { };
		public static readonly List<Exception> Errors = new List<Exception>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool running;
		static string pendingLoad;
		static readonly List<Routine> routines = new List<Routine>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

		/// <summary>Removes every object but those kept with DontDestroyOnLoad, then builds the scene.</summary>
		public static void Load(string name) {
			objects.RemoveAll(g => !g.Root.kept);
			routines.RemoveAll(r => !objects.Contains(r.owner.gameObject));
			pendingLoad = null;
			running = false;
			Application.loadedLevelName = name;
			BuildScene(name);
		}

		public static void Frame(float seconds, Action click = null) {
			Time.deltaTime = seconds;
			running = true;
			// Awake runs at the first frame here, not when the object is created or its scene
			// loaded as in Unity.
			foreach (var c in Behaviours().Where(c => !c.awoken && c.gameObject.activeInHierarchy)) Wake(c);
			foreach (var c in Behaviours().Where(c => c.awoken && !c.started && c.Live)) {
				c.started = true;
				Send(c, "Start");
			}
			if (click != null) Try(click);
			foreach (var c in Behaviours().Where(c => c.started && c.Live)) Send(c, "Update");
			foreach (var r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (!(r.e.Current is WaitForSeconds w) || Time.time >= w.until) Step(r);
			}
			Input.held.Clear();
			Time.time += seconds;
			if (pendingLoad != null) Load(pendingLoad);
		}

		static void Try(Action a) {
			try {
				a();
			} catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Console.WriteLine("Exception: " + e);
			}
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }

		static List<MonoBehaviour> Behaviours() {
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send(MonoBehaviour c, string message) {
			var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) Try(() => m.Invoke(c, null));
		}

		static void Wake(MonoBehaviour c) {
			c.awoken = true;
			Send(c, "Awake");
			if (c.enabled) Send(c, "OnEnable");
		}

		/// <summary>Sends OnEnable (and Awake the first time) or OnDisable to the behaviours that changed.</summary>
		internal static void Activated(List<GameObject> changed, bool active) {
			if (!running) return;
			foreach (var c in changed.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) {
				if (active && !c.awoken) Wake(c);
				else if (c.awoken && c.enabled) Send(c, active ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Start(MonoBehaviour owner, IEnumerator e) {
			var r = new Routine { owner = owner, e = e };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			bool more = false;
			Try(() => more = r.e.MoveNext());
			if (!more) routines.Remove(r);
		}

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator e;
		}
	}

	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) {
			// Any non-null reference is true here, unlike Unity, where a destroyed object also
			// tests false.
			return !ReferenceEquals(o, null);
		}

		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.Root.kept = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		/// <summary>A new object in the current scene; given typeof(RectTransform) it is a UI object.</summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root {
			get { return transform.parent == null ? this : transform.parent.gameObject.Root; }
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			if (transform is T t) return t;
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			var c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform) {
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			var before = Subtree().Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			Engine.Activated(value ? Subtree().Where(g => g.activeInHierarchy).ToList() : before, value);
		}

		IEnumerable<GameObject> Subtree() {
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
		}

		/// <summary>An active object by name, or by a path such as "Sound/BeamMeDown".</summary>
		public static GameObject Find(string name) {
			var path = name.Split('/');
			foreach (var g in Engine.objects) {
				var t = g.name == path[0] ? g.transform : null;
				for (int i = 1; t != null && i < path.Length; i++) t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// Only direct children are matched by exact name; unlike Unity, a path such as "a/b" is
		/// not followed.
		/// </summary>
		public Transform Find(string name) {
			return children.FirstOrDefault(c => c.name == name);
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}

		public Vector3 position {
			// Parents' rotation and scale are ignored here, unlike Unity, where both apply to the
			// world position.
			get { return (parent == null ? Vector3.zero : parent.position) + localPosition; }
			set { localPosition = value - (parent == null ? Vector3.zero : parent.position); }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = euler }; }
			set { euler = value.eulerAngles; }
		}

		public void Rotate(float x, float y, float z) {
			euler = euler + new Vector3(x, y, z);
		}
	}

	public class RectTransform : Transform {
	}

	public class Behaviour : Component {
		/// <summary>
		/// Setting this sends no OnEnable or OnDisable in this stub, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

		/// <summary>Runs the routine to its first yield now and resumes it in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Start(this, routine);
		}

		public void StartCoroutine(string methodName) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class WaitForSeconds {
		internal readonly float until;

		public WaitForSeconds(float seconds) {
			until = Time.time + seconds;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Input {
		internal static readonly HashSet<string> held = new HashSet<string>();

		/// <summary>The host holds a key for the next frame.</summary>
		public static void Hold(string key) {
			held.Add(key);
		}

		public static bool GetKeyDown(string name) {
			return held.Contains(name);
		}

		public static bool GetButton(string name) {
			return held.Contains(name);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>The scene changes once the current frame is over.</summary>
		public static void LoadLevel(string name) {
			Engine.RequestLoad(name);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class SystemInfo {
		/// <summary>
		/// Gives the machine name, unlike Unity's device identifier.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Mathf {
		public static float Repeat(float t, float length) {
			return t - (float)Math.Floor(t / length) * length;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1, 1);

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct AnimatorStateInfo {
		public int fullPathHash;
	}

	/// <summary>No controller runs: it keeps what was set, by name, and the state the host plays.</summary>
	public class Animator : Behaviour {
		static readonly List<string> names = new List<string>();
		public string state, trigger;
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		/// <summary>
		/// Numbers names by first use from 1, so values depend on call order, unlike Unity's hash
		/// of the string.
		/// </summary>
		public static int StringToHash(string name) {
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name) + 1;
		}

		static string HashToString(int hash) {
			return names[hash - 1];
		}

		public void Play(string stateName) {
			state = stateName;
		}

		public void SetTrigger(int id) {
			trigger = HashToString(id);
		}

		public void SetInteger(int id, int value) {
			integers[HashToString(id)] = value;
		}

		/// <summary>
		/// layerIndex is ignored in this stub.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { fullPathHash = state == null ? 0 : StringToHash(state) };
		}
	}

	public class Animation : Behaviour {
		public string clip;
		public bool isPlaying;

		public bool Play(string animation) {
			clip = animation;
			return isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Light : Behaviour {
		public float intensity;
	}

	public class Texture : Object {
	}

	/// <summary>A blank movie that plays for duration seconds of Time.time.</summary>
	public class MovieTexture : Texture {
		public float duration;
		float startedAt;
		bool playing;

		public bool isPlaying { get { return playing && Time.time < startedAt + duration; } }

		public void Play() {
			startedAt = Time.time;
			playing = true;
		}

		public void Stop() {
			playing = false;
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string name) {
			Vector2 offset;
			offsets.TryGetValue(name, out offset);
			return offset;
		}

		public void SetTextureOffset(string name, Vector2 offset) {
			offsets[name] = offset;
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	public static class GUIUtility {
		public static string systemCopyBuffer;
	}

	public class TextEditor {
		public GUIContent content;
		bool selected;

		public void SelectAll() {
			selected = true;
		}

		public void Copy() {
			if (selected) GUIUtility.systemCopyBuffer = content.text;
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public Material material = new Material();
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public float fillAmount = 1;
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class Toggle : MonoBehaviour {
		public bool isOn;
	}
}
