/*
 * Runs the Splash, Title Screen, Move Test and Audio Test scenes through Play.Run and checks live
 * scripts, printed output, PersistentData.pd and PlayerPrefs. Tests that call Play.Run more than
 * once pass the same prefs file each time, so a music setting or key binding written by one run is
 * read by the next. The last two tests check their scenes' objects and printed output after a
 * single run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The intro splash, the title menu by pointer, pad and keys, the key rebinding window, and the two test scenes.</summary>
	public class TitleTests
	{
		static T Live<T>() where T : Object { return Engine.Live<T>().First(); }

		/// <summary>
		/// Expects a UILabel on the object.
		/// </summary>
		static float Alpha(GameObject g) { return g.GetComponent<UILabel>().alpha; }

		[Fact]
		public void SplashFadesTitleAndAltTextInAndOutThenLoadsTitleScreen()
		{
			string prefs = Play.NewPrefs();
			// Every run starts at Splash again, so the four runs sample one timeline at 0.3, 1.5,
			// 3.9 and 4.5 seconds: fading in, fully shown, fading out, then Title Screen loaded.
			Play.Run("Splash", prefs, "wait 0.3");
			SplashScript splash = Live<SplashScript>();
			Assert.InRange(Alpha(splash.title), 0.1f, 0.9f);
			Assert.Equal(0f, Alpha(splash.altText));
			Play.Run("Splash", prefs, "wait 1.5");
			splash = Live<SplashScript>();
			Assert.Equal((1f, 1f), (Alpha(splash.title), Alpha(splash.altText)));
			Play.Run("Splash", prefs, "wait 3.9");
			splash = Live<SplashScript>();
			Assert.InRange(Alpha(splash.title), 0.1f, 0.9f);
			Assert.InRange(Alpha(splash.altText), 0.1f, 0.9f);
			Assert.Contains("Loaded scene: Title Screen", Play.Run("Splash", prefs, "wait 4.5"));
			Assert.Equal("Title Screen", Engine.SceneName);
		}

		[Fact]
		public void TitleMenuLoadsStarsSweepsCameraShowsRulesCreditsLinksAndSeasonMode()
		{
			string prefs = Play.NewPrefs();
			Play.Run("Title Screen", prefs, "click RulesBtn ShowRules", "wait 1");
			TitleScreenScript title = Live<TitleScreenScript>();
			// With the rules showing, the navigation and logos sit 1700 units out on opposite
			// sides.
			Assert.Equal(new Vector3(0, -100, 0), title.rules.transform.localPosition);
			Assert.Equal(1700f, title.navigation.transform.localPosition.x);
			Assert.Equal(-1700f, title.logos.transform.localPosition.x);
			// arizona.txt line 33 reads 2*1*3*0*3.
			Assert.Equal(new short[] { 2, 1, 3, 0, 3 }, Enumerable.Range(0, 5).Select(j => PersistentData.pd.teamRatings[0, j]));
			float sweep = Camera.main.transform.eulerAngles.y;
			// Checked as a range, since the camera keeps turning.
			Assert.True(sweep > 28f && sweep < 30f, "camera yaw " + sweep);

			string output = Play.Run("Title Screen", prefs, "click CreditsBtn ShowCredits", "wait 1", "click CreditsBackBtn ShowMainMenu", "wait 1", "click TwitterBtn LinkToTwitter");
			title = Live<TitleScreenScript>();
			// After credits and back, the navigation and logos return to x 200 and −200.
			Assert.Equal(new Vector3(0, -900, 0), title.credits.transform.localPosition);
			Assert.Equal(new Vector3(200, 0, 0), title.navigation.transform.localPosition);
			Assert.Equal(new Vector3(-200, 0, 0), title.logos.transform.localPosition);
			Assert.Contains("Opened URL: https://twitter.com/examplestudiodev", output);

			Assert.Contains("Loaded scene: Season Select", Play.Run("Title Screen", prefs, "click SeasonModeBtn PlaySeasonMode", "wait 1"));
			Assert.Equal(GameType.SeasonMode, PersistentData.pd.gameType);
		}

		[Fact]
		public void MusicToggleIsKeptAcrossARestart()
		{
			string prefs = Play.NewPrefs();
			Play.Run("Title Screen", prefs, "click MusicBtn ToggleMusic");
			Assert.False(Live<TitleScreenScript>().themeSong.isPlaying);
			Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));

			// This run reads the musicOn value saved by the run before it, so the theme stays off
			// after the restart.
			string output = Play.Run("Title Screen", prefs, "click QuitBtn QuitGame");
			TitleScreenScript title = Live<TitleScreenScript>();
			Assert.False(PersistentData.pd.musicOn);
			Assert.False(title.themeSong.isPlaying);
			Assert.Equal(1f, title.musicBtn.color.r);
			Assert.Contains("Quit", output);

			Play.Run("Title Screen", prefs, "click MusicBtn ToggleMusic");
			Assert.True(Live<TitleScreenScript>().themeSong.isPlaying);
			Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
		}

		[Fact]
		public void QuickMatchTypesAndTwoPlayersNeedTwoPads()
		{
			string prefs = Play.NewPrefs();
			string output = Play.Run("Title Screen", prefs, "click QuickMatchBtn ShowQuickMatchTypes", "wait 1", "click PlayerVsAIBtn ShowPlayerVsAI", "show", "click PlayerVsAIBtn PlayPlayerVsAI", "wait 1");
			Assert.Contains("MatchDes: QUICK MATCH AGAINST THE COMPUTER", output);
			Assert.Contains("Loaded scene: Team Selection", output);
			Assert.Equal((GameType.QuickMatch, QuickMatchType.PlayerVsAI, true), (PersistentData.pd.gameType, PersistentData.pd.quickMatchType, PersistentData.pd.userIsHome));

			// With one pad the choice prints a refusal, loads no scene and leaves userIsHome
			// false.
			output = Play.Run("Title Screen", prefs, "pad 1 connect", "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click PlayerVsPlayerBtn PlayPlayerVsPlayer", "show", "wait 1");
			Assert.Contains("MatchDes: YOU MUST HAVE TWO CONTROLLERS PLUGGED IN", output);
			Assert.DoesNotContain("Team Selection", output);
			Assert.False(PersistentData.pd.userIsHome);

			output = Play.Run("Title Screen", prefs, "pad 1 connect", "pad 2 connect", "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click PlayerVsPlayerBtn PlayPlayerVsPlayer", "wait 1");
			Assert.Contains("Loaded scene: Team Selection", output);
			Assert.Equal((QuickMatchType.PlayerVsPlayer, true), (PersistentData.pd.quickMatchType, PersistentData.pd.userIsHome));

			Play.Run("Title Screen", prefs, "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click CoachModeBtn PlayAIVsAI");
			Assert.Equal(QuickMatchType.CoachMode, PersistentData.pd.quickMatchType);
		}

		[Fact]
		public void PadMovesTheIndicatorsAndPicks()
		{
			// The pad is plugged in before the title screen opens, during the splash.
			string output = Play.Run("Splash", Play.NewPrefs(), "pad 1 connect", "wait 5",
				"pad 1 stick left 0 -1", "pad 1 stick left 0 0", "wait 0.3", "pad 1 stick left 0 -1", "pad 1 stick left 0 0", "wait 0.3",
				"pad 1 stick left 0 1", "pad 1 stick left 0 0", "wait 0.3", "pad 1 stick left 0 1", "pad 1 stick left 0 0",
				"pad 1 A", "wait 0.3", "pad 1 stick left 0 -1", "pad 1 stick left 0 0", "show", "pad 1 A", "show", "pad 1 B", "wait 1", "show", "pad 1 A", "wait 1");
			Assert.Contains("BackBtn: B: BACK", output);
			Assert.Contains("MatchDes: LOCAL MULTIPLAYER\nREQUIRES TWO CONTROLLERS", output);
			Assert.Contains("MatchDes: YOU MUST HAVE TWO CONTROLLERS PLUGGED IN", output);
			// Backed out, the menu is off the screen with its description.
			Assert.DoesNotContain("MatchDes", output.Split("Scene: ").Last());
			ControllerManagerTitle pad = Live<ControllerManagerTitle>();
			Assert.True(pad.indicator.activeSelf);
			Assert.Equal(100f, pad.indicator.transform.localPosition.y);
			// Backing out with B puts the cursor on the first item again, so A opens the quick-match menu once more.
			Assert.Equal(100f, pad.quickMatchInd.transform.localPosition.y);
			Assert.Equal(new Vector3(200, -65, 0), pad.titleScript.quickMatchMenu.transform.localPosition);
			Assert.DoesNotContain("Season Select", output);
		}

		/// <summary>Player one's Up row in the input window as show prints it.</summary>
		static string Up(string first) { return "GUI: Up\nGUI: " + first + "\nGUI: UpArrow"; }

		[Fact]
		public void RebindingAKeyIsShownKeptAndClearedBackToTheDefault()
		{
			string prefs = Play.NewPrefs();
			// Up_1 and Down_1 are static on GameInput, so the finally deletes their saved bindings
			// even when an assertion fails.
			try
			{
				// A key pressed within 0.125 seconds of picking the next cell is not taken; one pressed later is.
				string output = Play.Run("Title Screen", prefs, "gui Change Inputs", "gui W", "wait 0.2", "key I", "wait 0.1", "show", "gui S", "key K", "wait 0.2", "key L", "wait 0.1");
				Assert.Contains(Up("I"), output);
				// Saved as the primary key, a comma, then the secondary.
				Assert.Equal("I,UpArrow", PlayerPrefs.GetString("Input-Up_1"));
				Assert.Equal("L,DownArrow", PlayerPrefs.GetString("Input-Down_1"));
				Assert.Equal(AllKeysButtonsAndAxes.I, new InputAction("Up_1", PlayerIndex.One, AllKeysButtonsAndAxes.W, AllKeysButtonsAndAxes.UpArrow).inputs[0]);

				// The first show still lists I; clicking X removes the saved key, and the second
				// show lists the W default.
				output = Play.Run("Title Screen", prefs, "gui Change Inputs", "show", "gui X", "wait 0.1", "show");
				Assert.True(output.IndexOf(Up("I")) >= 0 && output.IndexOf(Up("I")) < output.IndexOf(Up("W")));
				Assert.False(PlayerPrefs.HasKey("Input-Up_1"));
			}
			finally { GameInput.Up_1.DeleteFromPlayerPrefs(); GameInput.Down_1.DeleteFromPlayerPrefs(); }
		}

		[Fact]
		public void MoveTestMovesEachPlayerByItsOwnAxesWithItsCamera()
		{
			string output = Play.Run("Move Test", Play.NewPrefs(), "key W", "key RightArrow", "pad 2 connect", "pad 2 stick left 1 0", "wait 1", "show");
			Move[] players = Engine.Live<Move>().ToArray();
			Assert.Equal(new Vector3(-1.75f, 0, 0.25f), players[0].transform.position);
			// The camera follows at an offset of (0, 3, −6): 0.25 − 6 = −5.75.
			Assert.Equal(new Vector3(-1.75f, 3, -5.75f), players[0].PlayerCamera.transform.position);
			// The pad stick moves player two along x only.
			Assert.True(players[1].transform.position.x > 12f && players[1].transform.position.z == 0);
			Assert.Equal(players[1].transform.position + new Vector3(0, 3, -6), players[1].PlayerCamera.transform.position);
			Assert.Contains("GUI: <color=Blue>Player 1</color>", output);
			Assert.Contains("GUI: <color=Blue>Player 2</color>", output);
		}

		[Fact]
		public void AudioTestLoadsTheClipAndListsTheFolder()
		{
			string output = Play.Run("Audio Test", Play.NewPrefs());
			Assert.Equal("result", Live<TestAudioLoad>().myAudioClip.name);
			Assert.Contains("/mods/audio/result.ogg", output);
			Assert.Contains("\n.ogg", output);
		}
	}
}
