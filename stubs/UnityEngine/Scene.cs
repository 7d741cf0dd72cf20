// Stand-in for the Unity engine: the scene's objects, their components and the engine's frame.
// No rendering, no real physics: every collider is a sphere, the only ground is the plane y = 0
// and objects turn only about the up axis.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene as one flat list, GameObject.all, and a Transform's parent as a plain field
	/// with every position in world space. In Unity a child follows its parent's moves; here it
	/// does not. Engine.Step runs each frame's Start, Update, due Invoke calls and trigger
	/// messages.
	/// </summary>
	public class Object
	{
		public string name;

		// Copies the object and its components. A field that pointed at the original object or one of
		// its components points at the copy in the copy. The copy is active.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name) { tag = source.tag };
			var copies = new Dictionary<object, object> { [source] = copy };
			copy.components.Clear();
			foreach (var component in source.components)
			{
				copies[component] = component.MemberwiseClone();
				copy.components.Add((Component)copies[component]);
			}
			foreach (var component in copy.components)
			{
				for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(component) is object value && copies.TryGetValue(value, out var replacement))
						{
							field.SetValue(component, replacement);
						}
					}
				}
			}
			copy.transform.position = position;
			// The rotation argument is ignored and the yaw reset to 0, whereas Unity's Instantiate
			// gives the copy that rotation. The copy is active even when the original is inactive,
			// whereas Unity's copy keeps the original's active state.
			copy.transform.yaw = 0;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// The object leaves the scene at once, whereas Unity destroys it only after the
			// current Update loop, so later code in the same frame here can no longer find it.
			GameObject.all.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		// The scene.
		public static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Animation animation => GetComponent<Animation>();

		public bool CompareTag(string tag) => gameObject.tag == tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		internal float yaw; // degrees about the up axis

		public Vector3 forward => TransformDirection(Vector3.forward);

		public void Rotate(Vector3 eulers) => yaw += eulers.y;

		public Vector3 TransformDirection(Vector3 direction)
		{
			float sin = System.MathF.Sin(yaw * System.MathF.PI / 180), cos = System.MathF.Cos(yaw * System.MathF.PI / 180);
			return new Vector3(direction.x * cos + direction.z * sin, direction.y, direction.z * cos - direction.x * sin);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			var position = transform.position + motion;
			isGrounded = position.y <= 0;
			if (isGrounded)
			{
				position.y = 0;
			}
			transform.position = position;
		}
	}

	public class Rigidbody : Component
	{
		// Nothing moves the body; the force is kept so it can be read.
		public Vector3 force;

		public void AddForce(Vector3 added) => force = force + added;
	}

	public class Animation : Component
	{
		// The clip last asked for.
		public string clip;

		public void Play(string animation) => clip = animation;

		public void PlayQueued(string animation) => clip = animation;

		public void CrossFade(string animation) => clip = animation;
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, repeatRate));
		}
	}

	public static class Engine
	{
		internal record Call(MonoBehaviour behaviour, string method, float at, float repeatRate);

		internal static readonly List<Call> invokes = new List<Call>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The engine's part of one frame, in Unity's order.
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var active = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
			var scripts = active.OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts.Where(started.Add))
			{
				Send(script, "Start");
			}
			foreach (var script in scripts)
			{
				Send(script, "Update");
			}
			foreach (var call in invokes.Where(c => c.at <= Time.time).OrderBy(c => c.at).ToList())
			{
				invokes.Remove(call);
				if (GameObject.all.Contains(call.behaviour.gameObject))
				{
					if (call.repeatRate > 0)
					{
						invokes.Add(call with { at = call.at + call.repeatRate });
					}
					Send(call.behaviour, call.method);
				}
			}
			var colliders = active.OfType<Collider>().ToList();
			var changed = (from a in colliders
						   from b in colliders
						   where a != b && (a.isTrigger || b.isTrigger)
						   where Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius != touching.Contains((a, b))
						   select (a, b)).ToList();
			foreach (var pair in changed)
			{
				var message = touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerExit";
				if (message == "OnTriggerExit")
				{
					touching.Remove(pair);
				}
				foreach (var script in pair.a.gameObject.components.OfType<MonoBehaviour>())
				{
					Send(script, message, pair.b);
				}
			}
		}

		// Messages are found by name: the scripts keep them private.
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
