/*
 * Builds the match screen in code and wires it into GameSetup, HUDScript and the scripts for
 * kicking, play picking, audibles, hot routes and the pad. Hud makes each panel under the HUD
 * object with Kit and stores the references those scripts read. Each button is set up with the
 * name of the handler it calls. Panels made with Kit.Hidden start inactive, so the host's click
 * and show commands skip them until a script turns them on. Picker builds one player's picker and
 * runs twice; Logos, Labels and Btn make repeated objects.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The match's interface: the HUD bar (score, clock, down, yard line, logos, timeouts), the HUD buttons tagged
	/// HUDBtns and the pad's open tip tagged HUDOpenBtn, the stats panels, the menu, the matchup menu (kick or
	/// receive) with the stars, halftime, the play pickers of both players, audibles, hot routes, the kick meter,
	/// the message, the camera toggle and the pad's manager.
	/// </summary>
	public static partial class GameScene
	{
		/// <summary>
		/// Each name is used both as an object name, which the host's show command prints, and as
		/// the key passed to Set with its label.
		/// </summary>
		static readonly string[] gameStatLabels = { "uScore", "cScore", "uTotalPlays", "cTotalPlays", "uRushingPlays", "cRushingPlays", "uPassingPlays", "cPassingPlays", "uTotalYards", "cTotalYards", "uRushingYards", "cRushingYards", "uPassingYards", "cPassingYards", "uSacks", "cSacks", "uTurnovers", "cTurnovers", "uUserSacks", "uUserInterceptions", "uCompSacks", "uCompInts" };
		static readonly string[] qbLabels = { "qbRating", "qbComps", "qbAtt", "qbAccur", "qbYards", "qbTDs", "qbInts" };
		static readonly string[] offStatLabels = { "rushes", "rushYards", "receptions", "recYards", "touchdowns" };
		static readonly string[] defStatLabels = { "tackles", "sacks", "knockdowns", "ints", "fumRec" };
		static readonly string[] stars = { "passingStars", "rushingStars", "rushDefStars", "passDefStars", "specialStars" };

		static void Hud(GameSetup g, CameraMovement cam, Camera mainCamera)
		{
			HUDScript h = Kit.Add<HUDScript>("HUD");
			GameObject hud = h.gameObject;
			h.mainScript = g;
			g.HUD = hud;
			g.hudScript = h;

			GameObject bar = Kit.Obj("HUDBar", hud);
			g.lblHomeScore = Kit.Label("HomeScore", bar, "0");
			g.lblAwayScore = Kit.Label("AwayScore", bar, "0");
			g.clock = Kit.Label("Clock", bar, "5:00");
			g.downAndDist = Kit.Label("DownAndDist", bar);
			g.lblYardline = Kit.Label("Yardline", bar);
			g.yardlineArrow = Kit.Obj("YardlineArrow", bar).transform;
			// One hidden logo for each of the 32 team indexes.
			h.HUDLogos = Logos("HUDLogo", bar);
			// The user's three, then the computer's.
			g.timeouts = Kit.Many(6, i => Kit.Obj("Timeout" + (i + 1), bar));

			GameObject buttons = Kit.Obj("HUDBtns", hud, "HUDBtns");
			Btn("GameStatsBtn", buttons, h, "ShowGameStats", "GAME STATS");
			Btn("PlayerStatsBtn", buttons, h, "ShowPlayerStats", "PLAYER STATS");
			Btn("TimeoutBtn", buttons, h, "CallTimeout", "TIMEOUT");
			Btn("MenuBtn", buttons, h, "ShowMainMenu", "MENU");
			GameObject openTip = Kit.Obj("HUDOpenBtn", hud, "HUDOpenBtn");
			// The pad's tip is a plain label with no button behind it.
			openTip.AddComponent<UILabel>().text = "START: HUD";

			h.gameStats = Kit.Hidden("GameStats", hud);
			foreach (string f in gameStatLabels) Set(h, f, Kit.Label(f, h.gameStats));
			h.gameStatsLogos = Logos("GameStatsLogo", h.gameStats);
			h.closeBtn = Kit.Button("GameStatsClose", h.gameStats, h, "HideGameStats");

			h.playerStatsOff = Kit.Hidden("PlayerStatsOff", hud);
			// Labels are numbered from 1, so this makes numsOff1 to numsOff9.
			h.numsOff = Labels("numsOff", 9, h.playerStatsOff);
			h.namesOff = Labels("namesOff", 9, h.playerStatsOff);
			foreach (string f in offStatLabels) Set(h, f, Labels(f, 8, h.playerStatsOff));
			foreach (string f in qbLabels) Set(h, f, Kit.Label(f, h.playerStatsOff));
			Kit.Button("DefStatsBtn", h.playerStatsOff, h, "ShowDefPlayerStats");
			Kit.Button("OffStatsClose", h.playerStatsOff, h, "HideOffPlayerStats");
			h.playerStatsDef = Kit.Hidden("PlayerStatsDef", hud);
			h.numsDef = Labels("numsDef", 14, h.playerStatsDef);
			h.namesDef = Labels("namesDef", 14, h.playerStatsDef);
			foreach (string f in defStatLabels) Set(h, f, Labels(f, 14, h.playerStatsDef));
			Kit.Button("OffStatsBtn", h.playerStatsDef, h, "ShowOffPlayerStats");
			Kit.Button("DefStatsClose", h.playerStatsDef, h, "HideDefPlayerStats");

			h.mainMenu = Kit.Hidden("MainMenu", hud);
			h.soundLbl = Btn("SoundBtn", h.mainMenu, h, "ToggleSound", "ON");
			h.announcerLbl = Btn("AnnouncerBtn", h.mainMenu, h, "ToggleAnnouncer", "ON");
			Btn("ExitBtn", h.mainMenu, h, "ExitGame", "EXIT GAME");
			Kit.Button("SiteBtn", h.mainMenu, h, "OpenSollaNex");
			Kit.Button("TwitterBtn", h.mainMenu, h, "LinkToTwitter");
			Kit.Button("GooglePlusBtn", h.mainMenu, h, "LinkToGooglePlus");
			Kit.Button("YouTubeBtn", h.mainMenu, h, "LinkToYouTube");
			Kit.Button("FacebookBtn", h.mainMenu, h, "LinkToFacebook");
			Kit.Button("MenuClose", h.mainMenu, h, "HideMainMenu");

			// Not hidden, so its kick and receive buttons can be clicked as soon as the match
			// starts.
			h.matchupMenu = Kit.Obj("MatchupMenu", hud);
			h.matchupLogos = Logos("MatchupLogo", h.matchupMenu);
			// Ten hidden objects for each star row, named from 0, such as passingStars0.
			foreach (string f in stars) Set(h, f, Kit.Many(10, i => Kit.Hidden(f + i, h.matchupMenu)));
			Btn("KickoffBtn", h.matchupMenu, h, "SelectKickoff", "KICK OFF");
			Btn("KickReturnBtn", h.matchupMenu, h, "SelectKickReturn", "RECEIVE");

			// The halftime panel hangs from the screen's top left corner and sits at the screen's centre; the spot
			// ShowEndOfGame moves it to for the end of the game is then on the screen too.
			GameObject topLeft = Kit.Obj("TopLeftAnchor", hud);
			// On a 1280x720 screen the anchor sits at (-640, 360), and the panel's (640, -360)
			// adds back to the centre.
			topLeft.transform.localPosition = new Vector3(-Screen.width / 2f, Screen.height / 2f, 0);
			h.halftimeBG = Kit.Hidden("Halftime", topLeft);
			h.halftimeBG.transform.localPosition = new Vector3(Screen.width / 2f, -Screen.height / 2f, 0);
			h.halftimeTxt = Btn("HalftimeBtn", h.halftimeBG, h, "StartSecondHalf", "");
			h.quarterIcon = Kit.Hidden("QuarterIcon", h.halftimeBG);
			h.endGamePSBtn = Kit.Button("EndGamePlayerStats", h.halftimeBG, h, "ShowPlayerStats");
			// Kit.Button leaves its object active, so it is turned off here.
			h.endGamePSBtn.SetActive(false);
			h.formationHelp = Kit.Hidden("FormationHelp", hud);
			h.formationHelpTxt = Kit.Label("FormationHelpTxt", h.formationHelp);
			h.ins1 = Kit.Hidden("Instructions1", hud);
			h.ins2 = Kit.Hidden("Instructions2", hud);
			h.cameraTypeBtn = Kit.Button("CameraTypeBtn", hud, cam, "ToggleCameraType");
			// The same object carries the camera's toggle text and the button that calls
			// ToggleCameraType.
			cam.cameraToggleTxt = h.cameraTypeBtn.AddComponent<UILabel>();
			cam.cameraToggleTxt.text = "PLAYER VIEW";

			ShowMessageScript message = Kit.Add<ShowMessageScript>("Message", hud);
			message.staticText = Kit.Label("MessageText", message.gameObject);
			message.fadingText = Kit.Label("MessageFade", message.gameObject);
			g.showMessageScript = message;

			KickControlScript kick = Kit.Add<KickControlScript>("KickControl", hud);
			kick.kickBG = Kit.Hidden("KickControlBG", hud);
			kick.powerBar = Kit.Obj("PowerBar", kick.kickBG);
			kick.aimBar = Kit.Hidden("AimBar", kick.kickBG);
			g.kickScript = kick;
			g.kickControlBG = kick.kickBG;

			ControllerManagerGame pad = Kit.Add<ControllerManagerGame>("ControllerManager", hud);
			// The prefixes give names such as Formation1 for the first picker and P2Formation1 for
			// the second.
			PlaySelection p1 = Picker("", hud, g, pad), p2 = Picker("P2", hud, g, pad);
			g.playsSelection = p1;
			g.playsSelectionP2 = p2;
			h.playSelectionBG = p1.playsUIFrame;
			h.playsBG = p1.playsBG;

			AudibleScript audible = Kit.Add<AudibleScript>("Audible", hud);
			audible.gameScript = g;
			audible.playScript = p1;
			audible.playScriptP2 = p2;
			audible.plays = p1.playsBG;
			audible.playsP2 = p2.playsBG;
			// Btn returns the label, so .gameObject gives the button object that also takes the
			// collider.
			audible.audibleBtn = Btn("AudibleBtn", hud, audible, "ShowAudibles", "AUDIBLE").gameObject;
			audible.box = audible.audibleBtn.AddComponent<BoxCollider>();
			audible.audibleBG = Kit.Hidden("AudibleBG", hud);
			Kit.Button("AudibleCancel", audible.audibleBG, p1, "HideAudibles");
			// Both pickers share one audible button and one audible background.
			p1.audiblesBtn = p2.audiblesBtn = audible.audibleBtn;
			p1.audiblesBG = p2.audiblesBG = audible.audibleBG;
			g.audibleSelection = audible;

			HotRouteScript routes = Kit.Add<HotRouteScript>("HotRoutes", hud);
			routes.gameScript = g;
			routes.cam = mainCamera;
			routes.hotRouteBtn = Btn("HotRouteBtn", hud, routes, "ToggleRecSelect", "HOT ROUTE").gameObject;
			routes.routeBtnContainer = Kit.Obj("ReceiverBtns", hud);
			routes.selectRecBtns = Kit.Many(5, i => Kit.Button("Receiver" + (i + 1), routes.routeBtnContainer, routes, "SelectRec" + (i + 1)));
			// The receiver buttons start hidden, unlike the route buttons below.
			foreach (GameObject b in routes.selectRecBtns) b.SetActive(false);
			routes.hotRoutesHolder = Kit.Obj("RouteBtns", hud);
			routes.hotRouteLbls = Kit.Many(6, i => Btn("Route" + (i + 1), routes.hotRoutesHolder, routes, "SelectRoute" + (i + 1), ""));
			// The block button calls SelectRoute7, after the six route buttons.
			routes.blockBtn = Btn("BlockRoute", routes.hotRoutesHolder, routes, "SelectRoute7", "BLOCK").gameObject;
			g.hotRouteScript = routes;

			pad.mainScript = g;
			pad.hudScript = h;
			pad.playScript = p1;
			pad.playScriptP2 = p2;
			pad.audibleScript = audible;
			pad.audibleBtn = audible.audibleBtn;
			pad.slider = Kit.Add<UISlider>("AimSlider", h.mainMenu).gameObject;
			pad.sliderP2 = Kit.Add<UISlider>("AimSliderP2", h.mainMenu).gameObject;
			pad.menuPlayerInd = Kit.Label("MenuPlayer", buttons);
			pad.formIndicator = Kit.Obj("FormIndicator", p1.playsUIFrame);
			pad.formIndicatorP2 = Kit.Obj("P2FormIndicator", p2.playsUIFrame);
			// The objects treated as controller buttons: the open tip and both formation
			// indicators.
			pad.controllerBtns = new[] { openTip, pad.formIndicator, pad.formIndicatorP2 };
		}

		/// <summary>One player's picker: formations in the frame, the chosen formation's plays in the background.</summary>
		static PlaySelection Picker(string p, GameObject hud, GameSetup g, ControllerManagerGame pad)
		{
			PlaySelection s = Kit.Add<PlaySelection>("PlaySelection" + p, hud);
			s.tee = g.tee;
			s.controllerScript = pad;
			s.playsUIFrame = Kit.Hidden("PlaysFrame" + p, hud);
			s.offPlayHeader = Kit.Hidden("OffHeader" + p, s.playsUIFrame);
			s.defPlayHeader = Kit.Hidden("DefHeader" + p, s.playsUIFrame);
			// Formations 1-8 sit under the offense header and 9-16 under the defense header, each
			// calling SelectFormation with its number.
			for (int i = 1; i <= 16; i++) Kit.Button(p + "Formation" + i, i <= 8 ? s.offPlayHeader : s.defPlayHeader, s, "SelectFormation" + i);
			s.playsBG = Kit.Hidden("PlaysBG" + p, hud);
			s.offPlayGraphics = Kit.Many(9, i => Kit.Hidden(p + "OffPlays" + i, s.playsBG));
			s.defPlayGraphics = Kit.Many(9, i => Kit.Hidden(p + "DefPlays" + i, s.playsBG));
			s.flippedPlayGraphics = Kit.Many(9, i => Kit.Hidden(p + "FlippedPlays" + i, s.playsBG));
			// All six flip buttons call the same ToggleFlip.
			s.flipBtns = Kit.Many(6, i => Kit.Button(p + "Flip" + (i + 1), s.playsBG, s, "ToggleFlip"));
			GameObject[] plays = Kit.Many(6, i => Kit.Button(p + "Play" + (i + 1), s.playsBG, s, "SelectPlay" + (i + 1)));
			// Play buttons 4-6 are stored as playBtn1-3.
			s.playBtn1 = plays[3];
			s.playBtn2 = plays[4];
			s.playBtn3 = plays[5];
			return s;
		}

		static GameObject[] Logos(string name, GameObject parent)
		{
			return Kit.Many(32, i => Kit.Hidden(name + i, parent));
		}

		static UILabel[] Labels(string name, int count, GameObject parent)
		{
			return Kit.Many(count, i => Kit.Label(name + (i + 1), parent));
		}

		static UILabel Btn(string name, GameObject parent, MonoBehaviour target, string method, string text)
		{
			// The label is returned so that callers can change the button's text later.
			UILabel l = Kit.Button(name, parent, target, method).AddComponent<UILabel>();
			l.text = text;
			return l;
		}
	}
}
