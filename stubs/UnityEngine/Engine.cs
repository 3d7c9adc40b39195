// Stand-in for the Unity engine: the application, time, input, screen and log, fed by Host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// takes effect at the end of the frame
		public static void LoadLevel(string name)
		{
			Host.level = name;
		}

		public static void Quit()
		{
			Host.Ended = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		internal static float time;
	}

	public static class Input
	{
		internal static Dictionary<string, float> held = new Dictionary<string, float>();
		internal static HashSet<string> down = new HashSet<string>();
		internal static HashSet<string> up = new HashSet<string>();

		public static bool GetButton(string name) { return held.ContainsKey(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }

		public static float GetAxis(string name)
		{
			float value;
			return held.TryGetValue(name, out value) ? value : 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080 in this stub, whereas Unity reports the actual screen size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}
}
