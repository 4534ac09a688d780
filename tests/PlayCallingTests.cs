using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Play calling and hot routes in the match GameTests reaches: Buffalo at home against Cleveland.</summary>
	public class PlayCallingTests
	{
		const string Kick = "click KickoffBtn SelectKickoff", Receive = "click KickReturnBtn SelectKickReturn";
		// The user kicks off; the ball goes out untouched, so the user keeps it on 2nd & 10.
		static readonly string[] kickAndKeep = { Kick, "click Play1 SelectPlay1", "wait 0.3", "key Space", "key Space", "end play" };

		static void TwoPlayers(params string[] lines)
		{
			string[] toGame = { "pad 1 connect", "pad 2 connect", "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click PlayerVsPlayerBtn PlayPlayerVsPlayer", "wait 1", "click Team3 Hover3", "click Team3 SetTeamChoice", "click Team7 Hover7", "click Team7 SetTeamChoice", "wait 0.8", "click Pro SelectDifficulty2", "wait 1" };
			GameHost.Run("Title Screen", new StringReader(string.Join("\n", toGame.Concat(lines))), new StringWriter(), Play.NewPrefs());
		}

		/// <summary>Each of the eleven took its row of the play: its block type and first waypoint, or its assignment and a rusher's or lane holder's spot.</summary>
		static bool Took(List<PlayerAI> side, short[][] play)
		{
			GameSetup g = GameSetup.self;
			return side.Select((p, i) => (p, r: play[i + 1])).All(x => (x.p.onOffense ? x.p.blockType : x.p.defType) == x.r[0]
				&& (!x.p.onOffense && x.r[0] != 3 || x.p.target == new Vector3(x.r[1] * 0.5f * x.p.flipVal + g.ballOnHash, 0, x.r[2] * 0.5f + g.ballOn)));
		}

		[Fact]
		public void TheKickIsForcedAPickIsFlippedTheComputerAnswersFromItsBanksTwoPlayersBothPickAndAnAudibleChangesTheCall()
		{
			GameTests.Match(GameTests.VsComputer, Kick, "click Formation4 SelectFormation4");
			PlaySelection s = GameSetup.self.playsSelection;
			Assert.True(s.offPlayGraphics[8].activeInHierarchy && s.playsBG.activeInHierarchy);
			Assert.False(s.offPlayGraphics[3].activeSelf || s.playBtn1.activeSelf || s.flipBtns[0].activeSelf);

			string[] shows = GameTests.Match(GameTests.VsComputer, kickAndKeep.Concat(new[] { "click Formation5 SelectFormation5", "click Flip1 ToggleFlip", "click Play4 SelectPlay4", "show",
				"click AudibleBtn ShowAudibles", "show", "click Play1 SelectPlay1", "show" }).ToArray()).Split("Scene: ");
			GameSetup g = GameSetup.self;
			Plays p = g.plays;
			Assert.Contains("AudibleBtn: AUDIBLE", shows[1]);
			Assert.Contains("HotRouteBtn: HOT ROUTE", shows[1]);
			Assert.DoesNotContain("AudibleBtn", shows[2]);
			Assert.DoesNotContain("HotRouteBtn", shows[2]);
			Assert.Contains("AudibleBtn: AUDIBLE", shows[3]);
			Assert.Equal(PlayType.Run, g.playType);
			Assert.True(Took(g.curUserScriptRef, p.shotgunPlays[0]));
			Assert.All(g.curUserScriptRef, u => Assert.Equal(-1, u.flipVal));
			Assert.Contains(new[] { p.def_goal, p.def_shortRun, p.def_shortPass, p.def_midRun, p.def_midPass, p.def_long, p.def_prevent }.SelectMany(b => b), d => Took(g.curCompScriptRef, d));

			shows = GameTests.Match(GameTests.VsComputer, Receive, "click Play2 SelectPlay2", "wait 5", "end play", "show", "click Formation14 SelectFormation14", "click Play2 SelectPlay2", "show").Split("Scene: ");
			g = GameSetup.self;
			p = g.plays;
			short[][] off = new[] { p.off_goal, p.off_shortRun, p.off_shortPass, p.off_midRun, p.off_midPass, p.off_long, p.off_bomb }.SelectMany(b => b).First(o => Took(g.curCompScriptRef, o));
			string[] personnel = { "3WR, 1RB, 1TE", "3WR, 1RB, 1TE", "5WR", "2WR, 2RB, 1TE", "2WR, 2RB, 1TE", "4WR, 1RB", "1WR, 2RB, 2TE" };
			Assert.Contains("FormationHelpTxt: OFFENSE: " + personnel[off[0][4]], shows[1]);
			Assert.DoesNotContain("FormationHelpTxt", shows[2]);
			Assert.True(Took(g.curUserScriptRef, p.nicklePlays[1]));

			// Player two (the away side) picks a return first; nothing is set up until player one kicks.
			TwoPlayers(Kick, "click P2Play1 SelectPlay1");
			Assert.Empty(GameSetup.self.curCompScriptRef);
			Assert.True(GameSetup.self.playsSelection.playsBG.activeInHierarchy);
			TwoPlayers(Kick, "click P2Play1 SelectPlay1", "click Play1 SelectPlay1");
			g = GameSetup.self;
			Assert.True(Took(g.curUserScriptRef, g.plays.spc_kickoffMid) && Took(g.curCompScriptRef, g.plays.dspc_kickRetLeft));
			Assert.False(g.playsSelection.playsUIFrame.activeSelf || g.playsSelectionP2.playsUIFrame.activeSelf);
		}

		[Fact]
		public void AHotRouteTakesAReceiverAndARouteByClickOrKeysWithTheModsNamesMirroredOnTheRight()
		{
			// Play 3 of the single back set is a pass.
			string[] shows = GameTests.Match(GameTests.VsComputer, kickAndKeep.Concat(new[] { "click Play3 SelectPlay3", "click HotRouteBtn ToggleRecSelect", "show",
				"click Receiver1 SelectRec1", "show", "click Route2 SelectRoute2", "show", "click HotRouteBtn ToggleRecSelect", "key Alpha5", "show", "key Alpha1",
				"click HotRouteBtn ToggleRecSelect", "key Alpha4", "show", "key Alpha7" }).ToArray()).Split("Scene: ");
			GameSetup g = GameSetup.self;
			string[] names = File.ReadAllLines("Mods/Hot Routes/Hot Routes.txt").Skip(1).Select(l => l.Split('*')[0].ToUpper()).ToArray();
			string Routes(params int[] order) => string.Join("\n", order.Select((n, i) => "Route" + (i + 1) + ": " + names[n]));
			// The five receivers, left to right: two wide outs, the back, the tight end, a wide out.
			PlayerAI[] recs = g.curUserScriptRef.Where(p => p.position is "WR" or "RB" or "TE").OrderBy(p => p.trans.position.x).ToArray();
			Assert.DoesNotContain("AudibleBtn", shows[1]);
			Assert.Contains(Routes(0, 1, 2, 3, 4, 5), shows[2]);
			Assert.DoesNotContain("BlockRoute", shows[2]);
			Assert.Contains("AudibleBtn: AUDIBLE", shows[3]);
			Assert.Equal(g.ballOn + 29, recs[0].target.z, 3); // GO: 60 half units at the game's pace, 58
			Assert.Contains(Routes(2, 1, 0, 5, 4, 3), shows[4]);
			short[] path = (short[])typeof(PlayerAI).GetField("path", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(recs[4]);
			Assert.Equal(g.ballOn + 6, recs[4].target.z, 3);
			Assert.True(path[4] < path[1]); // the first key, shown as IN, turns toward the middle
			Assert.Contains("BlockRoute: BLOCK", shows[5]);
			Assert.Equal(1, recs[3].blockType);
		}

		[Fact]
		public void TheComputerDefendsAgainstTheUsersRunsAndTurnsToTheRunAfterItsOwnPasses()
		{
			GameTests.Match(GameTests.VsComputer);
			GameSetup g = GameSetup.self;
			short[][] Pick(string chooser) => (short[][])typeof(GameSetup).GetMethod(chooser, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, null);
			// The user ran three times running, the computer passed three times running.
			g.conseqRunPlays = g.totalRunPlays = 3;
			g.compConseqPassPlays = g.compTotalPassPlays = 3;
			g.down = 1;
			g.ballOn = 20;
			g.firstDown = 24.8f;
			// At 1st & 10 a run or pass bank is drawn 5 times in 6, leaning 3 to 1.
			short[][][] runDefence = g.plays.def_shortRun.Concat(g.plays.def_midRun).ToArray();
			Assert.InRange(Enumerable.Range(0, 600).Count(i => runDefence.Contains(Pick("getDefPlay"))), 270, 600);
			Assert.InRange(Enumerable.Range(0, 600).Count(i => Pick("getOffPlay")[0][0] == 1), 270, 600);
		}

		[Fact]
		public void ATwoPlayerAudibleKeepsTheFlipWhenTheDefencePickedFirst()
		{
			TwoPlayers(Kick, "click Play1 SelectPlay1", "click P2Play2 SelectPlay2", "wait 0.3", "key Space", "key Space", "end play", "click P2Play1 SelectPlay1", "click Formation5 SelectFormation5", "click Flip1 ToggleFlip", "click Play4 SelectPlay4",
				"click AudibleBtn ShowAudibles", "click Play1 SelectPlay1");
			GameSetup g = GameSetup.self;
			// The line-up stays mirrored, so the new calls are mirrored too.
			Assert.True(Took(g.curUserScriptRef, g.plays.shotgunPlays[0]));
			Assert.All(g.curUserScriptRef, u => Assert.Equal(-1, u.flipVal));
		}
	}
}
