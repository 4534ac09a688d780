/*
 * Builds a season in slot 1 by writing PlayerPrefs directly, enters Season Home through the title
 * menu and the slot list, and checks the week and opponent labels, the stats table, coach mode,
 * the recording of a finished game and the step into the playoffs. Saved fixes a schedule whose
 * every week has the same pairs. Finish sets the end-of-game values on PersistentData.pd and
 * reloads Season Home, so the scene records the game and simulates the rest of the week on load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Season Home: the week and its opponent, the stats table, coach mode, playing a week, recording it, the playoffs.</summary>
	public class SeasonHomeTests
	{
		const string Season = "click SeasonModeBtn PlaySeasonMode";

		static SeasonHomeScript Home() { return Engine.Live<SeasonHomeScript>().First(); }

		static float Y(string name) { return Engine.Live<GameObject>().First(g => g.name == name).transform.localPosition.y; }

		static string Name(int t)
		{
			// The roster file's first line is split on '*', and fields 1 and 2 are joined and
			// upper-cased, matching the team names the labels and rows print.
			string[] team = File.ReadLines("Mods/Rosters/" + PersistentData.pd.teamFiles[t]).First().Split('*');
			return (team[1] + " " + team[2]).ToUpper();
		}

		/// <summary>
		/// Reads two digits per team, so "0405" gives [4, 5]; an odd trailing character is dropped.
		/// </summary>
		static int[] Teams(string s) { return Enumerable.Range(0, s.Length / 2).Select(i => int.Parse(s.Substring(i * 2, 2))).ToArray(); }

		// Slot 1: Chicago (5) in the given week with the given records; every week pairs 0-1, 2-3, ..., so Chicago is at Cleveland (4).
		// Pass yards rank team 9 first and team 0 last; team 31 allows the fewest points.
		static string Saved(int week, System.Func<int, string> record)
		{
			string prefs = Play.NewPrefs();
			// Points PlayerPrefs at the new file, so the writes below land in the prefs the run
			// will load.
			PlayerPrefs.UseFile(prefs);
			// 128 numbers from "00" to "31" repeated: 256 characters, four identical weeks of 64
			// for each schedule block.
			string block = string.Concat(Enumerable.Range(0, 128).Select(i => (i % 32).ToString("00")));
			// Each entry splits at its first space into key and value, so "SeasonState Regular
			// Season" keeps "Regular Season" whole; the playoff strings halve in length from round
			// to round.
			foreach (string k in new[] { "TeamIndex 5", "Difficulty PRO", "CoachMode 0", "Week " + week, "SeasonState Regular Season",
				"TeamRecords " + string.Concat(Enumerable.Range(0, 32).Select(record)), "ScheduleBlock1 " + block, "ScheduleBlock2 " + block,
				"ScheduleBlock3 " + block, "PlayoffR1 " + new string('0', 16), "PlayoffR2 00000000", "PlayoffR3 0000", "PlayoffR4 0" })
				PlayerPrefs.SetString("s1-" + k.Substring(0, k.IndexOf(' ')), k.Substring(k.IndexOf(' ') + 1));
			for (int t = 0; t < 32; t++)
			{
				// Because 7 and 32 share no factor, t * 7 % 32 takes each value 0 to 31 once: team
				// 9 gets 63 % 32 = 31, so 310, the top, and team 0 gets 0, the last. Team 31
				// allows 300 − 31 = 269 points, the fewest.
				PlayerPrefs.SetInt("s1-PassYards" + t, t * 7 % 32 * 10);
				PlayerPrefs.SetInt("s1-PointsAllowed" + t, 300 - t);
			}
			return prefs;
		}

		static string Enter(string prefs, string pad, params string[] lines)
		{
			// The pad line may be empty when no pad is wanted.
			return Play.Run("Title Screen", prefs, new[] { pad, Season, "wait 0.8", "click Slot1 SelectSlot1", "wait 0.8" }.Concat(lines).ToArray());
		}

		// What HUDScript.ExitGame and GameSetup leave for a finished season game, then the load it asks for.
		static void Finish(int user, int comp)
		{
			PersistentData pd = PersistentData.pd;
			pd.simulateWeek = true;
			pd.userScore = user; pd.compScore = comp;
			pd.userPassYards = 250; pd.userRushYards = 90; pd.compPassYards = 180; pd.compRushYards = 40;
			pd.userTurnovers = 1; pd.compTurnovers = 3; pd.userSacks = 4; pd.compSacks = 2;
			Application.LoadLevel("Season Home");
			Engine.Wait(0.1f);
		}

		[Fact]
		public void NewSeasonShowsWeekOneAndItsOpponentAndPlayWeekLoadsGame()
		{
			string output = Play.Run("Title Screen", Play.NewPrefs(), Season, "wait 0.8", "click Slot1 SelectSlot1", "wait 0.8",
				"click Team5 Hover5", "click Team5 SetTeamChoice", "wait 0.8", "click Rookie SelectDifficulty1", "wait 0.8", "show", "click CoachModeBtn SetCoachMode", "click PlayGameBtn PlayWeek", "wait 0.8");
			int[] week1 = Teams(PlayerPrefs.GetString("s1-ScheduleBlock1").Substring(0, 64));
			// XOR with 1 gives the partner in the pair, so index 6 faces 7 and 7 faces 6; an even
			// index is the home side and prints "VS".
			int place = System.Array.IndexOf(week1, 5), opponent = week1[place ^ 1];
			Assert.Contains("WeekTxt: WEEK 1\nRecordTxt: RECORD: 0-0\nOpponentTxt: " + (place % 2 == 0 ? "VS " : "AT ") + Name(opponent) + "\n", output.Replace("\r", ""));
			Assert.DoesNotContain("Row5Rank", output);
			Assert.Equal(new[] { "Title Screen", "Season Select", "Team Selection", "Season Home", "Game" }, output.Split('\n').Where(l => l.StartsWith("Loaded scene: ")).Select(l => l.Substring(14).Trim()));
			PersistentData pd = PersistentData.pd;
			Assert.Equal((5, opponent, place % 2 == 0, 10, 1), (pd.userTeamIndex, pd.compTeamIndex, pd.userIsHome, pd.difficulty, pd.seasonWeek));
			Assert.Equal((GameType.SeasonMode, QuickMatchType.CoachMode), (pd.gameType, pd.quickMatchType));
		}

		[Fact]
		public void StatsTableSortsOnEachColumnAndScrolls()
		{
			// The pad's stick scrolls the table to its end, where the last rows come on the screen.
			string[] shows = Enter(Saved(1, t => "0000"), "pad 1 connect", "click SeasonStatsBtn ToggleSeasonStats", "click SortField2 SortOnField2", "show",
				"pad 1 stick Left 0 -1", "wait 3", "pad 1 stick Left 0 0", "show", "click SortField10 SortOnField10", "click SeasonStatsBtn ToggleSeasonStats").Replace("\r", "").Split("Scene: ");
			// Rows are named by team index, not by rank; with no rush yards saved, total yards
			// equal pass yards.
			Assert.Contains("Row9Rank: 1\nRow9Team: " + Name(9) + "\nRow9TotalYards: 310\nRow9PassYards: 310\n", shows[1]);
			Assert.DoesNotContain("Row0Rank", shows[1]);
			Assert.Contains("Row0Rank: 32\n", shows[2]);
			// The field 10 sort puts team 31, which allows the fewest points, in the top row at
			// 170, and team 0 in the last row: 170 − 31 × 25 = −605.
			Assert.Equal((-605f, 170f, 425f), (Y("Row0"), Y("Row31"), Y("StatsRows")));
			Assert.False(Home().seasonStats.activeSelf);
		}

		[Fact]
		public void FinishedGameIsRecordedAndTheWeekSimulated()
		{
			Enter(Saved(1, t => "0000"), "");
			Finish(24, 10);
			Assert.Equal((2, 1, 0), (PlayerPrefs.GetInt("s1-Week"), PlayerPrefs.GetInt("s1-Wins"), PlayerPrefs.GetInt("s1-Losses")));
			string records = PlayerPrefs.GetString("s1-TeamRecords");
			// Team 4 starts at character 16 and team 5 at 20; each record is two digits of wins,
			// then two of losses.
			Assert.Equal(("0001", "0100"), (records.Substring(16, 4), records.Substring(20, 4)));
			// Every other game is played out too: each team has one result, and each pair one winner.
			Assert.All(Enumerable.Range(0, 16), g => Assert.Equal(1, int.Parse(records.Substring(g * 8, 2)) + int.Parse(records.Substring(g * 8 + 4, 2))));
			Assert.All(Enumerable.Range(0, 32), t => Assert.Equal(1, int.Parse(records.Substring(t * 4, 2)) + int.Parse(records.Substring(t * 4 + 2, 2))));
			int[] user = new[] { "PassYards5", "RushYards5", "PassYardsAllowed5", "Sacks5", "TurnoverMargin5", "PointsScored5", "PointsAllowed5", "TurnoverMargin4", "RushYardsAllowed4" }
				.Select(k => PlayerPrefs.GetInt("s1-" + k)).ToArray();
			// Season totals add to the saved values: pass yards 30 + 250 = 280, points allowed 295
			// + 10 = 305. The opponent's turnover margin is 1 − 3 = −2, and its rush yards allowed
			// are the user's 90.
			Assert.Equal(new[] { 280, 90, 180, 4, 2, 24, 305, -2, 90 }, user);
			SeasonHomeScript home = Home();
			Assert.Equal(("WEEK 2", "RECORD: 1-0", "AT " + Name(4)), (home.weekTxt.text, home.recordTxt.text, home.opponentTxt.text));
			Assert.False(PersistentData.pd.simulateWeek);
		}

		[Fact]
		public void WeekTwelveLeadsIntoThePlayoffsAndALostPlayoffGameEndsTheSeason()
		{
			// Team 5 enters at 11-0; the others get t % 8 wins and the rest of 11 as losses, so
			// team 7 is 7-4.
			string prefs = Saved(12, t => t == 5 ? "1100" : (t % 8).ToString("00") + (11 - t % 8).ToString("00"));
			Enter(prefs, "");
			Finish(30, 3);
			int[] r1 = Teams(PlayerPrefs.GetString("s1-PlayoffR1"));
			// The sixteen-character first round holds eight distinct teams, with the user in the
			// first place.
			Assert.Equal((13, "Playoffs", 12, 5, 8), (PlayerPrefs.GetInt("s1-Week"), PlayerPrefs.GetString("s1-SeasonState"), PlayerPrefs.GetInt("s1-Wins"), r1[0], r1.Distinct().Count()));
			SeasonHomeScript home = Home();
			Assert.Equal(("PLAYOFF ROUND 1", "VS " + Name(r1[1])), (home.weekTxt.text, home.opponentTxt.text));

			Finish(7, 20);
			home = Home();
			Assert.Equal((14, "Lost In Playoffs", 12), (PlayerPrefs.GetInt("s1-Week"), PlayerPrefs.GetString("s1-SeasonState"), PlayerPrefs.GetInt("s1-Wins")));
			Assert.DoesNotContain(5, Teams(PlayerPrefs.GetString("s1-PlayoffR2")));
			// The play button is moved to y 1000.
			Assert.Equal(("SEASON OVER", "RECORD: 12-0", "LOST IN PLAYOFFS", 1000f), (home.weekTxt.text, home.recordTxt.text, home.opponentTxt.text, Y("PlayGameBtn")));
			// The play button is off the screen now, out of the pointer's reach.
			Assert.Contains("No active button PlayGameBtn PlayWeek", Enter(prefs, "", "click PlayGameBtn PlayWeek", "wait 0.8"));
		}

		[Fact]
		public void SeasonHomeByPad()
		{
			string prefs = Saved(1, t => "0000");
			string output = Enter(prefs, "pad 1 connect", "show", "pad 1 X", "pad 1 stick Left 0 -1", "wait 0.2", "pad 1 stick Left 0 0",
				"pad 1 stick Left 1 0", "wait 0.1", "pad 1 stick Left 0 0", "pad 1 Y");
			Assert.Contains("PlayWeekTip: A: PLAY GAME", output);
			SeasonHomeScript home = Home();
			Assert.True(home.seasonStats.activeSelf);
			// Checked as a range, as the scroll depends on how long the stick was held.
			Assert.InRange(Y("StatsRows"), 40f, 55f);
			Assert.Equal((2, 170f), (home.sortIndex, Y("Row9")));
			Assert.Equal(1, PlayerPrefs.GetInt("s1-CoachMode"));

			// Coach mode is kept in the save for the next visit.
			output = Enter(prefs, "pad 1 connect", "pad 1 A", "wait 0.8");
			Assert.Contains("Loaded scene: Game", output);
			Assert.Equal((QuickMatchType.CoachMode, 4), (PersistentData.pd.quickMatchType, PersistentData.pd.compTeamIndex));
		}
	}
}
