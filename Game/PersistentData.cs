/*
 * Holds game settings and match state in one object that survives scene loads and is reached
 * through the static pd field. On the first Awake it reads the music preference, builds the list
 * of 32 team file names and then fills teamRatings from each team's stats file; any later copy
 * destroys itself.
 */
using UnityEngine;
using System.IO;

public class PersistentData : MonoBehaviour
{
    public int userTeamIndex;
    public int compTeamIndex;
    public int difficulty;
    public bool userIsHome;
    /// <summary>
    /// Set by the first Awake; PlaySelection and TeamRosterScript read shared settings through it.
    /// </summary>
    public static PersistentData pd;
    /// <summary>
    /// One row per index of teamFiles and six star-rating columns; ratings missing from a file stay
    /// 0.
    /// </summary>
    public short[,] teamRatings;
    public string[] teamFiles;
    public string saveSlot;
    public int seasonWeek;
    public int userScore;
    public int compScore;
    public int userRushYards;
    public int userPassYards;
    public int compRushYards;
    public int compPassYards;
    public int userTurnovers;
    public int compTurnovers;
    public int userSacks;
    public int compSacks;
    public bool simulateWeek;
    public bool musicOn;
    public QuickMatchType quickMatchType;
    public GameType gameType;

    void Awake()
    {
        if( pd == null )
        {
            DontDestroyOnLoad( gameObject );
            simulateWeek = false;
            // A missing key counts as music on; any stored value other than 1 turns it off.
            if( !PlayerPrefs.HasKey( "musicOn" ) || PlayerPrefs.GetInt( "musicOn" ) == 1 )
            {
                musicOn = true;
            }
            else
            {
                musicOn = false;
            }

            pd = this;
            // Order matters: SetTeamStars loops over teamFiles and writes into teamRatings, so
            // both must exist before it runs.
            CreateTeamFiles();
            teamRatings = new short[32, 6];
            SetTeamStars();
        }
        else if( pd != this )
        {
            // A second copy removes itself, so pd stays the only instance.
            Destroy( gameObject );
        }
    }

    //Parse the team's files for their star ratings.  Have to manually parse this one because Mods might have been added.
    void SetTeamStars()
    {
        for ( int i = 0; i < teamFiles.Length; i++ )
        {
            string text = File.ReadAllText( "Mods/Player Stats/" + teamFiles[ i ] );
            string[ ] split = text.Split( '\n' );
            // Line 33 of each stats file holds the star ratings, '*'-separated; values past the
            // sixth and empty fields are passed over.
            string[ ] levels = split[ 33 ].Split( new[ ] { '*' }, System.StringSplitOptions.RemoveEmptyEntries );

            for ( int j = 0; j < levels.Length && j < teamRatings.GetLength( 1 ); j++ )
            {
                // int.Parse throws on a non-numeric field, which ends the loop before the
                // remaining teams are read.
                teamRatings[ i, j ] = ( short )( int.Parse( levels[ j ].Trim( '\t', ' ' ) ) );
            }
        }
    }

    /// <summary>
    /// The position of each name here is the team index used for teamRatings rows and for
    /// TeamRosterScript's file lookups.
    /// </summary>
    void CreateTeamFiles()
    {
        //The master list of all the names of all the teams in the game.
        teamFiles = new string[ ]
            {
                "arizona.txt",
                "atlanta.txt",
                "baltimore.txt",
                "buffalo.txt",
                "carolina.txt",
                "chicago.txt",
                "cincinatti.txt",
                "cleveland.txt",
                "dallas.txt",
                "denver.txt",
                "detroit.txt",
                "greenbay.txt",
                "houston.txt",
                "indianapolis.txt",
                "jacksonville.txt",
                "kansascity.txt",
                "miami.txt",
                "minnesota.txt",
                "newengland.txt",
                "neworleans.txt",
                "newyorkhulks.txt",
                "newyorkrockets.txt",
                "oakland.txt",
                "philadelphia.txt",
                "pittsburgh.txt",
                "sandiego.txt",
                "sanfrancisco.txt",
                "seattle.txt",
                "stlouis.txt",
                "tampabay.txt",
                "tennessee.txt",
                "washington.txt"

            };
    }
}
