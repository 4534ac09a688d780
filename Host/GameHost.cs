using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using XInputDotNetPure;

namespace Host
{
	/// <summary>Starts a scene and runs the player loop on the user's typed lines.</summary>
	public static class GameHost
	{
		public static void Run(string firstScene, TextReader input, TextWriter output, string prefsFile = "PlayerPrefs.txt")
		{
			Engine.Reset();
			PadDevice.Reset();
			Engine.Output = output.WriteLine;
			PlayerPrefs.UseFile(prefsFile);
			Scenes.RegisterAll();
			Engine.LoadScene(firstScene);
			Engine.Step();
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				if (w[0] == "quit") break;
				try { Command(w, line.Trim(), output); }
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
				{
					output.WriteLine("Cannot do: " + line.Trim() + " (" + e.Message + ")");
				}
			}
		}

		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Command(string[] w, string line, TextWriter output)
		{
			switch (w[0])
			{
				case "wait":
					Engine.Wait(Num(w[1]));
					break;
				case "key":
					Input.Press(Enum.Parse<KeyCode>(w[1], true));
					Engine.Step();
					break;
				case "click":
					if (!Click(w[1], w[2], w.Length > 3 ? w[3] : null)) output.WriteLine("No active button " + w[1] + " " + w[2]);
					Engine.Step();
					break;
				case "gui":
					string text = line.Substring(4);
					int occurrence = 1, hash = text.LastIndexOf(" #");
					if (hash > 0 && int.TryParse(text.Substring(hash + 2), out occurrence)) text = text.Substring(0, hash);
					else occurrence = 1;
					GUI.Click(text, occurrence);
					Engine.Step();
					if (!GUI.ClickTaken) output.WriteLine("No GUI control " + text);
					break;
				case "type":
					UIInput field = Find(w[1])?.GetComponent<UIInput>();
					if (field == null) output.WriteLine("No active input " + w[1]);
					else field.value = line.Substring(line.IndexOf(w[1], 5) + w[1].Length).Trim();
					Engine.Step();
					break;
				case "pad":
					Pad(int.Parse(w[1]) - 1, w);
					break;
				case "show":
					output.WriteLine("Scene: " + Engine.SceneName);
					foreach (UILabel label in Engine.Live<UILabel>().Where(l => l.gameObject.activeInHierarchy && l.text != ""))
						output.WriteLine(label.name + ": " + label.text);
					foreach (string t in GUI.Drawn) output.WriteLine("GUI: " + t);
					break;
				default:
					output.WriteLine("Unknown command: " + line);
					break;
			}
		}

		static GameObject Find(string name)
		{
			return Engine.Live<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>The NGUI button named so, or the object holding the handler, calls the handler when it is shown.</summary>
		static bool Click(string objectName, string method, string arg)
		{
			GameObject g = Find(objectName);
			if (g == null) return false;
			Button button = g.GetComponents<Button>().FirstOrDefault(b => b.method == method);
			object[] targets = button != null ? new object[] { button.target } : g.GetComponents<MonoBehaviour>();
			foreach (object target in targets)
			{
				MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(arg ?? button?.argument, ps[0].ParameterType, CultureInfo.InvariantCulture) };
				m.Invoke(target, args);
				return true;
			}
			return false;
		}

		static void Pad(int pad, string[] w)
		{
			switch (w[2])
			{
				case "connect": PadDevice.Connect(pad); break;
				case "stick": PadDevice.SetStick(pad, w[3], Num(w[4]), Num(w[5])); break;
				case "trigger":
					PadDevice.SetTrigger(pad, w[3], Num(w[4]));
					Engine.Step();
					PadDevice.SetTrigger(pad, w[3], 0);
					break;
				default:
					PadDevice.SetButton(pad, w[2], true);
					Engine.Step();
					PadDevice.SetButton(pad, w[2], false);
					break;
			}
			Engine.Step();
		}
	}

	/// <summary>An NGUI button: calls its handler on the target when clicked.</summary>
	public class Button : MonoBehaviour
	{
		public MonoBehaviour target;
		public string method;
		public string argument;
	}
}
