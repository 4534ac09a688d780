/*
 * Builds the Season Home screen. A SeasonHomeScript gets its labels, its buttons, the stats panel
 * and 32 team rows, and a ControllerSupportSeasonHome gets that script and the pad tip labels.
 * Every button goes through Btn, which has Kit.Button call a SeasonHomeScript method by name and
 * adds a UILabel with the button's text.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Season Home: the week, record and opponent; play the week, back to the title, coach or player mode; the
	/// season stats table (ten sorting column headers, a scroll bar and 32 team rows), shown while the rows place
	/// themselves and then hidden by the script; the pad's button tips.
	/// </summary>
	public static class SeasonHomeScene
	{
		/// <summary>
		/// Header texts, in column order. SortField f shows columns[f - 1], so SortField1 reads
		/// TOTAL YDS and SortField10 reads PTS ALLOWED.
		/// </summary>
		static readonly string[] columns = { "TOTAL YDS", "PASS YDS", "RUSH YDS", "YDS ALLOWED", "PASS YDS ALLOWED", "RUSH YDS ALLOWED", "SACKS", "TURNOVER MARGIN", "PTS SCORED", "PTS ALLOWED" };

		public static void Build()
		{
			Kit.Fader();
			SeasonHomeScript home = Kit.Add<SeasonHomeScript>("SeasonHome");
			home.weekTxt = Kit.Label("WeekTxt", null);
			home.recordTxt = Kit.Label("RecordTxt", null);
			home.opponentTxt = Kit.Label("OpponentTxt", null);
			home.playGameBtn = Btn("PlayGameBtn", null, home, "PlayWeek", "PLAY GAME");
			home.playGameBtn.transform.localPosition = new Vector3(0, -200, 0);
			// For the two mode buttons the script keeps the UILabel rather than the GameObject.
			home.coachModeBtn = Btn("CoachModeBtn", null, home, "SetCoachMode", "COACH MODE").GetComponent<UILabel>();
			home.playerModeBtn = Btn("PlayerModeBtn", null, home, "SetPlayerMode", "PLAYER MODE").GetComponent<UILabel>();
			Btn("SeasonStatsBtn", null, home, "ToggleSeasonStats", "SEASON STATS");
			Btn("BackBtn", null, home, "FadeToTitleScreen", "BACK");

			home.seasonStats = Kit.Obj("SeasonStats");
			// The button number, the method name and the header index move together: f = 3 wires
			// SortField3 to SortOnField3 under RUSH YDS.
			for (int f = 1; f <= 10; f++)
				Btn("SortField" + f, home.seasonStats, home, "SortOnField" + f, columns[f - 1]);
			home.scrollBar = Kit.Add<UIScrollBar>("ScrollBar", home.seasonStats);
			// The scroll bar starts at 0.
			home.scrollBar.value = 0;
			home.statsRows = Kit.Obj("StatsRows", home.seasonStats);
			// t runs from 0 to 31. Each row keeps t as its teamIndex, and its labels are named
			// from Row0Rank up to Row31PointsAllowed.
			home.rows = Kit.Many(32, t =>
			{
				SeasonStatsUI row = Kit.Add<SeasonStatsUI>("Row" + t, home.statsRows);
				GameObject g = row.gameObject;
				// Every row points back at the one SeasonHomeScript.
				row.seasonScript = home;
				row.teamIndex = t;
				row.trans = g.transform;
				row.rank = Kit.Label("Row" + t + "Rank", g);
				row.teamName = Kit.Label("Row" + t + "Team", g);
				row.totalYards = Kit.Label("Row" + t + "TotalYards", g);
				row.passYards = Kit.Label("Row" + t + "PassYards", g);
				row.rushYards = Kit.Label("Row" + t + "RushYards", g);
				row.yardsAllowed = Kit.Label("Row" + t + "YardsAllowed", g);
				row.passYardsAllowed = Kit.Label("Row" + t + "PassYardsAllowed", g);
				row.rushYardsAllowed = Kit.Label("Row" + t + "RushYardsAllowed", g);
				row.sacks = Kit.Label("Row" + t + "Sacks", g);
				row.turnoverMargin = Kit.Label("Row" + t + "TurnoverMargin", g);
				row.pointsScored = Kit.Label("Row" + t + "PointsScored", g);
				row.pointsAllowed = Kit.Label("Row" + t + "PointsAllowed", g);
				return row;
			});

			ControllerSupportSeasonHome pad = Kit.Add<ControllerSupportSeasonHome>("ControllerManager");
			pad.seasonScript = home;
			// The pad tips are stored as the labels' GameObjects.
			pad.playWeekBtn = Kit.Label("PlayWeekTip", null, "A: PLAY GAME").gameObject;
			pad.backBtn = Kit.Label("BackTip", null, "B: BACK").gameObject;
			pad.coachModeBtn = Kit.Label("CoachModeTip", null, "Y: COACH/PLAYER MODE").gameObject;
			pad.seasonStatsBtn = Kit.Label("SeasonStatsTip", null, "X: SEASON STATS").gameObject;
		}

		/// <summary>
		/// Kit.Button wires the click to the method on the target, and the added UILabel carries
		/// the visible text.
		/// </summary>
		static GameObject Btn(string name, GameObject parent, MonoBehaviour target, string method, string text)
		{
			GameObject button = Kit.Button(name, parent, target, method);
			button.AddComponent<UILabel>().text = text;
			return button;
		}
	}
}
