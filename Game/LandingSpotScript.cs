/*
 * Shows a pass target marker: ShowPassLocation makes it opaque white and starts its animation,
 * Update fades it each frame while that plays, and Hide moves it away.
 */
using UnityEngine;

public class LandingSpotScript : MonoBehaviour 
{
	
	public void ShowPassLocation(Vector3 pos)
	{
		renderer.material.color = Color.white;
		transform.position = pos;
		animation.Play();
	}
	public void Hide()
	{
		animation.Stop();
		transform.position = new Vector3(1000, 0, 0);
	}

	void Update()
	{
		if (animation.IsPlaying("ThrowLocationAnimation"))
		{
			Color c = renderer.material.color;
			c.a -= 0.038f;
			renderer.material.color = c;
		}
	}
}
