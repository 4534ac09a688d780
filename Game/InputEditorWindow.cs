/*
 * Draws a toggleable IMGUI window that lists four players' direction bindings. A click on a
 * binding cell, followed by a key press, replaces that binding and saves it through the action's
 * WriteToPlayerPrefs, while the X cell calls DeleteFromPlayerPrefs instead. OnGUI shows the
 * window, and Window lays out four centred headings inside one scroll view and calls the four
 * per-player methods in a fixed order. Each of those methods draws four rows and compares each
 * row's grid value with the value copied at the end of its previous pass. A binding cell that
 * finds no key sets its row's waiting flag, so the row keeps polling CheckKey, whose single timer
 * is shared by every row and player and paces how soon a key is accepted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IMGUI settings window for rebinding each player's four directions. Each player keeps three
/// parallel arrays indexed Up=0, Down=1, Left=2, Right=3: the grid cell chosen this frame, the cell
/// chosen last frame, and whether that row is still waiting for a key.
/// </summary>
public class InputEditorWindow : MonoBehaviour
{
    /// <summary>
    /// Starts false, so only the toggle button shows until the first click; OnGUI flips it on each
    /// click.
    /// </summary>
    bool ShowWindow;
    /// <summary>
    /// Read and written only by CheckKey and starting at 0, so even the first rebind after the
    /// scene loads must wait for it to build up.
    /// </summary>
    float timer;
    /// <summary>
    /// Kept as a field because BeginScrollView returns the new offset on each GUI pass; a local
    /// would snap the list back to the top every event.
    /// </summary>
    Vector2 ScrollPosition = new Vector2();

    /// <summary>
    /// Player one's grid has three cells (first binding, second binding, clear); players two to
    /// four have two (binding, clear), so the case numbers differ between the methods.
    /// </summary>
    int[] selectedOne = new int[4];
    /// <summary>
    /// Awake leaves these at 0 while the selections start at -1, so the first pass sees -1 != 0 and
    /// enters the switch. No case matches -1, nothing happens, and the copy at the end of the
    /// method makes the two arrays equal.
    /// </summary>
    int[] oldSelectedOne = new int[4];
    /// <summary>
    /// Set true when a binding cell is selected but CheckKey has no key yet, and set false only
    /// after a key is stored.
    /// </summary>
    bool[] waitingOne = new bool[4];

    /// <summary>
    /// Player two's arrays work like player one's but index a two-cell grid, where 0 is the binding
    /// and 1 clears it.
    /// </summary>
    int[] selectedTwo = new int[4];
    int[] oldSelectedTwo = new int[4];
    bool[] waitingTwo = new bool[4];

    /// <summary>
    /// Player three's arrays follow the same two-cell layout as player two's.
    /// </summary>
    int[] selectedThree = new int[4];
    int[] oldSelectedThree = new int[4];
    bool[] waitingThree = new bool[4];

    /// <summary>
    /// Player four's arrays follow the same two-cell layout as player two's.
    /// </summary>
    int[] selectedFour = new int[4];
    int[] oldSelectedFour = new int[4];
    bool[] waitingFour = new bool[4];

    /// <summary>
    /// Every selection starts at -1 so no grid cell is highlighted and no row starts a rebind when
    /// the window first opens.
    /// </summary>
    void Awake()
    {
        // Only the selection arrays are reset here; the old-selection arrays keep 0 and the
        // waiting flags keep false from array creation.
        for (int i = 0; i < selectedOne.Length; i++)
        {
            selectedOne[i] = -1;
        }
        for (int i = 0; i < selectedTwo.Length; i++)
        {
            selectedTwo[i] = -1;
        }
        for (int i = 0; i < selectedThree.Length; i++)
        {
            selectedThree[i] = -1;
        }
        for (int i = 0; i < selectedFour.Length; i++)
        {
            selectedFour[i] = -1;
        }
    }
    /// <summary>
    /// The toggle button sits outside the window, so it stays clickable whether or not the window
    /// is shown.
    /// </summary>
    void OnGUI()
    {
        // The button covers x 5 to 105 and y 5 to 55, and the window's corner is placed at 110,55,
        // just past the button's right and bottom edges, so the window does not sit on top of it.
        if (GUI.Button(new Rect(5, 5, 100, 50), "Change Inputs"))
        {
            // One click both opens and closes the window, because the same button stays drawn in
            // both states.
            ShowWindow = !ShowWindow;
        }
        // While hidden, no player method runs, so no row polls for keys and the timer does not
        // advance. Selections and waiting flags keep their values until the window is shown again.
        if (ShowWindow)
        {
            // Width and height are the screen size less 220 and 110, so on a 1920x1080 screen the
            // window is at least 1700x970. Offsetting it by 110,55 leaves an equal margin on each
            // side.
            GUILayout.Window(0, new Rect(110, 55, 0, 0), Window, "Input Editor", GUILayout.MinWidth(Screen.width - 220), GUILayout.MinHeight(Screen.height - 110));
        }
    }

    /// <summary>
    /// Every Begin call here has a matching End in the same order; removing one unbalances the
    /// IMGUI layout stack and the window fails to draw.
    /// </summary>
    void Window(int WindowID)
    {
        // Assigning the result back keeps the user's scroll offset between passes; all four player
        // sections sit inside this one scroll view.
        ScrollPosition = GUILayout.BeginScrollView(ScrollPosition);
        // The flexible spaces on both sides of each heading share the spare width equally, which
        // centres the label.
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        // The size and b tags set a 25-point bold heading when the label style renders rich text.
        GUILayout.Label("<size=25><b>Player One</b></size>");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        // Each player's rows go in a vertical group so the four rows stack under their heading.
        GUILayout.BeginVertical();
        // Sections are drawn top to bottom in call order: players one, two, three, then four.
        PlayerOneInputs();
        GUILayout.EndVertical();

        // Player two's heading and rows repeat the same centred layout.
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("<size=25><b>Player Two</b></size>");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical();
        PlayerTwoInputs();
        GUILayout.EndVertical();

        // Player three's heading and rows repeat the same centred layout.
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("<size=25><b>Player Three</b></size>");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical();
        PlayerThreeInputs();
        GUILayout.EndVertical();

        // Player four's heading and rows repeat the same centred layout.
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("<size=25><b>Player Four</b></size>");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical();
        PlayerFourInputs();
        GUILayout.EndVertical();
        // Closes the scroll view opened at the top, after the last player's group is closed.
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Each row acts when its cell changes or while it is still waiting. A click on a binding cell
    /// keeps asking CheckKey every GUI event until a key arrives, then stores it, saves it and
    /// clears the cell back to -1.
    /// </summary>
    void PlayerOneInputs()
    {
        // Each row is a horizontal group with flexible space before the label and after the grid,
        // so the 100-pixel label and the 425-pixel grid are centred as one 525-pixel block.
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Up", GUILayout.Width(100));
        // The labels are rebuilt from the current bindings on every pass, so a newly stored key
        // shows at once. SelectionGrid returns the index of a clicked cell, or else the value it
        // was given, and -1 highlights no cell.
        selectedOne[0] = GUILayout.SelectionGrid(selectedOne[0], new string[] {GameInput.Up_1.inputs[0].ToString(), GameInput.Up_1.inputs[1].ToString(), "X" }, 3, GUILayout.Width(425));
        // Comparing against last frame's value stops a cell that stays selected from firing again.
        // The waiting flag keeps a row polling after that comparison becomes equal.
        if (selectedOne[0] != oldSelectedOne[0] || waitingOne[0])
        {
            // A value of -1 matches no case, so a row that is not selected does nothing even while
            // its waiting flag is set.
            switch (selectedOne[0])
            {
                case 0:
                    // While the row waits, the selection stays 0, so the same cell stays
                    // highlighted and this case runs again on the next GUI event.
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key))
                    {
                        // Only slot 0 of this action changes; the second binding in slot 1 keeps
                        // its value.
                        GameInput.Up_1.inputs[0] = key;
                        // Saving right after each stored key means every finished rebind is kept,
                        // even if the window is closed before another change.
                        GameInput.Up_1.WriteToPlayerPrefs();
                        // Setting -1 after saving removes the highlight and ends polling. The next
                        // click on the same cell counts as a change again.
                        selectedOne[0] = -1;
                        waitingOne[0] = false;
                    }
                    else waitingOne[0] = true;
                    break;
                case 1:
                    // Same as case 0, but the key goes into the second binding slot, inputs[1].
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key2))
                    {
                        GameInput.Up_1.inputs[1] = key2;
                        GameInput.Up_1.WriteToPlayerPrefs();
                        selectedOne[0] = -1;
                        waitingOne[0] = false;
                    }
                    else waitingOne[0] = true;
                    break;
                // Clearing acts right away and needs no key press. It calls DeleteFromPlayerPrefs
                // for the whole action, not for one slot.
                case 2:
                    GameInput.Up_1.DeleteFromPlayerPrefs();
                    // Clearing does not set the waiting flag, so after this the row is idle until
                    // another cell is clicked.
                    selectedOne[0] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Down", GUILayout.Width(100));
        // Down uses index 1 of all three player-one arrays and the Down_1 action, otherwise it
        // matches the Up row.
        selectedOne[1] = GUILayout.SelectionGrid(selectedOne[1], new string[] { GameInput.Down_1.inputs[0].ToString(), GameInput.Down_1.inputs[1].ToString(), "X" }, 3, GUILayout.Width(425));
        if (selectedOne[1] != oldSelectedOne[1] || waitingOne[1])
        {
            switch (selectedOne[1])
            {
                case 0:
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Down_1.inputs[0] = key;
                        GameInput.Down_1.WriteToPlayerPrefs();
                        selectedOne[1] = -1;
                        waitingOne[1] = false;
                    }
                    else waitingOne[1] = true;
                    break;
                case 1:
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key2))
                    {
                        GameInput.Down_1.inputs[1] = key2;
                        GameInput.Down_1.WriteToPlayerPrefs();
                        selectedOne[1] = -1;
                        waitingOne[1] = false;
                    }
                    else waitingOne[1] = true;
                    break;
                case 2:
                    GameInput.Down_1.DeleteFromPlayerPrefs();
                    selectedOne[1] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Left", GUILayout.Width(100));
        // Left uses index 2 of the player-one arrays and the Left_1 action.
        selectedOne[2] = GUILayout.SelectionGrid(selectedOne[2], new string[] { GameInput.Left_1.inputs[0].ToString(), GameInput.Left_1.inputs[1].ToString(), "X" }, 3, GUILayout.Width(425));
        if (selectedOne[2] != oldSelectedOne[2] || waitingOne[2])
        {
            switch (selectedOne[2])
            {
                case 0:
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Left_1.inputs[0] = key;
                        GameInput.Left_1.WriteToPlayerPrefs();
                        selectedOne[2] = -1;
                        waitingOne[2] = false;
                    }
                    else waitingOne[2] = true;
                    break;
                case 1:
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key2))
                    {
                        GameInput.Left_1.inputs[1] = key2;
                        GameInput.Left_1.WriteToPlayerPrefs();
                        selectedOne[2] = -1;
                        waitingOne[2] = false;
                    }
                    else waitingOne[2] = true;
                    break;
                case 2:
                    GameInput.Left_1.DeleteFromPlayerPrefs();
                    selectedOne[2] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Right", GUILayout.Width(100));
        // Right uses index 3 of the player-one arrays and the Right_1 action.
        selectedOne[3] = GUILayout.SelectionGrid(selectedOne[3], new string[] { GameInput.Right_1.inputs[0].ToString(), GameInput.Right_1.inputs[1].ToString(), "X" }, 3, GUILayout.Width(425));
        if (selectedOne[3] != oldSelectedOne[3] || waitingOne[3])
        {
            switch (selectedOne[3])
            {
                case 0:
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Right_1.inputs[0] = key;
                        GameInput.Right_1.WriteToPlayerPrefs();
                        selectedOne[3] = -1;
                        waitingOne[3] = false;
                    }
                    else waitingOne[3] = true;
                    break;
                case 1:
                    if (CheckKey(PlayerIndex.One, out AllKeysButtonsAndAxes key2))
                    {
                        GameInput.Right_1.inputs[1] = key2;
                        GameInput.Right_1.WriteToPlayerPrefs();
                        selectedOne[3] = -1;
                        waitingOne[3] = false;
                    }
                    else waitingOne[3] = true;
                    break;
                case 2:
                    GameInput.Right_1.DeleteFromPlayerPrefs();
                    selectedOne[3] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        // The copy happens only after all four rows are handled, so each row compares against the
        // previous pass. Moving it earlier would hide every click from the checks above.
        selectedOne.CopyTo(oldSelectedOne, 0);
    }

    /// <summary>
    /// Same pattern as player one, but with one binding slot, so case 1 is the clear cell.
    /// </summary>
    void PlayerTwoInputs()
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Up", GUILayout.Width(100));
        // Two columns give one binding cell and the X cell. Only inputs[0] of Up_2 is shown or
        // changed here.
        selectedTwo[0] = GUILayout.SelectionGrid(selectedTwo[0], new string[] { GameInput.Up_2.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedTwo[0] != oldSelectedTwo[0] || waitingTwo[0])
        {
            switch (selectedTwo[0])
            {
                case 0:
                    // CheckKey gets PlayerIndex.Two, so CurrentPressedKey is asked about player
                    // two rather than player one.
                    if (CheckKey(PlayerIndex.Two, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Up_2.inputs[0] = key;
                        GameInput.Up_2.WriteToPlayerPrefs();
                        selectedTwo[0] = -1;
                        waitingTwo[0] = false;
                    }
                    else waitingTwo[0] = true;
                    break;
                case 1:
                    // Case 1 is the X cell in a two-cell grid; it clears right away, as case 2
                    // does for player one.
                    GameInput.Up_2.DeleteFromPlayerPrefs();
                    selectedTwo[0] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Down", GUILayout.Width(100));
        // Down row for player two, index 1 of its arrays and the Down_2 action.
        selectedTwo[1] = GUILayout.SelectionGrid(selectedTwo[1], new string[] { GameInput.Down_2.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedTwo[1] != oldSelectedTwo[1] || waitingTwo[1])
        {
            switch (selectedTwo[1])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Two, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Down_2.inputs[0] = key;
                        GameInput.Down_2.WriteToPlayerPrefs();
                        selectedTwo[1] = -1;
                        waitingTwo[1] = false;
                    }
                    else waitingTwo[1] = true;
                    break;
                case 1:
                    GameInput.Down_2.DeleteFromPlayerPrefs();
                    selectedTwo[1] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Left", GUILayout.Width(100));
        // Left row for player two, index 2 and the Left_2 action.
        selectedTwo[2] = GUILayout.SelectionGrid(selectedTwo[2], new string[] { GameInput.Left_2.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedTwo[2] != oldSelectedTwo[2] || waitingTwo[2])
        {
            switch (selectedTwo[2])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Two, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Left_2.inputs[0] = key;
                        GameInput.Left_2.WriteToPlayerPrefs();
                        selectedTwo[2] = -1;
                        waitingTwo[2] = false;
                    }
                    else waitingTwo[2] = true;
                    break;
                case 1:
                    GameInput.Left_2.DeleteFromPlayerPrefs();
                    selectedTwo[2] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Right", GUILayout.Width(100));
        // Right row for player two, index 3 and the Right_2 action.
        selectedTwo[3] = GUILayout.SelectionGrid(selectedTwo[3], new string[] { GameInput.Right_2.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedTwo[3] != oldSelectedTwo[3] || waitingTwo[3])
        {
            switch (selectedTwo[3])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Two, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Right_2.inputs[0] = key;
                        GameInput.Right_2.WriteToPlayerPrefs();
                        selectedTwo[3] = -1;
                        waitingTwo[3] = false;
                    }
                    else waitingTwo[3] = true;
                    break;
                case 1:
                    GameInput.Right_2.DeleteFromPlayerPrefs();
                    selectedTwo[3] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        // Copied after all four rows, as for player one, so next pass each row compares with this
        // pass's final value.
        selectedTwo.CopyTo(oldSelectedTwo, 0);
    }

    /// <summary>
    /// Same two-cell pattern as player two, using the Up_3 to Right_3 actions, PlayerIndex.Three
    /// and the player-three arrays.
    /// </summary>
    void PlayerThreeInputs()
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Up", GUILayout.Width(100));
        selectedThree[0] = GUILayout.SelectionGrid(selectedThree[0], new string[] { GameInput.Up_3.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedThree[0] != oldSelectedThree[0] || waitingThree[0])
        {
            switch (selectedThree[0])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Three, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Up_3.inputs[0] = key;
                        GameInput.Up_3.WriteToPlayerPrefs();
                        selectedThree[0] = -1;
                        waitingThree[0] = false;
                    }
                    else waitingThree[0] = true;
                    break;
                case 1:
                    GameInput.Up_3.DeleteFromPlayerPrefs();
                    selectedThree[0] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Down", GUILayout.Width(100));
        selectedThree[1] = GUILayout.SelectionGrid(selectedThree[1], new string[] { GameInput.Down_3.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedThree[1] != oldSelectedThree[1] || waitingThree[1])
        {
            switch (selectedThree[1])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Three, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Down_3.inputs[0] = key;
                        GameInput.Down_3.WriteToPlayerPrefs();
                        selectedThree[1] = -1;
                        waitingThree[1] = false;
                    }
                    else waitingThree[1] = true;
                    break;
                case 1:
                    GameInput.Down_3.DeleteFromPlayerPrefs();
                    selectedThree[1] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Left", GUILayout.Width(100));
        selectedThree[2] = GUILayout.SelectionGrid(selectedThree[2], new string[] { GameInput.Left_3.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedThree[2] != oldSelectedThree[2] || waitingThree[2])
        {
            switch (selectedThree[2])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Three, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Left_3.inputs[0] = key;
                        GameInput.Left_3.WriteToPlayerPrefs();
                        selectedThree[2] = -1;
                        waitingThree[2] = false;
                    }
                    else waitingThree[2] = true;
                    break;
                case 1:
                    GameInput.Left_3.DeleteFromPlayerPrefs();
                    selectedThree[2] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Right", GUILayout.Width(100));
        selectedThree[3] = GUILayout.SelectionGrid(selectedThree[3], new string[] { GameInput.Right_3.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedThree[3] != oldSelectedThree[3] || waitingThree[3])
        {
            switch (selectedThree[3])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Three, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Right_3.inputs[0] = key;
                        GameInput.Right_3.WriteToPlayerPrefs();
                        selectedThree[3] = -1;
                        waitingThree[3] = false;
                    }
                    else waitingThree[3] = true;
                    break;
                case 1:
                    GameInput.Right_3.DeleteFromPlayerPrefs();
                    selectedThree[3] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        // Copied after all four rows so each row compares with this pass's final selection.
        selectedThree.CopyTo(oldSelectedThree, 0);
    }

    /// <summary>
    /// Same two-cell pattern as player two, using the Up_4 to Right_4 actions, PlayerIndex.Four and
    /// the player-four arrays.
    /// </summary>
    void PlayerFourInputs()
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Up", GUILayout.Width(100));
        selectedFour[0] = GUILayout.SelectionGrid(selectedFour[0], new string[] { GameInput.Up_4.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedFour[0] != oldSelectedFour[0] || waitingFour[0])
        {
            switch (selectedFour[0])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Four, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Up_4.inputs[0] = key;
                        GameInput.Up_4.WriteToPlayerPrefs();
                        selectedFour[0] = -1;
                        waitingFour[0] = false;
                    }
                    else waitingFour[0] = true;
                    break;
                case 1:
                    GameInput.Up_4.DeleteFromPlayerPrefs();
                    selectedFour[0] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Down", GUILayout.Width(100));
        selectedFour[1] = GUILayout.SelectionGrid(selectedFour[1], new string[] { GameInput.Down_4.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedFour[1] != oldSelectedFour[1] || waitingFour[1])
        {
            switch (selectedFour[1])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Four, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Down_4.inputs[0] = key;
                        GameInput.Down_4.WriteToPlayerPrefs();
                        selectedFour[1] = -1;
                        waitingFour[1] = false;
                    }
                    else waitingFour[1] = true;
                    break;
                case 1:
                    GameInput.Down_4.DeleteFromPlayerPrefs();
                    selectedFour[1] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Left", GUILayout.Width(100));
        selectedFour[2] = GUILayout.SelectionGrid(selectedFour[2], new string[] { GameInput.Left_4.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedFour[2] != oldSelectedFour[2] || waitingFour[2])
        {
            switch (selectedFour[2])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Four, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Left_4.inputs[0] = key;
                        GameInput.Left_4.WriteToPlayerPrefs();
                        selectedFour[2] = -1;
                        waitingFour[2] = false;
                    }
                    else waitingFour[2] = true;
                    break;
                case 1:
                    GameInput.Left_4.DeleteFromPlayerPrefs();
                    selectedFour[2] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Right", GUILayout.Width(100));
        selectedFour[3] = GUILayout.SelectionGrid(selectedFour[3], new string[] { GameInput.Right_4.inputs[0].ToString(), "X" }, 2, GUILayout.Width(425));
        if (selectedFour[3] != oldSelectedFour[3] || waitingFour[3])
        {
            switch (selectedFour[3])
            {
                case 0:
                    if (CheckKey(PlayerIndex.Four, out AllKeysButtonsAndAxes key))
                    {
                        GameInput.Right_4.inputs[0] = key;
                        GameInput.Right_4.WriteToPlayerPrefs();
                        selectedFour[3] = -1;
                        waitingFour[3] = false;
                    }
                    else waitingFour[3] = true;
                    break;
                case 1:
                    GameInput.Right_4.DeleteFromPlayerPrefs();
                    selectedFour[3] = -1;
                    break;
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        // Copied after all four rows so each row compares with this pass's final selection.
        selectedFour.CopyTo(oldSelectedFour, 0);
    }

    /// <summary>
    /// Returns true only when a key other than None is pressed and the timer has reached 0.125
    /// seconds. This keeps the mouse click that picked the cell from being read as the new binding.
    /// </summary>
    public bool CheckKey(PlayerIndex playerIndex, out AllKeysButtonsAndAxes key)
    {
        // The pressed key is read on every call, even before the timer is ready, so a key still
        // held when the timer crosses the threshold is accepted then.
        AllKeysButtonsAndAxes pressed = InputValues.CurrentPressedKey(playerIndex);
        // The timer is one field shared by all rows and players. It grows only while this returns
        // false and starts again from 0 once a key is taken, so each rebind waits 0.125 seconds.
        if (pressed != AllKeysButtonsAndAxes.None && timer >= 0.125f)
        {
            key = pressed;
            // Resetting here makes the next rebind start from 0 rather than inherit time already
            // gathered.
            timer = 0;
            return true;
        }
        else
        {
            // An out parameter must be set on every path, so a failed check hands back None, which
            // callers ignore because they act only on true.
            key = AllKeysButtonsAndAxes.None;
            // OnGUI can run several times a frame, so the time added per frame can be more than
            // one deltaTime. With four calls at 1/60 s, the threshold is reached in about two
            // frames.
            timer += Time.deltaTime;
            // Returning false leaves the calling row waiting, so it calls again on the next GUI
            // event.
            return false;
        }
    }
}
