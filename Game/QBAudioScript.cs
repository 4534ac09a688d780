using UnityEngine;

/// <summary>
/// Every method swaps the clip on this object's single AudioSource, so starting one sound cuts off
/// whatever was playing, except in playCadenceClip.
/// </summary>
public class QBAudioScript : MonoBehaviour {

	//Grabbing AudioPool
	public AudioPool audioPool;
		
	//In game clips
	//Also known as audible clips (i.e. quarterback cadence)
	public void playAudibleClip(){
		
		// Random.Range with int bounds excludes the max, so every index is valid; an empty array
		// throws here.
		audio.clip = audioPool.audibleClips[Random.Range(0, audioPool.audibleClips.Length)];
		audio.Play();
	}
	
	//Play ball snapping clip
	public void playSnapClip(){
		
		audio.clip = audioPool.snapClips[Random.Range(0, audioPool.snapClips.Length)]; 
		audio.Play();
	}
	
	//Play cadence clip over shouting crowd
	public void playCadenceClip(){
		//If the cadence clip is not already playing, play it
		if(!audio.isPlaying)
		{
			audio.clip = audioPool.cadenceClips[Random.Range(0, audioPool.cadenceClips.Length)];
			audio.Play();
		}
	}
	
	//Play crowd boo sound effect
	//Play crowd disapointed sound effect
	public void playCrowdBoo(){
		
		// Integer range 0 to 9, so values 6 to 9 choose a boo: 4 in 10 boo, 6 in 10 disappointed.
		if(Random.Range(0, 10)>5)
		{
			audio.clip = audioPool.crowdBoo[Random.Range(0, audioPool.crowdBoo.Length)];
		}
		else
		{
			audio.clip = audioPool.crowdDisapointed[Random.Range(0, audioPool.crowdDisapointed.Length)];
		}
		
		audio.Play();
	}
	
	//Play crowd cheer sound effect
	public void playCrowdCheer(){
		
		audio.clip = audioPool.crowdCheer[Random.Range(0, audioPool.crowdCheer.Length)];
		audio.Play();
	}
}
