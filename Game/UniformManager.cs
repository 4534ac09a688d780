/*
 * Puts a Uniform's texture on every renderer in uniformComponents and its number color on the
 * jersey number renderer, and keeps that Uniform so RemoveCurrentUniform can destroy its texture
 * later.
 */
using UnityEngine;

public class UniformManager : MonoBehaviour
{
    [SerializeField]
    private Renderer[] uniformComponents;

    [SerializeField]
    private Renderer jerseyNumber;

    private Uniform currentCustomUniform;

    public void ApplyUniform( Uniform uni )
    {
        currentCustomUniform = uni;
        foreach ( Renderer r in uniformComponents )
        {
            r.material.mainTexture = uni.UniformTexture;
        }

        jerseyNumber.material.color = uni.JerseyNumberColor;
    }

    //Destroy the current uniform texture if there is one
    public void RemoveCurrentUniform()
    {
        if ( currentCustomUniform != null ) { Destroy( currentCustomUniform.UniformTexture ); }
    }

    public void SetNumber( Texture t )
    {
        jerseyNumber.material.mainTexture = t;
    }
}
