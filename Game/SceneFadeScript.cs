using UnityEngine;
using System.Collections;

public class SceneFadeScript : MonoBehaviour {

	/// <summary>
	/// Needs an object tagged ScreenFader in every scene, or the tweens get a null target.
	/// </summary>
	GameObject curtain;
	
	// Use this for initialization
	void Start () {
		
		//Set curtain into place
		curtain = GameObject.FindGameObjectWithTag("ScreenFader");
		
		//Bring in scene
		FadeToClear();
	}
	
	//Fade in when scene initializes
	public void FadeToClear(){
		
		//Start tweening the alpha property to clear
		TweenAlpha.Begin(curtain, 0.75f, 0.0f);
		
	}
	
	//Call this to fade to new scene
	public void FadeToBlack(string scene){
		
		// Runs on this component, so disabling or destroying it before the wait ends stops the
		// scene load.
		StartCoroutine(StartFade(scene));
		
	}
	
	//Fade out
	IEnumerator StartFade(string scene) {
		
		//Start tweening alpha property
		TweenAlpha.Begin(curtain, 0.7f, 1.0f);
		
		//Wait for curtain to close
		yield return new WaitForSeconds(0.75f);
		
		//Move to new scene 
		Application.LoadLevel(scene);
	}
}
