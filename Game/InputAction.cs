using System;
using UnityEngine;

/// <summary>
/// One action of one player: its bindings, read from that player's pad and the keyboard. Bindings
/// kept in PlayerPrefs under "Input-" and the action's name replace the defaults when it is made.
/// </summary>
public class InputAction
{
    public AllKeysButtonsAndAxes[] inputs;
    AllKeysButtonsAndAxes[] defaults;
    string prefsKey;
    PlayerIndex player;
    bool axis;
    InputAction negative;
    InputAction positive;

    public InputAction(string name, PlayerIndex player, params AllKeysButtonsAndAxes[] defaults)
    {
        prefsKey = "Input-" + name;
        this.player = player;
        this.defaults = defaults;
        inputs = (AllKeysButtonsAndAxes[])defaults.Clone();
        if (PlayerPrefs.HasKey(prefsKey))
        {
            string[] kept = PlayerPrefs.GetString(prefsKey).Split(',');
            for (int i = 0; i < inputs.Length; i++)
                inputs[i] = (AllKeysButtonsAndAxes)Enum.Parse(typeof(AllKeysButtonsAndAxes), kept[i]);
        }
    }

    /// <summary>
    /// An axis from -1 to 1: inputs[0] pushes it below zero and inputs[1] above, and the two
    /// direction actions, if given, add their bindings.
    /// </summary>
    public InputAction(string name, PlayerIndex player, AllKeysButtonsAndAxes below, AllKeysButtonsAndAxes above, InputAction negative, InputAction positive)
        : this(name, player, below, above)
    {
        axis = true;
        this.negative = negative;
        this.positive = positive;
    }

    /// <summary>
    /// Went down this frame.
    /// </summary>
    public bool GetPressed()
    {
        return GetDown() && Mathf.Abs(Axis(true)) <= 0.5f;
    }

    /// <summary>
    /// Held now; sticks and triggers count past half way.
    /// </summary>
    public bool GetDown()
    {
        return Mathf.Abs(Axis(false)) > 0.5f;
    }

    /// <summary>
    /// Went up this frame.
    /// </summary>
    public bool GetReleased()
    {
        return !GetDown() && Mathf.Abs(Axis(true)) > 0.5f;
    }

    public float GetAxis()
    {
        return Axis(false);
    }

    public void WriteToPlayerPrefs()
    {
        PlayerPrefs.SetString(prefsKey, string.Join(",", inputs));
    }

    /// <summary>
    /// Forgets the kept bindings and brings back the defaults.
    /// </summary>
    public void DeleteFromPlayerPrefs()
    {
        PlayerPrefs.DeleteKey(prefsKey);
        defaults.CopyTo(inputs, 0);
    }

    float Axis(bool last)
    {
        if (axis)
        {
            float value = InputValues.Read(inputs[1], player, last) - InputValues.Read(inputs[0], player, last);
            if (positive != null)
                value += positive.Axis(last) - negative.Axis(last);
            return Mathf.Clamp(value, -1f, 1f);
        }
        float most = 0f;
        foreach (AllKeysButtonsAndAxes input in inputs)
            most = Mathf.Max(most, InputValues.Read(input, player, last));
        return most;
    }
}
