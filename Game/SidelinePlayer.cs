using System;
using UnityEngine;

public class SidelinePlayer : MonoBehaviour
{

	public bool sitting;
	
	public Renderer faceRend;
	public Renderer neckRend;
	public Renderer bodyRend;
	
	public Animator anim;
	
	public UniformManager uniManager;

	// Script initialization
	void Start () {
		if (!sitting){
			//Randomize character rotation, position, and animation speed
			
			if (transform.position.x < 0){
				// Players on the negative-x side face between 60 and 120 degrees, and those on the
				// other side face the mirror of that, so each side turns toward the other.
				transform.rotation = Quaternion.Euler(0, 60 + UnityEngine.Random.Range(0f,60f), 0); 
			} else {
				transform.rotation = Quaternion.Euler(0, -60 - UnityEngine.Random.Range(0f,60f), 0);
			}
			
			// The x and z jitter only add to the position, and y is forced to 0 for every standing
			// player.
			transform.position = new Vector3 (transform.position.x + UnityEngine.Random.Range (0f,0.4f), 0, transform.position.z + UnityEngine.Random.Range(0f,0.25f));
			
			// The animation speed is drawn between 0.2 and 1.45 so that players do not animate in
			// step.
			anim.speed = 0.2f + UnityEngine.Random.Range(0f,1.25f);
			
		} else {
			//If it is a sitting character, activate its sitting animation
			anim.SetBool("Sitting",true);
		}
	}
}
