// Stand-in for the game engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts, the player and the tests call, with the rules of shared/design.md.
// No rendering, physics, sound or device: what would need one prints what it would do. Engine is the
// stand-in's own loop that the player drives: scenes, frames, key presses and collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, W, L, P, M }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public Vector3 normalized
		{
			get
			{
				float m = (float)Math.Sqrt(x * x + y * y + z * z);
				return m > 0 ? new Vector3(x / m, y / m, z / m) : this;
			}
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool gone { get { return destroyed; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.gone, bNull = (object)b == null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original)
		{
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Only the original's own components are copied, shallowly, and no children; Unity
			// also copies the hierarchy and points references inside it at the copies.
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in original.components.Where(c => !(c is Transform)))
				copy.Attach(c.CloneFor());
			return copy;
		}

		/// <summary>
		/// Destroy here acts at once, where Unity waits until the end of the current frame; a
		/// destroyed object's children stay in Engine.Objects, merely inactive in hierarchy, where
		/// Unity destroys them too.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			obj.destroyed = true;
			Engine.Objects.Remove(obj as GameObject);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.Objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// SetActive only sets the flag; a script first activated here is woken at the next
		/// Engine.Frame, where Unity runs Awake and OnEnable during the call.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		internal override bool gone { get { return destroyed || gameObject.destroyed; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CloneFor()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// forward is stored apart from rotation and only LookAt changes it; in Unity it is derived
		/// from rotation.
		/// </summary>
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent;

		public void LookAt(Transform target) { forward = (target.position - position).normalized; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Camera : Behaviour { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; Console.WriteLine("sound: " + gameObject.name + " plays"); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public void Play(string state) { Console.WriteLine("animation: " + gameObject.name + " plays " + state); }
	}

	public class Material
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { return floats.TryGetValue(property, out var v) ? v : 0; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float unscaledDeltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Input
	{
		internal static KeyCode down;
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == down; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and only as ints, unlike Unity, which saves them between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pending = Engine.Scenes.FindIndex(s => s.name == name); }
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
	}

	/// <summary>The stand-in's loop: the scenes in build order, the objects of the open scene, the frames.</summary>
	public static class Engine
	{
		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static int Current = -1;
		internal static int pending = -1;

		public static void AddScene(string name, Action build) { Scenes.Add((name, build)); }

		/// <summary>A GameObject outside the scene: never found, never run, only copied.</summary>
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			Objects.Remove(prefab);
			return prefab;
		}

		/// <summary>Every scene object goes, the scene is built and its objects wake.</summary>
		public static void Load(int index)
		{
			foreach (var o in Objects) o.destroyed = true;
			Objects.Clear();
			Current = index;
			pending = -1;
			Scenes[index].build();
			Wake();
		}

		public static void Frame(float seconds, KeyCode key = KeyCode.None)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Input.down = key;
			do
				Wake();
			while (Run("Start", b => !b.started, b => b.started = true));
			Run("Update", b => b.started, b => { });
			Input.down = KeyCode.None;
			if (pending >= 0) Load(pending);
		}

		/// <summary>What the engine does when two objects touch: OnCollisionEnter on the scripts of both.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			// The player calls this directly, with no colliders or rigidbodies involved, and the
			// Collision carries only the other object.
			foreach (var (self, other) in new[] { (a, b), (b, a) })
				foreach (var s in self.components.OfType<MonoBehaviour>().ToList())
					Call(s, "OnCollisionEnter", new Collision { gameObject = other });
		}

		/// <summary>Awake on every active script that has not woken, and on those that it activates.</summary>
		static void Wake()
		{
			while (Run("Awake", b => !b.awoken, b => b.awoken = true)) { }
		}

		static bool Run(string method, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark)
		{
			var scripts = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && due(b)).ToList();
			foreach (var s in scripts)
			{
				if (!s.gameObject.activeInHierarchy || !s.enabled) continue;
				mark(s);
				Call(s, method);
			}
			return scripts.Count > 0;
		}

		static void Call(MonoBehaviour s, string method, params object[] args)
		{
			var m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(s, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Console.WriteLine(s.GetType().Name + "." + method + ": " + e.InnerException); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings { get { return Engine.Scenes.Count; } }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.Current, name = Engine.Scenes[Engine.Current].name }; }
		public static void LoadScene(int index) { Engine.pending = index; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
