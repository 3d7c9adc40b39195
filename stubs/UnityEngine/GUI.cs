// Stand-in for the Unity engine: immediate-mode GUI without drawing. Labels, boxes and buttons
// record the text they show in this frame; a button is true in the frame in which the host clicks it.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public Texture2D(int width, int height) {}
		/// <summary>
		/// Empty here, so no pixels are stored, whereas Unity writes them into the texture.
		/// </summary>
		public void SetPixel(int x, int y, Color color) {}
		public void Apply() {}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
	}

	public class GUILayoutOption
	{
	}

	public class GUIContent
	{
		public string text;
		public Texture2D image;
		public string tooltip;

		public GUIContent(string text, Texture2D image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static int depth;
		public static string tooltip = string.Empty;

		internal static void show(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				Host.gui.Add(text);
			}
		}

		internal static bool button(string text)
		{
			show("[" + text + "]");
			if (text == Host.click)
			{
				Host.click = null;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Records nothing in this stub, unlike Box, while Unity would draw the image.
		/// </summary>
		public static void Label(Rect position, Texture2D image, GUIStyle style) {}
		public static void Box(Rect position, string text) { show(text); }
	}

	// styles and layout options are taken and passed over
	public static class GUILayout
	{
		public static void Label(string text, params object[] styleAndOptions) { GUI.show(text); }
		public static void Box(string text, params object[] styleAndOptions) { GUI.show(text); }
		public static bool Button(string text, params object[] styleAndOptions) { return GUI.button(text); }
		public static bool Button(GUIContent content, params object[] styleAndOptions) { return GUI.button(content.text); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) {}
		public static void EndArea() {}
		public static void BeginVertical(params object[] styleAndOptions) {}
		public static void EndVertical() {}
		public static void BeginHorizontal(params object[] styleAndOptions) {}
		public static void EndHorizontal() {}
		public static void FlexibleSpace() {}
	}
}
