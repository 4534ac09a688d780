using UnityEngine;
using System.IO;

public class TeamRosterScript : MonoBehaviour
{
    string[] positions;

    void Awake()
    {
        positions = new string[30] { 
            "QB", 
            "RB", 
            "RB", 
            "WR", 
            "WR", 
            "WR",
            "WR",
            "WR",
            "TE",
            "OL",
            "OL",
            "OL",
            "OL",
            "OL",
            "PNT",
            "KCK",
            "DL",
            "DL",
            "DL",
            "DL",
            "LB",
            "LB",
            "LB",
            "LB",
            "DB",
            "DB",
            "DB",
            "DB",
            "DB",
            "DB"};
    }

    //return the stats for all teams in an array
    public short[,] GetTeamStats( int i )
    {
        // Reads the file on each call; pd must exist and i must be a valid index into teamFiles.
        return BuildStatsFromFile( PersistentData.pd.teamFiles[i] );
    }

    //Return team color arrays.
    public short[ ] GetTeamColors(int i)
    {
        // Gives a new six-value array on each call; any index outside 0–31 returns null.
        switch( i )
        {
	            case 0:
                    return new short[ 6 ] { 146, 14, 4, 146, 14, 4 };
	            case 1:
                    return new short[ 6 ] { 204, 36, 82, 204, 36, 82 };
	            case 2:
                    return new short[ 6 ] { 78, 49, 147, 196, 156, 57 };
	            case 3:
                    return new short[ 6 ] { 193, 27, 31, 28, 93, 163 };
	            case 4:
                    return new short[ 6 ] { 0, 132, 196, 0, 99, 147 };
	            case 5:
                    return new short[ 6 ] { 236, 112, 48, 28, 28, 64 };
	            case 6:
                    return new short[ 6 ] { 243, 105, 35, 243, 105, 35 };
	            case 7:
                    return new short[ 6 ] { 143, 85, 45, 232, 106, 41 };
	            case 8:
                    return new short[ 6 ] { 22, 73, 141, 13, 42, 82 };
	            case 9:
                    return new short[ 6 ] { 231, 83, 5, 14, 25, 62 };
	            case 10:
                    return new short[ 6 ] { 0, 108, 178, 6, 53, 72 };
	            case 11:
                    return new short[ 6 ] { 35, 70, 40, 35, 70, 40 };
	            case 12:
                    return new short[ 6 ] { 31, 74, 126, 188, 32, 72 };
	            case 13:
                    return new short[ 6 ] { 2, 79, 172, 2, 79, 172 };
	            case 14:
                    return new short[ 6 ] { 2, 75, 100, 2, 75, 100 };
	            case 15:
                    return new short[ 6 ] { 242, 8, 57, 242, 8, 57 };
	            case 16:
                    return new short[ 6 ] { 32, 154, 139, 32, 154, 139 };
	            case 17:
                    return new short[ 6 ] { 96, 52, 154, 96, 52, 154 };
	            case 18:
                    return new short[ 6 ] { 223, 0, 0, 0, 34, 82 };
	            case 19:
                    return new short[ 6 ] { 193, 167, 70, 201, 176, 117 };
	            case 20:
                    return new short[ 6 ] { 33, 47, 107, 33, 47, 107 };
	            case 21:
                    return new short[ 6 ] { 42, 129, 78, 27, 76, 50 };
	            case 22:
                    return new short[ 6 ] { 70, 70, 70, 52, 52, 52 };
	            case 23:
                    return new short[ 6 ] { 17, 123, 97, 43, 136, 99 };
	            case 24:
                    return new short[ 6 ] { 255, 194, 14, 198, 149, 0 };
	            case 25:
                    return new short[ 6 ] { 0, 75, 168, 0, 40, 89 };
	            case 26:
                    return new short[ 6 ] { 209, 186, 112, 173, 147, 47 };
	            case 27:
                    return new short[ 6 ] { 52, 72, 108, 171, 224, 1 };
	            case 28:
                    return new short[ 6 ] { 189, 150, 67, 0, 41, 92 };
	            case 29:
                    return new short[ 6 ] { 189, 21, 44, 111, 96, 82 };
	            case 30:
                    return new short[ 6 ] { 125, 181, 226, 39, 89, 162 };
	            case 31:
                    return new short[ 6 ] { 124, 20, 21, 255, 195, 12 };
        }
        return null;
    }

        // Return team name arrays.
    public string[,] GetTeamNames( int i )
    {
        return BuildRosterFromFile( PersistentData.pd.teamFiles[ i ] );
    }

    // Parse the file for all of the player stats
    private short[,] BuildStatsFromFile( string f )
    {
        string text = File.ReadAllText( "Mods/Player Stats/" + f );
        string[] split = text.Split( '\n' );
        // Row 0 stays all zero; rows 1–30 get the players, with up to 16 values each taken from
        // fields 2 onward.
        short[,] stats = new short[ 31, 16 ];

        for ( int i = 2; i < 32; ++i )
        {
            string[] player = split[ i ].Split( '*' );
            for ( int j = 2; j < player.Length; ++j )
            {
                // Values are clamped to 60–99, so 45 becomes 60 and 120 becomes 99; a non-numeric
                // field makes int.Parse throw.
                stats[ i - 1, j - 2 ] = ( short )Mathf.Clamp( int.Parse( player[ j ].Trim( '\t', ' ' ) ), 60, 99 );
            }
        }

        return stats;
    }

    // Parse the file for all of the roster names
    private string[,] BuildRosterFromFile( string f )
    {
        string text = File.ReadAllText( "Mods/Rosters/" + f );
        string[] split = text.Split( '\n' );
        string[,] roster = new string[ 31, 6 ];

        // Field 0 of the first line is not used; fields 1 and 2 go into the team row.
        string[] team = split[ 0 ].Split( '*' );

        roster[ 0, 0 ] = team[ 1 ].Trim( '\t', ' ' );
        roster[ 0, 1 ] = team[ 2 ].Trim( '\t', ' ' );

        for ( int i = 2; i < 32; ++i )
        {
            team = split[ i ].Split( '*' );
            roster[ i - 1, 0 ] = team[ 2 ].Trim( '\t', ' ' );
            // The position comes from the fixed table, not the file, so reordering players in a
            // roster file changes their labels.
            roster[ i - 1, 1 ] = positions[ i - 2 ];
            roster[ i - 1, 2 ] = team[ 3 ].Trim( '\t', ' ' );
            roster[ i - 1, 3 ] = team[ 4 ].Trim( '\t', ' ' );
            roster[ i - 1, 4 ] = team[ 5 ].Trim( '\t', ' ' );
            roster[ i - 1, 5 ] = team[ 6 ].Trim( '\t', ' ' );
        }

        return roster;
    }
}
