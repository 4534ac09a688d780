/*
 * Runs the title menu. Play buttons write the chosen game type and match type into PersistentData
 * and fade to the next scene, while other buttons slide menu panels in and out with position
 * tweens. The music on/off state is kept in both PersistentData and PlayerPrefs and shown by the
 * music button's colour.
 */
using UnityEngine;

public class TitleScreenScript : MonoBehaviour
{
    public GameObject       logos;
    public GameObject       navigation;
    public GameObject       credits;
    public GameObject       rules;
    public GameObject       quickMatchMenu;

    public UILabel          matchDes;
    public AudioSource      themeSong;

    private SceneFadeScript fadeScript;

    private Color           green;
    private Color           red;
    public UILabel          musicBtn;

    private void Start()
    {
        green = new Color(0.2901961f, 0.7882353f, 0.2470588f);
        red = new Color(1, 0.1254902f, 0.1254902f);
        // Marking the tagged sound object here keeps the music alive into later scenes, where the
        // team-selection screen fades it or destroys it.
        DontDestroyOnLoad(GameObject.FindGameObjectWithTag("PersistentSound"));
        fadeScript = GameObject.FindGameObjectWithTag("ScreenFader").GetComponent<SceneFadeScript>();

        // Green marks music on and red marks it off; the theme is stopped when the stored setting
        // is off.
        if (!PersistentData.pd.musicOn)
        {
            themeSong.Stop();
            musicBtn.color = red;
        }
        else
        {
            musicBtn.color = green;
        }
    }

    private void PlayQuickMatch()
    {
        PersistentData.pd.gameType = GameType.QuickMatch;
        // Every quick match starts with the user as the home team.
        PersistentData.pd.userIsHome = true;
        fadeScript.FadeToBlack("Team Selection");
    }

    public void PlaySeasonMode()
    {
        PersistentData.pd.gameType = GameType.SeasonMode;
        // Season mode always uses PlayerVsAI, whatever match type was chosen before.
        PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsAI;
        fadeScript.FadeToBlack("Season Select");
    }

    public void ToggleMusic()
    {
        // The PlayerPrefs value 1 or 0 keeps the setting across sessions, while PersistentData
        // holds it for the current run.
        if (PersistentData.pd.musicOn)
        {
            PersistentData.pd.musicOn = false;
            PlayerPrefs.SetInt("musicOn", 0);
            themeSong.Stop();
            musicBtn.color = red;
        }
        else
        {
            PersistentData.pd.musicOn = true;
            PlayerPrefs.SetInt("musicOn", 1);           
            musicBtn.color = green;
            themeSong.Play();
        }
    }

    public void ShowPlayerVsAI()
    {
        matchDes.color = new Color(1, 1, 0.5607843f);
        matchDes.text = "QUICK MATCH AGAINST THE COMPUTER";
    }

    public void ShowPlayerVsPlayer()
    {
        matchDes.color = new Color(1, 1, 0.5607843f);
        matchDes.text = "LOCAL MULTIPLAYER\nREQUIRES TWO CONTROLLERS";
    }

    public void ShowCoachMode()
    {
        matchDes.color = new Color(1, 1, 0.5607843f);
        matchDes.text = "CALL THE PLAYS AND\nWATCH THE ACTION!";
    }

    public void PlayPlayerVsAI()
    {
        PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsAI;
        PlayQuickMatch();
    }

    /// <summary>
    /// Local multiplayer needs pads One and Two both connected. Otherwise the description label
    /// turns red with a warning and the scene does not change.
    /// </summary>
    public void PlayPlayerVsPlayer()
    {
        GamePadState game_pad_state_one = GamePad.GetState(PlayerIndex.One);
        GamePadState game_pad_state_two = GamePad.GetState(PlayerIndex.Two);

        bool enough_controllers = false;

        if (game_pad_state_one.IsConnected)
        {
            if (game_pad_state_two.IsConnected)
            {
                enough_controllers = true;                
            }
        }

        if (enough_controllers)
        {
            PersistentData.pd.quickMatchType = QuickMatchType.PlayerVsPlayer;
            PlayQuickMatch();
        }
        else
        {
            matchDes.color = Color.red;
            matchDes.text = "YOU MUST HAVE TWO CONTROLLERS PLUGGED IN";
        }
    }

    public void PlayAIVsAI()
    {
        PersistentData.pd.quickMatchType = QuickMatchType.CoachMode;
        PlayQuickMatch();
    }

    public void ShowQuickMatchTypes()
    {
        // These panels move off screen by a relative 1500 units, so ShowMainMenu brings them back
        // by setting absolute positions.
        TweenPosition.Begin(navigation, 0.5f, new Vector3(navigation.transform.localPosition.x + 1500, navigation.transform.localPosition.y, 0));

        TweenPosition.Begin(quickMatchMenu, 0.5f, new Vector3(200, -65, 0));
    }

    public void ShowCredits()
    {
        TweenPosition.Begin(logos, 0.5f, new Vector3(logos.transform.localPosition.x - 1500, logos.transform.localPosition.y, 0));

        TweenPosition.Begin(navigation, 0.5f, new Vector3(navigation.transform.localPosition.x + 1500, navigation.transform.localPosition.y, 0));

        TweenPosition.Begin(credits, 0.5f, new Vector3(0, -100, 0));
    }

    public void ShowRules()
    {
        TweenPosition.Begin(logos, 0.5f, new Vector3(logos.transform.localPosition.x - 1500, logos.transform.localPosition.y, 0));

        TweenPosition.Begin(navigation, 0.5f, new Vector3(navigation.transform.localPosition.x + 1500, navigation.transform.localPosition.y, 0));

        TweenPosition.Begin(rules, 0.5f, new Vector3(0, -100, 0));
    }

    public void ShowMainMenu()
    {
        // Restores every panel to fixed positions, whichever sub-menu was open.
        TweenPosition.Begin(logos, 0.5f, new Vector3(-200, logos.transform.localPosition.y, 0));

        TweenPosition.Begin(navigation, 0.5f, new Vector3(200, navigation.transform.localPosition.y, 0));

        TweenPosition.Begin(rules, 0.5f, new Vector3(0, -900, 0));

        TweenPosition.Begin(credits, 0.5f, new Vector3(0, -900, 0));
        
        TweenPosition.Begin(quickMatchMenu, 0.5f, new Vector3(200, -1000, 0));
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Each link button only opens an external page through Application.OpenURL and changes no game
    /// state.
    /// </summary>
    public void PlayMoreGames()
    {
        Application.OpenURL("http://www.studio.example");
    }

    public void LinkToFacebook()
    {
        Application.OpenURL("http://www.facebook.com/ExampleStudio");
    }

    public void LinkToTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudiodev");
    }

    public void LinkToGooglePlus()
    {
        Application.OpenURL("https://plus.google.com/+ExampleStudioDev/posts");
    }

    public void LinkToYouTube()
    {
        Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
    }

    public void LinkToSollaNex()
    {
        Application.OpenURL("http://studio.example");
    }
}
