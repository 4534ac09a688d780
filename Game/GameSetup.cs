/*
 * Runs one football match as a singleton: it builds both rosters, lays out each play from the play
 * tables, reads input, steps the play, and settles down, distance, score and possession. setPlay
 * pairs the chosen plays for setupPlay, and the snap comes from Update input or the AI_SnapBall
 * coroutine. FixedUpdate then runs throws, handoffs, kicks, scoring and the clock until endPlay,
 * spots the ball afterwards and calls cleanUpPlay. Positions are z values with 24 units to 50
 * yards, and each side attacks toward 48. Most methods branch on shared flags such as playActive,
 * checkForEnd, userOnOffense, turnover and ballState, so every call must keep them in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSetup : MonoBehaviour {
	
	/// <summary>
	/// Thirty players per side are created from roster rows 1 to 30 into indexes 0 to 29. The 31st
	/// slot stays empty, which is why deactivatePlayers stops one short of Length. userScriptRef
	/// and compScriptRef hold the PlayerAI of the same index.
	/// </summary>
	private GameObject[] userTeam, compTeam;
	/// <summary>
	/// The 11 players on the field for the current play, in formation order, rebuilt by setupPlay
	/// unless the play is an audible. Slot numbers carry fixed roles in this class: 5 is the
	/// quarterback or holder, 6 the kicker or punter on kicking plays, 9 the deep returner, and 6
	/// to 10 the receivers searched on passes. The script lists use the same order.
	/// </summary>
	public List<GameObject> curUserPlayers, curCompPlayers;
	public PlayerAI[] userScriptRef, compScriptRef;
	public List<PlayerAI> curUserScriptRef, curCompScriptRef;
	public GameObject playerPrefab, football;
	
	public Texture[] endZoneGraphics;
	public GameObject endZone1, endZone2;
	
	public LandingSpotScript landingSpotScript;
	
	public GameObject userPlayer, userPlayerP2;
	/// <summary>
	/// turnSmoothing is the Quaternion.Lerp rate used by setRotation. speedDampTime is the damping
	/// time passed to Animator.SetFloat when the controlled player starts moving.
	/// </summary>
	private float userPlayerSpeed, turnSmoothing = 15f, speedDampTime = 0.1f, userPlayerSpeedP2;
	private bool userSprint, userSprintP2;
	private PlayerAI userPlayerScript, userPlayerScriptP2;
	
	public GameObject ballHolder;
	public PlayerAI ballHolderScript;
	private Transform ballHolderHand;
	private Animator ballHolderAnim, anim, animP2;
	
	/// <summary>
	/// Ball phase code, mirrored into ballAnim's BallState parameter each time it changes. 0 is set
	/// at setup and after a field goal is judged, 1 means held, 2 a pass in the air, 3 a handoff
	/// toss, 4 dead after an incompletion or out of bounds, 5 kicked, and 6 loose on the ground.
	/// </summary>
	public int ballState;
	public Animator ballAnim;
	
	public int totalRunPlays, totalPassPlays, conseqRunPlays, conseqPassPlays;
	public int compTotalRunPlays, compTotalPassPlays, compConseqRunPlays, compConseqPassPlays;
	public int uPassYards, uRushYards, cPassYards, cRushYards;
	public int uSacks, cSacks, uTurnovers, cTurnovers;
	
	public int userSacks, userInts, userSacksP2, userIntsP2;
	
	/// <summary>
	/// The bone the held ball is parented to. Update swaps it between the hand and the arm
	/// according to the carrier's Speed parameter.
	/// </summary>
	private BallPos ballPosition;
	
	private bool bulletPass;
	private int userPlayerIndex, userPlayerIndexP2;
	
	public SollaNexScript axisScript;
	
	private int compReceiver;
	public bool onsideKick;
	
	private enum BallPos {
		hand,
		arm
	}
	
	private bool savedFlip;
	
	public int samePlayCounter;
	
	public Texture[] jerseyNumbers;
	public Material[] faceSkins, bodySkins;
	public int userTeamIndex, compTeamIndex = 1;
	
	private short[,] currentPlay;
	
	private bool ballOnTee;
	
	public GameObject[] timeouts;
	public int userTimeouts, compTimeouts;
	
	public SidelineManager homeSideline, awaySideline;
	/// <summary>
	/// Set at the end of the first half to computer score minus user score. At the final whistle, a
	/// value of 21 or more with the user winning earns achievement 12.
	/// </summary>
	private int halftimeMargin;
	
	/// <summary>
	/// Physics steps since setup while playActive, incremented once per FixedUpdate. At the 0.02 s
	/// step the clock assumes, 50 steps make one second, so the cues at 5, 50 and 200 fall at 0.1,
	/// 1 and 4 seconds.
	/// </summary>
	public int playTimer;
	/// <summary>
	/// Physics steps since endPlay reset this to 0. FixedUpdate spots the ball at 30 and calls
	/// cleanUpPlay at 115. Awake starts it at 1000 so neither step can match before the first play
	/// ends.
	/// </summary>
	public int afterPlayTimer;
	public bool playActive;
	public bool pausedPlay;
	
	public GameObject ball;
	public BallScript ballScript;
	public KickControlScript kickScript;
	public GameObject kickControlBG;
	
	/// <summary>
	/// ballOn is the z of the line of scrimmage and ballOnHash its x. Since 24 units make 50 yards,
	/// the kickoff spot 16.8 reads as the 35, and a first down 4.8 units on is 10 yards.
	/// </summary>
	public float ballOn, ballOnHash, firstDown;
	private float tempBallPos;
	/// <summary>
	/// Down number 1 to 4. cleanUpPlay increments it first, so 5 there means a failed fourth down
	/// and a change of possession.
	/// </summary>
	public int down;
	public PlayType playType;
	public bool ballThrown, userOnOffense, userIsHomeTeam;
	
	public HashIDs hash;
	public Plays plays;
	
	public TeamRosterScript teamRosterScript;
	
	public CameraMovement cameraScript;
	private bool mouseDown;
	
	public Vector3 passDestination;
	public GameObject handOffTarget, passDestAnim, landingSpot;
	private int handOffTargetIndex;
	public bool allowSnap, convergeOnBall;
	/// <summary>
	/// For run plays, the playTimer step at which handOffBall runs, taken from the play header; the
	/// handoff animation starts 5 steps earlier. Other play types set -1 so the run branch never
	/// matches.
	/// </summary>
	private int allowThrowAt;
	
	public GameObject passTarget;
	
	/// <summary>
	/// turnover is set by setTurnover when the defending side gains the ball. runningPat is true
	/// for the conversion try after a touchdown, from cleanUpPlay until changePossession clears it.
	/// </summary>
	public bool turnover, runningPat;
	
	public GameObject lineOfScrimmage, firstDownLine;
	public Transform lineOfScrimTrans, firstDownTrans;
	
	private PlayEndType playEndType;
	
	public bool throwStarted;
	
	public int difficulty;
	
	/// <summary>
	/// Gate for pre-snap input. setPlay sets it to -10 and Update counts it up while it is below
	/// 99, so the input window (1 to 99) opens 11 frames after a play is chosen. cleanUpPlay and
	/// Awake set 101, which Update never increments, so input stays shut until the next setPlay.
	/// </summary>
	private int UIVisibleTimer;
	
	public bool playOver;
	
	public int fumbleTimer;
	
	private int quarter;
	
	private Vector3 armPosition, handPosition;
	private Quaternion armRotation, handRotation;
	
	public ModManager modManager;
	
	public AudioPool audioPool;
	
	public PlaySelection playsSelection, playsSelectionP2;
	
	public AudibleScript audibleSelection;
	public HotRouteScript hotRouteScript;
	
	public HUDScript hudScript;
	
	public UILabel lblYardline, downAndDist, clock, lblHomeScore, lblAwayScore;
	private UILabel lblUserScore, lblCompScore;
	public Transform yardlineArrow;
	
	public GameObject HUD;
	private bool runClock;
	/// <summary>
	/// Elapsed seconds in the current half, advanced by 0.02 per physics step while runClock is
	/// set. The displayed time is gameLength minus its ceiling.
	/// </summary>
	public float clockTimer;
	
	/// <summary>
	/// Remaining seconds recorded by endPlay when the clock keeps running between plays.
	/// FixedUpdate stops the clock once remaining drops more than 10 below this value, so a play
	/// ending at 240 lets the clock run down to 229.
	/// </summary>
	private int gameLength, endOfPlayTimer;
	
	public int userScore, compScore;
	
	public Transform nameHolder, nameHolderP2, playerTxtTrans, playerTxtP2Trans;
	public UILabel playerTxt, playerTxtP2;
	
	private bool dayGame;
	
	public Material daySkybox, nightSkybox, overcastSkybox;
	
	public GameObject rainFX, snowFX;
	public GameObject fgNets, fgUprights;
	public GameObject tee;
	public GameObject passCircle;
	public GameObject stadium;
	
	public Transform passCircleTrans;
	
	/// <summary>
	/// Static handle so other scripts can reach the match without a reference. Awake keeps the
	/// first instance.
	/// </summary>
	public static GameSetup self;
	
	public TeamUniformSelector uniformSelector;
	
	/// <summary>
	/// savedOffPlay is the computer's offence, chosen in cleanUpPlay before the user picks a
	/// defence. In player-versus-player, savedPlay holds whichever side picked first and
	/// savedDefPlay holds the defence reused for audibles. In single player, savedPlay feeds
	/// samePlayCounter.
	/// </summary>
	private short[][] savedOffPlay, savedDefPlay, savedPlay;
	
	/// <summary>
	/// Per-player stats indexed by PlayerAI.statsIndex: offensive tallies have 8 entries and
	/// defensive ones 14. Every write in this class checks statsIndex against the array length
	/// first. The P2 arrays below track the computer-side team.
	/// </summary>
	public int[] rushes, rushYards, receptions, recYards, tds, tackles, sacks, knockdowns, ints, fumRec;
	public int qbComp, qbAtt, qbTDs, qbInts;
	
	public int[] rushesP2, rushYardsP2, receptionsP2, recYardsP2, tdsP2, tacklesP2, sacksP2, knockdownsP2, intsP2, fumRecP2;
	public int qbCompP2, qbAttP2, qbTDsP2, qbIntsP2;
	
	/// <summary>
	/// checkForEnd is true from cleanUpPlay until snapBall, the stretch in which the end-of-half
	/// test runs and timeouts reopen play selection; while it is false, FixedUpdate's after-play
	/// branch runs. The user and the computer share timeoutCalled, while P2 has its own flag.
	/// setupPlay clears both.
	/// </summary>
	private bool checkForEnd, timeoutCalled, timeoutCalledP2;
	// The computer's pending snap, so a timeout can stop it.
	private IEnumerator aiSnap;
	
	/// <summary>
	/// extendTime is set when a touchdown ends at 0:00 so that the conversion is still played.
	/// changePossession clears it.
	/// </summary>
	public bool getBallAtHalf, extendTime;
	
	public ShowMessageScript showMessageScript;
	
	public bool soundOn, announcerOn;
	
	public PlayerAI testPlayer;
	
	/// <summary>
	/// While fumbleOcc is set, the after-play spot gives no yardage credit. setupPlay clears it.
	/// </summary>
	public bool showedOneMinWarn, fumbleOcc;
	
	public QBAudioScript qbAudioScript;
	
	public SceneFadeScript fadeScript;
	
	private bool allowShifts;
	
	public AnnouncerScript announcerScript;
	
	/// <summary>
	/// Net amount addScore has added to difficulty as catch-up help. It is kept between -5 and 5
	/// and undone once the trailing side takes the lead.
	/// </summary>
	private int dynamicDif;
	
	/// <summary>
	/// Each instruction panel is shown at most once per match.
	/// </summary>
	private bool shownIns1, shownIns2;
	
	public bool playSelectedOff, playSelectedDef;
	/// <summary>
	/// savedRunClock keeps the clock state while the first player-versus-player pick pauses it.
	/// mouseToThrow records whether a controller user started the throw with the mouse, so that the
	/// matching release clears bulletPass.
	/// </summary>
	private bool savedRunClock, mouseToThrow;
	
	/// <summary>
	/// Equal to difficulty except in coach mode, where it becomes difficulty / 3 + 1 in integer
	/// maths, so 7 becomes 3. The computer's kicking and passing read this value.
	/// </summary>
	public int userDifficulty;
	
	public bool forceQBScamble;
	
	/// <summary>
	/// Slots the user and P2 take over on defence after setupPlay. Awake sets both to 0 and nothing
	/// here changes them.
	/// </summary>
	private int savedUserPlayer, savedCompPlayer;
	
	/// <summary>
	/// Reads the match settings from PersistentData, resets every counter, picks the sky and
	/// weather, then builds both teams and the HUD. The order matters: setFirstDown must run before
	/// setYardline, which reads firstDown and the first-down line's visibility. The teams must
	/// exist before hudScript.SetNamesAndNumbers and deactivatePlayers run.
	/// </summary>
	private void Awake() {
		//We use this to allow other scripts to reference this GameSetup (singleton) easier.
		if (self == null) {
			self = this;	
		}
		else if (self != this)
			Destroy(gameObject);
		
		allowShifts = false;
		
		savedUserPlayer = savedCompPlayer = 0;
		
		// This cap applies to Update. The clock in FixedUpdate adds a fixed 0.02 per physics step
		// instead of reading the timestep, so game time assumes a 0.02 s fixed step.
		Application.targetFrameRate = 80;
		Destroy(GameObject.FindGameObjectWithTag("PersistentSound"));
		
		userTeamIndex = PersistentData.pd.userTeamIndex;
		compTeamIndex = PersistentData.pd.compTeamIndex;
		
		difficulty = PersistentData.pd.difficulty;
		
		userDifficulty = difficulty;
		
		// Coach mode shows the camera button and scales userDifficulty down; every other mode
		// hides the camera button.
		if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode) {
			userDifficulty = difficulty / 3 + 1;
		}
		else {
			hudScript.cameraTypeBtn.SetActive(false);
		}
		
		//Set the skybox here
		if (PersistentData.pd.gameType == GameType.SeasonMode && PersistentData.pd.seasonWeek > 12) { 
			// Season weeks after 12 use the night sky. StartGameIntro treats the same weeks as
			// playoff rounds.
			RenderSettings.skybox = nightSkybox;
		}
		else {
			RenderSettings.skybox = daySkybox;
		}
		
		// wType is 0 to 9. In season mode, 0 gives snow and 1 or 2 give rain, each with the
		// overcast sky and fog replacing the sky chosen above, so snow has a 10% chance and rain
		// 20%. Quick matches always turn fog off.
		int wType = Random.Range(0, 10);
		
		if (PersistentData.pd.gameType == GameType.SeasonMode && wType < 3) {
			RenderSettings.skybox = overcastSkybox;
			if (wType == 0) {
				snowFX.SetActive(true);
				RenderSettings.fog = true;
			}
			else {
				rainFX.SetActive(true);
				RenderSettings.fog = true;
			}
		}
		else {
			RenderSettings.fog = false;
		}
		
		// The arrays hold 31 slots although only 30 players are created; see the note on userTeam.
		userTeam = new GameObject[31];
		compTeam = new GameObject[31];
		userScriptRef = new PlayerAI[31];
		compScriptRef = new PlayerAI[31];
		
		curUserPlayers = new List<GameObject>();
		curCompPlayers = new List<GameObject>();
		curUserScriptRef = new List<PlayerAI>();
		curCompScriptRef = new List<PlayerAI>();
		
		rushes = new int[8]; 
		rushYards = new int[8]; 
		receptions = new int[8]; 
		recYards = new int[8]; 
		tds = new int[8];
		tackles = new int[14]; 
		sacks = new int[14]; 
		knockdowns = new int[14]; 
		ints = new int[14]; 
		fumRec = new int[14];
		
		qbComp = 0; qbAtt = 0; qbTDs = 0; qbInts = 0;
		
		rushesP2 = new int[8]; 
		rushYardsP2 = new int[8]; 
		receptionsP2 = new int[8]; 
		recYardsP2 = new int[8]; 
		tdsP2 = new int[8];
		tacklesP2 = new int[14]; 
		sacksP2 = new int[14]; 
		knockdownsP2 = new int[14]; 
		intsP2 = new int[14]; 
		fumRecP2 = new int[14];
		
		qbCompP2 = 0; qbAttP2 = 0; qbTDsP2 = 0; qbIntsP2 = 0;
		
		uPassYards = 0; uRushYards = 0; cPassYards = 0; cRushYards = 0;
		uSacks = 0; cSacks = 0; uTurnovers = 0; cTurnovers = 0;
		
		userSacks = 0; userInts = 0; userSacksP2 = 0; userIntsP2 = 0;
		
		// Three timeouts each. The timeouts icons hold the user's at indexes 0 to 2 and the
		// computer's at 3 to 5, matching the indexes callTimeout hides.
		userTimeouts = 3; compTimeouts = 3;
		extendTime = false; timeoutCalled = false; timeoutCalledP2 = false;
		soundOn = true; announcerOn = true; fumbleOcc = false;
		
		dynamicDif = 0;
		shownIns1 = false; shownIns2 = false;
		userSprintP2 = false; userSprint = false;
		
		// ballOn 16.8 is the kickoff spot, the 35-yard line (16.8 / 24 * 50).
		samePlayCounter = 0; ballOn = 16.8f; ballOnHash = 0f;
		playActive = false; runClock = false; savedRunClock = false;
		ballOnTee = false; userOnOffense = true;
		// UIVisibleTimer at 101 keeps pre-snap input closed until the first setPlay.
		// afterPlayTimer at 1000 keeps the after-play triggers from firing before the first
		// endPlay.
		UIVisibleTimer = 101; afterPlayTimer = 1000; allowSnap = true; runningPat = false;
		// gameLength is the number of seconds per half. quarter below counts halves, with 2 as the
		// last.
		clockTimer = 0f; gameLength = 300;
		
		totalRunPlays = 0; totalPassPlays = 0; 
		conseqRunPlays = 0; conseqPassPlays = 0;
		compTotalRunPlays = 0; compTotalPassPlays = 0; 
		compConseqRunPlays = 0; compConseqPassPlays = 0;
		
		userScore = 0; compScore = 0; 
		quarter = 1; userIsHomeTeam = PersistentData.pd.userIsHome; playOver = false;
		
		checkForEnd = true; showedOneMinWarn = false;
		
		// Local offsets and rotations the held ball takes when Update parents it to the arm or the
		// hand bone.
		armPosition = new Vector3(0.0001f, 0.00005f, 0.00075f);
		handPosition = new Vector3(0.00025f, 0.00065f, 0.0006f);
		armRotation = Quaternion.Euler(277, 223, 230);
		handRotation = Quaternion.Euler(0, 295, 206);
		
		playSelectedDef = playSelectedOff = false;
		
		// The user's score always goes to the home label and the computer's to the away label,
		// whichever side is actually home.
		lblUserScore = lblHomeScore;
		lblCompScore = lblAwayScore;
		
		setFirstDown();
		setYardline();
		
		// Both end zones show the home team's graphic.
		if (userIsHomeTeam) {
			endZone1.renderer.material.mainTexture = endZoneGraphics[userTeamIndex];
			endZone2.renderer.material.mainTexture = endZoneGraphics[userTeamIndex];
		}
		else {
			endZone1.renderer.material.mainTexture = endZoneGraphics[compTeamIndex];
			endZone2.renderer.material.mainTexture = endZoneGraphics[compTeamIndex];
		}
		
		// Places the ball half a unit beyond ballOn for the opening kickoff. cleanUpPlay later
		// puts it at ballOnHash + 0.1 and ballOn.
		ballScript.trans.position = new Vector3(ballOnHash, 0f, ballOn+0.5f);
		cameraScript.init();
		if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode) {
			cameraScript.SetCameraType(CameraType.Coach);
		}
		else {
			cameraScript.SetCameraType(CameraType.Normal);
		}
		cameraScript.setNewCamPos(ballOn);
		hudScript.SetLogos(userTeamIndex, compTeamIndex);
		
		// All 60 players are created now and hidden. setupPlay activates only the 22 used in each
		// play.
		CreateUserTeam();
		CreateCompTeam();
		hudScript.SetNamesAndNumbers();
		deactivatePlayers();
		
		StartCoroutine(StartGameIntro());
		
		// Player-versus-player splits play selection into two panels mirrored about x 0 by
		// negating plPos. Narrower screens shrink them: at 1600 pixels wide the scale is 0.79,
		// with panels at x -320 and +320. Below 1280 pixels the HUD also moves.
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
			
			Vector3 plScale = new Vector3(1f, 1f, 1f);
			float plPos = -440, playsBGY = 0;
			
			if (Screen.currentResolution.width < 1280) {
				plScale = new Vector3(0.64f, 0.64f, 0.64f);
				plPos = -260;
				playsBGY = -15;
				HUD.transform.localPosition = new Vector3(-6, -340, 0);
			} 
			else if (Screen.currentResolution.width < 1920) {
				plScale = new Vector3(0.79f, 0.79f, 0.79f);
				plPos = -320;
				playsBGY = -6;
			}
			
			audibleSelection.audibleBG.transform.localScale = plScale;
			
			playsSelection.playsBG.transform.localPosition = new Vector3(plPos, -40, 0);
			playsSelection.playsUIFrame.transform.localPosition = new Vector3(plPos, playsBGY, 0);
			playsSelection.playsBG.transform.localScale = plScale;
			playsSelection.playsUIFrame.transform.localScale = plScale;
			
			playsSelectionP2.playsBG.transform.localPosition = new Vector3(plPos * -1, -40, 0);
			playsSelectionP2.playsUIFrame.transform.localPosition = new Vector3(plPos * -1, playsBGY, 0);
			playsSelectionP2.playsBG.transform.localScale = plScale;
			playsSelectionP2.playsUIFrame.transform.localScale = plScale;
		}
		else {
			playsSelection.playsBG.transform.localPosition = new Vector3(0, -40, 0);
			playsSelection.playsUIFrame.transform.localPosition = Vector3.zero;
		}
		
		modManager.Init();
	}
	
	/// <summary>
	/// Waits 1.5 s after Awake starts it before the announcer's opening clip. Quick matches always
	/// use the normal intro.
	/// </summary>
	private IEnumerator StartGameIntro () {
		yield return new WaitForSeconds(1.5f);
		if (PersistentData.pd.gameType == GameType.QuickMatch) {
			announcerScript.PlayGameIntro();
		}
		else {
			if (PersistentData.pd.seasonWeek > 12) {
				// Playoff weeks 13 to 15 play the intros of rounds 1 to 3.
				announcerScript.PlayPlayoffIntro(PersistentData.pd.seasonWeek - 12);
			}
			else {
				announcerScript.PlayGameIntro();
			}
		}
	}
	
	public AudioPool GetAudioPool() {
		return audioPool;
	}
	
	/// <summary>
	/// Creates the user's 30 players from roster rows 1 to 30, skipping row 0, and dresses them in
	/// the uniform set for their home or away role. The name columns are used as follows: 0 and 1
	/// go to init as names, 2 is a 1-based face index, 3 a 1-based jersey number, and 4 and 5 are
	/// parsed to integers for init. The jerseys taken are then kept off the user's sideline extras.
	/// </summary>
	public void CreateUserTeam() {
		
		short[,] attr = teamRosterScript.GetTeamStats(userTeamIndex);
		string[,] names = teamRosterScript.GetTeamNames(userTeamIndex);
		
		int sIndex;
		// The user's team takes uniform set 1 when home and 0 when away. CreateCompTeam takes the
		// other set, so the two sides use opposite sets.
		if (userIsHomeTeam) { sIndex = 1; } else { sIndex = 0; }
		Uniform uniform = uniformSelector.GetUniformsForTeam(PersistentData.pd.userTeamIndex, sIndex);
		
		bool[] jerseysUsed = new bool[99];
		
		for (int i = 1; i < userTeam.Length; i++) {
			
			userTeam[i-1] = Instantiate(playerPrefab) as GameObject;
			
			// Jersey number n selects jerseyNumbers[n - 1] and marks slot n - 1 as used, so
			// numbers must lie in 1 to 99; number 23 uses index 22.
			int jerseyIndex = int.Parse(names[i,3])-1;
			
			jerseysUsed[jerseyIndex] = true;
			
			userScriptRef[i-1] = userTeam[i-1].GetComponent<PlayerAI>();
			
			userScriptRef[i-1].init(attr[i,0], attr[i,1], attr[i,2], attr[i,3], attr[i,4], attr[i,5], attr[i,6], attr[i,7], attr[i,8], 
				attr[i,9], attr[i,10], attr[i,11], attr[i,12], attr[i, 13], attr[i,14], attr[i,15], int.Parse(names[i,3]), names[i,0], names[i,1],
				int.Parse(names[i, 4]), int.Parse(names[i, 5]));
					
			userScriptRef[i-1].SetReferences(this);
			userScriptRef[i-1].onUserTeam = true;
			
			userScriptRef[i-1].uniManager.ApplyUniform(uniform);
			userScriptRef[i-1].uniManager.SetNumber(jerseyNumbers[jerseyIndex]);
			
			// Face index 1 picks faceSkins[0] and bodySkins[0]. Face, neck and body all use the
			// same index into the two arrays.
			int faceIndex = int.Parse(names[i,2])-1;
			userScriptRef[i-1].faceRend.material = faceSkins[faceIndex];
			userScriptRef[i-1].neckRend.material = bodySkins[faceIndex];
			userScriptRef[i-1].bodyRend.material = bodySkins[faceIndex];
			
			// Maps roster row to stats slot: rows 2 to 16 give 0 to 14, and rows 17 to 30 give 0
			// to 13. For example, row 10 uses 8 and row 20 uses 3; row 1 gives -1.
			if (i < 17) { userScriptRef[i-1].statsIndex = i-2; }
			else { userScriptRef[i-1].statsIndex = i - 17; }
		}
		
		// Dresses the sideline extras with random faces (0 to 4) and unused jersey numbers. The
		// loop runs over homeSideline.players.Length for either sideline, so awaySideline needs at
		// least as many players.
		for (int i = 0; i < homeSideline.players.Length; i++) {
			
			// Random.Range with integers excludes the maximum, so the start is 0 to 97; the probe
			// below can still reach 98.
			int index = Random.Range(0, 98);
			
			// Linear probe for a free jersey, wrapping from past 98 back to 0. It ends because the
			// roster marks at most 30 of the 99 slots. Picks made here are not marked, so extras
			// can repeat each other's numbers.
			while (jerseysUsed[index]) {
				index++;
				if (index > 98) { index = 0; }
			}
			
			int faceIndex = Random.Range(0, 5);
			
			if (userIsHomeTeam) {
				homeSideline.players[i].faceRend.material = faceSkins[faceIndex];
				homeSideline.players[i].neckRend.material = bodySkins[faceIndex];
				homeSideline.players[i].bodyRend.material = bodySkins[faceIndex];
				
				homeSideline.players[i].uniManager.ApplyUniform(uniform);
				homeSideline.players[i].uniManager.SetNumber(jerseyNumbers[index]);
			}
			else {
				awaySideline.players[i].faceRend.material = faceSkins[faceIndex];
				awaySideline.players[i].neckRend.material = bodySkins[faceIndex];
				awaySideline.players[i].bodyRend.material = bodySkins[faceIndex];
				
				awaySideline.players[i].uniManager.ApplyUniform(uniform);
				awaySideline.players[i].uniManager.SetNumber(jerseyNumbers[index]);
			}
		}
	}
	
	/// <summary>
	/// Same construction as CreateUserTeam for the computer's team, with the opposite uniform set,
	/// onUserTeam false and the sideline roles swapped. The loop bound reads userTeam.Length, which
	/// equals compTeam.Length since both are 31.
	/// </summary>
	public void CreateCompTeam() {
		
		short[,] attr = teamRosterScript.GetTeamStats(compTeamIndex);
		string[,] names = teamRosterScript.GetTeamNames(compTeamIndex);
		
		int sIndex;
		if (userIsHomeTeam) { sIndex = 0; } else { sIndex = 1; }
		Uniform uniform = uniformSelector.GetUniformsForTeam(PersistentData.pd.compTeamIndex, sIndex);
		
		bool[] jerseysUsed = new bool[99];
		
		for (int i = 1; i < userTeam.Length; i++) {
			
			compTeam[i-1] = Instantiate(playerPrefab) as GameObject;
			
			int jerseyIndex = int.Parse(names[i,3])-1;
			
			jerseysUsed[jerseyIndex] = true;
			
			compScriptRef[i-1] = compTeam[i-1].GetComponent<PlayerAI>();
			
			compScriptRef[i-1].init(attr[i,0], attr[i,1], attr[i,2], attr[i,3], attr[i,4], attr[i,5], attr[i,6], attr[i,7], attr[i,8], 
				attr[i,9], attr[i,10], attr[i,11], attr[i,12], attr[i, 13], attr[i,14], attr[i,15], int.Parse(names[i,3]), names[i,0], names[i,1],
				int.Parse(names[i, 4]), int.Parse(names[i, 5]));
					
			compScriptRef[i-1].SetReferences(this);
			compScriptRef[i-1].onUserTeam = false;
			
			compScriptRef[i-1].uniManager.ApplyUniform(uniform);
			compScriptRef[i-1].uniManager.SetNumber(jerseyNumbers[jerseyIndex]);	
			
			int faceIndex = int.Parse(names[i,2])-1;
			compScriptRef[i-1].faceRend.material = faceSkins[faceIndex];
			compScriptRef[i-1].neckRend.material = bodySkins[faceIndex];
			compScriptRef[i-1].bodyRend.material = bodySkins[faceIndex];
			
			if (i < 17) { compScriptRef[i-1].statsIndex = i-2; }
			else { compScriptRef[i-1].statsIndex = i - 17; }
		}
		
		for (int i = 0; i < homeSideline.players.Length; i++) {
			
			int index = Random.Range(0, 98);
			
			while (jerseysUsed[index]) {
				index++;
				if (index > 98) { index = 0; }
			}
			
			int faceIndex = Random.Range(0, 5);
			
			if (userIsHomeTeam) {
				awaySideline.players[i].faceRend.material = faceSkins[faceIndex];
				awaySideline.players[i].neckRend.material = bodySkins[faceIndex];
				awaySideline.players[i].bodyRend.material = bodySkins[faceIndex];
				
				awaySideline.players[i].uniManager.ApplyUniform(uniform);
				awaySideline.players[i].uniManager.SetNumber(jerseyNumbers[index]);
			}
			else {
				homeSideline.players[i].faceRend.material = faceSkins[faceIndex];
				homeSideline.players[i].neckRend.material = bodySkins[faceIndex];
				homeSideline.players[i].bodyRend.material = bodySkins[faceIndex];
				
				homeSideline.players[i].uniManager.ApplyUniform(uniform);
				homeSideline.players[i].uniManager.SetNumber(jerseyNumbers[index]);
			}
		}
	}
	
	public void StartGame() {
	}
	
	/// <summary>
	/// Spends a timeout for "user", "comp" or "P2", but only between plays and never while the
	/// clock reads 0:00 or the 5:00 that FixedUpdate writes when a half ends. Each accepted call
	/// stops the clock, hides the icon for the timeout just spent, hides the audible, hot-route and
	/// kick controls, and stops the pending computer snap.
	/// </summary>
	public void callTimeout(string player) {
		if (!playActive && clock.text != "0:00" && clock.text != "5:00") {
			
			//Called by user
			if (!timeoutCalled && player == "user" && userTimeouts > 0) {
				
				// Once userTimeouts drops, its new value is the icon to hide: spending the first
				// of 3 hides timeouts[2].
				timeoutCalled = true;
				userTimeouts--;
				runClock = false;
			
				// Between plays the selection panels reopen and both player-versus-player picks
				// are cleared, so the sides choose again after the timeout.
				if (checkForEnd) {
					playsSelection.showPlaysUI();
					if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
						playsSelectionP2.showPlaysUI();
					playSelectedDef = false;
					playSelectedOff = false;
				}
			
				// Flip buttons are hidden on whichever panel shows offPlayGraphics entry 7 or 8,
				// checking the user's panel first.
				if (playsSelection.offPlayGraphics[7].activeInHierarchy || playsSelection.offPlayGraphics[8].activeInHierarchy) {
					playsSelection.HideFlipBtns();
				}
				else if (playsSelectionP2.offPlayGraphics[7].activeInHierarchy || playsSelectionP2.offPlayGraphics[8].activeInHierarchy) {
					playsSelectionP2.HideFlipBtns();
				}
			
				NGUITools.SetActive(timeouts[userTimeouts], false);
			
				audibleSelection.HideAudibleBtn();
				audibleSelection.HideAudibleBG();
				hotRouteScript.HideHotRouteBtn();
				hotRouteScript.HideRecSelectBtns();
				kickScript.deactivate();
			
				showMessageScript.ShowMessage("TIMEOUT");
			
				// AI_SnapBall also checks timeoutCalled when its wait ends, but stopping it here
				// cancels the wait itself.
				if (aiSnap != null) { StopCoroutine(aiSnap); }
				
			}
			//Called by computer
			else if (!timeoutCalled && player == "comp" && compTimeouts > 0 && !userOnOffense) {
				
				// The computer's branch needs the computer to have the ball (userOnOffense false).
				// Its icon index is 3 plus the remaining count, so its first timeout hides
				// timeouts[5].
				timeoutCalled = true;
				compTimeouts--;
				runClock = false;
			
				if (checkForEnd)
					playsSelection.showPlaysUI();
			
				audibleSelection.HideAudibleBtn();
				audibleSelection.HideAudibleBG();
				hotRouteScript.HideRecSelectBtns();
				hotRouteScript.HideHotRouteBtn();
			
				NGUITools.SetActive(timeouts[3 + compTimeouts], false);
			
				kickScript.deactivate();
			
				showMessageScript.ShowMessage("TIMEOUT");
				
				if (aiSnap != null) { StopCoroutine(aiSnap); }
			}
			//Called by second player using quick match
			else if (!timeoutCalledP2 && player == "P2" && compTimeouts > 0) {
				
				// P2 spends from compTimeouts but has its own flag, so P2 and the user can each
				// call one timeout per dead ball.
				timeoutCalledP2 = true;
				compTimeouts--;
				runClock = false;
			
				playSelectedDef = false;
				playSelectedOff = false;
				
				if (checkForEnd) {
					playsSelection.showPlaysUI();
					playsSelectionP2.showPlaysUI();
				}
			
				if (playsSelection.offPlayGraphics[7].activeInHierarchy || playsSelection.offPlayGraphics[8].activeInHierarchy) {
					playsSelection.HideFlipBtns();
				}
				else if (playsSelectionP2.offPlayGraphics[7].activeInHierarchy || playsSelectionP2.offPlayGraphics[8].activeInHierarchy) {
					playsSelectionP2.HideFlipBtns();
				}
			
				NGUITools.SetActive(timeouts[3 + compTimeouts], false);
			
				audibleSelection.HideAudibleBtn();
				audibleSelection.HideAudibleBG();
				hotRouteScript.HideHotRouteBtn();
				hotRouteScript.HideRecSelectBtns();
				kickScript.deactivate();
			
				showMessageScript.ShowMessage("TIMEOUT");
			
				if (aiSnap != null) { StopCoroutine(aiSnap); }
				
			}
			
		}
		
	}
	
	public void ShowMessage(string m) {
		
		showMessageScript.ShowMessage(m);
		
	}
	
	/// <summary>
	/// Puts the user on defence with kick-return plays forced. In a player-versus-player quick
	/// match, P2 gets the kickoff plays.
	/// </summary>
	public void ShowKickReturnPlays() {
		playsSelection.init();
		userOnOffense = false;
		playsSelection.SetToDefense();
		playsSelection.ForceKickReturnPlays();
		playsSelection.showPlaysUI();
		if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
			playsSelectionP2.init();
			playsSelectionP2.SetToOffense();
			playsSelectionP2.ForceKickoffPlays();
			playsSelectionP2.showPlaysUI();
		}
	}
	
	/// <summary>
	/// Puts the user on offence with kickoff plays forced. In a player-versus-player quick match,
	/// P2 gets the return plays.
	/// </summary>
	public void ShowKickoffPlays() {
		playsSelection.init();
		userOnOffense = true;
		playsSelection.SetToOffense();
		playsSelection.ForceKickoffPlays();
		playsSelection.showPlaysUI();
		if (PersistentData.pd.gameType == GameType.QuickMatch && PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
			playsSelection.init();
			playsSelectionP2.SetToDefense();
			playsSelectionP2.ForceKickReturnPlays();
			playsSelectionP2.showPlaysUI();
		}
	}
	
	/// <summary>
	/// Receives a chosen play as a jagged array: row 0 is a header, and rows 1 to 11 are per-player
	/// instructions read by setupPlay. The header entries used here are [0] play type (1 run, 2
	/// pass, 3 field goal, 4 punt, 5 kickoff), [1] handoff step, [2] handoff target slot, [3] a
	/// column into defensiveFormations, and [4] the offensive formation group. flip mirrors the
	/// play, audible swaps the offence without resetting players, and offensivePlay tells which
	/// side the chooser plays.
	/// </summary>
	public void setPlay(short[][] userPlay, bool flip, bool audible, bool offensivePlay) {
		// During a conversion try, an offensive play in group 7, which cleanUpPlay labels as the
		// punt formation, is dropped without effect.
		if (runningPat && offensivePlay && userPlay[0][4] == 7) {
			return;
		}
		// First pick in player-versus-player: the play is stored, the chooser's panel is hidden,
		// and the method returns to wait for the other side. Choosing offence first also pauses
		// the clock, saving runClock so the second pick can restore it. Audibles skip this step.
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && !audible && !playSelectedDef && !playSelectedOff) {
			
			if (offensivePlay) {
				playSelectedOff = true;
				savedRunClock = runClock;
				runClock = false;
				
				savedPlay = userPlay;
				savedFlip = flip;
				
				if (userOnOffense) { playsSelection.HidePlaysSection(); }
				else { playsSelectionP2.HidePlaysSection(); }
			}
			else {
				if (userOnOffense) { playsSelectionP2.HidePlaysSection(); }
				else { playsSelection.HidePlaysSection(); }
				playSelectedDef = true;
				savedPlay = userPlay;
			}
			
			return;
		}
		
		// Single player: with the user on offence, the defence comes from getDefPlay. With the
		// user on defence, the computer's offence was already chosen in cleanUpPlay as
		// savedOffPlay.
		if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
			if (userOnOffense) {
				// samePlayCounter counts back-to-back picks of the same play. The comparison is by
				// reference, so it matches the same table entry, and audibles reset it.
				if (savedPlay == userPlay && !audible) { samePlayCounter++; }
				else { samePlayCounter = 0; }
				
				savedPlay = userPlay;
				setupPlay(userPlay, getDefPlay(), flip, audible);
			}
			else {
				samePlayCounter = 0;
				hudScript.HideFormationText();
				setupPlay(savedOffPlay, userPlay, false, audible);
			}
			
			//Hide user UI
			playsSelection.hidePlaysUI();
		}
		else {
			// Second player-versus-player pick: restores the clock and pairs the two plays.
			runClock = savedRunClock;
			hudScript.HideFormationText();
			if (audible) {
				// An audible replaces only the offence, keeping the stored defence and flip.
				setupPlay(userPlay, savedDefPlay, savedFlip, audible);
			}
			else if (playSelectedOff) {
				// Offence was picked first, so this call is the defence. It is kept in
				// savedDefPlay for later audibles.
				savedDefPlay = userPlay;
				setupPlay(savedPlay, userPlay, savedFlip, audible);
			}
			else {
				// Defence was picked first and sits in savedPlay, so this call is the offence.
				savedDefPlay = savedPlay;
				savedFlip = flip;
				setupPlay(userPlay, savedPlay, flip, audible);	
			}
		
			playsSelection.hidePlaysUI();
			playsSelectionP2.hidePlaysUI();
		}
		// Restarts the pre-snap input countdown; the cadence clip in Update fires 30 frames from
		// now.
		UIVisibleTimer = -10;
		
		// Audible and hot-route buttons appear only for run and pass plays (type below 3) with the
		// user on offence.
		if (userPlay[0][0] < 3 && userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
			audibleSelection.ShowAudibleBtn();
			hotRouteScript.ShowHotRouteBtn();
		}
		else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
			// && binds tighter than ||, so this reads: either the offence chose first and
			// savedPlay is a run or pass, or the defence chose first and this offensive play is a
			// run or pass.
			if (playSelectedOff && savedPlay[0][0] < 3 || playSelectedDef && userPlay[0][0] < 3) {
				audibleSelection.ShowAudibleBtn();
				hotRouteScript.ShowHotRouteBtn();
			}
			else {
				audibleSelection.HideAudibleBtn();
				hotRouteScript.HideHotRouteBtn();
				hotRouteScript.HideRecSelectBtns();
			}
		}
		else {
			audibleSelection.HideAudibleBtn();
			hotRouteScript.HideHotRouteBtn();
			hotRouteScript.HideRecSelectBtns();
		}
		
		audibleSelection.HideAudibleBG();
		
	}
	
	/// <summary>
	/// Clears the Shift parameter after the delay. snapBall also clears it for every defender at
	/// the snap.
	/// </summary>
	private IEnumerator ResetShift (Animator a, float delay) {
		yield return new WaitForSeconds(delay);
		a.SetInteger("Shift", 0);
	}
	
	/// <summary>
	/// Shift input is accepted from 0.1 s after setupPlay until snapBall clears allowShifts.
	/// </summary>
	private IEnumerator SetAllowShifts () {
		yield return new WaitForSeconds(0.1f);
		allowShifts = true;
	}
	
	/// <summary>
	/// Starts one defender's shift at a random playback speed in [minSpd, maxSpd) and schedules its
	/// reset.
	/// </summary>
	private void SetPlayerShift (Animator anim, int shift, float minSpd, float maxSpd, float shiftDuration) {
		anim.SetInteger("Shift", shift);
		anim.speed = Random.Range(minSpd, maxSpd);
		StartCoroutine(ResetShift(anim, shiftDuration));
	} 
	
	/// <summary>
	/// Per-frame work: keeps the held ball on the carrier's hand or arm and reads button presses.
	/// Before the snap it handles defensive shifts, player switching and the snap itself. During a
	/// play it handles player switching, aiming, bullet-pass release and sprint.
	/// </summary>
	void Update () {
		
		// A carrier who stops (Speed under 0.1) holds the ball in the hand, and one who runs tucks
		// it to the arm. A quarterback keeps it in the hand while moving until he is past the line
		// of scrimmage.
		if (ballHolder != null) {
			if (ballPosition == BallPos.arm) {
				ballScript.trans.localRotation = armRotation;
				ballScript.trans.localPosition = armPosition;
				
				if (ballHolderAnim.GetFloat("Speed") < 0.1f) {
					ballScript.trans.parent = ballHolderScript.rightHandFinger;
					ballPosition = BallPos.hand;
				}
			}
			else if (ballPosition == BallPos.hand) {
				ballScript.trans.localRotation = handRotation;
				ballScript.trans.localPosition = handPosition;
				if (ballHolderAnim.GetFloat("Speed") > 0.1f) {
					if (ballHolderScript.position != "QB" || ballHolderScript.trans.position.z > ballOn) {
						ballScript.trans.parent = ballHolderScript.rightHand;
						ballPosition = BallPos.arm;
					}
				}
			}
		}
		
		if (!playActive) {
			
			if (!userOnOffense && allowShifts) {
				// Pre-snap shifts for the user's defence: E and Q shift linebackers (codes 4 and
				// 3) and C and Z the line (2 and 1). R shifts the backs (5, played faster and
				// longer), and F shifts only backs more than 2.5 units (about 5 yards) off the
				// ball (6).
				if (Input.GetKeyDown(KeyCode.E) || GameInput.RTrigger_1.GetPressed()) {
					for (int i = 0; i < 11; i++) {
						if (curUserScriptRef[i].position == "LB") {
							SetPlayerShift(curUserScriptRef[i].anim, 4, 0.9f, 1f, 0.5f);
						}
					}
				}
				else if (Input.GetKeyDown(KeyCode.Q) || GameInput.LTrigger_1.GetPressed()) {
					for (int i = 0; i < 11; i++) {
						if (curUserScriptRef[i].position == "LB") {
							SetPlayerShift(curUserScriptRef[i].anim, 3, 0.9f, 1f, 0.5f);
						}
					}
				}
				else if (Input.GetKeyDown(KeyCode.C) || GameInput.RBump_1.GetPressed()) {
					for (int i = 0; i < 11; i++) {
						if (curUserScriptRef[i].position == "DL") {
							SetPlayerShift(curUserScriptRef[i].anim, 2, 0.9f, 1f, 0.5f);
						}
					}
				}
				else if (Input.GetKeyDown(KeyCode.Z) || GameInput.LBump_1.GetPressed()) {
					for (int i = 0; i < 11; i++) {
						if (curUserScriptRef[i].position == "DL") {
							SetPlayerShift(curUserScriptRef[i].anim, 1, 0.9f, 1f, 0.5f);
						}
					}
				}
				else if (Input.GetKeyDown(KeyCode.R) || (GameInput.Y_1.GetDown() && GameInput.Vertical_1.GetAxis() > 0.25f)) {
					for (int i = 0; i < 11; i++) {
						if (curUserScriptRef[i].position == "DB") {
							SetPlayerShift(curUserScriptRef[i].anim, 5, 1.6f, 1.7f, 1.2f);
						}
					}
				}
				else if (Input.GetKeyDown(KeyCode.F) || (GameInput.Y_1.GetDown() && GameInput.Vertical_1.GetAxis() < -0.25f)) {
					for (int i = 0; i < 11; i++) {
						if (curUserScriptRef[i].position == "DB") {
							if (curUserScriptRef[i].transform.position.z - ballOn > 2.5f) {
								SetPlayerShift(curUserScriptRef[i].anim, 6, 0.9f, 1f, 1f);
							}
						}
					}
				}
			}
			
			if (UIVisibleTimer < 99) { UIVisibleTimer++; }
			
			// The cadence clip fires once, when the countdown reaches 20, and only for runs and
			// passes.
			if (UIVisibleTimer == 20 && allowSnap && soundOn) {
				if (playType == PlayType.Run || playType == PlayType.Pass) {
					qbAudioScript.playCadenceClip();
				}
			}
			
			if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
				// Selection and snap input is read only inside the countdown window. Mouse input
				// counts only above the bottom 71 pixels of the screen unless a controller is in
				// use, and only with no menu or stats panel open.
				if (UIVisibleTimer > 0 && UIVisibleTimer < 100) {
					if (Input.mousePosition.y > 71 || ControllerManagerGame.usingController) {
						if (!playsSelection.playsBG.activeInHierarchy && !hudScript.gameStats.activeInHierarchy && !hudScript.mainMenu.activeInHierarchy && !hudScript.playerStatsDef.activeInHierarchy && !hudScript.playerStatsOff.activeInHierarchy) {
							if (playType != PlayType.Kickoff && !playOver) {
								// Switches the defender the user controls. Holding Shift, or
								// pressing X, jumps between groups starting at slots 0, 4 and 7. A
								// plain click or A steps through 0, 1, ..., 7, 9, 8, 10 and back
								// to 0; a right click or B walks the same order backwards.
								if (!userOnOffense) {
									if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift) || GameInput.X_1.GetPressed()) {
										if (Input.GetMouseButtonDown (0) || GameInput.X_1.GetPressed()) {
											if (userPlayerIndex < 4) { userPlayerIndex = 4; }
											else if (userPlayerIndex < 7) { userPlayerIndex = 7; }
											else { userPlayerIndex = 0; }
											setUserPlayer (userPlayerIndex);
										}
										else if (Input.GetMouseButtonDown (1)) {
											if (userPlayerIndex < 4) { userPlayerIndex = 7; }
											else if (userPlayerIndex < 7) { userPlayerIndex = 0; }
											else { userPlayerIndex = 4; }
											setUserPlayer (userPlayerIndex);
										}
									}
									else if (Input.GetMouseButtonDown (0) || GameInput.A_1.GetPressed()) {
										if (userPlayerIndex == 10) { userPlayerIndex = 0; }
										else if (userPlayerIndex == 7) { userPlayerIndex = 9; }
										else if (userPlayerIndex == 9) { userPlayerIndex = 8; }
										else if (userPlayerIndex == 8) { userPlayerIndex = 10; }
										else { userPlayerIndex++; }
										
										setUserPlayer (userPlayerIndex);
									}
									else if (Input.GetMouseButtonDown (1) || GameInput.B_1.GetPressed()) {
										if (userPlayerIndex == 0) { userPlayerIndex = 10; }
										else if (userPlayerIndex == 9) { userPlayerIndex = 7; }
										else if (userPlayerIndex == 8) { userPlayerIndex = 9; }
										else if (userPlayerIndex == 10) { userPlayerIndex = 8; }
										else { userPlayerIndex--; }
										
										setUserPlayer (userPlayerIndex);
									}
								}
								else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
									if (GameInput.X_2.GetDown()) {
										if (userPlayerIndexP2 < 4) { userPlayerIndexP2 = 4; }
										else if (userPlayerIndexP2 < 7) { userPlayerIndexP2 = 7; }
										else { userPlayerIndexP2 = 0; }
										setUserPlayerP2 (userPlayerIndexP2);
									}
									else if (GameInput.A_2.GetPressed()) {
										if (userPlayerIndexP2 == 10) { userPlayerIndexP2 = 0; }
										else if (userPlayerIndexP2 == 7) { userPlayerIndexP2 = 9; }
										else if (userPlayerIndexP2 == 9) { userPlayerIndexP2 = 8; }
										else if (userPlayerIndexP2 == 8) { userPlayerIndexP2 = 10; }
										else { userPlayerIndexP2++; }
										
										setUserPlayerP2 (userPlayerIndexP2);
									}
									else if (GameInput.B_2.GetPressed()) {
										if (userPlayerIndexP2 == 0) { userPlayerIndexP2 = 10; }
										else if (userPlayerIndexP2 == 9) { userPlayerIndexP2 = 7; }
										else if (userPlayerIndexP2 == 8) { userPlayerIndexP2 = 9; }
										else if (userPlayerIndexP2 == 10) { userPlayerIndexP2 = 8; }
										else { userPlayerIndexP2--; }
										
										setUserPlayerP2 (userPlayerIndexP2);
									}
								}
							}
							
							if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
								// Kicks: the first press at kick state 1 moves to state 2, and the
								// next press sets 3 and snaps. An onside kick snaps on the first
								// press.
								if (allowSnap && (playType == PlayType.FG || playType == PlayType.Punt || playType == PlayType.Kickoff)) {
									if (userOnOffense) {
										if (Input.GetKeyDown ("space") || Input.GetMouseButtonDown (0) || GameInput.A_1.GetPressed()) {
											if (kickScript.getKickState () == 1) {
												kickScript.setKickState (2);
												
												if (onsideKick) {
													kickScript.setKickState(3);
													snapBall ();
												}
											}
											else {
												kickScript.setKickState (3);
												snapBall ();
											}
										}
									}
									else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && GameInput.A_2.GetPressed()) {
										if (kickScript.getKickState () == 1) {
											kickScript.setKickState (2);
											
											if (onsideKick) {
												kickScript.setKickState(3);
												snapBall ();
											}
										}
										else {
											kickScript.setKickState (3);
											snapBall ();
										}
									}
								}
								else if (allowSnap) {
									//Had to put the snap-ball detection in GameSetup because the Spacebar event wasn't detected otherwise
									if (userOnOffense && allowSnap && !hotRouteScript.selectingHTRec) {
										// The user snaps with space, left click or A, unless a
										// hot-route receiver is being picked.
										if (Input.GetKeyDown ("space") || Input.GetMouseButtonDown (0) || GameInput.A_1.GetPressed()) {
											snapBall ();
										}
									}
									// P2 snaps with A while on offence.
									if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && !userOnOffense && allowSnap && !hotRouteScript.selectingHTRec && GameInput.A_2.GetPressed()) {
										snapBall ();
									}
								}
							}
						}
					}
				}
			}
			
		}
		else if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
			// During a play, click or A hands the user the nearest free player when defending,
			// after a turnover, or while the ball is loose (state 6).
			if (Input.GetMouseButtonDown(0) || GameInput.A_1.GetPressed()) {
				if (!userOnOffense || turnover || ballState == 6) {
					setUserPlayer(findClosestUserPlayer());
				}
			}
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && GameInput.A_2.GetPressed()) {
				if (userOnOffense || turnover || ballState == 6) {
					setUserPlayerP2(findClosestUserPlayerP2());
				}
			}
			
			// Controller throws: pressing the right trigger sets mouseDown, which FixedUpdate
			// turns into initThrow, and initThrow sets bulletPass. Releasing the same input before
			// executeThrow runs clears bulletPass, so the pass reaches throwBall as a non-bullet;
			// holding through the windup keeps it a bullet.
			if (ControllerManagerGame.usingController) {
				if (userOnOffense) {
					if (playType == PlayType.Pass) {
						if (GameInput.RTrigger_1.GetDown()) { mouseToThrow = false; mouseDown = true; }
						else if (Input.GetMouseButtonDown(0)) { mouseToThrow = true; mouseDown = true; }
					}
					
					if (throwStarted) {
						if (!mouseToThrow && GameInput.RTrigger_1.GetReleased()) { bulletPass = false; }
						else if (mouseToThrow && Input.GetMouseButtonUp(0)) { bulletPass = false; }
					}
					
					// Sprint lasts while A is held. MovementManagement applies it only on offence.
					if (GameInput.A_1.GetDown()) { userSprint = true; }
					else { userSprint = false; }
				}
				else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					if (playType == PlayType.Pass && GameInput.RTrigger_2.GetDown()) { mouseDown = true; }
					if (throwStarted && GameInput.RTrigger_2.GetReleased()) { bulletPass = false; }
					
					if (GameInput.A_2.GetDown()) { userSprintP2 = true; }
					else { userSprintP2 = false; }
				}
			}
			else {
				if (playType == PlayType.Pass && Input.GetMouseButtonDown(0)) { mouseDown = true; }
				if (throwStarted && Input.GetMouseButtonUp(0)) { bulletPass = false; }
			
				// Keyboard sprint switches on when space goes down and off when it comes up.
				if (Input.GetKeyDown("space")) { userSprint = true; }
				else if (Input.GetKeyUp("space")) { userSprint = false; }
			}
		}
		
	}
	
	/// <summary>
	/// Physics-step work, 50 times a second at the 0.02 s step the clock assumes. It covers
	/// end-of-half handling, name-tag placement, movement of the controlled players, aiming and the
	/// game clock. It then runs either the live play (throw, kick, scoring, out of bounds, AI) or
	/// the after-play phase that spots the ball and calls cleanUpPlay.
	/// </summary>
	private void FixedUpdate() {
		
		//End quarter analysis
		if (checkForEnd && !extendTime && clock.text == "0:00") {
			// End of a half, tested only between plays. A tie in the second half resets the clock
			// to 0:59 (clockTimer = gameLength - 59) and play goes on, repeating for as long as
			// the score stays level.
			if (quarter > 1 && userScore == compScore) {
				clockTimer = gameLength - 59;
				clock.text = "0:59";
			}
			else {
			
				deactivatePlayers();
			
				audibleSelection.HideAudibleBtn();
				hotRouteScript.HideHotRouteBtn();
				hotRouteScript.HideRecSelectBtns();
			
				allowSnap = false; playOver = true;
				Screen.showCursor = true;
				playerTxt.text = string.Empty;
				// Writing 5:00 also blocks timeouts, since callTimeout refuses at that reading.
				clock.text = "5:00";
			
				if (quarter == 1) { 
					quarter = 2;
				
					kickScript.deactivate();
					hudScript.ShowHalftime();
				
					// Blocks timeouts through halftime; the next setupPlay clears the flag.
					timeoutCalled = true;
				
					halftimeMargin = compScore - userScore;
				
					downAndDist.text = "1st & 10";
				}
				else {
				
					hudScript.gameIsOver = true;
				
					kickScript.deactivate();
					
					// Week 15 is the last playoff week; winning it plays the championship clip
					// and earns achievement 14.
					if (PersistentData.pd.seasonWeek == 15 && userScore > compScore) {
						announcerScript.PlayWonAxisBowl();
						if (PersistentData.pd.difficulty <= 4) {
							AchievementManager.am.EarnAchievement(14);
						}
					}
					else {
						announcerScript.PlayEndGame();
					}
					
					// Team totals are copied into PersistentData before the end-of-game panel is
					// shown.
					PersistentData.pd.userPassYards = uPassYards;
					PersistentData.pd.userRushYards = uRushYards;
					PersistentData.pd.compRushYards = cRushYards;
					PersistentData.pd.compPassYards = cPassYards;
				
					PersistentData.pd.userTurnovers = uTurnovers;
					PersistentData.pd.compTurnovers = cTurnovers;
				
					PersistentData.pd.userSacks = uSacks;
					PersistentData.pd.compSacks = cSacks;
				
					//Single game achievements
					if (cPassYards + cRushYards < 200) {
						AchievementManager.am.EarnAchievement(2);
					}
					// Achievement 2 needs the computer under 200 combined yards. Achievements 12
					// and 13 both need difficulty 4 or lower: 12 for winning after trailing by 21
					// or more at halftime, and 13 for winning by 21 or more.
					if (halftimeMargin >= 21 && userScore > compScore && PersistentData.pd.difficulty <= 4) {
						AchievementManager.am.EarnAchievement(12);
					}
					if (userScore - compScore >= 21 && PersistentData.pd.difficulty <= 4) {
						AchievementManager.am.EarnAchievement(13);
					}
					
					hudScript.ShowEndOfGame();
				}
				runClock = false;
			}
			
		}
		
		// Name tags face the camera by taking its yaw on the holder and its pitch on the text.
		// Before a kickoff or field goal is kicked, they sit on the kicker (slot 6) of the kicking
		// side.
		if ((playType == PlayType.Kickoff || playType == PlayType.FG) && !ballThrown) {
			if (userOnOffense) {
				
				nameHolder.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
				playerTxtTrans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
				
				nameHolder.position = curUserScriptRef[6].trans.position;
			}
			else {
				
				nameHolderP2.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
				playerTxtP2Trans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
				
				nameHolderP2.position = curCompScriptRef[6].trans.position;
				
				if (userPlayer != null) {
					
					nameHolder.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
					playerTxtTrans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
				
					nameHolder.position = userPlayerScript.trans.position;
				}
			}
				
		}
		else {
			if (userPlayer != null) {
				
				nameHolder.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
				playerTxtTrans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
					
				nameHolder.position = userPlayerScript.trans.position;
				
			}
				
			// The P2 tag follows the ball carrier whenever the computer-side team holds the ball.
			if (ballHolder != null) {
				if ((!userOnOffense && !turnover) || (userOnOffense && turnover)) {
					
					nameHolderP2.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
					playerTxtP2Trans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
					
					nameHolderP2.position = ballHolderScript.trans.position;
				}
			}
		}
			
		// Movement of the user's player; coach mode has none.
		if (userPlayer != null && !playOver && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
			
			//User movement
			float horizontal = GameInput.Horizontal_1.GetAxis();
			float vertical = GameInput.Vertical_1.GetAxis();
			
			if (!playActive && !userOnOffense) {
				// A and Y also switch players and trigger shifts in Update, so holding either
				// before the snap on defence freezes movement.
				if (GameInput.A_1.GetDown() || GameInput.Y_1.GetDown()) {
					vertical = horizontal = 0f;
				}
				
				// Within 1.3 units of the line, backward input is dropped, and an idle player is
				// turned to face 180 degrees.
				if (vertical < 0 && userPlayerScript.trans.position.z < ballOn + 1.3f) {
					vertical = 0;
					if (horizontal == 0) { userPlayerScript.trans.eulerAngles = new Vector3(0, 180, 0); }
				}
			}
			
			MovementManagement(horizontal, vertical);
			
			// The controlled player may try to intercept while a pass thrown past the line is in
			// the air, or while a punt or kickoff is in flight.
			if ((ballState == 2 && passDestination.z > ballOn) || (ballState == 5 && (playType == PlayType.Punt || playType == PlayType.Kickoff))) {
				userPlayerScript.CheckForInt();
			}
			
			//Causes the user player to stay at the line of scrimmage
			if (!userOnOffense) {
				// Before the snap, the defender is held at least 0.8 units past the line. After
				// the snap, tackling checks run unless the ball has changed hands.
				if (!playActive) {
					if (userPlayerScript.trans.position.z < ballOn + 0.8f) {
						userPlayerScript.trans.position = new Vector3(userPlayerScript.trans.position.x, 0, ballOn + 0.8f);
					}
				}
				else if (!turnover) {
					userPlayerScript.checkForBeginTackle();
					userPlayerScript.checkForApplyTackle();
				}
			}
			else if (turnover) {
				// After a turnover, the user's offensive player can tackle the new carrier.
				userPlayerScript.checkForBeginTackle();
				userPlayerScript.checkForApplyTackle(); //tackling after interception
			}
			
		}
				
		// P2 version with the roles swapped: P2 defends while the user has the ball.
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && userPlayerP2 != null && !playOver) {
			nameHolderP2.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
			playerTxtP2Trans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
			//User movement
			float horizontal = GameInput.Horizontal_2.GetAxis();
			float vertical = GameInput.Vertical_2.GetAxis();
			
			if (!playActive && userOnOffense) {
				if (GameInput.A_2.GetDown()) {
					vertical = horizontal = 0f;
				}
				
				if (vertical < 0 && userPlayerScriptP2.trans.position.z < ballOn + 1.3f) {
					vertical = 0;
					if (horizontal == 0) { userPlayerScriptP2.trans.eulerAngles = new Vector3(0, 180, 0); }
				}
			}
			
			MovementManagementP2(horizontal, vertical);
			
			if ((ballState == 2 && passDestination.z > ballOn) || (ballState == 5 && (playType == PlayType.Punt || playType == PlayType.Kickoff))) {
				userPlayerScriptP2.CheckForInt();
			}
			
			//Causes the user player to stay at the line of scrimmage
			if (userOnOffense) {
				if (!playActive) {
					if (userPlayerScriptP2.trans.position.z < ballOn + 0.8f) {
						userPlayerScriptP2.trans.position = new Vector3(userPlayerScriptP2.trans.position.x, 0, ballOn + 0.8f);
					}
				}
				else if (!turnover) {
					userPlayerScriptP2.checkForBeginTackle();
					userPlayerScriptP2.checkForApplyTackle();
				}
			}
			else if (turnover) {
				userPlayerScriptP2.checkForBeginTackle();
				userPlayerScriptP2.checkForApplyTackle(); //tackling after interception
			}
		}
		
		// Pre-snap controller aiming once a play was picked with a controller. The circle appears
		// on the first right-stick movement and then moves by speed per step; a slider value of
		// 0.5 gives 0.01 + 0.3 = 0.31 units per step at full deflection.
		if (allowSnap && !hotRouteScript.selectingHTRec && ControllerManagerGame.playSelectedWithCont && playType == PlayType.Pass && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
			if (userOnOffense) {
				
				float horizontal = GameInput.RightStickHorizontal_1.GetAxis();
				float vertical = GameInput.RightStickVertical_1.GetAxis();
				
				if (!passCircle.activeInHierarchy) {
					if ((horizontal != 0 || vertical != 0)) {
						passCircleTrans.localScale = new Vector3(1, 0.0125f, 1);
						passCircle.SetActive(true);
					}
				}
				
				float speed = 0.01f + 0.6f * (ControllerManagerGame.aimSlider.value);
				Vector3 dir = new Vector3(horizontal * speed, 0, vertical * speed);
				passCircleTrans.position += dir;
			}
			else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				
				float horizontal = GameInput.RightStickHorizontal_2.GetAxis();
				float vertical = GameInput.RightStickVertical_2.GetAxis();
				
				if (!passCircle.activeInHierarchy) {
					if ((horizontal != 0 || vertical != 0)) {
						passCircleTrans.localScale = new Vector3(1, 0.0125f, 1);
						passCircle.SetActive(true);
					}
				}
				
				float speed = 0.01f + 0.6f * (ControllerManagerGame.aimSliderP2.value);
				Vector3 dir = new Vector3(horizontal * speed, 0, vertical * speed);
				passCircleTrans.position += dir;
			}
		}
		
		// Game clock example: clockTimer 65.01 gives remaining 300 - 66 = 234 and the label 3:54.
		// Seconds below 10 are zero-padded, so 189 shows 3:09.
		if (runClock) {
			
			clockTimer += 0.02f;
			int remaining = gameLength - Mathf.CeilToInt(clockTimer);
			// Between plays the clock runs at most about 10 seconds past the time endPlay
			// recorded.
			if (!playActive && endOfPlayTimer > remaining + 10) { runClock = false; }
			
			// The one-minute warning shows once per match.
			if (clock.text == "1:00" && !showedOneMinWarn) {
				showMessageScript.ShowMessage("1:00 WARNING"); showedOneMinWarn = true;
			}
			
			float sec = remaining % 60;
			float min = (remaining / 60) % 60;
			string str = min.ToString () + ":";
			if (sec > 9) { str += sec.ToString (); }
			else { str += "0" + sec.ToString (); }
			clock.text = str;
			
			if (min <= 0 && sec <= 0) { clock.text = "0:00"; }
		}
		
		if (playActive) {
			playTimer++;
			
			if (playTimer == 5 && playType == PlayType.Pass) {
				announcerScript.PlayPassPlayStart();
			}
			if (playTimer == 50 && playType == PlayType.Pass) {
				checkForBlitzers();
			}
			
			// At step 200, 4 seconds in, a ball still held behind the line by slot 5 plays the
			// pocket clip.
			if (playTimer == 200 && ballHolder != null && ballScript.trans.position.z < ballOn) {
				if (ballHolder == curUserPlayers[5] || ballHolder == curCompPlayers[5]) {
					announcerScript.PlayQbInPocket();
				}
			}
			
			if (playType == PlayType.Run) {
				// Runs: the quarterback's handoff animation starts 5 steps before allowThrowAt,
				// and handOffBall releases the ball at allowThrowAt.
				if (playTimer == allowThrowAt - 5) {
					//Start handing-off animation
					ballHolderAnim.SetBool(hash.handBallBool, true);
				}
				else if (playTimer == allowThrowAt) {
					ballHolderAnim.SetBool(hash.handBallBool, false); 
					handOffBall();
				}
			}		
			
			if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
				if (userOnOffense || PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					// Live aiming while the passer holds the ball and the circle is shown. A
					// controller stick moves the circle; with a mouse, it follows the ground point
					// under the cursor.
					if (playType == PlayType.Pass && ballHolder != null && passCircle.activeInHierarchy) {
					
						if (userOnOffense) {
							if (ControllerManagerGame.playSelectedWithCont) {
								float speed = 0.01f + 0.6f * (ControllerManagerGame.aimSlider.value);
								
								float horizontal = GameInput.RightStickHorizontal_1.GetAxis();
								float vertical = GameInput.RightStickVertical_1.GetAxis();
								
								Vector3 dir = new Vector3(horizontal * speed, 0, vertical * speed);
								passCircleTrans.position += dir;
							}
							else {
								RaycastHit hit;
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								// Mask -10 sets every layer bit except bits 0 and 3, so those two
								// layers are skipped by the aim raycast.
								int mask = -10;
							
								if (Physics.Raycast (ray, out hit, 1000f, mask)) {
									passCircleTrans.position = new Vector3(hit.point.x, 0.15f, hit.point.z);
								}
							}
						}
						else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && ControllerManagerGame.usingController) {
							float speed = 0.01f + 0.6f * (ControllerManagerGame.aimSliderP2.value);
							
							float horizontal = GameInput.RightStickHorizontal_2.GetAxis();
							float vertical = GameInput.RightStickVertical_2.GetAxis();
							
							Vector3 dir = new Vector3(horizontal * speed, 0, vertical * speed);
							passCircleTrans.position += dir;
						}
					
						// The circle's target size grows with movement, with throwing across the
						// body and with distance, and shrinks with accuracy. At difficulty 4,
						// standing, facing a target 10 units away with accuracy 89: 0.5 + 10 *
						// 0.085 = 1.35, times 1.10 gives 1.485. Moving would add (14 - 4) * 0.15 =
						// 1.5 before the multiplier.
						float scale = 0.5f;
					
						if (ballHolderAnim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState) {
							scale += ((14 - difficulty) * 0.15f);
						}
					
						Vector3 passDir = (passCircleTrans.position - ballHolderScript.trans.position).normalized;
						float dot = Vector3.Dot(ballHolderScript.trans.forward, passDir);
					
						if (dot < 0f) {
							scale += ((14 - difficulty) * 0.15f) * Mathf.Abs(dot);
						}
					
						scale += (Vector3.Distance(ballHolderScript.trans.position, passCircleTrans.position) * 0.085f);
						
						// Each point of accuracy below 99 widens the circle by 1%.
						scale *= (1 + (99 - ballHolderScript.getThrowingAccuracy()) / 100f);
					
						// The circle eases toward that size by 0.085 per step and ignores
						// differences of 0.05 or less.
						if (Mathf.Abs(scale - passCircleTrans.localScale.x) > 0.05f) {
							if (scale > passCircleTrans.localScale.x) {
								passCircleTrans.localScale += new Vector3(0.085f, 0, 0.085f);
							}
							else {
								passCircleTrans.localScale -= new Vector3(0.085f, 0, 0.085f);
							}
						}
					
						// The press recorded in mouseDown starts the throw. A scrambling
						// quarterback (convergeOnBall set) can no longer throw.
						if (!throwStarted && !ballThrown && mouseDown && !convergeOnBall) {
							initThrow();
						}
					}
				}
			}
			if (playType == PlayType.Pass && throwStarted) {
				// The ball leaves the hand when the thrower's animation reaches the throw-end
				// state, unless a tackle animation has started.
				if (ballHolderAnim.GetCurrentAnimatorStateInfo(0).nameHash == hash.qbThrowEndState && !ballThrown && ballHolderAnim.GetInteger("TackleType") == 0) {
					executeThrow();
				}	
			}            
			
			// Kicks leave the foot when the animation of the kicker (slot 6 of the side with the
			// ball) reaches the kick-end state.
			if (playType == PlayType.FG || playType == PlayType.Punt || playType == PlayType.Kickoff) {
				if (!ballThrown) {
					Animator a;
					if (userOnOffense) { a = curUserScriptRef[6].getAnimator(); }
					else { a = curCompScriptRef[6].getAnimator(); }
						
					if (a.GetCurrentAnimatorStateInfo(0).nameHash == hash.kickBallEnd) {
						executeKick();
					}
				}
			}
			
			//Ball out-of-bounds detection
			if ((ballState == 2 && ballScript.trans.position.y <= 0.2f) || (Mathf.Abs(ballScript.trans.position.x) > 19 || ballScript.trans.position.z > 59)) {
				// Dead ball: a pass that comes down to 0.2 units, or any ball past x 19 either way
				// or past z 59. This test comes before the field-goal and kick checks, so it wins
				// when both apply.
				ballScript.PlayBallSound(0);
				
				if (!runningPat && ballState == 2) { announcerScript.PlayIncomplete(); }
				
				ballState = 4; ballAnim.SetInteger("BallState", ballState);
				
				endPlay(PlayEndType.Incomplete);
			}
			//Field goal or extra-point analysis
			else if (playType == PlayType.FG && ballThrown) {
				// Field goals are judged once the ball reaches z 53. A ball between x -1.56 and
				// 1.56 and at least 1.6 high is good, worth 1 on a conversion and 3 otherwise. A
				// ball that lands first is no good.
				if (ballScript.trans.position.z >= 53f) { ballState = 0; ballAnim.SetInteger("BallState", ballState);
					if (ballScript.trans.position.x < 1.56f && ballScript.trans.position.x > -1.56f && ballScript.trans.position.y >= 1.6f) {
						if (runningPat) {
							addScore(1);
							endPlay(PlayEndType.MadeFG);
							showMessageScript.ShowMessage("IT'S GOOD");
						}
						else {
							addScore(3);
							endPlay(PlayEndType.MadeFG);
							showMessageScript.ShowMessage("IT'S GOOD");
							
							announcerScript.PlayMadeFG();
							
							if (userOnOffense) {
								// Achievement 10 needs difficulty 7 or lower and a kick with
								// ballOn under 35.
								if (PersistentData.pd.difficulty <= 7 && ballOn < 35f) {
									AchievementManager.am.EarnAchievement(10);
								}
							}
						}
					}
					else {
						showMessageScript.ShowMessage("NO GOOD");
						announcerScript.PlayMissedFG();
						endPlay(PlayEndType.Incomplete);
					}
				}
				if (ballScript.trans.position.y <= 0.2f) { 
					showMessageScript.ShowMessage("NO GOOD");
					ballScript.PlayBallSound(0); ballState = 4; ballAnim.SetInteger("BallState", ballState);
					endPlay(PlayEndType.Incomplete);
				}
			}
			//Kick-return - check if ball hit ground
			else {
				
				if ((playType == PlayType.Punt || playType == PlayType.Kickoff) && ballThrown) {
					// A kick goes out of bounds when an unheld ball passes x 12.8, or when a punt
					// passes z 48. A kickoff going out sideways counts as a turnover, and the
					// ball's velocity is then scaled by 1.5.
					if ((ballHolder == null && Mathf.Abs(ballScript.trans.position.x) > 12.8f) || (ballScript.trans.position.z > 48f && playType == PlayType.Punt)) {
						if (playType == PlayType.Kickoff) {
							if (Mathf.Abs(ballScript.trans.position.x) > 12.8f) {
								turnover = true;
							}
						}
						
						resetCatchTypes();
						ballAnim.SetInteger("BallState", 6);
						endPlay(PlayEndType.OOB);
						ballScript.rigidbd.velocity *= 1.5f;
						
					}
					// Once a kick lands more than 5 units past the line, it becomes a loose ball
					// (state 6), and collisions with all 22 players are restored unless it was
					// already loose.
					if (ballScript.trans.position.y <= 0.2f) {
						
						//Check if the ball landed 5+ yards from the ball on (a kick return already occured)
						if (ballScript.trans.position.z - ballOn > 5) {
							if (ballState != 6) {
								for (int i = 0; i < 11; i++) {
									Physics.IgnoreCollision(ball.collider, curUserPlayers[i].collider, false);
									Physics.IgnoreCollision(ball.collider, curCompPlayers[i].collider, false);
								}
							}
							
							resetCatchTypes();
							
							landingSpot.renderer.enabled = false;
							ballState = 6; ballAnim.SetInteger("BallState", ballState);
						}
					}
				}
				else if (ballState == 6 && playType != PlayType.Punt && playType != PlayType.Kickoff) {
					// Loose ball on non-kicks: it is kept on the ground, fumbleTimer counts steps,
					// and crossing x 12.8 ends the play out of bounds.
					ballScript.trans.position = new Vector3(ballScript.trans.position.x, 0, ballScript.trans.position.z);
					fumbleTimer++;
					if (Mathf.Abs(ballScript.trans.position.x) > 12.8f) {
						endPlay(PlayEndType.OOB);
					}
				}
				
			}
			
			//Converge on ball
			if (!convergeOnBall && ballHolder != null && ballScript.trans.position.z > ballOn) {
				// Once slot 5 carries the ball past the line, the quarterback is scrambling. The
				// pass circle is hidden, convergeOnBall blocks throwing, the defenders react, and
				// the passing side's players become blockers.
				if (ballHolder == curUserPlayers[5] || ballHolder == curCompPlayers[5]) {
					passCircle.SetActive(false);
					convergeOnBall = true;
					if (userOnOffense) { for (int i = 0; i < 11; i++) { curCompScriptRef[i].detectHandoff(); } }
					else { for (int i = 0; i < 11; i++) { curUserScriptRef[i].detectHandoff(); } }
					
					//Scrambling announcer clip
					announcerScript.PlayQbSccrambling();
					
					ballHolderAnim.SetInteger(hash.stanceInt, 0);
					
					if (userOnOffense) { enableAllBlockers(curUserScriptRef); }
					else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) { enableAllBlockers(curCompScriptRef); }
				}
			}
			
			if (playTimer > 50 && playTimer < 200 && playType == PlayType.Run && ballHolder != null) {
				if (ballHolder != curUserPlayers[5] && ballHolder != curCompPlayers[5]) {
					if (ballHolderScript.trans.position.z > ballOn + 2f) {
						announcerScript.PlayRunningWithBall();
					}
				}
			}
			
			
			// AI players think every fourth step, 12.5 times a second at the 0.02 s step. Players
			// under user or P2 control are skipped; in coach mode every player runs on AI.
			if (playTimer % 4 == 0) {
				
				for (int i = 0; i < 11; i++) {
				
					if (userOnOffense) {
						//User Offense
						if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode || userPlayer != curUserPlayers[i]) {
							
							// Outside coach mode, all the user's AI offensive players use
							// runOffense; runOffenseBH is used for the carrier only in coach mode.
							if (ballHolder == null || ballHolder != curUserPlayers[i] || PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
								curUserScriptRef[i].runOffense ();
							}
							else {
								curUserScriptRef[i].runOffenseBH();
							}
						}
					
						if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer || userPlayerP2 != curCompPlayers[i]) {
							curCompScriptRef[i].runDefense ();
						}
						
					}
					else {
						//Computer Offense
						if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode || userPlayer != curUserPlayers[i]) {
							curUserScriptRef[i].runDefense ();
						}
					
						if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer || userPlayerP2 != curCompPlayers[i]) {
						
							if (ballHolder != null && ballHolder == curCompPlayers[i]) {
								curCompScriptRef[i].runOffenseBH();
							}
							else {
								curCompScriptRef[i].runOffense ();
							}
						}
						
					}
				}
			}
			
			if (ballHolder != null) {
				ballScript.trans.localRotation = Quaternion.identity;
				ballScript.trans.localPosition = Vector3.zero;
				// The sidelines are at x 12.8 either way. A carrier behind z -4.8, or a kickoff
				// returner past z 53, is also out.
				if (Mathf.Abs(ballHolderScript.trans.position.x) > 12.8f) {
					announcerScript.PlayRunningOOB();
					endPlay(PlayEndType.OOB);
				}
				else if (ballHolderScript.trans.position.z < -4.8f) { endPlay(PlayEndType.OOB); }
				else if (ballHolderScript.trans.position.z > 53f && playType == PlayType.Kickoff) { endPlay(PlayEndType.OOB); }
				
				// Touchdown: the carrier reaches z 48 going the usual way, or z 0 or below after a
				// turnover, when the direction is reversed. Conversion tries add no touchdown
				// stats.
				if ((ballHolderScript.trans.position.z >= 48f && !turnover) || (ballHolderScript.trans.position.z <= 0 && turnover)) {
					if (userOnOffense && !turnover && !runningPat) {
						if (playType == PlayType.Pass && ballThrown) { qbTDs++; }
						
						if (ballHolder != curUserPlayers[5] && ballHolderScript.statsIndex < tds.Length) {
							tds[ballHolderScript.statsIndex]++;
						}
					}
					else if (!userOnOffense && !turnover && !runningPat) {
						if (playType == PlayType.Pass && ballThrown) { qbTDsP2++; }
						
						if (ballHolder != curCompPlayers[5] && ballHolderScript.statsIndex < tds.Length) {
							tdsP2[ballHolderScript.statsIndex]++;
						}
					}
					if (!userOnOffense) {
						if (ballHolderScript.trans.position.z <= 0 && turnover && PersistentData.pd.difficulty <= 4) {
							AchievementManager.am.EarnAchievement(11); //Make the defense score an offensive touchdown on All-Pro
						}
					}
				
					if (!runningPat) {
						showMessageScript.ShowMessage("TOUCHDOWN");
						announcerScript.PlayTouchdown();
					}
					else {
						showMessageScript.ShowMessage("2PT GOOD");
					}
					
					endPlay(PlayEndType.Touchdown);
				
					
					// The crowd cheers when the home side scores, whichever team that is.
					if (soundOn && userIsHomeTeam && ((userOnOffense && !turnover) || (!userOnOffense && turnover))) {
						qbAudioScript.playCrowdCheer();
					}
					else if (soundOn && !userIsHomeTeam && ((!userOnOffense && !turnover) || (userOnOffense && turnover))) {
						qbAudioScript.playCrowdCheer();
					}
				}
			}
			
			
			
		}
		else if (!checkForEnd) {
			// After-play phase, between endPlay and cleanUpPlay: the name tags keep following, and
			// running players slow by 0.05 of Speed per step.
			afterPlayTimer++;
			if (userPlayer != null) {
				
				nameHolder.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
				playerTxtTrans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
				
				nameHolder.position = userPlayerScript.trans.position;
				
			}
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer && userPlayerP2 != null) {
				
				nameHolderP2.eulerAngles = new Vector3(0, cameraScript.GetYRotation(), 0);
				playerTxtP2Trans.localEulerAngles = new Vector3(cameraScript.GetXRotation(), 0, 0);
				
				nameHolderP2.position = userPlayerScriptP2.trans.position;
				
			}
			
			Animator anim;
			for (int i = 0; i < 11; i++) {
				anim = curUserScriptRef[i].getAnimator();
				float spd = anim.GetFloat(hash.speedFloat);
				spd -= 0.05f;
				if (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState) {
					anim.SetFloat(hash.speedFloat, spd);
				}
				anim = curCompScriptRef[i].getAnimator();
				spd = anim.GetFloat(hash.speedFloat);
				spd -= 0.05f;
				if (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState) {
					anim.SetFloat(hash.speedFloat, spd);
				}
			}
			
			// At step 30 the ball is spotted. Out of bounds sideways uses the z saved by endPlay;
			// otherwise forward progress takes the farther of the ball's z and that saved z, and
			// the nearer one after a turnover.
			if (afterPlayTimer == 30) {
				if (ballHolder != null || playType == PlayType.Punt || playType == PlayType.Kickoff) {
					
					float prevBallOn = ballOn;
					
					if (Mathf.Abs(ballScript.trans.position.x) > 12.8f) {
						ballOn = tempBallPos;
					}
					else if (!turnover) {
						ballOn = Mathf.Max(ballScript.trans.position.z, tempBallPos);
					}
					else {
						ballOn = Mathf.Min(ballScript.trans.position.z, tempBallPos);
					}
					
					if (!turnover && !fumbleOcc) {
						if (playType == PlayType.Run || playType == PlayType.Pass) {
							
							// Yards gained are (end - start) / 24 * 50, rounded, with a touchdown
							// counted to z 48. From 16.8 to 21.6 is 10 yards. Quarterback runs add
							// no rushing yards.
							float endBall = ballOn;
							if (playEndType == PlayEndType.Touchdown) { endBall = 48; }
							
							//yards for on this play
							int yards = Mathf.RoundToInt((endBall - prevBallOn) / 24 * 50);
							
							if (yards > 35) {
								announcerScript.PlayPlayOverAfterLongGain();
							}
						
							if (playType == PlayType.Run && ballHolderScript.position != "QB") {
								if (userOnOffense) {
									uRushYards += yards;
									if (ballHolderScript.statsIndex < rushYards.Length) {
										rushYards[ballHolderScript.statsIndex] += yards;
									}
									// Achievements 8 (a 50-yard run) and 7 (a 75-yard pass) need
									// difficulty 7 or lower. Achievements 3, 4 and 5 use match
									// totals over 200 rushing, 400 passing and 500 combined yards.
									if (yards >= 50 && PersistentData.pd.difficulty <= 7) {
										AchievementManager.am.EarnAchievement(8);
									}
									if (uRushYards > 200) {
										AchievementManager.am.EarnAchievement(3);
									}
									if (uRushYards + uPassYards > 500) {
										AchievementManager.am.EarnAchievement(5);
									}
								}
								else {
									cRushYards += yards;
									if (ballHolderScript.statsIndex < rushYardsP2.Length) {
										rushYardsP2[ballHolderScript.statsIndex] += yards;
									}
								}
							}
							else if (playType == PlayType.Pass && ballHolder != null && ballThrown) {
								if (userOnOffense) { 
									uPassYards += yards;
									if (ballHolderScript.statsIndex < recYards.Length) {
										recYards[ballHolderScript.statsIndex] += yards;
									}
									if (yards >= 75 && PersistentData.pd.difficulty <= 7) {
										AchievementManager.am.EarnAchievement(7);
									}
									if (uPassYards > 400) {
										AchievementManager.am.EarnAchievement(4);
									}
									if (uRushYards + uPassYards > 500) {
										AchievementManager.am.EarnAchievement(5);
									}
								}
								else { 
									cPassYards += yards;
									if (ballHolderScript.statsIndex < recYardsP2.Length) {
										recYardsP2[ballHolderScript.statsIndex] += yards;
									}
								}
							}
							
						}
					}
					
					// The next snap's x is the ball's x clamped to the range -1.7 to 1.7.
					if (ballScript.trans.position.x < -1.7f) {
						ballOnHash = -1.7f;
					}
					else if (ballScript.trans.position.x > 1.7f) {
						ballOnHash = 1.7f;
					}
					else {
						ballOnHash = ballScript.trans.position.x;
					}
					
					// A spot past 48 after a kick or turnover becomes 38.4, which changePossession
					// then mirrors to 48 - 38.4 = 9.6, the 20-yard line. Any other spot past 48 is
					// a touchdown.
					if (ballOn > 48) {
						if (playType == PlayType.Punt || playType == PlayType.Kickoff || turnover) {
							ballOn = 38.4f;
						}
						else {
							showMessageScript.ShowMessage("TOUCHDOWN");
							playEndType = PlayEndType.Touchdown;
						}
					}
					else if (ballOn < 0 && turnover) {
						// A reversed carrier spotted below z 0 scores a defensive touchdown.
						showMessageScript.ShowMessage("TOUCHDOWN");
						playEndType = PlayEndType.Touchdown;
					}
				}
				
			}
			
			// cleanUpPlay waits while the halftime panel is shown.
			if (afterPlayTimer == 115 && !hudScript.halftimeBG.activeInHierarchy) {
				cleanUpPlay();
			}
			
			// Holds the ball on the tee every step until executeKick clears ballOnTee.
			if (ballOnTee) {
				ballScript.trans.position = new Vector3(-0.2f, 0.1485f, ballOn - 0.197f);
				ballScript.trans.eulerAngles = new Vector3(70, 0, 0);
				
				ballScript.rigidbd.velocity = Vector3.zero;
				ballScript.rigidbd.angularVelocity = Vector3.zero;
			}
			
		}
		
	}
	
	/// <summary>
	/// Plays the blitz clip when more than five defenders have defType 3.
	/// </summary>
	private void checkForBlitzers () {
		int count = 0;
		if (userOnOffense) {
			for (int i = 0; i < 11; i++) {
				if (curCompScriptRef[i].defType == 3) {
					count++;
				}
			}
		}
		else {
			for (int i = 0; i < 11; i++) {
				if (curUserScriptRef[i].defType == 3) {
					count++;
				}
			}
		}
		
		if (count > 5) {
			announcerScript.PlayBlitz();
		}
	}
	
	/// <summary>
	/// Restores ball collisions with every on-field player's collider. setupPlay then turns some of
	/// them off again.
	/// </summary>
	public void resetIgnoreCollision () {
		
		for (int i = 0; i < 11; i++) {
			Physics.IgnoreCollision (ballScript.ballCollider, curUserPlayers[i].collider, false);
			Physics.IgnoreCollision (ballScript.ballCollider, curCompPlayers[i].collider, false);
		}
		
	}
	
	/// <summary>
	/// Places the tee 0.145 units behind ballOn and the ball 0.197 behind it, tilted 70 degrees and
	/// at rest.
	/// </summary>
	public void setBallOnTee () {
		ballOnTee = true;
		tee.SetActive (true);
		tee.transform.position = new Vector3 (-0.2f, 0, ballOn - 0.145f);
		ballScript.trans.position = new Vector3 (-0.2f, 0.1485f, ballOn - 0.197f);
		ballScript.trans.eulerAngles = new Vector3(70, 0, 0);
		
		ballScript.rigidbd.velocity = Vector3.zero;
		ballScript.rigidbd.angularVelocity = Vector3.zero;
	}
	
	/// <summary>
	/// Adds points to the side with the ball (userOnOffense), except for -2, which gives a 2-point
	/// safety to the other side. cleanUpPlay flips userOnOffense before scoring a defensive
	/// touchdown, so the points still go to the scorer.
	/// </summary>
	private void addScore (int amt) {
		if (userOnOffense) {
			//For safeties
			if (amt == -2) {
				compScore += 2;
				lblCompScore.text = compScore.ToString();
			}
			else {
				userScore += amt;
				lblUserScore.text = userScore.ToString();
			}
		}
		else {
			if (amt == -2) {
				userScore += 2;
				lblUserScore.text = userScore.ToString();
			}
			else {
				compScore += amt;
				lblCompScore.text = compScore.ToString();
			}
		}
		
		//Dynamic difficulty assistance - 3 settings: too easy (flat-out +7 point lead), normal differential (7-point difference)
		//and too difficult (too difficult for a few plays, set difficulty back to normal)
		if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
			// A larger difficulty favours the user here; for example, the user's pass circle
			// shrinks with 14 - difficulty. Help is undone in full once the helped side leads:
			// after +2 of user help, a user lead lowers difficulty by 2.
			if (dynamicDif > 0 && userScore > compScore) {
				difficulty -= dynamicDif;
				dynamicDif = 0;
				print ("User came back - setting DDA back to 0. Difficulty is now: " + difficulty);
			}
			else if (difficulty > 1 && dynamicDif < 0 && compScore > userScore) {
				difficulty -= dynamicDif;
				dynamicDif = 0;
				print ("Comp came back - setting DDA back to 0. Difficulty is now: " + difficulty);
			}
			
			// Only scores worth more than 2 points count. A touchdown or field goal that leaves
			// the scorer more than 7 ahead shifts difficulty by 1 toward the trailing side, up to
			// 5 in total.
			if (amt > 2 && difficulty >= 1) {
				
				if (!userOnOffense && compScore > userScore + 7 && dynamicDif < 5) {
					dynamicDif++;
					difficulty++;
					print ("User needs help. Difficulty is now: " + difficulty);
				}
				
				if (userOnOffense && userScore > compScore + 7 && dynamicDif > -5) {
					dynamicDif--;
					difficulty--;
					print ("Comp needs help. Difficulty is now: " + difficulty);
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Picks the computer's defence. It leans toward run defence when the user's recent runs
	/// outweigh passes, weighting consecutive plays 10 times as much as totals. For example, 2 runs
	/// in a row plus 5 in total weigh 2 * 10 + 5 = 25. The leaning choice wins 3 times in 4.
	/// </summary>
	private short[][] getDefPlay () {
		short[][][] playBank;
		// yardsToGo is in field units, so the cut-offs 1, 2.4, 4.9 and 12 below are about 2, 5, 10
		// and 25 yards.
		float yardsToGo = firstDown - ballOn;
		int avgRunWeight = (conseqRunPlays * 10) + totalRunPlays;
		int avgPassWeight = (conseqPassPlays * 10) + totalPassPlays;
		bool isRun;
		
		//Run around to create play variety also
		int choice = Random.Range(0, 4);
		if (avgRunWeight > avgPassWeight) {
			if (choice == 0) { isRun = false; }
			else { isRun = true; }
		}
		else {
			if (choice == 0) { isRun = true; }
			else { isRun = false; }
		}
	
		choice = Random.Range(0, 6);
		// Inside about 2 yards to go, or with ballOn at least 45 (about 6 yards from goal), 2 of 6
		// rolls pick a short defence and the rest a goal-line one.
		if (yardsToGo < 1 || ballOn >= 45) {
			
			if (choice <= 1) {
				if (isRun) { playBank = plays.def_shortRun; }
				else { playBank = plays.def_shortPass; }
			}
			else { playBank = plays.def_goal; } //Goal line is to goal
		}
		else if (yardsToGo < 2.4f) { //5 or fewer
			if (choice == 0) { playBank = plays.def_goal; } //goal line is to goal
			else if (choice == 1) { 
				if (isRun) { playBank = plays.def_midRun; }
				else { playBank = plays.def_midPass; } //Medium.
			}
			else { //Short.
				if (isRun) { playBank = plays.def_shortRun; }
				else { playBank = plays.def_shortPass; }
			}
		}
		else if (yardsToGo < 4.9f) { //10 or fewer
			if (choice == 0) {
				if (isRun) { playBank = plays.def_shortRun; }
				else { playBank = plays.def_shortPass; } //Short.
			}
			else if (choice == 1) { playBank = plays.def_long; } //medium-long
			else { 
				if (isRun) { playBank = plays.def_midRun; }
				else { playBank = plays.def_midPass; } //medium.
			}
		}
		else if (yardsToGo < 12) {//12 or fewer - medium distance
			if (choice == 0) {
				if (isRun) { playBank = plays.def_midRun; }
				else { playBank = plays.def_midPass; } //Medium.
			}
			else if (choice == 1) {
				playBank = plays.def_prevent; //prevent - no one gets past the red zone
			}
			else { playBank = plays.def_long; } //Long.
		}
		else { //greater than 12 - long distance
			if (choice == 0) {
				playBank = plays.def_long; //long
			}
			else { playBank = plays.def_prevent; } //prevent
		}
		
		// Each bank must be non-empty; the entry is picked uniformly.
		int index = Random.Range(0, playBank.Length);
	
		return playBank[index];
	}
	
	/// <summary>
	/// Picks the computer's offence. A positive userLead means the computer is behind.
	/// </summary>
	private short[][] getOffPlay () {
		int userLead = userScore - compScore;
		// Time left in the half, computed the same way as the clock label; min holds whole
		// minutes.
		int remaining = gameLength - Mathf.CeilToInt(this.clockTimer);
		float min = (remaining / 60) % 60;
		
		if (runningPat) {
			bool goForTwo = false;
			
			// userLead already includes the touchdown just scored, since cleanUpPlay adds it
			// before calling here. Trailing by 2 or 9, the computer goes for two, as it does in
			// the last 2 minutes of the second half when trailing by 5, 12 or 13; otherwise it
			// kicks.
			if (userLead == 2 || userLead == 9) { goForTwo = true; }
			else if (quarter == 2 && min < 2) {
				if (userLead == 5 || userLead == 12 || userLead == 13) {
					goForTwo = true;
				}
			}
			
			if (!goForTwo) {
				return plays.spc_fieldGoal;
			}
		}
		else {
			// down is already the upcoming down here. On fourth down the computer kicks a field
			// goal from beyond 28 (within 20 units, about 42 yards, of goal) and punts otherwise.
			// The exception is trailing by more than 3 with under 2 minutes of the second half
			// left, when it plays on.
			if (down == 4) {
				if (quarter == 2 && userLead > 3 && min < 2) { }
				else {
					if (ballOn > 28) {
						return plays.spc_fieldGoal;
					}
					else {
						return plays.spc_punt;
					}
				}
			}
		}
		
		short[][][] playBank;
		float yardsToGo = firstDown - ballOn;
		int avgRunWeight = (compConseqRunPlays * 10) + compTotalRunPlays;
		// Unlike getDefPlay, the heavier side loses three times in four, so the computer tends to
		// alternate. With all counters at 0, the pass weight 5 beats 0 and runs get 3 chances in
		// 4. After one run the weights are 11 and 5, so passes get 3 in 4.
		int avgPassWeight = 5 + (compConseqPassPlays * 15) + compTotalPassPlays;
		bool isRun;
		
		//Run around to create play variety also
		int choice = Random.Range(0, 4);
		if (avgPassWeight > avgRunWeight) {
			if (choice == 0) { isRun = false; }
			else { isRun = true; }
		}
		else {
			if (choice == 0) { isRun = true; }
			else { isRun = false; }
		}
	
		choice = Random.Range(0, 6);
		
		//Force a long pass if far behind, or behind with less than 2 min left in the 2nd half
		if (userLead > 14 || (userLead > 0 && quarter == 2 && min < 2)) {
			playBank = plays.off_long;
		}
		else {
			if (yardsToGo < 1 || ballOn >= 45) {
				if (choice <= 1) {
					if (isRun) { playBank = plays.off_shortRun; }
					else { playBank = plays.off_shortPass; }
				}
				else { playBank = plays.off_goal; } //Goal line is to goal
			}
			else if (yardsToGo < 2.4f) { //5 or fewer
				if (choice == 0) { playBank = plays.off_goal; } //goal line is to goal
				else if (choice == 1) { 
					if (isRun) { playBank = plays.off_midRun; }
					else { playBank = plays.off_midPass; } //Medium.
				}
				else { 
					if (isRun) { playBank = plays.off_shortRun; }
					else { playBank = plays.off_shortPass; } //Short.
				}
			}
			else if (yardsToGo < 4.9f) { //10 or fewer
				if (choice == 0) { 
					if (isRun) { playBank = plays.off_shortRun; }
					else { playBank = plays.off_shortPass; }
				} //Short.
				else if (choice == 1) { playBank = plays.off_long; } //medium-long
				else { 
					if (isRun) { playBank = plays.off_midRun; }
					else { playBank = plays.off_midPass; } //medium.
				}
			}
			else if (yardsToGo < 12) {//12 or fewer - medium distance
				if (choice == 0) { 
					if (isRun) { playBank = plays.off_midRun; }
					else { playBank = plays.off_midPass; } //Medium.
				}
				else if (choice == 1) {
					playBank = plays.off_bomb; //bomb
				}
				else { playBank = plays.off_long; } //Long.
			}
			else { //greater than 12 - long distance
				if (choice == 0) {
					playBank = plays.off_long; //long
				}
				else { playBank = plays.off_bomb; } //bomb
			}
		}
		
		// Each bank must be non-empty; the entry is picked uniformly.
		int index = Random.Range(0, playBank.Length);
		
		return playBank[index];
	}
	
	/// <summary>
	/// Lays out one play. It resets the per-play flags, lets the computer choose special-teams
	/// counterparts, places 11 players per side from the formation tables, hands each player its
	/// row of the play, and sets playType, control and collisions. An audible keeps the same
	/// players where they stand and only reassigns their plays.
	/// </summary>
	private void setupPlay(short[][] play, short[][] defPlay, bool flip, bool audible) {
		
		// Clearing the timeout flags reopens timeouts and lets AI_SnapBall snap again.
		timeoutCalled = false;
		timeoutCalledP2 = false;
		fumbleOcc = false;
		
		onsideKick = false;
		forceQBScamble = false;
		
		// Special-teams plays are recognised by reference to the tables in plays. Any other
		// conversion play moves the ball to ballOn 47, one unit (about 2 yards) from goal.
		if (play == plays.spc_fieldGoal) {
			if (!runningPat) { announcerScript.PlayFgSelection(); }
		}
		else if (play == plays.spc_punt || play == plays.spc_puntProtect) { 
			announcerScript.PlayPuntSelection(); kickScript.setNormalKickAngle();
		}
		else if (play == plays.spc_kickoffMid || play == plays.spc_kickoffRight || play == plays.spc_onsideKick) {
			// An onside kick always faces the onside-return defence.
			if (play == plays.spc_onsideKick) {
				
				onsideKick = true; defPlay = plays.dspc_kickRetOnside;
				
				kickScript.setOnsideKickAngle();
				
			}
			else {
				
				announcerScript.PlayKickoffSelection();
				
				onsideKick = false;
				kickScript.setNormalKickAngle();
			}
		}
		else if (runningPat) { announcerScript.PlayTwoPointConSel(); ballOn = 47; ballScript.trans.position = new Vector3(ballOnHash + 0.1f, 0, ballOn); }
		
		// Single player: when the user kicks, the computer's defence is picked to match. When the
		// user sets a kick return, the computer picks a middle or right kickoff at even odds, or
		// an onside kick when trailing with under a minute of the second half left.
		if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
			//Computer-controlled special teams choice
			if (userOnOffense) {
				if (play == plays.spc_fieldGoal) {
					defPlay = plays.dspc_fgBlock;
				}
				else if (play == plays.spc_punt || play == plays.spc_puntProtect) {
					defPlay = plays.dspc_puntBlock;
				}
				else if (play == plays.spc_kickoffMid || play == plays.spc_kickoffRight) {
					if (Random.Range(0,2) == 0) { defPlay = plays.dspc_kickRetMid; }
					else { defPlay = plays.dspc_kickRetRight; }
				}
				else if (play == plays.spc_onsideKick) {
					defPlay = plays.dspc_kickRetOnside;
				}
			}
			else { //Computer on offense!
				if (defPlay == plays.dspc_kickRetLeft || defPlay == plays.dspc_kickRetMid || defPlay == plays.dspc_kickRetRight) {
					
					int userLead = userScore - compScore;
					int remaining = gameLength - Mathf.CeilToInt(this.clockTimer);
					float min = (remaining / 60) % 60;
					
					onsideKick = false;
					
					//Change to an onside kick if the AI is behind with less than 1 min left in the 2nd half
					if ((userLead > 0 && quarter == 2 && min < 1)) {
						play = plays.spc_onsideKick;
						onsideKick = true;
					}
					else {
						if (Random.Range(0,2) == 0) {
							announcerScript.PlayKickoffSelection();
							play = plays.spc_kickoffMid;
						}
						else {
							announcerScript.PlayKickoffSelection();
							play = plays.spc_kickoffRight;
						}
					}
				}
			}
		}
		
		// The goal nets and uprights are hidden when ballOn is below 4.
		if (ballOn < 4) { fgNets.renderer.enabled = false; fgUprights.renderer.enabled = false; }
		else { fgNets.renderer.enabled = true; fgUprights.renderer.enabled = true; }
		
		// Offensive formations come from header [4]. Defensive formations are indexed by the
		// defence's header [0] and the offence's header [3]. Formation rows are: 0 roster index, 1
		// and 2 x and z offsets in half-units, and 3 a value passed to setPlayInfo.
		short[,] userFormation, compFormation;
		if (userOnOffense) {
			userFormation = plays.offensiveFormations[play[0][4]];
			compFormation = plays.defensiveFormations[defPlay[0][0], play[0][3]];
		}
		else {
			compFormation = plays.offensiveFormations[play[0][4]];
			userFormation = plays.defensiveFormations[defPlay[0][0], play[0][3]];
		}
		
		int flipInt = 1;
		if (flip) { flipInt = -1; }
		
		//Assume user sets the LOS - if audible, user doesn't set his or her own LOS
		if (!audible) {
			// Non-audible plays reset the line marker and the play timer and clear both on-field
			// lists before they are rebuilt.
			lineOfScrimmage.transform.position = new Vector3(0, 0.01f, ballOn);
			playTimer = 0;
			deactivatePlayers();
			curUserPlayers.Clear();
			curCompPlayers.Clear();
			curUserScriptRef.Clear();
			curCompScriptRef.Clear();
		}
		else {
			if (soundOn) { qbAudioScript.playAudibleClip(); }
		}
		
		for (int i = 0; i < 11; i++) {
			int curPlayerRef = userFormation[0,i];
			if (!audible) {
				curUserScriptRef.Add(userScriptRef[curPlayerRef]);
				curUserPlayers.Add(userTeam[curPlayerRef]);
				curUserPlayers[i].SetActive(true);
				
				if (userOnOffense) {
					// The offence stands 0.3 behind ballOn, facing +z. The defence stands 0.3
					// beyond it, capped at z 52.5, facing 180 degrees. An x offset of 4 with flip,
					// on ballOnHash 0, puts the player at x -2.
					curUserScriptRef[i].trans.position = new Vector3(userFormation[1,i] * 0.5f * flipInt + ballOnHash, 0, userFormation[2, i] * 0.5f + ballOn - 0.3f);
					curUserScriptRef[i].trans.eulerAngles = Vector3.zero;
				}
				else {
					curUserScriptRef[i].trans.position = new Vector3(userFormation[1,i] * 0.5f * flipInt + ballOnHash, 0, Mathf.Min(userFormation[2, i] * 0.5f + ballOn + 0.3f, 52.5f));
					curUserScriptRef[i].trans.eulerAngles = new Vector3(0,180,0);
				}
			}
		}
		
		for (int i = 0; i < 11; i++) {
			int curPlayerRef = compFormation[0,i];
			if (!audible) {
				curCompScriptRef.Add(compScriptRef[curPlayerRef]);
				curCompPlayers.Add(compTeam[curPlayerRef]);
				curCompPlayers[i].SetActive(true);
				if (userOnOffense) {
					curCompScriptRef[i].trans.position = new Vector3(compFormation[1,i] * 0.5f * flipInt + ballOnHash, 0, Mathf.Min(compFormation[2, i] * 0.5f + ballOn + 0.3f, 52.5f));
					curCompScriptRef[i].trans.eulerAngles = new Vector3(0,180,0);
				}
				else {
					curCompScriptRef[i].trans.position = new Vector3(compFormation[1,i] * 0.5f * flipInt + ballOnHash, 0, compFormation[2, i] * 0.5f + ballOn - 0.3f);
					curCompScriptRef[i].trans.eulerAngles = Vector3.zero;
				}
			}
		}
		
		for (int i = 0; i < 11; i++) {
			
			if (userOnOffense) {
				// Row i + 1 of each play belongs to on-field slot i, since row 0 is the header.
				curUserScriptRef[i].setupOffPlay(play[i+1], flipInt);
				curCompScriptRef[i].setupDefPlay(defPlay[i+1], flipInt);
			}
			else { 
				curCompScriptRef[i].setupOffPlay(play[i+1], flipInt);
				curUserScriptRef[i].setupDefPlay(defPlay[i+1], flipInt);
			}
			curUserScriptRef[i].setPlayInfo(userFormation[3,i], play[0][0]);
			curCompScriptRef[i].setPlayInfo(compFormation[3,i], play[0][0]);
		}
		
		// Run and pass picks update the consecutive and total counters that getDefPlay and
		// getOffPlay weigh.
		if (play[0][0] == 1) { 
			playType = PlayType.Run;
			
			if (userOnOffense) {
				conseqRunPlays++;
				conseqPassPlays = 0;
				totalRunPlays++;
				
				handOffTargetIndex = play[0][2];
				handOffTarget = curUserPlayers[handOffTargetIndex];
			}
			else {
				compConseqRunPlays++;
				compConseqPassPlays = 0;
				compTotalRunPlays++;
				
				handOffTargetIndex = play[0][2];
				handOffTarget = curCompPlayers[handOffTargetIndex];
			}
			
			allowThrowAt = play[0][1];
		}
		else if (play[0][0] == 2) { 
			playType = PlayType.Pass;
			allowThrowAt = -1;
			if (userOnOffense) {
				conseqRunPlays = 0;
				conseqPassPlays++;
				totalPassPlays++;
			}
			else {
				compConseqRunPlays = 0;
				compConseqPassPlays++;
				compTotalPassPlays++;
			}
		}
		else if (play[0][0] == 3) { 
			
			//Reposition for kick!
			if (userOnOffense) {
				
				// Field goal: the holder (slot 5) and the kicker (slot 6) turn to -45 and +45
				// degrees, and the holder moves 0.2 right of slot 2's x. The kick meter is run by
				// the user outside coach mode, or by P2.
				curUserScriptRef[5].trans.eulerAngles = new Vector3(0, -45, 0);
				curUserScriptRef[6].trans.eulerAngles = new Vector3(0, 45, 0);
				
				curUserScriptRef[5].trans.position = new Vector3 (curUserScriptRef[2].trans.position.x + 0.2f, 
					0, curUserScriptRef[5].trans.position.z);
				
				if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
					kickScript.setAimSpeed (curUserScriptRef[6].getKickingAccuracy());
					kickScript.activate ();
				}
			}
			else {
				
				curCompScriptRef[5].trans.eulerAngles = new Vector3(0, -45, 0);
				curCompScriptRef[6].trans.eulerAngles = new Vector3(0, 45, 0);
				
				curCompScriptRef[5].trans.position = new Vector3 (curCompScriptRef[2].trans.position.x + 0.2f, 
					0, curCompScriptRef[5].trans.position.z);
				
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					kickScript.setAimSpeed (curCompScriptRef[6].getKickingAccuracy());
					kickScript.activate ();
				}
			}
			kickScript.setNormalKickAngle ();
			
			playType = PlayType.FG;
			allowThrowAt = -1;
		}
		else if (play[0][0] == 4) { 
			
			// Punt: the punter is kept no deeper than z -4.5, short of the -4.8 out-of-bounds
			// line. The deep returner (slot 9) is kept no deeper than z 43, or is set at 52 for
			// the computer when the ball is beyond 43.
			if (userOnOffense && curUserScriptRef[6].trans.position.z < -4.5f) {
				curUserScriptRef[6].trans.position = new Vector3(ballOnHash, 0, -4.5f);
			}
			else if (!userOnOffense && curCompScriptRef[6].trans.position.z < -4.5f) {
				curCompScriptRef[6].trans.position = new Vector3(ballOnHash, 0, -4.5f);
			}
			
			if (userOnOffense && curCompScriptRef[9].trans.position.z > 43f) {
				if (ballOn > 43) {
					curCompScriptRef[9].trans.position = new Vector3(ballOnHash, 0, 52f);
				}
				else {
					curCompScriptRef[9].trans.position = new Vector3(ballOnHash, 0, 43f);
				}
			}
			else if (!userOnOffense && curUserScriptRef[9].trans.position.z > 43f) {
				curUserScriptRef[9].trans.position = new Vector3(ballOnHash, 0, 43f);
			}
			
			if (userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
				kickScript.setAimSpeed (curUserScriptRef[6].getKickingAccuracy());
				kickScript.activate ();
			}
			else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) { 
				kickScript.setAimSpeed (curCompScriptRef[6].getKickingAccuracy());
				kickScript.activate (); 
			}
			
			kickScript.setNormalKickAngle ();
			
			playType = PlayType.Punt;
			allowThrowAt = -1;
		}
		else if (play[0][0] == 5) {
			// Kickoff: both line markers are hidden and the ball is set on the tee; cleanUpPlay
			// shows the markers again.
			firstDownLine.renderer.enabled = false;
			lineOfScrimmage.renderer.enabled = false;
			setBallOnTee();
			
			playType = PlayType.Kickoff;
			if (userOnOffense) { 
				curUserScriptRef[6].trans.eulerAngles = new Vector3(0, 30, 0);
			}
			else { 
				curCompScriptRef[6].trans.eulerAngles = new Vector3(0, 30, 0);
			}
			
			if (userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
				kickScript.setAimSpeed(curUserScriptRef[6].getKickingAccuracy());
				kickScript.activate();
			}
			else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				kickScript.setAimSpeed(curCompScriptRef[6].getKickingAccuracy());
				kickScript.activate();
			}
			
			allowThrowAt = -1;
		}
		
		// The first instruction panel shows on the user's first offensive play, and the second on
		// the first pass after that.
		if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
			if (userOnOffense && !shownIns1) {
				NGUITools.SetActive(hudScript.ins1, true);
				TweenPosition.Begin(hudScript.ins1, 0.75f, new Vector3(0,300,0));
				shownIns1 = true;
			}
			else if (userOnOffense && playType == PlayType.Pass && !shownIns2) {
				NGUITools.SetActive(hudScript.ins2, true);
				TweenPosition.Begin(hudScript.ins2, 0.75f, new Vector3(0,325,0));
				shownIns2 = true;
			}
		}
		
		// Defensive shifts open 0.1 s from now.
		StartCoroutine(SetAllowShifts());
		
		allowSnap = true; mouseDown = false; ballThrown = false; turnover = false; throwStarted = false;
		ballState = 0; ballAnim.SetInteger("BallState", ballState);
		ballScript.trans.localScale = Vector3.one;
		playTimer = 0; convergeOnBall = false; playOver = false;
		passDestination = Vector3.zero;
		passCircle.SetActive(false);
		// The pass circle starts 5 units ahead of the line, at the height used for aiming.
		passCircleTrans.position = new Vector3(0, 0.15f, ballOn + 5);
		resetIgnoreCollision();
		
		if (userOnOffense) {
			// For runs and passes, quarterback slot 5 is placed 0.1 right of slot 2's x.
			if (play[0][0] < 3) {
				curUserScriptRef[5].trans.position = new Vector3 (curUserScriptRef[2].trans.position.x + 0.1f, 
					0, curUserScriptRef[5].trans.position.z);
			}
			// The ball ignores the capsules of the side with the ball: slots 0 to 4 on passes, and
			// all 11 otherwise. The handoff target on runs, the punter on punts, and slot 5 in
			// every case are then made collidable again.
			for (int i = 0; i < 11; i++) {
				Physics.IgnoreCollision (ballScript.ballCollider, curUserScriptRef[i].capCollider);
				
				if (i == 4 && playType == PlayType.Pass) {
					break;
				}
			}
			
			if (playType == PlayType.Run) {
				Physics.IgnoreCollision (ballScript.ballCollider, curUserScriptRef[handOffTargetIndex].capCollider, false);
			}
			else if (playType == PlayType.Punt) {
				Physics.IgnoreCollision (ballScript.ballCollider, curUserScriptRef[6].capCollider, false);
			}
			Physics.IgnoreCollision (ballScript.ballCollider, curUserScriptRef[5].capCollider, false);
		}
		else {
			if (play[0][0] < 3) {
				curCompScriptRef[5].trans.position = new Vector3 (curCompScriptRef[2].trans.position.x + 0.1f, 
					0, curCompScriptRef[5].trans.position.z);
			}
			for (int i = 0; i < 11; i++) {
				Physics.IgnoreCollision (ballScript.ballCollider, curCompScriptRef[i].capCollider);
				
				if (i == 4 && playType == PlayType.Pass) {
					break;
				}
			}
			
			if (playType == PlayType.Run) {
				Physics.IgnoreCollision (ballScript.ballCollider, curCompScriptRef[handOffTargetIndex].capCollider, false);
			}
			else if (playType == PlayType.Punt) {
				Physics.IgnoreCollision (ballScript.ballCollider, curCompScriptRef[6].capCollider, false);
			}
			Physics.IgnoreCollision (ballScript.ballCollider, curCompScriptRef[5].capCollider, false);
		}
		
		// Control after setup: P2 takes a defender when the user has the ball (none on a kickoff).
		// The user takes a defender when defending (none on a kickoff or in coach mode). The
		// computer snaps after AI_SnapBall's wait when it has the ball outside
		// player-versus-player, or for the user's offence in coach mode; aiSnap keeps the handle
		// for callTimeout.
		if (userOnOffense) {
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				if (playType == PlayType.Kickoff) { setUserPlayerP2(-1); }
				else { setUserPlayerP2(savedCompPlayer); }
			}
			else if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode && !audible) {
				StartCoroutine(aiSnap = AI_SnapBall());
			}
		}
		else {
			if (playType == PlayType.Kickoff || PersistentData.pd.quickMatchType == QuickMatchType.CoachMode) { setUserPlayer(-1); }
			else { setUserPlayer(savedUserPlayer); }
			if (!audible && PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) { StartCoroutine(aiSnap = AI_SnapBall()); }
		}
		
		// Before kicks, the name tag shows the kicker.
		if (playType == PlayType.Kickoff || playType == PlayType.FG) {
			if (userOnOffense) { playerTxt.text = curUserScriptRef[6].playerName; }
			else { playerTxtP2.text = curCompScriptRef[6].playerName; }
		}
	}
	
	/// <summary>
	/// Launches a kickoff, punt or field goal when the kicker's animation ends. It works out angle
	/// and power, sends the ball to a ground point with ballScript.kickBall, positions the
	/// returners and sends the kicking side downfield.
	/// </summary>
	private void executeKick () {
		ballOnTee = false;
		ballState = 5; ballAnim.SetInteger("BallState", ballState);
		
		ballThrown = true;
		
		List<PlayerAI> kickingTeam;
		
		if (userOnOffense) { kickingTeam = curUserScriptRef; setUserPlayer(-1); }
		else { kickingTeam = curCompScriptRef; }
		
		// The meter angle divided by 3, offset from ballOnHash, is the aim unless the computer's
		// kick code below replaces it.
		float angle = kickScript.getKickAngle() / 3 + ballOnHash;
		float power;
		
		// Kicks by the user or P2 average the kicker's rating with the meter power.
		if (userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
			power = kickingTeam[6].getKickingPower();
		
			kickingTeam[5].getAnimator().SetBool(hash.hasBallBool, false);
			
			power = (power + kickScript.getKickPower()) / 2f;
		}
		else {
			power = kickingTeam[6].getKickingPower();
		
			kickingTeam[5].getAnimator().SetBool(hash.hasBallBool, false);
			
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				power = (power + kickScript.getKickPower()) / 2f;
			}
			else {
				if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
					playerTxt.text = string.Empty;
				}
				playerTxtP2.text = string.Empty;
				
				// Computer kicks average the rating with a roll from 90 - userDifficulty to 98: a
				// rating of 80 with userDifficulty 4 gives 83 to 89. Field goals aim within 2 +
				// userDifficulty / 20 either side, so 2.2 at userDifficulty 4, wider than the
				// uprights at 1.56.
				int powerRoll = Random.Range(90 - userDifficulty, 99);
				power = (power + powerRoll) / 2;
				
				if (playType == PlayType.FG) {
					float spread = userDifficulty / 20f;
					angle = Random.Range(-2f - spread, 2f + spread);
				}
				else {
					resetIgnoreCollision();	
					
					// Computer punts and kickoffs aim within 8 units either side. Beyond ballOn
					// 20, power drops by 4 per unit past 20, give or take difficulty, and the aim
					// moves to about 11 either side, near the sidelines at 12.8. At ballOn 30 that
					// takes 40 off the power.
					angle = Random.Range(-8f, 8f);
					
					if (ballOn > 20) {
						power -= ((ballOn - 20) * 4) + Random.Range(difficulty * -1, difficulty);
						if (Random.Range(0, 2) == 0) {
							angle = 11f + Random.Range(-2f, 2f);
						}
						else {
							angle = -11f + Random.Range(-2f, 2f);
						}
					}
				}
			}
		}
		
		if (playType == PlayType.FG) {
			announcerScript.PlayFgAttempt();
		}
		
		Vector3 kickDest;
		// Kickoffs land power / 3 beyond ballOn, so power 90 from 16.8 reaches 46.8. Onside kicks
		// go to x 1 + power / 20 and z ballOn + 3 + power / 40, so power 80 gives x 5 and z 21.8.
		// Punts and field goals use power / 3.75, so 75 gives 20 units.
		if (playType == PlayType.Kickoff) {
			if (quarter == 1 && userScore == 0 && compScore == 0) {
				announcerScript.PlayFirstKickoff();
			}
			if (onsideKick) {
				kickDest = new Vector3 (1f + power / 20, 0, ballOn + 3 + (power / 40));
				resetIgnoreCollision();
			}
			else {
				kickDest = new Vector3 (angle, 0, ballOn + power / 3f);
			}
		}
		else {
			kickDest = new Vector3 (angle, 0, ballOn + power / 3.75f);
		}
		
		// Punts and kickoffs show the landing marker. The returner (slot 9) is placed at or just
		// past the landing point, or at 43.1 on deep punts, and the user or P2 takes him outside
		// coach mode.
		if (playType == PlayType.Punt || playType == PlayType.Kickoff) {
			landingSpot.transform.position = new Vector3(kickDest.x, 0.05f, kickDest.z);
			landingSpot.renderer.enabled = true;
		
			if (playType == PlayType.Punt && !userOnOffense) {
				if (kickDest.z < 43.1f) {
					curUserScriptRef[9].trans.position = kickDest + new Vector3(0, 0, 0.5f);
				}
				else {
					curUserScriptRef[9].trans.position = new Vector3(kickDest.x, 0, 43.1f);
				}
				
				curUserScriptRef[9].trans.eulerAngles = new Vector3(0, 180, 0);
			
				if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
					setUserPlayer(9);
				}
			}
			else if (playType == PlayType.Kickoff && onsideKick == false) {
				if (!userOnOffense) {
					if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
						setUserPlayer(9);
						curUserScriptRef[9].trans.position = kickDest;
					}
					else {
						curUserScriptRef[9].target = kickDest;
					}
				}
				else { curCompScriptRef[9].target = kickDest; }
			}
			
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				if (playType == PlayType.Punt && userOnOffense) {
					setUserPlayerP2(9);
					if (kickDest.z < 43.1f) {
						curCompScriptRef[9].trans.position = kickDest + new Vector3(0, 0, 0.5f);
					}
					else {
						curCompScriptRef[9].trans.position = new Vector3(kickDest.x, 0, 43.1f);
					}
				
					curCompScriptRef[9].trans.eulerAngles = new Vector3(0, 180, 0);
				}
				else if (playType == PlayType.Kickoff && onsideKick == false) {
					if (userOnOffense) { curCompScriptRef[9].trans.position = kickDest; setUserPlayerP2(9); }
					else { curUserScriptRef[9].trans.position = kickDest; setUserPlayer(9); }
				}
			}
			
			
		}
		if (userOnOffense) { 
			curUserScriptRef[6].trans.eulerAngles = new Vector3(0, 25, 0);
		}
		else { 
			curCompScriptRef[6].trans.eulerAngles = new Vector3(0, 25, 0);
			if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
				curCompScriptRef[6].circle.gameObject.renderer.enabled = false;
			}
		}
		// Clearing ballHolder stops Update's carry handling before the ball is launched.
		ballHolder = null;
		
		ballScript.kickBall(kickDest); kickScript.deactivate();
		
		//Goal to return every defender back or to kick-off point
		if (playType == PlayType.Punt || playType == PlayType.Kickoff) {
			// Coverage: on onside kicks the whole kicking side runs to the landing point;
			// otherwise each player runs straight downfield to the kick's depth.
			passDestination = kickDest;
			
			if (onsideKick) {
				if (userOnOffense) { for (int i = 0; i < 11; i++) { curUserScriptRef[i].target = passDestination; } }
				else { for (int i = 0; i < 11; i++) { curCompScriptRef[i].target = passDestination; } }
			}
			else if (userOnOffense) {
				for (int i = 0; i < 11; i++) {
					curUserScriptRef[i].target = new Vector3(curUserScriptRef[i].trans.position.x, 0, kickDest.z);
				}
			}
			else {
				for (int i = 0; i < 11; i++) {
					curCompScriptRef[i].target = new Vector3(curCompScriptRef[i].trans.position.x, 0, kickDest.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Waits 3 to 4.5 s, then snaps if a snap is allowed; otherwise it restarts itself and stores
	/// the new handle in aiSnap so callTimeout can still stop it. A timeout flag raised during the
	/// wait ends it without a snap.
	/// </summary>
	private IEnumerator AI_SnapBall () {
		yield return new WaitForSeconds(Random.Range(3.0f, 4.5f));
		
		if (!timeoutCalled && !timeoutCalledP2) {
			if (allowSnap && !hotRouteScript.selectingHTRec) { snapBall(); }
			else { StartCoroutine(aiSnap = AI_SnapBall()); }
		}
	}
	
	/// <summary>
	/// Starts the play: hides the instruction panels, stops shifts, starts the clock except on
	/// conversions and kickoffs, sets up the pass circle, wakes all 22 players and snaps the ball.
	/// allowSnap is cleared last, so no second snap can follow until setupPlay sets it again.
	/// </summary>
	private void snapBall () {
		NGUITools.SetActive(hudScript.ins1, false);
		NGUITools.SetActive(hudScript.ins2, false);
		
		if (soundOn && playType != PlayType.Kickoff) {
			qbAudioScript.playSnapClip();
		}
		
		allowShifts = false;
		
		// Clearing checkForEnd suspends the end-of-half test and lets FixedUpdate's after-play
		// phase run once the play ends.
		checkForEnd = false;
		// On kickoffs the clock starts in setBallHolder, when someone gains the ball.
		if (!runningPat && playType != PlayType.Kickoff) {
			runClock = true;
		}
		
		if (!userOnOffense) {
			for (int i = 0; i < 11; i++) {
				curUserScriptRef[i].anim.SetInteger("Shift", 0);
			}
		}
		else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
			for (int i = 0; i < 11; i++) {
				curCompScriptRef[i].anim.SetInteger("Shift", 0);
			}
		}
			
		// A computer or coach-mode quarterback is forced to scramble 2.5 to 4 s after the snap if
		// he has not thrown.
		if (playType == PlayType.Pass) {
			if (!userOnOffense || PersistentData.pd.quickMatchType == QuickMatchType.CoachMode) {
				StartCoroutine(ForceQBToScramble());
			}
		}
		
		// A mouse passer's circle starts under the cursor, while a controller passer's stays where
		// pre-snap aiming left it. Coach mode keeps the circle hidden.
		if (playType == PlayType.Pass) {
			if (userOnOffense || PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				if (!ControllerManagerGame.usingController) {
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					int mask = -10;
				
					if (Physics.Raycast (ray, out hit, 1000f, mask)) {
						passCircleTrans.position = new Vector3(hit.point.x, 0.15f, hit.point.z);
					}
				}
			
				passCircleTrans.localScale = new Vector3(1f, 0.0125f, 1f);
			
				if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
					passCircle.SetActive (true);
				}
			}
		}
		
		if (playType == PlayType.Kickoff) {
			if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode && !userOnOffense) {
				setUserPlayer(9);
			}
			else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				setUserPlayerP2(9);
			}
		}		
		
		if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode) {
			Screen.showCursor = false;
		}
		
		audibleSelection.HideAudibleBtn();
		hotRouteScript.HideHotRouteBtn();
		hotRouteScript.HideRecSelectBtns();
		playActive = true;
		for (int i = 0; i < 11; i++) {
			curUserScriptRef[i].setPlayActive(true);
			curCompScriptRef[i].setPlayActive(true);
		}
		// A kickoff ball stays on the tee until executeKick.
		if (playType != PlayType.Kickoff) {
			ballScript.snapBall();
		}
		
		allowSnap = false;
		
	}
	
	private IEnumerator ForceQBToScramble () {
		
		// Sets forceQBScamble after the wait if the ball is still unthrown; setupPlay clears it
		// for the next play.
		yield return new WaitForSeconds (Random.Range (2.5f, 4.0f));
		
		if (!ballThrown) {
			forceQBScamble = true;
		}
		
	}
	
	/// <summary>
	/// Starts the throw for the user or P2. It picks the landing point inside the pass circle,
	/// turns the passer toward the cursor point and triggers the throw animation. executeThrow
	/// releases the ball when that animation ends.
	/// </summary>
	private void initThrow () {
		
		passCircle.SetActive(false);
		mouseDown = false;
		throwStarted = true;
		// bulletPass stays true unless the throw input is released before executeThrow runs (see
		// Update).
		bulletPass = true;
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		int mask = -10;
		
		if (Physics.Raycast (ray, out hit, 1000f, mask)) {
			if (userOnOffense) { setUserPlayer(-1); }
			else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) { setUserPlayerP2(-1); }
			
			// Landing point: a random direction and a random distance of up to half the circle's x
			// scale from its centre. At scale 1.5, the ball lands within 0.75 units.
			passCircleTrans.eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
			float randRange = Random.Range(0f, passCircleTrans.localScale.x) / 2;
			passDestination = passCircleTrans.position + passCircleTrans.forward * randRange;
			
			landingSpotScript.ShowPassLocation(passDestination);
			
			if (ballHolder != null) {
				axisScript.FaceDirection(ballHolder, passDestination);
			}
			
			Quaternion targetRotation = Quaternion.LookRotation(hit.point - ballHolderScript.trans.position, Vector3.up);
			ballHolderScript.rigidbd.MoveRotation(targetRotation);
			
			// anim still holds the animator last given to the user by setUserPlayer, since
			// setUserPlayer(-1) leaves it set.
			if (userOnOffense) {
				anim.SetBool(hash.throwBallBool, true);
			}
			else if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				animP2.SetBool(hash.throwBallBool, true);
			}
		}
				
	}
	
	/// <summary>
	/// Releases the pass toward passDestination, picks the receiver and turns the quarterback into
	/// a blocker. FixedUpdate calls it when the throw animation ends.
	/// </summary>
	public void executeThrow () {
		Debug.DrawLine (passCircleTrans.position, passDestination, Color.cyan);
		
		ballThrown = true;
		ballState = 2; ballAnim.SetInteger("BallState", ballState);
		
		throwStarted = false;
		
		// The distance to the target is passed to throwBall as its speed argument.
		float speed = Vector3.Distance(ballScript.trans.position, passDestination);
		
		// Computer and coach-mode passes are bullets half the time.
		if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode || (!userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer)) {
			if (Random.Range(0, 2) == 1) { bulletPass = true; }
		}
		
		//Announcer clip
		float yards = ((passDestination.z - ballOn) / 24f) * 50f;
		
		// Announcer pick: 1 roll in 6 plays the generic clip. 3 in 6 judge distance first, calling
		// long above 40 yards. 2 in 6 prefer the bullet clip and call long from 25 yards.
		int rand = Random.Range(0, 6);
		if (rand == 0) {
			announcerScript.PlayThrowingTheBall();
		}
		else if (rand < 4) {
			if (yards > 40f) { announcerScript.PlayLongPass(); }
			else if (yards < 0f) { announcerScript.PlayScreenPass(); }
			else if (yards < 6f) { announcerScript.PlayShortPass(); }
			else if (bulletPass) { announcerScript.PlayBulletPass(); }
			else { announcerScript.PlayThrowingTheBall(); }
		}
		else {
			if (bulletPass) { announcerScript.PlayBulletPass(); }
			else if (yards > 25f) { announcerScript.PlayLongPass(); }
			else if (yards < 0f) { announcerScript.PlayScreenPass(); }
			else if (yards < 6f) { announcerScript.PlayShortPass(); }
			else { announcerScript.PlayThrowingTheBall(); }
		}
		
		
		ballScript.throwBall(passDestination, speed, bulletPass);
		
		if (ballHolder != null) {
			axisScript.FaceDirection(ballHolder, passDestination);
		}
		
		Animator anim;
		Vector3 passVec = new Vector3(passDestination.x, 0, passDestination.z);
		
		// The user's receiver is the nearest of slots 6 to 10 to the landing point. The computer's
		// receiver was set by findOpenReceiver, unless P2 is throwing.
		if (userOnOffense) {
			qbAtt++;
			anim = curUserScriptRef[5].getAnimator();
			anim.SetBool(hash.hasBallBool, false);
			anim.SetFloat(hash.speedFloat, 0);
			
			int userReceiver = findUserReceiver(curUserScriptRef);
			
			passTarget = curUserPlayers[userReceiver];
			
			curUserScriptRef[userReceiver].gotoCatchPos(passVec);
			// The quarterback is marked as finished and turns into a blocker.
			curUserScriptRef[5].reachedGoal = true;
			curUserScriptRef[5].blockType = 1;
			curUserScriptRef[5].lookForBlockers = true;
			curUserScriptRef[5].caughtAnim = false;
			
			curUserScriptRef[5].getAnimator().SetBool(hash.throwBallBool, false);
		}
		else {
			qbAttP2++;
			anim = curCompScriptRef[5].getAnimator();
			anim.SetBool(hash.hasBallBool, false);
			anim.SetFloat(hash.speedFloat, 0);
			
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				compReceiver = findUserReceiver(curCompScriptRef);
			}
			else {
				playerTxtP2.text = string.Empty;
				curCompScriptRef[5].circle.gameObject.renderer.enabled = false;
			}
			
			passTarget = curCompPlayers[compReceiver];
			
			curCompScriptRef[compReceiver].gotoCatchPos(passVec);
			curCompScriptRef[5].reachedGoal = true;
			curCompScriptRef[5].blockType = 1;
			curCompScriptRef[5].lookForBlockers = true;
			curCompScriptRef[5].caughtAnim = false;
			
			curCompScriptRef[5].getAnimator().SetBool(hash.throwBallBool, false);
		}
		
		ballHolder = null;
		
	}
	
	/// <summary>
	/// Tosses the ball from slot 5 to handOffTarget. The quarterback turns to the target and
	/// becomes a blocker. The ball is lifted to 0.8 with a 0.2 collider radius, which setBallHolder
	/// sets back to 0.1, and enters state 3.
	/// </summary>
	private void handOffBall () {
		
		announcerScript.PlayHandoff();
		
		Animator anim;
		if (userOnOffense) {
			anim = curUserScriptRef[5].getAnimator();
			
			// The quarterback stops colliding with the ball, so the toss can leave him.
			Physics.IgnoreCollision (ballScript.ballCollider, curUserScriptRef[5].capCollider);
			
			Quaternion targetRotation = Quaternion.LookRotation(handOffTarget.transform.position - curUserScriptRef[5].trans.position, Vector3.up);
			curUserScriptRef[5].rigidbd.MoveRotation(targetRotation);
			
			curUserScriptRef[5].reachedGoal = true;
			curUserScriptRef[5].blockType = 1;
			curUserScriptRef[5].lookForBlockers = true;
			curUserScriptRef[5].caughtAnim = false;
		}
		else {
			anim = curCompScriptRef[5].getAnimator();
			
			Physics.IgnoreCollision (ballScript.ballCollider, curCompScriptRef[5].capCollider);
			
			Quaternion targetRotation = Quaternion.LookRotation(handOffTarget.transform.position - curCompScriptRef[5].trans.position, Vector3.up);
			curCompScriptRef[5].rigidbd.MoveRotation(targetRotation);
			
			curCompScriptRef[5].lookForBlockers = true;
			curCompScriptRef[5].reachedGoal = true;
			curCompScriptRef[5].circle.gameObject.renderer.enabled = false;
			
			curCompScriptRef[5].blockType = 1;
			curCompScriptRef[5].caughtAnim = false;
		}
		anim.SetLayerWeight(1,1);
		anim.SetBool(hash.hasBallBool, false);
		
		ballScript.trans.position = new Vector3(ballScript.trans.position.x, 0.8f, ballScript.trans.position.z);
		ballScript.ballCollider.radius = 0.2f;
		
		ballState = 3; ballAnim.SetInteger("BallState", ballState);
		ballHolder = null;
		ballThrown = true;
		ballScript.tossBall(handOffTarget);
	}
	
	/// <summary>
	/// Computer passing logic: scans the receivers in slots 6 to 10, throws to the first open one
	/// and sets compReceiver for executeThrow. In player-versus-player it returns at once, leaving
	/// throws to P2.
	/// </summary>
	public void findOpenReceiver () {
		
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
			return;
		}
		
		List<PlayerAI> attackTeam, defTeam;
		
		if (userOnOffense) {
			attackTeam = curUserScriptRef;
			defTeam = curCompScriptRef;
		}
		else {
			attackTeam = curCompScriptRef;
			defTeam = curUserScriptRef;
		}
		
		// Early in the play, defenders count as closer. errorRange starts at 2.5 and falls by
		// 0.015 per step, reaching 0 at about step 167.
		float errorRange = 2.5f - (playTimer * 0.015f); if (errorRange < 0) { errorRange = 0; }
		
		for (int i = 6; i < 11; i++) { //AI only covers receivers (indexes 6-10)
			if (attackTeam[i].blockType == 0) { //if they're not blocking
				// A receiver qualifies only when he is not blocking and is more than 4.5 units
				// sideways from ballOnHash.
				if (Mathf.Abs(attackTeam[i].trans.position.x - ballOnHash) > 4.5f) { //make sure the receiver is NOT in the center of the field
					float minDist = 100;
					for (int j = 0; j < 11; j++) {
						if (!defTeam[j].isBlocking) {
							
							float dist = Vector3.Distance (attackTeam[i].trans.position, defTeam[j].trans.position);
							Vector3 distVec = defTeam[j].trans.position - attackTeam[i].trans.position;
							
							//Defenders behind the receiver count as farther away
							if (Vector3.Dot(attackTeam[i].trans.forward, distVec) < 0) {
								dist *= 1.5f;
							}
							
							if (dist < minDist) { minDist = dist; }
						}
					}
				
					//Check distance
					float threshold = 1.1f + 0.1f * (userDifficulty) + (errorRange * 1.5f);
				
					// threshold is the free space a receiver needs: at userDifficulty 4 and step
					// 100 it is 1.1 + 0.4 + 1.5 = 3.0. A larger userDifficulty demands more space.
					if (minDist > threshold) {
						
						// The pass leads the receiver along his facing by 0.52 of his distance
						// from the passer (10.4 units at a distance of 20), or by 1 unit when he
						// is behind the line. The point is kept at or short of z 52.5.
						float dist = Vector3.Distance(ballHolderScript.trans.position, attackTeam[i].trans.position)*0.52f;
						
						if (attackTeam[i].trans.position.z < ballOn) {
							dist = 1;
						}
						
						Vector3 tempPassDest = attackTeam[i].trans.position + attackTeam[i].trans.forward*dist;
						
						if (tempPassDest.z > 52.5f) { tempPassDest = new Vector3(tempPassDest.x, 0f, 52.5f); }
						
						// The lead point must also be clear of every defender by the threshold.
						bool openFlag = true;
						for (int k = 0; k < 11; k++) {
							if (!curUserScriptRef[k].isBlocking) {
								float dist2 = Vector3.Distance (tempPassDest, defTeam[k].trans.position);
								if (dist2 < threshold) { openFlag = false; break; }
							}
						}
						
						Vector2 rand = Vector2.zero;
						float scale = 0f;
						// Passes past the line get random scatter that grows with a moving passer,
						// a backward throw, distance and low accuracy.
						if (tempPassDest.z > ballOn) {
							if (ballHolderAnim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState) {
								scale += 0.1f + userDifficulty*0.2f;
							}
					
							Vector3 passDir = passCircleTrans.position - ballHolderScript.trans.position;
							
							if (Vector3.Dot(ballHolderScript.trans.forward, passDir) < 0f) {
								scale += userDifficulty*0.15f;
							}
						
							scale += Vector3.Distance(ballHolderScript.trans.position, tempPassDest)*0.075f;
						
							scale *= (1 + (99 - ballHolderScript.getThrowingAccuracy ()) / 100);
						
							scale *= 0.8f + userDifficulty/15f; //create a multiplier based on the difficulty
							
							scale /= 2f;
						
							rand = Random.insideUnitCircle * scale;
						}
					
						// The lead point must also lie within 12 units of the centre (the
						// sidelines are at 12.8). The first receiver to pass all tests gets the
						// ball, and the scan stops.
						if (openFlag && Mathf.Abs (tempPassDest.x) < 12) {
							throwStarted = true; bulletPass = false;
							ballHolderAnim.SetBool(hash.throwBallBool, true);
							
							passDestination = new Vector3(tempPassDest.x + rand.x, 0, tempPassDest.z + rand.y);
							
							compReceiver = i;
							
							//Turn CompQB to throw in correct direction
							ballHolderScript.trans.rotation = Quaternion.LookRotation(passDestination - ballHolderScript.trans.position);
							break;
						}
					}
				}
			}
		}
	}
	
	//Find the receiver closest to the pass destination
	private int findUserReceiver (List<PlayerAI> players) {
		int receiverRef = -1;
		float minDist = 10000f;
		
		// Ties keep the lower slot; -1 comes back only if no distance is below 10000.
		for (int i = 6; i < 11; i++) {
			float dist = Vector3.Distance(players[i].trans.position, passDestination);
			if (dist < minDist) { receiverRef = i; minDist = dist; }
		}
		
		return receiverRef;
	}
	
	public void shakeCamera () {
		cameraScript.shakeOnce (0.75f, 0.2f, 0.05f);
	}
	
	/// <summary>
	/// Stops a play: plays the result clip, decides whether the clock stops, records the spot and
	/// freezes all 22 players in place. FixedUpdate's after-play phase then spots the ball and
	/// calls cleanUpPlay.
	/// </summary>
	public void endPlay (PlayEndType type) {
		
		if (runningPat && type == PlayEndType.Incomplete) { announcerScript.PlayFailedTwoPointCon(); }
		else if (type == PlayEndType.Tackle) {
			// A tackle behind z -0.5 plays the safety clip. cleanUpPlay scores the safety from the
			// spotted ball.
			if (ballHolderScript.trans.position.z < -0.5f) { announcerScript.PlaySafety(); }
			else if (ballHolderScript.trans.position.z < ballOn && !turnover) { announcerScript.PlayTackledForLoss(); }
			else { announcerScript.PlayNormalTackle(); }
			
			ballHolderAnim.SetFloat (hash.speedFloat, 0f);
		}
		
		Screen.showCursor = true;
		
		// The clock stops on incompletions, out of bounds, touchdowns, fourth-down plays, kicks
		// and turnovers. Otherwise the remaining time is saved for the 10-second runoff check in
		// FixedUpdate.
		if (type == PlayEndType.Incomplete || type == PlayEndType.OOB || type == PlayEndType.Touchdown || down == 4 || playType == PlayType.Punt || playType == PlayType.Kickoff || turnover) {
			
			runClock = false;
			
			//Check for converted extended time
			if (type == PlayEndType.Touchdown && clock.text == "0:00" && !runningPat) { 
				extendTime = true;
			}
		}
		else {
			endOfPlayTimer = gameLength - Mathf.CeilToInt(clockTimer);
		}
		
		// min holds the whole minutes left, for the computer's timeout below.
		int remaining = gameLength - Mathf.CeilToInt(this.clockTimer);
		float min = (remaining / 60) % 60;
		
		passCircle.SetActive(false);
		playOver = true; playActive = false;
		playEndType = type;
		afterPlayTimer = 0;
		
		// In the last minute, with the clock still running, the computer uses a timeout when the
		// user leads, or at any point in the first half.
		if (runClock && down < 4 && min < 1) {
			// callTimeout's computer branch needs the computer on offence, so this takes effect
			// only when the computer has the ball.
			if (userScore > compScore || quarter == 1) {
				if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
					callTimeout("comp");
				}
			}
		}
		
		//Save the ball position if the ball is held
		if (ballHolder != null || (playType == PlayType.Punt && type == PlayEndType.OOB)) {
			// The z saved here is used as the spot at afterPlayTimer 30. Punts that go out of
			// bounds save it too.
			tempBallPos = ballScript.trans.position.z;
		}
		
		for (int i = 0; i < 11; i++) {
			// Each player's target becomes where he stands, and catch and blocking animations are
			// cleared. coveringPlayerScript is cleared for the side with the ball.
			curUserScriptRef[i].target = curUserScriptRef[i].trans.position;
			curCompScriptRef[i].target = curCompScriptRef[i].trans.position;
			
			Animator anim = curUserScriptRef[i].getAnimator();
			anim.SetInteger(hash.catchTypeInt, 0);
			if (anim.GetBool (hash.isBlockingBool)) {
				anim.SetFloat (hash.speedFloat, 0f);
				anim.SetBool (hash.isBlockingBool, false);
			}
			
			anim = curCompScriptRef[i].getAnimator();
			anim.SetInteger(hash.catchTypeInt, 0);
			if (anim.GetBool (hash.isBlockingBool)) {
				anim.SetFloat (hash.speedFloat, 0f);
				anim.SetBool (hash.isBlockingBool, false);
			}
			
			if (userOnOffense) {
				curUserScriptRef[i].coveringPlayerScript = null;
			}
			else {
				curCompScriptRef[i].coveringPlayerScript = null;
			}
		}
	}
	
	/// <summary>
	/// Settles the play. It advances the down, scores safeties, touchdowns and conversions, changes
	/// possession, refreshes the yard line and reopens play selection. For a computer offence it
	/// also preselects the computer's play.
	/// </summary>
	public void cleanUpPlay () {
		
		//Allow play selection to proceed after a play ends
		ControllerManagerGame.playSelectedWithCont = false;
		
		playSelectedDef = false;
		playSelectedOff = false;
		savedFlip = false;
		checkForEnd = true;
		
		ballScript.toss = false;
		
		if (playType == PlayType.Kickoff) {
			tee.SetActive (false);
			firstDownLine.renderer.enabled = true;
			lineOfScrimmage.renderer.enabled = true;
		}
		passCircle.SetActive(false);
		landingSpot.renderer.enabled = false;
		
		for (int i = 0; i < 11; i++) {
			curCompScriptRef[i].circle.gameObject.renderer.enabled = false;
			curUserScriptRef[i].circle.gameObject.renderer.enabled = false;
		}
		
		deactivatePlayers();
		
		setUserPlayer(-1);
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) { setUserPlayerP2(-1); }
		
		// The down is advanced first, so after a fourth-down play it reads 5, which the check
		// below treats as a turnover on downs.
		down++;
		
		// An onside kick kept by the kicking side earns a fresh first down.
		if (onsideKick && !turnover) {
			setFirstDown();
		}
		
		//fix ball OOB at the endzone
		if (ballOn > 48 && turnover) {
			// A turnover spotted past 48 becomes 38.4 before changePossession mirrors it to 9.6.
			ballOn = 38.4f;
		}
		
		//SAFETY!
		if (ballOn < 0 && !turnover) {
			// Safety: a spot behind z 0 without a turnover gives the defence 2 points. The side
			// that conceded then kicks from the 12-unit spot (25 yards), since changePossession
			// leaves it with the ball.
			down = 1;
			addScore(-2);
			playEndType = PlayEndType.Safety;
			runClock = false;
			changePossession(ChangePosType.Kickoff);
			announcerScript.PlaySafety();
		}
		
		//automatically give the first down
		if (ballOn >= firstDown) { setFirstDown(); }
		
		// For a defensive touchdown, the sides flip before addScore(6) below, so the points go to
		// the scorer.
		if (playEndType == PlayEndType.Touchdown && turnover) {
			if (userOnOffense) {
				playsSelection.SetToDefense();
				userOnOffense = false;
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
					playsSelectionP2.SetToOffense();
			}
			else {
				playsSelection.SetToOffense();
				userOnOffense = true;
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
					playsSelectionP2.SetToDefense();
			}
		}
		
		// Touchdowns, turnovers on downs, punts and field goals end the series. A touchdown adds 6
		// and starts the conversion from 40.8, which is 7.2 units (15 yards) out; a conversion
		// touchdown adds 2. A made field goal or any finished conversion leads to a kickoff, and
		// the rest change possession at the spot.
		if (playEndType == PlayEndType.Touchdown || down == 5 || playType == PlayType.Punt || playType == PlayType.FG) {
			//Account for TD, FG or turnover on downs/missed FG/Punt
			if (playEndType == PlayEndType.Touchdown) {
				if (runningPat) {
					addScore(2);
					announcerScript.PlayMadeTwoPointCon();
					changePossession(ChangePosType.Kickoff);
				}
				else { addScore(6); runningPat = true; ballOn = 40.8f; ballOnHash = 0; }
			}
			else if (playEndType == PlayEndType.MadeFG || runningPat) {
				changePossession (ChangePosType.Kickoff);
			}
			else {
				if (down == 5 && (playType == PlayType.Run || playType == PlayType.Pass)) {
					announcerScript.PlayFailed4thDownCon();
				}
				
				changePossession (ChangePosType.AtPos);
			}
			
		}
		else if (runningPat) {
			changePossession (ChangePosType.Kickoff);
		}
		//Renormalize the offense and defense if a different player takes over the ball (no kicks/punts/td/safeties etc.)
		else if (turnover) {
			changePossession (ChangePosType.AtPos);
		}
		
		// After a kickoff without a turnover, the panels are set to match userOnOffense.
		if (!turnover) {
			if (onsideKick || playType == PlayType.Kickoff) {
				if (userOnOffense) {
					playsSelection.SetToOffense();
					if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
						playsSelectionP2.SetToDefense();
				}
				else {
					playsSelection.SetToDefense();
					if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
						playsSelectionP2.SetToOffense();
				}
			}
		}
		// The yard-line and down-and-distance labels use the final ballOn, so this call follows
		// every change above.
		setYardline();	
		
		ballScript.rigidbd.velocity = Vector3.zero; ballScript.rigidbd.angularVelocity = Vector3.zero;
		ballScript.trans.eulerAngles = Vector3.forward; ballScript.trans.parent = null;
		ballHolder = null;
		
		// Selection reopens unless the half is over, which means 0:00 with no extension and no
		// second-half tie. The down-and-distance call is skipped on the kickoff spots 16.8 and 12.
		if (clock.text != "0:00" || extendTime || (quarter > 1 && userScore == compScore)) {	
			playsSelection.showPlaysUI(); 
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) { playsSelectionP2.showPlaysUI(); }
			if (!runningPat && ballOn != 16.8f && ballOn != 12) { announcerScript.PlayDownAndDist(); }
		}
		
		if (!userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
			// The computer's offence is picked now, after possession has settled, so its formation
			// group can be shown while the user picks a defence. Groups 0 and 1 share a label, as
			// do 3 and 4.
			savedOffPlay = getOffPlay();
			int group = savedOffPlay[0][4];
			
			if (group == 0 || group == 1) { hudScript.SetFormationText("OFFENSE: 3WR, 1RB, 1TE"); }
			else if (group == 2) { hudScript.SetFormationText("OFFENSE: 5WR"); }
			else if (group == 3 || group == 4) { hudScript.SetFormationText("OFFENSE: 2WR, 2RB, 1TE"); }
			else if (group == 5) { hudScript.SetFormationText("OFFENSE: 4WR, 1RB"); }
			else if (group == 6) { hudScript.SetFormationText("OFFENSE: 1WR, 2RB, 2TE"); }
			else if (group == 7) { hudScript.SetFormationText("OFFENSE: PUNT"); }
			else if (group == 8) { hudScript.SetFormationText("OFFENSE: FIELD GOAL"); }
			else { hudScript.SetFormationText(string.Empty); }
		}
		
		UIVisibleTimer = 101;
		ballScript.trans.position = new Vector3(ballOnHash + 0.1f, 0, ballOn);
		cameraScript.resetCamera();
		
		if (PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
			playerTxtP2.text = string.Empty;
		}
		
		// Fourth downs and conversion tries force formation 7 on both panels.
		if (down == 4 || (playEndType == PlayEndType.Touchdown && runningPat)) { 
			
			if (userOnOffense) { 
				playsSelection.ForceOffFormation(7);
				
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					playsSelectionP2.ForceDefFormation(7);
				}
			}
			else {
				playsSelection.ForceDefFormation(7);
				
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					playsSelectionP2.ForceOffFormation(7);
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Moves the ball for a new series. Kickoff leaves the sides as they are, so the side that just
	/// scored, or just conceded a safety, kicks from 16.8 (35 yards) or 12 (25 yards). AtPos
	/// mirrors the spot and swaps sides. Both types end with a first down from setFirstDown.
	/// </summary>
	private void changePossession (ChangePosType type) {
		
		if (type == ChangePosType.Kickoff) {
			if (playEndType == PlayEndType.Safety) { ballOn = 12; }
			else { ballOn = 16.8f; }
			ballOnHash = 0.1f;
			if (userOnOffense) { playsSelection.ForceKickoffPlays(); }
			else { playsSelection.ForceKickReturnPlays(); }
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				if (userOnOffense) { playsSelectionP2.ForceKickReturnPlays(); }
				else { playsSelectionP2.ForceKickoffPlays(); }
			}
		}
		else if (type == ChangePosType.AtPos) {
			// Each side attacks toward 48, so the spot is mirrored: a spot at 30 becomes 18.
			ballOn = 48 - ballOn;
			ballOnHash = 0;
			// Kickoff out of bounds: a carrier past 48 gives 9.6 (20 yards), and a ball that went
			// out before anyone held it gives 16.8 (35 yards).
			if (playType == PlayType.Kickoff && playEndType == PlayEndType.OOB) {
				if (ballHolder != null) {
					if (ballHolderScript.trans.position.z > 48) { ballOn = 9.6f; }
				}
				else {
					ballOn = 16.8f;
				}
			}
		}
		
		runningPat = false;
		extendTime = false;
		cameraScript.resetCamera();
		
		if (type != ChangePosType.Kickoff) {
			if (userOnOffense) {
				playsSelection.SetToDefense();
				userOnOffense = false;
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					playsSelectionP2.SetToOffense();
				}
			}
			else {
				playsSelection.SetToOffense();
				userOnOffense = true;
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
					playsSelectionP2.SetToDefense();
				}
			}
		}
		setFirstDown();
	}
	
	/// <summary>
	/// Starts a new set of downs 4.8 units (10 yards) ahead. When that point reaches the goal at
	/// 48, the first-down line is hidden, which setYardline reads as goal to go.
	/// </summary>
	private void setFirstDown () {
		down = 1;
		firstDown = ballOn + 4.8f;
		if (firstDown >= 48) {
			firstDownLine.renderer.enabled = false;
		}
		else {
			firstDownLine.renderer.enabled = true;
			firstDownLine.transform.position = new Vector3(0, 0.01f, firstDown);
		}
	}

	private void setYardline () {
		float yardline;
		// Yard line from ballOn: the first 24 units count up from 0 to 50, and the rest count down
		// with the arrow flipped. ballOn 30 gives 50 - 6 / 24 * 50 = 37.5, which rounds to 38.
		if (ballOn < 24) {
			yardline = (ballOn / 24f) * 50;
			
			yardlineArrow.localScale = new Vector3 (1, 1, 1);
		}
		else {
			yardline = 50 - ((ballOn - 24) / 24f) * 50;
			
			yardlineArrow.localScale = new Vector3 (1, -1, 1);
		}
		
		yardline = Mathf.Round(yardline);
		lblYardline.text = yardline.ToString ();
		
		// Distance in yards at about 0.4795 units per yard: 4.8 units gives 10.01, shown as 10.
		// Anything below 0.49 yards reads "In".
		float fd = (firstDown - ballOn) / 0.4795f;
		string g;
		
		if (!firstDownLine.renderer.enabled) { g = "Gl"; }
		else if (fd < 0.49f) { g = "In"; }
		else { g = Mathf.Round(fd).ToString (); }
		
		string str = "1st & " + g;
		if (down == 2) { str = "2nd & " + g; }
		else if (down == 3) { str = "3rd & " + g; }
		else if (down == 4) { str = "4th & " + g; }
		
		downAndDist.text = str;
	}
	
	/// <summary>
	/// Hides all 30 players of each team and leaves the empty 31st slot alone.
	/// </summary>
	private void deactivatePlayers () {
		for (int i = 0; i < userTeam.Length-1; i++) {
			userTeam[i].SetActive(false);
			compTeam[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Finds a running lane near the ball carrier. Thirty-one rays, 0.3 apart across 9 units
	/// centred on ballOnHash, look 3 units forward from 1 unit behind the line, and each clear ray
	/// marks an open cell. Each open cell is then given the width of its run. The best cell within
	/// 5 of the carrier is chosen by closeness plus width, and the hole's centre x is returned just
	/// short of the line.
	/// </summary>
	public Vector3 findHole () {
		
		float lPos = ballOnHash - 4.5f;
		int[] openWidth = new int[31];
		
		for (int i = 0; i < openWidth.Length; i++) {
			Vector3 rayPos = new Vector3(lPos + i * 0.3f, 1, ballOn - 1f);
			
			if (Physics.Raycast (rayPos, Vector3.forward, 3f)) {
				openWidth[i] = 0;
				Debug.DrawLine (rayPos, rayPos + Vector3.forward * 3f, Color.red);
			}
			else {
				openWidth[i] = 1; Debug.DrawLine (rayPos, rayPos + Vector3.forward * 3f, new Color(0, 0.75f, 0));
			}
		}
		
		// Run-length pass: 0 1 1 1 0 becomes 0 3 3 3 0. After a run, i jumps to its end, and the
		// loop step skips the blocked cell that follows.
		for (int i = 0; i < openWidth.Length; i++) {
			if (openWidth[i] == 0) { continue; }
			else {
				int j = i;
				while (j+1 < openWidth.Length && openWidth[j+1] != 0) { j++; }
				
				int n = j-i+1; j = i;
				while (j < i+n) { openWidth[j] = n; j++; }
				i = n+i;
			}
		}
		
		// index is the carrier's cell, offset by one, and the search window is clamped to the
		// array.
		int index = Mathf.FloorToInt((ballHolderScript.trans.position.x - lPos) / 0.3f) + 1;
		int maxShift = 5; //Can shift up to 5 indexes away (1.5 yards from the QB in either direction)
		
		int shiftMin = index - maxShift; int shiftMax = index + maxShift;
		if (shiftMin < 0) { shiftMin = 0; }
		if (shiftMax > openWidth.Length - 1) { shiftMax = openWidth.Length - 1; }
		
		int bestIndex = 0; int bestScore = -1000;
		for (int i = shiftMin; i <= shiftMax; i++) {
			// Score is 5 - distance + width, so a 3-wide run two cells away (6) beats a 1-wide one
			// next to the carrier (5). Ties keep the lower index.
			int score = maxShift - Mathf.Abs(index - i) + openWidth[i];
			if (score > bestScore) { bestScore = score; bestIndex = i; }
		}
		
		int startIndex = bestIndex;
		// Walks left to the start of the chosen run so that holeX is its centre. A blocked best
		// cell returns its own ray position.
		for (int i = bestIndex - 1; i > bestIndex - openWidth[bestIndex]; i--) {
			if (i < 0 || i >= openWidth.Length || openWidth[i] == 0) { break; } else { startIndex--; }
		}
		
		float holeX = (lPos + startIndex*0.3f) + (openWidth[bestIndex]/2f)*0.3f;
		
		Debug.DrawLine (ballHolderScript.trans.position, new Vector3(holeX, 0, ballOn), Color.cyan);
		return new Vector3(holeX, 0, ballOn-0.1f);
	}
	
	/// <summary>
	/// Nearest non-blocking user player to the pass target, the loose ball or the carrier. It
	/// returns -1 when all are blocking, which setUserPlayer treats as no control.
	/// </summary>
	private int findClosestUserPlayer () {
		int index = -1; float dist = 10000f;
		Vector3 targetPos;
		
		if (ballHolder == null) {
			if (ballState == 2) { targetPos = passDestination; } //When the ball is thrown
			else { targetPos = ballScript.trans.position; } //When ball is loose (interception, lateral, free-ball)
		}
		else {
			targetPos = ballHolderScript.trans.position; //When someone has the ball
		}
		
		for (int i = 0; i < 11; i++) {
			if (!curUserScriptRef[i].isBlocking) {
				float currDist = Vector3.Distance(curUserScriptRef[i].trans.position, targetPos);
				if (currDist < dist) {
					dist = currDist;
					index = i;
				}
			}
		}
		return index;
	}
	
	/// <summary>
	/// Gives the user control of on-field slot index, or no player with -1. The previous player
	/// loses his ring and name tag and, between plays, his Speed. anim, userPlayerScript and
	/// userPlayerSpeed cache the new player for MovementManagement and initThrow; with -1 they keep
	/// their old values.
	/// </summary>
	public void setUserPlayer(int index) {
		
		if (userPlayer != null) {
			userPlayerScript.circle.gameObject.renderer.enabled = false;
			playerTxt.text = string.Empty;
			
			if (!playActive && !playOver) {
				anim.SetFloat(hash.speedFloat, 0f);
			}
		}
		
		userPlayerIndex = index;
		if (index != -1) {
			userPlayer = curUserPlayers[index];
			anim = curUserScriptRef[index].getAnimator();
			userPlayerScript = curUserScriptRef[index];
			userPlayerSpeed = userPlayerScript.getSpeed();
			
			nameHolder.position = userPlayerScript.trans.position;
			playerTxt.text = userPlayerScript.getName();
			userPlayerScript.circle.gameObject.renderer.enabled = true;
		}
		else { userPlayer = null; playerTxt.text = string.Empty; }
		
	}
	
	/// <summary>
	/// P2 version of findClosestUserPlayer, searching the computer-side team.
	/// </summary>
	private int findClosestUserPlayerP2 () {
		int index = -1; float dist = 10000f;
		Vector3 targetPos;
		
		if (ballHolder == null) {
			if (ballState == 2) { targetPos = passDestination; } //When the ball is thrown
			else { targetPos = ballScript.trans.position; } //When ball is loose (interception, lateral, free-ball)
		}
		else {
			targetPos = ballHolderScript.trans.position; //When someone has the ball
		}
		
		for (int i = 0; i < 11; i++) {
			if (!curCompScriptRef[i].isBlocking) {
				float currDist = Vector3.Distance(curCompScriptRef[i].trans.position, targetPos);
				if (currDist < dist) {
					dist = currDist;
					index = i;
				}
			}
		}
		return index;
	}
	
	/// <summary>
	/// P2 version of setUserPlayer for the computer-side team, caching animP2 and
	/// userPlayerScriptP2.
	/// </summary>
	public void setUserPlayerP2(int index) {
		
		if (userPlayerP2 != null) {
			userPlayerScriptP2.circle.gameObject.renderer.enabled = false;
			playerTxtP2.text = string.Empty;
			
			if (!playActive && !playOver) {
				animP2.SetFloat(hash.speedFloat, 0f);
			}
		}
		
		userPlayerIndexP2 = index;
		if (index != -1) {
			userPlayerP2 = curCompPlayers[index];
			animP2 = curCompScriptRef[index].getAnimator();
			userPlayerScriptP2 = curCompScriptRef[index];
			userPlayerSpeedP2 = userPlayerScriptP2.getSpeed();
			
			nameHolderP2.position = userPlayerScriptP2.trans.position;
			playerTxtP2.text = userPlayerScriptP2.getName();
			userPlayerScriptP2.circle.gameObject.renderer.enabled = true;
		}
		else { userPlayerP2 = null; playerTxtP2.text = string.Empty; }
		
	}
	/// <summary>
	/// Clears catch animations and caughtAnim for all 22 players.
	/// </summary>
	public void resetCatchTypes () {
		
		for (int i = 0; i < 11; i++) {
			curUserScriptRef[i].getAnimator().SetInteger (hash.catchTypeInt, 0);
			curUserScriptRef[i].caughtAnim = false;
			curCompScriptRef[i].getAnimator().SetInteger (hash.catchTypeInt, 0);
			curCompScriptRef[i].caughtAnim = false;
		}
		
	}
	
	/// <summary>
	/// Makes on-field slot index of the given team the carrier, or clears the carrier when index is
	/// -1 or no play is live. It marks turnovers, updates carry and catch stats, attaches the ball
	/// to a hand with physics off, reassigns blockers, and hands control to the user or P2 when
	/// their side has the ball.
	/// </summary>
	public void setBallHolder (int index, bool onUserTeam) {
		
		// During a handoff toss, a defender cannot take the ball unless his slot number equals the
		// handoff target's.
		if (ballScript.toss && index != handOffTargetIndex) {
			if ((onUserTeam && !userOnOffense) || (!onUserTeam && userOnOffense)) {
				return;
			}
		}
		
		// A kickoff starts the clock when anyone gains the ball.
		if (playType == PlayType.Kickoff) { runClock = true; }
		// The defending side gaining the ball is a turnover.
		if ((onUserTeam && !userOnOffense) || (!onUserTeam && userOnOffense)) { setTurnover(); }
		
		if (ballScript.toss) { ballScript.toss = false; }
		
		if (index != -1 && playActive) {
			
			if (playType == PlayType.Pass && ballThrown) {
				resetCatchTypes();
			}
			
			float tempYards = ((ballScript.trans.position.z - ballOn) / 24) * 50;
			// Completions over 40 yards get the long-completion clip.
			if (ballState == 2) { if (tempYards > 40f) { announcerScript.PlayCompletedLong(); } else { announcerScript.PlayCompletedPass(); } }
			
			if (ballHolder != null) {
				ballHolderScript.circle.gameObject.renderer.enabled = false;
			}
			
			if (onUserTeam) {
				
				ballHolder = curUserPlayers[index];
				ballHolderScript = curUserScriptRef[index];
				
				// A handoff to anyone but slot 5 counts as a rush, and a catch by the side with
				// the ball counts as a completion and a reception.
				if (ballState == 3 && index != 5 && playType == PlayType.Run && ballHolderScript.statsIndex < rushes.Length) {
					rushes[ballHolderScript.statsIndex]++;
				}
				else if (ballState == 2 && userOnOffense && ballHolderScript.statsIndex < receptions.Length) { qbComp++; receptions[ballHolderScript.statsIndex]++; }
			}
			else {
				ballHolder = curCompPlayers[index];
				ballHolderScript = curCompScriptRef[index];
				ballHolderScript.circle.gameObject.renderer.enabled = true;
				
				if (ballState == 3 && index != 5 && playType == PlayType.Run && ballHolderScript.statsIndex < rushesP2.Length) { 
					rushesP2[ballHolderScript.statsIndex]++; 
				}
				else if (ballState == 2 && !userOnOffense && ballHolderScript.statsIndex < receptionsP2.Length) { qbCompP2++; receptionsP2[ballHolderScript.statsIndex]++; }
			}
			if ((!userOnOffense && !turnover) || (userOnOffense && turnover)) {
				playerTxtP2.text = ballHolderScript.getName();
			}
			
			ballScript.ballCollider.radius = 0.1f;
			
			ballHolderAnim = ballHolderScript.getAnimator();
			ballHolderScript.lookForBlockers = false;
			ballHolderScript.blockType = 0;
			ballHolderScript.setCatchType(0);
			ballHolderScript.trans.position = new Vector3(ballHolderScript.trans.position.x, 0f, ballHolderScript.trans.position.z);
			
			// hasBall is set for everyone except slot 5 on non-pass plays, such as the quarterback
			// on a run.
			if (index != 5 || playType == PlayType.Pass) {
				ballHolderAnim.SetBool(hash.hasBallBool, true);
				ballHolderScript.reachedGoal = false;
				ballHolderScript.caughtAnim = false;
			}
			
			landingSpot.renderer.enabled = false;
			
			ballHolderAnim.SetLayerWeight(2,1);
			
			// While held, the ball has no gravity or collisions and rides the right hand, or the
			// left hand on field goals.
			ballScript.rigidbd.useGravity = false; ballScript.rigidbd.detectCollisions = false;
			if (playType != PlayType.FG) {
				ballScript.trans.parent = ballHolderScript.rightHandFinger;
				ballPosition = BallPos.hand;
			} else {
				ballScript.trans.parent = ballHolderScript.leftHandFinger;
				ballPosition = BallPos.hand;
			}
			ballScript.trans.localPosition = Vector3.zero;
			ballScript.trans.localRotation = Quaternion.identity;
			ballScript.rigidbd.velocity = Vector3.zero;
			ballScript.rigidbd.angularVelocity = Vector3.zero;
			
			// On runs and punts, once the handoff-target slot holds the ball, ball collisions with
			// the side with the ball are restored.
			if (playType == PlayType.Run || playType == PlayType.Punt) {
				if (index == handOffTargetIndex) {
					if (userOnOffense) {
						for (int i = 0; i < 11; i++) {
							Physics.IgnoreCollision (ball.collider, curUserPlayers[i].collider, false);
						}
					}
					else {
						for (int i = 0; i < 11; i++) {
							Physics.IgnoreCollision (ball.collider, curCompPlayers[i].collider, false);
						}
					}
				}
			}
			
			// The carrier's own collider ignores the ball.
			Physics.IgnoreCollision (ballHolder.collider, ballScript.ballCollider);
			// Anyone but slot 5 taking the ball starts the convergence. Speeds reset and the other
			// side detects the carrier. Blockers are set for the new side after a turnover, or for
			// the passing side after a catch.
			if (index != 5) {
				
				convergeOnBall = true;
				
				if (userOnOffense) {
					for (int i = 0; i < 11; i++) { 
						curUserScriptRef[i].resetSpeed();
						curCompScriptRef[i].detectHandoff (); 
					}
					
					if (turnover) { enableAllBlockers(curCompScriptRef); disableAllBlockers (curUserScriptRef); }
					else if (playType == PlayType.Pass) { enableAllBlockers(curUserScriptRef); }
				}
				else { 
					for (int i = 0; i < 11; i++) {
						curCompScriptRef[i].resetSpeed(); 
						curUserScriptRef[i].detectHandoff (); 
					}
					
					if (turnover) { enableAllBlockers(curUserScriptRef); disableAllBlockers (curCompScriptRef); }
					else if (playType == PlayType.Pass) { enableAllBlockers(curCompScriptRef); }
				}			
			}
			
			// The user takes his carrier unless it is the quarterback on a non-pass play whose
			// ball was not loose. A user defender who recovers an onside kick is also taken over.
			if (userOnOffense && onUserTeam) { 
				if (ballHolderScript.getPosition() != "QB" || playType == PlayType.Pass || ballState == 6) {
					setUserPlayer(index); 
				}
			}
			if (!userOnOffense && onsideKick && turnover) {
				setUserPlayer(index);
			}
			
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer) {
				if (!userOnOffense) { 
					if (ballHolderScript.getPosition() != "QB" || playType == PlayType.Pass || ballState == 6) { 
						setUserPlayerP2(index); 
					}
				}
				if (userOnOffense && onsideKick && turnover) {
					setUserPlayerP2(index);
				}
			}
			
			// In coach mode, a user defender who gains the ball is given to the user.
			if (!userOnOffense && onUserTeam && PersistentData.pd.quickMatchType == QuickMatchType.CoachMode) {
				setUserPlayer(index);
			}
			
			ballState = 1; ballAnim.SetInteger("BallState", ballState);
			
			// A computer carrier heads straight downfield to z 52.
			if (!userOnOffense && PersistentData.pd.quickMatchType != QuickMatchType.PlayerVsPlayer) {
				ballHolderScript.target = new Vector3(ballHolderScript.trans.position.x, 0f, 52f);
			}
		}
		else {
			ballHolder = null;
			ballHolderScript = null;
		}
			
	}
	
	private void enableAllBlockers (List<PlayerAI> playersScripts) {
		
		for (int i = 0; i < 11; i++) {
			playersScripts[i].lookForBlockers = true;
			playersScripts[i].blockType = 1;
		}
		
	}
	
	private void disableAllBlockers (List<PlayerAI> playersScripts) {
		
		for (int i = 0; i < 11; i++) {
			playersScripts[i].lookForBlockers = false;
			playersScripts[i].blockType = 0;
		}
		
	}
	
	/// <summary>
	/// Looks up the GameObject's slot and forwards it, with -1 when the object is not on the field.
	/// </summary>
	public void setBallHolder(GameObject go, bool onUserTeam) {
		setBallHolder(getPlayerIndex(go), onUserTeam);
	}
	
	/// <summary>
	/// Searches the user's 11 and then the computer's. It returns only the slot, so the caller
	/// supplies the team.
	/// </summary>
	public int getPlayerIndex (GameObject go) {
		for (int i = 0; i < 11; i++) {
			GameObject curPlayer = curUserPlayers[i];
			if (curPlayer == go) { return i; }
		}
		for (int i = 0; i < 11; i++) {
			GameObject curPlayer = curCompPlayers[i];
			if (curPlayer == go) { return i; }
		}
		
		return -1;
	}
	
	/// <summary>
	/// Marks a change of possession mid-play; turnover stats count only on runs and passes. Every
	/// player's catch and goal state is reset, along with both quarterbacks' throw and stance.
	/// </summary>
	private void setTurnover () {
		turnover = true;
		
		if (playType == PlayType.Run || playType == PlayType.Pass) {
			if (userOnOffense) { uTurnovers++; } else { cTurnovers++; }
		}
		
		for (int i = 0; i < 11; i++) {
			curUserScriptRef[i].setCatchType(0);  curUserScriptRef[i].caughtAnim = false; 
			curUserScriptRef[i].reachedGoal = false;
			curCompScriptRef[i].setCatchType(0); curCompScriptRef[i].caughtAnim = false; 
			curCompScriptRef[i].reachedGoal = false;
		}
		
		curUserScriptRef[5].getAnimator().SetBool(hash.throwBallBool, false);
		curUserScriptRef[5].getAnimator().SetInteger(hash.stanceInt, 0);
		
		curCompScriptRef[5].getAnimator().SetBool(hash.throwBallBool, false);
		curCompScriptRef[5].getAnimator().SetInteger(hash.stanceInt, 0);
	}
		
	/// <summary>
	/// Moves the user's player from stick input through the Animator. Input turns him (before the
	/// snap or while in locomotion, and never mid-throw) and drives Speed toward 5.5 with damping.
	/// No input stops him at once. The Animator's playback speed sets the pace.
	/// </summary>
	private void MovementManagement (float horizontal, float vertical) {
		
		if (horizontal != 0f || vertical != 0f) {
			if ((!playActive || anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)) {
				if (!throwStarted) {
					setRotation(horizontal, vertical, userPlayer, userPlayerScript);
				}
			}
			
			anim.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
		}
		else {
			anim.SetFloat(hash.speedFloat, 0f);
		}
		
		// Defenders start slowly: the penalty is 0.35 at step 0, 0.175 at step 25 and 0 at step
		// 50.
		float subWhenInMotion = 0f;
		if (!userOnOffense && playActive && playTimer < 50) {
			subWhenInMotion = ((50 - playTimer) / 50f) * 0.35f;
		}
		
		// Sprint, on offence only, adds 0.3 up to a cap of 1.1, so 0.9 becomes 1.1. Each step in
		// locomotion spends one sprint point.
		if (userOnOffense && userSprint && userPlayerScript.sprint > 0) {
			if (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState) {
				anim.speed = Mathf.Min(userPlayerSpeed + 0.3f, 1.1f);
				userPlayerScript.sprint--;
			}
			else { anim.speed = userPlayerSpeed - subWhenInMotion; }
		}
		else { anim.speed = userPlayerSpeed - subWhenInMotion; }
	
	}
	
	/// <summary>
	/// P2 version of MovementManagement, with the offence and defence roles swapped.
	/// </summary>
	private void MovementManagementP2 (float horizontal, float vertical) {
		
		if (horizontal != 0f || vertical != 0f) {
			if ((!playActive || animP2.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)) {
				if (!throwStarted) {
					setRotation(horizontal, vertical, userPlayerP2, userPlayerScriptP2);
				}
			}
			
			animP2.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
		}
		else {
			animP2.SetFloat(hash.speedFloat, 0f);
		}
		
		float subWhenInMotion = 0f;
		if (userOnOffense && playActive && playTimer < 50) {
			subWhenInMotion = ((50 - playTimer) / 50f) * 0.35f;
		}
		
		if (!userOnOffense && userSprintP2 && userPlayerScriptP2.sprint > 0) {
			if (animP2.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState) {
				animP2.speed = Mathf.Min(userPlayerSpeedP2 + 0.3f, 1.1f);
				userPlayerScriptP2.sprint--;
			}
			else { animP2.speed = userPlayerSpeedP2 - subWhenInMotion; }
		}
		else { animP2.speed = userPlayerSpeedP2 - subWhenInMotion; }
		
	}
	
	/// <summary>
	/// Turns toward the input in world axes. With turnSmoothing 15 and a 0.02 s step, each call
	/// closes 30% of the remaining angle.
	/// </summary>
	private void setRotation (float horizontal, float vertical, GameObject p, PlayerAI pScript) {
		
		Vector3 movement = new Vector3(horizontal, 0f, vertical);
		
		if (movement != Vector3.zero) {
			Quaternion targetRotation = Quaternion.LookRotation(movement, Vector3.up);
			
			Quaternion newRotation = Quaternion.Lerp(pScript.rigidbd.rotation, targetRotation, turnSmoothing * Time.deltaTime);
			
			pScript.rigidbd.MoveRotation(newRotation);
		}
		
	}
	
}
