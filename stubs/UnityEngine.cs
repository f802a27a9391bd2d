// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): a scene of GameObjects, the player loop (Engine:
// each frame, Start for the scripts not yet started, then Update for all) and PlayerPrefs kept in a file beside
// the program. Positions are world positions; a rotation keeps Euler angles, as the scripts turn about one axis.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public static implicit operator bool(Object obj) => obj is not null && !(obj is Component component ? component.gameObject : obj).destroyed;
		internal Object Copy() => (Object)MemberwiseClone();
		public static GameObject Instantiate(GameObject original) => original.Clone(null);
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = original.Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
		/// <summary>
		/// Takes effect at once here, detaching the object and removing it and its children from
		/// the scene, whereas Unity destroys at the end of the current frame.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			obj.transform.parent = null;
			obj.Remove(true);
		}
		public static Object FindObjectOfType(System.Type type) => Engine.Active.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public Transform transform { get; private set; }
		public GameObject(string name, params System.Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (System.Type type in components.Where(t => t != typeof(RectTransform)))
				AddComponent(type);
			scene.Add(this);
		}
		/// <summary>
		/// Matches the whole name only; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		Component AddComponent(System.Type type)
		{
			Component component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		internal void Remove(bool destroy)
		{
			destroyed = destroy;
			scene.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Remove(destroy);
		}
		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(parent ? name : name + "(Clone)") { tag = tag, activeSelf = activeSelf };
			clone.components.Clear();
			foreach (Component component in components)
			{
				Component copy = (Component)component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.children = new List<Transform>();
			clone.transform.parent = parent;
			foreach (Transform child in transform.children)
				child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// Kept as a world position on its own, so moving a parent leaves its children in place,
		/// unlike Unity, where children move with their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public void Rotate(Vector3 axis, float angle) => rotation.eulerAngles += axis * angle;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 step = target + current * -1;
			float distance = (float)System.Math.Sqrt(step.x * step.x + step.y * step.y + step.z * step.z);
			return distance <= maxDistanceDelta ? target : current + step * (maxDistanceDelta / distance);
		}
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public static float Abs(float f) => System.Math.Abs(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Counts frames at a fixed 60 per second and ignores timeScale, unlike Unity, where this
		/// time is scaled.
		/// </summary>
		public static float timeSinceLevelLoad => Engine.frameCount / 60f;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static event System.Action quitting;
		public static void Quit() => quitting?.Invoke();
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, int> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Engine
	{
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static int frameCount;
		internal static KeyCode? key;
		public static IEnumerable<GameObject> Active => GameObject.scene.Where(o => o.activeInHierarchy);
		public static void Clear()
		{
			GameObject.scene.Clear();
			started.Clear();
			frameCount = 0;
		}
		public static GameObject Prefab(GameObject obj)
		{
			obj.Remove(false);
			return obj;
		}
		public static void Press(KeyCode key) => Engine.key = key;
		/// <summary>
		/// Calls only Start and Update; Awake, OnEnable and Unity's other messages are never sent.
		/// </summary>
		public static void Frame()
		{
			List<MonoBehaviour> scripts = Active.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(started.Add))
				Call(script, "Start");
			foreach (MonoBehaviour script in scripts)
				Call(script, "Update");
			frameCount++;
			key = null;
		}
		static void Call(MonoBehaviour script, string method) => script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
