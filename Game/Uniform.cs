/*
 * On first use of the class, scans Mods/Uniforms/ and maps each team folder name, ignoring case,
 * to a list of Uniform objects for the image files inside, then sets number colors listed in that
 * folder's text file. Each texture is read from disk only when UniformTexture is first read and is
 * kept afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;

public class Uniform
{
    public const string NumberTexturesFileName = "Jersey Number Textures.txt";
    public static readonly string UniformModPath;
    public static readonly string[] ValidExtensions;

    private static Dictionary<string, List<Uniform>> teamUniformMap;

    private Texture _tex;

    public Uniform( string teamName, string uniformFilePath )
    {
        TeamName        = teamName;
        UniformFilePath = uniformFilePath;
        // UniformName is the file name without path or extension, which the color file matches
        // against.
        UniformName     = Path.GetFileNameWithoutExtension( uniformFilePath );
        JerseyNumberColor = new Color( 255, 255, 255 );
    }

    static Uniform()
    {
        ValidExtensions   = new[ ] { ".png", ".jpg", ".jpeg" };
        UniformModPath    = "Mods/Uniforms/";
        // ValidExtensions must be set before this call, since the file filter reads it; an
        // exception here surfaces as a TypeInitializationException on use of Uniform.
        teamUniformMap    = loadUniformsFromFileSystem( UniformModPath );
    }

    public static Dictionary<string, List<Uniform>> UniformMap
    {
        get { return teamUniformMap; }
    }

    public Color JerseyNumberColor { get; set; }

    public string TeamName { get; private set; }

    public string UniformName { get; private set; }

    public string UniformFilePath { get; private set; }

    public Texture UniformTexture 
    {
        get { 
            // Loads and compresses the image on first read; later reads reuse the same texture.
            if ( _tex == null ) {
                _tex = createTexture();
            }
            return _tex;
        }
    }

    public static List<Uniform> GetUniformsFor( string teamName )
    {
        // Matching ignores case; an unknown team throws KeyNotFoundException.
        return teamUniformMap[ teamName ];
    }

    private static Dictionary<string, List<Uniform>> loadUniformsFromFileSystem( string path )
    {
        // Folders are added in path order and the folder name alone is the key.
        string[ ] teamDirs = Directory.GetDirectories( path ).OrderBy( d => d ).ToArray( );
        var uniMap         = new Dictionary<string, List<Uniform>>( teamDirs.Length, StringComparer.InvariantCultureIgnoreCase );

        foreach ( string dir in teamDirs )
        {
            string teamDirName = Path.GetFileName( dir );
            uniMap.Add( teamDirName, createTeamUniformList( dir ) );
            updateCustomUniformJerseyNumberColors( dir, uniMap[ teamDirName ] );
        }

        return uniMap;
    }

    private static List<Uniform> createTeamUniformList( string teamDir )
    {
        List<Uniform> unis = new List<Uniform>();
        // Extensions are lowercased before the check, so .PNG also counts; files are sorted by
        // path, which fixes each uniform's index.
        IEnumerable<string> files = from file in Directory.GetFiles( teamDir )
                                where ValidExtensions.Contains( Path.GetExtension( file ).ToLower() )
                                orderby file
                                select file;

        foreach ( string file in files )
        {
            unis.Add( new Uniform( Path.GetFileName( teamDir ), file ) );
        }

        return unis;
    }

    private static void updateCustomUniformJerseyNumberColors( string teamDir, List<Uniform> uniforms )
    {
        string textFile = teamDir + "/" + Uniform.NumberTexturesFileName;
        if ( File.Exists( textFile ) )
        {
            string text = File.ReadAllText( textFile ).TrimEnd( );
            string[ ] lines = text.Split( '\n' );

            //start at 2 to skip "name*R*G*B" line
            for ( int i = 2; i < lines.Length; ++i )
            {
                IEnumerable<string> data = from d in lines[ i ].Split( '*' )
                                           select d.Trim( );
                
                //name*R*G*B == 4 entries
                if ( data.Count( ) == 4 )
                {
                    string uniName = data.ElementAt( 0 );
                    try
                    {
                        // Single throws unless exactly one uniform matches the name, ignoring
                        // case; that and a bad number in the color fields are caught and logged,
                        // leaving the color unchanged. For example away*255*0*0 gives the uniform
                        // named away the color (1, 0, 0).
                        var uni =  uniforms.Single( u => u.UniformName.ToUpper( ).Equals( uniName.ToUpper( ) ) );
                        uni.JerseyNumberColor = createJerseyNumberColor( data );
                    }
                    catch ( Exception )
                    {
                        Debug.Log( "Failed to add number color for uniform: " + uniName );
                    }
                }
            }
        }
    }

    private static Color createJerseyNumberColor( IEnumerable<string> colorValues )
    {
        return new Color(   int.Parse( colorValues.ElementAt( 1 ) ) / 255f, 
                           int.Parse( colorValues.ElementAt( 2 ) ) / 255f,
                           int.Parse( colorValues.ElementAt( 3 ) ) / 255f );
    }

    private Texture createTexture()
    {
        // The 1×1 size is a placeholder; LoadImage replaces it with the image's own size.
        Texture2D tex = new Texture2D( 1, 1 );
        tex.LoadImage( File.ReadAllBytes( UniformFilePath ) );
        tex.Compress( true );
        tex.anisoLevel = 3;

        return tex;
    }
}
