/*
 * Plays whole matches through GameHost.Run, starting at the title screen. The host reads its input
 * from a Steps reader, and delegates are queued between the typed lines. These delegates stand in
 * for engine collisions or check GameSetup.self at that moment. Walk puts the menu path into a
 * match ahead of each test's own steps, with pads connected first. The host's printed output is
 * thrown away, so every check is made either in those delegates or on the static state left after
 * the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The match's live play, carried and ended by the typed lines that stand in for the engine, and the match by gamepad.</summary>
	public class LivePlayTests
	{
		/// <summary>Typed lines, with checks and the engine events that no typed line stands in for run between them.</summary>
		internal class Steps : TextReader
		{
			readonly Queue<object> steps;
			/// <summary>
			/// A string step is split on newlines, so a multi-line constant becomes one step per
			/// line. Any other object is queued whole, and the order is kept.
			/// </summary>
			public Steps(IEnumerable<object> steps) { this.steps = new Queue<object>(steps.SelectMany(s => s is string line ? line.Split('\n') : new[] { s })); }
			public override string ReadLine()
			{
				// Delegates run only when the host asks for its next line. Each one therefore sees
				// the effect of every earlier line, and runs before the following line is
				// returned. For ["key Space", check, "end play"], the second read runs check and
				// then returns "end play". Delegates at the very end still run on the last read.
				while (steps.Count > 0 && steps.Peek() is Action a) { steps.Dequeue(); a(); }
				// Returning null tells the host the input is over.
				return steps.Count == 0 ? null : (string)steps.Dequeue();
			}
		}

		/// <summary>GameTests.Match's way in, against the computer, with the first pad connected if asked.</summary>
		static void Walk(bool pad, string prefs, params object[] steps) { Walk(pad ? 1 : 0, GameTests.VsComputer, prefs, steps); }
		/// <summary>
		/// The pads value gives one "pad i connect" line for each of pads 1 to pads. A value of 0
		/// gives none. The match value is placed after "click ", so it must hold both the button
		/// and the handler name.
		/// </summary>
		static void Walk(int pads, string match, string prefs, params object[] steps)
		{
			IEnumerable<object> toGame = Enumerable.Range(1, pads).Select(i => "pad " + i + " connect").Concat(new object[] { "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click " + match, "wait 1", "click Team3 Hover3", "click Team3 SetTeamChoice", "click Team7 Hover7", "click Team7 SetTeamChoice", "wait 0.8", "click Pro SelectDifficulty2", "wait 1" });
			GameHost.Run("Title Screen", new Steps(toGame.Concat(steps)), new StringWriter(), prefs);
		}

		[Fact]
		public void ARunHandedOffCaughtCarriedAndTackledKeepsTheDownsThenATouchdownScoresWithAnnouncerAndCrowd()
		{
			GameSetup g = null;
			PlayerAI runner = null;
			// These locals are filled inside the delegates during the run, and read by later
			// delegates and by the final assert.
			string clockAtTackle = null;
			float start = 0;
			// The hand-off toss is in the air; the engine tells the ball it met the runner's collider.
			Action catches = () =>
			{
				g = GameSetup.self;
				runner = g.handOffTarget.GetComponent<PlayerAI>();
				Assert.True(g.ballScript.toss);
				// The ball spot is taken before the catch, so the rush yards below are measured
				// from where the hand-off was made.
				start = g.ballOn;
				// Sends the runner's collider to the ball as the engine's collision would. The
				// ball should then sit in the runner's right hand.
				g.ball.SendMessage("OnCollisionEnter", new Collision { collider = runner.capCollider });
				Assert.Same(runner.gameObject, g.ballHolder);
				Assert.Same(runner.rightHandFinger, g.ballScript.trans.parent);
			};
			Walk(false, Play.NewPrefs(), "click KickoffBtn SelectKickoff", "click Play1 SelectPlay1", "wait 0.3", "key Space", "key Space",
				"end play", "click Play1 SelectPlay1", "wait 0.3", "key Space", "wait 0.7", catches,
				// He takes it some 8 yards behind the line and carries it 20, past the first-down line, and is tackled.
				"carry 20", "wait 0.5",
				(Action)(() =>
				{
					Assert.Same(runner.trans, g.cameraScript.target);
					// The camera follows the carrier from at most 1.5 units behind him.
					Assert.InRange(g.cameraScript.trans.position.z, runner.trans.position.z - 1.5f, runner.trans.position.z);
					clockAtTackle = g.clock.text;
				}), "end play",
				(Action)(() =>
				{
					Assert.Equal("1st & 10", g.downAndDist.text);
					// The yard line label converts depth at 24 units to 50 yards. For example, a
					// runner at z = 12 shows 25.
					Assert.Equal(Mathf.Round(runner.trans.position.z / 24 * 50).ToString(), g.lblYardline.text);
					Assert.Equal(Mathf.RoundToInt((runner.trans.position.z - start) / 24 * 50), g.rushYards[runner.statsIndex]);
					Assert.Equal(1, g.rushes[runner.statsIndex]);
					// A tackle in bounds leaves the clock running.
					Assert.NotEqual(clockAtTackle, g.clock.text);
				}),
				"click Play1 SelectPlay1", "wait 0.3", "key Space", "wait 0.7", catches,
				"carry 100",
				(Action)(() =>
				{
					Assert.False(g.playActive);
					Assert.Equal("TOUCHDOWN", g.showMessageScript.staticText.text);
					Assert.Same(g.audioPool.touchdown[0], g.announcerScript.audio.clip);
					// With a second clip in the pool, either one is announced.
					AudioClip second = g.audioPool.crowdCheer[0];
					g.audioPool.touchdown = new[] { g.audioPool.touchdown[0], second };
					// The pool now holds two clips. Over 64 calls, the second clip must be
					// announced at least once.
					Assert.Contains(second, Enumerable.Range(0, 64).Select(i => { g.announcerScript.PlayTouchdown(); return g.announcerScript.audio.clip; }).ToList());
					Assert.Contains(g.qbAudioScript.audio.clip, g.audioPool.crowdCheer);
					Assert.Equal(1, g.tds[runner.statsIndex]);
				}), "wait 2.5");
			// After 2.5 seconds the score shows 6 on both the field and the home label, and the
			// try is under way.
			Assert.Equal((6, "6", true), (g.userScore, g.lblHomeScore.text, g.runningPat));
		}

		[Fact]
		public void PadPicksKickoffFormationFlipPlayRouteAudibleSnapsAndRunsTheHud()
		{
			GameSetup g = null;
			PlaySelection p = null;
			Walk(true, Play.NewPrefs(), "pad 1 A", (Action)(() =>
				{
					g = GameSetup.self; p = g.playsSelection;
					Assert.True(g.userOnOffense && p.offPlayGraphics[8].activeSelf && ControllerManagerGame.hudOpenBtn.activeSelf);
				}),
				"pad 1 LeftShoulder", "wait 0.3", "pad 1 A", "pad 1 A", (Action)(() => Assert.True(g.playActive && g.playType == PlayType.Kickoff && ControllerManagerGame.playSelectedWithCont)),
				"end play", "pad 1 stick Left 1 0", "pad 1 stick Left 0 0", "pad 1 trigger Left 1", (Action)(() =>
				{
					Assert.Equal((4, new Vector3(70, 205, 0)), (p.currentFormation, p.controllerScript.formIndicator.transform.localPosition));
					Assert.True(p.playFlipped);
				}),
				"pad 1 X", "wait 0.3", "pad 1 Y", "pad 1 A", (Action)(() => Assert.True(g.hotRouteScript.selectingHTRec && g.hotRouteScript.hotRoutesHolder.activeSelf && !g.playActive)),
				"pad 1 stick Left -1 0", "pad 1 stick Left 0 0", "pad 1 B", (Action)(() => Assert.True(!g.hotRouteScript.selectingHTRec && p.audible && g.audibleSelection.audibleBG.activeSelf)),
				"pad 1 LeftShoulder", "wait 0.3", "pad 1 A", (Action)(() => Assert.True(g.playActive)),
				"end play", "pad 1 Start", "pad 1 X", (Action)(() => Assert.True(ControllerManagerGame.hudButtons.activeSelf && g.hudScript.gameStats.activeSelf)),
				"pad 1 Y", "pad 1 trigger Right 1", (Action)(() => Assert.True(g.hudScript.playerStatsDef.activeSelf && !g.hudScript.gameStats.activeSelf)),
				"pad 1 A");
			// Pad A in the open HUD calls a timeout, so one of the user's three is used. The HUD
			// then closes.
			Assert.Equal(2, g.userTimeouts);
			Assert.False(ControllerManagerGame.hudButtons.activeSelf);
		}

		[Fact]
		public void PadMenuKeepsBothAimsAcrossARestartAndTheDefenderIsSwitchedAndShiftedByPad()
		{
			string prefs = Play.NewPrefs();
			// Pad two's Back in its menu ends the match on the Title Screen. The aims and toggles
			// set through both menus are saved in the shared prefs file.
			Walk(2, "PlayerVsPlayerBtn PlayPlayerVsPlayer", prefs, "pad 1 A", "pad 1 Start", "pad 1 B", "pad 1 trigger Right 1", "pad 1 trigger Right 1", "pad 1 trigger Left 1",
				"pad 1 Y", "pad 1 X", "pad 1 B", "pad 2 Start", "pad 2 B", "pad 2 trigger Left 1", "pad 2 Back", "wait 1");
			Assert.Equal("Title Screen", Engine.SceneName);
			// These are the aim values the walk leaves behind: 0.35 for pad one and 0.25 for pad
			// two.
			Assert.Equal(0.35f, PlayerPrefs.GetFloat("AimSlider"), 3);
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("AimSliderP2"), 3);
			Assert.Equal((0, 0), (PlayerPrefs.GetInt("SoundOn"), PlayerPrefs.GetInt("AnnouncerOn")));
			// A restart starts with no sliders; the one-player match reads only the first pad's aim,
			// and player two's triggers in its menu leave the saved aim of pad two alone.
			ControllerManagerGame.aimSliderP2 = null;
			GameSetup g = null;
			Walk(2, GameTests.VsComputer, prefs, "pad 1 B", "pad 1 LeftShoulder", "wait 5", "pad 1 A", (Action)(() =>
				{
					g = GameSetup.self;
					Assert.True(g.playActive);
					// At the snap the user controls whichever of his players stands nearest the
					// ball.
					Assert.Same(g.curUserPlayers.OrderBy(p => Vector3.Distance(p.transform.position, g.ball.transform.position)).First(), g.userPlayer);
				}),
				"end play", "pad 1 stick Left -1 0", "pad 1 stick Left 0 0", (Action)(() => Assert.Equal(new Vector3(-156, 205, 0), g.playsSelection.controllerScript.formIndicator.transform.localPosition)),
				"pad 1 RightShoulder", "wait 0.3", "pad 1 A", "pad 1 X", "pad 1 B", "pad 1 trigger Right 1",
				"pad 2 Start", "pad 2 B", "pad 2 trigger Left 1");
			Assert.Equal(0.35f, ControllerManagerGame.aimSlider.value, 3);
			// Player two's triggers in this one-player match leave pad two's saved aim at 0.25.
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("AimSliderP2"), 3);
			Assert.Same(g.curUserPlayers[3], g.userPlayer);
			// After RightShoulder the controlled defender is the fourth user player, and every
			// linebacker's animator holds a shift value of 4.
			Assert.All(g.curUserScriptRef.Where(p => p.position == "LB"), p => Assert.Equal(4, p.anim.GetInteger("Shift")));
		}
	}
}
