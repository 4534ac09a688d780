using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The match, reached as a user does: the title's match button, Buffalo (Team3) at home against Cleveland (Team7), Pro.</summary>
	public class GameTests
	{
		/// <summary>
		/// Walks the title menus, with Buffalo at home against Cleveland on Pro, then feeds the
		/// given lines. Everything the host printed comes back, against the prefs path from
		/// Play.NewPrefs.
		/// </summary>
		internal static string Match(string matchButton, params string[] lines)
		{
			string[] toGame = { "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click " + matchButton, "wait 1", "click Team3 Hover3", "click Team3 SetTeamChoice", "click Team7 Hover7", "click Team7 SetTeamChoice", "wait 0.8", "click Pro SelectDifficulty2", "wait 1" };
			StringWriter output = new StringWriter();
			GameHost.Run("Title Screen", new StringReader(string.Join("\n", toGame.Concat(lines))), output, Play.NewPrefs());
			return output.ToString();
		}

		/// <summary>
		/// Each holds a button's object name and then the method its click calls.
		/// </summary>
		internal const string VsComputer = "PlayerVsAIBtn PlayPlayerVsAI", Coach = "CoachModeBtn PlayAIVsAI";

		static Texture Jersey(PlayerAI p) { return p.uniManager.transform.Find("Jersey").GetComponent<Renderer>().material.mainTexture; }

		[Fact]
		public void SetupDressesBothRostersFromModsShowsStarsAndTheMatchupMenuChoosesToReceive()
		{
			string output = Match(VsComputer, "show", "click KickReturnBtn SelectKickReturn", "key P", "show");
			GameSetup g = GameSetup.self;
			// Row 2 of the roster is the quarterback. Field 2 is the name, field 3 the face
			// counted from 1, and field 4 the number.
			string[] qb = File.ReadAllLines("Mods/Rosters/buffalo.txt")[2].Split('*');
			// Field 7 of the same stats row is the throwing accuracy.
			string[] compQBStats = File.ReadAllLines("Mods/Player Stats/cleveland.txt")[2].Split('*');
			PlayerAI userQB = g.userScriptRef[0], compQB = g.compScriptRef[0];
			Assert.Equal((qb[2], int.Parse(qb[4]), "QB"), (userQB.playerName, userQB.number, userQB.position));
			Assert.Same(g.faceSkins[int.Parse(qb[3]) - 1], userQB.faceRend.material);
			Assert.Equal(int.Parse(compQBStats[7]), compQB.throwingAccuracy);
			// Home wears set 1, away set 0; the sideline's extras wear their team's.
			Assert.Same(Uniform.GetUniformsFor("buffalo")[1].UniformTexture, Jersey(userQB));
			Assert.Same(Uniform.GetUniformsFor("cleveland")[0].UniformTexture, Jersey(compQB));
			Assert.Same(Uniform.GetUniformsFor("cleveland")[0].UniformTexture, g.awaySideline.players[0].uniManager.transform.Find("Jersey").GetComponent<Renderer>().material.mainTexture);
			Assert.Contains("namesOff1: " + qb[2], output);
			Assert.Contains("numsOff1: #" + qb[4], output);
			// The user's stars are the first five of each row, the opponent's the last five.
			HUDScript h = g.hudScript;
			// Ratings are indexed by team, then category. Team 3 is Buffalo and 7 Cleveland;
			// column 0 is passing and 4 special teams.
			Assert.Equal(PersistentData.pd.teamRatings[3, 0], h.passingStars.Take(5).Count(s => s.activeSelf));
			Assert.Equal(PersistentData.pd.teamRatings[7, 4], h.specialStars.Skip(5).Count(s => s.activeSelf));
			Assert.True(h.HUDLogos[3].activeSelf && h.HUDLogos[7].activeSelf);
			Assert.Equal(Directory.GetFiles("Mods/Audio/QB/snap").Length, g.audioPool.snapClips.Length);
			Assert.Same(g.daySkybox, RenderSettings.skybox);
			// RECEIVE shows up only before the field's first name dump; once chosen, the button is
			// gone from every later dump.
			Assert.Contains("KickReturnBtn: RECEIVE", output.Substring(0, output.IndexOf("namesOff1")));
			Assert.DoesNotContain("KickReturnBtn", output.Substring(output.IndexOf("namesOff1")));
			Assert.False(g.userOnOffense);
			Assert.True(g.playsSelection.defPlayGraphics[8].activeInHierarchy);

			// Mods without one of the announcer's folders still fill the pools of the others.
			string root = Directory.GetCurrentDirectory(), copy = Path.GetDirectoryName(Play.NewPrefs());
			foreach (string f in Directory.GetFiles("Mods", "*", SearchOption.AllDirectories).Where(f => !f.Contains("blitz")))
			{
				Directory.CreateDirectory(Path.Combine(copy, Path.GetDirectoryName(f)));
				File.Copy(f, Path.Combine(copy, f));
			}
			Directory.SetCurrentDirectory(copy);
			// The current directory is process-wide, so it is put back even when Match throws.
			try { Match(VsComputer); }
			finally { Directory.SetCurrentDirectory(root); }
			Assert.Single(GameSetup.self.audioPool.touchdown);
		}

		[Fact]
		public void KickMeterLocksPowerThenAimAndTheSecondPressKicksButAnOnsideKickGoesOnTheFirst()
		{
			Match(VsComputer, "click KickoffBtn SelectKickoff", "click Play1 SelectPlay1", "wait 0.3", "key Space", "wait 0.5", "key Mouse0");
			GameSetup g = GameSetup.self;
			Assert.True(g.playActive);
			Assert.Equal(3, g.kickScript.getKickState());
			Assert.True(g.kickScript.aimBar.activeSelf);
			// The bar rose 16 frames at 250 a second from the bottom (-234) before the first press.
			Assert.Equal((124f - (234f - 16 * 5f - 110f)) / 1.24f, g.kickScript.getKickPower(), 3);
			// The aim may sit anywhere within the 43-degree edge on either side, but at least one
			// degree off centre.
			Assert.InRange(Mathf.Abs(g.kickScript.getKickAngle()), 1f, 43f);

			Match(VsComputer, "click KickoffBtn SelectKickoff", "click Play3 SelectPlay3", "wait 0.3", "key Space");
			g = GameSetup.self;
			Assert.True(g.onsideKick && g.playActive);
			Assert.Equal(3, g.kickScript.getKickState());
			// The onside kick kicks at once, at the fixed 43 degrees.
			Assert.Equal(43f, g.kickScript.getKickAngle(), 2);
		}

		[Fact]
		public void BeforeTheSnapTheComputerSnapsTheUserSwitchesShiftsSnapsBySpaceAndTheCoachTogglesTheCamera()
		{
			string output = Match(VsComputer, "click KickReturnBtn SelectKickReturn", "click Play2 SelectPlay2", "show", "wait 5", "show",
				"end play", "click Play1 SelectPlay1", "wait 0.3", "key Mouse0", "show", "key E");
			GameSetup g = GameSetup.self;
			// Each dump opens with "Scene: ", so shows[0] is the output before the first dump.
			string[] shows = output.Split("Scene: ");
			Assert.DoesNotContain("PlayerName: ", shows[1]);
			Assert.Contains("PlayerName: ", shows[2]); // the returner, taken at the computer's kickoff
			Assert.Contains("DownAndDist: 2nd & 10", shows[3]);
			Assert.Contains("PlayerName: " + g.curUserScriptRef[1].playerName, shows[3]);
			// After E, linebackers hold Shift 4 and everyone else 0.
			Assert.All(g.curUserScriptRef, p => Assert.Equal(p.position == "LB" ? 4 : 0, p.anim.GetInteger("Shift")));

			output = Match(VsComputer, "click KickoffBtn SelectKickoff", "click Play1 SelectPlay1", "wait 0.3", "key Space", "key Space",
				"end play", "click Play1 SelectPlay1", "wait 0.3", "key Space", "wait 0.5", "show");
			g = GameSetup.self;
			Assert.Contains("Clock: 4:59", output);
			Assert.True(g.playActive && g.userOnOffense);
			Assert.Equal(PlayType.Run, g.playType);

			output = Match(Coach, "click KickoffBtn SelectKickoff", "click Play1 SelectPlay1", "wait 2", "click CameraTypeBtn ToggleCameraType", "show", "wait 3");
			g = GameSetup.self;
			Assert.Contains("CameraTypeBtn: SIDELINE VIEW", output);
			Assert.Equal(CameraType.Normal, g.cameraScript.cameraType);
			Assert.False(g.kickControlBG.activeSelf);
			Assert.True(g.playActive);
		}
	}
}
