using UnityEngine;

public class AudioFadeScript : MonoBehaviour {
	
	public int fadeDir;
	
	// Update is called once per frame
	void Update () {
		
		// if direction = 1, fade is going up
		if (fadeDir == 1){
			// At 0.0025 per frame a full fade takes 400 frames, so its length depends on frame
			// rate.
			audio.volume += 0.0025f;
			
			// stop fading up
			if (audio.volume >= 1f)
				fadeDir = 0;
		}
		
		// if direction = -1, fade is going down
		else if (fadeDir == -1){
			audio.volume -= 0.0025f;
			
			// stop fading down
			if (audio.volume <= 0f)
				fadeDir = 0;
		}				
	}
	
	public void FadeIn()
	{
		fadeDir = 1;
	}
	
	public void FadeOut()
	{
		fadeDir = -1;
	}
}
