// Stand-in for Unity's UnityEngine, not the real engine: only the members that this project's code calls,
// doing their work plainly (a scene of objects, frames of game time, coroutines) so that the game's scripts
// run outside Unity. Engine is the stand-in's own part, for the host: prefabs, a fresh scene, one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 1f / 60f;	// game time of one frame
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A prefab is kept out of the scene: never found, woken or updated, only copied by Instantiate.
		public static GameObject Prefab(string name) => new GameObject(name, true);

		// True when no coroutine runs and no destroy is pending.
		public static bool idle => coroutines.Count == 0 && destroys.Count == 0;

		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			Time.frameCount = 0;
			Time.time = 0f;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = step;
			Time.time = Time.frameCount * step;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.enabled))
				Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.ready) c.Step();
			foreach (var d in destroys.Where(d => Time.time >= d.at - 0.0001f).ToArray()) {
				destroys.Remove(d);
				Remove(d.obj);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static MonoBehaviour[] Behaviours() =>
			objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m)) methods[(type, name)] = m = type.GetMethod(name, Any);
			return m;
		}

		internal static object Call(MonoBehaviour b, string name, params object[] args) =>
			Method(b.GetType(), name)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static void Destroy(GameObject obj, float t) => destroys.Add((obj, Time.time + t));

		static void Remove(GameObject obj)
		{
			if (obj.destroyed) return;
			obj.transform.SetParent(null, true);
			foreach (GameObject o in obj.Tree()) {
				o.destroyed = true;
				objects.Remove(o);
			}
			foreach (Coroutine c in coroutines) c.done |= c.owner.gameObject.destroyed;
		}

		// Awake runs once, when a component's object is in the scene and active.
		internal static void Wake(GameObject obj)
		{
			foreach (GameObject o in obj.Tree().Where(o => o.inScene && o.activeInHierarchy))
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray()) {
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1)) copy.Attach(c.Clone());
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class Object
	{
		public string name;

		// Copies the object with its children and components, fields as they are, and wakes the copy.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored here, while Unity applies it to the copy.
			GameObject copy = Engine.Copy(original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			Engine.Wake(copy);
			return copy;
		}

		// Takes effect at the end of the frame, or t seconds later.
		public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);

		public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Component =>
			Engine.objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed;
		readonly bool prefab;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene);

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActive(bool value)
		{
			// Coroutines of the object's behaviours keep stepping after SetActive(false) here,
			// while Unity stops them when their object is deactivated.
			active = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// The object first, then its children.
		public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

		/// <summary>
		/// Inactive children are searched too, unlike Unity's GetComponentsInChildren and
		/// GetComponentInChildren, which skip inactive objects by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component => Tree().SelectMany(o => o.components.OfType<T>()).ToArray();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.inScene && o.activeInHierarchy && o.name == name);

		/// <summary>
		/// Any tag is accepted here, while Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.inScene && o.activeInHierarchy && o.tag == tag);

		// Calls the method of that name, private too, on each MonoBehaviour of the object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo m = Engine.Method(b.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Call(b, methodName, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);

		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	// World position is the parent's position plus the local one: no rotation or scale in that sum.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent {
			get => parentTransform;
			set => SetParent(value, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
		}

		// A direct child, active or not.
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;

		// Runs at once up to the first yield.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

		internal override Component Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	// null or any other value waits one frame, WaitForSeconds t seconds of game time, a Coroutine until it ends.
	public class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		object wait;
		int frame;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool ready => Time.frameCount > frame && (wait is Coroutine c ? c.done : Time.time >= until - 0.0001f);

		internal void Step()
		{
			done = !routine.MoveNext();
			wait = routine.Current;
			frame = Time.frameCount;
			until = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// Exact equality on each axis here, while Unity's == treats vectors closer than about 1e-5
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y, z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			float distance = way.magnitude;
			return distance <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// max included
		public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);

		// max left out
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working directory, so that they last from run to run.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
					prefs[pair[0].Trim()] = pair[1].Trim();
			return prefs;
		}

		public static int GetInt(string key) => Read().TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			// Each set is written to the file at once, while Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Input
	{
		// The host answers whether a mouse button is held.
		public static Func<int, bool> mouseButton;

		public static bool GetMouseButton(int button) => mouseButton != null && mouseButton(button);
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public static class AudioListener
	{
		public static float volume = 1f;

		// The host's speaker: it hears each clip as it starts, while the volume is up.
		public static Action<AudioClip> speaker;

		internal static void Hear(AudioClip clip)
		{
			if (volume > 0f) speaker?.Invoke(clip);
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;

		/// <summary>
		/// The source's own volume is ignored here, so a source at volume 0 is still heard, unlike
		/// in Unity.
		/// </summary>
		public void Play() => AudioListener.Hear(clip);

		// The speaker only hears clips start, so there is nothing to stop.
		public void Stop() { }

		/// <summary>
		/// volumeScale and the source's volume are ignored here, while in Unity they scale the
		/// one-shot's loudness.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => AudioListener.Hear(clip);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// A picture: a blank placeholder that has a name and a color.
	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Animator : Component
	{
		public string state { get; private set; }

		/// <summary>
		/// Only the state name is kept: no animation plays and no animation events fire, unlike
		/// with Unity's Animator.
		/// </summary>
		public void Play(string stateName) => state = stateName;
	}
}
