// Stand-in for the Unity engine's scripting API (UnityEngine): the object model, components,
// value types and statics that the game's scripts use. The engine itself (renderer, physics,
// editor) is not rebuilt; StandIns.Engine runs the frames, scenes, touches and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIns;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj) { Engine.Keep(obj); }
		/// <summary>
		/// The rotation is ignored in this stub, and an original that is neither a GameObject nor a
		/// Component throws an InvalidCastException, where Unity clones any Object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy((GameObject)(original is Component c ? c.gameObject : original), position); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = parent;
			Engine.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			if (c is Transform t && transform != null) { t.parent = transform.parent; components.Remove(transform); transform = t; }
			components.Add(c);
			return c;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}
		public static GameObject Find(string name) { return Engine.Find(name); }
		internal List<MonoBehaviour> Scripts() { List<MonoBehaviour> list = new List<MonoBehaviour>(); foreach (Component c in components) if (c is MonoBehaviour mb) list.Add(mb); return list; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;
		/// <summary>
		/// This is always (0, 0, 1) here, whatever eulerAngles holds, unlike Unity's
		/// rotation-dependent forward vector.
		/// </summary>
		public Vector3 forward { get { return Vector3.forward; } }
		public void Rotate(Vector3 angles) { eulerAngles += angles; }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMax;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// Unity takes the first enabled camera tagged MainCamera, but this stub ignores
				// the camera's own enabled flag.
				foreach (GameObject go in Engine.Objects()) if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// This stub uses a fixed Engine.PixelsPerUnit scale centred on the camera and ignores
			// the camera's rotation and orthographic size.
			return new Vector3(c.x + (p.x - Engine.ScreenWidth / 2f) / Engine.PixelsPerUnit, c.y + (p.y - Engine.ScreenHeight / 2f) / Engine.PixelsPerUnit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * Engine.PixelsPerUnit + Engine.ScreenWidth / 2f, (p.y - c.y) * Engine.PixelsPerUnit + Engine.ScreenHeight / 2f, p.z - c.z);
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Transform transform;
	}

	public static class Physics2D
	{
		/// <summary>
		/// Unlike Unity, this stub ignores the direction: it tests only the origin point against
		/// unrotated boxes without offset or scale, and returns the first match in Engine.Objects
		/// order rather than the nearest.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (GameObject go in Engine.Objects())
			{
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled || !go.activeInHierarchy) continue;
				Vector3 p = go.transform.position;
				if (Math.Abs(origin.x - p.x) <= box.size.x / 2f && Math.Abs(origin.y - p.y) <= box.size.y / 2f)
					return new RaycastHit2D { transform = go.transform };
			}
			return new RaycastHit2D();
		}
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { Engine.Print("sound: " + (clip == null ? "(none)" : clip.name)); }
		public void PlayOneShot(AudioClip clip, float volume) { Engine.Print("sound: " + (clip == null ? "(none)" : clip.name)); }
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public List<KeyValuePair<float, string>> clipEvents = new List<KeyValuePair<float, string>>();
		internal float clipTime;
		internal int nextEvent;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		/// <summary>
		/// The state hash is ignored in this stub: the call only restarts the clip-event timing.
		/// </summary>
		public void Play(int stateNameHash) { Restart(); }
		internal void Restart() { clipTime = 0; nextEvent = 0; }
		internal override void Copied() { bools = new Dictionary<string, bool>(bools); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// In this stub, any index gives the single touch, and with no touch Nullable.Value throws
		/// an InvalidOperationException.
		/// </summary>
		public static Touch GetTouch(int index) { return Engine.touch.Value; }
		public static Vector3 mousePosition { get { return Engine.touch.HasValue ? (Vector3)Engine.touch.Value.position : Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.touch.HasValue && Engine.touch.Value.phase == TouchPhase.Began; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
		public bool isWhite { get { return r == 1 && g == 1 && b == 1 && a == 1; } }
		public override string ToString() { return "(" + r.ToString("0.##") + ", " + g.ToString("0.##") + ", " + b.ToString("0.##") + ", " + a.ToString("0.##") + ")"; }
	}

	public static class Mathf
	{
		public static float Sign(float f) { return f >= 0 ? 1f : -1f; }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Random
	{
		/// <summary>
		/// This stub seeds with 0, so runs repeat unless InitState reseeds, whereas Unity seeds
		/// randomly at startup.
		/// </summary>
		internal static System.Random generator = new System.Random(0);
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static void LoadLevel(int index) { Engine.pendingScene = index; }
		public static void OpenURL(string url) { Engine.Print("open URL: " + url); }
	}

	public static class Resources
	{
		/// <summary>
		/// An unknown path throws KeyNotFoundException from the dictionary here, whereas Unity
		/// returns null.
		/// </summary>
		public static Object Load(string path) { return Engine.prefabs[path]; }
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
		public static int shadowCascades { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int vSyncCount { get; set; }
		/// <summary>
		/// This stub has an empty body and changes no setting.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if (calls != null) calls(); }
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call) { calls += call; }
		public void Invoke(T0 arg) { if (calls != null) calls(arg); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
		internal override void Copied() { onClick = new UnityEvent(); }
	}

	public class InputField : Behaviour
	{
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}

namespace UnityEngine.SceneManagement
{
	// The scene registry: StandIns.Engine builds scenes from the host's code.
	public static class SceneManager
	{
		public static int activeSceneIndex { get { return Engine.Scene; } }
	}
}
