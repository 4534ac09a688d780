/*
 * Runs the NGUI heads-up display for a football match. It opens and closes the game-stats,
 * player-stats and main menus from keys or buttons, and fills their labels from counters on the
 * GameSetup in mainScript. It also runs the halftime, end-of-game and kickoff-choice screens. The
 * match state itself lives on mainScript and PersistentData.pd; this class copies it into labels
 * and flips flags such as allowSnap, soundOn and announcerOn. The halftime label's text doubles as
 * a mode flag that StartSecondHalf reads, so ShowHalftime or ShowEndOfGame must run first.
 */
using UnityEngine;

public class HUDScript : MonoBehaviour {
	
	public GameSetup mainScript;
	public GameObject gameStats;
	public GameObject playerStatsOff;
	public GameObject playerStatsDef;
	public GameObject mainMenu;
	public GameObject matchupMenu;
	public GameObject ins1;
	public GameObject ins2;
	/// <summary>
	/// Whichever player-stats panel, offense or defense, was chosen last; ShowPlayerStats toggles
	/// this one, and Awake starts it on offense.
	/// </summary>
	public GameObject lastShown;
	public GameObject[] HUDLogos;
	public GameObject[] gameStatsLogos;
	public GameObject[] matchupLogos;
	public GameObject halftimeBG;
	public GameObject closeBtn;
	public GameObject playSelectionBG;
	public GameObject playsBG;
	public GameObject formationHelp;
	public GameObject quarterIcon;
	public GameObject endGamePSBtn;
	public GameObject cameraTypeBtn;
	
	/// <summary>
	/// Read by ExitGame to decide whether a finished season game's score is handed on for the week
	/// simulation.
	/// </summary>
	public bool gameIsOver;
	
	public UILabel[] numsOff;
	public UILabel[] namesOff;
	public UILabel[] rushes;
	public UILabel[] rushYards;
	public UILabel[] receptions;
	public UILabel[] recYards;
	public UILabel[] touchdowns;
	
	public UILabel[] numsDef;
	public UILabel[] namesDef;
	public UILabel[] tackles;
	public UILabel[] sacks;
	public UILabel[] knockdowns;
	public UILabel[] ints;
	public UILabel[] fumRec;
	
	public UILabel uScore;
	public UILabel cScore;
	public UILabel uTotalPlays;
	public UILabel cTotalPlays;
	public UILabel uRushingPlays;
	public UILabel cRushingPlays;
	public UILabel uPassingPlays;
	public UILabel cPassingPlays;
	public UILabel uTotalYards;
	public UILabel cTotalYards;
	public UILabel uRushingYards;
	public UILabel cRushingYards;
	public UILabel uPassingYards;
	public UILabel cPassingYards;
	public UILabel uSacks;
	public UILabel cSacks;
	public UILabel uTurnovers;
	public UILabel cTurnovers;
	public UILabel uUserSacks;
	public UILabel uUserInterceptions;
	public UILabel uCompSacks;
	public UILabel uCompInts;
	public UILabel qbRating;
	public UILabel qbComps;
	public UILabel qbAtt;
	public UILabel qbAccur;
	public UILabel qbYards;
	public UILabel qbTDs;
	public UILabel qbInts;
	
	public UILabel formationHelpTxt;
	public UILabel halftimeTxt;
	public UILabel soundLbl;
	public UILabel announcerLbl;
	
	public GameObject[] passingStars;
	public GameObject[] rushingStars;
	public GameObject[] rushDefStars;
	public GameObject[] passDefStars;
	public GameObject[] specialStars;
	
	/// <summary>
	/// Colors for the OFF and ON states of the sound and announcer labels, built in Awake.
	/// </summary>
	Color red;
	Color green;
	
	void Awake ()
	{
		gameIsOver = false;
		lastShown = playerStatsOff;
		red = new Color(0.827451f,0.14509805f,0.14509805f);
		green = new Color(0.22352941f,0.8235294f,0.14509805f);
	}
	
	void Start ()
	{
		// The saved pref is applied by calling the toggle, which flips whatever soundOn holds, so
		// a saved 0 yields OFF only if sound is on when Start runs; the toggle also rewrites the
		// same key.
		if (PlayerPrefs.HasKey("SoundOn") && PlayerPrefs.GetInt("SoundOn") == 0)
		{
			ToggleSound();
		}
		if (PlayerPrefs.HasKey("AnnouncerOn") && PlayerPrefs.GetInt("AnnouncerOn") == 0)
		{
			ToggleAnnouncer();
		}
	}
	
	void Update ()
	{
		// An else-if chain, so at most one shortcut is handled per frame, with G taking priority
		// over P, T and M.
		if (Input.GetKeyDown(KeyCode.G))
		{
			ShowGameStats();
		}
		else if (Input.GetKeyDown(KeyCode.P))
		{
			ShowPlayerStats();
		}
		else if (Input.GetKeyDown(KeyCode.T))
		{
			CallTimeout();
		}
		else if (Input.GetKeyDown(KeyCode.M))
		{
			ShowMainMenu();
		}
	}
	
	/// <summary>
	/// Each of these link methods only opens an external page through Application.OpenURL.
	/// </summary>
	public void OpenSollaNex ()
	{
		Application.OpenURL("http://www.examplestudio.example/");
	}
	public void LinkToTwitter ()
	{
		Application.OpenURL("https://twitter.com/examplestudio");
	}
	public void LinkToGooglePlus()
	{
		Application.OpenURL("https://plus.google.com/+ExampleStudio/posts");
	}
	public void LinkToYouTube()
	{
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}
	public void LinkToFacebook()
	{
		Application.OpenURL("http://www.facebook.com/ExampleStudio");
	}
	
	public void CallTimeout ()
	{
		// The string tells mainScript which side spends the timeout; the P2 variant below passes
		// "P2" for the second human player.
		mainScript.callTimeout("user");
	}
	
	public void CallTimeoutP2 ()
	{
		mainScript.callTimeout("P2");
	}
	
	/// <summary>
	/// Flips the shared soundOn flag, starts or stops the stadium audio to match, updates the label
	/// and saves 1 or 0 so Start can restore it next time.
	/// </summary>
	public void ToggleSound ()
	{
		if (mainScript.soundOn)
		{
			mainScript.stadium.audio.Stop();
			mainScript.soundOn = false;
			soundLbl.text = "OFF";
			soundLbl.color = red;
			PlayerPrefs.SetInt("SoundOn", 0);
		}
		else
		{
			mainScript.stadium.audio.Play();
			mainScript.soundOn = true;
			soundLbl.text = "ON";
			soundLbl.color = green;
			PlayerPrefs.SetInt("SoundOn", 1);
		}
	}
	
	/// <summary>
	/// Same pattern as ToggleSound, but only the flag, label and pref change; no audio is touched
	/// here.
	/// </summary>
	public void ToggleAnnouncer ()
	{
		if (mainScript.announcerOn)
		{
			mainScript.announcerOn = false;
			announcerLbl.text = "OFF";
			announcerLbl.color = red;
			PlayerPrefs.SetInt("AnnouncerOn", 0);
		}
		else
		{
			mainScript.announcerOn = true;
			announcerLbl.text = "ON";
			announcerLbl.color = green;
			PlayerPrefs.SetInt("AnnouncerOn", 1);
		}
	}
	
	public void ExitGame ()
	{
		// There are three exits: a finished season game stores both scores and asks for the week
		// to be simulated, an unfinished season game just returns to the season scene, and any
		// other game type goes to the title scene.
		if (gameIsOver && PersistentData.pd.gameType == GameType.SeasonMode)
		{
			PersistentData.pd.simulateWeek = true;
			PersistentData.pd.userScore = mainScript.userScore;
			PersistentData.pd.compScore = mainScript.compScore;
			mainScript.fadeScript.FadeToBlack("Season Home");
		}
		else if (PersistentData.pd.gameType == GameType.SeasonMode)
		{
			mainScript.fadeScript.FadeToBlack("Season Home");
		}
		else
		{
			mainScript.fadeScript.FadeToBlack("Title Screen");
		}
	}
	
	public void AllowSnap ()
	{
		mainScript.allowSnap = true;
	}
	
	public void DisallowSnap ()
	{
		mainScript.allowSnap = false;
	}
	
	public void ShowGameStats ()
	{
		// Nothing opens while the matchup menu is up. Otherwise this toggles: an open stats panel
		// closes, unless the halftime screen is showing, in which case the panel is refilled and
		// stays open.
		if (!matchupMenu.activeInHierarchy)
		{
			if (gameStats.activeInHierarchy && !halftimeBG.activeInHierarchy)
			{
				HideGameStats();
			}
			else
			{
				// Other menus are left alone during halftime so the halftime screen's own panels
				// stay visible.
				if (!halftimeBG.activeInHierarchy) HideAllMenus();
				
				NGUITools.SetActive(gameStats, true);
				
				uScore.text = mainScript.userScore.ToString();
				cScore.text = mainScript.compScore.ToString();
				
				// Totals are sums of the separate rush and pass counters. For example, 12 runs and
				// 18 passes show 30 plays.
				uTotalPlays.text = (mainScript.totalRunPlays + mainScript.totalPassPlays).ToString();
				cTotalPlays.text = (mainScript.compTotalRunPlays + mainScript.compTotalPassPlays).ToString();
				
				uRushingPlays.text = mainScript.totalRunPlays.ToString();
				cRushingPlays.text = mainScript.compTotalRunPlays.ToString();
				
				uPassingPlays.text = mainScript.totalPassPlays.ToString();
				cPassingPlays.text = mainScript.compTotalPassPlays.ToString();
				
				uTotalYards.text = (mainScript.uPassYards + mainScript.uRushYards).ToString();
				cTotalYards.text = (mainScript.cRushYards + mainScript.cPassYards).ToString();
				
				uRushingYards.text = mainScript.uRushYards.ToString();
				cRushingYards.text = mainScript.cRushYards.ToString();
				
				uPassingYards.text = mainScript.uPassYards.ToString();
				cPassingYards.text = mainScript.cPassYards.ToString();
				
				uSacks.text = mainScript.uSacks.ToString();
				cSacks.text = mainScript.cSacks.ToString();
				
				uTurnovers.text = mainScript.uTurnovers.ToString();
				cTurnovers.text = mainScript.cTurnovers.ToString();
				
				uUserSacks.text = mainScript.userSacks.ToString();
				uUserInterceptions.text = mainScript.userInts.ToString();
				
				// The second player's sack and interception labels are only written in
				// player-versus-player matches and keep their previous text otherwise.
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
				{
					uCompSacks.text = mainScript.userSacksP2.ToString();
					uCompInts.text = mainScript.userIntsP2.ToString();
				}
			}
		}
	}
	
	public void ShowPlayerStats ()
	{
		if (!matchupMenu.activeInHierarchy)
		{
			// A second press closes the panel. In player-versus-player matches it also collapses
			// the shared HUD buttons back to their open button.
			if (lastShown.activeInHierarchy)
			{
				NGUITools.SetActive(lastShown, false);
				
				if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
				{
					ControllerManagerGame.hudButtons.SetActive(false);
					ControllerManagerGame.hudOpenBtn.SetActive(true);
				}
			}
			else
			{
				// Only menuPlayer 2 gets the P2 stats here, so any other value shows player one's.
				if (ControllerManagerGame.menuPlayer == 2)
				{
					SetPlayerStatsP2();
				}
				else
				{
					SetPlayerStats();
				}
				
				if (!halftimeBG.activeInHierarchy) HideAllMenus();
				
				NGUITools.SetActive(lastShown, true);
			}
		}
	}
	
	public void SetFormationText (string t)
	{
		// An empty string hides the help box rather than showing it blank.
		if (t == string.Empty)
		{
			NGUITools.SetActive(formationHelp, false);
		}
		else
		{
			formationHelpTxt.text = t;
			NGUITools.SetActive(formationHelp, true);
		}
	}
	
	public void HideFormationText ()
	{
		NGUITools.SetActive(formationHelp, false);
	}
	
	public void ShowOffPlayerStats ()
	{
		lastShown = playerStatsOff;
		
		HideDefPlayerStats();
		
		// This test is the reverse of ShowPlayerStats: here only menuPlayer 1 gets player one's
		// stats, and any other value gets P2's.
		if (ControllerManagerGame.menuPlayer == 1)
		{
			SetPlayerStats();
		}
		else
		{
			SetPlayerStatsP2();
		}
		
		NGUITools.SetActive(lastShown, true);
	}
	
	public void ShowDefPlayerStats ()
	{
		lastShown = playerStatsDef;
		
		HideOffPlayerStats();
		
		if (ControllerManagerGame.menuPlayer == 1)
		{
			SetPlayerStats();
		}
		else
		{
			SetPlayerStatsP2();
		}
		
		NGUITools.SetActive(lastShown, true);
	}
	
	public void ShowMainMenu ()
	{
		if (!matchupMenu.activeInHierarchy)
		{
			if (mainMenu.activeInHierarchy)
			{
				HideMainMenu();
			}
			else if (!halftimeBG.activeInHierarchy)
			{
				HideAllMenus();
				
				NGUITools.SetActive(mainMenu, true);
			}
		}
	}
	
	public void ShowHalftime ()
	{
		HideAllMenus();
		
		SetFormationText(string.Empty);
		
		// Cleared so the one-minute warning can fire again in the second half.
		mainScript.showedOneMinWarn = false;
		
		// StartSecondHalf compares against this exact text, so both must change together.
		halftimeTxt.text = "START 2nd HALF";
		NGUITools.SetActive(quarterIcon, true);
		NGUITools.SetActive(closeBtn, false);
		NGUITools.SetActive(playsBG, false);
		NGUITools.SetActive(playSelectionBG, false);
		
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
		{
			mainScript.playsSelectionP2.playsBG.SetActive(false);
			mainScript.playsSelectionP2.playsUIFrame.SetActive(false);
		}
		
		// halftimeBG must be active before ShowGameStats runs. The stats panel was just hidden, so
		// ShowGameStats takes its fill branch and skips HideAllMenus because halftime is showing.
		NGUITools.SetActive(halftimeBG, true);
		ShowGameStats();
	}
	
	public void ShowEndOfGame ()
	{
		HideAllMenus();
		
		SetFormationText(string.Empty);
		
		// This text sends the halftime button down StartSecondHalf's exit path instead of
		// restarting play.
		halftimeTxt.text = "END GAME";
		halftimeBG.transform.localPosition = new Vector3(425f, -529f, 0f);
		NGUITools.SetActive(endGamePSBtn, true);
		NGUITools.SetActive(quarterIcon, true);
		NGUITools.SetActive(closeBtn, false);
		NGUITools.SetActive(playsBG, false);
		NGUITools.SetActive(playSelectionBG, false);
		
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
		{
			mainScript.playsSelectionP2.playsBG.SetActive(false);
			mainScript.playsSelectionP2.playsUIFrame.SetActive(false);
		}
		
		NGUITools.SetActive(halftimeBG, true);
		ShowGameStats();
	}
	
	public void StartSecondHalf ()
	{
		// The label text is the only thing telling halftime from end of game here: "START 2nd
		// HALF" resumes play, anything else leaves the match.
		if (halftimeTxt.text == "START 2nd HALF")
		{
			HideAllMenus();
			
			// Each side gets three timeouts back, and all six timeout icons are shown again, one
			// per timeout across both sides.
			mainScript.userTimeouts = 3;
			mainScript.compTimeouts = 3;
			
			for (int i = 0; i < 6; i++)
			{
				NGUITools.SetActive(mainScript.timeouts[i], true);
			}
			
			mainScript.ballOnHash = 0f;
			mainScript.ballOn = 16.8f;
			
			NGUITools.SetActive(closeBtn, true);
			NGUITools.SetActive(playsBG, true);
			NGUITools.SetActive(playSelectionBG, true);
			NGUITools.SetActive(halftimeBG, false);
			
			if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
			{
				mainScript.playsSelectionP2.playsBG.SetActive(true);
				mainScript.playsSelectionP2.playsUIFrame.SetActive(true);
			}
			
			mainScript.clockTimer = 0f;
			
			// getBallAtHalf is set by the kickoff choice before the game. A user who kicked off
			// first (SelectKickoff sets true) gets kick-return plays now, and the reverse.
			if (mainScript.getBallAtHalf)
			{
				mainScript.ShowKickReturnPlays();
			}
			else
			{
				mainScript.ShowKickoffPlays();
			}
		}
		else
		{
			HideAllMenus();
			
			ExitGame();
		}
	}
	
	public void SelectKickoff ()
	{
		NGUITools.SetActive(matchupMenu, false);
		
		// The flag must be set before StartGame so the second half starts with the other side
		// kicking.
		mainScript.getBallAtHalf = true;
		mainScript.StartGame();
		mainScript.ShowKickoffPlays();
	}
	
	public void SelectKickReturn ()
	{
		NGUITools.SetActive(matchupMenu, false);
		
		mainScript.getBallAtHalf = false;
		mainScript.StartGame();
		mainScript.ShowKickReturnPlays();
	}
	
	public void HideGameStats ()
	{
		// This hides only the stats panel, unlike HideAllMenus, and in player-versus-player
		// matches it collapses the HUD buttons as well.
		NGUITools.SetActive(gameStats, false);
		
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
		{
			ControllerManagerGame.hudButtons.SetActive(false);
			ControllerManagerGame.hudOpenBtn.SetActive(true);
		}
	}
	
	public void HideOffPlayerStats ()
	{
		NGUITools.SetActive(playerStatsOff, false);
	}
	
	public void HideDefPlayerStats ()
	{
		NGUITools.SetActive(playerStatsDef, false);
	}
	
	public void HideMainMenu ()
	{
		NGUITools.SetActive(mainMenu, false);
		
		if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
		{
			ControllerManagerGame.hudButtons.SetActive(false);
			ControllerManagerGame.hudOpenBtn.SetActive(true);
		}
	}
	
	public void HideAllMenus ()
	{
		NGUITools.SetActive(gameStats, false);
		NGUITools.SetActive(playerStatsOff, false);
		NGUITools.SetActive(playerStatsDef, false);
		NGUITools.SetActive(mainMenu, false);
	}
	
	/// <summary>
	/// Like HideAllMenus but leaves the game-stats panel open.
	/// </summary>
	public void HideMostMenus ()
	{
		NGUITools.SetActive(playerStatsOff, false);
		NGUITools.SetActive(playerStatsDef, false);
		NGUITools.SetActive(mainMenu, false);
	}
	
	/// <summary>
	/// Fills the player-stats labels from player one's counters on mainScript, eight offense rows
	/// and fourteen defense rows. SetPlayerStatsP2 writes the same labels from the P2 counters.
	/// </summary>
	void SetPlayerStats ()
	{
		//offense
		for (int i = 0; i < 8; i++)
		{
			rushes[i].text = mainScript.rushes[i].ToString();
			rushYards[i].text = mainScript.rushYards[i].ToString();
			receptions[i].text = mainScript.receptions[i].ToString();
			recYards[i].text = mainScript.recYards[i].ToString();
			touchdowns[i].text = mainScript.tds[i].ToString();
		}
		
		qbAtt.text = mainScript.qbAtt.ToString();
		qbComps.text = mainScript.qbComp.ToString();
		int temp = 0;
		if (mainScript.qbAtt > 0)
		{
			// The float cast keeps the division from being integer. For example, 6 of 10 would
			// give 0 without it and gives 60 with it, shown as "60%"; with no attempts it shows
			// "0%".
			temp = Mathf.RoundToInt( (float)mainScript.qbComp / mainScript.qbAtt * 100f );
		}
		qbAccur.text = temp.ToString() + "%";
		qbYards.text = mainScript.uPassYards.ToString();
		qbTDs.text = mainScript.qbTDs.ToString();
		qbInts.text = mainScript.qbInts.ToString();
		
		float attempts = mainScript.qbAtt;
		float rating = 0f;
		// Passer rating: four parts, each clamped to 0..2.375, are summed, scaled by 100/6 and
		// rounded. For example, 10 attempts, 6 completions, 80 yards, 1 TD and 0 INT give 1.5 +
		// 1.25 + 2.0 + 2.375 = 7.125, and 7.125 * 100 / 6 = 118.75, shown as 119.
		if (attempts > 0f)
		{
			//COMP%
			float compPerc = mainScript.qbComp/attempts - 0.3f;
			compPerc /= 0.2f;
			if (compPerc > 2.375f) compPerc = 2.375f;
			else if (compPerc < 0f) compPerc = 0f;
			//Y/A
			float yPerA = mainScript.uPassYards/attempts - 3f;
			yPerA /= 4f;
			if (yPerA > 2.375f) yPerA = 2.375f;
			else if (yPerA < 0f) yPerA = 0f;
			//TD%
			float tdPerc = mainScript.qbTDs/attempts;
			tdPerc /= 0.05f;
			if (tdPerc > 2.375f) tdPerc = 2.375f;
			else if (tdPerc < 0f) tdPerc = 0f;
			//Int%
			float intPerc = mainScript.qbInts/attempts;
			// Interceptions count in reverse: fewer picks score higher, and a rate of 0 hits the
			// 2.375 cap.
			intPerc = 0.095f - intPerc;
			intPerc /= 0.04f;
			if (intPerc > 2.375f) intPerc = 2.375f;
			else if (intPerc < 0f) intPerc = 0f;
			//rating
			rating = compPerc + yPerA + tdPerc + intPerc;
			rating *= 100f;
			rating /= 6f;
		}
		qbRating.text = Mathf.RoundToInt(rating).ToString();
		
		//defense
		for (int j = 0; j < 14; j++)
		{
			tackles[j].text = mainScript.tackles[j].ToString();
			sacks[j].text = mainScript.sacks[j].ToString();
			knockdowns[j].text = mainScript.knockdowns[j].ToString();
			ints[j].text = mainScript.ints[j].ToString();
			fumRec[j].text = mainScript.fumRec[j].ToString();
		}
	}
	
	void SetPlayerStatsP2 ()
	{
		//offense
		for (int i = 0; i < 8; i++)
		{
			rushes[i].text = mainScript.rushesP2[i].ToString();
			rushYards[i].text = mainScript.rushYardsP2[i].ToString();
			receptions[i].text = mainScript.receptionsP2[i].ToString();
			recYards[i].text = mainScript.recYardsP2[i].ToString();
			touchdowns[i].text = mainScript.tdsP2[i].ToString();
		}
		
		qbAtt.text = mainScript.qbAttP2.ToString();
		qbComps.text = mainScript.qbCompP2.ToString();
		int temp = 0;
		if (mainScript.qbAttP2 > 0)
		{
			temp = Mathf.RoundToInt( (float)mainScript.qbCompP2 / mainScript.qbAttP2 * 100f );
		}
		qbAccur.text = temp.ToString() + "%";
		// Player two's passing yards come from the computer-side cPassYards total.
		qbYards.text = mainScript.cPassYards.ToString();
		qbTDs.text = mainScript.qbTDsP2.ToString();
		qbInts.text = mainScript.qbIntsP2.ToString();
		
		float attempts = mainScript.qbAttP2;
		float rating = 0f;
		if (attempts > 0f)
		{
			//COMP%
			float compPerc = mainScript.qbCompP2/attempts - 0.3f;
			compPerc /= 0.2f;
			if (compPerc > 2.375f) compPerc = 2.375f;
			else if (compPerc < 0f) compPerc = 0f;
			//Y/A
			float yPerA = mainScript.cPassYards/attempts - 3f;
			yPerA /= 4f;
			if (yPerA > 2.375f) yPerA = 2.375f;
			else if (yPerA < 0f) yPerA = 0f;
			//TD%
			float tdPerc = mainScript.qbTDsP2/attempts;
			tdPerc /= 0.05f;
			if (tdPerc > 2.375f) tdPerc = 2.375f;
			else if (tdPerc < 0f) tdPerc = 0f;
			//Int%
			float intPerc = mainScript.qbIntsP2/attempts;
			intPerc = 0.095f - intPerc;
			intPerc /= 0.04f;
			if (intPerc > 2.375f) intPerc = 2.375f;
			else if (intPerc < 0f) intPerc = 0f;
			//rating
			rating = compPerc + yPerA + tdPerc + intPerc;
			rating *= 100f;
			rating /= 6f;
		}
		qbRating.text = Mathf.RoundToInt(rating).ToString();
		
		//defense
		for (int j = 0; j < 14; j++)
		{
			tackles[j].text = mainScript.tacklesP2[j].ToString();
			sacks[j].text = mainScript.sacksP2[j].ToString();
			knockdowns[j].text = mainScript.knockdownsP2[j].ToString();
			ints[j].text = mainScript.intsP2[j].ToString();
			fumRec[j].text = mainScript.fumRecP2[j].ToString();
		}
	}
	
	public void SetLogos (int userTeamIndex, int compTeamIndex)
	{
		// Each logo array holds one object per team, indexed by team. Both teams' logos are
		// switched on, and the computer's is moved to the opposing side's position.
		NGUITools.SetActive(HUDLogos[userTeamIndex], true);
		NGUITools.SetActive(HUDLogos[compTeamIndex], true);
		HUDLogos[compTeamIndex].transform.localPosition = new Vector3(-60f, HUDLogos[compTeamIndex].transform.localPosition.y, 0f);
		
		NGUITools.SetActive(gameStatsLogos[userTeamIndex], true);
		NGUITools.SetActive(gameStatsLogos[compTeamIndex], true);
		gameStatsLogos[compTeamIndex].transform.localPosition = new Vector3(512f, -135f, 0f);
		
		NGUITools.SetActive(matchupLogos[userTeamIndex], true);
		NGUITools.SetActive(matchupLogos[compTeamIndex], true);
		matchupLogos[compTeamIndex].transform.localPosition = new Vector3(137f, 115f, 0f);
		
		// teamRatings columns 0 to 4 give star counts. The user's stars use slots 0 upward and the
		// computer's use slots 5 upward, so a rating of 3 lights 0-2 for the user or 5-7 for the
		// computer.
		int starsToActivate = PersistentData.pd.teamRatings[userTeamIndex, 0];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(passingStars[i], true);
		}
		starsToActivate = PersistentData.pd.teamRatings[compTeamIndex, 0];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(passingStars[i + 5], true);
		}
		
		starsToActivate = PersistentData.pd.teamRatings[userTeamIndex, 1];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(rushingStars[i], true);
		}
		starsToActivate = PersistentData.pd.teamRatings[compTeamIndex, 1];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(rushingStars[i + 5], true);
		}
		
		starsToActivate = PersistentData.pd.teamRatings[userTeamIndex, 2];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(rushDefStars[i], true);
		}
		starsToActivate = PersistentData.pd.teamRatings[compTeamIndex, 2];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(rushDefStars[i + 5], true);
		}
		
		starsToActivate = PersistentData.pd.teamRatings[userTeamIndex, 3];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(passDefStars[i], true);
		}
		starsToActivate = PersistentData.pd.teamRatings[compTeamIndex, 3];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(passDefStars[i + 5], true);
		}
		
		starsToActivate = PersistentData.pd.teamRatings[userTeamIndex, 4];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(specialStars[i], true);
		}
		starsToActivate = PersistentData.pd.teamRatings[compTeamIndex, 4];
		for (int i = 0; i < starsToActivate; i++)
		{
			NGUITools.SetActive(specialStars[i + 5], true);
		}
	}
	
	public void SetNamesAndNumbers ()
	{
		// Offense labels take references 0-8, and defense labels take references 16-29 through the
		// +16 offset. SetNamesAndNumbersP2 fills the same labels from compScriptRef, so the last
		// one called decides what shows.
		for (int i = 0; i < 9; i++)
		{
			numsOff[i].text = "#" + mainScript.userScriptRef[i].number.ToString();
			namesOff[i].text = mainScript.userScriptRef[i].playerName.ToString();
		}
		
		for (int i = 0; i < 14; i++)
		{
			numsDef[i].text = "#" + mainScript.userScriptRef[i + 16].number.ToString();
			namesDef[i].text = mainScript.userScriptRef[i + 16].playerName.ToString();
		}
	}
	
	public void SetNamesAndNumbersP2 ()
	{
		for (int i = 0; i < 9; i++)
		{
			numsOff[i].text = "#" + mainScript.compScriptRef[i].number.ToString();
			namesOff[i].text = mainScript.compScriptRef[i].playerName.ToString();
		}
		
		for (int i = 0; i < 14; i++)
		{
			numsDef[i].text = "#" + mainScript.compScriptRef[i + 16].number.ToString();
			namesDef[i].text = mainScript.compScriptRef[i + 16].playerName.ToString();
		}
	}
}
