// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members that the
// game's scripts call, doing plainly what the scripts rely on. Engine.cs is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed, dying;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.name = original.name + "(Clone)";
			// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
			copy.transform.position = position;
			Engine.AwakeTree(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;

		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called here, unlike Unity.
			activeSelf = value;
			if (value)
			{
				Engine.AwakeTree(this);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		internal Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				// Inactive children are searched too, unlike Unity's default, which skips inactive
				// objects.
				found ??= child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(need.type) == null)
				{
					AddComponent(need.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
			{
				Engine.Awake(component);
			}
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Send(methodName, value))
			{
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal bool Send(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				// Messages reach inactive objects here, unlike Unity, which sends none to them.
				received |= Engine.Call(component, methodName, value);
			}
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine>();
		internal List<Invocation> invokes = new List<Invocation>();

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Routine started = new Routine { body = routine };
			if (started.Advance())
			{
				routines.Add(started);
			}
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Invocation { method = methodName, due = Time.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.method == methodName);
		}

		internal void ResetState()
		{
			awoken = started = false;
			routines = new List<Routine>();
			invokes = new List<Invocation>();
		}
	}

	internal class Routine
	{
		internal IEnumerator body;
		internal double wake;
		internal int frame;

		// Runs the coroutine to its next yield; it resumes on a later frame, once its wait is over.
		internal bool Advance()
		{
			if (!body.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = body.Current as WaitForSeconds;
			wake = Time.now + (wait == null ? 0 : wait.seconds);
			frame = Engine.frame + 1;
			return true;
		}
	}

	internal class Invocation
	{
		internal string method;
		internal double due;
		internal float rate;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// Parent scale and rotation are ignored here: world position is the sum of local
			// positions. Unity applies both.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			// The relativeTo argument and the rotation are ignored, and the move is in world axes.
			// Unity moves along the object's own axes for Space.Self.
			position += translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}
	}

	public enum Space { World, Self }

	public enum TextAnchor { LowerCenter }

	public enum KeyCode { Escape, L }

	public enum ScreenOrientation { LandscapeLeft }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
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

		public static implicit operator Color(Vector4 v)
		{
			return new Color(v.x, v.y, v.z, v.w);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed of 1 makes every run repeat, unlike Unity, which seeds at random.
		/// </summary>
		internal static System.Random generator = new System.Random(1);

		public static int Range(int min, int max)
		{
			return min >= max ? min : generator.Next(min, max);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1;

		public static float deltaTime
		{
			// Each frame lasts a fixed 0.02 s times timeScale, rather than the real frame time.
			get { return Engine.step * timeScale; }
		}

		public static float time
		{
			get { return (float)now; }
		}
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouse;

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			// A key counts only in the frame it is handed in, because Step clears the set. Holding
			// a key is not modelled.
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only the left button exists here. Any other button number always gives false.
			return button == 0 && mouse;
		}
	}

	public static class Screen
	{
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// As in Unity, the scene changes at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			// Nothing is drawn. The button counts as clicked in the frame the host's text equals
			// its label.
			return text == Engine.guiText;
		}
	}

	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		// The file that keeps the values between runs; setting it reads that file anew.
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file)
						? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Every SetInt rewrites the whole file as key=value lines. Unity saves on Save or at
			// quit.
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>(); }
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public AudioClip lastOneShot;

		public void Play()
		{
			// No sound plays, and isPlaying stays true until changed. In Unity it turns false when
			// a non-looping clip ends.
			isPlaying = clip != null;
		}

		public void PlayOneShot(AudioClip clip)
		{
			// PlayOneShot only records the clip here.
			lastOneShot = clip;
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools;

		public void SetBool(string name, bool value)
		{
			(bools ??= new Dictionary<string, bool>())[name] = value;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
