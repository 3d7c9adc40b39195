// Stand-in for the Unity engine: the part the host program plays. It registers the scenes,
// runs the frames, feeds input and clicks, and shows the GUI text and a text picture of the sprites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float Step = 1 / 60f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> asleep = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<string> gui = new List<string>();
		internal static string click;
		internal static string level;

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resume;
			public int frame;
		}

		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static List<Routine> routines = new List<Routine>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static int frames;

		public static bool Ended { get; internal set; }
		// the GUI text of the last frame, a button as [text]
		public static string[] Text { get; private set; } = new string[0];

		public static void Register(string scene, Action build)
		{
			scenes[scene] = build;
		}

		// an object kept out of the scene, for Instantiate
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, true);
		}

		// a new game: everything goes, kept objects too, and the scene is built
		public static void Start(string scene)
		{
			foreach (GameObject o in objects)
			{
				o.kept = false;
			}
			doomed.Clear();
			routines.Clear();
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Ended = false;
			load(scene);
		}

		public static void Hold(string button, float axis = 1)
		{
			if (!Input.held.ContainsKey(button))
			{
				Input.down.Add(button);
			}
			Input.held[button] = axis;
		}

		public static void Release(string button)
		{
			if (Input.held.Remove(button))
			{
				Input.up.Add(button);
			}
		}

		// down for one frame, then up
		public static void Press(string button, float axis = 1)
		{
			Hold(button, axis);
			Frame();
			Release(button);
			Frame();
		}

		// the button showing text is clicked in the next frame
		public static void Click(string text)
		{
			click = text;
		}

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - Step / 2 && !Ended; t += Step)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frames++;
			Time.deltaTime = Step;
			Time.time += Step;
			run(null);
			triggers();
			run("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || r.frame < frames && Time.time + 0.0001f >= r.resume && !step(r))
				{
					routines.Remove(r);
				}
			}
			gui.Clear();
			run("OnGUI");
			Text = gui.ToArray();
			click = null;
			Input.down.Clear();
			Input.up.Clear();
			foreach (Object o in doomed.ToArray())
			{
				destroy(o);
			}
			doomed.Clear();
			if (level != null)
			{
				load(level);
			}
		}

		// each visible sprite as the first letter of its name, x -10..10 and y -6..6, the nearer z on top
		public static string Picture()
		{
			char[][] rows = Enumerable.Range(0, 13).Select(i => new string(' ', 21).ToCharArray()).ToArray();
			var sprites = objects.Where(o => o.active).SelectMany(o => o.components.OfType<SpriteRenderer>())
				.Where(r => r.enabled && r.sprite != null && !string.IsNullOrEmpty(r.sprite.name));
			foreach (SpriteRenderer r in sprites.OrderByDescending(r => r.transform.position.z))
			{
				int x = Mathf.RoundToInt(r.transform.position.x) + 10;
				int y = 6 - Mathf.RoundToInt(r.transform.position.y);
				if (x >= 0 && x < 21 && y >= 0 && y < 13)
				{
					rows[y][x] = r.sprite.name[0];
				}
			}
			return string.Join("\n", rows.Select(row => new string(row).TrimEnd()));
		}

		private static void load(string scene)
		{
			level = null;
			foreach (GameObject o in objects.Where(o => !o.kept).ToArray())
			{
				destroy(o);
			}
			touching.Clear();
			Application.loadedLevelName = scene;
			Action build;
			if (scenes.TryGetValue(scene, out build))
			{
				build();
			}
			else
			{
				Debug.Log("Level '" + scene + "' couldn't be loaded");
			}
			wake();
		}

		private static void destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void wake()
		{
			while (asleep.Count > 0)
			{
				Component c = asleep[0];
				asleep.RemoveAt(0);
				send(c, "Awake");
			}
		}

		// Start before a behaviour's first message, then the message, for enabled behaviours on active objects
		private static void run(string message)
		{
			foreach (Behaviour b in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
			{
				if (b.enabled && !b.destroyed && b.gameObject.active)
				{
					if (!b.started)
					{
						b.started = true;
						send(b, "Start");
					}
					if (message != null)
					{
						send(b, message);
					}
				}
			}
		}

		private static void triggers()
		{
			Collider[] colliders = objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>()).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					if (Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) <= colliders[i].radius + colliders[j].radius)
					{
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach (var pair in now.Except(touching))
			{
				tell(pair.Item1, "OnTriggerEnter", pair.Item2);
				tell(pair.Item2, "OnTriggerEnter", pair.Item1);
			}
			foreach (var pair in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
			{
				tell(pair.Item1, "OnTriggerExit", pair.Item2);
				tell(pair.Item2, "OnTriggerExit", pair.Item1);
			}
			touching = now;
		}

		private static void tell(Collider to, string message, Collider other)
		{
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				send(b, message, other);
			}
		}

		// calls a message by name, as Unity does; an exception is logged and the frame goes on
		internal static object send(Component c, string name, params object[] args)
		{
			MethodInfo m;
			if (!methods.TryGetValue((c.GetType(), name), out m))
			{
				methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			}
			try
			{
				return m == null ? null : m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
				return null;
			}
		}

		// runs to its first yield at once
		internal static void startRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (step(r))
			{
				routines.Add(r);
			}
		}

		private static bool step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resume = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frames;
			return true;
		}
	}
}
