/*
 * Swings the camera along a spherical arc from the sunrise marker to the sunset marker over
 * journeyTime seconds, turning its yaw from 30 to -30 degrees. The markers' renderers are hidden,
 * so they only supply positions.
 */
using UnityEngine;

public class TitleScreenCameraScript : MonoBehaviour {

	public Transform        sunrise;
	public Transform        sunset;
	
	private float           startTime;
	private Vector3         startAng;
	private Vector3         endAng;
	public float            journeyTime = 0.025f;

	private void Start()
	{
		startTime = Time.time;
		startAng = new Vector3(5,30,0);
		endAng = new Vector3(5, -30, 0);

		sunrise.renderer.enabled = false;
		sunset.renderer.enabled = false;
	}

	private void Update()
	{
        Vector3 daCenter = (sunrise.position + sunset.position) * 0.5f;
        daCenter -= Vector3.up;
        Vector3 riseRelCenter = sunrise.position - daCenter;
        Vector3 setRelCenter = sunset.position - daCenter;
        // Slerp and Lerp clamp this fraction to 0–1, so once journeyTime has passed the camera
        // stays at the sunset end.
        float fracComplete = (Time.time - startTime) / journeyTime;
        transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
        transform.position += daCenter;
        transform.eulerAngles = Vector3.Lerp(startAng, endAng, fracComplete);
	}
}
