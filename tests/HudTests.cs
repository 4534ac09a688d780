using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The match's HUD: timeouts, stats, the menu and its toggles, links and exits; achievements.</summary>
	public class HudTests
	{
		const string Teams = "wait 1\nclick Team3 Hover3\nclick Team3 SetTeamChoice\nclick Team7 Hover7\nclick Team7 SetTeamChoice\nwait 0.8\nclick Pro SelectDifficulty2\nwait 1";
		const string VsComputer = "click QuickMatchBtn ShowQuickMatchTypes\nwait 0.6\nclick PlayerVsAIBtn PlayPlayerVsAI\n" + Teams, TwoPlayers = "pad 1 connect\npad 2 connect\nclick QuickMatchBtn ShowQuickMatchTypes\nwait 0.6\nclick PlayerVsPlayerBtn PlayPlayerVsPlayer\n" + Teams;
		const string SeasonGame = "click SeasonModeBtn PlaySeasonMode\nwait 0.8\nclick Slot1 SelectSlot1\nwait 0.8\nclick PlayGameBtn PlayWeek\nwait 0.8";
		// The user kicks off and keeps the ball, then snaps a pass and the quarterback carries it in for six; then
		// two players snap a run.
		const string UserScores = "click KickoffBtn SelectKickoff\nclick Play1 SelectPlay1\nwait 0.3\nkey Space\nkey Space\nend play\nclick Play3 SelectPlay3\nwait 0.3\nkey Space\ncarry 100\nwait 2.5";
		const string TwoPlayersSnap = TwoPlayers + "\nclick KickoffBtn SelectKickoff\nclick Play1 SelectPlay1\nclick P2Play2 SelectPlay2\nwait 0.3\nkey Space\nkey Space\nend play\nclick Play1 SelectPlay1\nclick P2Play1 SelectPlay1\nwait 0.3\nkey Space";

		static string Run(string prefs, params object[] steps)
		{
			StringWriter output = new StringWriter();
			GameHost.Run("Title Screen", new LivePlayTests.Steps(steps), output, prefs);
			return output.ToString();
		}

		// Slot 1: Chicago (5) in the given week: at Cleveland (4) in week 1, at home against it in the final, week 15.
		static string Season(int week = 1)
		{
			string prefs = Play.NewPrefs();
			PlayerPrefs.UseFile(prefs);
			string block = string.Concat(Enumerable.Range(0, 128).Select(i => (i % 32).ToString("00")));
			foreach (string k in new[] { "TeamIndex 5", "Difficulty PRO", "CoachMode 0", "Week " + week, "SeasonState " + (week > 12 ? "Playoffs" : "Regular Season"), "TeamRecords " + string.Concat(Enumerable.Repeat("0000", 32)),
				"ScheduleBlock1 " + block, "ScheduleBlock2 " + block, "ScheduleBlock3 " + block, "PlayoffR1 " + new string('0', 16), "PlayoffR2 00000000", "PlayoffR3 0504", "PlayoffR4 0" })
				PlayerPrefs.SetString("s1-" + k.Substring(0, k.IndexOf(' ')), k.Substring(k.IndexOf(' ') + 1));
			return prefs;
		}

		static bool[] Icons() { return GameSetup.self.timeouts.Select(t => t.activeSelf).ToArray(); }

		// The engine's catch of the hand-off when the computer runs, so its runner holds the ball as the engine would have him.
		static readonly Action catchesToss = () =>
		{
			GameSetup g = GameSetup.self;
			if (g.ballHolder == null) g.ball.SendMessage("OnCollisionEnter", new Collision { collider = g.handOffTarget.GetComponent<PlayerAI>().capCollider });
		};

		[Fact]
		public void TimeoutsByKeyButtonComputerAndSecondPad()
		{
			// Three stoppages for the user by T, the button and T after a tackle that let the clock run; a fourth is refused;
			// under a minute left in the first half the computer calls one when its ball carrier is tackled with the clock running.
			// The snap the timeout stopped does not come back to snap the next play early.
			Run(Play.NewPrefs(), VsComputer, "click KickReturnBtn SelectKickReturn", "click Play2 SelectPlay2", "wait 5", "end play", "click Play1 SelectPlay1", "wait 5", catchesToss,
				"end play", "key T", "click Play1 SelectPlay1", "click TimeoutBtn CallTimeout", "wait 2.9", "click Play1 SelectPlay1", "wait 1.7",
				(Action)(() => Assert.False(GameSetup.self.playActive)), "key T", "click Play1 SelectPlay1", "key T", "wait 250", catchesToss, "end play");
			GameSetup g = GameSetup.self;
			Assert.Equal((0, 2), (g.userTimeouts, g.compTimeouts));
			Assert.Equal(new[] { false, false, false, true, true, false }, Icons());

			// Player two's by pad: Start opens the HUD, A calls it; a second in the same stoppage is refused.
			Run(Play.NewPrefs(), TwoPlayersSnap, "wait 0.5", "end play", "pad 2 Start", "pad 2 A", "pad 2 Start", "pad 2 A");
			g = GameSetup.self;
			Assert.Equal((3, 2), (g.userTimeouts, g.compTimeouts));
			Assert.Equal(new[] { true, true, true, true, true, false }, Icons());
		}

		[Fact]
		public void HudKeysButtonsTogglesLinksAndExits()
		{
			string prefs = Play.NewPrefs();
			string[] shows = Run(prefs, VsComputer, "key G", "show", "click KickReturnBtn SelectKickReturn", "key G", "show", "key G", "click PlayerStatsBtn ShowPlayerStats", "show",
				"key P", "click GameStatsBtn ShowGameStats", "key M", "show", "click SoundBtn ToggleSound", "click AnnouncerBtn ToggleAnnouncer", "click SiteBtn OpenSollaNex", "click TwitterBtn LinkToTwitter",
				"click GooglePlusBtn LinkToGooglePlus", "click YouTubeBtn LinkToYouTube", "click FacebookBtn LinkToFacebook", "click MenuBtn ShowMainMenu", "show", "key M", "click ExitBtn ExitGame", "wait 1").Split("Scene: ");
			Assert.DoesNotContain("uScore", shows[1]); // nothing opens before the kick or receive choice
			Assert.Contains("uScore: 0", shows[2]);
			Assert.True(!shows[3].Contains("uScore") && shows[3].Contains("namesOff1: "));
			Assert.True(shows[4].Contains("SoundBtn: ON\nAnnouncerBtn: ON") && !shows[4].Contains("uScore") && !shows[4].Contains("namesOff1"));
			Assert.DoesNotContain("SoundBtn", shows[5]);
			Assert.Equal(5, shows[4].Split('\n').Where(l => l.StartsWith("Opened URL: ")).Distinct().Count());
			Assert.EndsWith("Loaded scene: Title Screen\n", shows[5]);
			Assert.Equal((0, 0), (PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("AnnouncerOn")));

			// Both stay off in the next match on the same prefs file.
			string output = Run(prefs, VsComputer, "click KickReturnBtn SelectKickReturn", "key M", "show");
			GameSetup g = GameSetup.self;
			Assert.Contains("SoundBtn: OFF\nAnnouncerBtn: OFF", output);
			Assert.False(g.soundOn || g.announcerOn || g.stadium.audio.isPlaying);

			// Leaving a season game before its end goes to Season Home with no result handed over.
			output = Run(Season(), SeasonGame, UserScores, "key M", "click ExitBtn ExitGame", "wait 1");
			Assert.EndsWith("Loaded scene: Season Home\n", output);
			Assert.Equal((false, 0, 1), (PersistentData.pd.simulateWeek, PersistentData.pd.userScore, PlayerPrefs.GetInt("s1-Week")));
		}

		[Fact]
		public void AnAchievementIsKeptAndHandedToSteamButNoneInATwoPlayerMatch()
		{
			// Achievement 2 (the computer held under 200 yards) is checked at the end of the game. The user scores and misses the
			// extra point, kicks off and keeps the ball, and the first half runs out on a pass; in the second the computer kicks
			// off, keeps the ball, and the game runs out on its play.
			string output = Run(Season(), SeasonGame, UserScores, "click Play1 SelectPlay1", "wait 0.3", "key Space", "key Space", "end play",
				"click Play1 SelectPlay1", "wait 0.3", "key Space", "key Space", "end play", "click Play3 SelectPlay3", "wait 0.3", "key Space", "wait 300", "end play",
				"show", "click HalftimeBtn StartSecondHalf", "click Play2 SelectPlay2", "wait 5", "end play", "click Play1 SelectPlay1", "wait 5", "wait 300", "end play",
				"click HalftimeBtn StartSecondHalf", "wait 1", "show");
			Assert.Contains("Steam achievement earned: a002\n", output);
			Assert.Equal(Enumerable.Range(1, 14).Select(i => i == 2 ? 1 : 0), Enumerable.Range(1, 14).Select(i => PlayerPrefs.GetInt("a" + i, -1)));
			Assert.Contains("HomeScore: 6\n", output); // GameSetup shows the user's score on the home label
			// The finished season game hands its result to Season Home, which records it and plays out the week's other games.
			Assert.Equal((2, 1), (PlayerPrefs.GetInt("s1-Week"), PlayerPrefs.GetInt("s1-Wins")));
			Assert.Contains("WeekTxt: WEEK 2\nRecordTxt: RECORD: 1-0\n", output);
			string records = PlayerPrefs.GetString("s1-TeamRecords");
			Assert.All(Enumerable.Range(0, 32), t => Assert.Equal(1, int.Parse(records.Substring(t * 4, 2)) + int.Parse(records.Substring(t * 4 + 2, 2))));

			output = Run(Play.NewPrefs(), TwoPlayersSnap, "wait 300", "end play", "click HalftimeBtn StartSecondHalf", "click P2Play1 SelectPlay1", "click Play2 SelectPlay2", "wait 0.3", "pad 2 A", "pad 2 A", "end play",
				"click P2Play1 SelectPlay1", "click Play1 SelectPlay1", "wait 0.3", "pad 2 A", "pad 2 A", "wait 300", "carry 100", "wait 2.5",
				"click P2Play1 SelectPlay1", "click Play1 SelectPlay1", "wait 0.3", "pad 2 A", "pad 2 A", "end play");
			Assert.True(GameSetup.self.hudScript.gameIsOver);
			Assert.DoesNotContain("Steam achievement", output);
			Assert.Equal(0, PlayerPrefs.GetInt("a2", -1));
		}

		[Fact]
		public void ALostFinalIsNoAxisBowlWin()
		{
			// The first half runs out on the user's pass; in the second the computer scores as time runs out, and its try ends the game.
			Run(Season(15), SeasonGame, "click KickoffBtn SelectKickoff", "click Play1 SelectPlay1", "wait 0.3", "key Space", "key Space", "end play",
				"click Play3 SelectPlay3", "wait 0.3", "key Space", "wait 300", "end play", "click HalftimeBtn StartSecondHalf", "click Play2 SelectPlay2", "wait 5", "end play",
				"click Play1 SelectPlay1", "wait 5", "wait 300", catchesToss, "carry 100", "wait 2.5", "click Play1 SelectPlay1", "wait 5", "end play");
			GameSetup g = GameSetup.self;
			Assert.True(g.hudScript.gameIsOver && g.compScore > g.userScore);
			Assert.Contains(g.announcerScript.audio.clip, g.audioPool.endGame);
			Assert.Equal(0, PlayerPrefs.GetInt("a14", -1));
		}
	}
}
