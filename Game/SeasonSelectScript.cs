using UnityEngine;

/// <summary>
/// Each save slot N stores its data under PlayerPrefs keys prefixed "sN-"; "sN-TeamIndex" existing
/// is the only test used for whether slot N holds a season.
/// </summary>
public class SeasonSelectScript : MonoBehaviour
{

	//Season select scene script that populates the blocks with information grabbed from prefs and allows the user to choose their season save slot
	
	public UILabel[] weekTxt;
	public UILabel[] recordTxt;
	public UILabel[] diffTxt;
	
	public UILabel[] emptySlotTxt;
	public GameObject[] deleteBtn;
	
	public GameObject[] slot1Logos;
	public GameObject[] slot2Logos;
	public GameObject[] slot3Logos;

	// Scene fader script

	private SceneFadeScript fadeScript;

	private GameObject persistentSound;
	
	// Script initialization
	void Start () {
	
		//Check to see what saves currently exist, and populate the text labels for each accordingly
		if (PlayerPrefs.HasKey("s1-TeamIndex")){
			
			emptySlotTxt[0].text = string.Empty;
			// The saved team index selects which logo object to show, so it must be in range for
			// slot1Logos or this throws.
			NGUITools.SetActive(slot1Logos[PlayerPrefs.GetInt("s1-TeamIndex")],true);
			
			diffTxt[0].text = "DIFFICULTY: " + PlayerPrefs.GetString("s1-Difficulty");
			recordTxt[0].text = string.Empty;
			weekTxt[0].text = string.Empty;
			
			// GetInt returns 0 if "s1-Week" is missing, which would show as "WEEK 0" with the
			// record line.
			int savedWeek = PlayerPrefs.GetInt ("s1-Week");
			
			//Check week and season status to show a record if in playoffs or an in-season winning record...
			if (PlayerPrefs.GetString("s1-SeasonState") == "Lost In Playoffs" || PlayerPrefs.GetString("s1-SeasonState") == "Didn't Make Playoffs"){
				// A finished season state overrides the week, so an eliminated team shows "SEASON
				// OVER" even mid-schedule.
				recordTxt[0].text = "SEASON OVER";
			} else {
				// Weeks 1 to 12 are the regular season, 13 to 15 the playoff rounds, and anything
				// above 15 counts as over.
				if (savedWeek < 13) {
					weekTxt[0].text = "WEEK " + savedWeek.ToString();
					recordTxt[0].text = "RECORD: " + PlayerPrefs.GetInt("s1-Wins").ToString() + "-" + PlayerPrefs.GetInt("s1-Losses").ToString();
				} else if (savedWeek == 13) {
					recordTxt[0].text = "PLAYOFF ROUND 1";
				} else if (savedWeek == 14) {
					recordTxt[0].text = "PLAYOFF ROUND 2";
				} else if (savedWeek == 15) {
					recordTxt[0].text = "AXIS BOWL";
				} else {
					recordTxt[0].text = "SEASON OVER";
				}
			}
			
		} else {
			// With no save, the slot keeps whatever "empty" text emptySlotTxt[0] was given in the
			// scene, and it cannot be deleted.
			weekTxt[0].text = string.Empty;
			recordTxt[0].text = string.Empty;
			diffTxt[0].text = string.Empty;
			NGUITools.SetActive(deleteBtn[0],false);
		}
		
		
		// Same layout as slot 1, using "s2-" keys and index 1 of each label array.
		if (PlayerPrefs.HasKey("s2-TeamIndex")){
			emptySlotTxt[1].text = string.Empty;
			NGUITools.SetActive(slot2Logos[PlayerPrefs.GetInt("s2-TeamIndex")],true);
			diffTxt[1].text = "DIFFICULTY: " + PlayerPrefs.GetString("s2-Difficulty");
			weekTxt[1].text = string.Empty;
			recordTxt[1].text = string.Empty;
			
			int savedWeek = PlayerPrefs.GetInt ("s2-Week");
			
						if (PlayerPrefs.GetString("s2-SeasonState") == "Lost In Playoffs" || PlayerPrefs.GetString("s2-SeasonState") == "Didn't Make Playoffs"){
				recordTxt[1].text = "SEASON OVER";
			} else {
				if (savedWeek < 13) {
					weekTxt[1].text = "WEEK " + savedWeek.ToString();
					recordTxt[1].text = "RECORD: " + PlayerPrefs.GetInt("s2-Wins").ToString() + "-" + PlayerPrefs.GetInt("s2-Losses").ToString();
				} else if (savedWeek == 13) {
					recordTxt[1].text = "PLAYOFF ROUND 1";
				} else if (savedWeek == 14) {
					recordTxt[1].text = "PLAYOFF ROUND 2";
				} else if (savedWeek == 15) {
					recordTxt[1].text = "AXIS BOWL";
				} else {
					recordTxt[1].text = "SEASON OVER";
				}
			}
			
		} else {
			weekTxt[1].text = string.Empty;
			recordTxt[1].text = string.Empty;
			diffTxt[1].text = string.Empty;
			NGUITools.SetActive(deleteBtn[1],false);
		}
		
		
		// Same layout as slot 1, using "s3-" keys and index 2 of each label array.
		if (PlayerPrefs.HasKey("s3-TeamIndex")){
			emptySlotTxt[2].text = string.Empty;
			NGUITools.SetActive(slot3Logos[PlayerPrefs.GetInt("s3-TeamIndex")],true);
			diffTxt[2].text = "DIFFICULTY: " + PlayerPrefs.GetString("s3-Difficulty");
			weekTxt[2].text = string.Empty;
			recordTxt[2].text = string.Empty;
			
			int savedWeek = PlayerPrefs.GetInt ("s3-Week");
			
						if (PlayerPrefs.GetString("s3-SeasonState") == "Lost In Playoffs" || PlayerPrefs.GetString("s3-SeasonState") == "Didn't Make Playoffs"){
				recordTxt[2].text = "SEASON OVER";
			} else {
				if (savedWeek < 13) {
					weekTxt[2].text = "WEEK " + savedWeek.ToString();
					recordTxt[2].text = "RECORD: " + PlayerPrefs.GetInt("s3-Wins").ToString() + "-" + PlayerPrefs.GetInt("s3-Losses").ToString();
				} else if (savedWeek == 13) {
					recordTxt[2].text = "PLAYOFF ROUND 1";
				} else if (savedWeek == 14) {
					recordTxt[2].text = "PLAYOFF ROUND 2";
				} else if (savedWeek == 15) {
					recordTxt[2].text = "AXIS BOWL";
				} else {
					recordTxt[2].text = "SEASON OVER";
				}
			}
			
		} else {
			weekTxt[2].text = string.Empty;
			recordTxt[2].text = string.Empty;
			diffTxt[2].text = string.Empty;
			NGUITools.SetActive(deleteBtn[2],false);
		}
		
		
		// Both lookups run after the slot labels are filled, so an exception in a slot block
		// leaves these fields null and breaks the buttons.
		fadeScript = GameObject.FindGameObjectWithTag ("ScreenFader").GetComponent<SceneFadeScript>();
		persistentSound = GameObject.FindGameObjectWithTag ("PersistentSound");
		
	}
	
	//Transitions to title screen but ends the playing music track
	public void FadeToTitleScreen () {
		// Destroying the persistent sound object stops the music carried across scenes before the
		// title screen loads.
		Destroy(persistentSound);
		fadeScript.FadeToBlack("Title Screen");
	}
	
	//Deletes a slot if it already exists
	public void DeleteSlot1 () {
		
		// The logo must be hidden before "s1-TeamIndex" is deleted, since the index is read from
		// that key.
		NGUITools.SetActive(slot1Logos[PlayerPrefs.GetInt("s1-TeamIndex")],false);
		
		// "s1-Week" is not deleted here, so a later season in this slot starts with the old value
		// unless it is overwritten.
		PlayerPrefs.DeleteKey("s1-TeamIndex");
		PlayerPrefs.DeleteKey("s1-Wins");
		PlayerPrefs.DeleteKey("s1-Losses");
		PlayerPrefs.DeleteKey("s1-SeasonState");
		PlayerPrefs.DeleteKey("s1-Difficulty");
		
		PlayerPrefs.DeleteKey ("s1-ScheduleBlock1");
		PlayerPrefs.DeleteKey ("s1-ScheduleBlock2");
		PlayerPrefs.DeleteKey ("s1-ScheduleBlock3");
		PlayerPrefs.DeleteKey ("s1-SubmittedScore");
		
		weekTxt[0].text = string.Empty;
		recordTxt[0].text = string.Empty;
		diffTxt[0].text = string.Empty;
		NGUITools.SetActive(deleteBtn[0],false);
		// Updates the labels directly so the slot looks empty without reloading the scene.
		emptySlotTxt[0].text = "EMPTY SLOT";
		
	}
    //Deletes a slot if it already exists
    public void DeleteSlot2()
    {

        // Hidden before the key is deleted, as in DeleteSlot1.
        NGUITools.SetActive(slot2Logos[PlayerPrefs.GetInt("s2-TeamIndex")], false);
        PlayerPrefs.DeleteKey("s2-TeamIndex");
        PlayerPrefs.DeleteKey("s2-Wins");
        PlayerPrefs.DeleteKey("s2-Losses");
        PlayerPrefs.DeleteKey("s2-SeasonState");
        PlayerPrefs.DeleteKey("s2-Difficulty");

        PlayerPrefs.DeleteKey("s2-ScheduleBlock1");
        PlayerPrefs.DeleteKey("s2-ScheduleBlock2");
        PlayerPrefs.DeleteKey("s2-ScheduleBlock3");
        PlayerPrefs.DeleteKey("s2-SubmittedScore");

        weekTxt[1].text = string.Empty;
        recordTxt[1].text = string.Empty;
        diffTxt[1].text = string.Empty;
        NGUITools.SetActive(deleteBtn[1], false);
        emptySlotTxt[1].text = "EMPTY SLOT";

    }
    //Deletes a slot if it already exists
    public void DeleteSlot3()
    {

        // Hidden before the key is deleted, as in DeleteSlot1.
        NGUITools.SetActive(slot3Logos[PlayerPrefs.GetInt("s3-TeamIndex")], false);

        PlayerPrefs.DeleteKey("s3-TeamIndex");
        PlayerPrefs.DeleteKey("s3-Wins");
        PlayerPrefs.DeleteKey("s3-Losses");
        PlayerPrefs.DeleteKey("s3-SeasonState");
        PlayerPrefs.DeleteKey("s3-Difficulty");
        PlayerPrefs.DeleteKey("s3-ScheduleBlock1");
        PlayerPrefs.DeleteKey("s3-ScheduleBlock2");
        PlayerPrefs.DeleteKey("s3-ScheduleBlock3");
        PlayerPrefs.DeleteKey("s3-SubmittedScore");

        weekTxt[2].text = string.Empty;
        recordTxt[2].text = string.Empty;
        diffTxt[2].text = string.Empty;
        NGUITools.SetActive(deleteBtn[2], false);
        emptySlotTxt[2].text = "EMPTY SLOT";

    }
    // Selecting save slot 1
    public void SelectSlot1()
    {
        // The slot number is stored as a string in PersistentData so later scenes can build the
        // "sN-" key prefix.
        PersistentData.pd.saveSlot = "1";
        //If the slot has already been used to play, load into the season homescreen
        if (PlayerPrefs.HasKey("s1-TeamIndex"))
        {
            // Music only fades when entering an existing season; team selection keeps the menu
            // track playing.
            persistentSound.GetComponent<AudioFadeScript>().FadeOut();
            fadeScript.FadeToBlack("Season Home");
        }
        //If the slot has not been used before, transition to the team selection scene
        else
        {
            fadeScript.FadeToBlack("Team Selection");
        }
    }
    // Selecting save slot 2
    public void SelectSlot2()
    {
        PersistentData.pd.saveSlot = "2";
        //If the slot has already been used to play, load into the season homescreen
        if (PlayerPrefs.HasKey("s2-TeamIndex"))
        {
            persistentSound.GetComponent<AudioFadeScript>().FadeOut();
            fadeScript.FadeToBlack("Season Home");
        }
        //If the slot has not been used before, transition to the team selection scene
        else
        {
            fadeScript.FadeToBlack("Team Selection");
        }
    }
    // Selecting save slot 3
    public void SelectSlot3()
    {
        PersistentData.pd.saveSlot = "3";
        //If the slot has already been used to play, load into the season homescreen
        if (PlayerPrefs.HasKey("s3-TeamIndex"))
        {
            persistentSound.GetComponent<AudioFadeScript>().FadeOut();
            fadeScript.FadeToBlack("Season Home");
        }
        //If the slot has not been used before, transition to the team selection scene
        else
        {
            fadeScript.FadeToBlack("Team Selection");
        }
    }
}
