// Stand-in for the XInputDotNetPure gamepad library: GamePad.GetState reads the pads that XInputDotNetPure.PadDevice holds.
using System;
using System.Collections.Generic;

public static class GamePad
{
	public static GamePadState GetState(PlayerIndex playerIndex)
	{
		// Stick and trigger values come back exactly as the host set them. The library's GetState
		// applies its independent-axes dead zone by default.
		return XInputDotNetPure.PadDevice.State((int)playerIndex);
	}
}

public struct GamePadState
{
	public bool IsConnected;
	public GamePadButtons Buttons;
	public GamePadDPad DPad;
	public GamePadThumbSticks ThumbSticks;
	public GamePadTriggers Triggers;
}

public struct GamePadButtons
{
	public ButtonState A, B, X, Y, Back, Start, LeftShoulder, RightShoulder, LeftStick, RightStick;
}

public struct GamePadDPad
{
	public ButtonState Up, Down, Left, Right;
}

public struct GamePadThumbSticks
{
	public StickValue Left, Right;

	public struct StickValue
	{
		public float X, Y;
	}
}

public struct GamePadTriggers
{
	public float Left, Right;
}

namespace XInputDotNetPure
{
	/// <summary>
	/// What each pad (0 to 3, in PlayerIndex order) does now, as the host sets it. Buttons are
	/// named as in GamePadButtons, the pad's directions Up, Down, Left, Right; sides are Left or Right.
	/// Pads start disconnected, and a disconnected pad reads as all released.
	/// </summary>
	public static class PadDevice
	{
		static bool[] connected = new bool[4];
		static HashSet<string>[] down = new HashSet<string>[4];
		static GamePadThumbSticks[] sticks = new GamePadThumbSticks[4];
		static GamePadTriggers[] triggers = new GamePadTriggers[4];

		static PadDevice()
		{
			Reset();
		}

		public static void Reset()
		{
			for (int i = 0; i < 4; i++)
			{
				connected[i] = false;
				down[i] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				sticks[i] = new GamePadThumbSticks();
				triggers[i] = new GamePadTriggers();
			}
		}

		public static void Connect(int pad)
		{
			connected[pad] = true;
		}

		public static void SetButton(int pad, string button, bool isDown)
		{
			if (isDown)
				down[pad].Add(button);
			else
				down[pad].Remove(button);
		}

		public static void SetStick(int pad, string side, float x, float y)
		{
			GamePadThumbSticks.StickValue value = new GamePadThumbSticks.StickValue { X = x, Y = y };
			if (IsLeft(side))
				sticks[pad].Left = value;
			else
				sticks[pad].Right = value;
		}

		public static void SetTrigger(int pad, string side, float value)
		{
			if (IsLeft(side))
				triggers[pad].Left = value;
			else
				triggers[pad].Right = value;
		}

		internal static GamePadState State(int pad)
		{
			GamePadState state = new GamePadState();
			state.IsConnected = connected[pad];
			state.Buttons = new GamePadButtons
			{
				A = Button(pad, "A"), B = Button(pad, "B"), X = Button(pad, "X"), Y = Button(pad, "Y"),
				Back = Button(pad, "Back"), Start = Button(pad, "Start"),
				LeftShoulder = Button(pad, "LeftShoulder"), RightShoulder = Button(pad, "RightShoulder"),
				LeftStick = Button(pad, "LeftStick"), RightStick = Button(pad, "RightStick")
			};
			state.DPad = new GamePadDPad
			{
				Up = Button(pad, "Up"), Down = Button(pad, "Down"), Left = Button(pad, "Left"), Right = Button(pad, "Right")
			};
			if (connected[pad])
			{
				state.ThumbSticks = sticks[pad];
				state.Triggers = triggers[pad];
			}
			return state;
		}

		static ButtonState Button(int pad, string name)
		{
			return connected[pad] && down[pad].Contains(name) ? ButtonState.Pressed : ButtonState.Released;
		}

		static bool IsLeft(string side)
		{
			return string.Equals(side, "Left", StringComparison.OrdinalIgnoreCase);
		}
	}
}
