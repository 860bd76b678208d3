// A plain stand-in for the Unity engine, which no registry serves: only the members that the
// game's scripts call, a scene of plain objects, no physics or rendering, and the host loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public override string ToString() => $"({x}, {y}, {z})";
		public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step)
		{
			Vector3 d = to - from;
			return d.magnitude <= step ? to : from + d * (step / d.magnitude);
		}
	}

	// Turns about the up axis only, the one axis that the game's vehicles turn about.
	public record struct Quaternion(float yaw);

	public class GameObject
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public string name, tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SendMessage(string method, object argument = null)
		{
			// A message that no behaviour handles is ignored here, whereas Unity, with its default
			// options, logs an error.
			foreach (MonoBehaviour behaviour in behaviours.ToList())
				behaviour.Call(method, argument);
		}

		public void SendMessageUpwards(string method)
		{
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(method);
		}

		public static GameObject FindWithTag(string tag) => scene.Find(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	// Position is the parent's position plus localPosition; there is no scale.
	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation;

		public Vector3 position
		{
			// Parent rotation is ignored here, unlike Unity, where a child's offset turns with its
			// parent.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Transform root => parent == null ? this : parent.root;
		public Transform GetChild(int index) => children[index];
		public Vector3 forward => new Vector3(MathF.Sin(rotation.yaw * MathF.PI / 180), 0, MathF.Cos(rotation.yaw * MathF.PI / 180));
		/// <summary>
		/// Only the y angle is used; x and z are ignored, unlike Unity's Rotate, which turns about
		/// all three axes.
		/// </summary>
		public void Rotate(float x, float y, float z) => rotation = new Quaternion(rotation.yaw + y);
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			rotation = new Quaternion(MathF.Atan2(d.x, d.z) * 180 / MathF.PI);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
		internal bool started;

		internal object Call(string method, object argument = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method));

		// Runs at once up to the first yield; a WaitForSeconds holds it for that much scaled time.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void Resume()
		{
			foreach (var r in routines.ToList())
				if (r.at <= Time.time && routines.Remove(r))
					StartCoroutine(r.routine);
		}

		public void StopAllCoroutines() => routines.Clear();
	}

	public record WaitForSeconds(float seconds);

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Animation : Behaviour
	{
		string playing;
		/// <summary>
		/// Play only records the clip name, and nothing animates. IsPlaying stays true until
		/// another clip is played, while Unity's turns false when the clip ends.
		/// </summary>
		public void Play(string clip = "default") => playing = clip;
		public bool IsPlaying(string clip) => playing == clip;
	}

	// Points along +z, where every camera looks.
	public record struct Ray(Vector3 origin);

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The screen point is added to the camera's position as a world offset, unlike Unity,
		/// which projects it through the camera's view.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 point) => new Ray(transform.position + new Vector3(point.x, point.y, 0));
	}

	public static class Physics
	{
		// The nearest active collider whose unit box around its position the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit
			{
				collider = GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>())
					.Where(c => c != null && Math.Abs(c.transform.position.x - ray.origin.x) <= 0.5f
						&& Math.Abs(c.transform.position.y - ray.origin.y) <= 0.5f && c.transform.position.z + 0.5f >= ray.origin.z)
					.OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
			return hit.collider != null;
		}
	}

	public static class Input
	{
		internal static bool mouseDown;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static float GetAxis(string axis) => axes.GetValueOrDefault(axis);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int level)
		{
			// The old scene is dropped at once and no objects are loaded, unlike Unity, which
			// builds the level's saved scene.
			GameObject.scene.Clear();
			loadedLevel = level;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	// The host loop: the host calls Frame once a frame, and presses the mouse and sets axes as a player would.
	public static class Host
	{
		public const float frameSeconds = 0.02f;

		static List<MonoBehaviour> Live() =>
			GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.behaviours).Where(b => b.enabled).ToList();

		public static void Frame()
		{
			Time.deltaTime = frameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in Live().Where(b => b.started))
				b.Call("Update");
			foreach (MonoBehaviour b in Live().Where(b => b.started))
				b.Call("LateUpdate");
			foreach (MonoBehaviour b in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.behaviours).ToList())
				b.Resume();
			Input.mouseDown = false;
		}

		// The mouse goes down at this screen point for the next frame.
		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
		}

		public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
	}
}
