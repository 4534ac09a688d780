/*
 * Runs the season home screen. On load it rebuilds the season from the save slot's PlayerPrefs
 * keys: the schedule, team records, playoff rounds and team stats. It can then simulate the week
 * just played, and it shows the user's next game. SimulateWeek plays every pairing of the current
 * week through PlayGame, which feeds AddStats, then advances the week and writes everything back
 * with Save. Weeks 1-12 read the schedule and weeks 13-15 the playoff rounds, so rounds, champion
 * and seasonState change only through SeedPlayoffs and the weeks after 12. PlayWeek hands the
 * matchup to PersistentData and leaves for the Game scene, and the stats table ranks its rows
 * through SortOnField.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SeasonHomeScript : MonoBehaviour
{
	//Season home scene script: shows the week, plays it, records its results and keeps the season's save

	public UILabel weekTxt;
	public UILabel recordTxt;
	public UILabel opponentTxt;
	public UILabel coachModeBtn;
	public UILabel playerModeBtn;
	public GameObject playGameBtn;
	public GameObject seasonStats;
	public GameObject statsRows;
	public UIScrollBar scrollBar;
	public SeasonStatsUI[] rows;

	/// <summary>
	/// Every per-team array in this class is indexed by team 0-31; these hold season totals loaded
	/// in Awake and grown by AddStats.
	/// </summary>
	public string[] teamNames = new string[32];
	/// <summary>
	/// Always pass plus rush yards, recomputed wherever either part changes; Save does not store
	/// it, and Awake rebuilds it.
	/// </summary>
	public int[] totalYards = new int[32];
	public int[] passYards = new int[32];
	public int[] rushYards = new int[32];
	public int[] totalYardsAllowed = new int[32];
	public int[] passYardsAllowed = new int[32];
	public int[] rushYardsAllowed = new int[32];
	public int[] sacks = new int[32];
	public int[] turnoverMargin = new int[32];
	public int[] pointsScored = new int[32];
	public int[] pointsAllowed = new int[32];
	/// <summary>
	/// The column the table is ranked on, 1-10 as SortOnField takes it; 1 ranks on total yards.
	/// </summary>
	public int sortIndex = 1;

	private SceneFadeScript fadeScript;
	private Color green = new Color(0.2901961f, 0.7882353f, 0.2470588f);
	/// <summary>
	/// Prefix of every PlayerPrefs key for the chosen save slot; slot 2 gives keys such as
	/// "s2-Week".
	/// </summary>
	private string slot;
	private int teamIndex;
	/// <summary>
	/// 1-based; 13-15 are the playoff weeks, and from 16 on WeekTeams gives no games.
	/// </summary>
	private int week;
	/// <summary>
	/// Text shown in place of an opponent once the user has no game left.
	/// </summary>
	private string seasonState;
	/// <summary>
	/// Twelve regular-season weeks, each a flat list of 32 team indexes read in pairs.
	/// </summary>
	private int[][] schedule = new int[12][];
	private int[] wins = new int[32];
	private int[] losses = new int[32];
	/// <summary>
	/// Playoff rounds 1-3 as flat pairs of 8, 4 and 2 teams once filled; before that each is empty,
	/// because Teams of an empty string returns an empty array.
	/// </summary>
	private int[][] rounds = new int[3][];
	/// <summary>
	/// Winner of week 15, stored under the PlayoffR4 key.
	/// </summary>
	private int champion;
	/// <summary>
	/// Set by ShowWeek for the current week and handed on by PlayWeek.
	/// </summary>
	private int opponent;
	private bool userIsHome;

	private void Awake()
	{
		// Found by the tag that Kit.Fader gives the curtain object.
		fadeScript = GameObject.FindGameObjectWithTag("ScreenFader").GetComponent<SceneFadeScript>();
		slot = "s" + PersistentData.pd.saveSlot + "-";

		for (int t = 0; t < 32; t++)
		{
			// Takes the first line of each roster file, splits it on '*' and joins fields 1 and 2
			// with a space after trimming tabs and spaces.
			string[] team = File.ReadAllText("Mods/Rosters/" + PersistentData.pd.teamFiles[t]).Split('\n')[0].Split('*');
			teamNames[t] = team[1].Trim('\t', ' ') + " " + team[2].Trim('\t', ' ');
		}

		teamIndex = PlayerPrefs.GetInt(slot + "TeamIndex");
		// Copied into PersistentData at once, so that data shows the user's team even when no game
		// is played.
		PersistentData.pd.userTeamIndex = teamIndex;
		week = PlayerPrefs.GetInt(slot + "Week");
		seasonState = PlayerPrefs.GetString(slot + "SeasonState");

		// Each schedule block holds four weeks of 32 two-digit team indexes; teams in places 2n and 2n+1 meet.
		for (int w = 0; w < 12; w++)
			schedule[w] = Teams(PlayerPrefs.GetString(slot + "ScheduleBlock" + (w / 4 + 1)).Substring(w % 4 * 64, 64));

		// Four digits a team: two for wins, two for losses.
		string records = PlayerPrefs.GetString(slot + "TeamRecords");
		for (int t = 0; t < 32; t++)
		{
			// For team 2, characters 8-9 are its wins and 10-11 its losses.
			wins[t] = int.Parse(records.Substring(t * 4, 2));
			losses[t] = int.Parse(records.Substring(t * 4 + 2, 2));
		}

		// Each saved round is a string of two-digit indexes, 16, 8 or 4 digits long once that
		// round is filled.
		rounds[0] = Teams(PlayerPrefs.GetString(slot + "PlayoffR1"));
		rounds[1] = Teams(PlayerPrefs.GetString(slot + "PlayoffR2"));
		rounds[2] = Teams(PlayerPrefs.GetString(slot + "PlayoffR3"));
		champion = PlayerPrefs.GetInt(slot + "PlayoffR4");

		for (int t = 0; t < 32; t++)
		{
			passYards[t] = PlayerPrefs.GetInt(slot + "PassYards" + t);
			rushYards[t] = PlayerPrefs.GetInt(slot + "RushYards" + t);
			passYardsAllowed[t] = PlayerPrefs.GetInt(slot + "PassYardsAllowed" + t);
			rushYardsAllowed[t] = PlayerPrefs.GetInt(slot + "RushYardsAllowed" + t);
			sacks[t] = PlayerPrefs.GetInt(slot + "Sacks" + t);
			turnoverMargin[t] = PlayerPrefs.GetInt(slot + "TurnoverMargin" + t);
			pointsScored[t] = PlayerPrefs.GetInt(slot + "PointsScored" + t);
			pointsAllowed[t] = PlayerPrefs.GetInt(slot + "PointsAllowed" + t);
			// Totals are not saved, so they are rebuilt here from their saved parts.
			totalYards[t] = passYards[t] + rushYards[t];
			totalYardsAllowed[t] = passYardsAllowed[t] + rushYardsAllowed[t];
		}

		// Calling the setter also writes the same CoachMode value back and colours the two mode
		// buttons.
		if (PlayerPrefs.GetInt(slot + "CoachMode") == 1)
			SetCoachMode();
		else
			SetPlayerMode();

		if (PersistentData.pd.simulateWeek)
		{
			// The flag is cleared before simulating, so a later load of this scene does not play
			// the same week again.
			PersistentData.pd.simulateWeek = false;
			SimulateWeek();
		}

		// Runs after the simulation, so it shows the week that follows the one just played.
		ShowWeek();
	}

	private void Start()
	{
		StartCoroutine(FillStats());
	}

	private void Update()
	{
		// The table shows 15 of its 32 rows; the bar scrolls through the other 17.
		statsRows.transform.localPosition = new Vector3(statsRows.transform.localPosition.x, 425 * scrollBar.value, 0);
	}

	private IEnumerator FillStats()
	{
		// Rows place themselves by team index in their Start, so they are ranked a frame later.
		yield return null;

		for (int i = 0; i < rows.Length; i++)
			rows[i].SetStats();

		SortOnField(sortIndex);
		// The panel is hidden only now, after the rows have placed themselves and been ranked;
		// Unity runs Start only on active objects.
		NGUITools.SetActive(seasonStats, false);
	}

	/// <summary>
	/// Reads two-digit team indexes: "0731" gives {7, 31}; an odd last character is dropped by the
	/// halving.
	/// </summary>
	private int[] Teams(string s)
	{
		int[] teams = new int[s.Length / 2];
		for (int i = 0; i < teams.Length; i++)
			teams[i] = int.Parse(s.Substring(i * 2, 2));
		return teams;
	}

	/// <summary>
	/// The inverse of Teams: each index is padded to two digits, so {7, 31} gives "0731".
	/// </summary>
	private string TeamString(int[] teams)
	{
		string s = string.Empty;
		for (int i = 0; i < teams.Length; i++)
			s += teams[i].ToString("00");
		return s;
	}

	// Weeks 1-12 play the schedule, weeks 13-15 the playoff rounds, paired the same way
	private int[] WeekTeams(int w)
	{
		if (w <= 12)
			return schedule[w - 1];
		else if (w <= 15)
			return rounds[w - 13];
		// After week 15 there are no games, which ShowWeek reads as the season being over.
		return new int[0];
	}

	private void ShowWeek()
	{
		recordTxt.text = "RECORD: " + wins[teamIndex] + "-" + losses[teamIndex];

		// -1 when the user's team is not in this week's list: it missed the playoffs, lost in
		// them, or the final is past.
		int place = System.Array.IndexOf(WeekTeams(week), teamIndex);

		// With no game left for the user the season is over and the play button moves away.
		if (place < 0)
		{
			weekTxt.text = "SEASON OVER";
			opponentTxt.text = seasonState.ToUpper();
			// A y of 1000 puts the button beyond half the height of any screen under 2000 pixels,
			// so the host's Shown check no longer counts it.
			playGameBtn.transform.localPosition = new Vector3(playGameBtn.transform.localPosition.x, 1000, 0);
			return;
		}

		// Weeks 13 and 14 show as playoff rounds 1 and 2, and week 15 is the final.
		if (week < 13)
			weekTxt.text = "WEEK " + week;
		else if (week < 15)
			weekTxt.text = "PLAYOFF ROUND " + (week - 12);
		else
			weekTxt.text = "AXIS BOWL";

		// The first team of each pair is at home.
		opponent = WeekTeams(week)[place ^ 1];
		// place ^ 1 flips the lowest bit to give the partner: place 6 meets 7 and 7 meets 6, and
		// even places are home.
		userIsHome = place % 2 == 0;
		opponentTxt.text = (userIsHome ? "VS " : "AT ") + teamNames[opponent].ToUpper();
	}

	/// <summary>
	/// Plays every pair of the current week. After week 12 the seeds fill round 1, after weeks 13
	/// and 14 the winners fill the next round, and after week 15 the single winner is champion. The
	/// week then advances and the whole season is saved.
	/// </summary>
	private void SimulateWeek()
	{
		int[] teams = WeekTeams(week);
		int[] winners = new int[teams.Length / 2];

		for (int i = 0; i < teams.Length; i += 2)
			winners[i / 2] = PlayGame(teams[i], teams[i + 1]);

		if (week == 12)
			SeedPlayoffs();
		else if (week > 12)
		{
			if (week < 15)
				rounds[week - 12] = winners;
			else
				champion = winners[0];

			// A user team missing from this week's winners is out; the final's winner becomes
			// champion, and other weeks leave the state alone.
			if (System.Array.IndexOf(winners, teamIndex) < 0)
				seasonState = "Lost In Playoffs";
			else if (week == 15)
				seasonState = "Axis Bowl Champions";
		}

		week++;
		Save();
	}

	// The user's game takes the finished game's numbers; the others are played out from the star ratings
	private int PlayGame(int a, int b)
	{
		PersistentData pd = PersistentData.pd;
		short[,] r = pd.teamRatings;
		int[] team = { a, b };
		int[] score = new int[2], pass = new int[2], rush = new int[2], sack = new int[2], lost = new int[2];
		// A user game takes the user and comp figures that PersistentData holds for the finished
		// match, by which side is the user's team.
		bool userGame = a == teamIndex || b == teamIndex;

		for (int k = 0; k < 2; k++)
		{
			int t = team[k], o = team[1 - k];
			if (userGame)
			{
				bool u = t == teamIndex;
				score[k] = u ? pd.userScore : pd.compScore;
				pass[k] = u ? pd.userPassYards : pd.compPassYards;
				rush[k] = u ? pd.userRushYards : pd.compRushYards;
				sack[k] = u ? pd.userSacks : pd.compSacks;
				lost[k] = u ? pd.userTurnovers : pd.compTurnovers;
			}
			else
			{
				// Random.Range with ints excludes its maximum, so the base is 120-239; a rating 0
				// of 4 against an opponent's rating 3 of 2 adds 40 yards.
				pass[k] = Random.Range(120, 240) + 20 * (r[t, 0] - r[o, 3]);
				rush[k] = Random.Range(60, 140) + 12 * (r[t, 1] - r[o, 2]);
				sack[k] = Mathf.Max(0, Random.Range(0, 4) + r[t, 3] - r[o, 0]);
				lost[k] = Random.Range(0, 4);
				// Worked example: 200 pass and 100 rush yards give 3, and adding -1 to 1 gives
				// 14-28 points. A rating 4 of 4 then adds 0-3 field goals, or 0-9 points.
				score[k] = 7 * Mathf.Max(0, (pass[k] + rush[k]) / 100 + Random.Range(-1, 2)) + 3 * Random.Range(0, 2 + r[t, 4] / 2);
			}
		}

		// A tie between two computer teams goes 3 points to a random side. A level user game keeps
		// its score: AddStats gives both teams a loss, and b goes through.
		if (!userGame && score[0] == score[1])
			score[Random.Range(0, 2)] += 3;

		// The margin is the opponent's turnovers minus the team's own: losing 1 while taking 2
		// gives +1.
		for (int k = 0; k < 2; k++)
			AddStats(team[k], score[k], score[1 - k], pass[k], rush[k], pass[1 - k], rush[1 - k], sack[k], lost[1 - k] - lost[k]);

		return score[0] > score[1] ? a : b;
	}

	/// <summary>
	/// Adds one game to team t's totals, where pass and rush allowed are the other side's yards.
	/// </summary>
	private void AddStats(int t, int scored, int allowed, int pass, int rush, int passAllowed, int rushAllowed, int sack, int margin)
	{
		pointsScored[t] += scored;
		pointsAllowed[t] += allowed;
		passYards[t] += pass;
		rushYards[t] += rush;
		passYardsAllowed[t] += passAllowed;
		rushYardsAllowed[t] += rushAllowed;
		sacks[t] += sack;
		turnoverMargin[t] += margin;
		totalYards[t] = passYards[t] + rushYards[t];
		totalYardsAllowed[t] = passYardsAllowed[t] + rushYardsAllowed[t];

		// Records count the regular season only.
		if (week <= 12)
		{
			// A level score counts as a loss.
			if (scored > allowed)
				wins[t]++;
			else
				losses[t]++;
		}
	}

	// The best eight by wins, then points margin, meet 1-8, 4-5, 2-7 and 3-6
	private void SeedPlayoffs()
	{
		int[] seeds = new int[8];
		bool[] taken = new bool[32];

		// Each pass takes the best team not yet taken. Only a strictly better record or margin
		// replaces the current best, so full ties go to the lower index.
		for (int s = 0; s < 8; s++)
		{
			int best = -1;
			for (int t = 0; t < 32; t++)
			{
				if (!taken[t] && (best < 0 || wins[t] > wins[best] ||
					(wins[t] == wins[best] && pointsScored[t] - pointsAllowed[t] > pointsScored[best] - pointsAllowed[best])))
					best = t;
			}
			taken[best] = true;
			seeds[s] = best;
		}

		// As flat pairs, places 0-1 hold seeds 1 and 8, 2-3 seeds 4 and 5, 4-5 seeds 2 and 7, and
		// 6-7 seeds 3 and 6; the higher seed comes first and so is at home.
		rounds[0] = new int[] { seeds[0], seeds[7], seeds[3], seeds[4], seeds[1], seeds[6], seeds[2], seeds[5] };
		seasonState = System.Array.IndexOf(seeds, teamIndex) < 0 ? "Didn't Make Playoffs" : "Playoffs";
	}

	/// <summary>
	/// Writes the week, state, records, rounds and stat parts under the slot prefix. The schedule
	/// is not written, since nothing here changes it.
	/// </summary>
	private void Save()
	{
		PersistentData.pd.seasonWeek = week;
		PlayerPrefs.SetInt(slot + "Week", week);
		PlayerPrefs.SetString(slot + "SeasonState", seasonState);
		// The user's record is kept under its own keys as well as inside TeamRecords.
		PlayerPrefs.SetInt(slot + "Wins", wins[teamIndex]);
		PlayerPrefs.SetInt(slot + "Losses", losses[teamIndex]);

		string records = string.Empty;
		for (int t = 0; t < 32; t++)
			records += wins[t].ToString("00") + losses[t].ToString("00");
		PlayerPrefs.SetString(slot + "TeamRecords", records);

		PlayerPrefs.SetString(slot + "PlayoffR1", TeamString(rounds[0]));
		PlayerPrefs.SetString(slot + "PlayoffR2", TeamString(rounds[1]));
		PlayerPrefs.SetString(slot + "PlayoffR3", TeamString(rounds[2]));
		PlayerPrefs.SetInt(slot + "PlayoffR4", champion);

		for (int t = 0; t < 32; t++)
		{
			PlayerPrefs.SetInt(slot + "PassYards" + t, passYards[t]);
			PlayerPrefs.SetInt(slot + "RushYards" + t, rushYards[t]);
			PlayerPrefs.SetInt(slot + "PassYardsAllowed" + t, passYardsAllowed[t]);
			PlayerPrefs.SetInt(slot + "RushYardsAllowed" + t, rushYardsAllowed[t]);
			PlayerPrefs.SetInt(slot + "Sacks" + t, sacks[t]);
			PlayerPrefs.SetInt(slot + "TurnoverMargin" + t, turnoverMargin[t]);
			PlayerPrefs.SetInt(slot + "PointsScored" + t, pointsScored[t]);
			PlayerPrefs.SetInt(slot + "PointsAllowed" + t, pointsAllowed[t]);
			PlayerPrefs.SetInt(slot + "PlusMinus" + t, pointsScored[t] - pointsAllowed[t]);
		}
	}

	/// <summary>
	/// Relies on ShowWeek having set opponent and userIsHome for the current week.
	/// </summary>
	public void PlayWeek()
	{
		PersistentData pd = PersistentData.pd;
		string diff = PlayerPrefs.GetString(slot + "Difficulty");

		pd.userTeamIndex = teamIndex;
		pd.compTeamIndex = opponent;
		pd.userIsHome = userIsHome;
		// "ROOKIE" gives 10, "PRO" 7 and "ALL STAR" 4; any other text gives 1.
		pd.difficulty = diff == "ROOKIE" ? 10 : diff == "PRO" ? 7 : diff == "ALL STAR" ? 4 : 1;
		pd.seasonWeek = week;
		pd.gameType = GameType.SeasonMode;
		fadeScript.FadeToBlack("Game");
	}

	public void FadeToTitleScreen()
	{
		// The object tagged PersistentSound is destroyed before the fade to the title screen.
		Destroy(GameObject.FindGameObjectWithTag("PersistentSound"));
		fadeScript.FadeToBlack("Title Screen");
	}

	public void SetCoachMode()
	{
		PersistentData.pd.quickMatchType = QuickMatchType.CoachMode;
		// Stored in the slot, so Awake restores the same mode next time.
		PlayerPrefs.SetInt(slot + "CoachMode", 1);
		coachModeBtn.color = green;
		playerModeBtn.color = Color.white;
	}

	public void SetPlayerMode()
	{
		PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsAI;
		PlayerPrefs.SetInt(slot + "CoachMode", 0);
		coachModeBtn.color = Color.white;
		playerModeBtn.color = green;
	}

	public void ToggleSeasonStats()
	{
		NGUITools.SetActive(seasonStats, !seasonStats.activeSelf);
	}

	// Fields 1-10 are the table's columns; yards and points allowed rank lowest first
	public void SortOnField(int field)
	{
		int[][] fields = { totalYards, passYards, rushYards, totalYardsAllowed, passYardsAllowed, rushYardsAllowed, sacks, turnoverMargin, pointsScored, pointsAllowed };
		int[] values = fields[field - 1];
		// For yards allowed (4-6) and points allowed (10) the sign flips, so the lower value ranks
		// higher.
		int sign = (field >= 4 && field <= 6) || field == 10 ? -1 : 1;

		sortIndex = field;
		for (int i = 0; i < rows.Length; i++)
		{
			int t = rows[i].teamIndex, place = 0;
			for (int u = 0; u < 32; u++)
			{
				// A team's place counts the teams ahead of it: better values, and equal values
				// with lower indexes. With 100 points allowed each, team 3 ranks above team 7, so
				// places 0-31 never repeat.
				if (sign * values[u] > sign * values[t] || (values[u] == values[t] && u < t))
					place++;
			}
			rows[i].SetPosition(place);
		}
	}

	// Column header buttons
	public void SortOnField1() { SortOnField(1); }
	public void SortOnField2() { SortOnField(2); }
	public void SortOnField3() { SortOnField(3); }
	public void SortOnField4() { SortOnField(4); }
	public void SortOnField5() { SortOnField(5); }
	public void SortOnField6() { SortOnField(6); }
	public void SortOnField7() { SortOnField(7); }
	public void SortOnField8() { SortOnField(8); }
	public void SortOnField9() { SortOnField(9); }
	public void SortOnField10() { SortOnField(10); }
}
