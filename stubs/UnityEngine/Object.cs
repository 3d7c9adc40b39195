// Stand-in for the Unity engine: objects, components and the scene they live in.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects and components over Host's static lists; new components wait in
	/// Host's queue until Host wakes them with Awake.
	/// </summary>
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = objectOf(original);
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		// a new object whose components carry the original's public field values; collections start fresh
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = objectOf(original);
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component made = copy.AddComponent(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					// Only public fields are copied and collections are skipped, unlike Unity,
					// which also copies serialized lists and arrays.
					if (f.FieldType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(f.FieldType))
					{
						f.SetValue(made, f.GetValue(c));
					}
				}
			}
			Host.wake();
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj)
		{
			Host.doomed.Add(obj);
		}

		private static GameObject objectOf(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			objectOf(target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		internal bool prefab;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) {}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			if (!prefab)
			{
				Host.objects.Add(this);
			}
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value)
		{
			// Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent.
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (!prefab)
			{
				Host.asleep.Add(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.active && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object carries gives an empty array here, while Unity throws for a tag
			// that is not defined.
			return Host.objects.Where(o => o.active && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Camera camera { get { return owner.camera; } }
		public GUIText guiText { get { return owner.GetComponent<GUIText>(); } }

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Host.startRoutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Host.send(this, methodName));
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// a trigger: a circle of radius around its object's position
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	// blank placeholder art: the first letter of its name stands for it in Host.Picture
	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// An empty body: unlike Unity's Animator, the trigger changes no state.
		/// </summary>
		public void SetTrigger(string name)
		{
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}
}
