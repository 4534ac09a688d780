using UnityEngine;

namespace Host
{
	/// <summary>
	/// Team Selection: 32 small logos (a click picks the team, the pointer over one shows its big logo and stars),
	/// the user's and opponent's indicators, five stars a side for each of the five ratings, the prompt, the
	/// difficulty menu waiting below the screen, back to the title; the pad's difficulty indicator and tip.
	/// </summary>
	public static class TeamSelectionScene
	{
		public static void Build()
		{
			Kit.Fader();
			TeamSelectionScript teams = Kit.Add<TeamSelectionScript>("TeamSelection");
			teams.smallLogos = Kit.Obj("SmallLogos");
			teams.hitAreas = Kit.Many(32, i =>
			{
				GameObject area = Kit.Button("Team" + i, teams.smallLogos, teams, "SetTeamChoice");
				Button hover = area.AddComponent<Button>();
				hover.target = teams;
				hover.method = "Hover" + i;
				area.transform.localPosition = new Vector3(-390 + i % 4 * 60, 210 - i / 4 * 60, 0);
				return area;
			});
			teams.logos = Kit.Many(32, i =>
			{
				GameObject logo = Kit.Hidden("Logo" + i);
				logo.transform.localPosition = new Vector3(-345, 100, 0);
				return logo;
			});
			teams.userTeamInd = Kit.Obj("UserTeamIndicator");
			teams.compTeamInd = Kit.Obj("CompTeamIndicator");
			teams.passingStars = Stars("PassingStar");
			teams.rushingStars = Stars("RushingStar");
			teams.rushDefStars = Stars("RushDefStar");
			teams.passDefStars = Stars("PassDefStar");
			teams.specialStars = Stars("SpecialStar");
			teams.instructions = Kit.Label("Instructions", null, "SELECT YOUR TEAM");
			teams.diffBG = Kit.Obj("DifficultyMenu");
			teams.diffBG.transform.localPosition = new Vector3(0, -1000, 0);
			Btn("Rookie", teams.diffBG, teams, "SelectDifficulty1", "ROOKIE");
			Btn("Pro", teams.diffBG, teams, "SelectDifficulty2", "PRO");
			Btn("AllStar", teams.diffBG, teams, "SelectDifficulty3", "ALL STAR");
			Btn("HallOfFame", teams.diffBG, teams, "SelectDifficulty4", "HALL OF FAME");
			teams.loadingImage = Kit.Obj("Loading");
			Btn("Back", null, teams, "FadeToTitleScreen", "BACK");

			ControllerManagerTeamSelect pad = Kit.Add<ControllerManagerTeamSelect>("ControllerManager");
			pad.teamSelectScript = teams;
			pad.userIndicator = teams.userTeamInd;
			pad.compIndicator = teams.compTeamInd;
			pad.diffIndicator = Kit.Hidden("DifficultyIndicator", teams.diffBG);
			pad.diffIndicator.transform.localPosition = new Vector3(0, 105, 0);
			pad.backBtn = Kit.Label("BackTip", null, "B: BACK").gameObject;
		}

		// Five stars for the user's team, then five for the opponent's.
		static GameObject[] Stars(string name)
		{
			return Kit.Many(10, i => Kit.Hidden(name + i));
		}

		static void Btn(string name, GameObject parent, MonoBehaviour target, string method, string text)
		{
			Kit.Button(name, parent, target, method).AddComponent<UILabel>().text = text;
		}
	}
}
