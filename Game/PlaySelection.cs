/*
 * Runs the play-call menu: formation buttons show a formation's graphic and point formation at the
 * matching play set in Plays, and play buttons pass one play from that set to GameSetup.setPlay
 * along with the flip, audible and side flags. Offensive graphics use indices 0–6 for regular
 * formations, 7 for special teams and 8 for kickoff; defensive ones use 7 for special teams and 8
 * for kick return. init must run first because most other methods go through plays or mainScript.
 * currentFormation, savedOffForm and playFlipped are shared by all selection paths, and a
 * connected controller is told of each new formation.
 */
using UnityEngine;

public class PlaySelection : MonoBehaviour
{

    /// <summary>
    /// Static, so every instance shares the references that init looks up.
    /// </summary>
    public static Plays plays;
    public static GameSetup mainScript;

    /// <summary>
    /// Index of the graphic now shown, in offPlayGraphics or defPlayGraphics depending on which
    /// Select method set it.
    /// </summary>
    public int currentFormation;

    public GameObject[] offPlayGraphics;
    public GameObject[] defPlayGraphics;
    public GameObject[] flippedPlayGraphics;
    public GameObject[] flipBtns;
    public GameObject offPlayHeader;
    public GameObject defPlayHeader;
    public GameObject audiblesBtn;
    public GameObject audiblesBG;
    public GameObject playsUIFrame;
    public GameObject playsBG;
    /// <summary>
    /// Last regular offensive formation (0–6); it is the graphic that ToggleFlip and UnFlipPlays
    /// swap, and it is left unchanged when index 7 or 8 is shown.
    /// </summary>
    private int savedOffForm;
    public GameObject playBtn1;
    public GameObject playBtn2;
    public GameObject playBtn3;
    public bool playFlipped;
    public bool audible;
    public GameObject tee;
    public ControllerManagerGame controllerScript;
    public bool onOffense;

    /// <summary>
    /// Current play set; SelectPlay1 to SelectPlay6 read entries 0 to 5, so any set assigned here
    /// needs at least six plays for all six buttons to work.
    /// </summary>
    private short[ ][ ][ ] formation;

    public void init()
    {
        plays = GameObject.FindGameObjectWithTag( "GameController" ).GetComponent<Plays>();
        mainScript = GameObject.FindGameObjectWithTag( "GameController" ).GetComponent<GameSetup>();
        playFlipped = false;
        // 3 is the single back formation, the same default SetToOffense shows.
        savedOffForm = 3;
        audible = false;
    }

    //SET TO OFFENSE
    public void SetToOffense()
    {
        onOffense = true;
        // SelectOffFormation only changes graphics, so the play set has to be assigned before it.
        formation = plays.singleBackPlays;
        NGUITools.SetActive( defPlayHeader, false );
        NGUITools.SetActive( offPlayHeader, true );
        ShowFlipBtns();
        SelectOffFormation( 3 );
    }

    //SET TO DEFENSE
    public void SetToDefense()
    {
        onOffense = false;
        formation = plays.fourThreePlays;
        NGUITools.SetActive( defPlayHeader, true );
        NGUITools.SetActive( offPlayHeader, false );
        HideFlipBtns();
        // Index 3 on defense is the 4-3 set, matching SelectFormation12.
        SelectDefFormation( 3 );
    }

    /// <summary>
    /// Closes the audible panel, brings back the audible and hot route buttons, and clears audible
    /// so later picks reach setPlay as normal calls.
    /// </summary>
    public void HideAudibles()
    {
        NGUITools.SetActive( playsBG, false );
        NGUITools.SetActive( audiblesBG, false );
        NGUITools.SetActive( audiblesBtn, true );
        mainScript.hotRouteScript.hotRouteBtn.SetActive( true );
        audible = false;
        ShowFlipBtns();
    }

    public void ShowFlipBtns()
    {
        // The count is fixed at 6, so flipBtns must hold at least six entries.
        for ( int i = 0; i < 6; i++ )
        {
            NGUITools.SetActive( flipBtns[ i ], true );
        }
    }

    public void HideFlipBtns()
    {
        for ( int i = 0; i < 6; i++ )
        {
            NGUITools.SetActive( flipBtns[ i ], false );
        }
    }

    /// <summary>
    /// Trigger each of the plays to run left or right
    /// </summary>
    public void ToggleFlip()
    {
        // Only the graphic of savedOffForm is swapped; the playFlipped value is what setPlay later
        // receives.
        if ( playFlipped == true )
        {
            playFlipped = false;
            NGUITools.SetActive( offPlayGraphics[ savedOffForm ], true );
            NGUITools.SetActive( flippedPlayGraphics[ savedOffForm ], false );
        }
        else
        {
            playFlipped = true;
            NGUITools.SetActive( offPlayGraphics[ savedOffForm ], false );
            NGUITools.SetActive( flippedPlayGraphics[ savedOffForm ], true );
        }
    }

    private void UnFlipPlays()
    {
        // Does nothing when the play is not flipped; callers use it to reset before changing
        // formations.
        if ( playFlipped == true )
        {
            NGUITools.SetActive( flippedPlayGraphics[ savedOffForm ], false );
            NGUITools.SetActive( offPlayGraphics[ savedOffForm ], true );
            playFlipped = false;
        }
    }

    //Force Offensive Formation

    public void ForceOffFormation( int i ) //turn on forced play UI only
    {
        UnFlipPlays();
        // Only 7 and 8 change the play set; for 0–6 the earlier formation value stays, so
        // ForceOffFormation(3) shows the single back graphic but plays come from whatever set was
        // last assigned.
        if ( i == 7 )
        {
            formation = plays.specialOffPlays;
        }
        else if ( i == 8 )
        {
            formation = plays.kickoffPlays;
        }
        SelectOffFormation( i );
        // Indices 7 and 8 keep flip buttons hidden, as SelectOffFormation already does for them.
        if ( i > 6 )
        {
            HideFlipBtns();
        }
        else
        {
            ShowFlipBtns();
        }
    }

    public void ForceDefFormation( int i )
    {
        UnFlipPlays();
        if ( i == 7 )
        {
            formation = plays.specialDefPlays;
        }
        SelectDefFormation( i );
        // Flip buttons are hidden for every defensive index.
        HideFlipBtns();
    }
    //End force off formation script

    //Force kickoff plays
    public void ForceKickoffPlays()
    {
        NGUITools.SetActive( defPlayHeader, false );
        NGUITools.SetActive( offPlayHeader, true );
        UnFlipPlays();
        HideFlipBtns();
        // Index 8 sets formation to kickoffPlays and, being 7 or higher, hides play buttons 1–3.
        ForceOffFormation( 8 );
    }

    //Force kick return plays
    public void ForceKickReturnPlays()
    {
        NGUITools.SetActive( defPlayHeader, true );
        NGUITools.SetActive( offPlayHeader, false );

        HideFlipBtns();
        UnFlipPlays();
        // Set here because ForceDefFormation only assigns a set for index 7 and SelectDefFormation
        // assigns none.
        formation = plays.kickReturnPlays;
        SelectDefFormation( 8 );
    }

    private void HidePlayGraphics()
    {
        if ( playFlipped )
        {
            NGUITools.SetActive( flippedPlayGraphics[ savedOffForm ], false );
        }
        // The loop is fixed at 9, covering indices 0–8, so both graphic arrays need at least nine
        // entries.
        for ( int i = 0; i < 9; i++ )
        {
            NGUITools.SetActive( defPlayGraphics[ i ], false );
            NGUITools.SetActive( offPlayGraphics[ i ], false );
        }
    }

    /// <summary>
    /// Hide the defensive plays
    /// </summary>
    private void HideDefensivePlays()
    {
        // Unlike HidePlayGraphics, this goes by the array's own length.
        for ( int i = 0; i < defPlayGraphics.Length; ++i )
        {
            defPlayGraphics[ i ].SetActive( false );
        }
    }

    /// <summary>
    /// Hide the offensive plays
    /// </summary>
    private void HideOffensivePlays()
    {
        for ( int i = 0; i < offPlayGraphics.Length; ++i )
        {
            offPlayGraphics[ i ].SetActive( false );
        }
    }

    private void SelectOffFormation( int i )
    {
        HidePlayGraphics();
        if ( playFlipped == true )
        {
            NGUITools.SetActive( flippedPlayGraphics[ savedOffForm ], false );
        }
        playFlipped = false;
        // Only regular formations (0–6) are remembered for flipping and get play buttons 1–3 and
        // flip buttons; 7 and 8 hide them.
        if ( i < 7 )
        {
            savedOffForm = i;
            NGUITools.SetActive( playBtn1, true );
            NGUITools.SetActive( playBtn2, true );
            NGUITools.SetActive( playBtn3, true );
            ShowFlipBtns();
        }
        else
        {
            NGUITools.SetActive( playBtn1, false );
            NGUITools.SetActive( playBtn2, false );
            NGUITools.SetActive( playBtn3, false );
            HideFlipBtns();
        }
        NGUITools.SetActive( offPlayGraphics[ i ], true );
        currentFormation = i;
        // Keeps the controller's selection in step with the formation just shown.
        if ( ControllerManagerGame.usingController )
        {
            controllerScript.SetOffFormIndIni( this );
        }
    }

    private void SelectDefFormation( int i )
    {
        HidePlayGraphics();
        if ( i < 7 )
        {
            NGUITools.SetActive( playBtn1, true );
            NGUITools.SetActive( playBtn2, true );
            NGUITools.SetActive( playBtn3, true );
        }
        else
        {
            NGUITools.SetActive( playBtn1, false );
            NGUITools.SetActive( playBtn2, false );
            NGUITools.SetActive( playBtn3, false );
        }
        NGUITools.SetActive( defPlayGraphics[ i ], true );
        currentFormation = i;
        if ( ControllerManagerGame.usingController )
        {
            controllerScript.SetDefFormIndIni( this );
        }
    }

    public void SelectFormation1()
    {
        // While the kickoff graphic (index 8) is shown, offensive formation buttons do nothing, so
        // a forced kickoff can't be swapped for another formation.
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.goalLinePlays;
            SelectOffFormation( 0 );
        }
    }

    public void SelectFormation2()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.iFormPlays;
            SelectOffFormation( 1 );
        }
    }

    public void SelectFormation3()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.splitBackPlays;
            SelectOffFormation( 2 );
        }
    }

    public void SelectFormation4()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.singleBackPlays;
            SelectOffFormation( 3 );
        }
    }

    public void SelectFormation5()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.shotgunPlays;
            SelectOffFormation( 4 );
        }
    }

    public void SelectFormation6()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.tripsPlays;
            SelectOffFormation( 5 );
        }
    }

    public void SelectFormation7()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.spreadPlays;
            SelectOffFormation( 6 );
        }
    }

    public void SelectFormation8()
    {
        if ( !NGUITools.GetActive( offPlayGraphics[ 8 ] ) )
        {
            formation = plays.specialOffPlays;
            SelectOffFormation( 7 );
        }
    }

    public void SelectFormation9()
    {
        // Same guard on defense: while the kick return graphic (index 8) is shown, defensive
        // formation buttons are ignored.
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.sixTwoPlays;
            SelectDefFormation( 0 );
        }
    }

    public void SelectFormation10()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.fiveThreePlays;
            SelectDefFormation( 1 );
        }
    }

    public void SelectFormation11()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.fourFourPlays;
            SelectDefFormation( 2 );
        }
    }

    public void SelectFormation12()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.fourThreePlays;
            SelectDefFormation( 3 );
        }
    }

    public void SelectFormation13()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.threeFourPlays;
            SelectDefFormation( 4 );
        }
    }

    public void SelectFormation14()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.nicklePlays;
            SelectDefFormation( 5 );
        }
    }

    public void SelectFormation15()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.dimePlays;
            SelectDefFormation( 6 );
        }
    }

    public void SelectFormation16()
    {
        if ( !NGUITools.GetActive( defPlayGraphics[ 8 ] ) )
        {
            formation = plays.specialDefPlays;
            SelectDefFormation( 7 );
        }
    }

    public void SelectPlay1()
    {
        // Sends the first play of the current set; SelectPlay2 to SelectPlay6 send entries 1 to 5
        // the same way.
        mainScript.setPlay( formation[ 0 ], playFlipped, audible, onOffense );
    }

    public void SelectPlay2()
    {
        mainScript.setPlay( formation[ 1 ], playFlipped, audible, onOffense );
    }

    public void SelectPlay3()
    {
        mainScript.setPlay( formation[ 2 ], playFlipped, audible, onOffense );
    }

    public void SelectPlay4()
    {
        mainScript.setPlay( formation[ 3 ], playFlipped, audible, onOffense );
    }

    public void SelectPlay5()
    {
        mainScript.setPlay( formation[ 4 ], playFlipped, audible, onOffense );
    }

    public void SelectPlay6()
    {
        mainScript.setPlay( formation[ 5 ], playFlipped, audible, onOffense );
    }
    /// <summary>
    /// Hides the whole frame; HidePlaysSection below hides only the play list background.
    /// </summary>
    public void hidePlaysUI()
    {
        NGUITools.SetActive( playsUIFrame, false );
        NGUITools.SetActive( playsBG, false );
    }
    public void HidePlaysSection()
    {
        NGUITools.SetActive( playsBG, false );
    }

    public void showPlaysUI()
    {
        // In coach mode, the camera type button appears whenever the menu opens.
        if( PersistentData.pd.quickMatchType == QuickMatchType.CoachMode )
        {
            mainScript.hudScript.cameraTypeBtn.SetActive( true );
        }
        NGUITools.SetActive( playsUIFrame, true );
        NGUITools.SetActive( playsBG, true );
        // Each opening starts as a normal, unflipped call, whatever was chosen last time.
        audible = false;
        UnFlipPlays();
        // The active header tells which side the menu was last set to, so only that side's
        // graphics stay visible.
        if ( offPlayHeader.activeInHierarchy )
        {
            HideDefensivePlays();
            // Special offense (7) and kickoff (8) have no flip buttons.
            if ( currentFormation < 7 )
            {
                ShowFlipBtns();
            }
        }
        else if ( defPlayHeader.activeInHierarchy )
        {
            HideOffensivePlays();
        }
    }
}
