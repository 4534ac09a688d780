/*
 * Drives the team-selection screen. Hover callbacks pick a team index, show that team's logo and
 * star ratings, and store the index in the shared PersistentData. A confirm call then moves
 * selectingTeam on, either from user team to opponent in a quick match or straight to difficulty
 * in a season. Choosing a difficulty fades into the match, or for a season first writes a fresh
 * save slot to PlayerPrefs, including a shuffled schedule, and then loads the season hub.
 * ShowLogo, ClearStars and ShowStars all read selectingTeam, so the indicator and star block they
 * touch depend on the current step.
 */
using UnityEngine;
using System.Collections;

public class TeamSelectionScript : MonoBehaviour
{
    /// <summary>
    /// logos and hitAreas are indexed by team index 0–31, matching the HoverN callbacks; a hit
    /// area's local position is where the selection indicator is moved.
    /// </summary>
    public GameObject[]  logos;
    public GameObject[]  hitAreas;
    public GameObject    userTeamInd;
    public GameObject    compTeamInd;

    /// <summary>
    /// Each star array holds two blocks of five: slots 0–4 for the first team chosen and 5–9 for
    /// the opponent, so each needs at least ten entries once an opponent is picked.
    /// </summary>
    public GameObject[]  passingStars;
    public GameObject[]  rushingStars;
    public GameObject[]  rushDefStars;
    public GameObject[]  passDefStars;
    public GameObject[]  specialStars;

    public UILabel       instructions;

    private GameObject   persistentSound;
    /// <summary>
    /// Selection step: 1 picks the user team and 2 picks the opponent, while 3 and 4 mark
    /// quick-match and season choices as finished. ShowLogo reacts only in steps 1 and 2.
    /// </summary>
    public int           selectingTeam = 1;

    public GameObject    smallLogos;
    public GameObject    diffBG;
    public GameObject    loadingImage;
    public SceneFadeScript fadeScript;

    private void Awake()
    {
        // A duration of 0 makes the loading image transparent at once, so it stays hidden until
        // SelectDifficulty fades it in.
        TweenAlpha.Begin(loadingImage, 0, 0);

        fadeScript = GameObject.FindGameObjectWithTag("ScreenFader").GetComponent<SceneFadeScript>();
        persistentSound=GameObject.FindGameObjectWithTag("PersistentSound");
        // A quick match clears both indices to -1, the "nothing chosen" value that ShowLogo and
        // SetTeamChoice test for; season mode keeps whatever indices PersistentData already holds.
        if (PersistentData.pd.gameType == GameType.QuickMatch)
        {
            PersistentData.pd.userTeamIndex = -1;
            PersistentData.pd.compTeamIndex = -1;
            
            if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
            {
                instructions.text = "PLAYER 1 SELECT";
            }
        }
    }

    /// <summary>
    /// Each HoverN takes no arguments and forwards its fixed team index to ShowLogo, one method per
    /// index from 0 to 31.
    /// </summary>
    public void Hover0()
    {
        ShowLogo(0);
    }

    public void Hover1()
    {
        ShowLogo(1);
    }

    public void Hover2()
    {
        ShowLogo(2);
    }

    public void Hover3()
    {
        ShowLogo(3);
    }

    public void Hover4()
    {
        ShowLogo(4);
    }

    public void Hover5()
    {
        ShowLogo(5);
    }

    public void Hover6()
    {
        ShowLogo(6);
    }

    public void Hover7()
    {
        ShowLogo(7);
    }

    public void Hover8()
    {
        ShowLogo(8);
    }

    public void Hover9()
    {
        ShowLogo(9);
    }

    public void Hover10()
    {
        ShowLogo(10);
    }

    public void Hover11()
    {
        ShowLogo(11);
    }

    public void Hover12()
    {
        ShowLogo(12);
    }

    public void Hover13()
    {
        ShowLogo(13);
    }

    public void Hover14()
    {
        ShowLogo(14);
    }

    public void Hover15()
    {
        ShowLogo(15);
    }

    public void Hover16()
    {
        ShowLogo(16);
    }

    public void Hover17()
    {
        ShowLogo(17);
    }

    public void Hover18()
    {
        ShowLogo(18);
    }

    public void Hover19()
    {
        ShowLogo(19);
    }

    public void Hover20()
    {
        ShowLogo(20);
    }

    public void Hover21()
    {
        ShowLogo(21);
    }

    public void Hover22()
    {
        ShowLogo(22);
    }

    public void Hover23()
    {
        ShowLogo(23);
    }

    public void Hover24()
    {
        ShowLogo(24);
    }

    public void Hover25()
    {
        ShowLogo(25);
    }

    public void Hover26()
    {
        ShowLogo(26);
    }

    public void Hover27()
    {
        ShowLogo(27);
    }

    public void Hover28()
    {
        ShowLogo(28);
    }

    public void Hover29()
    {
        ShowLogo(29);
    }

    public void Hover30()
    {
        ShowLogo(30);
    }

    public void Hover31()
    {
        ShowLogo(31);
    }

    public void FadeToTitleScreen()
    {
        // Destroying the tagged persistent sound object ends its audio; TitleScreenScript.Start is
        // what marks that object to survive scene loads.
        Destroy(persistentSound);
        fadeScript.FadeToBlack("Title Screen");
    }

    public void ShowDifficultySelect()
    {
        // StartCoroutine runs FadeLogos up to its first yield immediately, so the three fades
        // start in the same frame as the panel slide.
        StartCoroutine(FadeLogos());
        TweenPosition.Begin(diffBG, 0.75f, new Vector3(0, 100, 0));
        instructions.text = "SELECT YOUR DIFFICULTY";
    }

    private IEnumerator FadeLogos()
    { 
        TweenAlpha.Begin(smallLogos, 0.5f, 0);
        TweenAlpha.Begin(userTeamInd, 0.5f, 0);
        TweenAlpha.Begin(compTeamInd, 0.5f, 0);
        yield return new WaitForSeconds(0.75f);
    }

    /// <summary>
    /// The four buttons pass 10, 7, 4 and 1; in a season these become the labels ROOKIE, PRO, ALL
    /// STAR and HALL OF FAME saved with the slot.
    /// </summary>
    public void SelectDifficulty1()
    {
        SelectDifficulty(10);
    }

    public void SelectDifficulty2()
    {
        SelectDifficulty(7);
    }   

    public void SelectDifficulty3()
    {
        SelectDifficulty(4);
    } 

    public void SelectDifficulty4()
    {
        SelectDifficulty(1);
    } 

    public void SelectDifficulty(int i)
    {
        PersistentData.pd.difficulty = i;

        persistentSound.GetComponent<AudioFadeScript>().FadeOut();

        // A quick match only needs the difficulty and the team indices already held in
        // PersistentData, so it shows the loading image and loads the match scene.
        if (PersistentData.pd.gameType == GameType.QuickMatch)
        {
            TweenAlpha.Begin(loadingImage, 0.7f, 1f);
            fadeScript.FadeToBlack("Game");
        }
        else
        {
            // There is no else branch, so any value other than the four button values leaves the
            // slot's difficulty label unwritten.
            if (i == 10)
            {
                PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-Difficulty", "ROOKIE");
            }
            else if (i == 7)
            {
                PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-Difficulty", "PRO");
            }
            else if (i == 4)
            {
                PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-Difficulty", "ALL STAR");
            }
            else if (i == 1)
            {
                PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-Difficulty", "HALL OF FAME");
            }
            // Starting a season resets the whole slot. Every key is prefixed with "s" plus the
            // save slot, so slot 2 writes "s2-Week", which keeps each slot's season separate.
            PersistentData.pd.seasonWeek = 1;
            SetSchedule();

            PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-CoachMode", 0);
            PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-SubmittedScore", 0);
            PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-Week", 1);
            PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-SeasonState", "Regular Season");
            // This is 32 four-character blocks, 128 characters in total, the same count as the
            // 32-team stats loop below.
            PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-TeamRecords", 
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000" +
                "0000");

            // The playoff round strings shrink from 16 to 8 to 4 characters, and the last round is
            // stored as a single integer.
            PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-PlayoffR1", "0000000000000000");
            PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-PlayoffR2", "00000000");
            PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-PlayoffR3", "0000");
            PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-PlayoffR4", 0);

            // Per-team season stats use keys ending in the team index 0–31, for example
            // "s1-Sacks31" for slot 1.
            for (int k = 0; k < 32; k++)
            {
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-PassYards" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-RushYards" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-PassYardsAllowed" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-RushYardsAllowed" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-Sacks" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-TurnoverMargin" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-PointsScored" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-PointsAllowed" + k, 0);
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-PlusMinus" + k, 0);
            }

            fadeScript.FadeToBlack("Season Home");            
        }
    }

    /// <summary>
    /// Builds twelve rows of 32 team indices and shuffles each row. It then saves them as three
    /// digit strings of four rows each under the slot's ScheduleBlock1–3 keys.
    /// </summary>
    public void SetSchedule()
    {
        int[ , ] scheduleMat = new int[ , ]{{11, 27, 19, 1, 17, 28, 7, 24, 14, 23, 22, 21, 6, 2, 3, 5, 31, 12, 30, 15, 18, 16, 4, 29, 26, 8, 13, 9, 20, 10, 25, 0},
                                       {24, 2, 16, 3, 14, 31, 8, 30, 0, 20, 18, 17, 19, 7, 1, 6, 10, 4, 28, 29, 27, 25, 12, 22, 21, 11, 15, 9, 5, 26, 23, 13},
                                       {29, 1, 25, 3, 8, 28, 31, 23, 12, 20, 17, 19, 30, 6, 2, 7, 11, 10, 13, 14, 22, 18, 26, 0, 9, 27, 15, 16, 24, 4, 5, 21},
                                       {20, 31, 11, 5, 3, 12, 30, 13, 4, 2, 10, 21, 29, 24, 16, 22, 14, 25, 1, 17, 23, 26, 19, 8, 18, 15, 6, 28, 7, 0, 9, 27},
                                       {17, 11, 5, 4, 7, 30, 28, 23, 1, 20, 29, 19, 12, 8, 3, 10, 2, 13, 24, 14, 0, 9, 15, 26, 21, 25, 6, 18, 27, 31, 22, 16},
                                       {13, 12, 5, 1, 14, 30, 2, 29, 9, 21, 10, 17, 18, 3, 4, 6, 24, 7, 11, 16, 25, 22, 8, 27, 31, 0, 20, 23, 26, 28, 15, 19},
                                       {21, 18, 1, 2, 30, 31, 27, 28, 7, 14, 6, 13, 17, 3, 16, 5, 19, 10, 4, 11, 15, 25, 0, 22, 20, 8, 9, 26, 12, 24, 23, 29},
                                       {25, 9, 10, 1, 28, 15, 12, 30, 17, 29, 27, 4, 2, 6, 16, 14, 5, 18, 3, 21, 23, 0, 22, 7, 13, 24, 11, 19, 31, 8, 20, 26},
                                       {19, 4, 29, 7, 0, 8, 23, 12, 21, 15, 14, 6, 25, 16, 31, 17, 28, 26, 9, 18, 22, 27, 2, 24, 13, 20, 1, 11, 3, 5, 10, 30},
                                       {7, 6, 15, 3, 16, 10, 8, 14, 26, 19, 30, 2, 24, 21, 1, 29, 9, 22, 28, 0, 20, 27, 5, 11, 4, 23, 13, 17, 18, 25, 31, 12},
                                       {3, 16, 17, 5, 12, 7, 23, 11, 27, 15, 1, 4, 6, 19, 29, 31, 9, 28, 26, 20, 22, 25, 10, 0, 18, 13, 24, 30, 8, 21, 14, 2},
                                       {15, 22, 7, 1, 30, 23, 10, 18, 11, 17, 14, 13, 6, 12, 21, 3, 29, 5, 0, 27, 28, 25, 16, 9, 31, 26, 8, 24, 2, 19, 20, 4}};

        // This is a Fisher–Yates shuffle per row. The int overload of Random.Range excludes its
        // upper bound, so rand lies in i..31 and each slot swaps with itself or a later one. A row
        // is only reordered, so it keeps the same set of values.
        for (int row = 0; row < 12; row++)
        {
            for (int i = 0; i < 32; i++)
            {
                int tempTeam = scheduleMat[row, i];
                int rand = Random.Range(i, 32);
                scheduleMat[row, i] = scheduleMat[row, rand];
                scheduleMat[row, rand] = tempTeam;
            }
        }

        string scheduleString1 = string.Empty;
        string scheduleString2 = string.Empty;
        string scheduleString3 = string.Empty;


        // Every entry is written as two digits, padded with "0" below 10, so 7 becomes "07" and 23
        // stays "23". All matrix values are below 100, which makes a row 64 characters and a
        // four-row block 256.
        for (int row = 0; row < 4; row++)
        {
            for (int i = 0; i < 32; i++)
            {
                if (scheduleMat[row, i] >= 10)
                    scheduleString1 += scheduleMat[row, i];
                else
                    scheduleString1 = scheduleString1 + "0" + scheduleMat[row, i];
            }
        }
        // Rows 4–7 go to the second block and rows 8–11 to the third, using the same two-digit
        // encoding.
        for (int row = 4; row < 8; row++)
        {
            for (int i = 0; i < 32; i++)
            {
                if (scheduleMat[row, i] >= 10)
                    scheduleString2 += scheduleMat[row, i];
                else
                    scheduleString2 = scheduleString2 + "0" + scheduleMat[row, i];
            }
        }
        for (int row = 8; row < 12; row++)
        {
            for (int i = 0; i < 32; i++)
            {
                if (scheduleMat[row, i] >= 10)
                    scheduleString3 += scheduleMat[row, i];
                else
                    scheduleString3 = scheduleString3 + "0" + scheduleMat[row, i];
            }
        }

        PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-ScheduleBlock1", scheduleString1);
        PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-ScheduleBlock2", scheduleString2);
        PlayerPrefs.SetString("s" + PersistentData.pd.saveSlot + "-ScheduleBlock3", scheduleString3);
    }
    
    /// <summary>
    /// Confirms the hovered team. In step 1 a quick match moves to step 2 with a prompt that
    /// depends on match type, while a season saves userTeamIndex to the slot and jumps to step 4
    /// and the difficulty panel. In step 2 it advances only once an opponent has been hovered,
    /// because compTeamIndex stays -1 until then.
    /// </summary>
    public void SetTeamChoice()
    {
        if (selectingTeam == 1)
        {
            if (PersistentData.pd.gameType == GameType.QuickMatch)
            {
                selectingTeam = 2;

                if (PersistentData.pd.quickMatchType == QuickMatchType.PlayerVsPlayer)
                {
                    instructions.text = "PLAYER 2 SELECT";
                }
                else
                {
                    instructions.text = "SELECT YOUR OPPONENT";
                }
            }
            else
            {
                selectingTeam = 4;
                PlayerPrefs.SetInt("s" + PersistentData.pd.saveSlot + "-TeamIndex", PersistentData.pd.userTeamIndex);
                ShowDifficultySelect();
            }
        }
        else if (selectingTeam == 2)
        {
            if (PersistentData.pd.compTeamIndex != -1)
            {
                selectingTeam = 3;
                ShowDifficultySelect();
            }
        }
    }

    private void ClearStars()
    {
        // An offset of 5 selects the opponent's block of stars; every other step uses the first
        // block.
        int starOffset = 0;

        if (selectingTeam == 2)
        {
            starOffset = 5;
        }

        for (int i = starOffset; i < (starOffset + 5); i++)
        {
            passingStars[i].SetActive(false);
            rushingStars[i].SetActive(false);
            rushDefStars[i].SetActive(false);
            passDefStars[i].SetActive(false);
            specialStars[i].SetActive(false);
        }
    }

    private void ShowStars(int i)
    {
        ClearStars();

        int starOffset = 0;

        if (selectingTeam == 2)
        {
            starOffset = 5;
        }

        // Rating columns 0–4 feed the passing, rushing, run-defence, pass-defence and special
        // rows, and each lights that many stars from the block start. For example, a passing
        // rating of 3 in step 2 turns on slots 5, 6 and 7. Ratings up to 5 stay inside the team's
        // block.
        for (int j = starOffset; j < PersistentData.pd.teamRatings[i, 0] + starOffset; j++)
        {
            passingStars[j].SetActive(true);
        }

        for (int j = starOffset; j < PersistentData.pd.teamRatings[i, 1] + starOffset; j++)
        {
            rushingStars[j].SetActive(true);
        }

        for (int j = starOffset; j < PersistentData.pd.teamRatings[i, 2] + starOffset; j++)
        {
            rushDefStars[j].SetActive(true);
        }

        for (int j = starOffset; j < PersistentData.pd.teamRatings[i, 3] + starOffset; j++)
        {
            passDefStars[j].SetActive(true);
        }

        for (int j = starOffset; j < PersistentData.pd.teamRatings[i, 4] + starOffset; j++)
        {
            specialStars[j].SetActive(true);
        }
    }

    /// <summary>
    /// In step 1 this hides the previous user logo, records the new index and moves the indicator.
    /// Step 2 ignores the user's own team, so both sides can never hold the same index.
    /// </summary>
    public void ShowLogo(int i)
    {
        if (selectingTeam == 1)
        {
            // -1 means no earlier choice, so there is no logo to hide.
            if (PersistentData.pd.userTeamIndex != -1)
                logos[PersistentData.pd.userTeamIndex].SetActive(false);

            PersistentData.pd.userTeamIndex = i;

            userTeamInd.transform.localPosition = hitAreas[i].transform.localPosition;
            logos[i].SetActive(true);

            ClearStars();
            ShowStars(i);
        }
        else if (selectingTeam == 2 && i != PersistentData.pd.userTeamIndex)
        {
            if (PersistentData.pd.compTeamIndex != -1)
                logos[PersistentData.pd.compTeamIndex].SetActive(false);

            PersistentData.pd.compTeamIndex = i;

            compTeamInd.transform.localPosition = hitAreas[i].transform.localPosition;
            // The opponent's logo is placed at x = 345, keeping its y, before it is shown.
            logos[i].transform.localPosition = new Vector3(345f, logos[i].transform.localPosition.y, 0);
            logos[i].SetActive(true);

            ClearStars();
            ShowStars(i);
        }
    }

}
