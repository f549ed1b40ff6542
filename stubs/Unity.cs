// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.AI, UnityEngine.Events): a small headless engine that does for real what the game's
// scripts rely on (life cycle, messages by name, coroutines, game time, scenes, prefs), with only the
// members the scripts call. StandIn.Host at the bottom is the stand-in's own host API: the player and
// the tests build scenes, run frames and deliver keys, contacts and focus through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		// A destroyed object tests false and equals null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Host.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Host.time + t)); }
		/// <summary>
		/// Only a GameObject can be passed here, and a component throws an invalid cast. Unity
		/// clones the component's object and returns the copy of that component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }
		public static T FindObjectOfType<T>() where T : Object { return Host.Live(typeof(T)).OfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Host.Live(typeof(T)).OfType<T>().ToArray(); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			while (g.transform.parent) g = g.transform.parent.gameObject;
			g.kept = true;
		}

	}

	public sealed class GameObject : Object
	{
		internal bool active = true, kept, inScene = true;
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is taken as a tag here. Unity throws when a tag not defined in the project is
		/// set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform.
				Transform old = transform;
				t.localPosition = old.localPosition; t.localScale = old.localScale; t.localEulerAngles = old.localEulerAngles;
				components.Remove(old);
				old.destroyed = true;
				Attach(c);
				t.parent = old.parent;
				old.parent = null;
				foreach (Transform child in old.children.ToArray()) child.parent = t;
				return c;
			}
			Attach(c);
			if (inScene && activeInHierarchy && !Host.building) Host.Awake(c);
			return c;
		}

		void Attach(Component c)
		{
			c.owner = this;
			if (c is Transform t) { transform = t; components.Insert(0, c); }
			else components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (!c.destroyed && c is T found) return found;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Host.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Position is only the sum of local positions up the chain, so a parent's rotation and
			// scale are ignored, unlike Unity.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		// Rotation is kept as Euler angles; the game only copies it from one object to another.
		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = localEulerAngles }; }
			set { localEulerAngles = value.eulerAngles; }
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 anchoredPosition { get; set; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this only flips the flag. Unity also calls OnEnable or OnDisable on the script,
		/// which never happens here.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Call(this, methodName, Host.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Collider : Component { }

	public class Collision
	{
		internal Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Host.Live(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
	}

	public class AudioSource : Behaviour
	{
		float level = 1f;
		public int timesPlayed;
		public bool loop { get; set; }
		public float volume { get { return level; } set { level = Math.Clamp(value, 0f, 1f); } }
		/// <summary>
		/// Play only counts the call, and no sound is made. timesPlayed belongs to this stub, not
		/// to Unity's AudioSource.
		/// </summary>
		public void Play() { timesPlayed++; }
	}

	public class Animator : Behaviour
	{
		internal readonly SortedDictionary<string, int> parameters = new SortedDictionary<string, int>();
		/// <summary>
		/// Any parameter name is stored and read back, with 0 for one never set. Unity's Animator
		/// knows only its controller's parameters and warns on others.
		/// </summary>
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out int v) ? v : 0; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The rect and pivot are ignored and the sprite takes the texture's name, where Unity cuts
		/// the sprite from that rect around that pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
	}

	public class Material : Object { }

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped;
		internal int frame;
		internal double resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// t is not clamped here: with a at the origin, b at (1, 0, 0) and t = 2, this gives (2, 0,
		/// 0), where Unity clamps t and gives (1, 0, 0).
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public enum KeyCode { Escape }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TextAnchor { LowerCenter }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Time
	{
		public static float time { get { return (float)Host.time; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			Host.Errors.Add(message.ToString());
		}
	}

	// Kept in the file the host names (the phone's storage), written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			data = new Dictionary<string, object>();
			if (path == null || !File.Exists(path)) return;
			foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
				data[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
		}

		internal static IEnumerable<KeyValuePair<string, object>> All { get { return data.OrderBy(p => p.Key, StringComparer.Ordinal); } }

		public static int GetInt(string key, int defaultValue = 0) { return data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		static void Set(string key, object value)
		{
			data[key] = value;
			// Every set rewrites the whole file at once. Unity writes prefs to disk only on
			// PlayerPrefs.Save or when quitting.
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	// Missing art and sound: each path loads a blank placeholder object, outside the scene.
	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		public static Object Load(string path)
		{
			// Unity gives null for a path with no asset. Here any path, a mistyped one too, gives
			// a placeholder, and the same object on later loads until Host.Reset.
			if (!loaded.TryGetValue(path, out GameObject g)) loaded[path] = g = Host.Prefab(new GameObject(path));
			return g;
		}
	}

	public static class Application
	{
		/// <summary>
		/// These are fixed values, where Unity reports the build's own settings.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string identifier { get { return "com.example.carparking"; } }
		public static string productName { get { return "Car Parking"; } }
		public static string companyName { get { return "Example Studio"; } }
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		public static void Quit()
		{
			Console.WriteLine("[app] quit");
			// This only sets a flag that stops Host.Run's frame loop, where Unity closes the
			// application.
			Host.QuitRequested = true;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
		/// <summary>
		/// Both key checks read the same set, so one Host.Press makes a key down and up in the same
		/// frame. In Unity these come on separate frames.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		/// <summary>
		/// The seed is fixed (Host.Reset passes its own), so every run draws the same sequence,
		/// unlike Unity, which seeds differently each start.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed, where Unity reports the real screen or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public UnityEvent onClick { get; } = new UnityEvent();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame; an unregistered name is an error and loads nothing.
		public static void LoadScene(string sceneName)
		{
			if (Host.scenes.ContainsKey(sceneName)) Host.pendingScene = sceneName;
			else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination { get; set; }
		/// <summary>
		/// The agent never moves here. The point is stored and true is returned for any target,
		/// where Unity plans a path on the NavMesh and can fail.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return true; }
	}
}

namespace StandIn
{
	using UnityEngine;

	// The host side of the engine stand-in: what Unity's player does around the game's scripts.
	public static class Host
	{
		// 64 frames a second: every game time is then exact in binary, so "3 s away" is exactly 3 s.
		public const float Step = 1f / 64;
		public static string Scene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> Errors = new List<string>();

		internal static double time;
		internal static int frame;
		internal static bool building;
		internal static string pendingScene;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<GameObject, GameObject>> touching = new List<KeyValuePair<GameObject, GameObject>>();
		static List<Action> later = new List<Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string prefsFile;

		internal sealed class Call
		{
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal readonly double due;
			internal Call(MonoBehaviour target, string method, double due) { this.target = target; this.method = method; this.due = due; }
		}

		// A fresh engine and fresh plug-in stand-ins; prefsFile null keeps the prefs, and what the
		// stand-ins keep, in memory only.
		public static void Reset(string prefsFile, int seed)
		{
			Host.prefsFile = prefsFile;
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear(); scenes.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			keys.Clear(); touching.Clear(); later.Clear(); Errors.Clear(); Resources.loaded.Clear();
			time = 0; frame = 0; building = false; pendingScene = null; Scene = null; QuitRequested = false;
			Time.timeScale = 1f; AudioListener.volume = 1f; RenderSettings.skybox = null;
			Random.rng = new System.Random(seed);
			PlayerPrefs.Open(prefsFile);
			UnityEngine.Advertisements.Advertisement.Reset();
			AppLovin.Reset();
			GoogleMobileAd.Reset();
			Heyzap.HZInterstitialAd.Reset();
			AndroidInAppPurchaseManager.Reset();
			GooglePlayManager.Reset();
			SPFacebook.Reset();
			UM_NotificationController.Reset();
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		public static void Load(string name)
		{
			pendingScene = name;
			EndOfFrame();
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => g.activeInHierarchy).ToArray(); } }
		public static double Now { get { return time; } }
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All; } }
		public static Component FindLive(Type type) { return Live(type).FirstOrDefault(); }

		// Takes an object and its children out of the scene (a prefab or an asset): inactive, and not
		// seen by the Find calls, until Instantiate makes a live copy of it.
		public static GameObject Prefab(GameObject g)
		{
			g.active = false;
			Unlist(g);
			return g;
		}

		static void Unlist(GameObject g)
		{
			g.inScene = false;
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Unlist(child.gameObject);
		}

		// What a stand-in keeps between starts, as the phone or the service does: a file beside the
		// prefs file ("prefs.json" keeps "prefs.notifications.json").
		internal static T Restore<T>(string name) where T : new()
		{
			string file = KeptFile(name);
			return file != null && File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file)) : new T();
		}

		internal static void Keep<T>(string name, T state)
		{
			string file = KeptFile(name);
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(state));
		}

		static string KeptFile(string name) { return prefsFile == null ? null : Path.ChangeExtension(prefsFile, name + ".json"); }

		// Results of the plug-in stand-ins arrive on a later frame, as the real services' do.
		internal static void Later(Action action) { later.Add(action); }

		public static void Press(KeyCode key) { keys.Add(key); Frame(); }

		public static void Focus(bool focus)
		{
			foreach (GameObject g in Objects) Message(g, "OnApplicationFocus", focus);
		}

		public static void Enter(GameObject a, GameObject b)
		{
			touching.Add(new KeyValuePair<GameObject, GameObject>(a, b));
			Message(a, "OnTriggerEnter", b.GetComponent<Collider>());
			Message(b, "OnTriggerEnter", a.GetComponent<Collider>());
		}

		public static void Exit(GameObject a, GameObject b)
		{
			if (touching.RemoveAll(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a)) == 0) return;
			Message(a, "OnTriggerExit", b.GetComponent<Collider>());
			Message(b, "OnTriggerExit", a.GetComponent<Collider>());
		}

		public static void Hit(GameObject a, GameObject b)
		{
			Message(a, "OnCollisionEnter", new Collision(b));
			Message(b, "OnCollisionEnter", new Collision(a));
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0 && !QuitRequested; i--) Frame();
		}

		public static void Frame()
		{
			frame++;
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action a in due) Guard(a);

			// The last pass ran no Start, so its list of scripts still stands for Update.
			IEnumerable<MonoBehaviour> live = null;
			for (bool started = true; started;)
			{
				started = false;
				live = Behaviours();
				foreach (MonoBehaviour b in live)
					if (b && !b.started && b.enabled) { b.started = started = true; Invoke(b, "Start", null); }
			}
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && b && b.gameObject.activeInHierarchy) Invoke(b, "Update", null);

			// Trigger messages come after Update here. In Unity, physics callbacks run in the
			// fixed step, before Update.
			foreach (KeyValuePair<GameObject, GameObject> p in touching.ToArray())
			{
				if (!p.Key.activeInHierarchy || !p.Value.activeInHierarchy) { touching.Remove(p); continue; }
				Message(p.Key, "OnTriggerStay", p.Value.GetComponent<Collider>());
				Message(p.Value, "OnTriggerStay", p.Key.GetComponent<Collider>());
			}
			foreach (Call c in invokes.ToArray())
				if (time >= c.due) { invokes.Remove(c); if (c.target) Invoke(c.target, c.method, null); }
			foreach (Coroutine co in coroutines.ToArray())
				if (co.frame < frame && time >= co.resumeAt) Resume(co);

			EndOfFrame();
			time += Step * Time.timeScale;
			keys.Clear();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (time >= d.Value) { destroyQueue.Remove(d); Kill(d.Key); }
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.ToArray()) if (!g.kept && !g.transform.parent) Kill(g);
			Scene = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray()) Wake(g);
			Console.WriteLine("[scene] " + name);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is MonoBehaviour b && b.awoken) list.Add(b);
			return list;
		}

		internal static IEnumerable<Component> Live(Type type)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		internal static void Awake(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour) Invoke(c, "Awake", null);
		}

		// Awakes the components of an object that has just become active, and of its active children.
		internal static void Wake(GameObject g)
		{
			if (building || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (!c.awoken) Awake(c);
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			foreach (Component part in g.components) part.destroyed = true;
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			objects.Remove(g);
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
		}

		// Instantiate: a live copy of the object, its children and components (fields copied, and
		// references inside the copied hierarchy pointing at the copies), awake at once.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree(original, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			building = wasBuilding;
			copy.name = original.name + "(Clone)";
			copy.active = true;
			Wake(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name) { tag = g.tag, active = g.active };
			map[g] = copy;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localEulerAngles = g.transform.localEulerAngles;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in g.transform.children) CloneTree(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied here, private and non-serialized ones too. Unity's
			// Instantiate copies only serialized fields.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits game time.
		static void Resume(Coroutine co)
		{
			bool more = false;
			if (!co.stopped && co.owner && co.owner.gameObject.activeInHierarchy)
			{
				try { more = co.routine.MoveNext(); }
				catch (Exception e) { Report(e); }
			}
			if (!more) { coroutines.Remove(co); return; }
			co.frame = frame;
			co.resumeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : time;
		}

		// Messages by name to every script of an active object, public or private.
		internal static bool Message(GameObject g, string name, object arg)
		{
			bool found = false;
			if (!g.activeInHierarchy) return false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) found |= Invoke(c, name, arg);
			return found;
		}

		static bool Invoke(Component c, string name, object arg)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		// Unity logs an exception thrown by a script and goes on with the next one.
		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			Errors.Add(e.ToString());
		}
	}
}
