// Stand-in for the Unity engine, which can't run here: only the members the game's scripts call,
// plus the host's part (Transform.parent, Engine.Step) that the example and the tests play.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj)
		{
			// Destroys at once, unlike Unity, which defers destruction to the end of the frame.
			obj.OnDestroy();
		}

		internal virtual void OnDestroy ()
		{
			destroyed = true;
		}

		public static Object Instantiate (Object original)
		{
			// Gives an empty object named with "(Clone)", unlike Unity, which copies the original.
			return new GameObject(original.name + "(Clone)");
		}

		public static bool operator == (Object a, Object b)
		{
			bool anull = (object)a == null || a.destroyed;
			bool bnull = (object)b == null || b.destroyed;
			return anull || bnull ? anull && bnull : (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => this == other as Object;
		public override int GetHashCode () => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public Transform transform;
		public bool activeSelf = true;
		List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive (bool value)
		{
			// Only sets the flag; unlike Unity, inactive objects still get Start and Update here.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				Engine.behaviours.Add(c as MonoBehaviour);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component => components.Find(c => c is T) as T;

		internal override void OnDestroy ()
		{
			base.OnDestroy();
			components.ForEach(c => c.destroyed = true);
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		// Unlike the engine's setter, this keeps the local position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		Vector3 lossyScale => parent == null ? localScale : Mul(parent.lossyScale, localScale);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Mul(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 d = value + parent.position * -1, s = parent.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		static Vector3 Mul (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public Transform Find (string name) => children.Find(c => c.gameObject.name == name);

		public IEnumerator GetEnumerator () => children.ToArray().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
		}

		internal void Call (string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class MeshRenderer : Component
	{
		public int sortingOrder;
	}

	public class WaitForFixedUpdate
	{
	}

	// The host's frame loop.
	public static class Engine
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static void Step (float length)
		{
			Time.unscaledDeltaTime = length;
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b != null && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			// Each step runs Update and then FixedUpdate once. Unity runs FixedUpdate on its own
			// fixed timestep, before Update.
			foreach (string method in new string[] { "Update", "FixedUpdate" })
			{
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b != null)
					{
						b.Call(method);
					}
				}
			}
			// Every coroutine resumes once per step, whatever it yielded, unlike Unity's handling
			// of WaitForFixedUpdate.
			foreach (var c in coroutines.ToArray())
			{
				if (c.Key == null || !c.Value.MoveNext())
				{
					coroutines.Remove(c);
				}
			}
			behaviours.RemoveAll(b => b == null);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static class Mathf
	{
		public static float Abs (float f) => System.Math.Abs(f);
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range (int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => System.Console.WriteLine(message);
	}

	public enum RuntimePlatform { WindowsEditor, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath => System.AppContext.BaseDirectory;
	}

	// Missing art: every resource is a blank placeholder named by its path.
	public static class Resources
	{
		public static Object Load (string path) => new GameObject(path);
	}
}
