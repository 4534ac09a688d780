// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; the texts of each frame are kept for the
// host to show, and a click the host names makes the control with that text answer as clicked.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		static string clickText;
		static int clickOccurrence, seen;
		static List<string> drawing = new List<string>();

		/// <summary>The texts of the controls drawn in the last frame.</summary>
		public static List<string> Drawn { get; private set; } = new List<string>();
		/// <summary>Whether the last click reached a control.</summary>
		public static bool ClickTaken { get; private set; }

		/// <summary>The host's click: the occurrence-th control drawn with this text answers in the next frame.</summary>
		public static void Click(string text, int occurrence = 1) { clickText = text; clickOccurrence = occurrence; ClickTaken = false; }
		internal static void Reset() { clickText = null; Drawn = new List<string>(); }
		internal static void BeginFrame() { drawing = new List<string>(); seen = 0; }
		internal static void EndFrame() { Drawn = drawing; clickText = null; }
		internal static bool Hit(string text)
		{
			drawing.Add(text);
			if (clickText == null || text != clickText || ++seen != clickOccurrence) return false;
			clickText = null; ClickTaken = true;
			return true;
		}

		public static bool Button(Rect position, string text) { return Hit(text); }
		public static void Label(Rect position, string text) { drawing.Add(text); }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		static readonly GUILayoutOption option = new GUILayoutOption();
		public static GUILayoutOption Width(float w) { return option; }
		public static GUILayoutOption MinWidth(float w) { return option; }
		public static GUILayoutOption MinHeight(float h) { return option; }
		public static Rect Window(int id, Rect rect, GUI.WindowFunction func, string title, params GUILayoutOption[] options)
		{
			GUI.Label(rect, title);
			func(id);
			return rect;
		}
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++) if (GUI.Hit(texts[i])) selected = i;
			return selected;
		}
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Hit(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
