using System;
using UnityEngine;

/// <summary>
/// Reads bindings from the keyboard and the four pads. Pad states are taken once a frame, and the
/// states of the frame before are kept so inputs can tell what went down or up this frame.
/// </summary>
public static class InputValues
{
    static GamePadState[] current = new GamePadState[4];
    static GamePadState[] previous = new GamePadState[4];
    static int frame = -1;

    /// <summary>
    /// The binding held now on this player's pad, or on the keyboard for player one, else None.
    /// </summary>
    public static AllKeysButtonsAndAxes CurrentPressedKey(PlayerIndex player)
    {
        foreach (AllKeysButtonsAndAxes input in Enum.GetValues(typeof(AllKeysButtonsAndAxes)))
        {
            if (input == AllKeysButtonsAndAxes.None || (input < AllKeysButtonsAndAxes.PadA && player != PlayerIndex.One))
                continue;
            if (Read(input, player, false) > 0.5f)
                return input;
        }
        return AllKeysButtonsAndAxes.None;
    }

    /// <summary>
    /// How far a binding is pushed, 0 to 1, now or in the frame before. Pad bindings read this
    /// player's pad.
    /// </summary>
    public static float Read(AllKeysButtonsAndAxes input, PlayerIndex player, bool last)
    {
        if (input == AllKeysButtonsAndAxes.None)
            return 0f;
        if (input < AllKeysButtonsAndAxes.PadA)
        {
            KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), input.ToString());
            bool held = last ? (Input.GetKey(key) && !Input.GetKeyDown(key)) || Input.GetKeyUp(key) : Input.GetKey(key);
            return held ? 1f : 0f;
        }
        GamePadState state = Pad(player, last);
        switch (input)
        {
            case AllKeysButtonsAndAxes.PadA: return Held(state.Buttons.A);
            case AllKeysButtonsAndAxes.PadB: return Held(state.Buttons.B);
            case AllKeysButtonsAndAxes.PadX: return Held(state.Buttons.X);
            case AllKeysButtonsAndAxes.PadY: return Held(state.Buttons.Y);
            case AllKeysButtonsAndAxes.PadBack: return Held(state.Buttons.Back);
            case AllKeysButtonsAndAxes.PadStart: return Held(state.Buttons.Start);
            case AllKeysButtonsAndAxes.PadLeftShoulder: return Held(state.Buttons.LeftShoulder);
            case AllKeysButtonsAndAxes.PadRightShoulder: return Held(state.Buttons.RightShoulder);
            case AllKeysButtonsAndAxes.LeftStickClick: return Held(state.Buttons.LeftStick);
            case AllKeysButtonsAndAxes.RightStickClick: return Held(state.Buttons.RightStick);
            case AllKeysButtonsAndAxes.DPadUp: return Held(state.DPad.Up);
            case AllKeysButtonsAndAxes.DPadDown: return Held(state.DPad.Down);
            case AllKeysButtonsAndAxes.DPadLeft: return Held(state.DPad.Left);
            case AllKeysButtonsAndAxes.DPadRight: return Held(state.DPad.Right);
            case AllKeysButtonsAndAxes.LeftStickUp: return Mathf.Max(0f, state.ThumbSticks.Left.Y);
            case AllKeysButtonsAndAxes.LeftStickDown: return Mathf.Max(0f, -state.ThumbSticks.Left.Y);
            case AllKeysButtonsAndAxes.LeftStickLeft: return Mathf.Max(0f, -state.ThumbSticks.Left.X);
            case AllKeysButtonsAndAxes.LeftStickRight: return Mathf.Max(0f, state.ThumbSticks.Left.X);
            case AllKeysButtonsAndAxes.RightStickUp: return Mathf.Max(0f, state.ThumbSticks.Right.Y);
            case AllKeysButtonsAndAxes.RightStickDown: return Mathf.Max(0f, -state.ThumbSticks.Right.Y);
            case AllKeysButtonsAndAxes.RightStickLeft: return Mathf.Max(0f, -state.ThumbSticks.Right.X);
            case AllKeysButtonsAndAxes.RightStickRight: return Mathf.Max(0f, state.ThumbSticks.Right.X);
            case AllKeysButtonsAndAxes.LeftTrigger: return state.Triggers.Left;
            default: return state.Triggers.Right;
        }
    }

    static float Held(ButtonState button)
    {
        return button == ButtonState.Pressed ? 1f : 0f;
    }

    /// <summary>
    /// The first call in a frame moves the kept states back one frame and reads the pads anew.
    /// </summary>
    static GamePadState Pad(PlayerIndex player, bool last)
    {
        if (frame != Time.frameCount)
        {
            for (int i = 0; i < current.Length; i++)
            {
                GamePadState now = GamePad.GetState((PlayerIndex)i);
                previous[i] = frame < 0 ? now : current[i];
                current[i] = now;
            }
            frame = Time.frameCount;
        }
        return last ? previous[(int)player] : current[(int)player];
    }
}
