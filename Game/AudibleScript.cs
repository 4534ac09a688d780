/*
 * Opens the audible play list and switches snapping through GameSetup.allowSnap. It uses the first
 * list when GameSetup.userOnOffense is true and the second one otherwise, and marks the matching
 * PlaySelection as audible. Opening it also hides the flip buttons, the audible button and the hot
 * route button, and it shows the audible background.
 */
using UnityEngine;

public class AudibleScript : MonoBehaviour {
	
	public GameObject plays, playsP2, audibleBG, audibleBtn;
	public PlaySelection playScript, playScriptP2;
	public BoxCollider box;
	public GameSetup gameScript;
	
	void Start()
	{
		// The button stays hidden until ShowAudibleBtn is called.
		HideAudibleBtn();
	}
	
	public void ShowAudibles()
	{
		if (gameScript.userOnOffense){
			playScript.HideFlipBtns();
			NGUITools.SetActive(plays, true);
			
			playScript.audible = true;
		}
		else {
			playScriptP2.HideFlipBtns();
			NGUITools.SetActive(playsP2, true);
			
			playScriptP2.audible = true;
		}
		
		NGUITools.SetActive(audibleBG, true);
		NGUITools.SetActive(audibleBtn, false);
		gameScript.hotRouteScript.HideHotRouteBtn();
	}
	
	public void ShowAudibleBtn()
	{
		NGUITools.SetActive(audibleBtn, true);
	}
	
	public void HideAudibleBtn()
	{
		NGUITools.SetActive(audibleBtn, false);
	}
	
	public void HideAudibleBG()
	{
		NGUITools.SetActive(audibleBG, false);
	}
	
	public BoxCollider getCollider()
	{
		return box;
	}
	
	public void AllowSnap()
	{
		gameScript.allowSnap = true;
	}
	
	public void DisallowSnap()
	{
		gameScript.allowSnap = false;
	}
}
