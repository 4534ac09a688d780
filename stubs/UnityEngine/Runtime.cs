// Stand-in for the Unity engine's Time, Input, Application, Screen, PlayerPrefs and Debug; the host feeds the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// Here fixedDeltaTime is the frame time and cannot be set. In Unity it is a separate,
		/// settable step that defaults to 0.02 seconds.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyCode> pressQueue = new List<KeyCode>(), releaseQueue = new List<KeyCode>();
		/// <summary>The pointer rests at the middle of the screen.</summary>
		public static Vector3 mousePosition { get; set; } = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		/// <summary>The host's key: down in the next frame, up in the frame after.</summary>
		public static void Press(KeyCode k) { pressQueue.Add(k); }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pressQueue.Clear(); releaseQueue.Clear(); }
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (KeyCode k in releaseQueue) { held.Remove(k); up.Add(k); }
			releaseQueue.Clear();
			foreach (KeyCode k in pressQueue) { held.Add(k); down.Add(k); releaseQueue.Add(k); }
			pressQueue.Clear();
		}

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKey(string name) { return GetKey(Named(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Named(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Named(name)); }
		static KeyCode Named(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here. Unity reports the size of the actual window or
		/// display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string dataPath { get { return Directory.GetCurrentDirectory().Replace('\\', '/') + "/Assets"; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		/// <summary>
		/// Only prints the URL here, where Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output("Opened URL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; Engine.Output("Quit"); }
	}

	/// <summary>Kept in a file, written at every change; the host says where.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static void UseFile(string file)
		{
			path = file;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) { return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		static void Write()
		{
			if (path != null) File.WriteAllLines(path, values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Write(); }
		public static void Save() { Write(); }
		public static void SetString(string key, string v) { values[key] = v; Write(); }
		public static void SetInt(string key, int v) { SetString(key, v.ToString()); }
		public static void SetFloat(string key, float v) { SetString(key, v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string def = "") { return values.TryGetValue(key, out string v) ? v : def; }
		public static int GetInt(string key, int def = 0) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def; }
		public static float GetFloat(string key, float def = 0f)
		{
			return values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : def;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The drawing calls do nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
