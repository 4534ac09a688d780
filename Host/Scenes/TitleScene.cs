using UnityEngine;

namespace Host
{
	/// <summary>
	/// The title screen: logos and links on the left, the main menu on the right; rules, credits and the
	/// quick-match menu wait off screen until the script slides them in. It also holds what the game keeps
	/// across scenes: PersistentData, AchievementManager with SteamManager, and the theme song.
	/// </summary>
	public static class TitleScene
	{
		public static void Build()
		{
			Kit.Add<PersistentData>("PersistentData");
			AchievementManager achievements = Kit.Add<AchievementManager>("AchievementManager");
			// A child of the kept AchievementManager, so it is kept with it and goes with its duplicates.
			Kit.Add<SteamManager>("SteamManager", achievements.gameObject, "SteamManager");
			AudioSource theme = Kit.Add<AudioSource>("PersistentSound", null, "PersistentSound");
			theme.clip = Kit.Clip("Theme", 120f);
			theme.loop = true;
			theme.Play(); // plays on awake
			theme.gameObject.AddComponent<AudioFadeScript>();
			Kit.Add<InputEditorWindow>("InputEditor");
			Kit.Fader();

			TitleScreenCameraScript sweep = Kit.Add<TitleScreenCameraScript>("Main Camera", null, "MainCamera");
			sweep.gameObject.AddComponent<Camera>();
			sweep.journeyTime = 60f; // a minute from sunrise to sunset
			sweep.sunrise = Sun("Sunrise", -60f);
			sweep.sunset = Sun("Sunset", 60f);

			GameObject ui = Kit.Obj("UI Root");
			TitleScreenScript title = Kit.Add<TitleScreenScript>("TitleScreen", ui);
			title.themeSong = theme;
			title.logos = Menu("Logos", ui, -200, 0);
			title.navigation = Menu("Navigation", ui, 200, 0);
			title.rules = Menu("Rules", ui, 0, -900);
			title.credits = Menu("Credits", ui, 0, -900);
			title.quickMatchMenu = Menu("QuickMatchMenu", ui, 200, -1000);

			Kit.Button("MoreGamesBtn", title.logos, title, "PlayMoreGames");
			Kit.Button("FacebookBtn", title.logos, title, "LinkToFacebook");
			Kit.Button("TwitterBtn", title.logos, title, "LinkToTwitter");
			Kit.Button("GooglePlusBtn", title.logos, title, "LinkToGooglePlus");
			Kit.Button("YouTubeBtn", title.logos, title, "LinkToYouTube");
			Kit.Button("SollaNexBtn", title.logos, title, "LinkToSollaNex");

			Kit.Button("QuickMatchBtn", title.navigation, title, "ShowQuickMatchTypes");
			Kit.Button("SeasonModeBtn", title.navigation, title, "PlaySeasonMode");
			Kit.Button("RulesBtn", title.navigation, title, "ShowRules");
			Kit.Button("CreditsBtn", title.navigation, title, "ShowCredits");
			Kit.Button("QuitBtn", title.navigation, title, "QuitGame");
			title.musicBtn = Kit.Button("MusicBtn", title.navigation, title, "ToggleMusic").AddComponent<UILabel>();
			title.musicBtn.text = "MUSIC";
			GameObject indicator = Kit.Hidden("Indicator", title.navigation);
			indicator.transform.localPosition = new Vector3(0, 100, 0);

			Kit.Button("RulesBackBtn", title.rules, title, "ShowMainMenu");
			Kit.Button("CreditsBackBtn", title.credits, title, "ShowMainMenu");

			// The match buttons also answer the pointer hovering over them with the match's description.
			Hover(Kit.Button("PlayerVsAIBtn", title.quickMatchMenu, title, "PlayPlayerVsAI"), title, "ShowPlayerVsAI");
			Hover(Kit.Button("PlayerVsPlayerBtn", title.quickMatchMenu, title, "PlayPlayerVsPlayer"), title, "ShowPlayerVsPlayer");
			Hover(Kit.Button("CoachModeBtn", title.quickMatchMenu, title, "PlayAIVsAI"), title, "ShowCoachMode");
			title.matchDes = Kit.Label("MatchDes", title.quickMatchMenu);
			GameObject quickMatchInd = Kit.Hidden("QuickMatchInd", title.quickMatchMenu);
			quickMatchInd.transform.localPosition = new Vector3(0, 100, 0);

			ControllerManagerTitle pad = Kit.Add<ControllerManagerTitle>("ControllerManager");
			pad.titleScript = title;
			pad.indicator = indicator;
			pad.quickMatchInd = quickMatchInd;
			pad.backBtn = Kit.Button("BackBtn", title.quickMatchMenu, title, "ShowMainMenu");
			pad.backBtn.AddComponent<UILabel>().text = "B: BACK";
		}

		static Transform Sun(string name, float x)
		{
			GameObject sun = Kit.Obj(name);
			sun.AddComponent<MeshRenderer>();
			sun.transform.position = new Vector3(x, 20, 80);
			return sun.transform;
		}

		static GameObject Menu(string name, GameObject parent, float x, float y)
		{
			GameObject menu = Kit.Obj(name, parent);
			menu.transform.localPosition = new Vector3(x, y, 0);
			return menu;
		}

		static void Hover(GameObject button, MonoBehaviour target, string method)
		{
			Button hover = button.AddComponent<Button>();
			hover.target = target;
			hover.method = method;
		}
	}
}
