using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScript : MonoBehaviour
{

	// Intro splash screen running before the main menu, initiated upon opening the game
	
	public GameObject title;
	public GameObject altText;
	
	// Script initialization
	void Start () {
	
		// Zero-duration tweens make both texts invisible at once, before any fade-in begins.
		TweenAlpha.Begin(title, 0f, 0f);
        TweenAlpha.Begin(altText, 0f, 0f);
		
        FadeIn();
	}
	
	//Fades in the title and starts the splash sequence
	public void FadeIn() {
        TweenAlpha.Begin(title, 0.75f, 1f);
		
		StartCoroutine(StartDelay());
	}
	
	//Controls how long splash screen plays before transitioning to the title screen
	IEnumerator StartDelay() {
        // altText starts fading in 0.5 seconds after the title.
        yield return new WaitForSeconds(0.5f);
		TweenAlpha.Begin(altText, 0.75f, 1f);
		
        yield return new WaitForSeconds(3f);
		// The 0.75 second wait is longer than the 0.7 second fade-out, so the scene changes only
		// after both texts are invisible.
		TweenAlpha.Begin(title, 0.7f, 0f);
        TweenAlpha.Begin(altText, 0.7f, 0f);
        yield return new WaitForSeconds(0.75f);
		
        Application.LoadLevel("Title Screen");
	}
}
