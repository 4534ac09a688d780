/// <summary>
/// Every action the menus and the match read. Player one plays with W/A/S/D, the arrow keys and pad
/// one; players two to four with their own pad. The directions come before the axes that join them.
/// </summary>
public static class GameInput
{
    /// <summary>
    /// Player one's directions each hold two bindings, a letter key and an arrow key. Read as a
    /// plain action, one takes the larger of the two, so either key alone gives 1 and both together
    /// still give 1. A kept binding list is read one entry for each default, two here.
    /// </summary>
    public static InputAction Up_1 = new InputAction("Up_1", PlayerIndex.One, AllKeysButtonsAndAxes.W, AllKeysButtonsAndAxes.UpArrow);
    public static InputAction Down_1 = new InputAction("Down_1", PlayerIndex.One, AllKeysButtonsAndAxes.S, AllKeysButtonsAndAxes.DownArrow);
    public static InputAction Left_1 = new InputAction("Left_1", PlayerIndex.One, AllKeysButtonsAndAxes.A, AllKeysButtonsAndAxes.LeftArrow);
    public static InputAction Right_1 = new InputAction("Right_1", PlayerIndex.One, AllKeysButtonsAndAxes.D, AllKeysButtonsAndAxes.RightArrow);

    /// <summary>
    /// Players two to four steer with the d-pad of their own pad, one binding each. Read ignores
    /// the player for keyboard bindings, so only pad bindings set these players apart.
    /// </summary>
    public static InputAction Up_2 = new InputAction("Up_2", PlayerIndex.Two, AllKeysButtonsAndAxes.DPadUp);
    public static InputAction Down_2 = new InputAction("Down_2", PlayerIndex.Two, AllKeysButtonsAndAxes.DPadDown);
    public static InputAction Left_2 = new InputAction("Left_2", PlayerIndex.Two, AllKeysButtonsAndAxes.DPadLeft);
    public static InputAction Right_2 = new InputAction("Right_2", PlayerIndex.Two, AllKeysButtonsAndAxes.DPadRight);

    public static InputAction Up_3 = new InputAction("Up_3", PlayerIndex.Three, AllKeysButtonsAndAxes.DPadUp);
    public static InputAction Down_3 = new InputAction("Down_3", PlayerIndex.Three, AllKeysButtonsAndAxes.DPadDown);
    public static InputAction Left_3 = new InputAction("Left_3", PlayerIndex.Three, AllKeysButtonsAndAxes.DPadLeft);
    public static InputAction Right_3 = new InputAction("Right_3", PlayerIndex.Three, AllKeysButtonsAndAxes.DPadRight);

    public static InputAction Up_4 = new InputAction("Up_4", PlayerIndex.Four, AllKeysButtonsAndAxes.DPadUp);
    public static InputAction Down_4 = new InputAction("Down_4", PlayerIndex.Four, AllKeysButtonsAndAxes.DPadDown);
    public static InputAction Left_4 = new InputAction("Left_4", PlayerIndex.Four, AllKeysButtonsAndAxes.DPadLeft);
    public static InputAction Right_4 = new InputAction("Right_4", PlayerIndex.Four, AllKeysButtonsAndAxes.DPadRight);

    /// <summary>
    /// Player one's buttons default to pad bindings only. A key can still be placed in inputs,
    /// because Read looks up any value before PadA as a KeyCode by name.
    /// </summary>
    public static InputAction A_1 = new InputAction("A_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadA);
    public static InputAction B_1 = new InputAction("B_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadB);
    public static InputAction X_1 = new InputAction("X_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadX);
    public static InputAction Y_1 = new InputAction("Y_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadY);
    public static InputAction Back_1 = new InputAction("Back_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadBack);
    public static InputAction Start_1 = new InputAction("Start_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadStart);
    public static InputAction LBump_1 = new InputAction("LBump_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadLeftShoulder);
    public static InputAction RBump_1 = new InputAction("RBump_1", PlayerIndex.One, AllKeysButtonsAndAxes.PadRightShoulder);
    /// <summary>
    /// Triggers return their analogue value, so GetDown counts a trigger as held only once it is
    /// past half way, and GetPressed fires in the frame it crosses 0.5.
    /// </summary>
    public static InputAction LTrigger_1 = new InputAction("LTrigger_1", PlayerIndex.One, AllKeysButtonsAndAxes.LeftTrigger);
    public static InputAction RTrigger_1 = new InputAction("RTrigger_1", PlayerIndex.One, AllKeysButtonsAndAxes.RightTrigger);
    /// <summary>
    /// An axis: the stick's right minus its left, plus Right_1 minus Left_1, clamped to -1..1. With
    /// the stick at 0.4 left and D held, -0.4 + 1 = 0.6; with the stick full right and D held, 2 is
    /// clamped to 1. Static fields start in text order, so a direction declared below would still
    /// be null here, and a null positive drops both keyboard directions.
    /// </summary>
    public static InputAction Horizontal_1 = new InputAction("Horizontal_1", PlayerIndex.One, AllKeysButtonsAndAxes.LeftStickLeft, AllKeysButtonsAndAxes.LeftStickRight, Left_1, Right_1);
    /// <summary>
    /// Down comes first, so pushing the stick up or pressing W or the up arrow gives a positive
    /// value.
    /// </summary>
    public static InputAction Vertical_1 = new InputAction("Vertical_1", PlayerIndex.One, AllKeysButtonsAndAxes.LeftStickDown, AllKeysButtonsAndAxes.LeftStickUp, Down_1, Up_1);
    /// <summary>
    /// With null direction actions, the right-stick axes read only the stick itself.
    /// </summary>
    public static InputAction RightStickHorizontal_1 = new InputAction("RightStickHorizontal_1", PlayerIndex.One, AllKeysButtonsAndAxes.RightStickLeft, AllKeysButtonsAndAxes.RightStickRight, null, null);
    public static InputAction RightStickVertical_1 = new InputAction("RightStickVertical_1", PlayerIndex.One, AllKeysButtonsAndAxes.RightStickDown, AllKeysButtonsAndAxes.RightStickUp, null, null);

    public static InputAction A_2 = new InputAction("A_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadA);
    public static InputAction B_2 = new InputAction("B_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadB);
    public static InputAction X_2 = new InputAction("X_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadX);
    public static InputAction Y_2 = new InputAction("Y_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadY);
    public static InputAction Back_2 = new InputAction("Back_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadBack);
    public static InputAction Start_2 = new InputAction("Start_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadStart);
    public static InputAction LBump_2 = new InputAction("LBump_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadLeftShoulder);
    public static InputAction RBump_2 = new InputAction("RBump_2", PlayerIndex.Two, AllKeysButtonsAndAxes.PadRightShoulder);
    public static InputAction LTrigger_2 = new InputAction("LTrigger_2", PlayerIndex.Two, AllKeysButtonsAndAxes.LeftTrigger);
    public static InputAction RTrigger_2 = new InputAction("RTrigger_2", PlayerIndex.Two, AllKeysButtonsAndAxes.RightTrigger);
    /// <summary>
    /// Player two's axes add the d-pad through Left_2 and Right_2, so stick and d-pad pushed the
    /// same way also clamp at 1.
    /// </summary>
    public static InputAction Horizontal_2 = new InputAction("Horizontal_2", PlayerIndex.Two, AllKeysButtonsAndAxes.LeftStickLeft, AllKeysButtonsAndAxes.LeftStickRight, Left_2, Right_2);
    public static InputAction Vertical_2 = new InputAction("Vertical_2", PlayerIndex.Two, AllKeysButtonsAndAxes.LeftStickDown, AllKeysButtonsAndAxes.LeftStickUp, Down_2, Up_2);
    public static InputAction RightStickHorizontal_2 = new InputAction("RightStickHorizontal_2", PlayerIndex.Two, AllKeysButtonsAndAxes.RightStickLeft, AllKeysButtonsAndAxes.RightStickRight, null, null);
    public static InputAction RightStickVertical_2 = new InputAction("RightStickVertical_2", PlayerIndex.Two, AllKeysButtonsAndAxes.RightStickDown, AllKeysButtonsAndAxes.RightStickUp, null, null);
}
