/*
 * Turns a team index into the key at that position in the list of Uniform.UniformMap keys taken in
 * Awake, then returns that team's uniform at uniformIndex.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Globalization;

public class TeamUniformSelector : MonoBehaviour
{
    public UniformManager uniformManager;

    private List<Uniform> uniforms;
    private List<string> teams;

    private TextInfo textInfo;

    void Awake()
    {
        teams = Uniform.UniformMap.Keys.ToList();
    }

    public Uniform GetUniformsForTeam( int i, int uniformIndex )
    {
        string team = teams[ i ];

        return Uniform.GetUniformsFor( team )[ uniformIndex ];
    }

    private void handleTeamSelect()
    {
    }

    private void handleUniformSelect()
    {
    }
}
