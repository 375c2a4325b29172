// Stand-in for Unity's immediate-mode GUI, not the real thing: each call that draws adds one line to the
// frame's screen (Engine.screen); a button is pressed by a click the host queued on its text or texture name.
namespace UnityEngine
{
	public class GUIStyle { }
	public class GUILayoutOption { }

	public enum EventType { Repaint, keyDown }

	public class Event
	{
		public EventType type;
		public char character;
		public static Event current = new Event();
	}

	public static class GUI
	{
		public static Color color = Color.white;

		internal static void Draw(string kind, string rect, string text)
		{
			Engine.lines.Add(kind + " " + rect + " " + (text ?? "").Replace("\n", "\\n") + (color == Color.white ? "" : " " + color));
		}

		internal static bool Pressed(string label)
		{
			return label != null && Engine.clicks.Remove(label);
		}

		public static void Label(Rect position, string text, GUIStyle style = null) { Draw("Label", position.ToString(), text); }
		public static void Box(Rect position, string text) { Draw("Box", position.ToString(), text); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position.ToString(), image == null ? "none" : image.name); }
		public static string TextArea(Rect position, string text) { Draw("TextArea", position.ToString(), text); return text; }

		public static bool Button(Rect position, string text)
		{
			Draw("Button", position.ToString(), text);
			return Pressed(text);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Draw("Button", position.ToString(), image == null ? "none" : image.name);
			return image != null && Pressed(image.name);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (Engine.typed != null)
			{
				text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
				Engine.typed = null;
			}
			Draw("TextField", position.ToString(), text);
			return text;
		}

		public static void SetNextControlName(string name) { }
		public static void UnfocusWindow() { }
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.Draw("Label", "[layout]", text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Draw("Button", "[layout]", text);
			return GUI.Pressed(text);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}
