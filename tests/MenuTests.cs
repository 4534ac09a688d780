/*
 * Drives the title menu into Season Select and Team Selection through Play.Run, which plays a
 * script of click, pad and key commands and returns what the game printed. Each test then checks
 * three things: the screens dumped by "show", the scenes named on "Loaded scene: " lines, and the
 * values left in PersistentData.pd and PlayerPrefs. Saved seasons are seeded by writing a prefs
 * file before the run, so each test starts from a known save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Season Select and Team Selection, reached from the title menu, by pointer and by pad.</summary>
	public class MenuTests
	{
		const string Season = "click SeasonModeBtn PlaySeasonMode";
		/// <summary>
		/// Three script lines joined by newlines, so one argument goes from the title menu into a
		/// player-versus-player Team Selection, with a 0.6 second wait between opening the
		/// quick-match list and clicking in it.
		/// </summary>
		const string VsPlayer = "click QuickMatchBtn ShowQuickMatchTypes\nwait 0.6\nclick PlayerVsPlayerBtn PlayPlayerVsPlayer";

		/// <summary>
		/// First throws when no live object has the name, which fails the test; with duplicate
		/// names it takes whichever Engine.Live lists first.
		/// </summary>
		static GameObject Obj(string name) { return Engine.Live<GameObject>().First(g => g.name == name); }

		/// <summary>
		/// The prefix "Loaded scene: " is 14 characters, so "Loaded scene: Season Home" yields
		/// "Season Home"; nothing is trimmed, so a trailing carriage return would stay.
		/// </summary>
		static string[] Loads(string output) { return output.Split('\n').Where(l => l.StartsWith("Loaded scene: ")).Select(l => l.Substring(14)).ToArray(); }

		/// <summary>
		/// Uses activeSelf, so an object counts as on even while a parent is hidden.
		/// </summary>
		static bool[] Active(params string[] names) { return names.Select(n => Obj(n).activeSelf).ToArray(); }

		// Slot 2 holds a season in week 4, slot 3 one in the second playoff round, slot 1 is empty.
		static string SavedPrefs()
		{
			string prefs = Play.NewPrefs();
			// One key and value per line, split by a tab; slot 1 gets no keys, and slot 3 has no
			// win or loss keys.
			File.WriteAllLines(prefs, new[] { "s2-TeamIndex\t5", "s2-Week\t4", "s2-Wins\t2", "s2-Losses\t1", "s2-Difficulty\tPRO", "s3-TeamIndex\t9", "s3-Week\t14", "s3-Difficulty\tROOKIE" });
			return prefs;
		}

		[Fact]
		public void SeasonSlotsShowDeleteGoBackAndOpenASavedSeason()
		{
			string output = Play.Run("Title Screen", SavedPrefs(), Season, "wait 0.8", "show", "click Delete2 DeleteSlot2", "show",
				"click Back FadeToTitleScreen", "wait 0.8", Season, "wait 0.8", "show", "click Slot3 SelectSlot3", "wait 0.74");
			// The split is case-sensitive, so "Loaded scene: " lines stay inside their piece;
			// piece 0 is what was printed before the first show, and piece n is the n-th show.
			string[] shows = output.Split("Scene: ");
			Assert.StartsWith("Season Select\nEmpty1: EMPTY SLOT\nWeek2: WEEK 4\nRecord2: RECORD: 2-1\nDifficulty2: DIFFICULTY: PRO\nDelete2: DELETE\nRecord3: PLAYOFF ROUND 2\nDifficulty3: DIFFICULTY: ROOKIE\nDelete3: DELETE\nBack: BACK\n", shows[1]);
			// Slot 2 is still empty after a trip to the title and back, so the delete reached the
			// save and not just the labels.
			Assert.StartsWith("Season Select\nEmpty1: EMPTY SLOT\nEmpty2: EMPTY SLOT\nRecord3", shows[2]);
			Assert.StartsWith("Season Select\nEmpty1: EMPTY SLOT\nEmpty2: EMPTY SLOT\nRecord3", shows[3]);
			// A saved slot goes straight to Season Home, with no Team Selection.
			Assert.Equal(new[] { "Title Screen", "Season Select", "Title Screen", "Season Select", "Season Home" }, Loads(output));
			Assert.Equal("3", PersistentData.pd.saveSlot);
			Assert.False(PlayerPrefs.HasKey("s2-TeamIndex"));
		}

		[Fact]
		public void SeasonSlotsByPad()
		{
			// Pushing the stick down and releasing it moves the cursor to slot 2, where Back
			// deletes. After B and a reopen, A lands on slot 1 again, which is empty, so it leads
			// to Team Selection.
			string[] shows = Play.Run("Title Screen", SavedPrefs(), "pad 1 connect", Season, "wait 0.8", "show",
				"pad 1 stick Left 0 -1", "pad 1 stick Left 0 0", "show", "pad 1 Back", "show", "pad 1 B", "wait 0.8",
				Season, "wait 0.8", "pad 1 A", "wait 0.8").Split("Scene: ");
			Assert.Contains("QuitTip: B: BACK", shows[1]);
			Assert.DoesNotContain("DeleteTip", shows[1]);
			Assert.Contains("DeleteTip: BACK: DELETE", shows[2]);
			Assert.Contains("Empty2: EMPTY SLOT", shows[3]);
			Assert.DoesNotContain("DeleteTip", shows[3]);
			// Rejoining with the same separator restores the full output for Loads.
			Assert.Equal(new[] { "Title Screen", "Season Select", "Title Screen", "Season Select", "Team Selection" }, Loads(string.Join("Scene: ", shows)));
			Assert.Equal("1", PersistentData.pd.saveSlot);
			Assert.False(PlayerPrefs.HasKey("s2-TeamIndex"));
		}

		[Fact]
		public void TeamHoverShowsLogoAndStarsThenOpponentAndDifficulty()
		{
			// Pro is clicked before any team is picked, then team 5 is hovered and chosen, 5 and 6
			// are hovered for the opponent, and team 6 is chosen before the Pro click that
			// finishes.
			string[] shows = Play.Run("Title Screen", Play.NewPrefs(), "click QuickMatchBtn ShowQuickMatchTypes", "wait 0.6", "click PlayerVsAIBtn PlayPlayerVsAI", "wait 0.8", "show",
				"click Pro SelectDifficulty2", "click Team5 Hover5", "click Team5 SetTeamChoice", "click Team5 Hover5", "click Team6 Hover6", "show",
				"click Team6 SetTeamChoice", "wait 0.8", "click Pro SelectDifficulty2").Split("Scene: ");
			Assert.Contains("Instructions: SELECT YOUR TEAM", shows[1]);
			// The difficulty menu waits below the screen until both teams are picked.
			Assert.Contains("No active button Pro SelectDifficulty2", shows[1]);
			Assert.Contains("Instructions: SELECT YOUR OPPONENT", shows[2]);
			Assert.Equal("SELECT YOUR DIFFICULTY", Engine.Live<TeamSelectionScript>().First().instructions.text);
			// Chicago (5) has 3 passing stars, Cincinatti (6) 2 passing and 5 special teams stars.
			Assert.Equal(new[] { true, false, true, true, false, true, false }, Active("PassingStar2", "PassingStar3", "PassingStar5", "PassingStar6", "PassingStar7", "SpecialStar9", "SpecialStar3"));
			Assert.Equal(new[] { true, true }, Active("Logo5", "Logo6"));
			Assert.Equal(345f, Obj("Logo6").transform.localPosition.x);
			Assert.Equal(Obj("Team6").transform.localPosition, Obj("CompTeamIndicator").transform.localPosition);
			// Player one's team lands in userTeamIndex, the opponent in compTeamIndex, and the Pro
			// click leaves difficulty 7.
			Assert.Equal((5, 6, 7), (PersistentData.pd.userTeamIndex, PersistentData.pd.compTeamIndex, PersistentData.pd.difficulty));
		}

		[Fact]
		public void NewSeasonWritesItsSaveAndGoesToSeasonHomeAfterABackToTheTitle()
		{
			string output = Play.Run("Title Screen", Play.NewPrefs(), Season, "wait 0.8", "click Slot1 SelectSlot1", "wait 0.8",
				"click Back FadeToTitleScreen", "wait 0.8", Season, "wait 0.8", "click Slot1 SelectSlot1", "wait 0.8",
				"click Team5 Hover5", "click Team5 SetTeamChoice", "show", "wait 0.8", "click HallOfFame SelectDifficulty4", "wait 0.74");
			// Backing out before a difficulty is picked leaves slot 1 unsaved, so opening it again
			// still leads to Team Selection.
			Assert.Equal(new[] { "Title Screen", "Season Select", "Team Selection", "Title Screen", "Season Select", "Team Selection", "Season Home" }, Loads(output));
			Assert.Contains("Instructions: SELECT YOUR DIFFICULTY", output);
			Assert.Equal((5, "HALL OF FAME", 1, "Regular Season"), (PlayerPrefs.GetInt("s1-TeamIndex"), PlayerPrefs.GetString("s1-Difficulty"), PlayerPrefs.GetInt("s1-Week"), PlayerPrefs.GetString("s1-SeasonState")));
			Assert.Equal(new string('0', 128), PlayerPrefs.GetString("s1-TeamRecords"));
			Assert.True(PlayerPrefs.HasKey("s1-PlusMinus31"));
			// Every week of the schedule pairs all 32 teams.
			for (int block = 1; block <= 3; block++)
			{
				// Each block holds four weeks of 64 characters, 32 two-digit team numbers each, so
				// three blocks give twelve weeks; the second week of a block starts at character
				// 64.
				string s = PlayerPrefs.GetString("s1-ScheduleBlock" + block);
				// Sorting one week's numbers and matching 0 to 31 proves each team appears exactly
				// once that week.
				for (int week = 0; week < 4; week++)
					Assert.Equal(Enumerable.Range(0, 32), Enumerable.Range(0, 32).Select(t => int.Parse(s.Substring(week * 64 + t * 2, 2))).OrderBy(t => t));
			}
		}

		[Fact]
		public void TwoPlayerTeamsAndDifficultyByPads()
		{
			// Player one backs out once with B and re-enters. Then player one moves and confirms a
			// team, player two confirms its own, and player one picks the difficulty, which loads
			// the Game.
			string[] shows = Play.Run("Title Screen", Play.NewPrefs(), "pad 1 connect", "pad 2 connect", VsPlayer, "wait 0.8",
				"pad 1 B", "wait 0.8", VsPlayer, "wait 0.8", "show",
				"pad 1 stick Left 0 -1", "pad 1 stick Left 0 0", "wait 0.2", "pad 1 stick Left 1 0", "pad 1 stick Left 0 0", "pad 1 A", "show",
				"wait 0.2", "pad 2 stick Left 0 -1", "pad 2 stick Left 0 0", "pad 2 A", "show",
				"wait 0.2", "pad 1 stick Left 0 -1", "pad 1 stick Left 0 0", "pad 1 A", "wait 0.74").Split("Scene: ");
			Assert.Equal(new[] { "Title Screen", "Team Selection", "Title Screen", "Team Selection", "Game" }, Loads(string.Join("Scene: ", shows)));
			Assert.Contains("Instructions: PLAYER 1 SELECT", shows[1]);
			Assert.Contains("BackTip: B: BACK", shows[1]);
			Assert.Contains("Instructions: PLAYER 2 SELECT", shows[2]);
			Assert.Contains("Instructions: SELECT YOUR DIFFICULTY", shows[3]);
			Assert.Equal((12, 0, 7), (PersistentData.pd.userTeamIndex, PersistentData.pd.compTeamIndex, PersistentData.pd.difficulty));
		}

		[Fact]
		public void SecondPadCannotConfirmPlayerOnesTeam()
		{
			Play.Run("Title Screen", Play.NewPrefs(), "pad 1 connect", "pad 2 connect", VsPlayer, "wait 0.8", "pad 2 A");
			TeamSelectionScript teams = Engine.Live<TeamSelectionScript>().First();
			// The press left both the selecting step and the instruction text unchanged.
			Assert.Equal((1, "PLAYER 1 SELECT"), (teams.selectingTeam, teams.instructions.text));
		}
	}
}
