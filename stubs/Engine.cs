// Stand-in for the Unity engine (UnityEngine), which cannot be had here: objects, components and their
// hierarchy, scenes, the frame loop, coroutines, PlayerPrefs, resources and sound, as far as src/ uses them.
// Host is the host side: example/ and tests/ register scene builders with it and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static readonly List<(GameObject obj, int frame)> doomed = new List<(GameObject, int)>();
		static int frame;
		static string pending;
		public static string Scene { get; private set; }
		public static string DataFolder { get; private set; }

		public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null);

		public static void Register(string scene, Action build) => builders[scene] = build;

		/// <summary>Drops every object and the loaded save data, and asks for the first scene.</summary>
		public static void Reset(string dataFolder, string scene)
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			DataFolder = dataFolder ?? Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-save");
			PlayerPrefs.values = null;
			pending = scene;
		}

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (GameObject o in Tree(prefab)) objects.Remove(o);
			return prefab;
		}

		public static void Frame()
		{
			frame++;
			if (pending != null) {
				string scene = pending;
				pending = null;
				if (!builders.TryGetValue(scene, out Action build)) {
					Console.WriteLine("no scene " + scene);
				} else {
					foreach (GameObject o in Roots.Where(o => !o.keep).ToList()) Kill(o);
					Scene = scene;
					build();
				}
			}
			for (int i = 0; i < objects.Count; i++) {
				if (objects[i].activeInHierarchy) {
					foreach (MonoBehaviour b in objects[i].GetComponents<MonoBehaviour>().Where(b => !b.started)) {
						b.started = true;
						// Only Start, Update and OnDestroy are called. The stub never calls Awake,
						// OnEnable or OnDisable, all of which Unity does.
						b.Call("Start");
					}
				}
			}
			foreach (MonoBehaviour b in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList()) {
				if (b.started && b.enabled) b.Call("Update");
			}
			foreach (var r in routines.Where(r => r.frame <= frame).ToList()) {
				if (routines.Remove(r)) Step(r.owner, r.routine);
			}
			foreach (var d in doomed.Where(d => d.frame <= frame).ToList()) {
				doomed.Remove(d);
				Kill(d.obj);
			}
		}

		internal static void Load(string scene) => pending = scene;

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			float seconds = routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
			// Any yield that is not a WaitForSeconds, null included, resumes on the next frame.
			// WaitForSeconds(0.5f) resumes 30 frames later.
			routines.Add((owner, routine, Math.Max(frame + 1, After(seconds))));
		}

		internal static void Destroy(GameObject obj, float seconds) => doomed.Add((obj, After(seconds)));

		/// <summary>The first frame at which the given seconds of game time have passed.</summary>
		static int After(float seconds) => frame + (int)Math.Ceiling(seconds * 60 - 0.001);

		static IEnumerable<GameObject> Tree(GameObject o) => new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));

		static void Kill(GameObject obj)
		{
			obj.transform.SetParent(null);
			foreach (GameObject o in Tree(obj).ToList()) {
				if (!objects.Remove(o)) continue;
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>().Where(b => b.started)) {
					routines.RemoveAll(r => r.owner == b);
					b.Call("OnDestroy");
				}
			}
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only GameObjects can be copied here: passing a component makes Copy fail on a null
		/// original, whereas Unity clones the component's whole object.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => Copy(original as GameObject, null) as T;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Copy(original as GameObject, null);
			copy.transform.localPosition = position;
			// The position sets the local and anchored position as given, with no conversion from
			// world space as Unity does.
			copy.transform.anchoredPosition = new Vector2(position.x, position.y);
			copy.transform.rotation = rotation;
			return copy as T;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.components.Clear();
			// Components are copied field by field, so a field that points into the original
			// hierarchy still points there, unlike Unity, which remaps such references to the
			// copy.
			foreach (Component c in original.components) copy.Add(c.Clone());
			copy.active = original.active;
			copy.tag = original.tag;
			copy.transform.SetParent(parent);
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>
		/// Only GameObjects can be destroyed here: the cast throws for a component, which Unity
		/// would remove on its own.
		/// </summary>
		public static void Destroy(Object obj, float t) => Host.Destroy((GameObject)obj, t);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public string tag;

		public GameObject(string name)
		{
			this.name = name;
			Add(new RectTransform());
			Host.objects.Add(this);
		}

		public RectTransform transform => (RectTransform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// SetActive only sets the flag and raises no OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public RectTransform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : class =>
			gameObject.GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		internal Component Clone()
		{
			Component copy = (Component)MemberwiseClone();
			copy.Cloned();
			return copy;
		}

		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;

		internal override void Cloned() => started = false;

		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, Methods, Type.EmptyTypes);
			if (m != null) ((Action)m.CreateDelegate(typeof(Action), this))();
		}

		public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Methods).Invoke(this, null));
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion rotation;

		public IEnumerable<Transform> Children => children;
		public Vector3 up => new Vector3(-Sin(), Cos(), 0f);
		public Vector3 right => new Vector3(Cos(), Sin(), 0f);
		float Sin() => (float)Math.Sin(rotation.eulerAngles.z * Math.PI / 180);
		float Cos() => (float)Math.Cos(rotation.eulerAngles.z * Math.PI / 180);

		internal override void Cloned()
		{
			children = new List<Transform>();
			parent = null;
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public void SetAsLastSibling()
		{
			parent.children.Remove(this);
			parent.children.Add(this);
		}

		public void Rotate(float x, float y, float z) => rotation.euler += new Vector3(x, y, z);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>Keeps the Euler angles it was made of.</summary>
	public struct Quaternion
	{
		internal Vector3 euler;
		public Vector3 eulerAngles => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
		static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion { euler = axis * angle };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s, which makes waits deterministic.
		/// </summary>
		public static float deltaTime => 1f / 60f;
	}

	/// <summary>Ints kept in prefs.txt (key=value lines) in the data folder, read at first use.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;
		static string FilePath => Path.Combine(Host.DataFolder, "prefs.txt");
		static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;

		/// <summary>
		/// Values reach prefs.txt only through Save. Unity also writes them when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Host.DataFolder);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>There is no art: every load gives a blank placeholder named after its path.</summary>
	public static class Resources
	{
		/// <summary>
		/// This never returns null, whereas Unity returns null for a path that has no asset.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("music: " + clip.name);
		}

		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound.name);
	}

	public static class Application
	{
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(Host.DataFolder, "cache")).FullName;
		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
	}

	/// <summary>
	/// Reads the file that a path or file:// URL names at once, so Dispose has nothing to release; a coroutine
	/// yielding it resumes next frame.
	/// </summary>
	public class WWW : IDisposable
	{
		public readonly byte[] bytes;
		public WWW(string url) => bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
		public void Dispose() { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.Load(sceneName);
	}
}

namespace UnityEngine.Rendering
{
	/// <summary>There is no splash screen here.</summary>
	public static class SplashScreen
	{
		public static bool isFinished => true;
	}
}
