// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts, the example and the tests call, doing their plain work. No rendering; Engine.Step runs
// one frame of the engine's loop and Engine.Click sends a mouse click.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public override string ToString()
		{
			return name;
		}

		// Copies the object with its components and children into the running scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy's behaviours get Awake on the next Engine.Step, unlike Unity, where Awake
			// runs inside Instantiate. Only a GameObject can be passed, unlike Unity, which also
			// copies from a component.
			GameObject copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				// Fields are copied shallowly, so references to objects in the original hierarchy
				// still point to the original, unlike Unity, which remaps them to the copies.
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		// Takes the object and its children out of the running scene.
		public static void Destroy(Object obj)
		{
			// The removal is immediate and the object stays usable, unlike Unity, which destroys
			// at the end of the frame. Passing a component removes its whole object, where Unity
			// removes just that component.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.parent = null;
			foreach (Transform t in go.GetComponentsInChildren<Transform>())
				Engine.objects.Remove(t.gameObject);
		}

		public static T FindObjectOfType<T>()
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return transform.Tree().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
		}

		// Calls the method of that name on every component that has one, private ones and disabled
		// behaviours too; no receiver is no error. An exception is logged, as the engine does.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// Only the parent's position is added; unlike Unity, the parent's rotation and scale
			// are ignored.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		internal IEnumerable<Transform> Tree()
		{
			return new[] { this }.Concat(children.SelectMany(c => c.Tree()));
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString()
		{
			return string.Format("({0:0.00}, {1:0.00})", x, y);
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

		public static Vector3 zero { get { return new Vector3(0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		// A critically damped spring toward the target, reaching it in about smoothTime.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			float omega = 2f / smoothTime;
			Vector3 change = current - target;
			Vector3 temp = (velocity + change * omega) * Time.deltaTime;
			float decay = (float)Math.Exp(-omega * Time.deltaTime);
			velocity = (velocity - temp * omega) * decay;
			return target + (change + temp) * decay;
		}

		public override string ToString()
		{
			return ((Vector2)this).ToString();
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// All four parts are zero, unlike Unity's identity, whose w is 1.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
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

		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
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

	// The GUI is not drawn, so the matrix only holds its place.
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4();
		}
	}

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class Collision2D { }

	public class HideInInspector : Attribute { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Color color = Color.white;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class Animator : Component
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
	}

	public class AudioSource : Component
	{
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	// A box of the given size around the object's position.
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool Contains(Vector2 point)
		{
			Vector2 d = point - (Vector2)transform.position;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2;
		}

		internal bool Overlaps(Collider2D other)
		{
			Vector2 d = other.transform.position - transform.position;
			return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
		}
	}

	// Values that the host sets for a frame.
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> keysDown = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float v) ? v : 0;
		}

		public static bool GetKeyDown(string key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, whereas Unity's deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			// The max is never returned, unlike Unity's float Range, which includes both ends.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 768;
	}

	// Keeps what the last OnGUI pass drew, for the host to read.
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static List<(Rect rect, string text)> drawn = new List<(Rect rect, string text)>();

		public static void Box(Rect position, string text) { drawn.Add((position, text)); }
		public static void Label(Rect position, string text) { drawn.Add((position, text)); }
		public static void DrawTexture(Rect position, Texture2D image) { drawn.Add((position, image.name)); }
	}

	// The engine's own loop: the running scene and one frame of it.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<(Collider2D body, Collider2D trigger)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Clear()
		{
			objects.Clear();
			touching.Clear();
		}

		static MonoBehaviour[] Behaviours()
		{
			return Object.FindObjectsOfType<MonoBehaviour>();
		}

		static void Call(string methodName)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled))
				Send(b, methodName, null);
		}

		internal static void Send(Component target, string methodName, object value)
		{
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		// One frame of 0.02 s: Awake and Start of new objects, FixedUpdate, physics, Update, OnGUI.
		public static void Step()
		{
			bool pending = true;
			while (pending)
			{
				pending = false;
				foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
				{
					b.awoken = pending = true;
					Send(b, "Awake", null);
				}
				foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled))
				{
					b.started = pending = true;
					Send(b, "Start", null);
				}
			}
			Call("FixedUpdate");
			Physics();
			Call("Update");
			GUI.drawn.Clear();
			Call("OnGUI");
		}

		// Slows and moves the bodies, then sends trigger enter and exit to the trigger's object, and collision
		// to a body touching another solid collider; an object's own children are not touched.
		static void Physics()
		{
			Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
			foreach (Rigidbody2D body in bodies)
			{
				body.velocity = body.velocity * (1 / (1 + Time.deltaTime * body.drag));
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
			var now = new HashSet<(Collider2D body, Collider2D trigger)>();
			foreach (Rigidbody2D body in bodies)
			{
				Transform[] own = body.transform.Tree().ToArray();
				foreach (Collider2D mine in body.gameObject.components.OfType<Collider2D>())
					foreach (Collider2D other in colliders.Where(c => !own.Contains(c.transform) && mine.Overlaps(c)))
					{
						if (other.isTrigger) now.Add((mine, other));
						else if (!mine.isTrigger) body.SendMessage("OnCollisionStay2D", new Collision2D());
					}
			}
			foreach (var pair in now.Where(p => !touching.Contains(p)))
				pair.trigger.SendMessage("OnTriggerEnter2D", pair.body);
			foreach (var pair in touching.Where(p => !now.Contains(p)))
				pair.trigger.SendMessage("OnTriggerExit2D", pair.body);
			touching = now;
		}

		// A mouse click: OnMouseDown to the object whose collider holds the point, the smallest
		// where several do.
		public static void Click(Vector2 point)
		{
			Collider2D hit = Object.FindObjectsOfType<Collider2D>().Where(c => c.Contains(point)).OrderBy(c => c.size.x * c.size.y).FirstOrDefault();
			if (hit != null) hit.SendMessage("OnMouseDown");
		}
	}
}
