/*
 * Drives the game with no screen. Run resets the engine and pad state, sends engine output to the
 * writer, keeps PlayerPrefs in a file, registers the scenes and loads the first one. It then reads
 * one command per line until the input ends, "quit" arrives or the engine asks to quit. Each
 * command either feeds input (keys, clicks, GUI clicks, typed text, pad actions) and steps the
 * engine, stands in for live play, or prints the screen. A bad number, name or missing word is
 * reported for that line, and the loop goes on.
 */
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
			// One step before any command lets the first scene start up.
			Engine.Step();
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				// Empty pieces are dropped, so extra spaces between words do not add words.
				string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				if (w[0] == "quit") break;
				// The trimmed full line goes along for the commands that take free text.
				try { Command(w, line.Trim(), output); }
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
				{
					output.WriteLine("Cannot do: " + line.Trim() + " (" + e.Message + ")");
				}
			}
		}

		/// <summary>
		/// Invariant culture, so "2.5" parses the same on every machine.
		/// </summary>
		static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static void Command(string[] w, string line, TextWriter output)
		{
			switch (w[0])
			{
				case "wait":
					Engine.Wait(Num(w[1]));
					break;
				case "key":
					// The key name ignores case; an unknown name throws an ArgumentException,
					// which Run reports.
					Input.Press(Enum.Parse<KeyCode>(w[1], true));
					Engine.Step();
					break;
				case "click":
					if (!Click(w[1], w[2])) output.WriteLine("No active button " + w[1] + " " + w[2]);
					Engine.Step();
					break;
				case "gui":
					// "gui OK #2" clicks the second control with text OK; without a numeric " #n"
					// ending, the whole text is used.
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
					// Pads are numbered from 1 in commands and from 0 in PadDevice.
					Pad(int.Parse(w[1]) - 1, w);
					break;
				case "end" when w.Length > 1 && w[1] == "play":
					GameSetup game = LivePlay(output);
					if (game == null) break;
					// It ends out of bounds when asked or when nobody holds the ball, and as a
					// tackle otherwise; the wait then lets the play wind down.
					game.endPlay(w.Length > 2 && w[2] == "OOB" || game.ballHolder == null ? PlayEndType.OOB : PlayEndType.Tackle);
					Engine.Wait(2.5f);
					break;
				case "carry":
					game = LivePlay(output);
					if (game == null) break;
					if (game.ballHolder == null) { output.WriteLine("No ball carrier"); break; }
					// At 24 units to 50 yards, "carry 25" moves the carrier 12 units along z,
					// backwards after a turnover.
					game.ballHolder.transform.position += new Vector3(0, 0, (game.turnover ? -1 : 1) * Num(w[1]) * 24 / 50);
					Engine.Step();
					break;
				case "show":
					output.WriteLine("Scene: " + Engine.SceneName);
					// Only labels that are shown and have text are listed, each by its object's
					// name.
					foreach (UILabel label in Engine.Live<UILabel>().Where(l => Shown(l) && l.text != ""))
						output.WriteLine(label.name + ": " + label.text);
					foreach (string t in GUI.Drawn) output.WriteLine("GUI: " + t);
					break;
				default:
					output.WriteLine("Unknown command: " + line);
					break;
			}
		}

		/// <summary>
		/// The match whose play is live, for the lines that stand in for the engine's part of it (animation events, collisions
		/// and root motion): the field's scale is 24 units to 50 yards.
		/// </summary>
		static GameSetup LivePlay(TextWriter output)
		{
			GameSetup game = Engine.Live<GameSetup>().FirstOrDefault(g => g.playActive);
			if (game == null) output.WriteLine("No live play");
			return game;
		}

		static GameObject Find(string name)
		{
			return Engine.Live<GameObject>().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>The NGUI button named so and bound to the handler calls it, while it is shown on the screen.</summary>
		static bool Click(string objectName, string method)
		{
			Button button = Engine.Live<Button>().FirstOrDefault(b => b.name == objectName && b.method == method && Shown(b));
			if (button == null) return false;
			// Reflection finds a public instance method by the stored name and calls it with no
			// arguments.
			button.target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public).Invoke(button.target, null);
			return true;
		}

		/// <summary>Active, and placed inside the screen around the UI's centre, its position added up through its parents.</summary>
		static bool Shown(Component c)
		{
			Vector3 p = Vector3.zero;
			// Only local positions are added, ignoring scale and rotation. On a 1280x720 screen
			// the sum must stay within 640 across and 360 up or down.
			for (Transform t = c.transform; t != null; t = t.parent) p += t.localPosition;
			return c.gameObject.activeInHierarchy && Mathf.Abs(p.x) <= Screen.width / 2f && Mathf.Abs(p.y) <= Screen.height / 2f;
		}

		static void Pad(int pad, string[] w)
		{
			switch (w[2])
			{
				case "connect": PadDevice.Connect(pad); break;
				// Stick values stay set until changed; triggers and buttons are held for one step,
				// released, and stepped once more below.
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
		/// <summary>
		/// The handler's name, looked up on target when Click runs.
		/// </summary>
		public string method;
	}
}
