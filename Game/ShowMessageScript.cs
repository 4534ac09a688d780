using UnityEngine;

public class ShowMessageScript : MonoBehaviour
{

	//Class for the representation of a stylized display of text messages
	
	public UILabel staticText;
	/// <summary>
	/// fadingText grows and fades over the static copy for an emphasis effect.
	/// </summary>
	public UILabel fadingText;
	
	private int showTimer;
	private float alphaAdjust;
	private bool showingText;
	
	// Script initialization
	
	void Awake () {
	
		// The fading text loses 0.02 alpha per frame, reaching zero after 50 frames.
		alphaAdjust = 0.02f;
		
		showingText = false;
	}
	
	//Send a string to display in-game
	public void ShowMessage (string m) {
		
		// If a message isn't already showing (to avoid competing messages), show this message
		// and begin to count it down until it fades away
		if (!showingText){
			showingText = true;
			// The timer counts frames, not seconds, so the message length depends on frame rate.
			showTimer = 90;
			
			staticText.text = m;
			
			fadingText.fontSize = 60;
			fadingText.alpha = 1f;
			
			staticText.alpha = 1f;
			
			fadingText.text = m;
		}
		
	}
	
	void Update () {
	
		//Count the message timer down to fade out, at the halfway point drop the fading message in favor of the static message and then fade out the static message
		if (showTimer > 0) {
			showTimer--;
			
			// Frames 89 to 31 fade the large text while growing it by 2 points per frame, from 60
			// to about 178.
			if (showTimer > 30){
				fadingText.alpha -= alphaAdjust;
				fadingText.fontSize += 2;
				
			} else if (showTimer == 30) {
				fadingText.text = string.Empty;
				
			} else if (showTimer < 30) {
				// Over the last 29 frames the static text drops by 0.025 each frame, ending near
				// alpha 0.28 before being cleared at 0.
				staticText.alpha -= 0.025f;
				
			}
			
			//When the message timer reaches 0, reset and make sure the message is clear
			if (showTimer == 0) {
				showingText = false;
				fadingText.text = string.Empty;
				staticText.text = string.Empty;
			}
		}
		
	}
}
