/*
 * Turns gamepad input into HUD, play-call and pre-snap actions for one or two players during a
 * match. Start enables this only when pad one is connected; otherwise it hides the button tips and
 * disables the component, so Update never runs. Each frame, Update first runs a few independent
 * checks (matchup choice, camera toggle, halftime stats, Start buttons). It then runs one branch
 * of an if/else chain: HUD button menu, main menu, play selection, or live-play audibles and hot
 * routes. Formation stepping is throttled by coroutines that clear a per-player flag for
 * formSwitchWaitTime. The formation indicators are placed from the offFormLocs and defFormLocs
 * tables, indexed by each panel's currentFormation.
 */
using UnityEngine;
using System.Collections;
using XInputDotNetPure; //Required to get values from the controller.

/// <summary>
/// Several fields are static, so their values persist across scene loads and are shared by every
/// instance; Start resets the ones it needs each time the scene begins.
/// </summary>
public class ControllerManagerGame : MonoBehaviour {
    
    /// <summary>
    /// Tip objects that are switched on or off together, all at once, by ShowAllControllerBtns or
    /// HideAllControllerBtns in Start.
    /// </summary>
    public GameObject[] controllerBtns;
    /// <summary>
    /// Player one's play panel, read with pad one; SetOffFormIndIni and SetDefFormIndIni compare
    /// against this reference to pick the matching indicator.
    /// </summary>
    public PlaySelection playScript;
    /// <summary>
    /// Player two's play panel, read with pad two and moved with formIndicatorP2.
    /// </summary>
    public PlaySelection playScriptP2;
    public GameObject audibleBtn;
    /// <summary>
    /// Replaced in Start with the audible selection held by mainScript when a pad is connected, so
    /// an Inspector value is not kept in that case.
    /// </summary>
    public AudibleScript audibleScript;
    /// <summary>
    /// Taken from mainScript in Start; it is only set when pad one is connected, which is also the
    /// only case in which Update runs.
    /// </summary>
    private HotRouteScript hotRouteScript;

    /// <summary>
    /// True only if pad one was connected when Start ran; otherwise false.
    /// </summary>
    public static bool usingController;
    /// <summary>
    /// Found by tag in Start; hudButtons and hudOpenBtn are always switched as a pair, so the open
    /// button shows exactly while the menu is closed.
    /// </summary>
    public static GameObject hudButtons;
    public static GameObject hudOpenBtn;
    public HUDScript hudScript;
    public GameObject slider;
    public GameObject sliderP2;
    /// <summary>
    /// Aim sliders stepped by 0.05 per trigger press in the main menu and saved to PlayerPrefs as
    /// "AimSlider" and "AimSliderP2".
    /// </summary>
    public static UISlider aimSlider;
    public static UISlider aimSliderP2;
    /// <summary>
    /// Which pad owns the open HUD menu, 1 or 2; set by whichever Start button opened it, and it
    /// decides which pad's buttons the menu branches read.
    /// </summary>
    public static int menuPlayer = 1;
    /// <summary>
    /// Per-player gates for formation stepping: cleared by SetSwitchDelay or SetSwitchDelayP2, then
    /// set again after formSwitchWaitTime seconds.
    /// </summary>
    private bool allowFormSwitch;
    private bool allowFormSwitchP2;
    private float formSwitchWaitTime;
    /// <summary>
    /// Indicator x positions per formation index, offense and defense; the y is fixed at 205 in the
    /// SetForm methods.
    /// </summary>
    private float[] offFormLocs;
    private float[] defFormLocs;
    /// <summary>
    /// Markers moved sideways under the current formation of each player's panel.
    /// </summary>
    public GameObject formIndicator;
    public GameObject formIndicatorP2;
    public UILabel menuPlayerInd;
    public GameSetup mainScript;
    /// <summary>
    /// Reset to false in Start; in this class only player one's play picks set it to true.
    /// </summary>
    public static bool playSelectedWithCont; //Used to prevent selecting play twice if using controller for both "A" buttons on offense and defense


	// Use this for initialization
	void Start () {
        // Runs before the pad check, so mainScript is found even when no pad is connected. The
        // scene needs an object tagged GameController; FindGameObjectWithTag returns null if there
        // is none, and the GetComponent call would then throw.
        mainScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameSetup>();
        // Both sliders start hidden; opening the HUD menu with a Start button shows only the
        // owning player's slider.
        slider.SetActive(false);
        sliderP2.SetActive(false);
        // The static flag would otherwise keep its value from a previous scene.
        playSelectedWithCont = false;

        // Only pad one is checked: a second pad alone does not enable controller mode.
        if (GamePad.GetState(PlayerIndex.One).IsConnected) {
            ShowAllControllerBtns();
            usingController = true;
            audibleScript = mainScript.audibleSelection;
            hotRouteScript = mainScript.hotRouteScript;
            // Update reads hudButtons every frame, so both tagged objects must exist; the menu
            // starts closed.
            hudButtons = GameObject.FindGameObjectWithTag("HUDBtns");
            hudOpenBtn = GameObject.FindGameObjectWithTag("HUDOpenBtn");
            hudButtons.SetActive(false);
            aimSlider = slider.GetComponent<UISlider>();
            // Default used until a saved value is restored below.
            aimSlider.value = 0.3f;
            // Only a two-player quick match gets a second aim slider.
            if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
                // aimSliderP2 is only assigned in a two-player quick match. In any other mode it
                // stays null.
                aimSliderP2 = sliderP2.GetComponent<UISlider>();
                aimSliderP2.value = 0.3f;
            }
            else {
                sliderP2.SetActive(false);
            }
            // Holding the stick sideways steps one formation per 0.3 seconds.
            formSwitchWaitTime = 0.3f;
            // Reset so the menu owner does not carry over from an earlier scene.
            menuPlayer = 1;
            allowFormSwitch = true;
            allowFormSwitchP2 = true;
            // Example: an offensive panel with currentFormation 3 puts its indicator at x -34, y
            // 205; the same index on defense gives x -64.
            offFormLocs = new float[9] { -330, -236, -141, -34, 70, 161, 245, 330, 330 };
            defFormLocs = new float[9] { -340, -248, -156, -64, 27, 123, 224, 328, 330 };
            // A saved slider value overrides the 0.3 default; Update writes this key each time a
            // trigger changes the slider.
            if (PlayerPrefs.HasKey("AimSlider")) {
                aimSlider.value = PlayerPrefs.GetFloat("AimSlider");
            }
            // The P2 value is only restored when the second slider exists, that is, in a
            // two-player quick match.
            if (PlayerPrefs.HasKey("AimSliderP2") && aimSliderP2 != null) {
                aimSliderP2.value = PlayerPrefs.GetFloat("AimSliderP2");
            }
        }
        else {
            // Disabling the component stops Update, so no pad input is read in this scene; the
            // static fields keep their reset values.
            HideAllControllerBtns();
            usingController = false;
            enabled = false;
        }
	}
	
    // Update is called once per frame
	void Update () {
        // These first checks are plain ifs, not part of the later chain, so they run whatever else
        // is on screen. On the matchup menu, A picks kickoff and B picks kick return.
        if (hudScript.matchupMenu.activeInHierarchy) {
            if (GameInput.A_1.GetPressed()) {
                hudScript.SelectKickoff();
            }
            else if (GameInput.B_1.GetPressed()) {
                hudScript.SelectKickReturn();
            }
        }
        // Back on pad one switches the camera type while its button is shown.
        if (hudScript.cameraTypeBtn.activeInHierarchy) {
            if (GameInput.Back_1.GetPressed()) {
                mainScript.cameraScript.ToggleCameraType();
            }
        }




        
        // Halftime stats react only while the HUD menu is closed; with the menu open, the menu
        // branch below uses A for a timeout instead, so one press cannot also start the second
        // half.
        if (hudScript.gameStats.activeInHierarchy && !hudButtons.activeInHierarchy) {
            if (GameInput.A_1.GetPressed()) {
                hudScript.StartSecondHalf();
            }
            else if (GameInput.Y_1.GetPressed()) {
                hudScript.ShowPlayerStats();
            }
            // The else-if makes the triggers flip the stats page once per frame: after
            // ShowDefPlayerStats, the defensive page is not checked again until the next frame.
            if (hudScript.playerStatsOff.activeInHierarchy) {
                if (GameInput.RTrigger_1.GetPressed()) {
                    hudScript.ShowDefPlayerStats();
                }
            }
            else if (hudScript.playerStatsDef.activeInHierarchy) {
                if (GameInput.LTrigger_1.GetPressed()) {
                    hudScript.ShowOffPlayerStats();
                }
            }
        }
        // Start on pad one closes the menu only if it is open and owned by player one. Otherwise
        // it opens the menu, or keeps it open, and takes ownership. Example: player two opened it,
        // player one presses Start, and the menu stays open with menuPlayer 1 and player one's
        // slider shown.
        if (GameInput.Start_1.GetPressed()) {
            if (hudButtons.activeInHierarchy && menuPlayer == 1) {
                NGUITools.SetActive(hudButtons, false);
                NGUITools.SetActive(hudOpenBtn, true);
                hudScript.HideMostMenus();
            }
            else {
                menuPlayer = 1;
                // "CLOSE" labels and per-player names appear only in a two-player quick match,
                // where each pad has its own menu owner.
                if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
                    menuPlayerInd.text = "1P CLOSE";
                    hudScript.SetNamesAndNumbers();
                }
                // Only the owner's aim slider is visible, matching the slider that the triggers
                // change in the main-menu branch.
                slider.SetActive(true);
                sliderP2.SetActive(false);
                NGUITools.SetActive(hudButtons, true);
                NGUITools.SetActive(hudOpenBtn, false);
            }
        }
        else if (GameInput.Start_2.GetPressed()) {
            // Mirrors player one's toggle: closing needs menuPlayer 2, otherwise player two takes
            // ownership.
            if (hudButtons.activeInHierarchy && menuPlayer == 2) {
                NGUITools.SetActive(hudButtons, false);
                NGUITools.SetActive(hudOpenBtn, true);
                hudScript.HideMostMenus();
            }
            else {
                menuPlayer = 2;
                if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
                    menuPlayerInd.text = "2P CLOSE";
                    hudScript.SetNamesAndNumbersP2();
                }
                // The owner swap also swaps which aim slider is visible.
                slider.SetActive(false);
                sliderP2.SetActive(true);
                NGUITools.SetActive(hudButtons, true);
                NGUITools.SetActive(hudOpenBtn, false);
            }
        }
        // The menu is open with the main menu hidden: only the owner's pad is read for game stats
        // (X), player stats (Y), timeout (A) and the main menu (B).
        if (hudButtons.activeInHierarchy && !hudScript.mainMenu.activeInHierarchy) {
            if (menuPlayer == 1) {
                if (GameInput.X_1.GetPressed()) {
                    // X while game stats are already showing also closes the HUD menu;
                    // ShowGameStats is called either way.
                    if (hudScript.gameStats.activeInHierarchy) {
                        NGUITools.SetActive(hudButtons, false);
                        NGUITools.SetActive(hudOpenBtn, true);
                    }
                    hudScript.ShowGameStats();
                }
                else if (GameInput.Y_1.GetPressed()) {
                    // If the HUD's lastShown panel is active, Y also closes the menu before
                    // ShowPlayerStats is called.
                    if (hudScript.lastShown.activeInHierarchy) {
                        NGUITools.SetActive(hudButtons, false);
                        NGUITools.SetActive(hudOpenBtn, true);
                    }
                    hudScript.ShowPlayerStats();
                }
                else if (GameInput.A_1.GetPressed()) {
                    // A timeout always closes the menu afterwards.
                    hudScript.CallTimeout();
                    NGUITools.SetActive(hudButtons, false);
                    NGUITools.SetActive(hudOpenBtn, true);
                }
                else if (GameInput.B_1.GetPressed()) {
                    // The next frame, mainMenu is active, so the main-menu branch below takes
                    // over.
                    hudScript.ShowMainMenu();
                }
                // Trigger paging of player stats works the same as on the halftime screen, one
                // switch per frame.
                if (hudScript.playerStatsOff.activeInHierarchy) {
                    if (GameInput.RTrigger_1.GetPressed()) {
                        hudScript.ShowDefPlayerStats();
                    }
                }
                else if (hudScript.playerStatsDef.activeInHierarchy) {
                    if (GameInput.LTrigger_1.GetPressed()) {
                        hudScript.ShowOffPlayerStats();
                    }
                }
            }
            else if (menuPlayer == 2) {
                if (GameInput.X_2.GetPressed()) {
                    if (hudScript.gameStats.activeInHierarchy) {
                        NGUITools.SetActive(hudButtons, false);
                        NGUITools.SetActive(hudOpenBtn, true);
                    }
                    hudScript.ShowGameStats();
                }
                else if (GameInput.Y_2.GetPressed()) {
                    if (hudScript.lastShown.activeInHierarchy) {
                        NGUITools.SetActive(hudButtons, false);
                        NGUITools.SetActive(hudOpenBtn, true);
                    }
                    hudScript.ShowPlayerStats();
                }
                else if (GameInput.A_2.GetPressed()) {
                    // Pad two calls the P2 timeout variant; the rest of this block mirrors player
                    // one's.
                    hudScript.CallTimeoutP2();
                    NGUITools.SetActive(hudButtons, false);
                    NGUITools.SetActive(hudOpenBtn, true);
                }
                else if (GameInput.B_2.GetPressed()) {
                    hudScript.ShowMainMenu();
                }
                if (hudScript.playerStatsOff.activeInHierarchy) {
                    if (GameInput.RTrigger_2.GetPressed()) {
                        hudScript.ShowDefPlayerStats();
                    }
                }
                else if (hudScript.playerStatsDef.activeInHierarchy) {
                    if (GameInput.LTrigger_2.GetPressed()) {
                        hudScript.ShowOffPlayerStats();
                    }
                }
            }
        }
        else if (hudScript.mainMenu.activeInHierarchy) {
            if (menuPlayer == 1) {
                if (GameInput.LTrigger_1.GetPressed()) {
                    aimSlider.value -= 0.05f;
                    PlayerPrefs.SetFloat("AimSlider", aimSlider.value);
                }
                else if (GameInput.RTrigger_1.GetPressed()) {
                    aimSlider.value += 0.05f;
                    PlayerPrefs.SetFloat("AimSlider", aimSlider.value);
                }
                else if (GameInput.Y_1.GetPressed()) {
                    hudScript.ToggleSound();
                }
                else if (GameInput.X_1.GetPressed()) {
                    hudScript.ToggleAnnouncer();
                }
                else if (GameInput.Back_1.GetPressed()) {
                    hudScript.ExitGame();
                }
                else if (GameInput.B_1.GetPressed()) {
                    // B closes the HUD menu and calls ShowMainMenu, the same call the B button
                    // makes from the HUD buttons.
                    NGUITools.SetActive(hudButtons, false);
                    NGUITools.SetActive(hudOpenBtn, true);
                    hudScript.ShowMainMenu();
                }
            }
            else if (menuPlayer == 2) {
                // aimSliderP2 is null outside two-player quick matches, so the trigger checks fail
                // there and the chain goes on to the other buttons.
                if (GameInput.LTrigger_2.GetPressed() && aimSliderP2 != null) {
                    aimSliderP2.value -= 0.05f;
                    PlayerPrefs.SetFloat("AimSliderP2", aimSliderP2.value);
                }
                else if (GameInput.RTrigger_2.GetPressed() && aimSliderP2 != null) {
                    aimSliderP2.value += 0.05f;
                    PlayerPrefs.SetFloat("AimSliderP2", aimSliderP2.value);
                }
                else if (GameInput.Y_2.GetPressed()) {
                    hudScript.ToggleSound();
                }
                else if (GameInput.X_2.GetPressed()) {
                    hudScript.ToggleAnnouncer();
                }
                else if (GameInput.Back_2.GetPressed()) {
                    hudScript.ExitGame();
                }
                else if (GameInput.B_2.GetPressed()) {
                    NGUITools.SetActive(hudButtons, false);
                    NGUITools.SetActive(hudOpenBtn, true);
                    hudScript.ShowMainMenu();
                }
            }
        }
        else if (playScript.playsBG.activeInHierarchy || playScriptP2.playsBG.activeInHierarchy) {
            if (playScript.playsBG.activeInHierarchy) {
                //Play limit has numbers instead of labels in the top area							
                if (playScript.offPlayHeader.activeInHierarchy) {
                    // The left trigger flips the play unless the HUD's lastShown panel is active.
                    if (GameInput.LTrigger_1.GetPressed()) {
                        if (!hudScript.lastShown.activeInHierarchy) {
                            playScript.ToggleFlip();
                        }
                    }

                    // Offense steps through SelectFormation1–8. Going right from index k calls
                    // SelectFormation(k+2), and index 7 wraps to SelectFormation1. Going left from
                    // index k calls SelectFormation(k), and index 0 wraps to SelectFormation8.
                    // Example: index 2 pushed right calls SelectFormation4.
                    if (allowFormSwitch) {
                        if (GameInput.Horizontal_1.GetAxis() > 0.5f) {
                            // Started before the switch so the gate is already closed; a held
                            // stick then steps once per formSwitchWaitTime instead of every frame.
                            StartCoroutine(SetSwitchDelay());
                            if (playScript.currentFormation == 0) {
                                playScript.SelectFormation2();
                            }
                            else if (playScript.currentFormation == 1) {
                                playScript.SelectFormation3();
                            }
                            else if (playScript.currentFormation == 2) {
                                playScript.SelectFormation4();
                            }
                            else if (playScript.currentFormation == 3) {
                                playScript.SelectFormation5();
                            }
                            else if (playScript.currentFormation == 4) {
                                playScript.SelectFormation6();
                            }
                            else if (playScript.currentFormation == 5) {
                                playScript.SelectFormation7();
                            }
                            else if (playScript.currentFormation == 6) {
                                playScript.SelectFormation8();
                            }
                            else if (playScript.currentFormation == 7) {
                                playScript.SelectFormation1();
                            }
                            // Places the indicator from currentFormation as it stands after the
                            // Select call; it runs even if no branch matched.
                            SetOffFormInd();
                        }
                        else if (GameInput.Horizontal_1.GetAxis() < -0.5f) {
                            StartCoroutine(SetSwitchDelay());
                            if (playScript.currentFormation == 0) {
                                playScript.SelectFormation8();
                            }
                            else if (playScript.currentFormation == 1) {
                                playScript.SelectFormation1();
                            }
                            else if (playScript.currentFormation == 2) {
                                playScript.SelectFormation2();
                            }
                            else if (playScript.currentFormation == 3) {
                                playScript.SelectFormation3();
                            }
                            else if (playScript.currentFormation == 4) {
                                playScript.SelectFormation4();
                            }
                            else if (playScript.currentFormation == 5) {
                                playScript.SelectFormation5();
                            }
                            else if (playScript.currentFormation == 6) {
                                playScript.SelectFormation6();
                            }
                            else if (playScript.currentFormation == 7) {
                                playScript.SelectFormation7();
                            }
                            SetOffFormInd();
                        }
                    }
                }
                //Play limit has numbers instead of labels in the top area
                else if (playScript.defPlayHeader.activeInHierarchy) {
                    // Defense steps through SelectFormation9–16. Going right from index k calls
                    // SelectFormation(k+10), and index 7 wraps to 9. Going left from index k calls
                    // SelectFormation(k+8), and index 0 wraps to 16.
                    if (allowFormSwitch) {
                        if (GameInput.Horizontal_1.GetAxis() > 0.5f) {
                            StartCoroutine(SetSwitchDelay());
                            if (playScript.currentFormation == 0) {
                                playScript.SelectFormation10();
                            }
                            else if (playScript.currentFormation == 1) {
                                playScript.SelectFormation11();
                            }
                            else if (playScript.currentFormation == 2) {
                                playScript.SelectFormation12();
                            }
                            else if (playScript.currentFormation == 3) {
                                playScript.SelectFormation13();
                            }
                            else if (playScript.currentFormation == 4) {
                                playScript.SelectFormation14();
                            }
                            else if (playScript.currentFormation == 5) {
                                playScript.SelectFormation15();
                            }
                            else if (playScript.currentFormation == 6) {
                                playScript.SelectFormation16();
                            }
                            else if (playScript.currentFormation == 7) {
                                playScript.SelectFormation9();
                            }
                            SetDefFormInd();
                        }
                        else if (GameInput.Horizontal_1.GetAxis() < -0.5f) {
                            StartCoroutine(SetSwitchDelay());
                            if (playScript.currentFormation == 0) {
                                playScript.SelectFormation16();
                            }
                            else if (playScript.currentFormation == 1) {
                                playScript.SelectFormation9();
                            }
                            else if (playScript.currentFormation == 2) {
                                playScript.SelectFormation10();
                            }
                            else if (playScript.currentFormation == 3) {
                                playScript.SelectFormation11();
                            }
                            else if (playScript.currentFormation == 4) {
                                playScript.SelectFormation12();
                            }
                            else if (playScript.currentFormation == 5) {
                                playScript.SelectFormation13();
                            }
                            else if (playScript.currentFormation == 6) {
                                playScript.SelectFormation14();
                            }
                            else if (playScript.currentFormation == 7) {
                                playScript.SelectFormation15();
                            }
                            SetDefFormInd();
                        }
                    }
                }
                // Plays are picked only while the HUD menu is closed, so the same buttons do not
                // act on both. LB, Y and RB pick plays 1–3; X, A and B pick plays 4–6.
                if (!hudButtons.activeInHierarchy) {
                    if (GameInput.LBump_1.GetPressed()) {
                        playSelectedWithCont = true;
                        playScript.SelectPlay1();
                    }
                    else if (GameInput.Y_1.GetPressed()) {
                        playSelectedWithCont = true;
                        playScript.SelectPlay2();
                    }
                    else if (GameInput.RBump_1.GetPressed()) {
                        playSelectedWithCont = true;
                        playScript.SelectPlay3();
                    }
                    // The second row of picks needs playBtn1 active. It is a separate if, so a
                    // bumper or Y and a face button pressed in the same frame each make a pick.
                    if (playScript.playBtn1.activeInHierarchy) {
                        if (GameInput.X_1.GetPressed()) {
                            playSelectedWithCont = true;
                            playScript.SelectPlay4();
                        }
                        else if (GameInput.A_1.GetPressed()) {
                            playSelectedWithCont = true;
                            playScript.SelectPlay5();
                        }
                        else if (GameInput.B_1.GetPressed()) {
                            playSelectedWithCont = true;
                            playScript.SelectPlay6();
                        }
                    }
                }
            }

            // Player two's panel uses the same controls with pad two, its own gate flag, coroutine
            // and indicator.
            if (playScriptP2.playsBG.activeInHierarchy) {
                //Play limit has numbers instead of labels in the top area							
                if (playScriptP2.offPlayHeader.activeInHierarchy) {
                    // Flip for player two, also blocked while lastShown is active.
                    if (GameInput.LTrigger_2.GetPressed()) {
                        if (!hudScript.lastShown.activeInHierarchy) {
                            playScriptP2.ToggleFlip();
                        }
                    }

                    // Same offensive stepping and wrap as player one: right from k calls
                    // SelectFormation(k+2), and left from k calls SelectFormation(k).
                    if (allowFormSwitchP2) {
                        if (GameInput.Horizontal_2.GetAxis() > 0.5f) {
                            StartCoroutine(SetSwitchDelayP2());
                            if (playScriptP2.currentFormation == 0) {
                                playScriptP2.SelectFormation2();
                            }
                            else if (playScriptP2.currentFormation == 1) {
                                playScriptP2.SelectFormation3();
                            }
                            else if (playScriptP2.currentFormation == 2) {
                                playScriptP2.SelectFormation4();
                            }
                            else if (playScriptP2.currentFormation == 3) {
                                playScriptP2.SelectFormation5();
                            }
                            else if (playScriptP2.currentFormation == 4) {
                                playScriptP2.SelectFormation6();
                            }
                            else if (playScriptP2.currentFormation == 5) {
                                playScriptP2.SelectFormation7();
                            }
                            else if (playScriptP2.currentFormation == 6) {
                                playScriptP2.SelectFormation8();
                            }
                            else if (playScriptP2.currentFormation == 7) {
                                playScriptP2.SelectFormation1();
                            }
                            SetOffFormIndP2();
                        }
                        else if (GameInput.Horizontal_2.GetAxis() < -0.5f) {
                            StartCoroutine(SetSwitchDelayP2());
                            if (playScriptP2.currentFormation == 0) {
                                playScriptP2.SelectFormation8();
                            }
                            else if (playScriptP2.currentFormation == 1) {
                                playScriptP2.SelectFormation1();
                            }
                            else if (playScriptP2.currentFormation == 2) {
                                playScriptP2.SelectFormation2();
                            }
                            else if (playScriptP2.currentFormation == 3) {
                                playScriptP2.SelectFormation3();
                            }
                            else if (playScriptP2.currentFormation == 4) {
                                playScriptP2.SelectFormation4();
                            }
                            else if (playScriptP2.currentFormation == 5) {
                                playScriptP2.SelectFormation5();
                            }
                            else if (playScriptP2.currentFormation == 6) {
                                playScriptP2.SelectFormation6();
                            }
                            else if (playScriptP2.currentFormation == 7) {
                                playScriptP2.SelectFormation7();
                            }
                            SetOffFormIndP2();
                        }
                    }
                }
                //Play limit has numbers instead of labels in the top area
                else if (playScriptP2.defPlayHeader.activeInHierarchy) {
                    // Same defensive stepping as player one, using SelectFormation9–16 with the
                    // same wraps.
                    if (allowFormSwitchP2) {
                        if (GameInput.Horizontal_2.GetAxis() > 0.5f) {
                            StartCoroutine(SetSwitchDelayP2());
                            if (playScriptP2.currentFormation == 0) {
                                playScriptP2.SelectFormation10();
                            }
                            else if (playScriptP2.currentFormation == 1) {
                                playScriptP2.SelectFormation11();
                            }
                            else if (playScriptP2.currentFormation == 2) {
                                playScriptP2.SelectFormation12();
                            }
                            else if (playScriptP2.currentFormation == 3) {
                                playScriptP2.SelectFormation13();
                            }
                            else if (playScriptP2.currentFormation == 4) {
                                playScriptP2.SelectFormation14();
                            }
                            else if (playScriptP2.currentFormation == 5) {
                                playScriptP2.SelectFormation15();
                            }
                            else if (playScriptP2.currentFormation == 6) {
                                playScriptP2.SelectFormation16();
                            }
                            else if (playScriptP2.currentFormation == 7) {
                                playScriptP2.SelectFormation9();
                            }
                            SetDefFormIndP2();
                        }
                        else if (GameInput.Horizontal_2.GetAxis() < -0.5f) {
                            StartCoroutine(SetSwitchDelayP2());
                            if (playScriptP2.currentFormation == 0) {
                                playScriptP2.SelectFormation16();
                            }
                            else if (playScriptP2.currentFormation == 1) {
                                playScriptP2.SelectFormation9();
                            }
                            else if (playScriptP2.currentFormation == 2) {
                                playScriptP2.SelectFormation10();
                            }
                            else if (playScriptP2.currentFormation == 3) {
                                playScriptP2.SelectFormation11();
                            }
                            else if (playScriptP2.currentFormation == 4) {
                                playScriptP2.SelectFormation12();
                            }
                            else if (playScriptP2.currentFormation == 5) {
                                playScriptP2.SelectFormation13();
                            }
                            else if (playScriptP2.currentFormation == 6) {
                                playScriptP2.SelectFormation14();
                            }
                            else if (playScriptP2.currentFormation == 7) {
                                playScriptP2.SelectFormation15();
                            }
                            SetDefFormIndP2();
                        }
                    }
                }
                // Player two's picks use the same button layout; this block does not touch
                // playSelectedWithCont.
                if (!hudButtons.activeInHierarchy) {
                    if (GameInput.LBump_2.GetPressed()) {
                        playScriptP2.SelectPlay1();
                    }
                    else if (GameInput.Y_2.GetPressed()) {
                        playScriptP2.SelectPlay2();
                    }
                    else if (GameInput.RBump_2.GetPressed()) {
                        playScriptP2.SelectPlay3();
                    }
                    if (playScriptP2.playBtn1.activeInHierarchy) {
                        if (GameInput.X_2.GetPressed()) {
                            playScriptP2.SelectPlay4();
                        }
                        else if (GameInput.A_2.GetPressed()) {
                            playScriptP2.SelectPlay5();
                        }
                        else if (GameInput.B_2.GetPressed()) {
                            playScriptP2.SelectPlay6();
                        }
                    }
                }
            }
        }
        else {
            // Live play, with no menu or play screen showing: mainScript.userOnOffense decides the
            // acting pad, pad one when the user is on offense and pad two otherwise. B opens the
            // audible panel while its button is shown.
            if (GameInput.B_1.GetPressed() && audibleBtn.activeInHierarchy && mainScript.userOnOffense) {
                if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
                    // In two-player mode the audible panel is moved under that player's play
                    // frame. Player 2's branch below always does this.
                    audibleScript.audibleBG.transform.localPosition = new Vector3(playScript.playsUIFrame.transform.localPosition.x, -29, 0);
                }
                audibleScript.ShowAudibles();
            }
            else if (GameInput.B_2.GetPressed() && audibleBtn.activeInHierarchy && !mainScript.userOnOffense) {
                audibleScript.audibleBG.transform.localPosition = new Vector3(playScriptP2.playsUIFrame.transform.localPosition.x, -29, 0);
                audibleScript.ShowAudibles();
            }
            // Y toggles receiver selection for the hot route on the offensive side's pad.
            if (GameInput.Y_1.GetPressed() && hotRouteScript.hotRouteBtn.activeInHierarchy && mainScript.userOnOffense){
                hotRouteScript.ToggleRecSelect();
            }
            else if (GameInput.Y_2.GetPressed() && hotRouteScript.hotRouteBtn.activeInHierarchy && !mainScript.userOnOffense){
                hotRouteScript.ToggleRecSelect();
            }
            // While a receiver is being chosen, the first match in this order wins: left stick
            // left, up or right gives routes 0–2; right stick left, up or right gives routes 3–5;
            // X gives route 6 only while blockBtn is shown. Down on either stick does nothing.
            if (hotRouteScript.selectingHTRec){
                if (mainScript.userOnOffense) {
                    if (hotRouteScript.hotRoutesHolder.activeInHierarchy){
                        if (GameInput.Horizontal_1.GetAxis() < -0.5f){
                            hotRouteScript.SelectHotRoute(0);
                        }
                        else if (GameInput.Vertical_1.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(1);
                        }
                        else if (GameInput.Horizontal_1.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(2);
                        }
                        else if (GameInput.RightStickHorizontal_1.GetAxis() < -0.5f){
                            hotRouteScript.SelectHotRoute(3);
                        }
                        else if (GameInput.RightStickVertical_1.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(4);
                        }
                        else if (GameInput.RightStickHorizontal_1.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(5);
                        }
                        else if (GameInput.X_1.GetPressed() && hotRouteScript.blockBtn.activeInHierarchy){
                            hotRouteScript.SelectHotRoute(6);
                        }
                    }	
                    // Receivers 0–4 map to LB, X, A, B and RB, each only while its select button
                    // is active. This chain is separate from the route chain, so X can act in both
                    // in the same frame.
                    if (GameInput.LBump_1.GetPressed() && hotRouteScript.selectRecBtns[0].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(0);
                    }
                    else if (GameInput.X_1.GetPressed() && hotRouteScript.selectRecBtns[1].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(1);
                    }
                    else if (GameInput.A_1.GetPressed() && hotRouteScript.selectRecBtns[2].activeInHierarchy){
                        hotRouteScript.ShowRoutesOnRec(2);
                    }
                    else if (GameInput.B_1.GetPressed() && hotRouteScript.selectRecBtns[3].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(3);
                    }
                    else if (GameInput.RBump_1.GetPressed() && hotRouteScript.selectRecBtns[4].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(4);
                    }
                }
                else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
                    if (hotRouteScript.hotRoutesHolder.activeInHierarchy){
                        if (GameInput.Horizontal_2.GetAxis() < -0.5f){
                            hotRouteScript.SelectHotRoute(0);
                        }
                        else if (GameInput.Vertical_2.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(1);
                        }
                        else if (GameInput.Horizontal_2.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(2);
                        }
                        else if (GameInput.RightStickHorizontal_2.GetAxis() < -0.5f){
                            hotRouteScript.SelectHotRoute(3);
                        }
                        else if (GameInput.RightStickVertical_2.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(4);
                        }
                        else if (GameInput.RightStickHorizontal_2.GetAxis() > 0.5f){
                            hotRouteScript.SelectHotRoute(5);
                        }
                        else if (GameInput.X_2.GetPressed() && hotRouteScript.blockBtn.activeInHierarchy){
                            hotRouteScript.SelectHotRoute(6);
                        }
                    }	
                    if (GameInput.LBump_2.GetPressed() && hotRouteScript.selectRecBtns[0].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(0);
                    }
                    else if (GameInput.X_2.GetPressed() && hotRouteScript.selectRecBtns[1].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(1);
                    }
                    else if (GameInput.A_2.GetPressed() && hotRouteScript.selectRecBtns[2].activeInHierarchy){
                        hotRouteScript.ShowRoutesOnRec(2);
                    }
                    else if (GameInput.B_2.GetPressed() && hotRouteScript.selectRecBtns[3].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(3);
                    }
                    else if (GameInput.RBump_2.GetPressed() && hotRouteScript.selectRecBtns[4].activeInHierarchy) {
                        hotRouteScript.ShowRoutesOnRec(4);
                    }
                }
            }
        }
	}

    /// <summary>
    /// The panel is matched by reference; a PlaySelection that is neither panel is ignored.
    /// </summary>
    public void SetOffFormIndIni(PlaySelection p) {
        if (p == playScript) {
            SetOffFormInd();
        }
        else if (p == playScriptP2) {
            SetOffFormIndP2();
        }
    }

    /// <summary>
    /// Same dispatch as the offensive version, using the defensive table.
    /// </summary>
    public void SetDefFormIndIni(PlaySelection p) {
        if (p == playScript) {
            SetDefFormInd();
        }
        else if (p == playScriptP2) {
            SetDefFormIndP2();
        }
    }

    /// <summary>
    /// Example: currentFormation 0 on offense moves the indicator to (-330, 205, 0).
    /// </summary>
    public void SetOffFormInd() {
        formIndicator.transform.localPosition = new Vector3(offFormLocs[playScript.currentFormation], 205, 0);
    }

    /// <summary>
    /// Uses player one's panel but the defensive table; example: index 7 gives x 328.
    /// </summary>
    public void SetDefFormInd() {
        formIndicator.transform.localPosition = new Vector3(defFormLocs[playScript.currentFormation], 205, 0);
    }

    /// <summary>
    /// Player two uses the same table with its own indicator.
    /// </summary>
    public void SetOffFormIndP2() {
        formIndicatorP2.transform.localPosition = new Vector3(offFormLocs[playScriptP2.currentFormation], 205, 0);
    }

    public void SetDefFormIndP2() {
        formIndicatorP2.transform.localPosition = new Vector3(defFormLocs[playScriptP2.currentFormation], 205, 0);
    }

    /// <summary>
    /// Only started after allowFormSwitch has been seen as true, and both branches check it, so at
    /// most one delay per player runs at a time.
    /// </summary>
    IEnumerator SetSwitchDelay() {
        allowFormSwitch = false;
        yield return new WaitForSeconds(formSwitchWaitTime);
        allowFormSwitch = true;
    }

    IEnumerator SetSwitchDelayP2() {
        allowFormSwitchP2 = false;
        yield return new WaitForSeconds(formSwitchWaitTime);
        allowFormSwitchP2 = true;
    }

    //Shows or hides controller button tips for in game and pre-match screens
    void ShowAllControllerBtns() {
        // An empty array does nothing; every element must be assigned.
        for (int i = 0; i < controllerBtns.Length; i++) {
            controllerBtns[i].SetActive(true);
        }
    }

    void HideAllControllerBtns() {
        for (int i = 0; i < controllerBtns.Length; i++) {
            controllerBtns[i].SetActive(false);
        }
    }
}
