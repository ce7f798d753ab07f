// The host's side of the Unity stand-in: what Unity's player does around the scripts. The host
// registers scenes by name, loads them (then OnLevelWasLoaded), runs frames at a fixed step and
// hands in the player's input; example/ and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
		static readonly List<Object> doomed = new List<Object>();
		internal static string pendingLevel, guiText;
		internal static int frame;
		static bool loading;

		public static void Register(string scene, Action build)
		{
			scenes[scene] = build;
		}

		// Forgets every object and all time, for a fresh start in the same process.
		public static void Reset()
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			doomed.Clear();
			pendingLevel = guiText = null;
			frame = 0;
			Time.now = 0;
			Time.timeScale = 1;
			Random.generator = new System.Random(1);
			Input.keys.Clear();
			Input.mouse = false;
			Physics2D.Reset();
		}

		// Keeps an object tree out of the scene, to be copied by Instantiate.
		public static GameObject Prefab(GameObject root)
		{
			root.prefab = true;
			objects.Remove(root);
			foreach (Transform child in root.transform.children)
			{
				Prefab(child.gameObject);
			}
			return root;
		}

		// Finds a scene object by name, active or not.
		public static GameObject FindAny(string name)
		{
			return objects.Find(o => o.name == name);
		}

		public static void LoadLevel(string scene)
		{
			foreach (GameObject o in objects.ToArray())
			{
				if (!o.destroyed && !o.transform.root.gameObject.kept)
				{
					Remove(o);
				}
			}
			Application.loadedLevelName = scene;
			loading = true;
			scenes[scene]();
			loading = false;
			foreach (GameObject o in objects.ToArray())
			{
				AwakeTree(o);
			}
			int level = scenes.Keys.ToList().IndexOf(scene);
			foreach (MonoBehaviour b in Behaviours().Where(Live))
			{
				Call(b, "OnLevelWasLoaded", level);
			}
		}

		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
		}

		public static void Tap()
		{
			Input.mouse = true;
		}

		public static void Gui(string text)
		{
			guiText = text;
		}

		// Hands a message to an object as NGUI does, needing no receiver.
		public static void Send(GameObject target, string message, object value = null)
		{
			target.Send(message, value);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / step); i > 0; i--)
			{
				Step();
			}
		}

		// One frame: Start, physics, the touches of the frame (as NGUI's camera hands them on),
		// Update, OnGUI, due coroutines and invokes, then destruction and a scene change; the input
		// of the frame is then used up.
		public static void Step(Action touches = null)
		{
			frame++;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			Physics2D.Step(Time.deltaTime);
			touches?.Invoke();
			foreach (string message in new[] { "Update", "OnGUI" })
			{
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.started && Live(b))
					{
						Call(b, message, null);
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				RunDue(b);
			}
			foreach (Object o in doomed.ToArray())
			{
				Remove(o);
			}
			doomed.Clear();
			if (pendingLevel != null)
			{
				string scene = pendingLevel;
				pendingLevel = null;
				LoadLevel(scene);
			}
			Input.keys.Clear();
			Input.mouse = false;
			guiText = null;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// A script or collider whose object is destroyed earlier in the frame takes no more part in it.
		internal static bool Live(Behaviour b)
		{
			return b.enabled && !b.dying && !b.gameObject.dying && b.gameObject.activeInHierarchy;
		}

		static void RunDue(MonoBehaviour b)
		{
			if (!b.gameObject.activeInHierarchy || b.dying || b.gameObject.dying)
			{
				// As in Unity, the coroutines of an inactive or destroyed object stop.
				b.routines.Clear();
				return;
			}
			foreach (Routine r in b.routines.ToArray())
			{
				if (frame >= r.frame && Time.now + 1e-6 >= r.wake && !r.Advance())
				{
					b.routines.Remove(r);
				}
			}
			foreach (Invocation i in b.invokes.ToArray())
			{
				if (Time.now + 1e-6 >= i.due && b.invokes.Contains(i))
				{
					if (i.rate > 0)
					{
						i.due += i.rate;
					}
					else
					{
						b.invokes.Remove(i);
					}
					Call(b, i.method, null);
				}
			}
		}

		internal static void Awake(Component component)
		{
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null && !b.awoken && !loading && !b.gameObject.prefab)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static void AwakeTree(GameObject root)
		{
			if (!root.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in root.components.ToArray())
			{
				Awake(c);
			}
			foreach (Transform child in root.transform.children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		// Calls a script's method by name, as Unity calls its messages: with the value when the
		// method takes one, without it when it takes none. Says whether there was such a method.
		internal static bool Call(Component target, string name, object value)
		{
			Type type = target.GetType();
			(MethodInfo method, bool takesValue) found;
			if (!methods.TryGetValue((type, name), out found))
			{
				for (Type t = type; found.method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				{
					found.method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				found.takesValue = found.method != null && found.method.GetParameters().Length == 1;
				methods[(type, name)] = found;
			}
			if (found.method == null)
			{
				return false;
			}
			try
			{
				found.method.Invoke(target, found.takesValue ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static void Destroy(Object target)
		{
			if (target != null)
			{
				target.dying = true;
				doomed.Add(target);
			}
		}

		static void Remove(Object target)
		{
			Component component = target as Component;
			if (component != null)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject o = (GameObject)target;
			foreach (Transform child in o.transform.children.ToArray())
			{
				Remove(child.gameObject);
			}
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			o.transform.parent?.children.Remove(o.transform);
			objects.Remove(o);
		}

		// Copies an object tree with its components; references inside the copy point at the copy.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(c);
						Object[] array = value as Object[];
						if (array != null)
						{
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++)
							{
								array[i] = Mapped(array[i], map);
							}
							field.SetValue(c, array);
						}
						else if (value is Object)
						{
							field.SetValue(c, Mapped((Object)value, map));
						}
					}
				}
			}
			return copy;
		}

		static Object Mapped(Object o, Dictionary<Object, Object> map)
		{
			Object mapped;
			return o is not null && map.TryGetValue(o, out mapped) ? mapped : o;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
			{
				Component clone = (Component)c.Clone();
				clone.gameObject = copy;
				(clone as MonoBehaviour)?.ResetState();
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}
}
